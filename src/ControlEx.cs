/*
 * Wraps Skype API users and calls in list item objects and supplies comparers that order them for
 * display. Each item copies its values from a SKYPEAPILib User or Call once, in its constructor,
 * so later changes on the Skype side appear only through the settable properties. Both comparers
 * cast their arguments without checking, so sorting a list that holds any other type throws
 * InvalidCastException. Users sort by visible name, and calls sort newest first.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using SKYPEAPILib;

namespace ZenleNix
{
    /// <summary>
    /// Orders users by the name they show, which is the full name or, when that is empty, the
    /// handle. For example, a user with no full name and handle "bob" is compared as "bob" against
    /// "Alice", so Alice sorts first.
    /// </summary>
    public class SkypeUserListItemComparer : IComparer
    {
        public int Compare(Object obj1, Object obj2)
        {
            SkypeUserListItem user1 = (SkypeUserListItem)obj1;
            SkypeUserListItem user2 = (SkypeUserListItem)obj2;

            string name1 = "";
            string name2 = "";

            if (user1.FullName.Length > 0)
                name1 = user1.FullName;
            else
                name1 = user1.Handle;

            if (user2.FullName.Length > 0)
                name2 = user2.FullName;
            else
                name2 = user2.Handle;

            // String.Compare(string, string) is culture-sensitive, so the order follows the
            // current culture's rules rather than raw character codes.
            return String.Compare(name1, name2);
        }

    }

    /// <summary>
    /// Snapshot of one contact, with selection and layout state kept alongside it for the control
    /// that draws the list.
    /// </summary>
    class SkypeUserListItem {
        string m_strHandle = "";
        string m_strFullName = "";
        string m_strDisplayName = "";
        string m_strCountry = "";

        Boolean m_bSelected = false;
        Boolean m_bMultiSelect = false;

        /// <summary>
        /// Starts at the control's unselected height, and callers change it through Height when the
        /// item's selection changes.
        /// </summary>
        int m_iHeight = MelsatiaSkypeControl.ItemHeightUnselected;

        SkypeOnlineStatus m_status = default(SkypeOnlineStatus);

        public SkypeUserListItem(User User)
        {
            m_strHandle = User.Handle;
            m_strFullName = User.FullName;

            // Uses the same fallback as the comparer, so the text ToString returns matches the key
            // the list is sorted by.
            if (m_strFullName.Length == 0)
                m_strDisplayName = m_strHandle;
            else
                m_strDisplayName = m_strFullName;

            m_status = User.OnlineStatus;
            m_strCountry = User.Country;
        }

        public override string ToString()
        {
            return m_strDisplayName;
        }

        public string Handle
        {
            get
            {
                return m_strHandle;
            }
        }

        public string FullName
        {
            get
            {
                return m_strFullName;
            }
        }

        public Boolean Selected
        {
            get
            {
                return m_bSelected;
            }
            set
            {
                m_bSelected = value;
            }
        }

        public Boolean MultiSelect
        {
            get
            {
                return m_bMultiSelect;
            }
            set
            {
                m_bMultiSelect = value;
            }
        }

        public int Height
        {
            get
            {
                return m_iHeight;
            }
            set
            {
                m_iHeight = value;
            }
        }

        public SkypeOnlineStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }

        public string Country
        {
            get
            {
                return m_strCountry;
            }
        }
    }

    /// <summary>
    /// Sorts calls by start time, latest first. Calls that start at the same time are ordered by
    /// partner handle, ascending. If the handle also matches, the higher ID comes first. For
    /// example, calls to "amy" and "ben" at the same instant put amy first, and two calls to amy
    /// put ID 12 before ID 7. The result is zero only when all three values are equal.
    /// </summary>
    class SkypeCallListItemComparer : IComparer
    {
        public int Compare(Object obj1, Object obj2)
        {
            SkypeCallListItem call1 = (SkypeCallListItem)obj1;
            SkypeCallListItem call2 = (SkypeCallListItem)obj2;

            if (call1.CallStart > call2.CallStart)
                return -1;

            if (call1.CallStart < call2.CallStart)
                return 1;

            int iCompPartnerHandle = call1.PartnerHandle.CompareTo(call2.PartnerHandle);

            if (iCompPartnerHandle != 0)
                return iCompPartnerHandle;

            if (call1.ID > call2.ID)
                return -1;

            if (call1.ID < call2.ID)
                return 1;

            return 0;
        }
    }

    class SkypeCallListItem {
        int m_iID = -1;
        string m_strPartnerHandle = "";
        string m_strPartnerName = "";
        DateTime m_dtCallStart;
        int m_iDuration;
        /// <summary>
        /// These defaults are always replaced by the only constructor.
        /// </summary>
        SkypeCallProgress m_status = SkypeCallProgress.cpsUnknown;
        SkypeCallType m_type = SkypeCallType.clsUnknown;

        public SkypeCallListItem(Call Call)
        {
            m_iID = Call.ID;
            m_strPartnerHandle = Call.PartnerHandle;
            m_strPartnerName = Call.PartnerDisplayName;
            m_dtCallStart = Call.Timestamp;
            // Duration has no setter, so it keeps the value read when the item was built, even if
            // the call is still running.
            m_iDuration = Call.Duration;
            m_status = Call.Status;
            m_type = Call.Type;
        }

        public int ID
        {
            get
            {
                return m_iID;
            }
        }

        public string PartnerHandle
        {
            get
            {
                return m_strPartnerHandle;
            }
        }

        public string PartnerName
        {
            get
            {
                return m_strPartnerName;
            }
        }

        public DateTime CallStart
        {
            get
            {
                return m_dtCallStart;
            }
        }

        public int Duration
        {
            get
            {
                return m_iDuration;
            }
        }

        public SkypeCallProgress Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }

        public SkypeCallType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
    }

}
