using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using SKYPEAPILib;

namespace ZenleNix
{
  public partial class MelsatiaSkypeControl
  {
    #region Worker Thread
    /// <summary>
    /// The Skype access object belongs to the worker thread. The UI reaches it only through the
    /// m_evt... events and the locked properties, and the worker is done with it when it leaves.
    /// </summary>
    private AccessClass m_objSkype = null;

    private void SkypeWorkerThread(object State)
    {
      m_objSkype = new AccessClass();
      m_objSkype.APIStatusChanged += new APIStatusChangedEventHandler(objSkype_APIStatusChanged);
      m_objSkype.UserStatusChanged += new UserStatusChangedEventHandler(objSkype_UserStatusChanged);
      m_objSkype.OnlineStatusChanged += new OnlineStatusChangedEventHandler(objSkype_OnlineStatusChanged);
      m_objSkype.CallStatusChanged += new CallStatusChangedEventHandler(objSkype_CallStatusChanged);
      m_objSkype.CallHistoryChanged += new CallHistoryChangedEventHandler(objSkype_CallHistoryChanged);
      m_objSkype.Result += new ResultEventHandler(objSkype_Result);
      m_objSkype.Error += new ErrorEventHandler(objSkype_Error);
      m_objSkype.Connect();

      // The order matters: WaitAny answers the lowest signalled index first, so m_evtExit wins.
      WaitHandle[] arrEvents = new WaitHandle[] { m_evtExit, m_evtClearLists, m_evtResetLists, m_evtCheckCalls,
        m_evtPlaceCall, m_evtPlaceConferenceCall, m_evtHangupCalls, m_evtAnswerCall, m_evtCancellCall,
        m_evtAddUser, m_evtSearchForUser, m_evtChat, m_evtFileTransfer, m_evtUserInfo, m_evtShowSkype,
        m_evtAddUserToList, m_evtChangeStatus, m_evtRemoveUsers, m_evtClearCallHistory };
      int nEvent;
      while((nEvent = WaitHandle.WaitAny(arrEvents)) != 0)
      {
        // A failed request is only traced; the worker goes on with the next one.
        try
        {
          HandleEvent(arrEvents[nEvent]);
        }
        catch(Exception e)
        {
          Trace.WriteLine(e.Message);
        }
      }

      m_objSkype.APIStatusChanged -= new APIStatusChangedEventHandler(objSkype_APIStatusChanged);
      m_objSkype.UserStatusChanged -= new UserStatusChangedEventHandler(objSkype_UserStatusChanged);
      m_objSkype.OnlineStatusChanged -= new OnlineStatusChangedEventHandler(objSkype_OnlineStatusChanged);
      m_objSkype.CallStatusChanged -= new CallStatusChangedEventHandler(objSkype_CallStatusChanged);
      m_objSkype.CallHistoryChanged -= new CallHistoryChangedEventHandler(objSkype_CallHistoryChanged);
      m_objSkype.Result -= new ResultEventHandler(objSkype_Result);
      m_objSkype.Error -= new ErrorEventHandler(objSkype_Error);
      m_objSkype = null;
    }

    private void HandleEvent(WaitHandle Event)
    {
      if(Event == m_evtClearLists)
        InvokeOnControl(delegate { ClearLists(); UpdateButtons(); });
      else if(Event == m_evtResetLists)
        ResetLists();
      else if(Event == m_evtCheckCalls)
        CheckCalls();
      else if(Event == m_evtPlaceCall)
        m_objSkype.PlaceCall(CallToPlace);
      else if(Event == m_evtPlaceConferenceCall)
        m_objSkype.PlaceConferenceCall(ConferenceCallToPlace);
      else if(Event == m_evtHangupCalls)
      {
        foreach(Call ActiveCall in m_objSkype.GetActiveCallList())
          ActiveCall.Status = SkypeCallProgress.clsFinished;
      }
      else if(Event == m_evtAnswerCall || Event == m_evtCancellCall)
      {
        foreach(Call ActiveCall in m_objSkype.GetActiveCallList())
          if(IsIncomingRinging(ActiveCall))
          {
            ActiveCall.Status = (Event == m_evtAnswerCall) ? SkypeCallProgress.clsInProgress : SkypeCallProgress.clsRefused;
            break;
          }
      }
      else if(Event == m_evtAddUser)
        m_objSkype.OpenAddContactDialog();
      else if(Event == m_evtSearchForUser)
        m_objSkype.OpenSearchDialog();
      else if(Event == m_evtChat)
        m_objSkype.OpenChatWindow(SelectedUsers ?? new string[0]);
      else if(Event == m_evtFileTransfer)
        m_objSkype.OpenFileTransferWindow(SelectedUsers ?? new string[0]);
      else if(Event == m_evtUserInfo)
      {
        // The UI lets through one selected contact at the most.
        foreach(string Handle in SelectedUsers ?? new string[0])
          m_objSkype.OpenProfileWindow(Handle);
      }
      else if(Event == m_evtShowSkype)
        m_objSkype.ShowSkypeWindow();
      else if(Event == m_evtAddUserToList)
      {
        User NewUser = m_objSkype.GetUser(UserToAdd);
        InvokeOnControl(delegate { AddUserToList(NewUser); });
      }
      else if(Event == m_evtChangeStatus)
        m_objSkype.CurrentUserStatus = OnlineStatus;
      else if(Event == m_evtRemoveUsers)
      {
        // The contacts leave the list when Skype answers "USER x BUDDYSTATUS 1".
        foreach(string Handle in UsersToRemove)
          m_objSkype.SendCommand("SET USER " + Handle + " BUDDYSTATUS 1");
      }
      else if(Event == m_evtClearCallHistory)
        m_objSkype.ClearCallHistory();
    }

