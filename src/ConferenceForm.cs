/*
 * Shows every contact in a checked list that toggles on one click and hands back the handles of
 * the checked ones. A caller sets Contacts before showing the dialog and reads Participants after
 * it closes with OK. Enter presses OK and Escape presses Cancel.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZenleNix
{
    /// <summary>
    /// The Conference button's dialog: every contact in a checked list; OK hands the checked
    /// contacts' handles back through Participants.
    /// </summary>
    public class ConferenceForm : Form
    {
        private CheckedListBox lbContacts;
        private Button btnOK;
        private Button btnCancel;

        public ConferenceForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbContacts = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lbContacts
            // 
            this.lbContacts.CheckOnClick = true;
            this.lbContacts.IntegralHeight = false;
            this.lbContacts.Location = new System.Drawing.Point(8, 8);
            this.lbContacts.Name = "lbContacts";
            this.lbContacts.Size = new System.Drawing.Size(224, 208);
            this.lbContacts.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(76, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(157, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // ConferenceForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 255);
            this.Controls.Add(this.lbContacts);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConferenceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Conference Call";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The contact list's SkypeUserListItem items, listed by their shown names.
        /// </summary>
        public object[] Contacts
        {
            set
            {
                lbContacts.Items.Clear();
                lbContacts.Items.AddRange(value);
            }
        }

        /// <summary>
        /// The handles of the checked contacts.
        /// </summary>
        public string[] Participants
        {
            get
            {
                ArrayList Handles = new ArrayList();
                // The cast throws if an item given through Contacts is not a SkypeUserListItem.
                // With nothing checked the result is an empty array.
                foreach (SkypeUserListItem Item in lbContacts.CheckedItems)
                    Handles.Add(Item.Handle);
                return (string[])Handles.ToArray(typeof(string));
            }
        }
    }
}
