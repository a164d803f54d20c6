/*
 * Hosts a SendMessageList control in a window and turns its events into this window's own events.
 * The constructor subscribes to each of the control's events. A send click either forwards an
 * already formed order message, forwards IM details together with the stored IM code, or builds a
 * MessengerClienttoClientRequest whose string form is raised through OnSendRequest before the
 * window closes. Errors from the control and from this code go through RaiseError to OnRaiseError.
 * The write-only setters push the recipients and the IM code into the control, and IMCode should
 * be set before an IM send because the stored value is what gets passed on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pelralix.TradeTiger.Global;
using Pelralix.Chat;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for WndSendMessageList.xaml
    /// </summary>
    public partial class WndSendMessageList : Window
    {

        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;

        public delegate void OnSendReqHandler(string message);
        public event OnSendReqHandler OnSendRequest;

        public delegate void OnSendIMReqHandler(string im, string group, string contacts, string message);
        public event OnSendIMReqHandler OnSendIMRequest;
        /// <summary>
        /// Set only by the IMCode setter and read by the IM send handler, so it stays null until
        /// that setter is used.
        /// </summary>
        string imCode;
        public WndSendMessageList()
        {
            InitializeComponent();
            sendMessageList1.OnRaiseError += new SendMessageList.OnRaiseErrorHandler(sendMessageList1_OnRaiseError);
            sendMessageList1.OnClose += new SendMessageList.OnCloseHandler(sendMessageList1_OnClose);
            sendMessageList1.OnSendClick += new SendMessageList.OnSendHandler(sendMessageList1_OnSendClick);
            sendMessageList1.OnNormalMsgSend += new SendMessageList.OnSendasNormalHandler(sendMessageList1_OnNormalMsgSend);
            sendMessageList1.OnSendOrderMsg += new SendMessageList.OnSendOrderHandler(sendMessageList1_OnSendOrderMsg);
            sendMessageList1.OnSendIMClick += new SendMessageList.OnSendIMHandler(sendMessageList1_OnSendIMClick);
        }

        /// <summary>
        /// Places the stored IM code ahead of the group, contact and message supplied by the
        /// control.
        /// </summary>
        void sendMessageList1_OnSendIMClick(string group, string contact, string message)
        {
            if (OnSendIMRequest != null)
                OnSendIMRequest(imCode, group, contact, message);
        }

        /// <summary>
        /// The control has already formed the order message, so it is forwarded unchanged.
        /// </summary>
        void sendMessageList1_OnSendOrderMsg(string message)
        {
            if (OnSendRequest != null)
                OnSendRequest(message);
        }

        /// <summary>
        /// Answering No does nothing further, while Yes hands the send back to the control through
        /// SendasNormalMsg.
        /// </summary>
        void sendMessageList1_OnNormalMsgSend()
        {
            MessageBoxResult result = MessageBox.Show(this, "You cannot forward this as order message. Do you want to send this as normal message ?", "Pelralix Messenger", MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.No)
                return;

            sendMessageList1.SendasNormalMsg();
        }

        void sendMessageList1_OnClose()
        {
            this.Close();
        }
        /// <summary>
        /// Returns silently when the message is blank, or when both group and contact are blank, so
        /// one recipient is enough: group "  " with contact "bob" carries on to build the request.
        /// </summary>
        void sendMessageList1_OnSendClick(string group, string contact, string message)
        {
            if (message.Trim().Length == 0)
                return;
            if (group.Trim().Length == 0)
                if (contact.Trim().Length == 0)
                    return;
            MessengerClienttoClientRequest m2mRequest;
            try
            {
                m2mRequest = null;
                try
                {
                    // The same transaction code string is written into both headers below.
                    string tranCode = 10020.ToString();
                    // This ID becomes the messenger header's unique ID, while the order header
                    // gets its own ID from RequestIDGen.
                    String msgUniqueID = RequestIDMsgr.RequestID(UserInfo.LoginID);
                    // Forming OrderReportheader
                    OrderReportHeader orderHeader = new OrderReportHeader();
                    orderHeader.SessionId = Constants.SessionID.ToString();
                    orderHeader.TranCode = tranCode;
                    orderHeader.RequestId = RequestIDGen.RequestID(tranCode, "GE");
                    orderHeader.CompressStatus = "U";
                    orderHeader.NoOfRec = "1";
                    orderHeader.TotalNoOfRec = "1";
                    orderHeader.Error = "";
                    orderHeader.Exchange = "GE";

                    //Forming MessengerHeader
                    MessengerHeader messengerHeader = new MessengerHeader();
                    messengerHeader.Header = orderHeader;
                    messengerHeader.Channel = "MSNGR";
                    messengerHeader.TransCode = tranCode;
                    messengerHeader.MsgUniqueId = msgUniqueID;
                    messengerHeader.Compression = "U";
                    messengerHeader.NoOfRec = "1";
                    messengerHeader.TotNoOfRec = "1";
                    messengerHeader.Error = "";
                    messengerHeader.ISP = "0";
                    messengerHeader.UsrCatg = "0";
                    messengerHeader.ServerCatg = "0";
                    messengerHeader.AckReq = "N";
                    messengerHeader.RepeatFlag = "N";
                    messengerHeader.TimeInterval = "";
                    messengerHeader.MaxTime = "";
                    // The request is created only after both headers are filled, so a failure
                    // before this point leaves m2mRequest null.
                    m2mRequest = new MessengerClienttoClientRequest();
                    m2mRequest.Header = messengerHeader;
                    m2mRequest.ToLoginId = contact;
                    m2mRequest.ToGroupId = group;
                    m2mRequest.FromLoginId = UserInfo.LoginID;
                    // The text is wrapped in a fixed prefix of ???-separated fields and closed
                    // with a >>> terminator.
                    m2mRequest.Message = "Trebuchet MS???12???N???Normal???0???FF000000???RUN???" + message + ">>>";


                }
                catch (Exception ex)
                {
                    // Reports the error and lets execution continue, so the code below still
                    // raises a send request and closes the window.
                    RaiseError("sendMessageList1_OnSendClick " + ex.Message + "-->" + ex.StackTrace);
                }

                if (m2mRequest != null)
                {
                    // A request that was built is sent in its string form.
                    if (OnSendRequest != null)
                        OnSendRequest(m2mRequest.ToString());
                }
                else
                {
                    // When building failed before the request existed, listeners still receive a
                    // send request, but with an empty string.
                    if (OnSendRequest != null)
                        OnSendRequest(string.Empty);
                }
                // Reached whether or not the request was built, so the window closes after every
                // attempt that passes the blank checks.
                this.Close();
            }
            catch (Exception ex)
            {
                // Catches failures in the listeners or in Close, which the inner catch does not
                // cover.
                RaiseError("sendMessageList1_OnSendClick " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        void sendMessageList1_OnRaiseError(string message)
        {
            RaiseError(message);
        }
        /// <summary>
        /// Serves as the single route by which errors leave this window, and does nothing when no
        /// listener is attached.
        /// </summary>
        private void RaiseError(string message)
        {
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        /// <summary>
        /// Replaces the control's To-list with a new document that holds one paragraph of the given
        /// text.
        /// </summary>
        public string DisplayContactNames
        {
            set
            {
                FlowDocument document = new FlowDocument();
                document.Blocks.Add(new Paragraph(new Run(value)));
                sendMessageList1.txtTolist.Document = document;
            }
        }
        public string ContactName
        {
            set
            {
                sendMessageList1.ContactName = value;
            }
        }
        public string GroupName
        {
            set
            {
                sendMessageList1.GroupName = value;
            }
        }
        public string IMCode
        {
            set
            {
                // Kept here as well as in the control so that IM send requests can include it.
                imCode = value;
                sendMessageList1.IMCode = imCode;
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus is called directly on the control's dispatcher thread, and from any other
                // thread it is marshalled there with a synchronous Invoke.
                if (this.sendMessageList1.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                    sendMessageList1.txtMessage.Focus();
                else
                    this.sendMessageList1.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(() =>
                        {
                            sendMessageList1.txtMessage.Focus();
                        }));
            }
            catch (Exception ex)
            {
                RaiseError("Window_Loaded: " + ex.Message + "-->" + ex.StackTrace);
            }

        }
    }
}
