/*
 * Hosts a Skype front end as a Windows Forms user control built on SKYPEAPILib: a contacts list, a
 * dial pad with a number box, a call history list, a toolbar and a two-panel status bar. The UI
 * handlers shown here never call Skype themselves. They put request data into lock-guarded
 * properties and set one of the AutoResetEvents, for the SkypeWorkerThread that the constructor
 * queues on the thread pool. Skype notifications arrive in static objSkype_* callbacks, which
 * reach the live control through the static Me field and update lists and status text.
 * UpdateButtons recomputes every enabled state from the API status, call flags, KeypadActive and
 * the contact selection.
 */
using System;
using System.IO;

using SKYPEAPILib;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZenleNix
{
  public partial class MelsatiaSkypeControl : System.Windows.Forms.UserControl
  {
    #region Controls
    private System.Windows.Forms.ContextMenu mnuUser;
    private System.Windows.Forms.MenuItem menuItem4;
    private System.Windows.Forms.MenuItem mnuChat;
    private System.Windows.Forms.MenuItem mnuFile;
    private System.Windows.Forms.MenuItem mnuInfo;
    private System.Windows.Forms.MenuItem mnuRemove;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.ImageList imagesMenu;
    private System.Windows.Forms.ContextMenu mnuCallList;
    private System.Windows.Forms.MenuItem mnuClearCallList;
    private XCtrls.BitmapButton btnSkype;
    private System.Windows.Forms.ImageList mnuCallStatus;
    private System.Windows.Forms.ImageList imagesCallList;
    private XCtrls.BitmapButton btnConference;
    private System.Windows.Forms.ListBox lbUsers;
    private System.ComponentModel.IContainer components;
    private LabelGradient lblUsers;
    private LabelGradient lblDial;
    private LabelGradient lblCallList;
    private System.Windows.Forms.Panel panelHeader;
    private System.Windows.Forms.Panel panelFooter;
    private System.Windows.Forms.ComboBox cmbNumbers;
    private System.Windows.Forms.Panel panelDialPad;
    private System.Windows.Forms.ListBox lbCallList;
    private System.Windows.Forms.Panel panelKeypad;
    private XCtrls.BitmapButton btnSix;
    private XCtrls.BitmapButton btnFive;
    private XCtrls.BitmapButton btnFour;
    private XCtrls.BitmapButton btnThree;
    private XCtrls.BitmapButton btnTwo;
    private XCtrls.BitmapButton btnOne;
    private System.Windows.Forms.ImageList imagesStatus;
    private XCtrls.BitmapButton btnPound;
    private XCtrls.BitmapButton btnZero;
    private XCtrls.BitmapButton btnStar;
    private XCtrls.BitmapButton btnNine;
    private XCtrls.BitmapButton btnEight;
    private XCtrls.BitmapButton btnSeven;
    private System.Windows.Forms.Panel panelToolbar;
    private System.Windows.Forms.Panel panel1;
    private XCtrls.BitmapButton btnInfo;
    private System.Windows.Forms.Panel panel2;
    private XCtrls.BitmapButton btnFileTransfer;
    private XCtrls.BitmapButton btnCall;
    private XCtrls.BitmapButton btnHangup;
    private XCtrls.BitmapButton btnAddUser;
    private XCtrls.BitmapButton btnSearch;
    private XCtrls.BitmapButton btnChat;
    private System.Windows.Forms.StatusBar statusBar1;
    private System.Windows.Forms.StatusBarPanel pnlUserStatus;
    private System.Windows.Forms.StatusBarPanel pnlProgramStatus;
    private System.Windows.Forms.ContextMenu mnuStatus;
    private System.Windows.Forms.MenuItem mnuStatusOffline;
    private System.Windows.Forms.MenuItem mnuStatusOnline;
    private System.Windows.Forms.MenuItem mnuStatusSkypeMe;
    private System.Windows.Forms.MenuItem mnuStatusAway;
    private System.Windows.Forms.MenuItem mnuStatusNotAvailable;
    private System.Windows.Forms.MenuItem mnuStatusDoNotDisturb;
    private System.Windows.Forms.MenuItem mnuStatusInvisible;
    private ImagesHandler imgHandler;
    #endregion
    #region Resources
    /// <summary>
    /// Loads an icon embedded in this assembly, named as the assembly name, a dot, Name, then
    /// ".ico"; for Name "Call" the resource read is "&lt;assembly name&gt;.Call.ico".
    /// </summary>
    Icon GetIcon(string Name)
    {
      Assembly a = Assembly.GetExecutingAssembly();
      Stream s = a.GetManifestResourceStream(a.GetName().Name + "." + Name + ".ico");
      return new Icon(s);
    }

    /// <summary>
    /// Win32 call that freezes painting of the given window; passing IntPtr.Zero releases it again.
    /// SetUserItemSelection brackets its remove and reinsert with it.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool LockWindowUpdate( IntPtr hWndLock );
    #endregion
    #region Skype Interface Related Variables
    /// <summary>
    /// Turns Skype status enums into the display text that the attach and user-status callbacks put
    /// on the status bar.
    /// </summary>
    private Conversion objConversion = new ConversionClass();
    /// <summary>
    /// Re-entrancy guard for UpdateSelectedItems. The remove, insert and SetSelected calls made
    /// while resizing items raise list box events that would otherwise call back into it.
    /// </summary>
    private bool m_bInHandler = false;
    #endregion
    #region Worker Thread Related Variables
    /// <summary>
    /// Starts as unknown, so UpdateButtons disables almost every control until an attach-success
    /// status is stored by objSkype_APIStatusChanged.
    /// </summary>
    private SkypeAPIAttachmentStatus m_apiSkypeStatus = SkypeAPIAttachmentStatus.apiAttachUnknown;
    /// <summary>
    /// Manual-reset, so once Dispose sets it, it stays signalled for any later wait.
    /// </summary>
    private ManualResetEvent m_evtExit = new System.Threading.ManualResetEvent(false);
    /// <summary>
    /// Each request event is auto-reset: one wait consumes it. Two Sets before it is consumed merge
    /// into a single request.
    /// </summary>
    private AutoResetEvent m_evtClearLists = new System.Threading.AutoResetEvent(false);
    private AutoResetEvent m_evtResetLists = new System.Threading.AutoResetEvent(false);
    private AutoResetEvent m_evtCheckCalls = new AutoResetEvent(false);
    private AutoResetEvent m_evtPlaceCall = new AutoResetEvent(false);
    private AutoResetEvent m_evtHangupCalls = new AutoResetEvent(false);
    private AutoResetEvent m_evtAddUser = new AutoResetEvent(false);
    private AutoResetEvent m_evtSearchForUser = new AutoResetEvent(false);
    private AutoResetEvent m_evtChat = new AutoResetEvent(false);
    private AutoResetEvent m_evtFileTransfer = new AutoResetEvent(false);
    private AutoResetEvent m_evtUserInfo = new AutoResetEvent(false);
    private AutoResetEvent m_evtShowSkype = new AutoResetEvent(false);
    private AutoResetEvent m_evtAddUserToList = new AutoResetEvent(false);
    private AutoResetEvent m_evtChangeStatus = new AutoResetEvent(false);
    private AutoResetEvent m_evtRemoveUsers = new AutoResetEvent(false);
    private AutoResetEvent m_evtPlaceConferenceCall = new AutoResetEvent(false);
    private AutoResetEvent m_evtClearCallHistory = new AutoResetEvent(false);
    private AutoResetEvent m_evtAnswerCall = new AutoResetEvent(false);
    private AutoResetEvent m_evtCancellCall = new AutoResetEvent(false);

    /// <summary>
    /// Call-state flags read by UpdateButtons. ActiveCalls blocks the Call button, ConnectedCalls
    /// enables Hangup, and a lost Skype attachment clears ActiveCalls.
    /// </summary>
    private bool m_biActiveCalls = false;
    private bool m_biActiveIncomingCalls = false;
    private bool m_biConnectedCalls = false;
    /// <summary>
    /// True after typing, clicking or dial-pad input in the number box, false after any
    /// contacts-list input. It picks between dialing the number and calling the selected contacts.
    /// </summary>
    private bool m_biKeypadActive = false;
    /// <summary>
    /// Empty until a call request stores a handle or a "+"-prefixed number here.
    /// </summary>
    private string m_striCallToPlace = "";
    /// <summary>
    /// These arrays stay null until a selection, removal or conference request replaces them whole.
    /// </summary>
    private string[] m_arriSelectedUsers = null;
    private string m_striUserToAdd = "";
    private SkypeOnlineStatus m_statusNew = SkypeOnlineStatus.olsOffline;
    private string[] m_arriUsersToRemove = null;
    private string[] m_arriConferenceCallToPlace = null;

    /// <summary>
    /// One lock object per shared field. Each lock guards only the read or write of the reference
    /// or value, so arrays handed over are shared, not copied, and are replaced whole rather than
    /// edited.
    /// </summary>
    private readonly object LockActiveCalls = new object(); 
    private readonly object LockActiveIncomingCalls = new object();
    private readonly object LockConnectedCalls = new object();
    private readonly object LockAPIStatus = new object();
    private readonly object LockKeypadActive = new object();
    private readonly object LockCallToPlace = new object();
    private readonly object LockSelectedUsers = new object();
    private readonly object LockUserToAdd = new object();
    private readonly object LockOnlineStatus = new object();
    private readonly object LockUsersToRemove = new object();
    private readonly object LockConferenceCallToPlace = new object();
    /// <summary>
    /// Written by the Skype attach callback and read by UpdateButtons; the lock keeps the two sides
    /// from racing on the enum field.
    /// </summary>
    private SkypeAPIAttachmentStatus APIStatus
    {
      get
      {
        SkypeAPIAttachmentStatus Status;
        lock(LockAPIStatus)
          Status = m_apiSkypeStatus;
        return Status;
      }
      set
      {
        lock(LockAPIStatus)
          m_apiSkypeStatus = value;
      }
    }
    /// <summary>
    /// True while a call is active; UpdateButtons keeps the Call button disabled while it holds.
    /// </summary>
    private bool ActiveCalls
    {
      get
      {
        bool Value;
        lock(LockActiveCalls)
          Value = m_biActiveCalls;
        return Value;
      }
      set
      {
        lock(LockActiveCalls)
          m_biActiveCalls = value;      
      }
    }
    /// <summary>
    /// Locked flag for incoming calls; no handler in this file reads or writes it.
    /// </summary>
    private bool ActiveIncomingCalls
    {
      get
      {
        bool Value;
        lock(LockActiveIncomingCalls)
          Value = m_biActiveIncomingCalls;
        return Value;
      }
      set
      {
        lock(LockActiveIncomingCalls)
          m_biActiveIncomingCalls = value;      
      }
    }
    /// <summary>
    /// Enables the Hangup button when true and Skype is attached.
    /// </summary>
    private bool ConnectedCalls
    {
      get
      {
        bool Value;
        lock(LockConnectedCalls)
          Value = m_biConnectedCalls;
        return Value;
      }
      set
      {
        lock(LockConnectedCalls)
          m_biConnectedCalls = value;      
      }
    }
    /// <summary>
    /// Read by btnCall_Click and UpdateButtons to decide whether the dial pad or the contact
    /// selection drives a call.
    /// </summary>
    private bool KeypadActive
    {
      get
      {
        bool Value;
        lock(LockKeypadActive)
          Value = m_biKeypadActive;
        return Value;
      }
      set
      {
        lock(LockKeypadActive)
          m_biKeypadActive = value;
      }
    }
    /// <summary>
    /// The single target of a plain call: a contact handle, a call-list partner handle, or "+" plus
    /// the dial-pad text.
    /// </summary>
    private string CallToPlace
    {
      get
      {
        string Value;
        lock(LockCallToPlace)
          Value = m_striCallToPlace;
        return Value;
      }
      set
      {
        lock(LockCallToPlace)
          m_striCallToPlace = value;
      }
    }
    /// <summary>
    /// Snapshot of the selected contacts' handles, rebuilt as a new array on every selection
    /// change.
    /// </summary>
    private string[] SelectedUsers
    {
      get
      {
        string[] arriValue;
        lock(LockSelectedUsers)
          arriValue = m_arriSelectedUsers;
        return arriValue;
      }
      set
      {
        lock(LockSelectedUsers)
          m_arriSelectedUsers = value;
      }
    }
    /// <summary>
    /// Handle queued by UpdateBuddyStatus before m_evtAddUserToList is set.
    /// </summary>
    private string UserToAdd
    {
      get
      {
        string Value;
        lock(LockUserToAdd)
          Value = m_striUserToAdd;
        return Value;
      }
      set
      {
        lock(LockUserToAdd)
          m_striUserToAdd = value;
      }
    }
    /// <summary>
    /// Status chosen from the status menu; it is stored before m_evtChangeStatus is set.
    /// </summary>
    private SkypeOnlineStatus OnlineStatus
    {
      get
      {
        SkypeOnlineStatus Value;
        lock(LockOnlineStatus)
          Value = m_statusNew;
        return Value;
      }
      set
      {
        lock(LockOnlineStatus)
          m_statusNew = value;
      }
    }
    /// <summary>
    /// Handles confirmed for removal in RemoveUserFromList; stored before m_evtRemoveUsers is set.
    /// </summary>
    private string[] UsersToRemove
    {
      get
      {
        string[] arriValue;
        lock(LockUsersToRemove)
          arriValue = m_arriUsersToRemove;
        return arriValue;
      }
      set
      {
        lock(LockUsersToRemove)
          m_arriUsersToRemove = value;
      }
    }
    /// <summary>
    /// Handles for a conference call, set from a multi-selection or from ConferenceForm before
    /// m_evtPlaceConferenceCall is set.
    /// </summary>
    private string[] ConferenceCallToPlace
    {
      get
      {
        string[] arriValue;
        lock(LockConferenceCallToPlace)
          arriValue = m_arriConferenceCallToPlace;
        return arriValue;
      }
      set
      {
        lock(LockConferenceCallToPlace)
          m_arriConferenceCallToPlace = value;
      }
    }
    #endregion
    #region Control Constructors
    /// <summary>
    /// Drawing resources shared by every instance, being static; the owner-draw handlers below use
    /// them for item backgrounds and text.
    /// </summary>
    public static SolidBrush brushSelected = new SolidBrush(Color.FromArgb(132, 192, 252));
    public static SolidBrush brushUnselected = new SolidBrush(Color.White);
    private static SolidBrush brushControl = new SolidBrush(System.Drawing.SystemColors.Control);
    private static SolidBrush brushMenu = new SolidBrush(System.Drawing.SystemColors.Menu);
    public static SolidBrush brushFont = new SolidBrush(Color.Black);
    private static SolidBrush brushFontGray = new SolidBrush(Color.Gray);
    /// <summary>
    /// Contact row heights: 48 for a single selected contact, which also shows the country line,
    /// and 16 otherwise.
    /// </summary>
    public static int ItemHeightSelected = 48;
    public static int ItemHeightUnselected = 16;
    private static System.Drawing.Font fntHeader = new System.Drawing.Font("Arial", 9, FontStyle.Bold);
    public static System.Drawing.Font fntText = new System.Drawing.Font("Arial", 9, FontStyle.Regular);
    public static System.Drawing.Font fntName = new System.Drawing.Font("Arial", 9, FontStyle.Bold);
    private static System.Drawing.Font fntCallList = new System.Drawing.Font("Arial", 8, FontStyle.Regular);
    private static System.Drawing.Font fntCallList2 = new System.Drawing.Font("Arial", 7, FontStyle.Regular);
    /// <summary>
    /// Both start the same blue as brushSelected. Being static, the header color the constructor
    /// copies in from the images handler also holds for instances created later.
    /// </summary>
    private static Color clrLabel1 = Color.FromArgb(132, 192, 252);
    private static Color clrLabel2 = Color.FromArgb(132, 192, 252);
    // Mono hands out one shared GenericDefault, which text drawn without a format also uses, so
    // the formats that get changed here are copies.
    private static System.Drawing.StringFormat fmtMenu = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericDefault);

    /// <summary>
    /// The static Skype callbacks take no instance, so they reach the control through this field.
    /// The last constructed control wins, and Dispose sets it back to null so later callbacks
    /// return early.
    /// </summary>
    static MelsatiaSkypeControl Me = null;
    /// <summary>
    /// Builds the designer layout, adds the three gradient header labels, applies the skin images
    /// and colors, sets the initial button states, then starts the worker.
    /// </summary>
    public MelsatiaSkypeControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // The Fill label is added first and the two Left labels after it. Docking then puts lblUsers
      // leftmost and lblDial next, and lblCallList takes the remaining width.
      lbCallList.Font = fntText;
      fmtMenu.LineAlignment = StringAlignment.Center;

      // Create the label gradients
      lblCallList = new LabelGradient();
      lblCallList.Font = fntHeader;
      lblCallList.GradientColorOne = clrLabel1;
      lblCallList.GradientColorTwo = clrLabel2;
      lblCallList.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      lblCallList.ForeColor = System.Drawing.Color.Black;
      lblCallList.Location = new System.Drawing.Point(517, 0);
      lblCallList.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
      lblCallList.Text = "Call List";
      lblCallList.Size = new System.Drawing.Size(258, 18);
      lblCallList.TabIndex = 2;
      lblCallList.Name = "lblCallList";
      lblCallList.Dock = System.Windows.Forms.DockStyle.Fill;
      lblCallList.TextAlign = ContentAlignment.MiddleCenter;
      this.panelHeader.Controls.Add(lblCallList);
      
      lblDial = new LabelGradient();
      lblDial.Font = fntHeader;
      lblDial.GradientColorOne = clrLabel1;
      lblDial.GradientColorTwo = clrLabel2;
      lblDial.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      lblDial.ForeColor = System.Drawing.Color.Black;
      lblDial.Location = new System.Drawing.Point(259, 0);
      lblDial.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
      lblDial.Text = "Dial   (Make Skype-Out Call)";
      lblDial.Size = new System.Drawing.Size(258, 18);
      lblDial.TabIndex = 1;
      lblDial.Name = "lblDial";
      lblDial.Dock = System.Windows.Forms.DockStyle.Left;
      lblDial.TextAlign = ContentAlignment.MiddleCenter;
      this.panelHeader.Controls.Add(lblDial);

      lblUsers = new LabelGradient();
      lblUsers.Font = fntHeader;
      lblUsers.GradientColorOne = clrLabel1;
      lblUsers.GradientColorTwo = clrLabel2;
      lblUsers.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      lblUsers.ForeColor = System.Drawing.Color.Black;
      lblUsers.Location = new System.Drawing.Point(0, 0);
      lblUsers.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
      lblUsers.Text = "Skype Contacts";
      lblUsers.Size = new System.Drawing.Size(259, 18);
      lblUsers.TabIndex = 0;
      lblUsers.Name = "lblUsers";
      lblUsers.Dock = System.Windows.Forms.DockStyle.Left;
      lblUsers.TextAlign = ContentAlignment.MiddleCenter;
      this.panelHeader.Controls.Add(lblUsers);

      // If loading the skin fails, the failure is only traced. The buttons keep their designer
      // images and system-color backgrounds.
      try
      {
        imgHandler = ImagesHandler.Instance;
        imgHandler.LoadImages(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        
        btnAddUser.ImageNormal = imgHandler.AddUserActive;
        btnAddUser.ImageInactive = imgHandler.AddUserInactive;

        btnSearch.ImageNormal = imgHandler.SearchActive;
        btnSearch.ImageInactive = imgHandler.SearchInactive;

        btnConference.ImageNormal = imgHandler.ConferenceActive;
        btnConference.ImageInactive = imgHandler.ConferenceInactive;

        btnChat.ImageNormal = imgHandler.ChatActive;
        btnChat.ImageInactive = imgHandler.ChatInactive;

        btnFileTransfer.ImageNormal = imgHandler.FileTransferActive;
        btnFileTransfer.ImageInactive = imgHandler.FileTransferInactive;

        btnInfo.ImageNormal = imgHandler.InfoActive;
        btnInfo.ImageInactive = imgHandler.InfoInactive;

        btnSkype.ImageNormal = imgHandler.SkypeActive;
        btnSkype.ImageInactive = imgHandler.SkypeInactive;

        btnCall.ImageNormal = imgHandler.CallActive;
        btnCall.ImageInactive = imgHandler.CallInactive;

        btnHangup.ImageNormal = imgHandler.HangupActive;
        btnHangup.ImageInactive = imgHandler.HangupInactive;

        // The header color replaces both gradient stops, so the header labels are drawn as a flat
        // color.
        clrLabel1 = clrLabel2 = imgHandler.HeaderColor;
        lblCallList.GradientColorOne = lblCallList.GradientColorTwo = clrLabel1;
        lblDial.GradientColorOne = lblDial.GradientColorTwo = clrLabel1;
        lblUsers.GradientColorOne = lblUsers.GradientColorTwo = clrLabel1;

        panelToolbar.BackColor = panel2.BackColor = panelHeader.BackColor = panelFooter.BackColor = imgHandler.BackgroundColor;
        btnAddUser.BackColor = btnSearch.BackColor = btnConference.BackColor = imgHandler.BackgroundColor;
        btnChat.BackColor = btnFileTransfer.BackColor = btnInfo.BackColor = btnSkype.BackColor = imgHandler.BackgroundColor;
        btnCall.BackColor = btnHangup.BackColor = imgHandler.BackgroundColor;
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.StackTrace);
      }

      // APIStatus is still unknown here, so this disables the Skype-dependent controls until
      // attachment succeeds.
      UpdateButtons();

      // Me is in place before the worker is queued with this control as its state object.
      Me = this;
      ThreadPool.QueueUserWorkItem(new WaitCallback(SkypeWorkerThread), this);
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Inserts a contact in case-insensitive order of its display name, or of its handle when the
    /// display name is empty. It then selects the new row and resizes rows for the new selection.
    /// Example: rows "alice" and "Carol", adding "bob": compared with "alice" the result is
    /// positive, with "Carol" negative, so it goes in at position 1. A name equal to an existing
    /// one goes after it.
    /// </summary>
    public void AddUserToList(User User)
    {
      int Position = lbUsers.Items.Count;
      string Text = User.DisplayName;
      if(Text.Length == 0)
        Text = User.Handle;
      for(int nIndex = 0; nIndex < lbUsers.Items.Count; nIndex++)
      {
        SkypeUserListItem ExistingItem = (SkypeUserListItem)lbUsers.Items[nIndex];
        // Compares against the existing item's ToString text, which the owner-draw code also shows
        // as the row's name.
        int nCompare = string.Compare(Text, ExistingItem.ToString(), true);
        if(nCompare < 0)
        {
          // Insert the new item in the same position as the existing item if the new item
          // is less than the existing item
          Position = nIndex;
          break;
        }
      }
      lbUsers.Items.Insert(Position, new SkypeUserListItem(User));
      lbUsers.SelectedIndex = Position;
      UpdateSelectedItems();
    }
    /// <summary>
    /// Removes the first row whose handle matches exactly, case included. The break stops the loop
    /// right after the removal, so enumeration never continues over the changed collection.
    /// </summary>
    public void RemoveUserFromList(string Handle)
    {
      foreach(SkypeUserListItem Item in lbUsers.Items)
        if(string.Compare(Handle, Item.Handle, false) == 0)
        {
          lbUsers.Items.Remove(Item);
          break;
        }
    }
    #endregion
    #region Control Destructors
    /// <summary>
    /// On explicit disposal it clears Me so callbacks stop reaching this control and sets the exit
    /// event. The skin images are unloaded on both the disposing and finalizer paths, with any
    /// failure only traced.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing)
      {
        if(components != null) 
        {
          components.Dispose();
        }
        
        Me = null;
        m_evtExit.Set();
      }
      try
      {
        imgHandler.UnloadImages();
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.StackTrace);
      }
      base.Dispose( disposing );
    }
    #endregion
    #region UI Definition
    /// <summary>
    /// Designer layout. The contacts list is owner-drawn with variable heights and extended
    /// multi-selection. The status bar Tag starts as "0", the index of the first status image. The
    /// control's own MouseDown and KeyDown go to the number-box handlers, so clicks or keys on the
    /// bare control switch to dial-pad mode.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MelsatiaSkypeControl));
      this.lbUsers = new System.Windows.Forms.ListBox();
      this.mnuUser = new System.Windows.Forms.ContextMenu();
      this.mnuChat = new System.Windows.Forms.MenuItem();
      this.mnuFile = new System.Windows.Forms.MenuItem();
      this.mnuInfo = new System.Windows.Forms.MenuItem();
      this.menuItem4 = new System.Windows.Forms.MenuItem();
      this.mnuRemove = new System.Windows.Forms.MenuItem();
      this.panelHeader = new System.Windows.Forms.Panel();
      this.panelDialPad = new System.Windows.Forms.Panel();
      this.panelKeypad = new System.Windows.Forms.Panel();
      this.btnPound = new XCtrls.BitmapButton();
      this.btnZero = new XCtrls.BitmapButton();
      this.btnStar = new XCtrls.BitmapButton();
      this.btnNine = new XCtrls.BitmapButton();
      this.btnEight = new XCtrls.BitmapButton();
      this.btnSeven = new XCtrls.BitmapButton();
      this.btnSix = new XCtrls.BitmapButton();
      this.btnFive = new XCtrls.BitmapButton();
      this.btnFour = new XCtrls.BitmapButton();
      this.btnThree = new XCtrls.BitmapButton();
      this.btnTwo = new XCtrls.BitmapButton();
      this.btnOne = new XCtrls.BitmapButton();
      this.panelFooter = new System.Windows.Forms.Panel();
      this.btnHangup = new XCtrls.BitmapButton();
      this.btnCall = new XCtrls.BitmapButton();
      this.cmbNumbers = new System.Windows.Forms.ComboBox();
      this.lbCallList = new System.Windows.Forms.ListBox();
      this.mnuCallList = new System.Windows.Forms.ContextMenu();
      this.mnuClearCallList = new System.Windows.Forms.MenuItem();
      this.imagesStatus = new System.Windows.Forms.ImageList(this.components);
      this.panelToolbar = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.btnSkype = new XCtrls.BitmapButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this.btnConference = new XCtrls.BitmapButton();
      this.btnChat = new XCtrls.BitmapButton();
      this.btnSearch = new XCtrls.BitmapButton();
      this.btnAddUser = new XCtrls.BitmapButton();
      this.btnFileTransfer = new XCtrls.BitmapButton();
      this.btnInfo = new XCtrls.BitmapButton();
      this.imagesMenu = new System.Windows.Forms.ImageList(this.components);
      this.mnuCallStatus = new System.Windows.Forms.ImageList(this.components);
      this.statusBar1 = new System.Windows.Forms.StatusBar();
      this.pnlUserStatus = new System.Windows.Forms.StatusBarPanel();
      this.pnlProgramStatus = new System.Windows.Forms.StatusBarPanel();
      this.mnuStatus = new System.Windows.Forms.ContextMenu();
      this.mnuStatusOffline = new System.Windows.Forms.MenuItem();
      this.mnuStatusOnline = new System.Windows.Forms.MenuItem();
      this.mnuStatusSkypeMe = new System.Windows.Forms.MenuItem();
      this.mnuStatusAway = new System.Windows.Forms.MenuItem();
      this.mnuStatusNotAvailable = new System.Windows.Forms.MenuItem();
      this.mnuStatusDoNotDisturb = new System.Windows.Forms.MenuItem();
      this.mnuStatusInvisible = new System.Windows.Forms.MenuItem();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.imagesCallList = new System.Windows.Forms.ImageList(this.components);
      this.panelDialPad.SuspendLayout();
      this.panelKeypad.SuspendLayout();
      this.panelFooter.SuspendLayout();
      this.panelToolbar.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pnlUserStatus)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlProgramStatus)).BeginInit();
      this.SuspendLayout();
      // 
      // lbUsers
      // 
      this.lbUsers.CausesValidation = false;
      this.lbUsers.ContextMenu = this.mnuUser;
      this.lbUsers.Dock = System.Windows.Forms.DockStyle.Left;
      this.lbUsers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.lbUsers.IntegralHeight = false;
      this.lbUsers.ItemHeight = 32;
      this.lbUsers.Location = new System.Drawing.Point(0, 60);
      this.lbUsers.Name = "lbUsers";
      this.lbUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.lbUsers.Size = new System.Drawing.Size(259, 287);
      this.lbUsers.TabIndex = 1;
      this.lbUsers.UseTabStops = false;
      this.lbUsers.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbUsers_DrawItem);
      this.lbUsers.SelectedIndexChanged += new System.EventHandler(this.lbUsers_SelectedIndexChanged);
      this.lbUsers.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbUsers_MeasureItem);
      this.lbUsers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbUsers_MouseDown);
      this.lbUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbUsers_KeyDown);
      this.lbUsers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbUsers_MouseUp);
      this.lbUsers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbUsers_KeyUp);
      this.lbUsers.DoubleClick += new System.EventHandler(this.lbUsers_DoubleClick);
      // 
      // mnuUser
      // 
      this.mnuUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                            this.mnuChat,
                                                                            this.mnuFile,
                                                                            this.mnuInfo,
                                                                            this.menuItem4,
                                                                            this.mnuRemove});
      // 
      // mnuChat
      // 
      this.mnuChat.Index = 0;
      this.mnuChat.OwnerDraw = true;
      this.mnuChat.Text = "Start Chat";
      this.mnuChat.Click += new System.EventHandler(this.mnuChat_Click);
      this.mnuChat.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuUser_MeasureItem);
      this.mnuChat.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuUser_DrawItem);
      // 
      // mnuFile
      // 
      this.mnuFile.Index = 1;
      this.mnuFile.OwnerDraw = true;
      this.mnuFile.Text = "Send File";
      this.mnuFile.Click += new System.EventHandler(this.mnuFile_Click);
      this.mnuFile.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuUser_MeasureItem);
      this.mnuFile.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuUser_DrawItem);
      // 
      // mnuInfo
      // 
      this.mnuInfo.Index = 2;
      this.mnuInfo.OwnerDraw = true;
      this.mnuInfo.Text = "View Profile";
      this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
      this.mnuInfo.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuUser_MeasureItem);
      this.mnuInfo.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuUser_DrawItem);
      // 
      // menuItem4
      // 
      this.menuItem4.Index = 3;
      this.menuItem4.Text = "-";
      // 
      // mnuRemove
      // 
      this.mnuRemove.Index = 4;
      this.mnuRemove.OwnerDraw = true;
      this.mnuRemove.Text = "Remove from Contacts";
      this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
      this.mnuRemove.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuUser_MeasureItem);
      this.mnuRemove.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuText_DrawItem);
      // 
      // panelHeader
      // 
      this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
      this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelHeader.Location = new System.Drawing.Point(0, 42);
      this.panelHeader.Name = "panelHeader";
      this.panelHeader.Size = new System.Drawing.Size(776, 18);
      this.panelHeader.TabIndex = 2;
      // 
      // panelDialPad
      // 
      this.panelDialPad.BackColor = System.Drawing.Color.Transparent;
      this.panelDialPad.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panelDialPad.Controls.Add(this.panelKeypad);
      this.panelDialPad.Dock = System.Windows.Forms.DockStyle.Left;
      this.panelDialPad.Location = new System.Drawing.Point(259, 60);
      this.panelDialPad.Name = "panelDialPad";
      this.panelDialPad.Size = new System.Drawing.Size(258, 287);
      this.panelDialPad.TabIndex = 3;
      this.panelDialPad.Resize += new System.EventHandler(this.panelDialPad_Resize);
      // 
      // panelKeypad
      // 
      this.panelKeypad.Controls.Add(this.btnPound);
      this.panelKeypad.Controls.Add(this.btnZero);
      this.panelKeypad.Controls.Add(this.btnStar);
      this.panelKeypad.Controls.Add(this.btnNine);
      this.panelKeypad.Controls.Add(this.btnEight);
      this.panelKeypad.Controls.Add(this.btnSeven);
      this.panelKeypad.Controls.Add(this.btnSix);
      this.panelKeypad.Controls.Add(this.btnFive);
      this.panelKeypad.Controls.Add(this.btnFour);
      this.panelKeypad.Controls.Add(this.btnThree);
      this.panelKeypad.Controls.Add(this.btnTwo);
      this.panelKeypad.Controls.Add(this.btnOne);
      this.panelKeypad.Location = new System.Drawing.Point(8, 96);
      this.panelKeypad.Name = "panelKeypad";
      this.panelKeypad.Size = new System.Drawing.Size(176, 120);
      this.panelKeypad.TabIndex = 38;
      // 
      // btnPound
      // 
      this.btnPound.BackColor = System.Drawing.Color.Transparent;
      this.btnPound.BorderColor = System.Drawing.Color.Transparent;
      this.btnPound.BorderOnlyOnMouseOver = false;
      this.btnPound.Enabled = false;
      this.btnPound.FocusRectangleEnabled = false;
      this.btnPound.ForeColor = System.Drawing.Color.Transparent;
      this.btnPound.Image = null;
      this.btnPound.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnPound.ImageBorderEnabled = false;
      this.btnPound.ImageDropShadow = false;
      this.btnPound.ImageFocused = null;
      this.btnPound.ImageInactive = null;
      this.btnPound.ImageMouseOver = null;
      this.btnPound.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnPound.ImageNormal")));
      this.btnPound.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnPound.ImagePressed")));
      this.btnPound.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnPound.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnPound.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnPound.Location = new System.Drawing.Point(108, 96);
      this.btnPound.Name = "btnPound";
      this.btnPound.OffsetPressedContent = false;
      this.btnPound.Padding = 0;
      this.btnPound.Size = new System.Drawing.Size(54, 24);
      this.btnPound.StretchImage = false;
      this.btnPound.TabIndex = 49;
      this.btnPound.Text = "#";
      this.btnPound.TextDropShadow = false;
      this.btnPound.UseGradientBackground = true;
      this.btnPound.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnZero
      // 
      this.btnZero.BackColor = System.Drawing.Color.Transparent;
      this.btnZero.BorderColor = System.Drawing.Color.Transparent;
      this.btnZero.BorderOnlyOnMouseOver = false;
      this.btnZero.Enabled = false;
      this.btnZero.FocusRectangleEnabled = false;
      this.btnZero.ForeColor = System.Drawing.Color.Transparent;
      this.btnZero.Image = null;
      this.btnZero.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnZero.ImageBorderEnabled = false;
      this.btnZero.ImageDropShadow = false;
      this.btnZero.ImageFocused = null;
      this.btnZero.ImageInactive = null;
      this.btnZero.ImageMouseOver = null;
      this.btnZero.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnZero.ImageNormal")));
      this.btnZero.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnZero.ImagePressed")));
      this.btnZero.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnZero.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnZero.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnZero.Location = new System.Drawing.Point(54, 96);
      this.btnZero.Name = "btnZero";
      this.btnZero.OffsetPressedContent = false;
      this.btnZero.Padding = 0;
      this.btnZero.Size = new System.Drawing.Size(54, 24);
      this.btnZero.StretchImage = false;
      this.btnZero.TabIndex = 48;
      this.btnZero.Text = "0";
      this.btnZero.TextDropShadow = false;
      this.btnZero.UseGradientBackground = true;
      this.btnZero.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnStar
      // 
      this.btnStar.BackColor = System.Drawing.Color.Transparent;
      this.btnStar.BorderColor = System.Drawing.Color.Transparent;
      this.btnStar.BorderOnlyOnMouseOver = false;
      this.btnStar.Enabled = false;
      this.btnStar.FocusRectangleEnabled = false;
      this.btnStar.ForeColor = System.Drawing.Color.Transparent;
      this.btnStar.Image = null;
      this.btnStar.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnStar.ImageBorderEnabled = false;
      this.btnStar.ImageDropShadow = false;
      this.btnStar.ImageFocused = null;
      this.btnStar.ImageInactive = null;
      this.btnStar.ImageMouseOver = null;
      this.btnStar.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnStar.ImageNormal")));
      this.btnStar.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnStar.ImagePressed")));
      this.btnStar.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnStar.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnStar.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnStar.Location = new System.Drawing.Point(0, 96);
      this.btnStar.Name = "btnStar";
      this.btnStar.OffsetPressedContent = false;
      this.btnStar.Padding = 0;
      this.btnStar.Size = new System.Drawing.Size(54, 24);
      this.btnStar.StretchImage = false;
      this.btnStar.TabIndex = 47;
      this.btnStar.Text = "*";
      this.btnStar.TextDropShadow = false;
      this.btnStar.UseGradientBackground = true;
      this.btnStar.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnNine
      // 
      this.btnNine.BackColor = System.Drawing.Color.Transparent;
      this.btnNine.BorderColor = System.Drawing.Color.Transparent;
      this.btnNine.BorderOnlyOnMouseOver = false;
      this.btnNine.Enabled = false;
      this.btnNine.FocusRectangleEnabled = false;
      this.btnNine.ForeColor = System.Drawing.Color.Transparent;
      this.btnNine.Image = null;
      this.btnNine.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnNine.ImageBorderEnabled = false;
      this.btnNine.ImageDropShadow = false;
      this.btnNine.ImageFocused = null;
      this.btnNine.ImageInactive = null;
      this.btnNine.ImageMouseOver = null;
      this.btnNine.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnNine.ImageNormal")));
      this.btnNine.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnNine.ImagePressed")));
      this.btnNine.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnNine.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnNine.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnNine.Location = new System.Drawing.Point(108, 64);
      this.btnNine.Name = "btnNine";
      this.btnNine.OffsetPressedContent = false;
      this.btnNine.Padding = 0;
      this.btnNine.Size = new System.Drawing.Size(54, 24);
      this.btnNine.StretchImage = false;
      this.btnNine.TabIndex = 46;
      this.btnNine.Text = "9";
      this.btnNine.TextDropShadow = false;
      this.btnNine.UseGradientBackground = true;
      this.btnNine.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnEight
      // 
      this.btnEight.BackColor = System.Drawing.Color.Transparent;
      this.btnEight.BorderColor = System.Drawing.Color.Transparent;
      this.btnEight.BorderOnlyOnMouseOver = false;
      this.btnEight.Enabled = false;
      this.btnEight.FocusRectangleEnabled = false;
      this.btnEight.ForeColor = System.Drawing.Color.Transparent;
      this.btnEight.Image = null;
      this.btnEight.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnEight.ImageBorderEnabled = false;
      this.btnEight.ImageDropShadow = false;
      this.btnEight.ImageFocused = null;
      this.btnEight.ImageInactive = null;
      this.btnEight.ImageMouseOver = null;
      this.btnEight.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnEight.ImageNormal")));
      this.btnEight.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnEight.ImagePressed")));
      this.btnEight.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnEight.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnEight.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnEight.Location = new System.Drawing.Point(54, 64);
      this.btnEight.Name = "btnEight";
      this.btnEight.OffsetPressedContent = false;
      this.btnEight.Padding = 0;
      this.btnEight.Size = new System.Drawing.Size(54, 24);
      this.btnEight.StretchImage = false;
      this.btnEight.TabIndex = 45;
      this.btnEight.Text = "8";
      this.btnEight.TextDropShadow = false;
      this.btnEight.UseGradientBackground = true;
      this.btnEight.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnSeven
      // 
      this.btnSeven.BackColor = System.Drawing.Color.Transparent;
      this.btnSeven.BorderColor = System.Drawing.Color.Transparent;
      this.btnSeven.BorderOnlyOnMouseOver = false;
      this.btnSeven.Enabled = false;
      this.btnSeven.FocusRectangleEnabled = false;
      this.btnSeven.ForeColor = System.Drawing.Color.Transparent;
      this.btnSeven.Image = null;
      this.btnSeven.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnSeven.ImageBorderEnabled = false;
      this.btnSeven.ImageDropShadow = false;
      this.btnSeven.ImageFocused = null;
      this.btnSeven.ImageInactive = null;
      this.btnSeven.ImageMouseOver = null;
      this.btnSeven.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnSeven.ImageNormal")));
      this.btnSeven.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnSeven.ImagePressed")));
      this.btnSeven.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnSeven.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnSeven.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnSeven.Location = new System.Drawing.Point(0, 64);
      this.btnSeven.Name = "btnSeven";
      this.btnSeven.OffsetPressedContent = false;
      this.btnSeven.Padding = 0;
      this.btnSeven.Size = new System.Drawing.Size(54, 24);
      this.btnSeven.StretchImage = false;
      this.btnSeven.TabIndex = 44;
      this.btnSeven.Text = "7";
      this.btnSeven.TextDropShadow = false;
      this.btnSeven.UseGradientBackground = true;
      this.btnSeven.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnSix
      // 
      this.btnSix.BackColor = System.Drawing.Color.Transparent;
      this.btnSix.BorderColor = System.Drawing.Color.Transparent;
      this.btnSix.BorderOnlyOnMouseOver = false;
      this.btnSix.Enabled = false;
      this.btnSix.FocusRectangleEnabled = false;
      this.btnSix.ForeColor = System.Drawing.Color.Transparent;
      this.btnSix.Image = null;
      this.btnSix.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnSix.ImageBorderEnabled = false;
      this.btnSix.ImageDropShadow = false;
      this.btnSix.ImageFocused = null;
      this.btnSix.ImageInactive = null;
      this.btnSix.ImageMouseOver = null;
      this.btnSix.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnSix.ImageNormal")));
      this.btnSix.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnSix.ImagePressed")));
      this.btnSix.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnSix.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnSix.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnSix.Location = new System.Drawing.Point(108, 32);
      this.btnSix.Name = "btnSix";
      this.btnSix.OffsetPressedContent = false;
      this.btnSix.Padding = 0;
      this.btnSix.Size = new System.Drawing.Size(54, 24);
      this.btnSix.StretchImage = false;
      this.btnSix.TabIndex = 43;
      this.btnSix.Text = "6";
      this.btnSix.TextDropShadow = false;
      this.btnSix.UseGradientBackground = true;
      this.btnSix.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnFive
      // 
      this.btnFive.BackColor = System.Drawing.Color.Transparent;
      this.btnFive.BorderColor = System.Drawing.Color.Transparent;
      this.btnFive.BorderOnlyOnMouseOver = false;
      this.btnFive.Enabled = false;
      this.btnFive.FocusRectangleEnabled = false;
      this.btnFive.ForeColor = System.Drawing.Color.Transparent;
      this.btnFive.Image = null;
      this.btnFive.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnFive.ImageBorderEnabled = false;
      this.btnFive.ImageDropShadow = false;
      this.btnFive.ImageFocused = null;
      this.btnFive.ImageInactive = null;
      this.btnFive.ImageMouseOver = null;
      this.btnFive.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnFive.ImageNormal")));
      this.btnFive.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnFive.ImagePressed")));
      this.btnFive.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnFive.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnFive.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnFive.Location = new System.Drawing.Point(54, 32);
      this.btnFive.Name = "btnFive";
      this.btnFive.OffsetPressedContent = false;
      this.btnFive.Padding = 0;
      this.btnFive.Size = new System.Drawing.Size(54, 24);
      this.btnFive.StretchImage = false;
      this.btnFive.TabIndex = 42;
      this.btnFive.Text = "5";
      this.btnFive.TextDropShadow = false;
      this.btnFive.UseGradientBackground = true;
      this.btnFive.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnFour
      // 
      this.btnFour.BackColor = System.Drawing.Color.Transparent;
      this.btnFour.BorderColor = System.Drawing.Color.Transparent;
      this.btnFour.BorderOnlyOnMouseOver = false;
      this.btnFour.Enabled = false;
      this.btnFour.FocusRectangleEnabled = false;
      this.btnFour.ForeColor = System.Drawing.Color.Transparent;
      this.btnFour.Image = null;
      this.btnFour.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnFour.ImageBorderEnabled = false;
      this.btnFour.ImageDropShadow = false;
      this.btnFour.ImageFocused = null;
      this.btnFour.ImageInactive = null;
      this.btnFour.ImageMouseOver = null;
      this.btnFour.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnFour.ImageNormal")));
      this.btnFour.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnFour.ImagePressed")));
      this.btnFour.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnFour.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnFour.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnFour.Location = new System.Drawing.Point(0, 32);
      this.btnFour.Name = "btnFour";
      this.btnFour.OffsetPressedContent = false;
      this.btnFour.Padding = 0;
      this.btnFour.Size = new System.Drawing.Size(54, 24);
      this.btnFour.StretchImage = false;
      this.btnFour.TabIndex = 41;
      this.btnFour.Text = "4";
      this.btnFour.TextDropShadow = false;
      this.btnFour.UseGradientBackground = true;
      this.btnFour.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnThree
      // 
      this.btnThree.BackColor = System.Drawing.Color.Transparent;
      this.btnThree.BorderColor = System.Drawing.Color.Transparent;
      this.btnThree.BorderOnlyOnMouseOver = false;
      this.btnThree.Enabled = false;
      this.btnThree.FocusRectangleEnabled = false;
      this.btnThree.ForeColor = System.Drawing.Color.Transparent;
      this.btnThree.Image = null;
      this.btnThree.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnThree.ImageBorderEnabled = false;
      this.btnThree.ImageDropShadow = false;
      this.btnThree.ImageFocused = null;
      this.btnThree.ImageInactive = null;
      this.btnThree.ImageMouseOver = null;
      this.btnThree.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnThree.ImageNormal")));
      this.btnThree.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnThree.ImagePressed")));
      this.btnThree.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnThree.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnThree.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnThree.Location = new System.Drawing.Point(108, 0);
      this.btnThree.Name = "btnThree";
      this.btnThree.OffsetPressedContent = false;
      this.btnThree.Padding = 0;
      this.btnThree.Size = new System.Drawing.Size(54, 24);
      this.btnThree.StretchImage = false;
      this.btnThree.TabIndex = 40;
      this.btnThree.Text = "3";
      this.btnThree.TextDropShadow = false;
      this.btnThree.UseGradientBackground = true;
      this.btnThree.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnTwo
      // 
      this.btnTwo.BackColor = System.Drawing.Color.Transparent;
      this.btnTwo.BorderColor = System.Drawing.Color.Transparent;
      this.btnTwo.BorderOnlyOnMouseOver = false;
      this.btnTwo.Enabled = false;
      this.btnTwo.FocusRectangleEnabled = false;
      this.btnTwo.ForeColor = System.Drawing.Color.Transparent;
      this.btnTwo.Image = null;
      this.btnTwo.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnTwo.ImageBorderEnabled = false;
      this.btnTwo.ImageDropShadow = false;
      this.btnTwo.ImageFocused = null;
      this.btnTwo.ImageInactive = null;
      this.btnTwo.ImageMouseOver = null;
      this.btnTwo.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnTwo.ImageNormal")));
      this.btnTwo.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnTwo.ImagePressed")));
      this.btnTwo.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnTwo.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnTwo.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnTwo.Location = new System.Drawing.Point(54, 0);
      this.btnTwo.Name = "btnTwo";
      this.btnTwo.OffsetPressedContent = false;
      this.btnTwo.Padding = 0;
      this.btnTwo.Size = new System.Drawing.Size(54, 24);
      this.btnTwo.StretchImage = false;
      this.btnTwo.TabIndex = 39;
      this.btnTwo.Text = "2";
      this.btnTwo.TextDropShadow = false;
      this.btnTwo.UseGradientBackground = true;
      this.btnTwo.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // btnOne
      // 
      this.btnOne.BackColor = System.Drawing.Color.Transparent;
      this.btnOne.BorderColor = System.Drawing.Color.Transparent;
      this.btnOne.BorderOnlyOnMouseOver = false;
      this.btnOne.Enabled = false;
      this.btnOne.FocusRectangleEnabled = false;
      this.btnOne.ForeColor = System.Drawing.Color.Transparent;
      this.btnOne.Image = null;
      this.btnOne.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnOne.ImageBorderEnabled = false;
      this.btnOne.ImageDropShadow = false;
      this.btnOne.ImageFocused = null;
      this.btnOne.ImageInactive = null;
      this.btnOne.ImageMouseOver = null;
      this.btnOne.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnOne.ImageNormal")));
      this.btnOne.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnOne.ImagePressed")));
      this.btnOne.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnOne.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnOne.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnOne.Location = new System.Drawing.Point(0, 0);
      this.btnOne.Name = "btnOne";
      this.btnOne.OffsetPressedContent = false;
      this.btnOne.Padding = 0;
      this.btnOne.Size = new System.Drawing.Size(54, 24);
      this.btnOne.StretchImage = false;
      this.btnOne.TabIndex = 38;
      this.btnOne.Text = "1";
      this.btnOne.TextDropShadow = false;
      this.btnOne.UseGradientBackground = true;
      this.btnOne.Click += new System.EventHandler(this.btnDial_Click);
      // 
      // panelFooter
      // 
      this.panelFooter.BackColor = System.Drawing.SystemColors.Control;
      this.panelFooter.Controls.Add(this.btnHangup);
      this.panelFooter.Controls.Add(this.btnCall);
      this.panelFooter.Controls.Add(this.cmbNumbers);
      this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelFooter.Location = new System.Drawing.Point(0, 347);
      this.panelFooter.Name = "panelFooter";
      this.panelFooter.Size = new System.Drawing.Size(776, 56);
      this.panelFooter.TabIndex = 4;
      // 
      // btnHangup
      // 
      this.btnHangup.BackColor = System.Drawing.SystemColors.Control;
      this.btnHangup.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnHangup.BorderOnlyOnMouseOver = true;
      this.btnHangup.Enabled = false;
      this.btnHangup.FocusRectangleEnabled = false;
      this.btnHangup.Image = null;
      this.btnHangup.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnHangup.ImageBorderEnabled = false;
      this.btnHangup.ImageDropShadow = false;
      this.btnHangup.ImageFocused = null;
      this.btnHangup.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnHangup.ImageInactive")));
      this.btnHangup.ImageMouseOver = null;
      this.btnHangup.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnHangup.ImageNormal")));
      this.btnHangup.ImagePressed = null;
      this.btnHangup.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnHangup.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnHangup.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnHangup.Location = new System.Drawing.Point(184, 8);
      this.btnHangup.Name = "btnHangup";
      this.btnHangup.OffsetPressedContent = true;
      this.btnHangup.Padding = 0;
      this.btnHangup.Size = new System.Drawing.Size(40, 40);
      this.btnHangup.StretchImage = false;
      this.btnHangup.TabIndex = 7;
      this.btnHangup.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnHangup, "Hangup Call");
      this.btnHangup.UseGradientBackground = false;
      this.btnHangup.Click += new System.EventHandler(this.btnHangup_Click);
      // 
      // btnCall
      // 
      this.btnCall.BackColor = System.Drawing.SystemColors.Control;
      this.btnCall.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnCall.BorderOnlyOnMouseOver = true;
      this.btnCall.Enabled = false;
      this.btnCall.FocusRectangleEnabled = false;
      this.btnCall.Image = null;
      this.btnCall.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnCall.ImageBorderEnabled = false;
      this.btnCall.ImageDropShadow = false;
      this.btnCall.ImageFocused = null;
      this.btnCall.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnCall.ImageInactive")));
      this.btnCall.ImageMouseOver = null;
      this.btnCall.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnCall.ImageNormal")));
      this.btnCall.ImagePressed = null;
      this.btnCall.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnCall.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnCall.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnCall.Location = new System.Drawing.Point(32, 8);
      this.btnCall.Name = "btnCall";
      this.btnCall.OffsetPressedContent = true;
      this.btnCall.Padding = 0;
      this.btnCall.Size = new System.Drawing.Size(40, 40);
      this.btnCall.StretchImage = false;
      this.btnCall.TabIndex = 6;
      this.btnCall.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnCall, "Place Call");
      this.btnCall.UseGradientBackground = false;
      this.btnCall.Click += new System.EventHandler(this.btnCall_Click);
      // 
      // cmbNumbers
      // 
      this.cmbNumbers.Enabled = false;
      this.cmbNumbers.Location = new System.Drawing.Point(304, 16);
      this.cmbNumbers.Name = "cmbNumbers";
      this.cmbNumbers.Size = new System.Drawing.Size(160, 21);
      this.cmbNumbers.TabIndex = 0;
      this.toolTip1.SetToolTip(this.cmbNumbers, "SkypeOut Number");
      this.cmbNumbers.TextChanged += new System.EventHandler(this.cmbNumbers_TextChanged);
      this.cmbNumbers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbNumbers_KeyDown);
      this.cmbNumbers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbNumbers_MouseDown);
      // 
      // lbCallList
      // 
      this.lbCallList.ContextMenu = this.mnuCallList;
      this.lbCallList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lbCallList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.lbCallList.IntegralHeight = false;
      this.lbCallList.ItemHeight = 32;
      this.lbCallList.Location = new System.Drawing.Point(517, 60);
      this.lbCallList.Name = "lbCallList";
      this.lbCallList.Size = new System.Drawing.Size(259, 287);
      this.lbCallList.TabIndex = 5;
      this.lbCallList.Resize += new System.EventHandler(this.lbCallList_Resize);
      this.lbCallList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbCallList_DrawItem);
      this.lbCallList.DoubleClick += new System.EventHandler(this.lbCallList_DoubleClick);
      // 
      // mnuCallList
      // 
      this.mnuCallList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                this.mnuClearCallList});
      this.mnuCallList.Popup += new System.EventHandler(this.mnuCallList_Popup);
      // 
      // mnuClearCallList
      // 
      this.mnuClearCallList.Index = 0;
      this.mnuClearCallList.OwnerDraw = true;
      this.mnuClearCallList.Text = "Clear Call List";
      this.mnuClearCallList.Click += new System.EventHandler(this.mnuClearCallList_Click);
      this.mnuClearCallList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuUser_MeasureItem);
      this.mnuClearCallList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuText_DrawItem);
      // 
      // imagesStatus
      // 
      this.imagesStatus.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.imagesStatus.ImageSize = new System.Drawing.Size(16, 16);
      this.imagesStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesStatus.ImageStream")));
      this.imagesStatus.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // panelToolbar
      // 
      this.panelToolbar.BackColor = System.Drawing.SystemColors.Control;
      this.panelToolbar.Controls.Add(this.panel2);
      this.panelToolbar.Controls.Add(this.panel1);
      this.panelToolbar.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelToolbar.Location = new System.Drawing.Point(0, 0);
      this.panelToolbar.Name = "panelToolbar";
      this.panelToolbar.Size = new System.Drawing.Size(776, 42);
      this.panelToolbar.TabIndex = 6;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.btnSkype);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
      this.panel2.Location = new System.Drawing.Point(672, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(104, 42);
      this.panel2.TabIndex = 8;
      // 
      // btnSkype
      // 
      this.btnSkype.BackColor = System.Drawing.SystemColors.Control;
      this.btnSkype.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnSkype.BorderOnlyOnMouseOver = true;
      this.btnSkype.Enabled = false;
      this.btnSkype.FocusRectangleEnabled = false;
      this.btnSkype.Image = null;
      this.btnSkype.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnSkype.ImageBorderEnabled = false;
      this.btnSkype.ImageDropShadow = false;
      this.btnSkype.ImageFocused = null;
      this.btnSkype.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnSkype.ImageInactive")));
      this.btnSkype.ImageMouseOver = null;
      this.btnSkype.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnSkype.ImageNormal")));
      this.btnSkype.ImagePressed = null;
      this.btnSkype.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnSkype.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnSkype.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnSkype.Location = new System.Drawing.Point(64, 3);
      this.btnSkype.Name = "btnSkype";
      this.btnSkype.OffsetPressedContent = true;
      this.btnSkype.Padding = 0;
      this.btnSkype.Size = new System.Drawing.Size(36, 36);
      this.btnSkype.StretchImage = false;
      this.btnSkype.TabIndex = 5;
      this.btnSkype.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnSkype, "Show Skype Program");
      this.btnSkype.UseGradientBackground = false;
      this.btnSkype.Click += new System.EventHandler(this.btnSkype_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btnConference);
      this.panel1.Controls.Add(this.btnChat);
      this.panel1.Controls.Add(this.btnSearch);
      this.panel1.Controls.Add(this.btnAddUser);
      this.panel1.Controls.Add(this.btnFileTransfer);
      this.panel1.Controls.Add(this.btnInfo);
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(240, 40);
      this.panel1.TabIndex = 7;
      // 
      // btnConference
      // 
      this.btnConference.BackColor = System.Drawing.SystemColors.Control;
      this.btnConference.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnConference.BorderOnlyOnMouseOver = true;
      this.btnConference.Enabled = false;
      this.btnConference.FocusRectangleEnabled = false;
      this.btnConference.Image = null;
      this.btnConference.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnConference.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnConference.ImageBorderEnabled = false;
      this.btnConference.ImageDropShadow = false;
      this.btnConference.ImageFocused = null;
      this.btnConference.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnConference.ImageInactive")));
      this.btnConference.ImageMouseOver = null;
      this.btnConference.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnConference.ImageNormal")));
      this.btnConference.ImagePressed = null;
      this.btnConference.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnConference.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnConference.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnConference.Location = new System.Drawing.Point(80, 2);
      this.btnConference.Name = "btnConference";
      this.btnConference.OffsetPressedContent = true;
      this.btnConference.Padding = 0;
      this.btnConference.Size = new System.Drawing.Size(36, 36);
      this.btnConference.StretchImage = false;
      this.btnConference.TabIndex = 5;
      this.btnConference.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnConference.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnConference, "Launch Conference");
      this.btnConference.UseGradientBackground = false;
      this.btnConference.Click += new System.EventHandler(this.btnConference_Click);
      // 
      // btnChat
      // 
      this.btnChat.BackColor = System.Drawing.SystemColors.Control;
      this.btnChat.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnChat.BorderOnlyOnMouseOver = true;
      this.btnChat.Enabled = false;
      this.btnChat.FocusRectangleEnabled = false;
      this.btnChat.Image = null;
      this.btnChat.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnChat.ImageBorderEnabled = false;
      this.btnChat.ImageDropShadow = false;
      this.btnChat.ImageFocused = null;
      this.btnChat.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnChat.ImageInactive")));
      this.btnChat.ImageMouseOver = null;
      this.btnChat.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnChat.ImageNormal")));
      this.btnChat.ImagePressed = null;
      this.btnChat.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnChat.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnChat.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnChat.Location = new System.Drawing.Point(124, 2);
      this.btnChat.Name = "btnChat";
      this.btnChat.OffsetPressedContent = true;
      this.btnChat.Padding = 0;
      this.btnChat.Size = new System.Drawing.Size(36, 36);
      this.btnChat.StretchImage = false;
      this.btnChat.TabIndex = 2;
      this.btnChat.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnChat, "Start Chat");
      this.btnChat.UseGradientBackground = false;
      this.btnChat.Click += new System.EventHandler(this.btnChat_Click);
      // 
      // btnSearch
      // 
      this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
      this.btnSearch.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnSearch.BorderOnlyOnMouseOver = true;
      this.btnSearch.Enabled = false;
      this.btnSearch.FocusRectangleEnabled = false;
      this.btnSearch.Image = null;
      this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnSearch.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnSearch.ImageBorderEnabled = false;
      this.btnSearch.ImageDropShadow = false;
      this.btnSearch.ImageFocused = null;
      this.btnSearch.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnSearch.ImageInactive")));
      this.btnSearch.ImageMouseOver = null;
      this.btnSearch.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnSearch.ImageNormal")));
      this.btnSearch.ImagePressed = null;
      this.btnSearch.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnSearch.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnSearch.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnSearch.Location = new System.Drawing.Point(44, 2);
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.OffsetPressedContent = true;
      this.btnSearch.Padding = 0;
      this.btnSearch.Size = new System.Drawing.Size(36, 36);
      this.btnSearch.StretchImage = false;
      this.btnSearch.TabIndex = 1;
      this.btnSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnSearch.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnSearch, "Search for Skype Contact");
      this.btnSearch.UseGradientBackground = false;
      this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
      // 
      // btnAddUser
      // 
      this.btnAddUser.BackColor = System.Drawing.SystemColors.Control;
      this.btnAddUser.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnAddUser.BorderOnlyOnMouseOver = true;
      this.btnAddUser.Enabled = false;
      this.btnAddUser.FocusRectangleEnabled = false;
      this.btnAddUser.Image = null;
      this.btnAddUser.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnAddUser.ImageBorderEnabled = false;
      this.btnAddUser.ImageDropShadow = false;
      this.btnAddUser.ImageFocused = null;
      this.btnAddUser.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnAddUser.ImageInactive")));
      this.btnAddUser.ImageMouseOver = null;
      this.btnAddUser.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnAddUser.ImageNormal")));
      this.btnAddUser.ImagePressed = null;
      this.btnAddUser.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnAddUser.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnAddUser.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnAddUser.Location = new System.Drawing.Point(8, 2);
      this.btnAddUser.Name = "btnAddUser";
      this.btnAddUser.OffsetPressedContent = true;
      this.btnAddUser.Padding = 0;
      this.btnAddUser.Size = new System.Drawing.Size(36, 36);
      this.btnAddUser.StretchImage = false;
      this.btnAddUser.TabIndex = 0;
      this.btnAddUser.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnAddUser, "Add New Skype Contact");
      this.btnAddUser.UseGradientBackground = false;
      this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
      // 
      // btnFileTransfer
      // 
      this.btnFileTransfer.BackColor = System.Drawing.SystemColors.Control;
      this.btnFileTransfer.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnFileTransfer.BorderOnlyOnMouseOver = true;
      this.btnFileTransfer.Enabled = false;
      this.btnFileTransfer.FocusRectangleEnabled = false;
      this.btnFileTransfer.Image = null;
      this.btnFileTransfer.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnFileTransfer.ImageBorderEnabled = false;
      this.btnFileTransfer.ImageDropShadow = false;
      this.btnFileTransfer.ImageFocused = null;
      this.btnFileTransfer.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnFileTransfer.ImageInactive")));
      this.btnFileTransfer.ImageMouseOver = null;
      this.btnFileTransfer.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnFileTransfer.ImageNormal")));
      this.btnFileTransfer.ImagePressed = null;
      this.btnFileTransfer.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnFileTransfer.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnFileTransfer.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnFileTransfer.Location = new System.Drawing.Point(160, 2);
      this.btnFileTransfer.Name = "btnFileTransfer";
      this.btnFileTransfer.OffsetPressedContent = true;
      this.btnFileTransfer.Padding = 0;
      this.btnFileTransfer.Size = new System.Drawing.Size(36, 36);
      this.btnFileTransfer.StretchImage = false;
      this.btnFileTransfer.TabIndex = 3;
      this.btnFileTransfer.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnFileTransfer, "Transmit File");
      this.btnFileTransfer.UseGradientBackground = false;
      this.btnFileTransfer.Click += new System.EventHandler(this.btnFileTransfer_Click);
      // 
      // btnInfo
      // 
      this.btnInfo.BackColor = System.Drawing.SystemColors.Control;
      this.btnInfo.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.btnInfo.BorderOnlyOnMouseOver = true;
      this.btnInfo.Enabled = false;
      this.btnInfo.FocusRectangleEnabled = false;
      this.btnInfo.Image = null;
      this.btnInfo.ImageBorderColor = System.Drawing.Color.Transparent;
      this.btnInfo.ImageBorderEnabled = false;
      this.btnInfo.ImageDropShadow = false;
      this.btnInfo.ImageFocused = null;
      this.btnInfo.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnInfo.ImageInactive")));
      this.btnInfo.ImageMouseOver = null;
      this.btnInfo.ImageNormal = ((System.Drawing.Image)(resources.GetObject("btnInfo.ImageNormal")));
      this.btnInfo.ImagePressed = null;
      this.btnInfo.InnerBorderColor = System.Drawing.Color.Transparent;
      this.btnInfo.InnerBorderColor_Focus = System.Drawing.Color.Transparent;
      this.btnInfo.InnerBorderColor_MouseOver = System.Drawing.Color.Transparent;
      this.btnInfo.Location = new System.Drawing.Point(196, 2);
      this.btnInfo.Name = "btnInfo";
      this.btnInfo.OffsetPressedContent = true;
      this.btnInfo.Padding = 0;
      this.btnInfo.Size = new System.Drawing.Size(36, 36);
      this.btnInfo.StretchImage = false;
      this.btnInfo.TabIndex = 4;
      this.btnInfo.TextDropShadow = false;
      this.toolTip1.SetToolTip(this.btnInfo, "Show User Profile");
      this.btnInfo.UseGradientBackground = false;
      this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
      // 
      // imagesMenu
      // 
      this.imagesMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
      this.imagesMenu.ImageSize = new System.Drawing.Size(16, 16);
      this.imagesMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesMenu.ImageStream")));
      this.imagesMenu.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // mnuCallStatus
      // 
      this.mnuCallStatus.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
      this.mnuCallStatus.ImageSize = new System.Drawing.Size(16, 16);
      this.mnuCallStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mnuCallStatus.ImageStream")));
      this.mnuCallStatus.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // statusBar1
      // 
      this.statusBar1.Enabled = false;
      this.statusBar1.Location = new System.Drawing.Point(0, 403);
      this.statusBar1.Name = "statusBar1";
      this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                   this.pnlUserStatus,
                                                                                   this.pnlProgramStatus});
      this.statusBar1.ShowPanels = true;
      this.statusBar1.Size = new System.Drawing.Size(776, 22);
      this.statusBar1.SizingGrip = false;
      this.statusBar1.TabIndex = 8;
      this.statusBar1.Tag = "0";
      this.statusBar1.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusBar1_PanelClick);
      this.statusBar1.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar1_DrawItem);
      // 
      // pnlUserStatus
      // 
      this.pnlUserStatus.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
      this.pnlUserStatus.Text = "Offline";
      // 
      // pnlProgramStatus
      // 
      this.pnlProgramStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      this.pnlProgramStatus.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
      this.pnlProgramStatus.Width = 676;
      // 
      // mnuStatus
      // 
      this.mnuStatus.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                              this.mnuStatusOffline,
                                                                              this.mnuStatusOnline,
                                                                              this.mnuStatusSkypeMe,
                                                                              this.mnuStatusAway,
                                                                              this.mnuStatusNotAvailable,
                                                                              this.mnuStatusDoNotDisturb,
                                                                              this.mnuStatusInvisible});
      // 
      // mnuStatusOffline
      // 
      this.mnuStatusOffline.Index = 0;
      this.mnuStatusOffline.OwnerDraw = true;
      this.mnuStatusOffline.Text = "Offline";
      this.mnuStatusOffline.Click += new System.EventHandler(this.mnuStatus_Click);
      this.mnuStatusOffline.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuStatus_MeasureItem);
      this.mnuStatusOffline.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuStatusOffline_DrawItem);
      // 
      // mnuStatusOnline
      // 
      this.mnuStatusOnline.Index = 1;
      this.mnuStatusOnline.OwnerDraw = true;
      this.mnuStatusOnline.Text = "Online";
      this.mnuStatusOnline.Click += new System.EventHandler(this.mnuStatus_Click);
      this.mnuStatusOnline.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuStatus_MeasureItem);
      this.mnuStatusOnline.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuStatusOnline_DrawItem);
      // 
      // mnuStatusSkypeMe
      // 
      this.mnuStatusSkypeMe.Index = 2;
      this.mnuStatusSkypeMe.OwnerDraw = true;
      this.mnuStatusSkypeMe.Text = "Skype Me";
      this.mnuStatusSkypeMe.Click += new System.EventHandler(this.mnuStatus_Click);
      this.mnuStatusSkypeMe.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuStatus_MeasureItem);
      this.mnuStatusSkypeMe.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuStatusSkypeMe_DrawItem);
      // 
      // mnuStatusAway
      // 
      this.mnuStatusAway.Index = 3;
      this.mnuStatusAway.OwnerDraw = true;
      this.mnuStatusAway.Text = "Away";
      this.mnuStatusAway.Click += new System.EventHandler(this.mnuStatus_Click);
      this.mnuStatusAway.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuStatus_MeasureItem);
      this.mnuStatusAway.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuStatusAway_DrawItem);
      // 
      // mnuStatusNotAvailable
      // 
      this.mnuStatusNotAvailable.Index = 4;
      this.mnuStatusNotAvailable.OwnerDraw = true;
      this.mnuStatusNotAvailable.Text = "Not Available";
      this.mnuStatusNotAvailable.Click += new System.EventHandler(this.mnuStatus_Click);
      this.mnuStatusNotAvailable.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuStatus_MeasureItem);
      this.mnuStatusNotAvailable.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuStatusNotAvailable_DrawItem);
      // 
      // mnuStatusDoNotDisturb
      // 
      this.mnuStatusDoNotDisturb.Index = 5;
      this.mnuStatusDoNotDisturb.OwnerDraw = true;
      this.mnuStatusDoNotDisturb.Text = "Do Not Disturb";
      this.mnuStatusDoNotDisturb.Click += new System.EventHandler(this.mnuStatus_Click);
      this.mnuStatusDoNotDisturb.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuStatus_MeasureItem);
      this.mnuStatusDoNotDisturb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuStatusDoNotDisturb_DrawItem);
      // 
      // mnuStatusInvisible
      // 
      this.mnuStatusInvisible.Index = 6;
      this.mnuStatusInvisible.OwnerDraw = true;
      this.mnuStatusInvisible.Text = "Invisible";
      this.mnuStatusInvisible.Click += new System.EventHandler(this.mnuStatus_Click);
      this.mnuStatusInvisible.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuStatus_MeasureItem);
      this.mnuStatusInvisible.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuStatusInvisible_DrawItem);
      // 
      // imagesCallList
      // 
      this.imagesCallList.ImageSize = new System.Drawing.Size(24, 24);
      this.imagesCallList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesCallList.ImageStream")));
      this.imagesCallList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // MelsatiaSkypeControl
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.lbCallList);
      this.Controls.Add(this.panelDialPad);
      this.Controls.Add(this.lbUsers);
      this.Controls.Add(this.panelHeader);
      this.Controls.Add(this.panelFooter);
      this.Controls.Add(this.panelToolbar);
      this.Controls.Add(this.statusBar1);
      this.Name = "MelsatiaSkypeControl";
      this.Size = new System.Drawing.Size(776, 425);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbNumbers_MouseDown);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbNumbers_KeyDown);
      this.panelDialPad.ResumeLayout(false);
      this.panelKeypad.ResumeLayout(false);
      this.panelFooter.ResumeLayout(false);
      this.panelToolbar.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pnlUserStatus)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlProgramStatus)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    #region Event Handlers
    #region Friends List Ownerdraw and Selection Management
    /// <summary>
    /// Draws one contact row into an offscreen bitmap the size of the row, then copies it onto the
    /// list in one step. A half-drawn row is never shown. Index -1 is raised for an empty list and
    /// draws nothing.
    /// </summary>
    private void lbUsers_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      if(e.Index == -1)
        return;
      Bitmap p = new Bitmap(e.Bounds.Width, e.Bounds.Height); 
      Graphics g = Graphics.FromImage(p);
      SkypeUserListItem Item = (SkypeUserListItem)lbUsers.Items[e.Index];
      // Uses the native selected count, so single-selection styling is dropped as soon as two or
      // more rows are selected.
      bool bMultiSelect = ListBoxGetSelectedCount(lbUsers) > 1;
      string strText = Item.ToString();
      bool bSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
      SizeF Size = g.MeasureString(strText, fntName, e.Bounds.Width - 2);
      // The name band is at least 20 pixels tall, even for short text.
      if(Size.Height < 20)
        Size.Height = 20;
      Rectangle TopRect = new Rectangle(0, 0, e.Bounds.Width, (int)Size.Height);
      Rectangle CountryRect = e.Bounds;
      bool bDrawCountry = bSelected && !bMultiSelect;
      // For a selected row whose name band is taller than the row itself, the country line is
      // skipped. In every other case the country area becomes the part of the row below the name
      // band.
      if(bDrawCountry && TopRect.Height > e.Bounds.Height) // Do not print status when selected item is very small
        bDrawCountry = false;
      else
        CountryRect = new Rectangle(TopRect.Left, TopRect.Bottom, TopRect.Width, e.Bounds.Height - TopRect.Height);
      g.FillRectangle(bSelected ? brushSelected : brushUnselected, TopRect);
      Rectangle txtRect = new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height);
      // The status enum value is used directly as an image index, so imagesStatus must be ordered
      // like SkypeOnlineStatus.
      Image img = imagesStatus.Images[(int)Item.Status];
      g.DrawImage(img, txtRect.Left + 1, txtRect.Top + 1);
      txtRect.Offset(18, 1);
      // A single selected contact gets its bold name drawn in black one pixel down and right, then
      // in white on top, giving a shadow.
      if(bSelected && !bMultiSelect) 
      {
        Rectangle shadRect = txtRect;
        shadRect.Offset(1, 1);
        g.DrawString(strText, fntName, brushFont, shadRect);
        g.DrawString(strText, fntName, brushUnselected, txtRect);
      }
      else
        g.DrawString(strText, fntText, brushFont, txtRect);
      if(bDrawCountry && CountryRect.Top >= TopRect.Bottom) 
      {
        g.FillRectangle(brushUnselected, CountryRect);
        if(Item.Country.Length > 0) 
        {
          string DisplayStr = "";
          // Only the text after the first space is shown. For "AB Somewhere" the line reads
          // "Somewhere"; text without a space is shown whole.
          int FirstSpace = Item.Country.IndexOf(" ");
          if(FirstSpace != -1)
            DisplayStr += Item.Country.Substring(FirstSpace + 1);
          else
            DisplayStr += Item.Country;
          g.DrawString(DisplayStr, fntText, brushFont, CountryRect);
        }
      }
      // No focus rectangle is drawn during multi-selection.
      if((e.State & DrawItemState.Focus) == DrawItemState.Focus && !bMultiSelect) 
        ControlPaint.DrawFocusRectangle(g, new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height));
      e.Graphics.DrawImage(p, e.Bounds.Left, e.Bounds.Top);
      g.Dispose();
      p.Dispose();
    }
    /// <summary>
    /// Row heights come from the item, which SetUserItemSelection changes. The list only asks for a
    /// height when an item is added, so a height change needs the item reinserted.
    /// </summary>
    private void lbUsers_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
    {
      if(e.Index != -1) 
      {
        SkypeUserListItem Item = (SkypeUserListItem)lbUsers.Items[e.Index];
        e.ItemHeight = Item.Height;
      }
    }
    /// <summary>
    /// Sets one contact's selection flags and resizes its row when the target height changes: 48
    /// when selected alone, 16 otherwise. It returns early when the flags already match. The remove
    /// and reinsert force the new height to be measured, and the surrounding selection is saved and
    /// restored around it.
    /// </summary>
    void SetUserItemSelection(int Index, bool Selected, bool MultiSelect) 
    {
      if(Index < 0)
        return;
      SkypeUserListItem Item = (SkypeUserListItem)lbUsers.Items[Index];
      if(Item.Selected == Selected && Item.MultiSelect == MultiSelect)
        return;
      int OldHeight = Item.Height;
      int NewHeight = ((Selected && !MultiSelect) ? ItemHeightSelected : ItemHeightUnselected);
      lbUsers.BeginUpdate();
      Item.Selected = Selected;
      Item.MultiSelect = MultiSelect;
      if(OldHeight != NewHeight) 
      {
        Item.Height = NewHeight;
        // Freezes painting of the whole control until the selection is restored below.
        LockWindowUpdate(this.Handle); // this supresses the not so attractive white background draw before the entrie item is drawn
        // Mono's list box neither shifts the other selected indices on RemoveAt and Insert nor
        // keeps the last one, so the other contacts' selection is taken before and set again after.
        int[] idxs = ListBoxGetSelectedItems(lbUsers);
        lbUsers.Items.RemoveAt(Index);
        lbUsers.Items.Insert(Index, Item);
        // Mono keeps each item's measured height until Refresh, so the reinsert alone is not
        // measured again there.
        lbUsers.Refresh();
        // Restores every other saved selection; the item itself is handled below according to
        // Selected.
        foreach(int i in idxs)
          if(i != Index)
            lbUsers.SetSelected(i, true);
        // The reinserted item comes back unselected, so it is selected again only when it should
        // be.
        if(Selected)
          lbUsers.SetSelected(Index, Selected);
        LockWindowUpdate(IntPtr.Zero);
      }
      lbUsers.EndUpdate();
    }
    /// <summary>
    /// Any contacts-list input puts the Call button into contact mode.
    /// </summary>
    private void lbUsers_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      KeypadActive = false;
    }
    private void lbUsers_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      KeypadActive = false;
      UpdateSelectedItems();
    }
    /// <summary>
    /// Appends the position of the lowest selected row to the header. With the 3rd of 10 contacts
    /// selected it reads "Skype Contacts (3 of 10)".
    /// </summary>
    private void UpdateLabels()
    {
      string u = @"Skype Contacts";
      if( lbUsers.Items.Count > 0 && lbUsers.SelectedIndex != -1 )
        u += string.Format( @" ({0} of {1})", lbUsers.SelectedIndex+1, lbUsers.Items.Count );
      lblUsers.Text = u;
    }
    /// <summary>
    /// Brings every row's Selected and MultiSelect flags and height in line with the list box's
    /// real selection. It returns at once when nothing is selected or a call is already in
    /// progress. Example: index 2 selected alone, then 5 added: bMulti becomes true, row 2 shrinks
    /// to 16 because its MultiSelect flag changes, and row 5 is marked selected at 16.
    /// </summary>
    public void UpdateSelectedItems()
    {
      //   check if we are already processing this....
      if( m_bInHandler || lbUsers.SelectedItems.Count == 0 )
        return;

      //   do NOT process this method from here....
      m_bInHandler = true;

      try
      {
        bool bMulti;
        ArrayList al = new ArrayList( lbUsers.SelectedIndices.Count );

        //  get what items are selected
        if( 0 == lbUsers.SelectedIndices.Count )
          bMulti = false;
        else if( 1 == ListBoxGetSelectedCount( lbUsers ) )
        {
          al.Add( lbUsers.SelectedIndex );
          bMulti = false;
        }
        else
        {
          int[] idxs = ListBoxGetSelectedItems(lbUsers);
          al.AddRange( idxs );
          bMulti = true;
        }

        //  now, update all items in list appropriately
        bool bUpdate = false;
        for( int i=0; i<lbUsers.Items.Count; i++ )
        {
          SkypeUserListItem u = (SkypeUserListItem)lbUsers.Items[i];  
          // A row is touched only when its selection flag is wrong, or when it is selected and its
          // single or multi mode is wrong.
          if( u.Selected != al.Contains(i) ||
            ( u.Selected && u.MultiSelect != bMulti ) )
          {
            // BeginUpdate is called once, at the first row that needs a change, and paired with
            // the EndUpdate below.
            if( !bUpdate )
            {
              bUpdate = true;
              lbUsers.BeginUpdate();
            }
            SetUserItemSelection( i, al.Contains(i), bMulti );
          }
        }

        if( bUpdate )
          lbUsers.EndUpdate();
      }
      finally
      {
        //   done processing item selections
        m_bInHandler = false;
      }
    }

    /// <summary>
    /// Delete with no modifier key starts the removal prompts; every other key only refreshes row
    /// selection.
    /// </summary>
    private void lbUsers_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      KeypadActive = false;
      if(e.KeyCode == System.Windows.Forms.Keys.Delete && e.Modifiers == System.Windows.Forms.Keys.None)
      {
        RemoveUserFromList();
        return;
      }
      UpdateSelectedItems();
    }

    /// <summary>
    /// Asks about each selected contact, from the last index to the first. Yes collects the handle,
    /// No skips it, and Cancel or closing the box abandons the whole request with nothing sent.
    /// Example: rows 1, 4 and 7 selected: prompts come for 7, then 4, and Cancel at 4 sends
    /// nothing, not even 7. Rows are not removed here.
    /// </summary>
    private void RemoveUserFromList()
    {
      ArrayList al = new ArrayList();
      int[] idxs = ListBoxGetSelectedItems(lbUsers);
      for(int nIndex = idxs.Length; nIndex >= 1; nIndex--)
      {
        int nActualIndex = idxs[nIndex - 1];
        SkypeUserListItem Item = (SkypeUserListItem)lbUsers.Items[nActualIndex];
        switch(MessageBox.Show(this, "Remove " + Item.ToString() + " from contact list?", "Confirm Contact Removal", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
        {
          case DialogResult.Yes:
            break;
          case DialogResult.No:
            continue;
          default:
            return;
        }
        al.Add(Item.Handle);
      }
      // Even when every answer was No, an empty array is stored and the event still set.
      UsersToRemove = (string[])al.ToArray(typeof(string));
      m_evtRemoveUsers.Set();
    }

    private void lbUsers_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      KeypadActive = false;
      UpdateSelectedItems();
    }

    /// <summary>
    /// Rebuilds the handle snapshot for the worker from the list box's own selection, then
    /// refreshes the header count and button states.
    /// </summary>
    private void lbUsers_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      KeypadActive = false;
      ArrayList Users = new ArrayList();
      foreach(SkypeUserListItem Item in lbUsers.SelectedItems)
        Users.Add(Item.Handle);
      SelectedUsers = (string[])Users.ToArray(typeof(string));
      UpdateLabels();
      UpdateButtons();
    }
    /// <summary>
    /// Puts the pressed key's text at the caret, replacing any selected text. Example: "1234" with
    /// caret 2 and one character selected becomes "12" + "5" + "4" = "1254", with the caret at 3.
    /// The sender is cast to Button, so the keypad buttons must derive from it.
    /// </summary>
    private void btnDial_Click(object sender, System.EventArgs e)
    {
      string DigitClick = ((System.Windows.Forms.Button)sender).Text;
      string NewText = "";
      int CaretPosition = cmbNumbers.SelectionStart;
      KeypadActive = true;
      if(CaretPosition > 0) 
      {
        NewText += cmbNumbers.Text.Substring(0, CaretPosition);
      }
      NewText += DigitClick;
      // At the end of the text there is nothing after the caret to keep.
      if(CaretPosition < cmbNumbers.Text.Length) 
      {
        NewText += cmbNumbers.Text.Substring(CaretPosition + cmbNumbers.SelectionLength);
      }
      cmbNumbers.Text = NewText;
      cmbNumbers.SelectionStart = CaretPosition + 1;
      UpdateButtons();
    }

    /// <summary>
    /// Example: a 258-pixel-wide panel and the 176-pixel keypad give a left offset of (258 − 176) /
    /// 2 = 41. Math.Max pins the keypad to 0 when the panel is smaller.
    /// </summary>
    private void panelDialPad_Resize(object sender, System.EventArgs e)
    {
      // Center the keypad inside the panel
      int Horizontal = Math.Max(0, (panelDialPad.Width - panelKeypad.Width) / 2);
      int Vertical = Math.Max(0, (panelDialPad.Height - panelKeypad.Height) / 2);
      panelKeypad.SetBounds(Horizontal, Vertical, panelKeypad.Width, panelKeypad.Height);
    }

    private void lbUsers_DoubleClick(object sender, System.EventArgs e)
    {
      CallSelectedUser();
    }

    /// <summary>
    /// One selected contact becomes a plain call and two or more a conference call. In each case
    /// the handles are stored before the event is set, so they are in place when the signal is
    /// seen.
    /// </summary>
    private void CallSelectedUser()
    {
      if(lbUsers.SelectedItem == null)
        return;
      int[] idxs = ListBoxGetSelectedItems(lbUsers);
      switch (idxs.Length)
      {
        case 1:
          SkypeUserListItem Item = (SkypeUserListItem)lbUsers.Items[idxs[0]];
          CallToPlace = Item.Handle;
          m_evtPlaceCall.Set();
          break;
        case 0:
          // This should never happen!
          break;
        default:
          string[] arriUsers = new string[idxs.Length];
          for(int nUser = 0; nUser < idxs.Length; nUser++)
          {
            Item = (SkypeUserListItem)lbUsers.Items[idxs[nUser]];
            arriUsers[nUser] = Item.Handle;
          }
          ConferenceCallToPlace = arriUsers;
          m_evtPlaceConferenceCall.Set();
          break;
      }
    }
    /// <summary>
    /// Ignored after Dispose has cleared Me; otherwise updates that contact's status icon.
    /// </summary>
    static void objSkype_OnlineStatusChanged(User User, SkypeOnlineStatus Status)
    {
      if(Me == null)
        return;
      Me.UpdateUserStatus(User.Handle, Status);
    }
    /// <summary>
    /// Case-sensitive match on the handle; only the first match is updated, and the whole list is
    /// repainted.
    /// </summary>
    void UpdateUserStatus(string Handle, SkypeOnlineStatus Status)
    {
      foreach(SkypeUserListItem Item in lbUsers.Items)
        if(string.Compare(Item.Handle, Handle, false) == 0)
        {
          Item.Status = Status;
          lbUsers.Invalidate();
          break;
        }
    }
    #endregion
    #region Call List Ownerdraw
    /// <summary>
    /// Draws a call-history row into an offscreen bitmap. It uses image 0 for incoming PSTN or P2P
    /// calls and image 1 for every other type, then the partner name, with the handle when the name
    /// is empty, above a gray date and time line.
    /// </summary>
    private void lbCallList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      if(e.Index == -1)
        return;
      Bitmap p = new Bitmap(e.Bounds.Width, e.Bounds.Height); 
      Graphics g = Graphics.FromImage(p);
      SkypeCallListItem Item = (SkypeCallListItem)lbCallList.Items[e.Index];
      bool bSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
      Rectangle txtRect = new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height);
      g.FillRectangle(bSelected ? brushSelected : brushUnselected, txtRect);
      Image img = null;
      if(Item.Type == SkypeCallType.cltIncomingPSTN || Item.Type == SkypeCallType.cltIncomingP2P)
        img = imagesCallList.Images[0];
      else
        img = imagesCallList.Images[1];
      if(img != null)
        g.DrawImage(img, txtRect.Left, txtRect.Top, 24, 24);
      txtRect.Offset(24, 0);
      string PartnerName = Item.PartnerName.Length == 0 ? Item.PartnerHandle : Item.PartnerName;
      // Today's and yesterday's dates are formatted with the same pattern and culture, so Replace
      // finds them inside the call date. A call at 3:05 PM today lasting 125 seconds reads "Today
      // 3:05 PM 02:05" (125 / 60 = 2, 125 % 60 = 5).
      string DisplayString = Item.CallStart.ToString("M/d/yyyy h:mm tt");
      string Today = DateTime.Today.ToString("M/d/yyyy");
      string Yesterday = DateTime.Today.AddDays(-1.0).ToString("M/d/yyyy");
      DisplayString = DisplayString.Replace(Today, "Today");
      DisplayString = DisplayString.Replace(Yesterday, "Yesterday");
      int Duration = Item.Duration;
      if(Duration > 0)
        DisplayString += string.Format(" {0:00}:{1:00}", Duration / 60, Duration % 60);
      SizeF NameSize = g.MeasureString(PartnerName, fntText, txtRect.Width - 18);
      Rectangle nameRect = new Rectangle(txtRect.Left, txtRect.Top, txtRect.Width, (int)NameSize.Height);
      g.DrawString(PartnerName, fntCallList, brushFont, nameRect);
      Rectangle TimeRect = new Rectangle(txtRect.Left, nameRect.Bottom, txtRect.Width, e.Bounds.Height - nameRect.Height);
      // The time line is drawn only when the name leaves room for it in the row.
      if(TimeRect.Height > 0) 
        g.DrawString(DisplayString, fntCallList2, brushFontGray, TimeRect);
      if((e.State & DrawItemState.Focus) == DrawItemState.Focus) 
        ControlPaint.DrawFocusRectangle(g, new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height));
      e.Graphics.DrawImage(p, e.Bounds.Left, e.Bounds.Top);
      g.Dispose();
      p.Dispose();
    }
    #endregion
    #region Dial Pad Textboxes
    /// <summary>
    /// Also wired to the control's own KeyDown, so typing there selects dial-pad mode as well.
    /// </summary>
    private void cmbNumbers_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      KeypadActive = true;
    }

    private void cmbNumbers_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      KeypadActive = true;
    }

    /// <summary>
    /// Keeps the Call button in step with whether the number box is empty.
    /// </summary>
    private void cmbNumbers_TextChanged(object sender, System.EventArgs e)
    {
      UpdateButtons();
    }
    #endregion
    #region Callback Handlers
    /// <summary>
    /// Updates or adds the call row, then sets m_evtCheckCalls after each call status change.
    /// </summary>
    static void objSkype_CallStatusChanged(Call ChangedCall, SkypeCallProgress Status)
    {
      if(Me == null)
        return;
      MelsatiaSkypeControl This = MelsatiaSkypeControl.Me;
      This.UpdateCallStatus(ChangedCall.ID, ChangedCall, Status);
      This.m_evtCheckCalls.Set();
    }
    /// <summary>
    /// Clears only the displayed call list; nothing is reloaded here.
    /// </summary>
    static void objSkype_CallHistoryChanged()
    {
      if(Me == null)
        return;
      Me.lbCallList.Items.Clear();
    }
    /// <summary>
    /// Updates the row with the same call ID. A call not yet listed is inserted at the top and
    /// selected only when the Call object's own Status is ringing or in progress; any other state
    /// for an unknown ID is ignored.
    /// </summary>
    void UpdateCallStatus(int ID, Call ChangedCall, SkypeCallProgress Status)
    {
      bool bFound = false;
      foreach(SkypeCallListItem Item in lbCallList.Items)
        if(Item.ID == ID)
        {
          Item.Status = Status;
          lbCallList.Invalidate();
          bFound = true;
          break;
        }
      if(bFound == false) 
      {
        switch(ChangedCall.Status) 
        {
          case SkypeCallProgress.clsRinging:
          case SkypeCallProgress.clsInProgress:
            lbCallList.Items.Insert(0, new SkypeCallListItem(ChangedCall));
            lbCallList.SelectedIndex = 0;
            break;
        }
      }
    }
    #endregion
    #region "Call", "Hangup", and "Add User" Buttons
    /// <summary>
    /// In dial-pad mode the number box text is dialed with "+" in front, so "4412345" becomes
    /// "+4412345". Otherwise more than three selected contacts is refused, and one to three go
    /// through CallSelectedUser, where two or three become a conference.
    /// </summary>
    private void btnCall_Click(object sender, System.EventArgs e)
    {
      if(KeypadActive)
      {
        CallToPlace = "+" + cmbNumbers.Text;
        m_evtPlaceCall.Set();
        return;
      }
      if(ListBoxGetSelectedCount(lbUsers) > 3) 
      {
        MessageBox.Show(this, "You can call only up to three users at a time", "Unable to Place Call", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      CallSelectedUser();
    }

    /// <summary>
    /// The status text changes at once, before the worker has acted on the signal.
    /// </summary>
    private void btnHangup_Click(object sender, System.EventArgs e)
    {
      m_evtHangupCalls.Set();
      pnlProgramStatus.Text = "Hanging up call";
    }

    private void btnAddUser_Click(object sender, System.EventArgs e)
    {
      m_evtAddUser.Set();
    }
    #endregion
    #region Toolbar Buttons
    private void btnSearch_Click(object sender, System.EventArgs e)
    {
      m_evtSearchForUser.Set();
    }

    private void btnChat_Click(object sender, System.EventArgs e)
    {
      m_evtChat.Set();
    }

    private void btnFileTransfer_Click(object sender, System.EventArgs e)
    {
      m_evtFileTransfer.Set();
    }

    private void btnInfo_Click(object sender, System.EventArgs e)
    {
      GetUserInformation();
    }

    /// <summary>
    /// Refuses when more than one contact is selected; with one or none it only sets the event.
    /// </summary>
    private void GetUserInformation()
    {
      if(ListBoxGetSelectedCount(lbUsers) > 1) 
      {
        MessageBox.Show(this, "You can only get information on one user at a time", "Unable to Show Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      m_evtUserInfo.Set();
    }

    private void btnSkype_Click(object sender, System.EventArgs e)
    {
      m_evtShowSkype.Set();
    }

    /// <summary>
    /// Rows are drawn to the full list width, so a resize repaints everything rather than only the
    /// newly exposed area.
    /// </summary>
    private void lbCallList_Resize(object sender, System.EventArgs e)
    {
      lbCallList.Invalidate();
    }

    /// <summary>
    /// Redials the partner handle of the selected history row.
    /// </summary>
    private void lbCallList_DoubleClick(object sender, System.EventArgs e)
    {
      if(lbCallList.SelectedItems.Count < 1)
        return;
      SkypeCallListItem SelectedItem = (SkypeCallListItem)lbCallList.SelectedItem;
      CallToPlace = SelectedItem.PartnerHandle;
      m_evtPlaceCall.Set();       
    }
    #endregion
    #region Status Bar
    /// <summary>
    /// Panel 0 shows the status image chosen by statusBar1.Tag plus the status text. Tag holds
    /// either the initial string "0" or a SkypeOnlineStatus value, and Convert.ToInt32 accepts
    /// both. The program panel turns green with white text while its text contains "Click to
    /// answer".
    /// </summary>
    private void statusBar1_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
    {
      if(sbdevent.Index == 0) 
      {
        sbdevent.DrawBackground();
        Rectangle rect = sbdevent.Bounds;
        rect.Offset(2, 2);
        Image img = imagesStatus.Images[Convert.ToInt32(statusBar1.Tag)];
        sbdevent.Graphics.DrawImage(img, rect.Left, rect.Top);
        rect.Offset(18, 0);
        sbdevent.Graphics.DrawString(pnlUserStatus.Text, sbdevent.Font, Brushes.Black, rect);
        return;
      }
      bool bAcceptCall = (pnlProgramStatus.Text.IndexOf("Click to answer") != -1);
      Rectangle rectProg = sbdevent.Bounds;
      sbdevent.Graphics.FillRectangle(bAcceptCall ? Brushes.Green : brushControl, rectProg);
      // A private copy of the default format is made and disposed here, so the shared default is
      // never changed.
      StringFormat fmt = new StringFormat(StringFormat.GenericDefault);
      fmt.LineAlignment = StringAlignment.Center;
      sbdevent.Graphics.DrawString(pnlProgramStatus.Text, sbdevent.Font, bAcceptCall ? Brushes.White : Brushes.Black, rectProg, fmt);            
      fmt.Dispose();
    }

    /// <summary>
    /// Draws a status menu item offscreen with an optional status icon; a Status of -1 draws text
    /// only, starting at the left edge.
    /// </summary>
    private void DrawMenuStatus(DrawItemEventArgs e, string Text, int Status)
    {
      Bitmap p = new Bitmap(e.Bounds.Width, e.Bounds.Height); 
      Graphics g = Graphics.FromImage(p);
      Rectangle itemRect = new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height);
      bool bSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
      g.FillRectangle(bSelected ? brushSelected : brushMenu, itemRect);
      if(Status > -1) 
      {
        Image img = imagesStatus.Images[Status];
        g.DrawImage(img, itemRect.Left, itemRect.Top);
        itemRect.Offset(18, 2);
      }
      g.DrawString(Text, e.Font, Brushes.Black, itemRect.Left, itemRect.Top);
      if((e.State & DrawItemState.Focus) == DrawItemState.Focus) 
        ControlPaint.DrawFocusRectangle(g, new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height));
      e.Graphics.DrawImage(p, e.Bounds.Left, e.Bounds.Top);
      g.Dispose();
      p.Dispose();
    }

    private void mnuStatusOffline_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      DrawMenuStatus(e, "Offline", 0);
    }

    private void mnuStatusOnline_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      DrawMenuStatus(e, "Online", 1);
    }

    private void mnuStatusSkypeMe_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      // These image indices follow the order of imagesStatus, not the menu order: Skype Me is menu
      // item 2 but image 6.
      DrawMenuStatus(e, "Skype Me", 6);
    }

    private void mnuStatusAway_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      DrawMenuStatus(e, "Away", 2);
    }

    private void mnuStatusNotAvailable_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      DrawMenuStatus(e, "Not Available", 3);
    }

    private void mnuStatusDoNotDisturb_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      DrawMenuStatus(e, "Do Not Disturb", 4);
    }

    private void mnuStatusInvisible_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      DrawMenuStatus(e, "Invisible", 5);
    }

    /// <summary>
    /// The menu opens above the status bar: 2 + 6 × 20 + 20 = 142 pixels, room for seven 20-pixel
    /// items. With the bar's Top at 403 it opens at y = 261. A click on the program panel answers
    /// only while the call prompt is shown.
    /// </summary>
    private void statusBar1_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
    {
      if(e.StatusBarPanel == pnlUserStatus) 
      {
        mnuStatus.Show(this, new Point(statusBar1.Left, statusBar1.Top - 2 - (6 * 20) - 20));
        return;
      }
      if(e.StatusBarPanel == pnlProgramStatus && pnlProgramStatus.Text.IndexOf("Click to answer") != -1)
        m_evtAnswerCall.Set();            
    }

    /// <summary>
    /// This 20-pixel height is the item height that the menu position in statusBar1_PanelClick is
    /// computed from.
    /// </summary>
    private void mnuStatus_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
    {
      e.ItemHeight = 20;
      e.ItemWidth = 80;
    }

    /// <summary>
    /// Maps the menu item's position to a status, so the cases must follow the order of
    /// mnuStatus.MenuItems in InitializeComponent.
    /// </summary>
    private void mnuStatus_Click(object sender, System.EventArgs e)
    {
      MenuItem item = (MenuItem)sender;
      switch(item.Index) 
      {
        case 0:
          OnlineStatus = SkypeOnlineStatus.olsOffline;
          break;
        case 1:
          OnlineStatus = SkypeOnlineStatus.olsOnline;
          break;
        case 2:
          OnlineStatus = SkypeOnlineStatus.olsSkypeMe;
          break;
        case 3:
          OnlineStatus = SkypeOnlineStatus.olsAway;
          break;
        case 4:
          OnlineStatus = SkypeOnlineStatus.olsNotAvailable;
          break;
        case 5:
          OnlineStatus = SkypeOnlineStatus.olsDoNotDisturb;
          break;
        case 6:
          OnlineStatus = SkypeOnlineStatus.olsInvisible;
          break;
        default:
          return; // This shouldn't happen!
      }
      m_evtChangeStatus.Set();
    }
    #endregion
    #region Menu Processing Handlers
    /// <summary>
    /// Raw window-message call used with the list box messages LB_GETSELCOUNT and LB_GETSELITEMS
    /// defined below.
    /// </summary>
    [DllImport("user32", CharSet=CharSet.Auto)]
    private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
    const int LB_GETSELCOUNT = 0x190;
    const int LB_GETSELITEMS = 0x191;
    /// <summary>
    /// Asks the native list box how many rows are selected, bypassing the managed selection
    /// collections.
    /// </summary>
    public static int ListBoxGetSelectedCount(ListBox Control)
    {
      return SendMessage(Control.Handle, LB_GETSELCOUNT, 0, IntPtr.Zero);
    }
    /// <summary>
    /// Reads the selected indices into unmanaged memory, 4 bytes per 32-bit index, then copies them
    /// out and frees the block. With three selected rows it allocates 12 bytes and reads offsets 0,
    /// 4 and 8. A count of 0 returns an empty array without allocating.
    /// </summary>
    public static int[] ListBoxGetSelectedItems(ListBox Control)
    {
      int Count = SendMessage(Control.Handle, LB_GETSELCOUNT, 0, IntPtr.Zero);
      if(Count == 0)
        return new int[0];
      IntPtr ptrIndicies = Marshal.AllocCoTaskMem(4 * Count);
      SendMessage(Control.Handle, LB_GETSELITEMS, Count, ptrIndicies);
      int[] Indices = new int[Count];
      for(int Index = 0; Index < Count; Index++)
        Indices[Index] = Marshal.ReadInt32(ptrIndicies, Index * 4);
      Marshal.FreeCoTaskMem(ptrIndicies);
      return Indices;
    }
    /// <summary>
    /// The context menu items raise the same events and calls as the matching toolbar buttons.
    /// </summary>
    private void mnuChat_Click(object sender, System.EventArgs e)
    {
      m_evtChat.Set();
    }

    private void mnuFile_Click(object sender, System.EventArgs e)
    {
      m_evtFileTransfer.Set();
    }

    private void mnuInfo_Click(object sender, System.EventArgs e)
    {
      GetUserInformation();
    }

    private void mnuRemove_Click(object sender, System.EventArgs e)
    {
      RemoveUserFromList();
    }
    #endregion
    #region Ownerdraw Menus
    /// <summary>
    /// Fixed 18-pixel by 110-pixel items for the owner-drawn contact and call-list menus.
    /// </summary>
    private void mnuUser_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
    {
      e.ItemHeight = 18;
      e.ItemWidth = 110;
    }

    /// <summary>
    /// Uses e.Index both as the imagesMenu index and as the mnuUser item index, so it fits only
    /// mnuUser items, and the image list order must match the menu order.
    /// </summary>
    private void mnuUser_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      Rectangle rect = e.Bounds;
      Image img = imagesMenu.Images[e.Index];
      e.Graphics.FillRectangle(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? brushSelected : brushMenu, rect);
      e.Graphics.DrawImage(img, rect.Left, rect.Top);
      rect.Offset(18, 0);
      e.Graphics.DrawString(mnuUser.MenuItems[e.Index].Text, fntCallList, brushFont, rect, fmtMenu);
      e.DrawFocusRectangle();
    }

    /// <summary>
    /// Text-only menu item, indented 18 pixels to line up with icon items. It takes the text from
    /// the sender, so it serves items in different menus.
    /// </summary>
    private void mnuText_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      e.Graphics.FillRectangle(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? brushSelected : brushMenu, e.Bounds);
      e.Graphics.DrawString(((MenuItem)sender).Text, fntCallList, brushFont, new Rectangle(e.Bounds.Left + 18, e.Bounds.Top, e.Bounds.Width - 18, e.Bounds.Height), fmtMenu);
      e.DrawFocusRectangle();
    }

    /// <summary>
    /// Disables "Clear Call List" while the history list is empty.
    /// </summary>
    private void mnuCallList_Popup(object sender, System.EventArgs e)
    {
      mnuClearCallList.Enabled = (lbCallList.Items.Count > 0);
    }

    private void mnuClearCallList_Click(object sender, System.EventArgs e)
    {
      if(MessageBox.Show(this, "Are you sure you want to clear out the call history?", "Please Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        m_evtClearCallHistory.Set(); 
    }

    #endregion
    /// <summary>
    /// Gives the conference dialog a copy of every contact item. Only when the dialog returns OK
    /// are its participants stored and the conference event set.
    /// </summary>
    private void btnConference_Click(object sender, System.EventArgs e)
    {
      ConferenceForm frmConference = new ConferenceForm();
      object[] Contacts = new object[lbUsers.Items.Count];
      lbUsers.Items.CopyTo(Contacts, 0);
      frmConference.Contacts = Contacts;
      if(frmConference.ShowDialog(this) == DialogResult.OK) 
      {
        ConferenceCallToPlace = frmConference.Participants;
        m_evtPlaceConferenceCall.Set();
      }
    }
    #endregion

    /// <summary>
    /// Public entry points that only signal the worker to answer or cancel an incoming call.
    /// </summary>
    public void AnswerIncomingCall()
    {
      m_evtAnswerCall.Set();
    }
    public void CancelIncomingCall()
    {
      m_evtCancellCall.Set();
    }
    #region Skype Status Methods
    /// <summary>
    /// Stores the new attachment status and shows it as text. On success the lists are reset. On
    /// any other status the user status text is blanked, ActiveCalls is cleared and the lists are
    /// cleared. UpdateButtons is not called here.
    /// </summary>
    static void objSkype_APIStatusChanged(SkypeAPIAttachmentStatus Status)
    {
      if(Me == null)
        return;
      MelsatiaSkypeControl This = MelsatiaSkypeControl.Me;
      This.APIStatus = Status;
      This.pnlProgramStatus.Text = This.objConversion.SkypeAPIAttachmentStatusAsText(Status);
      if(Status == SkypeAPIAttachmentStatus.apiAttachSuccess)
        This.m_evtResetLists.Set();
      else
      {
        This.pnlUserStatus.Text = "";
        This.ActiveCalls = false;
        This.m_evtClearLists.Set();   
      }
    }
    /// <summary>
    /// Tag gets the enum itself, which statusBar1_DrawItem turns into the image index, and Refresh
    /// repaints the owner-drawn panel at once.
    /// </summary>
    static void objSkype_UserStatusChanged(SkypeOnlineStatus Status)
    {
      if(Me == null)
        return;
      MelsatiaSkypeControl This = MelsatiaSkypeControl.Me;
      This.pnlUserStatus.Text = This.objConversion.SkypeOnlineStatusAsText(Status);
      This.statusBar1.Tag = Status;
      This.statusBar1.Refresh();
    }
    /// <summary>
    /// Parses a text reply that holds both "USER" and "BUDDYSTATUS". Example: "USER abc BUDDYSTATUS
    /// 3": nStatus = 9, the text from 9 + 12 = 21 is "3". The part before index 8 is "USER abc",
    /// and from nUser + 5 that gives "abc". Only values 1 and 3 are passed on; text that fails to
    /// parse is ignored.
    /// </summary>
    static void objSkype_Result(string Result)
    {
      if(Me == null)
        return;
      int nUser = Result.IndexOf("USER");
      int nStatus = Result.IndexOf("BUDDYSTATUS");
      if(nUser != -1 && nStatus != -1)
      {
        string strStatus = Result.Substring(nStatus + 12).Trim();
        try
        {
          int nStatusVal = System.Convert.ToInt32(strStatus);
          strStatus = Result.Substring(0, nStatus - 1);
          string strUser = strStatus.Substring(nUser + 5).Trim();
          if(nStatusVal == 1 || nStatusVal == 3)
            Me.UpdateBuddyStatus(strUser, nStatusVal);
        }
        catch(Exception) {}
      }
    }
    /// <summary>
    /// Shows Skype's error message in the program panel.
    /// </summary>
    static void objSkype_Error(int ErrorNumber, string Message)
    {
      if(Me == null)
        return;
      Me.pnlProgramStatus.Text = "Error: " + Message;
    }
    /// <summary>
    /// Status 1 removes the contact with that exact handle from the list. Status 3 queues the
    /// handle for the worker to add. Any other value only repaints.
    /// </summary>
    private void UpdateBuddyStatus(string User, int Status)
    {
      if(Status == 1)
      {
        foreach(SkypeUserListItem Item in lbUsers.Items)
          if(string.Compare(Item.Handle, User, false) == 0)
          {
            lbUsers.Items.Remove(Item);
            break;
          }
      }
      else if(Status == 3)
      {
        UserToAdd = User; 
        m_evtAddUserToList.Set();
      }
      lbUsers.Invalidate();
    }
    /// <summary>
    /// Empties the number box entries, contacts and call history; status texts are left as they
    /// are.
    /// </summary>
    private void ClearLists()
    {
      cmbNumbers.Items.Clear();
      lbUsers.Items.Clear();
      lbCallList.Items.Clear();
    }
    /// <summary>
    /// Sets the user status image and text, then appends numbers, calls and contacts in the order
    /// given, with no sorting. It clears nothing itself, then focuses the contacts list.
    /// </summary>
    private void FillInLists(SkypeOnlineStatus StatusIndex, string UserStatus, SkypeUserListItem[] Users, string[] Numbers, SkypeCallListItem[] Calls)
    {
      statusBar1.Tag = StatusIndex;
      pnlUserStatus.Text = UserStatus;
      cmbNumbers.Items.AddRange(Numbers);
      lbCallList.Items.AddRange(Calls);
      lbUsers.Items.AddRange(Users);
      lbUsers.Focus();
    }
    /// <summary>
    /// Writes Enabled only when it differs, so repeated UpdateButtons calls do not touch controls
    /// whose state is unchanged.
    /// </summary>
    void SetControlEnabled(Control ControlToSet, bool Set)
    {
      if(ControlToSet.Enabled != Set)
        ControlToSet.Enabled = Set;
    }
    /// <summary>
    /// Call needs Skype attached, no active call, and either non-empty dial text in keypad mode or
    /// a selected contact in contact mode. Example: keypad mode with "123" enables it, but keypad
    /// mode with empty text keeps it disabled even with a contact selected.
    /// </summary>
    private void UpdateButtons()
    {
      bool bConnected = APIStatus == SkypeAPIAttachmentStatus.apiAttachSuccess;
      bool bUserSelected = lbUsers.SelectedIndex != -1;
      if(bConnected)
      {
        SetControlEnabled(btnHangup, ConnectedCalls);
        SetControlEnabled(btnCall, !ActiveCalls && ((KeypadActive && cmbNumbers.Text.Length > 0) || (!KeypadActive && bUserSelected)));
      }
      else
      {
        SetControlEnabled(btnHangup, false);
        SetControlEnabled(btnCall, false);
      }
      SetControlEnabled(statusBar1, bConnected);
      SetControlEnabled(btnSkype, bConnected);
      SetControlEnabled(lbUsers, bConnected);
      SetControlEnabled(cmbNumbers, bConnected);
      SetControlEnabled(btnAddUser, bConnected);
      SetControlEnabled(btnOne, bConnected);
      SetControlEnabled(btnTwo, bConnected);
      SetControlEnabled(btnThree, bConnected);
      SetControlEnabled(btnFour, bConnected);
      SetControlEnabled(btnFive, bConnected);
      SetControlEnabled(btnSix, bConnected);
      SetControlEnabled(btnSeven, bConnected);
      SetControlEnabled(btnEight, bConnected);
      SetControlEnabled(btnNine, bConnected);
      SetControlEnabled(btnStar, bConnected);
      SetControlEnabled(btnZero, bConnected);
      SetControlEnabled(btnPound, bConnected);
      SetControlEnabled(btnConference, bConnected);
      SetControlEnabled(btnSearch, bConnected);
      // Chat, file transfer and info depend only on a contact being selected, not on the attach
      // status.
      SetControlEnabled(btnChat, bUserSelected);
      SetControlEnabled(btnFileTransfer, bUserSelected);
      SetControlEnabled(btnInfo, bUserSelected);
    }
    #endregion
  }
}
