// Stand-in for the Skype client, a host program that is not rebuilt here. Its state lives in
// memory and is read at Connect from a plain text file (SKYPE_STUB_DATA, else skype.txt beside
// this assembly); it answers the access objects from that state, changes it when asked and raises
// the events Skype raises. Lines on standard input in Skype's notification form play Skype's side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace SKYPEAPILib
{
    public static class SkypeClient
    {
        static readonly object s_lock = new object();
        static readonly List<AccessClass> s_clients = new List<AccessClass>();
        static List<User> s_users = new List<User>();
        static List<Call> s_calls = new List<Call>();
        static SkypeOnlineStatus s_ownStatus = SkypeOnlineStatus.olsOffline;
        static int s_nextCallId = 1;
        static Thread s_input = null;

        // Skype's words; a word's index is its enum value, and an unknown word gives -1, unknown.
        static readonly string[] s_arrOnlineWords = { "OFFLINE", "ONLINE", "AWAY", "NA", "DND", "INVISIBLE", "SKYPEME", "LOGGEDOUT" };
        static readonly string[] s_arrTypeWords = { "INCOMING_PSTN", "OUTGOING_PSTN", "INCOMING_P2P", "OUTGOING_P2P" };
        static readonly string[] s_arrCallWords = { "UNPLACED", "ROUTING", "EARLYMEDIA", "FAILED", "RINGING", "INPROGRESS", "ONHOLD", "FINISHED", "MISSED", "REFUSED", "BUSY", "CANCELLED" };
        static readonly string[] s_arrAttachWords = { "SUCCESS", "PENDING", "REFUSED", "NOT_AVAILABLE" };

        static string DataFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("SKYPE_STUB_DATA")
                    ?? Path.Combine(Path.GetDirectoryName(typeof(SkypeClient).Assembly.Location), "skype.txt");
            }
        }

        internal static SkypeOnlineStatus OwnStatus
        {
            get { lock (s_lock) return s_ownStatus; }
        }

        static AccessClass[] Clients
        {
            get { lock (s_lock) return s_clients.ToArray(); }
        }

        internal static void Connect(AccessClass Client)
        {
            lock (s_lock)
                if (!s_clients.Contains(Client))
                    s_clients.Add(Client);
            if (!File.Exists(DataFile))
            {
                Client.RaiseAPIStatusChanged(SkypeAPIAttachmentStatus.apiAttachNotAvailable);
                return;
            }
            Load(File.ReadAllLines(DataFile));
            lock (s_lock)
                if (s_input == null)
                {
                    s_input = new Thread(ReadInput);
                    s_input.IsBackground = true;
                    s_input.Start();
                }
            Client.RaiseAPIStatusChanged(SkypeAPIAttachmentStatus.apiAttachSuccess);
        }

        /// <summary>
        /// Lines "status|presence", "user|handle|full name|display name|country|presence|buddy
        /// status" and "call|partner|start|seconds|type|status"; any other line is passed over.
        /// </summary>
        static void Load(string[] Lines)
        {
            List<User> Users = new List<User>();
            List<Call> Calls = new List<Call>();
            SkypeOnlineStatus Own = SkypeOnlineStatus.olsOnline;
            foreach (string Line in Lines)
            {
                string[] f = Line.Split('|');
                if (f[0] == "status")
                    Own = (SkypeOnlineStatus)Array.IndexOf(s_arrOnlineWords, f[1]);
                else if (f[0] == "user")
                {
                    User NewUser = NewUserOf(f[1]);
                    NewUser.FullName = f[2];
                    NewUser.DisplayName = f[3].Length > 0 ? f[3] : f[2];
                    NewUser.Country = f[4];
                    NewUser.OnlineStatus = (SkypeOnlineStatus)Array.IndexOf(s_arrOnlineWords, f[5]);
                    NewUser.BuddyStatus = int.Parse(f[6]);
                    Users.Add(NewUser);
                }
                else if (f[0] == "call")
                {
                    User Partner = Users.Find(u => u.Handle == f[1]);
                    Call NewCall = new Call();
                    NewCall.PartnerHandle = f[1];
                    NewCall.PartnerDisplayName = Partner == null ? "" : Partner.DisplayName;
                    NewCall.Timestamp = DateTime.Parse(f[2], CultureInfo.InvariantCulture);
                    NewCall.Duration = int.Parse(f[3]);
                    NewCall.Type = (SkypeCallType)Array.IndexOf(s_arrTypeWords, f[4]);
                    NewCall.m_status = (SkypeCallProgress)Array.IndexOf(s_arrCallWords, f[5]);
                    Calls.Add(NewCall);
                }
            }
            lock (s_lock)
            {
                foreach (Call LoadedCall in Calls)
                    LoadedCall.ID = s_nextCallId++;
                s_users = Users;
                s_calls = Calls;
                s_ownStatus = Own;
            }
        }

        static User NewUserOf(string Handle)
        {
            User NewUser = new User();
            NewUser.Handle = Handle;
            NewUser.FullName = NewUser.DisplayName = NewUser.Country = "";
            NewUser.OnlineStatus = SkypeOnlineStatus.olsOffline;
            return NewUser;
        }

        /// <summary>
        /// The known user with this handle; an unknown handle joins the users, as no contact.
        /// </summary>
        static User UserOf(string Handle)
        {
            lock (s_lock)
            {
                User Found = s_users.Find(u => u.Handle == Handle);
                if (Found == null)
                {
                    Found = NewUserOf(Handle);
                    s_users.Add(Found);
                }
                return Found;
            }
        }

        static bool IsActive(Call Call)
        {
            SkypeCallProgress Status = Call.Status;
            return Status == SkypeCallProgress.clsRouting || Status == SkypeCallProgress.clsEarlyMedia
                || Status == SkypeCallProgress.clsRinging || Status == SkypeCallProgress.clsInProgress
                || Status == SkypeCallProgress.clsOnHold;
        }

        internal static UserCollection GetFriends()
        {
            lock (s_lock)
                return new UserCollection(s_users.FindAll(u => u.BuddyStatus == 3));
        }

        /// <summary>
        /// The whole call history, or only the calls that have not ended.
        /// </summary>
        internal static CallCollection GetCalls(bool ActiveOnly)
        {
            lock (s_lock)
                return new CallCollection(s_calls.FindAll(c => !ActiveOnly || IsActive(c)));
        }

        internal static User GetUser(string Handle)
        {
            return UserOf(Handle);
        }

        /// <summary>
        /// A new call with the partner, starting now; it joins the history.
        /// </summary>
        static Call AddCall(string PartnerHandle, string PartnerDisplayName, SkypeCallType Type)
        {
            Call NewCall = new Call();
            NewCall.PartnerHandle = PartnerHandle;
            NewCall.PartnerDisplayName = PartnerDisplayName;
            NewCall.Timestamp = DateTime.Now;
            NewCall.Type = Type;
            lock (s_lock)
            {
                NewCall.ID = s_nextCallId++;
                s_calls.Add(NewCall);
            }
            return NewCall;
        }

        /// <summary>
        /// A call to a known user (P2P) or to a "+number" (PSTN) rings, then is in progress.
        /// </summary>
        internal static Call PlaceCall(AccessClass Client, string Target)
        {
            bool bPSTN = Regex.IsMatch(Target, @"^\+\d+$");
            User Partner;
            lock (s_lock)
                Partner = s_users.Find(u => u.Handle == Target);
            // In this stub only a handle among the loaded users or a "+digits" number can be
            // called, while Skype can call any Skype name. Anything else gives error 1 and a null
            // call.
            if (Partner == null && !bPSTN)
            {
                Client.RaiseError(1, "Cannot call " + Target + ": no such user or number");
                return null;
            }
            Call NewCall = AddCall(Target, Partner == null ? "" : Partner.DisplayName, bPSTN ? SkypeCallType.cltOutgoingPSTN : SkypeCallType.cltOutgoingP2P);
            // A call placed in this stub rings and is then in progress before PlaceCall returns,
            // and both steps raise CallStatusChanged on the caller's thread. In Skype the call
            // keeps ringing until the partner answers.
            SetCallStatus(NewCall, SkypeCallProgress.clsRinging);
            SetCallStatus(NewCall, SkypeCallProgress.clsInProgress);
            return NewCall;
        }

        internal static void SetCallStatus(Call ChangedCall, SkypeCallProgress Status)
        {
            lock (s_lock)
            {
                ChangedCall.m_status = Status;
                if (Status == SkypeCallProgress.clsFinished)
                    ChangedCall.Duration = (int)(DateTime.Now - ChangedCall.Timestamp).TotalSeconds;
            }
            foreach (AccessClass Client in Clients)
                Client.RaiseCallStatusChanged(ChangedCall, Status);
        }

        internal static void SetOwnStatus(SkypeOnlineStatus Status)
        {
            lock (s_lock)
                s_ownStatus = Status;
            foreach (AccessClass Client in Clients)
                Client.RaiseUserStatusChanged(Status);
        }

        /// <summary>
        /// Ended calls leave the history; calls still going stay.
        /// </summary>
        internal static void ClearCallHistory()
        {
            lock (s_lock)
                s_calls.RemoveAll(c => !IsActive(c));
            foreach (AccessClass Client in Clients)
                Client.RaiseCallHistoryChanged();
        }

        static void SetBuddyStatus(string Handle, int Status)
        {
            User Buddy = UserOf(Handle);
            lock (s_lock)
                Buddy.BuddyStatus = Status;
            foreach (AccessClass Client in Clients)
                Client.RaiseResult("USER " + Handle + " BUDDYSTATUS " + Status);
        }

        /// <summary>
        /// Knows "SET USER handle BUDDYSTATUS n"; anything else is answered with Error.
        /// </summary>
        internal static void SendCommand(AccessClass Client, string Command)
        {
            string[] f = Command.Split(' ');
            int Status;
            // This stub understands only this one command. Skype's API knows many more, and here
            // each of them gives error 2 instead.
            if (f.Length == 5 && f[0] == "SET" && f[1] == "USER" && f[3] == "BUDDYSTATUS" && int.TryParse(f[4], out Status))
                SetBuddyStatus(f[2], Status);
            else
                Client.RaiseError(2, "Unknown command: " + Command);
        }

        internal static void OpenWindow(string Window, string[] Handles)
        {
            Console.WriteLine("Skype opens its " + Window + " window" + (Handles == null ? "" : " for " + string.Join(", ", Handles)));
        }

        /// <summary>
        /// Applies one line of Skype's side: "USER handle ONLINESTATUS word", "USER handle
        /// BUDDYSTATUS n", "CALL handle RINGING" (handle calls you) or "ATTACHMENT word".
        /// </summary>
        public static void Apply(string Line)
        {
            string[] f = Line.Trim().Split(' ');
            if (f.Length == 4 && f[0] == "USER" && f[2] == "ONLINESTATUS")
            {
                User Changed = UserOf(f[1]);
                SkypeOnlineStatus Status = (SkypeOnlineStatus)Array.IndexOf(s_arrOnlineWords, f[3]);
                lock (s_lock)
                    Changed.OnlineStatus = Status;
                foreach (AccessClass Client in Clients)
                    Client.RaiseOnlineStatusChanged(Changed, Status);
            }
            else if (f.Length == 4 && f[0] == "USER" && f[2] == "BUDDYSTATUS")
                SetBuddyStatus(f[1], int.Parse(f[3]));
            else if (f.Length == 3 && f[0] == "CALL" && f[2] == "RINGING")
                SetCallStatus(AddCall(f[1], UserOf(f[1]).DisplayName, f[1].StartsWith("+") ? SkypeCallType.cltIncomingPSTN : SkypeCallType.cltIncomingP2P), SkypeCallProgress.clsRinging);
            else if (f.Length == 2 && f[0] == "ATTACHMENT")
                foreach (AccessClass Client in Clients)
                    Client.RaiseAPIStatusChanged((SkypeAPIAttachmentStatus)Array.IndexOf(s_arrAttachWords, f[1]));
            else
                Console.Error.WriteLine("Skype stand-in: unknown line: " + Line);
        }

        static void ReadInput()
        {
            string Line;
            // Skype's notifications come from the running client. In this stub they are lines read
            // from standard input on one background thread, started by the first Connect that
            // finds the data file.
            while ((Line = Console.In.ReadLine()) != null)
            {
                try
                {
                    Apply(Line);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Skype stand-in: " + e.Message);
                }
            }
        }
    }
}
