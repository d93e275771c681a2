// Stand-in for the SKYPEAPILib COM library, which can't be had here: the types, members and
// events that MelsatiaSkypeControl uses. The access object talks to SkypeClient, a plain
// stand-in for the Skype client itself.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SKYPEAPILib
{
    public enum SkypeOnlineStatus
    {
        olsUnknown = -1, olsOffline = 0, olsOnline = 1, olsAway = 2, olsNotAvailable = 3,
        olsDoNotDisturb = 4, olsInvisible = 5, olsSkypeMe = 6, olsLoggedOut = 7
    }

    public enum SkypeAPIAttachmentStatus
    {
        apiAttachUnknown = -1, apiAttachSuccess = 0, apiAttachPendingAuthorization = 1,
        apiAttachRefused = 2, apiAttachNotAvailable = 3, apiAttachAvailable = 32769
    }

    public enum SkypeCallProgress
    {
        cpsUnknown = -1, clsUnplaced = 0, clsRouting = 1, clsEarlyMedia = 2, clsFailed = 3,
        clsRinging = 4, clsInProgress = 5, clsOnHold = 6, clsFinished = 7, clsMissed = 8,
        clsRefused = 9, clsBusy = 10, clsCancelled = 11
    }

    public enum SkypeCallType
    {
        clsUnknown = -1, cltIncomingPSTN = 0, cltOutgoingPSTN = 1, cltIncomingP2P = 2, cltOutgoingP2P = 3
    }

    public class User
    {
        public string Handle { get; internal set; }
        public string FullName { get; internal set; }
        public string DisplayName { get; internal set; }
        public SkypeOnlineStatus OnlineStatus { get; internal set; }
        public string Country { get; internal set; }
        /// <summary>1 deleted, 2 pending, 3 friend; 0 never a contact.</summary>
        internal int BuddyStatus;
    }

    public class Call
    {
        internal SkypeCallProgress m_status;

        public int ID { get; internal set; }
        public string PartnerHandle { get; internal set; }
        public string PartnerDisplayName { get; internal set; }
        public DateTime Timestamp { get; internal set; }
        public int Duration { get; internal set; }
        public SkypeCallType Type { get; internal set; }

        /// <summary>
        /// Setting it asks Skype to change the call: finish it, answer it or refuse it.
        /// </summary>
        public SkypeCallProgress Status
        {
            get { return m_status; }
            set { SkypeClient.SetCallStatus(this, value); }
        }
    }

    public class UserCollection : ReadOnlyCollection<User>
    {
        public UserCollection(IList<User> Users) : base(Users) { }
    }

    public class CallCollection : ReadOnlyCollection<Call>
    {
        public CallCollection(IList<Call> Calls) : base(Calls) { }
    }

    public interface Conversion
    {
        string SkypeAPIAttachmentStatusAsText(SkypeAPIAttachmentStatus Status);
        string SkypeOnlineStatusAsText(SkypeOnlineStatus Status);
    }

    public class ConversionClass : Conversion
    {
        public string SkypeAPIAttachmentStatusAsText(SkypeAPIAttachmentStatus Status)
        {
            switch (Status)
            {
                case SkypeAPIAttachmentStatus.apiAttachSuccess: return "Attached to Skype";
                case SkypeAPIAttachmentStatus.apiAttachPendingAuthorization: return "Waiting for Skype to authorize";
                case SkypeAPIAttachmentStatus.apiAttachRefused: return "Skype refused the attachment";
                case SkypeAPIAttachmentStatus.apiAttachNotAvailable: return "Skype is not available";
                case SkypeAPIAttachmentStatus.apiAttachAvailable: return "Skype is available";
                default: return "Attachment unknown";
            }
        }

        static readonly string[] s_arrOnlineStatusTexts = { "Offline", "Online", "Away", "Not Available", "Do Not Disturb", "Invisible", "Skype Me", "Logged Out" };

        public string SkypeOnlineStatusAsText(SkypeOnlineStatus Status)
        {
            int Index = (int)Status;
            return Index >= 0 && Index < s_arrOnlineStatusTexts.Length ? s_arrOnlineStatusTexts[Index] : "Unknown";
        }
    }

    public delegate void APIStatusChangedEventHandler(SkypeAPIAttachmentStatus Status);
    public delegate void UserStatusChangedEventHandler(SkypeOnlineStatus Status);
    public delegate void OnlineStatusChangedEventHandler(User User, SkypeOnlineStatus Status);
    public delegate void CallStatusChangedEventHandler(Call ChangedCall, SkypeCallProgress Status);
    public delegate void CallHistoryChangedEventHandler();
    public delegate void ResultEventHandler(string Result);
    public delegate void ErrorEventHandler(int ErrorNumber, string Message);

    /// <summary>
    /// The access object: one program's connection to Skype. Its events are raised on the thread
    /// that caused them, or on the thread that reads Skype's side from standard input.
    /// </summary>
    public class AccessClass
    {
        public event APIStatusChangedEventHandler APIStatusChanged;
        public event UserStatusChangedEventHandler UserStatusChanged;
        public event OnlineStatusChangedEventHandler OnlineStatusChanged;
        public event CallStatusChangedEventHandler CallStatusChanged;
        public event CallHistoryChangedEventHandler CallHistoryChanged;
        public event ResultEventHandler Result;
        public event ErrorEventHandler Error;

        /// <summary>
        /// This stub has no authorization step: Connect raises not available when the data file is
        /// missing, and success otherwise, before it returns. Skype, by contrast, first asks its
        /// user to allow the program.
        /// </summary>
        public void Connect() { SkypeClient.Connect(this); }
        public UserCollection GetFriendList() { return SkypeClient.GetFriends(); }
        public CallCollection GetCallHistory() { return SkypeClient.GetCalls(false); }
        public CallCollection GetActiveCallList() { return SkypeClient.GetCalls(true); }
        public User GetUser(string Handle) { return SkypeClient.GetUser(Handle); }
        public Call PlaceCall(string Target) { return SkypeClient.PlaceCall(this, Target); }
        /// <summary>
        /// In this stub a conference is one separate outgoing call per target, placed in turn,
        /// whereas Skype joins the targets in one conference call.
        /// </summary>
        public void PlaceConferenceCall(string[] Targets)
        {
            foreach (string Target in Targets)
                SkypeClient.PlaceCall(this, Target);
        }
        public SkypeOnlineStatus CurrentUserStatus
        {
            get { return SkypeClient.OwnStatus; }
            set { SkypeClient.SetOwnStatus(value); }
        }
        public void ClearCallHistory() { SkypeClient.ClearCallHistory(); }
        public void SendCommand(string Command) { SkypeClient.SendCommand(this, Command); }
        /// <summary>
        /// In this stub these open no window and only write a line to standard output, unlike
        /// Skype, which opens the named dialog or window.
        /// </summary>
        public void OpenAddContactDialog() { SkypeClient.OpenWindow("add contact", null); }
        public void OpenSearchDialog() { SkypeClient.OpenWindow("search", null); }
        public void OpenChatWindow(string[] Handles) { SkypeClient.OpenWindow("chat", Handles); }
        public void OpenFileTransferWindow(string[] Handles) { SkypeClient.OpenWindow("send file", Handles); }
        public void OpenProfileWindow(string Handle) { SkypeClient.OpenWindow("profile", new string[] { Handle }); }
        public void ShowSkypeWindow() { SkypeClient.OpenWindow("main", null); }

        internal void RaiseAPIStatusChanged(SkypeAPIAttachmentStatus Status) { APIStatusChanged?.Invoke(Status); }
        internal void RaiseUserStatusChanged(SkypeOnlineStatus Status) { UserStatusChanged?.Invoke(Status); }
        internal void RaiseOnlineStatusChanged(User User, SkypeOnlineStatus Status) { OnlineStatusChanged?.Invoke(User, Status); }
        internal void RaiseCallStatusChanged(Call ChangedCall, SkypeCallProgress Status) { CallStatusChanged?.Invoke(ChangedCall, Status); }
        internal void RaiseCallHistoryChanged() { CallHistoryChanged?.Invoke(); }
        internal void RaiseResult(string Text) { Result?.Invoke(Text); }
        internal void RaiseError(int ErrorNumber, string Message) { Error?.Invoke(ErrorNumber, Message); }
    }
}
