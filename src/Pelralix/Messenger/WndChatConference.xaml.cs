/*
 * Hosts the chatConference1 control in a window for one conference, whose id is the window's Tag,
 * and relays the control's events outward through its own events. Outgoing chat text and the exit
 * notice on close are built as messenger requests with a two-level header and handed to OnSendReq
 * as strings. Order messages pass through unchanged. Caught exceptions go to OnRaiseError with the
 * failing method's name and stack trace. HyperlinkTag must be set before HyperlinkText, because
 * setting the text appends the link using the stored tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.Threading;
using System.Windows.Threading;
using Pelralix.Chat;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Messenger
{
    public partial class WndChatConference : Window
    {
        public delegate void OnRaiseErrorHandler(String message);
        public event OnRaiseErrorHandler OnRaiseError;
        /// <summary>
        /// Reports through OnRaiseError; with no subscriber the message is dropped silently.
        /// </summary>
        private void RaiseError(String message)
        {
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        //send msg
        public delegate void OnSendReqHandler(string message);
        /// <summary>
        /// Carries serialized requests, order messages passed through as they are, and String.Empty
        /// when building a chat request fails.
        /// </summary>
        public event OnSendReqHandler OnSendReq;

        //close conf 
        public delegate void OnCloseHandler(string confId);
        /// <summary>
        /// Receives the window's Tag as the conference id once the exit request has been sent.
        /// </summary>
        public event OnCloseHandler OnCloseClick;

        //hyperlink
        public delegate void OnHyperLinkHandler(string message);
        public event OnHyperLinkHandler OnHyperLinkClick;

        /// <summary>
        /// Holds the tag given through HyperlinkTag until HyperlinkText arrives and both are added
        /// to the chat together.
        /// </summary>
        string hyperlinkTag = string.Empty;
        string hyperlinkText = string.Empty;

        #region Constructor
        /// <summary>
        /// InitializeEvents must run after InitializeComponent, since chatConference1 is created
        /// from the XAML there.
        /// </summary>
        public WndChatConference()
        {
            InitializeComponent();
            InitializeEvents();
        }

        #endregion Constructor
        #region Properties

        public String SmileyFileName
        {
            set
            {
                chatConference1.SmileyFileName = value;
            }
        }

        public String ToDisplayName
        {
            set
            {
                chatConference1.ToDisplayName = value;
            }
        }

        #region Added Properties not in control

        /// <summary>
        /// True when the window has no native handle, which is the case before the window is shown
        /// and after it has been closed.
        /// </summary>
        public static bool IsDisposed(Window window)
        {
            WindowInteropHelper interop = new WindowInteropHelper(window);
            return (interop.Handle == IntPtr.Zero);
        }

        #endregion Additional Properties
        #endregion Properties
        #region Events
        /// <summary>
        /// Subscribes to nine control events; calling it a second time would make each handler run
        /// twice.
        /// </summary>
        private void InitializeEvents()
        {
            chatConference1.OnClose += new ChatConference.OnCloseHandler(chatConference1_OnClose);

            chatConference1.OnSendClick += new ChatConference.onSendHandler(chatConference1_OnSendClick);
            chatConference1.OnRaiseError += new ChatConference.OnRaiseErrorHandler(chatConference1_OnRaiseError);
            chatConference1.OnColorClick += new ChatConference.OnColorHandler(chatConference1_OnColorClick);
            chatConference1.OnSmileyClick += new ChatConference.OnSmileyHandler(chatConference1_OnSmileyClick);
            chatConference1.OnHyperLinkClick += new ChatConference.OnHyperLinkHandler(chatConference1_OnHyperLinkClick);
            chatConference1.OnNoClientList += new ChatConference.OnNoClientHandler(chatConference1_OnNoClientList);
            chatConference1.OnNormalMsgSend += new ChatConference.OnSendasNormalHandler(chatConference1_OnNormalMsgSend);
            chatConference1.OnSendOrderMsg += new ChatConference.OnSendOrderHandler(chatConference1_OnSendOrderMsg);
        }

        /// <summary>
        /// Forwards the control's text untouched, without the conference header that
        /// chatConference1_OnSendClick builds.
        /// </summary>
        private void chatConference1_OnSendOrderMsg(string message)
        {
            if (OnSendReq != null)
                OnSendReq(message);
        }

        /// <summary>
        /// Only Yes resends the pending text as a normal message; No drops it.
        /// </summary>
        private void chatConference1_OnNormalMsgSend()
        {
            MessageBoxResult msgResult = MessageBox.Show(this, "You cannot forward this as order message. Do you want to send this as normal message ?", "Pelralix Messenger", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (msgResult == MessageBoxResult.No) return;

            chatConference1.SendasNormalMsg();
        }

        private void chatConference1_OnNoClientList()
        {
            MessageBox.Show(this, "No one has joined this conference.", "Conference Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Adds the user's own login as a contact before binding the list, so the user appears in
        /// it. Failures are reported under the name FrmSendMessage_Load.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                AddContacts(UserInfo.LoginID, UserInfo.LoginID);
                chatConference1.BindContact();

                //Get the login variables
                chatConference1.LoginName = UserInfo.LoginID;
                chatConference1.ToGroupName = "";

                // Touching the text box from another thread would throw, so that case is
                // marshalled to the control's dispatcher at Send priority.
                if (chatConference1.Dispatcher.Thread == Thread.CurrentThread)
                {
                    // Clears the text box's context menu before giving it keyboard focus.
                    chatConference1.txtMsg.ContextMenu = null;
                    chatConference1.txtMsg.Focus();
                }
                else
                {
                    chatConference1.Dispatcher.Invoke(DispatcherPriority.Send, new System.Windows.Forms.MethodInvoker(() => { chatConference1.txtMsg.ContextMenu = null; chatConference1.txtMsg.Focus(); }));
                }

            }
            catch (Exception exp)
            {
                RaiseError("FrmSendMessage_Load: " + exp.Message + "-->" + exp.StackTrace);
            }
        }

        /// <summary>
        /// The closing is never cancelled here. If Tag is null, no exit request is built and the
        /// ToString call throws, so OnCloseClick is not raised and the error is reported instead.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                SendExitConfRequest();
                if (OnCloseClick != null)
                    OnCloseClick(this.Tag.ToString());
            }
            catch (Exception exp)
            {
                RaiseError("Window_Closing: " + exp.Message + "-->" + exp.StackTrace);
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Matches names after trimming and lower-casing, so " ABC " and "abc" count as the same.
        /// Returns true only when a new entry was added. The name is stored exactly as passed in.
        /// </summary>
        public bool AddContacts(String LoginID, string DisName)
        {
            int result = 0;
            try
            {
                result = (from x in chatConference1.lContacts where (x.ContactName.Trim().ToLower() == LoginID.Trim().ToLower()) select x).Count();
                if (result == 0)
                {
                    chatConference1.lContacts.Add(new Contacts() { ContactName = LoginID, DisplayName = DisName });
                    return true;
                }

                return false;
            }
            catch (Exception exp)
            {
                RaiseError("AddContacts: " + exp.Message + "-->" + exp.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Copies the matches into a list first, so the contact list is not changed while the query
        /// enumerates it. Returns true even when nothing matched.
        /// </summary>
        public bool RemoveContacts(String LoginID)
        {
            try
            {
                var c = (from x in chatConference1.lContacts where (x.ContactName.Trim().ToLower() == LoginID.Trim().ToLower()) select x).ToList();

                for (int i = 0; i < c.Count(); i++)
                {
                    chatConference1.lContacts.Remove(c.ElementAt(i));
                }
                return true;
            }
            catch (Exception exp)
            {
                RaiseError("RemoveContacts: " + exp.Message + "-->" + exp.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// If any step of building throws, Request stays null and nothing is sent. Errors here are
        /// reported under the name AddRequest.
        /// </summary>
        void SendExitConfRequest()
        {
            MessangerExitConference Request = null;

            try
            {
                #region Main

                // The transaction code is the enum's numeric value as text, and both header levels
                // use it.
                string strTranCode = ((int)(enumMsnGerConference.ExitConfRequest)).ToString();

                OrderReportHeader orderHeader = new OrderReportHeader();
                orderHeader.SessionId = Constants.SessionID.ToString();
                orderHeader.TranCode = strTranCode;
                orderHeader.RequestId = RequestIDGen.RequestID(strTranCode, "GE");
                orderHeader.CompressStatus = "U";
                orderHeader.NoOfRec = "1"; // Number of Records
                orderHeader.TotalNoOfRec = "1";
                orderHeader.Error = "";
                orderHeader.Exchange = "GE";

                MessengerHeader Header = new MessengerHeader();
                Header.Header = orderHeader;
                Header.Channel = "MSNGR";
                Header.TransCode = strTranCode;
                // The conference id from Tag goes into both MsgUniqueId and ConfID.
                Header.MsgUniqueId = this.Tag.ToString();
                Header.Compression = "U";
                Header.NoOfRec = "1"; //Number of records
                Header.TotNoOfRec = "1";
                Header.Error = "";
                Header.ISP = "0";
                Header.UsrCatg = "0";
                Header.ServerCatg = "0";
                Header.AckReq = "N";
                Header.RepeatFlag = "N";
                Header.TimeInterval = "";
                Header.MaxTime = "";

                Request = new MessangerExitConference();
                Request.Header = Header;
                Request.User = UserInfo.LoginID;
                Request.ConfID = this.Tag.ToString();
                #endregion Main
            }
            catch (Exception exp)
            {
                RaiseError("AddRequest: " + exp.Message + " --> " + exp.StackTrace);
            }
            // Sending happens outside the build try, so a failure in a subscriber is caught and
            // reported by SendRequest, not here.
            if (Request != null) SendRequest(Request.ToString());
        }

        /// <summary>
        /// Shields callers from exceptions thrown by OnSendReq subscribers and reports them
        /// instead.
        /// </summary>
        private void SendRequest(string request)
        {
            try
            {
                if (OnSendReq != null)
                    OnSendReq(request);
            }
            catch (Exception exp)
            {
                RaiseError("SendRequest: " + exp.Message + "-->" + exp.StackTrace);
            }
        }

        /// <summary>
        /// Appends incoming text to the chat view; errors from the control are reported rather than
        /// thrown.
        /// </summary>
        public string Message
        {
            set
            {
                try
                {
                    chatConference1.AddtoParagraph(value);
                }
                catch (Exception exp)
                {
                    RaiseError("Message: " + exp.Message + "-->" + exp.StackTrace);
                }
            }
        }

        void chatConference1_OnRaiseError(string message)
        {
            RaiseError(message);
        }
        /// <summary>
        /// Builds the same header as SendExitConfRequest but with the MsgRequest code, adding the
        /// sender and the text.
        /// </summary>
        void chatConference1_OnSendClick(string message)
        {
            #region Check1
            // Text that is empty or only whitespace is ignored and nothing is raised.
            if (message.Trim().Length == 0)
                return;
            #endregion

            MessengerMsgConference Request = null;
            try
            {
                #region Main

                string strTranCode = ((int)(enumMsnGerConference.MsgRequest)).ToString();

                OrderReportHeader orderHeader = new OrderReportHeader();
                orderHeader.SessionId = Constants.SessionID.ToString();
                orderHeader.TranCode = strTranCode;
                orderHeader.RequestId = RequestIDGen.RequestID(strTranCode, "GE");
                orderHeader.CompressStatus = "U";
                orderHeader.NoOfRec = "1"; // Number of Records
                orderHeader.TotalNoOfRec = "1";
                orderHeader.Error = "";
                orderHeader.Exchange = "GE";

                MessengerHeader Header = new MessengerHeader();
                Header.Header = orderHeader;
                Header.Channel = "MSNGR";
                Header.TransCode = strTranCode;
                Header.MsgUniqueId = this.Tag.ToString();
                Header.Compression = "U";
                Header.NoOfRec = "1"; //Number of records
                Header.TotNoOfRec = "1";
                Header.Error = "";
                Header.ISP = "0";
                Header.UsrCatg = "0";
                Header.ServerCatg = "0";
                Header.AckReq = "N";
                Header.RepeatFlag = "N";
                Header.TimeInterval = "";
                Header.MaxTime = "";

                Request = new MessengerMsgConference();
                Request.Header = Header;

                Request.ConfID = this.Tag.ToString();
                Request.Sender = UserInfo.LoginID;
                Request.Msg = message;
                #endregion Main
            }
            catch (Exception exp)
            {
                RaiseError("sendMessage1_OnSendClick: " + exp.Message + "-->" + exp.StackTrace);
            }


            // When building failed, subscribers still get a call, but with String.Empty, so they
            // must handle an empty request.
            if (Request != null)
            {
                if (OnSendReq != null)
                    OnSendReq(Request.ToString());
            }
            else
            {
                if (OnSendReq != null)
                    OnSendReq(String.Empty);
            }

        }

        /// <summary>
        /// Close raises Window_Closing, which sends the exit request and then raises OnCloseClick.
        /// </summary>
        void chatConference1_OnClose()
        {
            Close();
        }

        /// <summary>
        /// Passes the clicked link's tag up to the owner; errors from handlers are reported.
        /// </summary>
        void chatConference1_OnHyperLinkClick(string messagetag)
        {
            try
            {
                if (OnHyperLinkClick != null)
                    OnHyperLinkClick(messagetag);
            }
            catch (Exception exp)
            {
                RaiseError("chatConference1_OnHyperLinkClick: " + exp.Message + "-->" + exp.StackTrace);
            }
        }

        /// <summary>
        /// The picker opens as a modal child of this window, and a chosen image comes back through
        /// smiley_OnImageClick.
        /// </summary>
        void chatConference1_OnSmileyClick()
        {
            try
            {
                WndSmiley wndSmiley = new WndSmiley();
                wndSmiley.OnImageClick += new WndSmiley.OnImageDblClickHandler(smiley_OnImageClick);
                wndSmiley.Owner = this;
                wndSmiley.ShowDialog();
            }
            catch (Exception exp)
            {
                RaiseError("chatConference1_OnSmileyClick: " + exp.Message + "-->" + exp.StackTrace);
            }
        }

        /// <summary>
        /// Keeps the text after the last '/', so "img/smile.png" becomes "smile.png". A path
        /// without '/' gives index -1 + 1 = 0 and is used whole.
        /// </summary>
        void smiley_OnImageClick(string imagePath, string symbol)
        {
            try
            {
                //get filename from imagePath
                string imagefileName = imagePath.Substring(imagePath.LastIndexOf('/') + 1);
                chatConference1.SetImageinRTextBox(imagefileName);
            }
            catch (Exception exp)
            {
                RaiseError("smiley_OnImageClick: " + exp.Message + "-->" + exp.StackTrace);
            }
        }

        /// <summary>
        /// Uses the WinForms colour dialog limited to solid colours. Cancelling leaves the current
        /// colour as it is, and the channels are passed to SetColor in A, R, G, B order.
        /// </summary>
        void chatConference1_OnColorClick()
        {
            System.Windows.Forms.ColorDialog colorDialog1 = new System.Windows.Forms.ColorDialog();
            colorDialog1.SolidColorOnly = true;
            if (colorDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            chatConference1.SetColor(Convert.ToByte(colorDialog1.Color.A), Convert.ToByte(colorDialog1.Color.R), Convert.ToByte(colorDialog1.Color.G), Convert.ToByte(colorDialog1.Color.B));
        }

        /// <summary>
        /// Stores the tag only; nothing is shown until HyperlinkText is set.
        /// </summary>
        public string HyperlinkTag
        {
            set
            {
                hyperlinkTag = value;
            }
        }

        /// <summary>
        /// Each assignment appends a link pairing this text with the most recently set
        /// HyperlinkTag.
        /// </summary>
        public string HyperlinkText
        {
            set
            {
                try
                {
                    hyperlinkText = value;
                    chatConference1.AddHyperLinktoParagraph(hyperlinkTag, hyperlinkText);

                }
                catch (Exception exp)
                {
                    RaiseError("HyperlinkText: " + exp.Message + "-->" + exp.StackTrace);
                }
            }
        }

        #endregion Events
    }
}
