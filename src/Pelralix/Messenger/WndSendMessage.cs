/*
 * Hosts a chat control, sendMessage1, in a window and relays its actions outward as this window's
 * events. A send goes through sendMessage1_OnSendClick, which wraps the typed text in two headers
 * and a request object and hands the request's string form to OnSendReguest; typing and the other
 * send paths are forwarded with little change. Incoming text, square-off, buy/sell, offline and
 * hyperlink content come in through setters and methods that append to the control. Window_Loaded
 * builds an archive folder from imCode and Tag and loads history into the control; Window_Closing
 * saves if recording is on, removes that folder when it is empty and raises OnClosing with Tag.
 * imCode and Tag must both be set before the window loads.
 */
namespace Pelralix.Messenger
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Pelralix.Chat;
    using Pelralix.TradeTiger.Global;
    using MessageBox = System.Windows.MessageBox;
    using KeyEventArgs = System.Windows.Input.KeyEventArgs;

    public partial class WndSendMessage : Window
    {
        #region Events

        public delegate void OnRaiseErrorHandler(string message);
        /// <summary>
        /// The key passed is the window's Tag string, which is the same value used as the last
        /// archive folder name.
        /// </summary>
        public delegate void OnRaiseCloseHandler(string key);
        public delegate void OnSendReqHandler(string message);
        public delegate void OnHyperLinkHandler(string message);
        public delegate void OnSendasNormalIMHandler(string IM, string tologinId, string message);
        public delegate void OnTypingIMHandler(string IM, string tologinId);

        public event OnRaiseErrorHandler OnRaiseError;
        public event OnRaiseCloseHandler OnClosing;
        public event OnSendReqHandler OnSendReguest;
        public event OnHyperLinkHandler OnHyperLinkClick;
        public event OnSendasNormalIMHandler OnNormalIMMsgSend;
        public event OnTypingIMHandler OnTyping;

        #endregion Events

        #region Members

        /// <summary>
        /// Set only through IMCode. Window_Loaded uses it to look up names, choose the window icon
        /// and name an archive subfolder, and the typing relay sends it in place of the code the
        /// control reports.
        /// </summary>
        private string imCode;
        private CContact contact;
        private string mobilePhoneNo;
        private string emailID;
        private string hyperlinkTag;
        private string hyperlinkText;

        #endregion Members

        #region Constructor

        public WndSendMessage()
        {
            InitializeComponent();

            // Exceptions left unhandled on this window's dispatcher reach the handler below, which
            // only writes their message to the console.
            this.Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
            InitializeEvents();
        }

        void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Console.WriteLine(e.Exception.Message);
        }

        #endregion Constructor

        #region Public Properties

        public string SmileyFileName { set { sendMessage1.SmileyFileName = value; } }

        /// <summary>
        /// Write-only: the code is kept for Window_Loaded and is also pushed to the control
        /// straight away.
        /// </summary>
        public string IMCode
        {
            set
            {
                imCode = value;
                sendMessage1.IMCode = imCode;
            }
        }

        #endregion Public Properties

        #region Private Methods

        private void RaiseError(string message)
        {
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        /// <summary>
        /// WindowInteropHelper.Handle is IntPtr.Zero both before the window is first shown and
        /// after it has been closed, so either case returns true.
        /// </summary>
        public static bool IsDisposed(Window window)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            return (helper.Handle == IntPtr.Zero);
        }

        /// <summary>
        /// Called once from the constructor. Each handler wired here maps one control event to a
        /// window event, a dialog, or a call back into the control.
        /// </summary>
        private void InitializeEvents()
        {
            sendMessage1.OnClose += new SendMessageNew.OnCloseHandler(sendMessage1_OnClose);
            sendMessage1.OnSendClick += new SendMessageNew.onSendHandler(sendMessage1_OnSendClick);
            sendMessage1.OnRaiseError += new SendMessageNew.OnRaiseErrorHandler(sendMessage1_OnRaiseError);
            sendMessage1.OnColorClick += new SendMessageNew.OnColorHandler(sendMessage1_OnColorClick);
            sendMessage1.OnSmileyClick += new SendMessageNew.OnSmileyHandler(sendMessage1_OnSmileyClick);
            sendMessage1.OnHyperLinkClick += new SendMessageNew.OnHyperLinkHandler(sendMessage1_OnHyperLinkClick);
            sendMessage1.OnNormalMsgSend += new SendMessageNew.OnSendasNormalHandler(sendMessage1_OnNormalMsgSend);
            sendMessage1.OnSendOrderMsg += new SendMessageNew.OnSendOrderHandler(sendMessage1_OnSendOrderMsg);
            sendMessage1.OnNormalIMMsgSend += new SendMessageNew.OnSendasNormalIMHandler(sendMessage1_OnNormalIMMsgSend);
            sendMessage1.OnTyping += new SendMessageNew.OnTypingIMHandler(sendMessage1_OnTyping);
        }

        /// <summary>
        /// Subscribers receive the window's imCode, not the IM value the control passed in;
        /// tologinId is passed through unchanged.
        /// </summary>
        void sendMessage1_OnTyping(string IM, string tologinId)
        {
            if(OnTyping != null)
                OnTyping(imCode, tologinId);
        }

        void sendMessage1_OnNormalIMMsgSend(string IM, string tologinId, string message)
        {
            if (OnNormalIMMsgSend != null)
                OnNormalIMMsgSend(IM, tologinId, message);
        }

        void sendMessage1_OnSendOrderMsg(string message)
        {
            if (OnSendReguest != null)
                OnSendReguest(message);
        }

        /// <summary>
        /// The control calls this when a message cannot go as an order message. Answering No leaves
        /// the message unsent; answering Yes asks the control to send it as a normal message.
        /// </summary>
        void sendMessage1_OnNormalMsgSend()
        {
            MessageBoxResult result = MessageBox.Show(this, "You cannot forward this as order message. Do you want to send this as normal message ?",
                "Pelralix Messenger", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.No)
                return;

            sendMessage1.SendasNormalMsg();
        }

        /// <summary>
        /// Exceptions thrown by OnHyperLinkClick subscribers are caught here and reported through
        /// OnRaiseError, so they do not reach the control.
        /// </summary>
        private void sendMessage1_OnHyperLinkClick(string messagetag)
        {
            try
            {
                if (OnHyperLinkClick != null)
                    OnHyperLinkClick(messagetag);
            }
            catch (Exception ex)
            {
                RaiseError("sendMessage1_OnHyperLinkClick: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// ShowDialog blocks until the picker closes; any image picked while it is open arrives
        /// through smiley_OnImageClick.
        /// </summary>
        private void sendMessage1_OnSmileyClick()
        {
            try
            {
                WndSmiley smiley = new WndSmiley();
                smiley.OnImageClick += new WndSmiley.OnImageDblClickHandler(smiley_OnImageClick);
                smiley.Owner = this;
                smiley.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError("sendMessage1_OnSmileyClick: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        private void smiley_OnImageClick(string imagePath, string symbol)
        {
            try
            {
                // The key is the text after the last '/': "…/Smileys/smile.png" gives "smile.png".
                // A path with no '/' gives LastIndexOf -1, so the whole path becomes the key.
                string key = imagePath.Substring(imagePath.LastIndexOf('/') + 1);
                sendMessage1.SetImageinRTextBox(key, symbol);
            }
            catch (Exception ex)
            {
                RaiseError("smiley_OnImageClick: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A cancelled dialog leaves the current colour unchanged; on OK the chosen colour is
        /// passed as separate alpha, red, green and blue bytes.
        /// </summary>
        private void sendMessage1_OnColorClick()
        {
            ColorDialog color = new ColorDialog();
            color.SolidColorOnly = true;
            if (color.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            sendMessage1.SetColor(color.Color.A, color.Color.R, color.Color.G, color.Color.B);
        }

        private void sendMessage1_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        /// <summary>
        /// Messages that are empty or only whitespace return early, so no OnSendReguest event is
        /// raised for them.
        /// </summary>
        private void sendMessage1_OnSendClick(string tologinId, string togroupId, string message)
        {
            if (message.Trim().Length == 0)
                return;

            MessengerClienttoClientRequest request = null;

            try
            {
                // The same transaction code is written into both the outer header and the
                // messenger header below.
                string tranCode = "10020";  // request code

                // Unique message id to be appended to the header.
                string msgUniqueId = RequestIDMsgr.RequestID(UserInfo.LoginID);

                // The outer header is built first, because the messenger header carries it as its
                // Header property.
                OrderReportHeader Header = new OrderReportHeader();
                Header.SessionId = Constants.SessionID.ToString();
                Header.TranCode = tranCode;
                Header.RequestId = RequestIDGen.RequestID(tranCode, "GE");
                Header.CompressStatus = "U";
                Header.NoOfRec = "1";
                Header.TotalNoOfRec = "1";
                Header.Error = "";
                Header.Exchange = "GE";

                MessengerHeader msgHeader = new MessengerHeader();

                msgHeader.Header = Header;
                msgHeader.Channel = "MSNGR";
                msgHeader.TransCode = tranCode;
                msgHeader.MsgUniqueId = msgUniqueId;
                msgHeader.Compression = "U";
                msgHeader.NoOfRec = "1";
                msgHeader.TotNoOfRec = "1";
                msgHeader.Error = "";
                msgHeader.ISP = "0";
                msgHeader.UsrCatg = "0";
                msgHeader.ServerCatg = "0";
                msgHeader.AckReq = "N";
                msgHeader.RepeatFlag = "N";
                msgHeader.TimeInterval = "";
                msgHeader.MaxTime = "";

                // The request is only assigned after both headers have been built. If anything
                // above throws, it stays null.
                request = new MessengerClienttoClientRequest();

                request.Header = msgHeader;
                request.ToLoginId = tologinId;
                request.ToGroupId = togroupId;
                request.FromLoginId = UserInfo.LoginID;

                request.Message = message;
                // The timestamp is DateTime.Now formatted with the current culture, so its text
                // depends on the machine's regional settings.
                request.MsgDateTime = DateTime.Now.ToString();
            }
            catch (Exception ex)
            {
                RaiseError("sendMessage1_OnSendClick: " + ex.Message + "-->" + ex.StackTrace);
            }

            // A null request still raises OnSendReguest, but with an empty string, so subscribers
            // see an empty payload when the request could not be built.
            if (request != null)
            {
                if (OnSendReguest != null)
                    OnSendReguest(request.ToString());
            }
            else
            {
                if (OnSendReguest != null)
                    OnSendReguest(string.Empty);
            }
        }

        private void sendMessage1_OnClose()
        {
            this.Close();
        }

        #endregion Private Methods

        #region Public Properties

        public CContact Contact { get { return contact; } set { contact = value; } }

        public string MobilePhoneNo { get { return mobilePhoneNo; } set { mobilePhoneNo = value; } }

        public string EmailID { get { return emailID; } set { emailID = value; } }

        /// <summary>
        /// Every value is first appended to the conversation. Only a value exactly equal to the
        /// fixed marker string below also starts the "bSB" storyboard resource.
        /// </summary>
        public string Message
        {
            set
            {
                try
                {
                    sendMessage1.AddtoParagraph(value);

                    if (value == "Tahoma???11???N???Bold???0???FFFF0000???RUN???BUZZ>>>")
                    {
                        try
                        {
                            // FindResource and Storyboard.Begin must run on the window's
                            // dispatcher thread. Calls from other threads are therefore marshalled
                            // with a blocking Invoke.
                            if (this.Dispatcher.Thread == Thread.CurrentThread)
                            {
                                BeginStoryboard bSB = (BeginStoryboard)this.FindResource("bSB");
                                bSB.Storyboard.Begin();
                            }
                            else
                            {
                                this.Dispatcher.Invoke(DispatcherPriority.Normal, new MethodInvoker(delegate
                                {
                                    BeginStoryboard bSB = (BeginStoryboard)this.FindResource("bSB");
                                    bSB.Storyboard.Begin();
                                }));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Animation failures are only logged to the console, because by this
                            // point the text has already been appended.
                            System.Console.WriteLine(ex.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    RaiseError("Message: " + ex.Message + "-->" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Both list methods pass the items straight to the control; any failure is reported
        /// through OnRaiseError instead of being thrown to the caller.
        /// </summary>
        public void SquareOffMessage(List<string> item)
        {
            try
            {
                sendMessage1.AddSquareOfftoParagraph(item);
            }
            catch (Exception ex)
            {
                RaiseError("SquareOffMessage: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        public void BuySellMessage(List<string> item)
        {
            try
            {
                sendMessage1.AddBuySelltoParagraph(item);
            }
            catch (Exception ex)
            {
                RaiseError("BuySellMessage: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        public string OfflineMessage
        {
            set
            {
                try
                {
                    sendMessage1.AddtoParagraphOfflineMsg(value);
                }
                catch (Exception ex)
                {
                    RaiseError("Message: " + ex.Message + "-->" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Only stores the tag. HyperlinkTag must be set before HyperlinkText, whose setter reads
        /// the stored tag when it adds the link.
        /// </summary>
        public string HyperlinkTag { set { hyperlinkTag = value; } }

        public string HyperlinkText
        {
            set
            {
                try
                {
                    hyperlinkText = value;
                    sendMessage1.AddHyperLinktoParagraph(hyperlinkTag, hyperlinkText);
                }
                catch (Exception ex)
                {
                    RaiseError("HyperlinkText: " + ex.Message + "-->" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// The assigned value is ignored. The setter copies Title and Tag into the control, so Tag
        /// must already be non-null.
        /// </summary>
        public string SetName
        {
            set
            {
                sendMessage1.ToDisplayName = this.Title.ToString();
                sendMessage1.TologinName = this.Tag.ToString();
            }
        }
        #endregion Public Properties

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same lookup by imCode runs again on the next line to build the display name,
                // which appends the service name after " - ".
                sendMessage1.LoginName = Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(imCode);

                sendMessage1.DisplayLoginName = Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(imCode) + " - " + Pelralix.Chat.ServiceData.Reference.FetchServiceName(imCode);
                sendMessage1.ToGroupName = "";

                fileName = Constants.AppPath + "\\Profile";

                if (!Directory.Exists(fileName))
                    Directory.CreateDirectory(fileName);

                fileName = fileName + "\\" + UserInfo.LoginID;

                if (!Directory.Exists(fileName))
                    Directory.CreateDirectory(fileName);

                fileName = fileName + "\\" + "Archive";

                if (!Directory.Exists(fileName))
                    Directory.CreateDirectory(fileName);

                fileName = Path.Combine(fileName, imCode);

                if (!Directory.Exists(fileName))
                    Directory.CreateDirectory(fileName);

                fileName = fileName + "\\" + this.Tag.ToString();

                if (!Directory.Exists(fileName))
                    Directory.CreateDirectory(fileName);

                // FileName must be assigned before LoadRecentMessage so that history is read from
                // this conversation's folder.
                sendMessage1.FileName = fileName;
                sendMessage1.LoadRecentMessage();

                // The message box is cleared of its context menu and given focus on the control's
                // own dispatcher thread, using a blocking Invoke when called from another thread.
                if (sendMessage1.Dispatcher.Thread == Thread.CurrentThread)
                {
                    sendMessage1.txtMsg.ContextMenu = null;
                    sendMessage1.txtMsg.Focus();
                }
                else
                {
                    sendMessage1.Dispatcher.Invoke(DispatcherPriority.Normal, new MethodInvoker(delegate
                    {
                        sendMessage1.txtMsg.ContextMenu = null;
                        sendMessage1.txtMsg.Focus();
                    }));
                }

                try
                {
                    string loadImageFormat = string.Empty;

                    // imCode is trimmed and compared without case against three short codes, each
                    // mapped to a pack URI for an embedded image. Any other code leaves the
                    // window's default icon.
                    if (imCode.Trim().ToLower() == "yah".ToLower())
                        loadImageFormat = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/02yahoo.png");
                    else if (imCode.Trim().ToLower() == "msn".ToLower())
                        loadImageFormat = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/03msn.png");
                    else if (imCode.Trim().ToLower() == "jab".ToLower())
                        loadImageFormat = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/01gtalk.png");

                    if (!(string.IsNullOrEmpty(loadImageFormat)))
                    {
                        var uri = new Uri(loadImageFormat, UriKind.RelativeOrAbsolute);
                        Icon = BitmapFrame.Create(uri);
                    }
                }
                catch (Exception ex)
                {
                    // Icon errors are only logged to the console, so a missing image does not stop
                    // the window from loading.
                    System.Console.WriteLine(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                RaiseError("FrmSendMessage_Load: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Set by Window_Loaded to the conversation's archive folder and read again in
        /// Window_Closing. It stays empty until Window_Loaded assigns it.
        /// </summary>
        private string fileName = string.Empty;

        /// <summary>
        /// Three separate try blocks let a failed save still allow the folder cleanup, and let a
        /// failed cleanup still allow OnClosing to be raised.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                try
                {
                    if (ArchiveSetting.GetRef().IsRecordMsg)
                        sendMessage1.SaveMessage();
                }
                catch (Exception ex)
                {
                    RaiseError("WndSendMessage:Window_Closing 1: " + ex.Message + " --> " + ex.StackTrace);
                }

                try
                {
                    // Directory.GetFiles counts only the files directly inside the folder. The
                    // folder is removed only when that count is zero, so conversations that saved
                    // nothing leave no folder behind.
                    if (Directory.Exists(fileName))
                    {
                        string[] fileNames = Directory.GetFiles(fileName);
                        if (fileNames.Length == 0)
                            Directory.Delete(fileName);
                    }
                }
                catch (Exception ex)
                {
                    RaiseError("WndSendMessage:Window_Closing 2: " + ex.Message + " --> " + ex.StackTrace);
                }

                // Subscribers receive Tag, the same key used in the archive path, to identify
                // which conversation window closed.
                if (OnClosing != null)
                    OnClosing(this.Tag.ToString());
            }
            catch (Exception ex)
            {
                RaiseError("WndSendMessage:Window_Closing: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// F2 and F3 call display methods on the control. Other keys pass through, and e.Handled is
        /// never set, so the keys keep routing to the control.
        /// </summary>
        private void wndSendMsg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.F2:
                        sendMessage1.ShowTimeStampMsg();
                        break;

                    case Key.F3:
                        sendMessage1.ShowPreviousMsg();
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseError("wndSendMsg_PreviewKeyDown: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the typing indicator text. When called off the window's dispatcher thread, the
        /// update is marshalled with a blocking Invoke, so the caller waits until the text is set.
        /// </summary>
        public void TypingMessage(string message)
        {
            try
            {
                if (this.Dispatcher.Thread == Thread.CurrentThread)
                {
                    sendMessage1.txtTyping.Text = message;
                }
                else
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                    {
                        sendMessage1.txtTyping.Text = message;
                    }));
                }
            }
            catch (Exception ex)
            {
                RaiseError("TypingMessage: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
