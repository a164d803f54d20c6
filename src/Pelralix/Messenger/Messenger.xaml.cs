/*
 * Handles the events raised by the embedded messenger control and by the child windows it opens,
 * turning each one into a dialog, a request through msgrProc, or a change to
 * Chat.ServiceData.Reference. Login and logout go through wndIMLogin_OnLoginClick and
 * wndIMLogin_OnLogOutClick. Logout tears the whole messenger down when no service group is left,
 * or when the "sski" service itself is logged out. Single-contact chat windows are kept in
 * dicMessage under the trimmed lower-case contact name, so a repeat request brings back the open
 * window, and their closing events pass the key to RemoveMsgContact. Nearly every handler catches
 * its own exceptions and reports them through RaiseError, or through br for the group and contact
 * dialogs, instead of letting them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Pelralix.AllInOneMessenger;
using Pelralix.Chat;
using Pelralix.Messenger.Properties;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Utility = Pelralix.AllInOneMessenger.Utility;

namespace Pelralix.Messenger
{
    public partial class Messenger : Window
    {
        #region Private Methods

        private void messenger1_OnArchiveSettings()
        {
            try
            {
                var wndSetArch = new WndSettingArchieve();
                wndSetArch.OnRaiseError += wndSetArch_OnRaiseError;
                // The shared field is reassigned from scratch here, so each call starts a fresh
                // path instead of appending more segments to the one left by the previous call.
                ArcSettingfileName = Constants.AppPath + "\\Profile";
                if (!Directory.Exists(ArcSettingfileName))
                    Directory.CreateDirectory(ArcSettingfileName);

                ArcSettingfileName = ArcSettingfileName + "\\" + UserInfo.LoginID;
                if (!Directory.Exists(ArcSettingfileName))
                    Directory.CreateDirectory(ArcSettingfileName);

                // Unlike the two parent folders, this last segment is only added to the path and
                // is not created here.
                ArcSettingfileName += "\\Archive";
                wndSetArch.ArchivePath = ArcSettingfileName;

                wndSetArch.Owner = this;
                wndSetArch.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnConnectionPreference: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void wndSetArch_OnRaiseError(string message)
        {
            RaiseError("WndSettingArch: " + message);
        }

        /// <summary>
        /// Opens a modal login dialog for the named IM service and wires its login, logout, error
        /// and close events back to this window. The dialog is kept in the wndIMLogin field, so
        /// wndIMLogin_OnLogin can flash it later.
        /// </summary>
        public void messenger1_OnMessengerClick(string im)
        {
            try
            {
                if (im == null)
                    return;
                // The check uses ToLower, so "SSKI" or "Sski" also returns without a dialog, the
                // same as a null name.
                if (im.ToLower() == "sski")
                    return;
                wndIMLogin = new WndIMLogin();
                wndIMLogin.OnLoginClick += wndIMLogin_OnLoginClick;
                wndIMLogin.OnLogin += wndIMLogin_OnLogin;
                wndIMLogin.OnLogOutClick += wndIMLogin_OnLogOutClick;
                wndIMLogin.OnRaiseError += wndIMLogin_OnRaiseError;
                wndIMLogin.OnLoginWindowClose += wndIMLogin_OnLoginWindowClose;
                wndIMLogin.ServiceName = im;
                wndIMLogin.Owner = this;
                wndIMLogin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wndIMLogin.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnMessengerClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Takes one queued login request per call and sends it through the same path as a manual
        /// login click. With three queued requests, three OnLogin events are needed to drain the
        /// queue.
        /// </summary>
        private void wndIMLogin_OnLogin()
        {
            try
            {
                if (QLogin.Count > 0)
                {
                    LoginRequest lReq = QLogin.Dequeue();
                    wndIMLogin_OnLoginClick(lReq.UserName, lReq.Password, lReq.VisibleStatus, lReq.IM);
                    // wndIMLogin is set only once a login dialog has been opened, so this check
                    // skips the flash before that.
                    if (wndIMLogin != null)
                        wndIMLogin.PlayIMFlash(true, lReq.IM);
                }
            }
            catch (Exception ex)
            {
                RaiseError("wndIMLogin_OnLogin: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void wndIMLogin_OnLoginWindowClose()
        {
            try
            {
            }
            catch (Exception ex)
            {
                RaiseError("wndIMLogin_OnLoginWindowClose: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void wndIMLogin_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        /// <summary>
        /// The control raises the arguments as (im, user) while the logout handler takes (userID,
        /// im), so they are swapped here.
        /// </summary>
        private void messenger1_OnLogOutIM(string im, string user)
        {
            wndIMLogin_OnLogOutClick(user, im);
        }

        /// <summary>
        /// Removes the service, sends a logout through msgrProc for every service except "sski",
        /// and refreshes the list view. If no service group is left, the messenger is hidden and
        /// fully logged off. If "sski" is logged out while other services remain, each of those is
        /// logged out first through recursive calls, and then the same teardown runs. Example with
        /// "sski" and "X": removing "sski" leaves "X", so the method recurses for "X". That inner
        /// call empties the list and tears down, and the outer call then tears down again.
        /// </summary>
        private void wndIMLogin_OnLogOutClick(string userID, string im)
        {
            try
            {
                Chat.ServiceData.Reference.RemoveService(im);
                // An "sski" logout still removes the service and refreshes the view, but sends
                // nothing through msgrProc.
                if (im.ToLower() != "sski")
                    msgrProc.LogOut(Utility.GetIM(im), userID);

                messenger1.ListViewDetail();
                if (Chat.ServiceData.Reference.lstServicegrp.Count == 0)
                {
                    if (login != null)
                        login.IsMessengerLogin = 0;
                    messenger1.ShowMessenger(false);
                    messenger1_OnLoginOffClick();
                }
                else if (im.ToLower() == "sski")
                {
                    // ToList takes a fixed copy first, so the loop does not walk the service list
                    // while the recursive calls change it.
                    var lstOtherIM = Chat.ServiceData.Reference.lstServicegrp.Where(x => x.ServiceShortName.ToLower() != "sski").ToList();
                    foreach (var ex in lstOtherIM)
                    {
                        wndIMLogin_OnLogOutClick(ex.LoginName, ex.ServiceShortName);
                    }
                    if (login != null)
                        login.IsMessengerLogin = 0;
                    messenger1.ShowMessenger(false);
                    messenger1_OnLoginOffClick();
                }

                // The status text goes to bx whichever branch ran above, including after a full
                // teardown.
                if (bx != null)
                    bx("LogOut Sent for " + userID + " IM: " + Utility.GetIMFullName(im));
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Maps the short IM name with Utility.GetIM and sends the login through msgrProc. This
        /// method has no try/catch, so exceptions go to the caller; wndIMLogin_OnLogin, for one,
        /// catches them.
        /// </summary>
        private void wndIMLogin_OnLoginClick(string userID, string password, string mode, string im)
        {
            msgrProc.Login(Utility.GetIM(im), userID, password, mode);
            if (bx != null)
                bx("Login Sent for " + userID + " IM: " + Utility.GetIMFullName(im));
        }

        /// <summary>
        /// Wraps an OrderReportHeader inside a MessengerHeader, builds a login request with Status
        /// "1" for the current user, and hands its string form to bt. It then sends a contact
        /// status request with "1". For HO users, IsAllClientListCompleted is also set to true
        /// here.
        /// </summary>
        private void messenger1_OnLoginClick(string e)
        {
            try
            {
                string msgID = 10005.ToString();
                // key becomes the MsgUniqueId of the outer header, while the inner header gets its
                // own RequestId from RequestIDGen for transaction code 10005 and exchange "GE".
                string key = RequestIDMsgr.RequestID(UserInfo.LoginID);
                var hdr = new OrderReportHeader
                {
                    SessionId = Constants.SessionID.ToString(),
                    TranCode = msgID,
                    RequestId = RequestIDGen.RequestID(msgID, "GE"),
                    CompressStatus = "U",
                    NoOfRec = "1",
                    TotalNoOfRec = "1",
                    Error = "",
                    Exchange = "GE"
                };

                var msgHdr = new MessengerHeader
                {
                    Header = hdr,
                    Channel = "MSNGR",
                    TransCode = msgID,
                    MsgUniqueId = key,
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

                var req = new MessengerLoginRequest
                {
                    Header = msgHdr,
                    LoginId = UserInfo.LoginID,
                    Status = "1"
                };

                if (bt != null)
                    bt(req.ToString());

                SendContactStatusRequest("1");

                if (UserInfo.UserType == Constants.UserType.HO)
                    IsAllClientListCompleted = true;
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnLoginClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Asks for the text in a modal dialog and sends it to contactNames through SendSMS. The
        /// result string is shown through RaiseError. A null or empty contactNames returns before
        /// any dialog opens.
        /// </summary>
        private void messenger1_OnSendSMSClick(string contactNames)
        {
            try
            {
                if (string.IsNullOrEmpty(contactNames))
                    return;
                var frmmobile = new WndMobileNo();
                frmmobile.OnRaiseError += frmmoblieNo_OnRaiseError;
                frmmobile.Owner = this;
                var result = frmmobile.ShowDialog();
                // ShowDialog returns bool?, so both null and false skip sending. An empty message
                // also sends nothing.
                if (result != null && result.Value)
                {
                    if (!string.IsNullOrEmpty(frmmobile.Message))
                    {
                        string res = Pelralix.TradeTiger.Global.Utility.SendSMS(contactNames, frmmobile.Message);
                        RaiseError("Send SMS: " + res);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        private void frmmoblieNo_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        /// <summary>
        /// Opens a non-modal multi-recipient window for a group. Its display list is the group's
        /// contact nicknames joined with commas, so nicknames A and B give "A,B". The list is empty
        /// when GetGroup returns null.
        /// </summary>
        private void messenger1_OnSendGroupMessageClick(string IM, string groupName)
        {
            try
            {
                if (string.IsNullOrEmpty(groupName))
                    return;

                var wndSendMessageList = new WndSendMessageList();
                wndSendMessageList.OnRaiseError += frmSendMsgList_OnRaiseError;
                wndSendMessageList.OnSendRequest += frmSendMsgList_OnSendRequest;
                wndSendMessageList.OnSendIMRequest += frmSendMsgList_OnSendIMRequest;
                wndSendMessageList.ContactName = "";
                wndSendMessageList.GroupName = groupName;
                wndSendMessageList.IMCode = IM;
                var lstDisplayContacts = new List<string>();
                var list = Chat.Messenger.GetGroup(IM, groupName);
                if (list != null)
                {
                    var lstContacts = from x in list.Contacts select x.CntNickName;
                    lstDisplayContacts.AddRange(lstContacts);
                    wndSendMessageList.DisplayContactNames = string.Join(",", lstDisplayContacts.ToArray());
                }
                else
                    wndSendMessageList.DisplayContactNames = string.Empty;
                wndSendMessageList.Owner = this;
                // Lets the modeless WPF window receive keyboard input when the message loop is run
                // by Windows Forms.
                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(wndSendMessageList);
                wndSendMessageList.Show();
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Sends the message first to every contact of each listed group, then to each listed
        /// contact, always from this user's login ID for that IM. A contact named both in a group
        /// and in the contact list gets the message twice. Exceptions are caught per contact and
        /// per group, so one failure does not stop the rest.
        /// </summary>
        private void frmSendMsgList_OnSendIMRequest(string im, string group, string contacts, string message)
        {
            try
            {
                // RemoveEmptyEntries drops blanks, so "Team," yields only "Team", and an empty
                // string yields no groups at all.
                var splitGroup = group.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string loginID = Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(im);
                foreach (var item in splitGroup)
                {
                    try
                    {
                        // Group names are lower-cased before the lookup. If the lookup gives null,
                        // the .Contacts access throws, the per-group catch reports it, and the
                        // loop moves on to the next group.
                        var lstContact = Chat.ServiceData.Reference.FetchGroupFromService(im, item.ToLower()).Contacts.Select(x => x.ContactName).ToList();
                        foreach (var ex in lstContact)
                        {
                            var cntNickName = ex;
                            try
                            {
                                // TrimEnd removes any run of trailing CR and LF characters, so
                                // "hi\r\n\r\n" is sent as "hi".
                                msgrProc.SendMessage(Utility.GetIM(im), loginID, cntNickName, message.TrimEnd(Environment.NewLine.ToCharArray()));
                            }
                            catch (Exception ex1)
                            {
                                RaiseError("frmBuySellOrder_OnSendIMRequest FOR G1I: " + ex1.Message + "-->" + ex1.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        RaiseError("frmBuySellOrder_OnSendIMRequest FOR G1: " + ex1.Message + "-->" + ex1.StackTrace);
                    }
                }


                // The direct contacts are split the same way and sent one by one, each with its
                // own catch.
                var splitCnt = contacts.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in splitCnt)
                {
                    var cntNickName = item;
                    try
                    {
                        msgrProc.SendMessage(Utility.GetIM(im), loginID, cntNickName, message.TrimEnd(Environment.NewLine.ToCharArray()));
                    }
                    catch (Exception ex)
                    {
                        RaiseError("frmBuySellOrder_OnSendIMRequest [FOR C]: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("frmSendMsgList_OnSendIMRequest: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmSendMsgList_OnSendRequest(string message)
        {
            try
            {
                if (bt != null)
                    bt(message);
            }
            catch (Exception ex)
            {
                RaiseError("frmSendMsgList_OnSendReguest: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmSendMsgList_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        /// <summary>
        /// An empty list returns at once. Exactly one contact reuses or creates a tracked chat
        /// window. Two or more contacts open a new multi-recipient window every time, and that
        /// window is not stored in dicMessage.
        /// </summary>
        private void messenger1_OnSendMessageClick(string IM, List<string> e)
        {
            try
            {
                if (e.Count == 0)
                    return;
                if (e.Count == 1)
                {
                    WndSendMessage wndSendMessage;
                    // The key is trimmed and lower-cased, so " Alice" and "alice" share one
                    // window.
                    if (dicMessage.ContainsKey(e[0].Trim().ToLower()))
                    {
                        wndSendMessage = dicMessage[e[0].Trim().ToLower()];
                        wndSendMessage.Activate();
                        if (wndSendMessage.WindowState == WindowState.Minimized)
                            wndSendMessage.WindowState = WindowState.Normal;
                    }
                    else
                    {
                        wndSendMessage = new WndSendMessage();
                        wndSendMessage.OnClosing += frmSendMsg_OnClosing;
                        wndSendMessage.OnSendReguest += frmSendMsg_OnSendReguest;
                        wndSendMessage.OnRaiseError += frmSendMsg_OnRaiseError;
                        wndSendMessage.OnHyperLinkClick += frmSendMsg_OnHyperLinkClick;
                        wndSendMessage.OnNormalIMMsgSend += frmSendMsg_OnNormalIMMsgSend;
                        wndSendMessage.OnTyping += WndSendMessage_OnTyping;
                        wndSendMessage.IMCode = IM;
                        // The title is also inserted into the offline notice built below.
                        wndSendMessage.Title = messenger1.GetDisplayName(IM, e[0]);
                        if (Directory.Exists(Constants.AppPath + "\\Smileys"))
                            wndSendMessage.SmileyFileName = Constants.AppPath + "\\Smileys";
                        wndSendMessage.Tag = e[0];
                        wndSendMessage.SetName = "";
                        wndSendMessage.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");
                        System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
                        System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(wndSendMessage);
                        var lstGroups = Chat.ServiceData.Reference.FetchGroupFromService(IM);
                        var groups = lstGroups.Where(x => x.IsDefaultGroup == false);
                        if (groups.Count() > 0)
                        {
                            // All non-default groups are searched for the contact's status.
                            var lstContacts = groups.SelectMany(x => x.Contacts);
                            // The contact is matched here by CntNickName, whereas the double-click
                            // handler matches by ContactName.
                            var lstContactsStatus = lstContacts.Where(x => x.CntNickName == e[0]).Select(x => x.Status);
                            // When the contact is in no non-default group, the status is null and
                            // no offline text is set.
                            string status = lstContactsStatus.FirstOrDefault();
                            // In this path the offline notice is only added for the "sski"
                            // service, and only when the contact's status is "3".
                            if (IM.ToLower() == "sski")
                            {
                                if (status == "3")
                                    wndSendMessage.OfflineMessage = @"Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + wndSendMessage.Title + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive your messages after signing in.>>>";
                            }
                        }
                        // If setting the owner throws, the error is swallowed and the window still
                        // opens, just without an owner.
                        try
                        {
                            wndSendMessage.Owner = this;
                        }
                        catch (Exception)
                        {
                        }
                        // This is set before Show(), so the window opens centred on the screen.
                        wndSendMessage.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        wndSendMessage.Show();

                        // The window is recorded only after Show succeeds. If anything above
                        // throws, nothing is stored and the next request builds a new window. The
                        // ContainsKey check above keeps Add from meeting a duplicate key.
                        dicMessage.Add(e[0].Trim().ToLower(), wndSendMessage);
                    }
                }
                else
                {
                    var wndSendMessageList = new WndSendMessageList();
                    wndSendMessageList.OnRaiseError += frmSendMsgList_OnRaiseError;
                    wndSendMessageList.OnSendRequest += frmSendMsgList_OnSendRequest;
                    wndSendMessageList.OnSendIMRequest += frmSendMsgList_OnSendIMRequest;
                    wndSendMessageList.ContactName = string.Join(",", e.ToArray());
                    wndSendMessageList.GroupName = "";
                    wndSendMessageList.IMCode = IM;
                    wndSendMessageList.DisplayContactNames = string.Join(",", e.ToArray());
                    wndSendMessageList.Owner = this;
                    System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(wndSendMessageList);
                    wndSendMessageList.Show();
                }
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnSendMessageClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends a one-to-one IM from this user's login ID for that service, with trailing newline
        /// characters trimmed the same way as for group sends.
        /// </summary>
        private void frmSendMsg_OnNormalIMMsgSend(string IM, string tologinId, string message)
        {
            try
            {
                string loginId = Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(IM);
                msgrProc.SendMessage(Utility.GetIM(IM), loginId, tologinId, message.TrimEnd(Environment.NewLine.ToCharArray()));
            }
            catch (Exception ex)
            {
                RaiseError("SendMessage(IM,LoginID,FriendID,message): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the link text to bw and then calls CallReqSent. A throw from bw skips
        /// CallReqSent.
        /// </summary>
        private void frmSendMsg_OnHyperLinkClick(string message)
        {
            try
            {
                if (bw != null)
                    bw(message);
                CallReqSent();
            }
            catch (Exception ex)
            {
                RaiseError("frmSendMsg_OnHyperLinkClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmSendMsg_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void frmSendMsg_OnClosing(string key)
        {
            RemoveMsgContact(key);
        }

        private void messenger1_OnSendEmailClick(string e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Reuses the add-group dialog for renaming by setting OldGroupName. ServiceName gets the
        /// full IM name from Utility.GetIMFullName.
        /// </summary>
        private void messenger1_OnRenameGroup(string im, string e)
        {
            try
            {
                var addGroup = new WndAddGroup();
                addGroup.OnRaiseError += frmAddGroup_OnRaiseError;
                addGroup.Owner = this;
                addGroup.OldGroupName = e;
                addGroup.IMCode = im;
                addGroup.ServiceName = Utility.GetIMFullName(im);
                addGroup.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// With YesNo buttons, only No cancels. A Yes removes the group straight from the shared
        /// service data without any further check.
        /// </summary>
        private void messenger1_OnDeleteGroup(string im, string e)
        {
            var result = MessageBox.Show(this, "Are you sure want to delete the group '" + e + "'?", "Confirm Delete",
                                         MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.No)
                return;
            Chat.ServiceData.Reference.RemoveGroup(im, e);
        }

        /// <summary>
        /// Errors from the group and contact dialogs are passed to br, when it is set, instead of
        /// RaiseError.
        /// </summary>
        private void frmAddGroup_OnRaiseError(string message)
        {
            if (br != null)
                br(message);
        }

        private void messenger1_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void messenger1_OnClose()
        {
            // closeReason is set before Close() so that it already reads User when the closing
            // handlers run.
            closeReason = CloseReason.User;

            Close();
        }

        /// <summary>
        /// Opens the add-group dialog for service im, setting the short name on the inner control
        /// and showing the full name.
        /// </summary>
        private void messenger1_OnAddGroup(string im)
        {
            try
            {
                var addGroup = new WndAddGroup();
                addGroup.OnRaiseError += frmAddGroup_OnRaiseError;
                addGroup.addGroup1.ServiceShortName = im;
                addGroup.DisplayServiceName = Utility.GetIMFullName(im);
                addGroup.Owner = this;
                addGroup.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// The frmAddContact field is replaced on each call, so it always refers to the most
        /// recently opened add-contact dialog.
        /// </summary>
        private void messenger1_OnAddContacttoGroup(string e)
        {
            try
            {
                frmAddContact = new WndAddContact();
                frmAddContact.OnRaiseError += frmAddContact_OnRaiseError;
                frmAddContact.OnSendRequest += frmAddContact_OnSendRequest;
                frmAddContact.OnSendRequestIM += frmAddContact_OnSendRequestIM;
                frmAddContact.GroupName = e;
                frmAddContact.IsShowOffline = messenger1.GetShowOfflineContactOption();
                frmAddContact.IsNew = true;
                frmAddContact.Owner = this;
                frmAddContact.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Adds FriendID to the forward list under GroupName, together with the invitation message,
        /// from this user's login ID for the IM.
        /// </summary>
        private void frmAddContact_OnSendRequestIM(string IM, string FriendID, string GroupName, string message)
        {
            try
            {
                string loginId = Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(IM);
                msgrProc.AddFriend(Utility.GetIM(IM), loginId, FriendID, AllInOneMessenger.Constants.FriendShipType.ForwardList, GroupName, message);
            }
            catch (Exception ex)
            {
                RaiseError("frmAddContact_OnSendRequestIM: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmAddContact_OnSendRequest(string message)
        {
            try
            {
                if (bt != null)
                    bt(message);
            }
            catch (Exception ex)
            {
                RaiseError("frmAddContact_OnSendRequest: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmAddContact_OnRaiseError(string message)
        {
            if (br != null)
                br(message);
        }

        /// <summary>
        /// Same as the group variant, but here the IM is also preset on the dialog.
        /// </summary>
        private void messenger1_OnAddContact(string IM, string GroupName)
        {
            try
            {
                frmAddContact = new WndAddContact();
                frmAddContact.OnRaiseError += frmAddContact_OnRaiseError;
                frmAddContact.OnSendRequest += frmAddContact_OnSendRequest;
                frmAddContact.OnSendRequestIM += frmAddContact_OnSendRequestIM;
                frmAddContact.Owner = this;
                frmAddContact.IsShowOffline = messenger1.GetShowOfflineContactOption();
                frmAddContact.IsNew = true;
                frmAddContact.IM = IM;
                frmAddContact.GroupName = GroupName;
                frmAddContact.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Opens a modal dialog that edits the given contact object.
        /// </summary>
        private void messenger1_OnEditContact(CContact e)
        {
            try
            {
                var editContact = new WndEditContact();
                editContact.OnRaiseError += frmEditContact_OnRaiseError;
                editContact.Contact = e;
                editContact.Owner = this;

                editContact.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        private void frmEditContact_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void messenger1_OnGroupNodeDoubleClick(CGroup e)
        {
        }

        /// <summary>
        /// Works like the single-contact path of messenger1_OnSendMessageClick, with four
        /// differences. It keys by ContactName, wires the frmSendMessage_* closing and send
        /// handlers, sets Contact on the window, and adds the offline notice for status "3" on any
        /// IM, not only "sski".
        /// </summary>
        private void messenger1_OnContactNodeDoubleClick(string IM, CContact e)
        {
            WndSendMessage wndSendMessage = null;
            try
            {
                if (dicMessage.ContainsKey(e.ContactName.Trim().ToLower()))
                {
                    wndSendMessage = dicMessage[e.ContactName.Trim().ToLower()];
                    wndSendMessage.Activate();
                    if (wndSendMessage.WindowState == WindowState.Minimized)
                        wndSendMessage.WindowState = WindowState.Normal;
                }
                else
                {
                    wndSendMessage = new WndSendMessage();
                    wndSendMessage.OnClosing += frmSendMessage_OnClosing;
                    wndSendMessage.OnSendReguest += frmSendMessage_OnSendReguest;
                    wndSendMessage.OnRaiseError += frmSendMsg_OnRaiseError;
                    wndSendMessage.OnHyperLinkClick += frmSendMsg_OnHyperLinkClick;
                    wndSendMessage.OnNormalIMMsgSend += frmSendMsg_OnNormalIMMsgSend;
                    wndSendMessage.OnTyping += WndSendMessage_OnTyping;
                    wndSendMessage.Title = messenger1.GetDisplayName(IM, e.ContactName);
                    wndSendMessage.Tag = e.ContactName;
                    wndSendMessage.IMCode = IM;
                    if (Directory.Exists(Constants.AppPath + "\\Smileys"))
                        wndSendMessage.SmileyFileName = Constants.AppPath + "\\Smileys";
                    wndSendMessage.Contact = e;
                    wndSendMessage.SetName = "";
                    wndSendMessage.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");
                    System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
                    System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(wndSendMessage);
                    // Groups come from GetGroup here, not straight from Chat.ServiceData.Reference
                    // as in the send-message path.
                    var lstGroups = GetGroup(IM);
                    var groups = lstGroups.Where(x => x.IsDefaultGroup == false);
                    if (groups.Count() > 0)
                    {
                        var lstContacts = groups.SelectMany(x => x.Contacts);
                        var lstContactsStatus = lstContacts.Where(x => x.ContactName == e.ContactName).Select(x => x.Status);
                        // When the contact is in no non-default group, the status is null and no
                        // offline text is set.
                        string status = lstContactsStatus.FirstOrDefault();
                        if (status == "3")
                            wndSendMessage.OfflineMessage = @"Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + wndSendMessage.Title + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive your messages after signing in.>>>";
                    }
                    try
                    {
                        wndSendMessage.Owner = this;
                    }
                    catch (Exception)
                    {
                    }
                    wndSendMessage.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    wndSendMessage.Show();
                    
                    // The window is stored only after Show succeeds, under the same trimmed
                    // lower-case key that was checked above.
                    dicMessage.Add(e.ContactName.Trim().ToLower(), wndSendMessage);
                }
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnContactNodeDoubleClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmSendMessage_OnClosing(string key)
        {
            RemoveMsgContact(key);
        }

        /// <summary>
        /// Codes 1 and 2 are kept as they are, and any other value is treated as 3. bp first gets
        /// the raw code, and then messenger1_OnIMStatusChange calls bp again with the mapped one.
        /// Tracing e = 5: bp(5) runs, the invisible menu click runs, then OnIMStatusChange("sski",
        /// "3") clicks invisible again and calls bp(3).
        /// </summary>
        private void messenger1_OnStatusChanged(int e)
        {
            try
            {
                if (bp != null)
                    bp(e);
                switch (e)
                {
                    case 1:
                        availableMsgrmnuItem_Click(null, null);
                        messenger1_OnIMStatusChange("sski", "1");
                        break;

                    case 2:
                        busyMsgrmnuItem_Click(null, null);
                        messenger1_OnIMStatusChange("sski", "2");
                        break;

                    default:
                        invisibleMsgrmnuItem_Click(null, null);
                        messenger1_OnIMStatusChange("sski", "3");
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnStatusChanged: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores the status on the service record first, so it is kept even if a later step
        /// throws. For "sski" the menu state and bp are updated. Any other service is changed
        /// through msgrProc.ChangeStatus. A non-numeric status makes Convert.ToInt32 throw, and the
        /// inner catch reports it.
        /// </summary>
        private void messenger1_OnIMStatusChange(string im, string status)
        {
            try
            {
                try
                {
                    Chat.ServiceData.Reference.FetchService(im).OnlineStatus = status;
                    if (im.ToLower() == "sski")
                    {
                        switch (status)
                        {
                            case "1":
                                availableMsgrmnuItem_Click(null, null);
                                break;
                            case "2":
                                busyMsgrmnuItem_Click(null, null);
                                break;
                            default:
                                invisibleMsgrmnuItem_Click(null, null);
                                break;
                        }
                        if (bp != null)
                            bp(Convert.ToInt32(status) > 2 ? 3 : Convert.ToInt32(status));
                    }
                    else
                    {
                        msgrProc.ChangeStatus(Utility.GetIM(im), AllInOneMessenger.Utility.GetMessengerStatus(Convert.ToInt32(status)));
                    }
                }
                catch (Exception ex)
                {
                    RaiseError("messenger1_OnStatusChanged: " + ex.Message + "-->" + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnIMStatusChange: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void messenger1_OnLoginOffClick()
        {
            // This is set outside the try, so closeMessenger is false even when a later step
            // throws.
            closeMessenger = false;
            try
            {
                // If ClearAll throws, both bq and the switch to the offline tray icon are skipped.
                ClearAll();
                if (bq != null)
                    bq();
                extendNotifyIcon.targetNotifyIcon.Icon = Properties.Resources.tboffline;
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnLoginOffClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion Private Methods
    }
}
