/*
 * Checks that friends are listed by shown name and that selecting a single contact changes its
 * height and the list's header.
 */
using System.Windows.Forms;
using Xunit;

namespace MelsatiaSkypeControl.Tests
{
    public class ContactTests : Host
    {
        [Fact]
        public void FriendsAreListedByShownNameAndASingleSelectionGrows()
        {
            Start();
            Assert.Equal(new[] { "Alice Smith", "bob", "Carol Jones", "David Brown" }, Names(Users));
            Assert.Equal("Online", Status.Panels[0].Text);
            Select(2);
            // Index 2 is the third of the four friends.
            Assert.Equal("Skype Contacts (3 of 4)", Field<Label>("lblUsers").Text);
            // Only the single selected contact is drawn 48 pixels tall; the others keep 16.
            Assert.Equal(48, Users.GetItemHeight(2));
            Assert.Equal(16, Users.GetItemHeight(1));
            // The grown contact shrinks back; the last contact, added to the selection, stays in it.
            Select(2, 3);
            Assert.Equal(16, Users.GetItemHeight(2));
            Assert.Equal(new[] { 2, 3 }, ZenleNix.MelsatiaSkypeControl.ListBoxGetSelectedItems(Users));
        }
    }
}
