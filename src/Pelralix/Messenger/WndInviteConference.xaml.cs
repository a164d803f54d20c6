/*
 * Dialog for inviting contacts into a conference. The caller fills the embedded picker through
 * AllContacts and SelectedContacts, with at most 20 selected entries, and Window_Loaded binds both
 * lists. On the picker's invite click, the handler builds a MessengerInviteConference request
 * wrapping a MessengerHeader around an OrderReportHeader. It passes the request id and the
 * request's text form to OnSendRequest subscribers, then closes. Picker errors and exceptions
 * caught here go out as text through OnRaiseError, and the picker's contact-limit notice is shown
 * in a message box.
 */
#region

using System;
using System.ComponentModel;
using System.Windows;
using Pelralix.Chat;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.Messenger
{
    ///<summary>
    /// Interaction logic for WndInviteConference.xaml
    ///</summary>
    public partial class WndInviteConference
    {
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnSendReqHandler(string confId, string request);

        private OnRaiseErrorHandler raiseErrorHandler;
        private OnSendReqHandler sendRequestHandler;
        /// <summary>
        /// Both events use explicit accessors over multicast fields; each field is null until a
        /// handler is added and again after the last one is removed.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError
        {
            add { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Combine(raiseErrorHandler, value); }
            remove { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Remove(raiseErrorHandler, value); }
        }
        public event OnSendReqHandler OnSendRequest
        {
            add { sendRequestHandler = (OnSendReqHandler) Delegate.Combine(sendRequestHandler, value); }
            remove { sendRequestHandler = (OnSendReqHandler) Delegate.Remove(sendRequestHandler, value); }
        }

        #region Contructor

        ///<summary>
        /// Intializes a new instance of WndInviteConference class.
        ///</summary>
        public WndInviteConference()
        {
            InitializeComponent();
            inviteConference1.OnCloseClick += inviteConference1_OnCloseClick;
            inviteConference1.OnRaiseError += inviteConference1_OnRaiseError;
            inviteConference1.OnInviteClick += inviteConference1_OnInviteClick;
            inviteConference1.OnContactExceed += inviteConference1_OnContactExceed;
        }

        /// <summary>
        /// The limit text comes from the picker itself and is shown modally over this window.
        /// </summary>
        private void inviteConference1_OnContactExceed(string message)
        {
            MessageBox.Show(this, message, "Pelralix Messenger", MessageBoxButton.OK,
                            MessageBoxImage.Information);
        }

        #endregion // Contructor
        
        #region OnRaiseError

        ///<summary>
        /// Raises Error
        ///</summary>
        ///<param name="message">Message To Be Displayed</param>
        private void RaiseError(string message)
        {
            if (raiseErrorHandler != null) raiseErrorHandler(message);
        }

        private void inviteConference1_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        #endregion // OnRaiseError

        #region OnInviteClick

        /// <summary>
        /// Fires when Invite button is clicked
        /// </summary>
        /// <param name="contacts">Selected Contacts</param>
        /// <param name="message">Invitation Message</param>
        private void inviteConference1_OnInviteClick(string contacts, string message)
        {
            // Declared outside the first try so that the second block can test whether
            // construction succeeded; if building throws, inviteConference stays null.
            var requestId = string.Empty;
            MessengerInviteConference inviteConference = null;

            try
            {
                string msg_code = 10051.ToString();
                // This id becomes MsgUniqueId and is also the confId given to OnSendRequest; the
                // inner header gets a separate id from RequestIDGen, keyed by the transaction
                // code.
                requestId = RequestIDMsgr.RequestID(UserInfo.LoginID);

                // The inner header describes a single uncompressed record (CompressStatus U,
                // NoOfRec and TotalNoOfRec 1) on exchange GE and carries the same transaction code
                // as the outer header.
                var requestHeader = new OrderReportHeader
                                        {
                                            SessionId = Constants.SessionID.ToString(),
                                            TranCode = msg_code,
                                            RequestId = RequestIDGen.RequestID(msg_code, "GE"),
                                            CompressStatus = "U",
                                            NoOfRec = "1",
                                            TotalNoOfRec = "1",
                                            Error = "",
                                            Exchange = "GE"
                                        };

                // The outer header repeats the transaction code and the single-record counts,
                // addresses the MSNGR channel, and asks for no acknowledgement or repeat (AckReq
                // and RepeatFlag N).
                var header = new MessengerHeader
                                 {
                                     Header = requestHeader,
                                     Channel = "MSNGR",
                                     TransCode = msg_code,
                                     MsgUniqueId = requestId,
                                     Compression = "U",
                                     NoOfRec = "1",
                                     TotNoOfRec = "1",
                                     Error = "",
                                     ISP = "0",
                                     UsrCatg = "0",
                                     ServerCatg = "0",
                                     AckReq = "N",
                                     RepeatFlag = "N",
                                     TimeInterval = "",
                                     MaxTime = ""
                                 };

                inviteConference = new MessengerInviteConference
                                       {
                                           Header = header,
                                           FromLoginId = UserInfo.LoginID,
                                           ToGroupId = string.Empty,
                                           ToLoginId = contacts,
                                           Msg = message
                                       };
            }
            catch (Exception ex)
            {
                RaiseError("inviteConference1_OnInviteClick: " + ex.Message + "-->" + ex.StackTrace);
            }

            try
            {
                // There are three outcomes. If construction failed, nothing is sent and the window
                // still closes. If it succeeded but nothing subscribes to OnSendRequest, the
                // method returns and the window stays open. Otherwise the ToString text is handed
                // to subscribers before closing.
                if (inviteConference != null)
                {
                    if (sendRequestHandler != null) sendRequestHandler(requestId, inviteConference.ToString());
                    else return;
                }

                Close();
            }
            catch (Exception ex)
            {
                // An exception from a subscriber skips Close, so the dialog stays open after the
                // error is reported.
                RaiseError("inviteConference1_OnInviteClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion // OnInviteClick

        #region OnCloseClick

        ///<summary>
        /// Fires when Close button is clicked
        ///</summary>
        private void inviteConference1_OnCloseClick()
        {
            Close();
        }

        #endregion // OnCloseClick

        #region Properties

        /// <summary>
        /// Selected Contact List
        /// </summary>
        public BindingList<CContact> SelectedContacts
        {
            set
            {
                try
                {
                    // The right-hand list is emptied before counting, so each assignment replaces
                    // the earlier selection instead of adding to it.
                    inviteConference1.lstRightData.Clear();
                    int count = inviteConference1.lstRightData.Count;

                    foreach (var contact in value)
                    {
                        // Once 20 are held, the remaining contacts are skipped. For example, 25
                        // contacts give 20 added, 5 dropped and the notice below shown; exactly 20
                        // are all added with no notice.
                        if (count == 20) continue;

                        inviteConference1.lstRightData.Add(contact);
                        count++;
                    }

                    if (value.Count > 20)
                    {
                        MessageBox.Show(this, "You can invite 20 contacts at a time for conference.",
                                        "Pelralix Messenger",
                                        MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                    inviteConference1.BindRightData();
                }
                catch (Exception ex)
                {
                    RaiseError("SelectedContacts: " + ex.Message + "-->" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// All Contact List
        /// </summary>
        public BindingList<CContact> AllContacts
        {
            set
            {
                try
                {
                    // When the picker has no left list yet, the passed list itself is stored, so
                    // later changes to it show in the picker. Otherwise its contacts are appended,
                    // and assigning the same contacts twice adds them twice.
                    if (inviteConference1.lstLeftData == null)
                        inviteConference1.lstLeftData = value;
                    else
                    {
                        foreach (CContact contact in value)
                            inviteConference1.lstLeftData.Add(contact);
                    }
                }
                catch (Exception ex)
                {
                    RaiseError("AllContacts: " + ex.Message + "-->" + ex.StackTrace);
                }
            }
        }

        #endregion // Properties

        #region Events

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Binding here displays the lists that were set through the properties before the
                // window loaded.
                inviteConference1.BindRightData();
                inviteConference1.BindLeftData();
            }
            catch (Exception ex)
            {
                RaiseError("Window_Loaded: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion // Events  
    }
}
