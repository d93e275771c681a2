using System.Windows.Forms;
using SKYPEAPILib;
using Xunit;
using ZenleNix;

namespace MelsatiaSkypeControl.Tests
{
    public class CallTests : Host
    {
        [Fact]
        public void CallingTheSelectedContactPutsTheCallOnTopAndSwapsCallForHangup()
        {
            Start();
            Select(1);
            Click("btnCall");
            WaitFor(() => Partner(0) == "bob");
            Assert.False(Find<Button>("btnCall").Enabled);
            Assert.True(Find<Button>("btnHangup").Enabled);

            Click("btnHangup");
            Assert.Equal("Hanging up call", Status.Panels[1].Text);
            WaitFor(() => Find<Button>("btnCall").Enabled);
            Assert.False(Find<Button>("btnHangup").Enabled);

            // Double-clicking the contacts list calls the still-selected bob again: three history
            // calls plus the two placed in this test give five items.
            Call("lbUsers_DoubleClick", null, null);
            WaitFor(() => CallList.Items.Count == 5 && Partner(0) == "bob");
        }

        [Fact]
        public void TwoOrThreeContactsMakeAConferenceAndMoreAreRefused()
        {
            Start();
            Select(0, 1, 2, 3);
            // Four contacts are more than one call allows, so a message box with this caption is
            // answered with OK and the list keeps its three history items.
            Assert.Equal("Unable to Place Call", Answer(Form => DialogResult.OK, () => Click("btnCall")));
            Assert.Equal(3, CallList.Items.Count);

            Select(0, 2);
            Click("btnCall");
            // Two selected contacts become one conference with two call items: 3 + 2 = 5.
            WaitFor(() => CallList.Items.Count == 5);
            // The partners are sorted before comparing, so the order in which the conference's
            // calls reach the list does not matter.
            Assert.Equal(new[] { "alice", "carol" }, new[] { Partner(0), Partner(1) }.OrderBy());
        }

        [Fact]
        public void TheConferenceDialogListsEveryContactAndCallsTheCheckedOnes()
        {
            Start();
            string[] Listed = null;
            Answer(Form =>
            {
                CheckedListBox Contacts = (CheckedListBox)Form.Controls.Find("lbContacts", true)[0];
                Listed = new string[Contacts.Items.Count];
                for (int i = 0; i < Listed.Length; i++)
                    Listed[i] = Contacts.Items[i].ToString();
                // Indices 1 and 3 are bob and David Brown, whose handles are bob and dave.
                Contacts.SetItemChecked(1, true);
                Contacts.SetItemChecked(3, true);
                return DialogResult.OK;
            }, () => Click("btnConference"));
            // The dialog lists the four friends by shown name, in the same order as the contacts
            // list.
            Assert.Equal(new[] { "Alice Smith", "bob", "Carol Jones", "David Brown" }, Listed);
            WaitFor(() => CallList.Items.Count == 5);
            Assert.Equal(new[] { "bob", "dave" }, new[] { Partner(0), Partner(1) }.OrderBy());

            Answer(Form => DialogResult.Cancel, () => Click("btnConference"));
            Settle();
            Assert.Equal(5, CallList.Items.Count);
        }

        [Fact]
        public void TheKeypadEditsTheNumberAtTheCaretAndCallDialsIt()
        {
            Start();
            ComboBox Number = Find<ComboBox>("cmbNumbers");
            Assert.Equal(new object[] { "15551234567" }, new System.Collections.ArrayList(Number.Items).ToArray());
            Click("btnFour");
            Click("btnNine");
            // Moving the caret between the 4 and the 9 makes the next key insert there: 4, 9, then
            // 1 at position 1 gives 419.
            Number.SelectionStart = 1;
            Number.SelectionLength = 0;
            Click("btnOne");
            Assert.Equal("419", Number.Text);
            Click("btnCall");
            WaitFor(() => Partner(0) == "+419");

            // A number Skype can't dial comes back as an error in the program panel.
            Click("btnHangup");
            WaitFor(() => Find<Button>("btnCall").Enabled);
            Click("btnStar");
            Click("btnCall");
            WaitFor(() => Status.Panels[1].Text.StartsWith("Error: "));
        }

        [Fact]
        public void ARingingIncomingCallIsOfferedAndAnsweredOrRefused()
        {
            Start();
            SkypeClient.Apply("CALL carol RINGING");
            WaitFor(() => Status.Panels[1].Text == "Incoming call from Carol - Click to answer");
            Assert.Equal("carol", Partner(0));
            Call("statusBar1_PanelClick", Status, new StatusBarPanelClickEventArgs(Status.Panels[1], MouseButtons.Left, 1, 0, 0));
            WaitFor(() => Find<Button>("btnHangup").Enabled);
            Assert.Equal("Attached to Skype", Status.Panels[1].Text);

            SkypeClient.Apply("CALL +4930123 RINGING");
            WaitFor(() => Status.Panels[1].Text.EndsWith("Click to answer"));
            // Refusing the second ringing call leaves only carol's answered call active.
            Control.CancelIncomingCall();
            WaitFor(() => Status.Panels[1].Text == "Attached to Skype");
            Assert.Equal(1, new AccessClass().GetActiveCallList().Count);

            SkypeClient.Apply("CALL bob RINGING");
            WaitFor(() => Status.Panels[1].Text.EndsWith("Click to answer"));
            // Answering bob's call makes two active calls and returns the panel to its attached
            // text.
            Control.AnswerIncomingCall();
            WaitFor(() => new AccessClass().GetActiveCallList().Count == 2 && Status.Panels[1].Text == "Attached to Skype");
        }

        [Fact]
        public void TheCallListIsNewestFirstCallsBackAndClearsAfterConfirmation()
        {
            Start();
            // Newest first: today's call to alice, yesterday's call to the number, then the fixed
            // 2020 call from carol.
            Assert.Equal(new[] { "alice", "+15551234567", "carol" }, new[] { Partner(0), Partner(1), Partner(2) });
            CallList.SelectedIndex = 1;
            // Calling back the selected history entry puts a new call with the same partner on
            // top, so the list grows from 3 to 4.
            Call("lbCallList_DoubleClick", null, null);
            WaitFor(() => CallList.Items.Count == 4 && Partner(0) == "+15551234567");
            Click("btnHangup");

            MenuItem Clear = CallList.ContextMenu.MenuItems[0];
            Answer(Form => DialogResult.No, () => Clear.PerformClick());
            Assert.Equal(4, CallList.Items.Count);
            Assert.Equal("Please Confirm", Answer(Form => DialogResult.Yes, () => Clear.PerformClick()));
            WaitFor(() => CallList.Items.Count == 0);
        }
    }

    /// <summary>
    /// Sorts the array in place and returns that same array, so the sort can be written inside an
    /// assertion.
    /// </summary>
    static class Sorting
    {
        public static string[] OrderBy(this string[] Values)
        {
            System.Array.Sort(Values);
            return Values;
        }
    }
}
