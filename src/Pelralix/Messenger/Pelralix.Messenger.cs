/*
 * Hosts a chat control, messenger1, inside a WPF window and connects the window to it.
 * Construction runs in two guarded stages: first the component setup plus an unhandled-exception
 * hook, then the ServiceData subscriptions and the messenger initialisation, which run on the
 * window's dispatcher thread. The window republishes its own events through explicit add/remove
 * accessors over private delegate fields. It also exposes paired maximum/counter properties over
 * 64-bit fields. Setting either list-completion flag to true calls MSGR. Each failure in the shown
 * methods is caught and its message and stack trace go to RaiseError as text instead of escaping
 * the call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Resources;
using System.Diagnostics;
using System.Threading;

using Pelralix.Chat;
using Pelralix.AllInOneMessenger;
using Pelralix.TradeTiger.Global;
using System.Drawing.Imaging;

using System.Security.Cryptography;
using Us = Pelralix.AllInOneMessenger;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace Pelralix.Messenger
{
    public partial class Messenger : Window
    {
        #region Private Variable
        /// <summary>
        /// While this is null, CloseMessenger changes only the local flag and leaves the login
        /// object's IsMessengerLogin untouched.
        /// </summary>
        CLogin login;

        // The handler lists behind the events below, in their order; the handler delegates are
        // nested in Messenger beside its other members.
        private OnStatusChangedHandler bp;
        private OnLoginOffClickHandler bq;
        private OnRaiseErrorHandler br;
        private OnRaiseLogInfoHandler bs;
        private OnSendRequestHandler bt;
        private OnOpenAddScripHandler bu;
        private OnCloseAddScripHandler bv;
        private OnHyperLinkHandler bw;
        private OnShowMsgInTTHandler bx;
        private OnMarketDepthHandler bz;

        /// <summary>
        /// Each accessor combines or removes the handler on its backing field with += and -=, so
        /// the field stays null until a handler is attached and goes back to null once the last one
        /// is removed. Anything that raises the event by invoking the field must check it for null
        /// first.
        /// </summary>
        public new event OnStatusChangedHandler OnStatusChanged { add { bp += value; } remove { bp -= value; } }
        public new event OnLoginOffClickHandler OnLoginOffClick { add { bq += value; } remove { bq -= value; } }
        public new event OnRaiseErrorHandler OnRaiseError { add { br += value; } remove { br -= value; } }
        public new event OnRaiseLogInfoHandler OnRaiseLogInfo { add { bs += value; } remove { bs -= value; } }
        public new event OnSendRequestHandler OnSendRequest { add { bt += value; } remove { bt -= value; } }
        public new event OnOpenAddScripHandler OnOpenAddScrip { add { bu += value; } remove { bu -= value; } }
        public new event OnCloseAddScripHandler OnCloseAddScrip { add { bv += value; } remove { bv -= value; } }
        public new event OnHyperLinkHandler OnHyperLinkClick { add { bw += value; } remove { bw -= value; } }
        public new event OnShowMsgInTTHandler OnShowMsgTT { add { bx += value; } remove { bx -= value; } }
        public new event OnMarketDepthHandler OnMarketDepthClick { add { bz += value; } remove { bz -= value; } }

        /// <summary>
        /// Every list and dictionary in this group is created with the window, so each one starts
        /// empty rather than null.
        /// </summary>
        private List<string> lstResearchReq = new List<string>();
        List<Pelralix.Chat.BuddyApprove> lstBuddyApprove = new List<Pelralix.Chat.BuddyApprove>();
        private WndOfflineMessages frmOffliemmsg;
        private WndChatConference frmConfMessage;
        public Dictionary<string, LoginCompress> dicLoginIM = new Dictionary<string, LoginCompress>();
        /// <summary>
        /// A Dictionary throws on Add with a key it already holds and on an indexer read of a
        /// missing key, so code that looks up a window by its string key needs ContainsKey or
        /// TryGetValue.
        /// </summary>
        private Dictionary<string, WndSendMessage> dicMessage = new Dictionary<string, WndSendMessage>();
        private Dictionary<string, WndChatConference> dicConfMessage = new Dictionary<string, WndChatConference>();
        private List<WndOfflineMessages> lstOffMessage = new List<WndOfflineMessages>();

        /// <summary>
        /// Public and created once per window, so other code can reach this queue through the
        /// Messenger instance.
        /// </summary>
        public CQueue<MessengerData> myQueue = new CQueue<MessengerData>("Messenger");
        private List<COfflineMsgs> lstOfflinemsg;
        private List<COfflineMsgs> lstOfflineOrdermsg;
        private List<COfflineMsgs> lstOfflineSqrOffmsg;
        private CloseReason closeReason;
        CXceed xceed = new CXceed();
        private WndBuySellOrder frmBuySellOrder;
        internal Pelralix.AllInOneMessenger.Messenger msgrProc = new Pelralix.AllInOneMessenger.Messenger();
        private WndAddContact frmAddContact;
        private WndInviteConference wndInviteConference;
        public CContact confirmContact;
        private Thread thProcess;
        List<string> services = new List<string>();
        PopUpAlertTool popAlert = new PopUpAlertTool();

        private ExtendNotifyIcon extendNotifyIcon;
        private System.Windows.Forms.ContextMenuStrip cmnu;
        private System.Windows.Forms.ToolStripMenuItem showMsgrmnuItem;
        private System.Windows.Forms.ToolStripSeparator seperator1;
        private System.Windows.Forms.ToolStripMenuItem signOutMsgrmnuItem;
        private System.Windows.Forms.ToolStripSeparator seperator2;
        private System.Windows.Forms.ToolStripMenuItem exitMsgrmnuItem;
        private System.Windows.Forms.ToolStripMenuItem availabilityMsgrmnuItem;
        private System.Windows.Forms.ToolStripSeparator seperator3;
        private System.Windows.Forms.ToolStripMenuItem availableMsgrmnuItem;
        private System.Windows.Forms.ToolStripMenuItem busyMsgrmnuItem;
        private System.Windows.Forms.ToolStripMenuItem invisibleMsgrmnuItem;
        private WndIMLogin wndIMLogin;
        private bool closeMessenger;
        private bool isFriendsListCompleted;
        private bool isAllClientListCompleted;

        private string ArcSettingfileName = string.Empty;
        /// <summary>
        /// First in, first out: Dequeue returns login requests in the order they were enqueued and
        /// throws InvalidOperationException when the queue is empty.
        /// </summary>
        public Queue<LoginRequest> QLogin = new Queue<LoginRequest>();
        public List<string> lstRestrictedID = new List<string>();
        /// <summary>
        /// Each maximum below pairs with the counter that follows it, and every one starts at zero
        /// until it is set through its property.
        /// </summary>
        private long maxCount = 0;
        private long counter = 0;
        private long offMsgmaxCount = 0;
        private long offMsgcounter = 0;
        private long offOrdeMsgmaxCount = 0;
        private long offOrderMsgcounter = 0;
        private long offSqOffMsgmaxCount = 0;
        private long offSqOffMsgcounter = 0;
        private long csMaxCount = 0;
        private long csCounter = 0;
        private long crMaxCount = 0;
        private long crCounter = 0;
        private long ssMaxCount = 0;
        private long ssCounter = 0;
        private long srMaxCount = 0;
        private long srCounter = 0;

        #endregion

        public Messenger()
        {
            // The two stages are wrapped in separate try blocks, so a failure in
            // InitializeComponent is reported and the service subscriptions and initialisation
            // still get a chance to run.
            try
            {
                InitializeComponent();
                // This catches exceptions raised while the dispatcher processes work for this
                // window.
                Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
            }
            catch (Exception ex)
            {
                // Reports the failure with a stage tag so the two constructor stages can be told
                // apart in the log.
                RaiseError("Constructor 1[Messenger.Messenger]" + ex.Message + "-->" + ex.StackTrace);
            }

            try
            {
                // These events are subscribed through the type name ServiceData, so each Messenger
                // that is constructed adds its own pair of handlers.
                ServiceData.OnError += new ServiceData.OnErrorHandler(ServiceData_OnError);
                ServiceData.OnSort += new ServiceData.OnSortHandler(ServiceData_OnSort);

                // When the constructor runs on a thread other than the window's dispatcher thread,
                // Invoke runs the same three steps synchronously on that thread and waits for them
                // to finish. An exception thrown inside the delegate comes back out of Invoke and
                // is caught by the handler below. On the dispatcher thread the steps run directly,
                // in the same order.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                    {
                        InitializeMessenger();
                        InitializeObjects();
                        popAlert.OnClick += new PopUpAlertTool.OnClickHandler(popAlert_OnClick);
                    }));
                }
                else
                {
                    InitializeMessenger();
                    InitializeObjects();
                    popAlert.OnClick += new PopUpAlertTool.OnClickHandler(popAlert_OnClick);
                }
            }
            catch (Exception ex)
            {
                RaiseError("Constructor 2[Messenger.Messenger]" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Logs the exception and leaves e.Handled false, so the exception still continues as
        /// unhandled after this handler runs.
        /// </summary>
        void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Concatenates InnerException, which turns into an empty string when it is null,
            // rather than the exception's own Message.
            RaiseError("Messenger: Dispatcher_UnhandledException" + e.Exception.InnerException + "-->" + e.Exception.StackTrace);
        }

        /// <summary>
        /// Rebuilds the chat control's tree after ServiceData signals a sort. A failure in the
        /// refresh is reported instead of propagating back to ServiceData.
        /// </summary>
        void ServiceData_OnSort()
        {
            try
            {
                messenger1.RefreshTreeview();
            }
            catch (Exception e)
            {
                RaiseError("ServiceData_OnSort: " + e.Message + "-->" + e.StackTrace);
            }
        }

        /// <summary>
        /// Prefixes the message so errors that come from ServiceData stand out in the log.
        /// </summary>
        void ServiceData_OnError(string ErrorMessage)
        {
            RaiseError("ServiceData: " + ErrorMessage);
        }

        #region Properties

        public string LoginName { get; set; }

        /// <summary>
        /// Reads go through Interlocked.Read, so a 64-bit value is read atomically even in a 32-bit
        /// process. Every count property below repeats this read pattern over its own field.
        /// </summary>
        public long MaxCount
        {
            get { return Interlocked.Read(ref maxCount); }
            set { maxCount = value; }
        }

        public long Counter
        {
            get { return Interlocked.Read(ref counter); }
            set { counter = value; }
        }

        public long OffMsgMaxCount
        {
            get { return Interlocked.Read(ref offMsgmaxCount); }
            set { offMsgmaxCount = value; }
        }

        public long OffMsgCounter
        {
            get { return Interlocked.Read(ref offMsgcounter); }
            set { offMsgcounter = value; }
        }

        public long OffOrderMsgMaxCount
        {
            get { return Interlocked.Read(ref offOrdeMsgmaxCount); }
            set { offOrdeMsgmaxCount = value; }
        }

        public long OffOrderMsgCounter
        {
            get { return Interlocked.Read(ref offOrderMsgcounter); }
            set { offOrderMsgcounter = value; }
        }

        public long OffSqOffMsgmaxCount
        {
            get { return Interlocked.Read(ref offSqOffMsgmaxCount); }
            set { offSqOffMsgmaxCount = value; }
        }

        public long OffSqOffMsgcounter
        {
            get { return Interlocked.Read(ref offSqOffMsgcounter); }
            set { offSqOffMsgcounter = value; }
        }

        public long CSMaxCount
        {
            get { return Interlocked.Read(ref csMaxCount); }
            set { csMaxCount = value; }
        }

        public long CSCounter
        {
            get { return Interlocked.Read(ref csCounter); }
            set { csCounter = value; }
        }

        public long CRMaxCount
        {
            get { return Interlocked.Read(ref crMaxCount); }
            set { crMaxCount = value; }
        }

        public long CRCounter
        {
            get { return Interlocked.Read(ref crCounter); }
            set { crCounter = value; }
        }

        public long SSMaxCount
        {
            get { return Interlocked.Read(ref ssMaxCount); }
            set { ssMaxCount = value; }
        }

        public long SSCounter
        {
            get { return Interlocked.Read(ref ssCounter); }
            set { ssCounter = value; }
        }

        public long SRMaxCount
        {
            get { return Interlocked.Read(ref srMaxCount); }
            set { srMaxCount = value; }
        }

        public long SRCounter
        {
            get { return Interlocked.Read(ref srCounter); }
            set { srCounter = value; }
        }

        /// <summary>
        /// Mirrors the flag to the login object as an integer: true becomes 1 and false becomes 0.
        /// </summary>
        public bool CloseMessenger
        {
            get { return closeMessenger; }
            set
            {
                closeMessenger = value;
                if (login != null)
                    login.IsMessengerLogin = closeMessenger ? 1 : 0;
            }
        }

        /// <summary>
        /// MSGR runs on every assignment of true, including one that repeats a value that is
        /// already true. Assigning false only stores the value.
        /// </summary>
        public bool IsFriendsListCompleted
        {
            get { return isFriendsListCompleted; }
            set
            {
                isFriendsListCompleted = value;
                if (isFriendsListCompleted)
                    MSGR();
            }
        }

        /// <summary>
        /// Like IsFriendsListCompleted, this also calls MSGR. When both lists finish, MSGR
        /// therefore runs once for each flag that is set to true.
        /// </summary>
        public bool IsAllClientListCompleted
        {
            get { return isAllClientListCompleted; }
            set
            {
                isAllClientListCompleted = value;
                if (isAllClientListCompleted)
                    MSGR();
            }
        }

        #endregion

        /// <summary>
        /// WindowInteropHelper.Handle is IntPtr.Zero until the window's native handle exists and
        /// after that handle is destroyed. A window that has been constructed but never shown
        /// therefore also reads as disposed here.
        /// </summary>
        public static bool IsDisposed(Window window)
        {
            return new WindowInteropHelper(window).Handle == IntPtr.Zero;
        }

        /// <summary>
        /// Subscribes this class's handlers to the chat control's events and then calls
        /// InitializeAllinOneMessenger. Calling this method twice subscribes every handler twice,
        /// so each control event would then reach its handler twice.
        /// </summary>
        private void InitializeMessenger()
        {
            try
            {
                // If any subscription throws, the subscriptions after it and the
                // InitializeAllinOneMessenger call are skipped, and only the error is reported.
                messenger1.OnLoginClick += new Pelralix.Chat.Messenger.OnLoginClickHandler(messenger1_OnLoginClick);
                messenger1.OnLoginOffClick += new Pelralix.Chat.Messenger.OnLoginOffClickHandler(messenger1_OnLoginOffClick);
                messenger1.OnAddContact += new Chat.Messenger.OnAddContactHandler(messenger1_OnAddContact);
                messenger1.OnEditContact += new Chat.Messenger.OnEditContactHandler(messenger1_OnEditContact);
                messenger1.OnAddContacttoGroup += new Chat.Messenger.OnAddContactGroupHandler(messenger1_OnAddContacttoGroup);
                messenger1.OnAddGroup += new Chat.Messenger.OnAddGroupHandler(messenger1_OnAddGroup);
                messenger1.OnClose += new Chat.Messenger.OnCloseHandler(messenger1_OnClose);
                messenger1.OnRaiseError += new Chat.Messenger.OnRaiseErrorHandler(messenger1_OnRaiseError);
                messenger1.OnRenameGroup += new Chat.Messenger.OnRenameGroupHandler(messenger1_OnRenameGroup);
                messenger1.OnSendEmailClick += new Chat.Messenger.OnSendEmailHandler(messenger1_OnSendEmailClick);
                messenger1.OnSendMessageClick += new Chat.Messenger.OnSendMsgHandler(messenger1_OnSendMessageClick);
                messenger1.OnSendGroupMessageClick += new Chat.Messenger.OnSendMsgGroupHandler(messenger1_OnSendGroupMessageClick);
                messenger1.OnsendMsgtoList += new Chat.Messenger.OnSendMsgtoListHandler(messenger1_OnsendMsgtoList);
                messenger1.OnSendSMSClick += new Chat.Messenger.OnSendSMSHandler(messenger1_OnSendSMSClick);
                messenger1.OnContactNodeDoubleClick += new Chat.Messenger.OnContactNodeDoubleClickHandler(messenger1_OnContactNodeDoubleClick);
                messenger1.OnGroupNodeDoubleClick += new Chat.Messenger.OnGroupNodeDoubleClickHandler(messenger1_OnGroupNodeDoubleClick);
                messenger1.OnStatusChanged += new Chat.Messenger.OnStatusChangedHandler(messenger1_OnStatusChanged);
                messenger1.OnSendRequestEditContact += new Chat.Messenger.OnSendReqEditContacthandler(messenger1_OnSendRequestEditContact);
                messenger1.OnSendRequestDeleteContact += new Chat.Messenger.OnSendReqDeleteContacthandler(messenger1_OnSendRequestDeleteContact);
                messenger1.OnCopyContact += new Chat.Messenger.OnCopyContactHandler(messenger1_OnCopyContact);
                messenger1.OnMoveContact += new Chat.Messenger.OnMoveContactHandler(messenger1_OnMoveContact);
                messenger1.OnDeleteContactClick += new Chat.Messenger.OnDeleteContactHandler(messenger1_OnDeleteContactClick);
                messenger1.OnMsgArchive += new Chat.Messenger.OnMsgArchiveHandler(messenger1_OnMsgArchive);
                messenger1.OnSendOrderClick += new Chat.Messenger.OnSendOrderHandler(messenger1_OnSendOrderClick);
                messenger1.OnShowCallClick += new Chat.Messenger.OnShowCallHandler(messenger1_OnShowCallClick);

                messenger1.OnSquareOffClick += new Chat.Messenger.OnSquareOffClickHandler(messenger1_OnSquareOffClick);

                messenger1.OnThemeChanged += new Chat.Messenger.OnThemeChangedHandler(messenger1_OnThemeChanged);
                messenger1.OnInviteConference += new Chat.Messenger.OnInviteConferenceHandler(messenger1_OnInviteConference);
                messenger1.OnExportClick += new Chat.Messenger.OnExportHandler(messenger1_OnExportClick);
                messenger1.OnCopy += new Chat.Messenger.OnCopyHandler(messenger1_OnCopy);
                messenger1.OnCopyContactExceed += new Chat.Messenger.OnCopyContactExceedHandler(messenger1_OnCopyContactExceed);
                messenger1.OnMove += new Chat.Messenger.OnMoveHandler(messenger1_OnMove);
                messenger1.OnDeleteGroup += new Chat.Messenger.OnDeleteGroupHandler(messenger1_OnDeleteGroup);
                messenger1.OnAllClientDownload += new Chat.Messenger.OnAllClientDownloadHandler(messenger1_OnAllClientDownload);
                messenger1.OnMessengerClick += new Chat.Messenger.OnMessengerClickHandler(messenger1_OnMessengerClick);
                messenger1.OnIMStatusChange += new Chat.Messenger.OnIMStatusChangeHandler(messenger1_OnIMStatusChange);
                messenger1.OnLogOutIM += new Chat.Messenger.OnLogOutIMHandler(messenger1_OnLogOutIM);
                messenger1.OnConnectionPreference += new Chat.Messenger.OnConnectionHandler(messenger1_OnConnectionPreference);
                messenger1.OnArchiveSettings += new Chat.Messenger.OnArchiveSettingsHandler(messenger1_OnArchiveSettings);
                messenger1.OnBlockUnblockContact += new Chat.Messenger.OnBlockUnBlockContactHandler(messenger1_OnBlockUnblockContact);
                // This call is reached only after every subscription above has succeeded.
                InitializeAllinOneMessenger();
            }
            catch (Exception e)
            {
                // The exception is reported here and not rethrown, so the constructor goes on to
                // InitializeObjects even after a failure in this method.
                RaiseError("InitializeMessenger[Messenger.Messenger]" + e.Message + "-->" + e.StackTrace);
            }
        }
    }
}