    /// <summary>
    /// Runs a change to the UI on the control's thread. Invoke needs the handle, so until the host
    /// shows the control the worker waits for it, or for m_evtExit.
    /// </summary>
    private void InvokeOnControl(MethodInvoker Method)
    {
      while(!IsHandleCreated && !m_evtExit.WaitOne(50))
        ;
      if(IsHandleCreated)
        Invoke(Method);
    }

    private static bool IsIncomingRinging(Call ActiveCall)
    {
      return ActiveCall.Status == SkypeCallProgress.clsRinging &&
        (ActiveCall.Type == SkypeCallType.cltIncomingPSTN || ActiveCall.Type == SkypeCallType.cltIncomingP2P);
    }

    /// <summary>
    /// Reloads the friends, the call history, the SkypeOut numbers known from it (without the
    /// "+", which Call adds) and the own status, then checks the calls.
    /// </summary>
    private void ResetLists()
    {
      ArrayList Users = new ArrayList();
      foreach(User Friend in m_objSkype.GetFriendList())
        Users.Add(new SkypeUserListItem(Friend));
      Users.Sort(new SkypeUserListItemComparer());

      ArrayList Calls = new ArrayList();
      ArrayList Numbers = new ArrayList();
      foreach(Call HistoryCall in m_objSkype.GetCallHistory())
      {
        Calls.Add(new SkypeCallListItem(HistoryCall));
        string Number = HistoryCall.PartnerHandle.TrimStart('+');
        if((HistoryCall.Type == SkypeCallType.cltIncomingPSTN || HistoryCall.Type == SkypeCallType.cltOutgoingPSTN) && !Numbers.Contains(Number))
          Numbers.Add(Number);
      }
      Calls.Sort(new SkypeCallListItemComparer());

      SkypeOnlineStatus Status = m_objSkype.CurrentUserStatus;
      string StatusText = objConversion.SkypeOnlineStatusAsText(Status);
      InvokeOnControl(delegate
      {
        ClearLists();
        FillInLists(Status, StatusText, (SkypeUserListItem[])Users.ToArray(typeof(SkypeUserListItem)),
          (string[])Numbers.ToArray(typeof(string)), (SkypeCallListItem[])Calls.ToArray(typeof(SkypeCallListItem)));
      });
      CheckCalls();
    }

    /// <summary>
    /// Sets ActiveCalls, ConnectedCalls and ActiveIncomingCalls from Skype's active calls, offers
    /// a ringing incoming call in the program panel, and updates the buttons.
    /// </summary>
    private void CheckCalls()
    {
      bool bActive = false;
      bool bConnected = false;
      string Caller = null;
      foreach(Call ActiveCall in m_objSkype.GetActiveCallList())
      {
        bActive = true;
        if(ActiveCall.Status == SkypeCallProgress.clsInProgress)
          bConnected = true;
        if(IsIncomingRinging(ActiveCall))
          Caller = ActiveCall.PartnerDisplayName.Length > 0 ? ActiveCall.PartnerDisplayName : ActiveCall.PartnerHandle;
      }
      ActiveCalls = bActive;
      ConnectedCalls = bConnected;
      ActiveIncomingCalls = (Caller != null);
      InvokeOnControl(delegate
      {
        // Once no call rings, the offer to answer gives way to the attachment text again.
        if(Caller != null)
          pnlProgramStatus.Text = "Incoming call from " + Caller + " - Click to answer";
        else if(pnlProgramStatus.Text.IndexOf("Click to answer") != -1)
          pnlProgramStatus.Text = objConversion.SkypeAPIAttachmentStatusAsText(APIStatus);
        UpdateButtons();
      });
    }
    #endregion
  }
}
