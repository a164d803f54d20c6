using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.Chat;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Messenger
{
    /// <summary>
    /// The house messenger's calls, square-offs and offline order messages, the contact checks
    /// and the sign-in of saved IM accounts.
    /// </summary>
    public partial class Messenger
    {
        /// <summary>The groups of a service; none when it is not signed in.</summary>
        public List<CGroup> GetGroup(string im)
        {
            return ServiceData.Reference.FetchGroupFromService(im) ?? new List<CGroup>();
        }

        /// <summary>Whether the service (named by its display name) lists the contact, in the group where one is given.</summary>
        public bool IsContactExist(string im, string contactName, string groupName = null)
        {
            string imCode = ServiceData.Reference.FetchIMCode(im);
            if (groupName == null)
                return ServiceData.Reference.IsContactExistsinIM(imCode, contactName);
            List<CContact> contacts = ServiceData.Reference.FetchContactsFromGroup(imCode, groupName);
            return contacts != null && contacts.Any(x => string.Equals(x.ContactName.Trim(), contactName.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        static string Field(Dictionary<string, string> fields, params string[] names)
        {
            foreach (string name in names)
            {
                string value;
                if (fields.TryGetValue(name, out value)) return value;
            }
            return string.Empty;
        }

        /// <summary>A buy/sell call as the chat window shows it: from, type, exchange, scrip, price, targets, stop loss, message.</summary>
        static List<string> OrderItem(Dictionary<string, string> order)
        {
            return new List<string> { Field(order, "FromLoginId", "FriendID"), Field(order, "OrderType"), Field(order, "Exchange"), Field(order, "Scrip"), Field(order, "Price"),
                Field(order, "Target1"), Field(order, "Target2"), Field(order, "StopLoss"), Field(order, "Message", "Msg") };
        }

        /// <summary>A square-off as the chat window shows it: from, exchange, scrip, price, type, message.</summary>
        static List<string> SqrOffItem(Dictionary<string, string> order)
        {
            return new List<string> { Field(order, "FromLoginId", "FriendID"), Field(order, "Exchange"), Field(order, "Scrip"), Field(order, "Price"), Field(order, "OrderType"), Field(order, "Msg", "Message") };
        }

        /// <summary>
        /// Asks for the calls and square-offs sent and received between the dates; each of the
        /// four reports stays pending until its last record is in.
        /// </summary>
        private void CallsRequest(string fromDate, string toDate)
        {
            lstResearchReq.Clear();
            foreach (Constants.TradeRequestTranCode code in new[] { Constants.TradeRequestTranCode.ABOUT_TO_SENTORDERMSG_REQ, Constants.TradeRequestTranCode.ABOUT_TO_RECEIVEDORDER_REQ,
                Constants.TradeRequestTranCode.ABOUT_TO_ORDERSQROFF_SQDMSG_REQ, Constants.TradeRequestTranCode.ABOUT_TO_ORDER_SQUAREOFF_RECIEVED })
            {
                string tranCode = ((int)code).ToString();
                MessengerCallSent request = new MessengerCallSent { Header = MessengerRequest.CreateHeader(tranCode), FromLoginId = UserInfo.LoginID, FromDate = fromDate, ToDate = toDate };
                lstResearchReq.Add(tranCode);
                if (bt != null)
                    bt(request.ToString());
            }
        }

        /// <summary>The report of the transaction has all its records.</summary>
        private void AddResearchReq(string tranCode)
        {
            lstResearchReq.Remove(tranCode);
        }

        private void CallSent(string[] records) { messenger1.AddResearchCalls("CallSent", records); }
        private void CallReceived(string[] records) { messenger1.AddResearchCalls("CallReceived", records); }
        private void SquareOffSent(string[] records) { messenger1.AddResearchCalls("SqrOffSent", records); }
        private void SquareOffReceived(string[] records) { messenger1.AddResearchCalls("SqrOffReceived", records); }

        /// <summary>Asks for the user's contacts with their status, the user being in the given status.</summary>
        private void SendContactStatusRequest(string status)
        {
            string tranCode = ((int)Constants.TradeRequestTranCode.ABOUT_TO_FRIENDSLIST_REQ).ToString();
            MessengerDefaultUserStatus request = new MessengerDefaultUserStatus { Header = MessengerRequest.CreateHeader(tranCode), LoginId = UserInfo.LoginID, Status = status };
            if (bt != null)
                bt(request.ToString());
        }

        /// <summary>Once the contacts and the client list are both in, the messenger is shown with them.</summary>
        private void MSGR()
        {
            if (!IsFriendsListCompleted || !IsAllClientListCompleted) return;
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                messenger1.ShowMessenger(true);
                messenger1.RefreshTreeview();
            }));
        }

        /// <summary>
        /// Signs in the IM accounts saved by the sign-in window (Messenger\login\name_im) that sign
        /// in by themselves; the first is sent now, the rest as each is answered.
        /// </summary>
        private void ReadIMLogin()
        {
            string folder = Path.Combine(Path.Combine(Constants.AppPath, "Messenger"), UserInfo.LoginID);
            if (!Directory.Exists(folder)) return;
            foreach (string file in Directory.GetFiles(folder))
            {
                try
                {
                    LoginCompress login;
                    using (FileStream stream = File.OpenRead(file))
                        login = (LoginCompress)new BinaryFormatter().Deserialize(stream);
                    string im = file.Substring(file.LastIndexOf('_') + 1).ToLower();
                    login.Password = xceed.DeCompress(CXceed.UnprotectForUser(login.Password));
                    dicLoginIM[im] = login;
                    if (!login.IsLoginAuto) continue;
                    login.IsLoging = true;
                    QLogin.Enqueue(new LoginRequest { IM = im, UserName = login.UserName, Password = login.Password, VisibleStatus = login.IsVisible ? "invisible" : "visible" });
                }
                catch (Exception ex)
                {
                    RaiseError("ReadIMLogin: " + file + " " + ex.Message);
                }
            }
            if (QLogin.Count > 0)
                wndIMLogin_OnLogin();
        }

        /// <summary>Notes whether Windows is ending the session, by log-off or shut-down, before the window closes.</summary>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_QUERYENDSESSION = 0x11;
            const long ENDSESSION_LOGOFF = 0x80000000;
            if (msg == WM_QUERYENDSESSION)
                closeReason = (lParam.ToInt64() & ENDSESSION_LOGOFF) != 0 ? CloseReason.Logoff : CloseReason.EndTask;
            return IntPtr.Zero;
        }

        /// <summary>The chat window with the contact, opened if there is none yet.</summary>
        private WndSendMessage ChatWindow(string im, string fromloginId)
        {
            string key = fromloginId.Trim().ToLower();
            if (dicMessage.ContainsKey(key)) return dicMessage[key];
            WndSendMessage window = new WndSendMessage();
            window.OnClosing += frmSendMessage_OnClosing;
            window.OnSendReguest += frmSendMessage_OnSendReguest;
            window.OnRaiseError += frmSendMsg_OnRaiseError;
            window.OnHyperLinkClick += frmSendMsg_OnHyperLinkClick;
            window.OnNormalIMMsgSend += frmSendMsg_OnNormalIMMsgSend;
            window.OnTyping += WndSendMessage_OnTyping;
            window.Title = messenger1.GetDisplayName(im, fromloginId);
            window.Tag = fromloginId;
            window.IMCode = im;
            window.SetName = "";
            window.Owner = this;
            window.Show();
            dicMessage.Add(key, window);
            return window;
        }

        /// <summary>Shows each buy/sell call received in the sender's chat window.</summary>
        private void SendOrderMessage(string im, string[] records)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                foreach (string record in records)
                {
                    List<string> item = OrderItem(MessengerRequest.ParseRecord(record));
                    if (item[0].Length > 0) ChatWindow(im, item[0]).BuySellMessage(item);
                }
            }));
        }

        /// <summary>Shows each square-off received in the sender's chat window.</summary>
        private void SendSqrOffOrderMessage(string im, string[] records)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                foreach (string record in records)
                {
                    List<string> item = SqrOffItem(MessengerRequest.ParseRecord(record));
                    if (item[0].Length > 0) ChatWindow(im, item[0]).SquareOffMessage(item);
                }
            }));
        }

        /// <summary>
        /// Collects buy/sell calls sent while the user was away; the tag of each is its exchange
        /// and scrip, for the scrip to open from the offline window.
        /// </summary>
        private void OfflineOrderMessages(string[] records)
        {
            if (lstOfflineOrdermsg == null) lstOfflineOrdermsg = new List<COfflineMsgs>();
            foreach (string record in records)
            {
                Dictionary<string, string> order = MessengerRequest.ParseRecord(record);
                List<string> item = OrderItem(order);
                lstOfflineOrdermsg.Add(new COfflineMsgs
                {
                    LoginName = item[0], DateTime = Field(order, "MsgDateTime", "MsgDate", "DateTime"), Message = record, MessageTag = item[2] + "," + item[3],
                    ActualMsg = item[1] + " " + item[2] + " " + item[3] + "@" + item[4] + " TGT1 " + item[5] + " TGT2 " + item[6] + " SL " + item[7] + " " + item[8]
                });
            }
        }

        private void OfflineSqrOffMessages(string[] records)
        {
            if (lstOfflineSqrOffmsg == null) lstOfflineSqrOffmsg = new List<COfflineMsgs>();
            foreach (string record in records)
            {
                Dictionary<string, string> order = MessengerRequest.ParseRecord(record);
                List<string> item = SqrOffItem(order);
                lstOfflineSqrOffmsg.Add(new COfflineMsgs
                {
                    LoginName = item[0], DateTime = Field(order, "MsgDateTime", "MsgDate", "DateTime"), Message = record, MessageTag = item[1] + "," + item[2],
                    ActualMsg = "Square off " + item[4] + " " + item[1] + " " + item[2] + "@" + item[3] + " " + item[5]
                });
            }
        }

        /// <summary>Opens the chat with the sender of an offline message.</summary>
        private void ReplyOfflineMsg(string IM, string loginId)
        {
            string im = IM == "sski" ? IM : ServiceData.Reference.FetchIMCode(IM);
            ChatWindow(string.IsNullOrEmpty(im) ? IM : im, loginId).Activate();
        }

        /// <summary>Asks the trading screen for a scrip to put in the order being written.</summary>
        private void OpenAddScrip()
        {
            if (bu != null)
                bu(string.Empty);
        }

        /// <summary>
        /// Whether an IM message is live: one stamped at most a minute before the response that
        /// carries it (or not stamped at all); older ones were kept while the user was away.
        /// </summary>
        private bool IsOnlineMsg(string timeStamp, string responseDate)
        {
            return (GetIMMessageTime(responseDate, responseDate) - GetIMMessageTime(timeStamp, responseDate)).TotalMinutes <= 1;
        }

        /// <summary>The message's time; the response's where the message has none, now where neither reads.</summary>
        private DateTime GetIMMessageTime(string timeStamp, string responseDate)
        {
            DateTime time;
            if (DateTime.TryParse(timeStamp, out time) || DateTime.TryParse(responseDate, out time)) return time;
            return DateTime.Now;
        }

        /// <summary>
        /// The server confirms a contact the user asked to add: it joins its group with the
        /// status the record gives.
        /// </summary>
        private void ConfirmFriend(string data)
        {
            Dictionary<string, string> friend = MessengerRequest.ParseRecord(data);
            string friendId = Field(friend, "FriendId", "ID");
            if (friendId.Length == 0) return;
            messenger1.AddContact("Pelralix", "sski", friendId, Field(friend, "GroupName"), Field(friend, "NickName"), Field(friend, "Status").Length == 0 ? "3" : Field(friend, "Status"));
            messenger1.RefreshTreeview();
        }
    }
}
