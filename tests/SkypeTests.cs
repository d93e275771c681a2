/*
 * Checks what the control asks of Skype and how it follows Skype's notifications: toolbar and menu
 * commands, the own status, contact removal, and changes pushed in through SkypeClient.Apply.
 * Requests to open Skype windows are read back from the console text captured by Host.
 */
using System.Reflection;
using System.Windows.Forms;
using SKYPEAPILib;
using Xunit;
using ZenleNix;

namespace MelsatiaSkypeControl.Tests
{
    public class SkypeTests : Host
    {
        [Fact]
        public void ToolbarAndMenuAskSkypeToOpenItsWindowsForTheSelectedContacts()
        {
            Start();
            Select(0, 2);
            Click("btnAddUser");
            Click("btnSearch");
            Click("btnChat");
            // The second item of the contacts' context menu sends a file to the selected contacts.
            Users.ContextMenu.MenuItems[1].PerformClick();
            // Information is refused for two selected contacts, so this click adds no line to the
            // output.
            Assert.Equal("Unable to Show Information", Answer(Form => DialogResult.OK, () => Click("btnInfo")));
            Select(1);
            Users.ContextMenu.MenuItems[2].PerformClick();
            Click("btnSkype");
            // The main-window line is the last expected, so waiting for it means all earlier
            // requests have been written.
            WaitFor(() => SkypeOutput.ToString().Contains("main window"));
            // Carriage returns are removed before splitting so the comparison does not depend on
            // the line ending.
            Assert.Equal(new[] { "Skype opens its add contact window", "Skype opens its search window",
                "Skype opens its chat window for alice, carol", "Skype opens its send file window for alice, carol",
                "Skype opens its profile window for bob", "Skype opens its main window" },
                SkypeOutput.ToString().Trim().Replace("\r", "").Split('\n'));
        }

        [Fact]
        public void TheStatusMenuSetsTheOwnStatusInSkypeAndShowsIt()
        {
            Start();
            ContextMenu Menu = Field<ContextMenu>("mnuStatus");
            // Menu item 3 sets Away and item 2 Skype Me; the panel shows the new status and the
            // status bar's Tag holds it as a SkypeOnlineStatus.
            Menu.MenuItems[3].PerformClick();
            WaitFor(() => Status.Panels[0].Text == "Away");
            Assert.Equal(SkypeOnlineStatus.olsAway, Status.Tag);
            Menu.MenuItems[2].PerformClick();
            WaitFor(() => Status.Panels[0].Text == "Skype Me");
            Assert.Equal(SkypeOnlineStatus.olsSkypeMe, new AccessClass().CurrentUserStatus);
        }

        [Fact]
        public void RemovingContactsAsksForEachAndFollowsSkypesAnswer()
        {
            Start();
            Select(1, 3);
            // Cancelling the first prompt ends the removal: one caption is recorded and all four
            // contacts stay.
            Assert.Equal("Confirm Contact Removal", Answer(Form => DialogResult.Cancel, () => Call("lbUsers_KeyDown", null, new KeyEventArgs(Keys.Delete))));
            Settle();
            Assert.Equal(4, Users.Items.Count);

            // Each prompt names the contact as shown (Mono's message box keeps its text in msgbox_text).
            string Prompts = "";
            Answer(Form =>
            {
                Prompts += Form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form) + ";";
                // Prompts come for dave first, then bob: the first reply is No, since the text has
                // no ";Remove" yet, and the second is Yes, so only bob is removed.
                return Prompts.Contains(";Remove") ? DialogResult.Yes : DialogResult.No;
            }, () => Users.ContextMenu.MenuItems[4].PerformClick());
            WaitFor(() => Users.Items.Count == 3);
            Assert.Equal("Remove David Brown from contact list?;Remove bob from contact list?;", Prompts);
            Assert.Equal(new[] { "Alice Smith", "Carol Jones", "David Brown" }, Names(Users));
        }

        [Fact]
        public void SkypesNotificationsReachTheLists()
        {
            Start();
            SkypeClient.Apply("USER bob ONLINESTATUS DND");
            object Bob = Users.Items[1];
            Assert.Equal(SkypeOnlineStatus.olsDoNotDisturb, Bob.GetType().GetProperty("Status").GetValue(Bob));

            // Bert sorts before bob, whose shown name is his handle.
            SkypeClient.Apply("USER bert BUDDYSTATUS 3");
            WaitFor(() => Users.Items.Count == 5);
            Assert.Equal(new[] { "Alice Smith", "Bert", "bob", "Carol Jones", "David Brown" }, Names(Users));
            Assert.Equal(1, Users.SelectedIndex);

            new AccessClass().ClearCallHistory();
            Assert.Equal(0, CallList.Items.Count);

            SkypeClient.Apply("ATTACHMENT NOT_AVAILABLE");
            // Losing the attachment empties the contacts and disables the toolbar; SUCCESS brings
            // back all five, bert included.
            WaitFor(() => Users.Items.Count == 0 && !Find<Button>("btnSearch").Enabled);
            Assert.Equal("Skype is not available", Status.Panels[1].Text);
            Assert.Equal("", Status.Panels[0].Text);
            SkypeClient.Apply("ATTACHMENT SUCCESS");
            WaitFor(() => Users.Items.Count == 5 && Find<Button>("btnSearch").Enabled);
        }

        [Fact]
        public void AHostAddsRemovesAndReadsTheSelection()
        {
            Start();
            Control.AddUserToList(new AccessClass().GetUser("bert"));
            Assert.Equal("Bert", Users.Items[1].ToString());
            Assert.Equal(48, Users.GetItemHeight(1));
            // Removal matches the handle case-sensitively: BERT removes nothing and the list keeps
            // five.
            Control.RemoveUserFromList("BERT");
            Assert.Equal(5, Users.Items.Count);
            Control.RemoveUserFromList("bert");
            Assert.Equal(new[] { "Alice Smith", "bob", "Carol Jones", "David Brown" }, Names(Users));

            Users.SetSelected(0, true);
            Users.SetSelected(3, true);
            Control.UpdateSelectedItems();
            Assert.Equal(2, ZenleNix.MelsatiaSkypeControl.ListBoxGetSelectedCount(Users));
            Assert.Equal(new[] { 0, 3 }, ZenleNix.MelsatiaSkypeControl.ListBoxGetSelectedItems(Users));
            Assert.Equal(16, Users.GetItemHeight(0));

            SkypeUserListItemComparer Comparer = new SkypeUserListItemComparer();
            // The comparer orders by shown name, with lower-case bob between Alice Smith and Carol
            // Jones rather than after them as ordinal order would place it.
            Assert.True(Comparer.Compare(Users.Items[1], Users.Items[2]) < 0);
            Assert.True(Comparer.Compare(Users.Items[0], Users.Items[1]) < 0);
        }
    }
}
