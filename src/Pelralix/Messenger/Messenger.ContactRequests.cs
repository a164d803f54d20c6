/*
 * Builds outbound messenger requests for contact and group changes, and handles inbound contact
 * notifications for the Messenger window. The three private request builders each fill an
 * OrderReportHeader, wrap it in a MessengerHeader, attach a payload and return the payload's
 * ToString text; RenameGroup hands one of them to the bt delegate for sending. The inbound
 * handlers split pipe-delimited "key=value" text by field position, update messenger1 and
 * Pelralix.Chat.ServiceData.Reference, and open or refresh WPF windows, switching to the
 * Dispatcher thread when called from another thread. Chat windows are shared through dicMessage,
 * keyed by the trimmed, lower-cased login id, so status updates and incoming messages reach the
 * same open window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pelralix.TradeTiger.Global;
using Pelralix.Chat;
using System.Threading;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using Pelralix.AllInOneMessenger;
using Utility = Pelralix.AllInOneMessenger.Utility;
using System.Xml.Serialization;


using System.IO;


namespace Pelralix.Messenger
{
    public partial class Messenger : Window
    {
        /// <summary>
        /// Copy contact Request
        /// </summary>
        /// <param name="FriendId"></param>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        private string CopyContactRequest(string FriendId, string GroupName)
        {
            // request stays null until every header field is set. If any step before the
            // assignment below throws, the method returns string.Empty instead of request text, so
            // callers must be ready to receive an empty string.
            Pelralix.Chat.MessengerCopyContact request = null;
            try
            {
                // The transaction code marks the kind of request: copy uses 10013, move 10014 and
                // edit-group 10015 in this file. The same string is written into both header
                // levels so the two levels always agree.
                string TransCode = 10013.ToString();
                // MsgUniqueid is derived from the current login id through RequestIDMsgr. The
                // inner header's RequestId comes from a separate generator that is keyed by the
                // transaction code and "GE".
                string MsgUniqueid = Pelralix.TradeTiger.Global.RequestIDMsgr.RequestID(Pelralix.TradeTiger.Global.UserInfo.LoginID);

                // The inner header carries the session id, the transaction code and the request
                // id. Its record count and total record count are both fixed at one.
                OrderReportHeader header = new OrderReportHeader();
                header.SessionId = Pelralix.TradeTiger.Global.Constants.SessionID.ToString();
                header.TranCode = TransCode;
                header.RequestId = Pelralix.TradeTiger.Global.RequestIDGen.RequestID(TransCode, "GE");
                header.CompressStatus = "U";
                header.NoOfRec = "1";
                header.TotalNoOfRec = "1";
                header.Error = "";
                header.Exchange = "GE";

                // The outer header wraps the inner one, repeats the transaction code, and adds the
                // "MSNGR" channel and the message unique id. The remaining flags are constant
                // strings, set the same way in every builder in this file.
                MessengerHeader msgHeader = new MessengerHeader();
                msgHeader.Header = header;
                msgHeader.Channel = "MSNGR";
                msgHeader.TransCode = TransCode;
                msgHeader.MsgUniqueId = MsgUniqueid;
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

                // The payload names the logged-in sender, the friend to copy and the group to copy
                // the friend into. Unlike the move request, it carries no source group.
                request = new Pelralix.Chat.MessengerCopyContact();
                request.Header = msgHeader;
                request.LoginId = Pelralix.TradeTiger.Global.UserInfo.LoginID;
                request.FriendId = FriendId;
                request.NewGroupName = GroupName;
            }
            catch (Exception ex)
            {
                // The text names the builder and includes the message and the stack trace, so a
                // RaiseError log shows which request failed to build.
                RaiseError("CopyContactRequest: " + ex.Message + " --> " + ex.StackTrace);
            }
            if (request != null)
                return request.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Edit Group Request
        /// </summary>
        /// <param name="oldGrpName"></param>
        /// <param name="newGrpName"></param>
        /// <returns></returns>
        private string EditGroupRequest(string oldGrpName, string newGrpName)
        {
            Pelralix.Chat.MessengerEditGroup request = null;
            try
            {
                // The header steps below repeat those of CopyContactRequest. Only the transaction
                // code and the payload type differ.
                string TransCode = 10015.ToString();
                string MsgUniqueid = Pelralix.TradeTiger.Global.RequestIDMsgr.RequestID(Pelralix.TradeTiger.Global.UserInfo.LoginID);

                OrderReportHeader header = new OrderReportHeader();
                header.SessionId = Pelralix.TradeTiger.Global.Constants.SessionID.ToString();
                header.TranCode = TransCode;
                header.RequestId = Pelralix.TradeTiger.Global.RequestIDGen.RequestID(TransCode, "GE");
                header.CompressStatus = "U";
                header.NoOfRec = "1";
                header.TotalNoOfRec = "1";
                header.Error = "";
                header.Exchange = "GE";

                MessengerHeader msgHeader = new MessengerHeader();
                msgHeader.Header = header;
                msgHeader.Channel = "MSNGR";
                msgHeader.TransCode = TransCode;
                msgHeader.MsgUniqueId = MsgUniqueid;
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

                // The payload carries both the old and the new group name for the logged-in user.
                request = new Pelralix.Chat.MessengerEditGroup();
                request.Header = msgHeader;
                request.LoginId = Pelralix.TradeTiger.Global.UserInfo.LoginID;
                request.OldGrpName = oldGrpName;
                request.NewGrpName = newGrpName;
            }
            catch (Exception ex)
            {
                RaiseError("EditGroupRequest: " + ex.Message + " --> " + ex.StackTrace);
            }
            if (request != null)
                return request.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Move Contact Request
        /// </summary>
        /// <param name="FriendId"></param>
        /// <param name="OldGroupName"></param>
        /// <param name="NewGroupName"></param>
        /// <returns></returns>
        private string MoveContactRequest(string FriendId, string OldGroupName, string NewGroupName)
        {
            Pelralix.Chat.MessengerMoveContact request = null;
            try
            {
                // The header construction matches the other two builders. Only the code 10014 and
                // the payload differ.
                string TransCode = 10014.ToString();
                string MsgUniqueid = Pelralix.TradeTiger.Global.RequestIDMsgr.RequestID(Pelralix.TradeTiger.Global.UserInfo.LoginID);

                OrderReportHeader header = new OrderReportHeader();
                header.SessionId = Pelralix.TradeTiger.Global.Constants.SessionID.ToString();
                header.TranCode = TransCode;
                header.RequestId = Pelralix.TradeTiger.Global.RequestIDGen.RequestID(TransCode, "GE");
                header.CompressStatus = "U";
                header.NoOfRec = "1";
                header.TotalNoOfRec = "1";
                header.Error = "";
                header.Exchange = "GE";

                MessengerHeader msgHeader = new MessengerHeader();
                msgHeader.Header = header;
                msgHeader.Channel = "MSNGR";
                msgHeader.TransCode = TransCode;
                msgHeader.MsgUniqueId = MsgUniqueid;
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

                // A move names the friend, the group it is in now and the group it goes to. A
                // copy, by contrast, carries only the target group.
                request = new Pelralix.Chat.MessengerMoveContact();
                request.Header = msgHeader;
                request.LoginId = Pelralix.TradeTiger.Global.UserInfo.LoginID;
                request.FriendId = FriendId;
                request.OldGroupName = OldGroupName;
                request.NewGroupName = NewGroupName;
            }
            catch (Exception ex)
            {
                RaiseError("MoveContactRequest: " + ex.Message + " --> " + ex.StackTrace);
            }
            if (request != null)
                return request.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Editing contacts
        /// </summary>
        /// <param name="IM"></param>
        /// <param name="oldContact"></param>
        /// <param name="newContact"></param>
        public void EditContacts(string IM, CContact oldContact, CContact newContact)
        {
            try
            {
                // This call goes straight to messenger1. Any exception is reported as its full
                // ToString text and then swallowed, and the method returns nothing, so callers
                // cannot tell whether the edit happened.
                messenger1.EditContact(IM, oldContact, newContact);
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Adding group
        /// </summary>
        /// <param name="im"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool AddGroup(string im, string group)
        {
            try
            {
                // Resolves the user's own login id for the given IM short name. msgrProc.AddGroup
                // registers the group under that account with GroupType.UserDefine, passing the
                // group name both as the group and as the last argument.
                string loginid = Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(im);
                msgrProc.AddGroup(Utility.GetIM(im), loginid, group, Pelralix.AllInOneMessenger.Constants.GroupType.UserDefine, "", group);

                // issuccess reflects only the ServiceData update; msgrProc.AddGroup above has
                // already run either way. The contact list view is rebuilt only when this update
                // succeeds.
                bool issuccess = Pelralix.Chat.ServiceData.Reference.AddGroupInIM(Utility.GetIMFullName(im), im, group);
                if (issuccess)
                    messenger1.ListViewDetail();
                return issuccess;
            }
            catch (Exception ex)
            {
                RaiseError("AddGroup(im,group): " + ex.Message + "-->" + ex.StackTrace);
                // Any exception from the steps above yields false after logging. A caller cannot
                // tell which step failed or whether msgrProc was already updated.
                return false;
            }
        }

        /// <summary>
        /// Renaming group
        /// </summary>
        /// <param name="imCode"></param>
        /// <param name="oldgroup"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool RenameGroup(string imCode, string oldgroup, string group)
        {
            try
            {
                // For "sski", the rename goes out as an EditGroupRequest through bt. When bt is
                // null, nothing is sent, but the local rename below still runs.
                if (imCode == "sski")
                {
                    if (bt != null)
                        bt(EditGroupRequest(oldgroup, group));

                }
                else
                {
                    // Other IMs reuse msgrProc.AddGroup with GroupType.Rename. In that call
                    // oldgroup is passed as the group and the new name as the last argument.
                    msgrProc.AddGroup(Utility.GetIM(imCode), Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(imCode), oldgroup, Pelralix.AllInOneMessenger.Constants.GroupType.Rename, "", group);
                }
                // Both branches end here. The returned result comes only from
                // messenger1.RenameGroup, not from the send step above.
                bool issuccess = messenger1.RenameGroup(imCode, oldgroup, group);
                return issuccess;
            }
            catch (Exception ex)
            {
                RaiseError("RenameGroup: " + ex.Message + "-->" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Send Approve Request
        /// </summary>
        /// <param name="request"></param>
        public void SendApproveReq(string request)
        {
            try
            {
                // bt is optional. When no handler is attached, the request text is dropped without
                // an error.
                if (bt != null)
                    bt(request);
            }
            catch (Exception ex)
            {
                RaiseError("SendApproveReq(string): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds clientinfo to list.
        /// </summary>
        /// <param name="data"></param>
        private void AddClientList(string data)
        {
            try
            {
                // The fields are read by position: group, contact name, status, accepted flag,
                // nickname. Only the text after the first '=' in each field is kept. For example,
                // "a=Friends|b=bob|c=4|d=Y|e=Bob" gives group "Friends", name "bob", status "3"
                // and nickname "Bob", while "e=A=B" would give nickname "A". With fewer than five
                // fields nothing is added and no error is raised.
                string[] strFriend = data.Split("|".ToCharArray());
                if (strFriend.Length >= 5)
                {
                    CContact newContact = new CContact();
                    newContact.GroupName = strFriend[0].Split("=".ToCharArray())[1];
                    newContact.Accepted = strFriend[3].Split("=".ToCharArray())[1];

                    // A pending contact (flag "p", trimmed, any case) always gets status "3" and
                    // its status field is ignored. Otherwise "4" is mapped to "3" and every other
                    // value passes through unchanged.
                    if (newContact.Accepted.Trim().ToLower().Equals("p"))
                    {
                        newContact.ContactName = strFriend[1].Split("=".ToCharArray())[1];
                        newContact.Status = "3";
                    }
                    else
                    {
                        newContact.ContactName = strFriend[1].Split("=".ToCharArray())[1];
                        newContact.Status = strFriend[2].Split("=".ToCharArray())[1] == "4" ? "3" : strFriend[2].Split("=".ToCharArray())[1];
                    }

                    newContact.NickName = strFriend[4].Split("=".ToCharArray())[1];
                    // Contacts added here are tagged with the lower-cased IM name "pelralix". The
                    // show-offline option is copied from messenger1 at the time of adding.
                    newContact.IM = "Pelralix".ToLower();
                    newContact.ShowOffline = messenger1.GetShowOfflineContactOption();
                    messenger1.AddClientList(newContact.GroupName, newContact);
                }
            }
            catch (Exception ex)
            {
                RaiseError("AddClientList data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Updates the status(like online, offline) of clients.
        /// </summary>
        /// <param name="data"></param>
        private void UpdateStatus(string data)
        {
            try
            {
                // RemoveEmptyEntries keeps positions stable when the text holds stray "||" pairs.
                // The first field is the friend id and the second is the status. A field without
                // '=' throws IndexOutOfRangeException, which the catch below logs together with
                // the raw data.
                string[] strFriend = data.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string friendId = strFriend[0].Split("=".ToCharArray())[1];
                string strStatus = strFriend[1].Split("=".ToCharArray())[1];
                // cstatus is read before messenger1.UpdateStatus is called. The comparison below
                // therefore uses the value fetched before this update.
                var cstatus = Pelralix.Chat.ServiceData.Reference.FetchContactStatus("sski".ToLower(), friendId);

                messenger1.UpdateStatus("sski".ToLower(), friendId, strStatus);
                // The popup appears only when three things hold: the fetched status is not "2",
                // the friend exists in the "sski" list, and the status has changed. The popup maps
                // "4" to "3", as AddClientList does.
                if (cstatus != "2")
                {
                    if (Pelralix.Chat.ServiceData.Reference.IsContactExistsinIM("sski".ToLower(), friendId))
                    {
                        if (cstatus != strStatus)
                        {
                            popAlert.DisplayText(new PopupItem() { ContactName = friendId, IM = "sski", Status = strStatus == "4" ? "3" : strStatus });
                        }
                    }
                }

                // The open chat window is found by the trimmed, lower-cased friend id, the same
                // key SendMessage stores, so " Bob" and "bob" reach one window. With no open
                // window, only the list and the popup are affected.
                string displayName = messenger1.GetDisplayName("sski", friendId);
                string _status = strStatus;
                WndSendMessage window = null;
                if (dicMessage.ContainsKey(friendId.Trim().ToLower()))
                {
                    window = dicMessage[friendId.Trim().ToLower()];
                    // A WPF window may only be touched on its dispatcher thread. Dispatcher.Invoke
                    // runs the delegate there synchronously, and both branches do the same work.
                    if (this.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            // Status "1" adds a signed-back-in line stamped with the local time,
                            // and "3" or "4" adds the offline line. Any other status sets no text.
                            // The formatting markers inside these strings go to OfflineMessage
                            // unchanged.
                            if (_status == "1")
                                window.OfflineMessage = "Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + displayName + " has signed back in (" + DateTime.Now.ToString() + ")>>>";
                            else if (_status == "3" || _status == "4")
                                window.OfflineMessage = "Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + displayName + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive your messages after signing in.>>>";

                            // The window is activated, and restored if minimized, even when no
                            // line was set above.
                            window.Activate();
                            if (window.WindowState == System.Windows.WindowState.Minimized)
                                window.WindowState = System.Windows.WindowState.Normal;
                        }));
                    }
                    else
                    {
                        if (_status == "1")
                            window.OfflineMessage = "Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + displayName + " has signed back in (" + DateTime.Now.ToString() + ")>>>";
                        else if (_status == "3" || _status == "4")
                            window.OfflineMessage = "Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + displayName + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive your messages after signing in.>>>";

                        window.Activate();
                        if (window.WindowState == System.Windows.WindowState.Minimized)
                            window.WindowState = System.Windows.WindowState.Normal;
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("UpdateStatus data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Updates cleint status.
        /// </summary>
        /// <param name="data"></param>
        private void UpdateClientStatus(string data)
        {
            try
            {
                // The input holds many rows separated by Constants.RecordDelimiter, each shaped
                // like the input of UpdateStatus. Empty rows are skipped.
                string[] strData = data.Split(Pelralix.TradeTiger.Global.Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strstatus in strData)
                {
                    // Each row has its own try, so a malformed row is logged with its own text and
                    // the remaining rows are still processed.
                    try
                    {
                        string[] strFriend = strstatus.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        string friendId = strFriend[0].Split("=".ToCharArray())[1];
                        string strStatus = strFriend[1].Split("=".ToCharArray())[1];


                        // Unlike UpdateStatus, this changes only the contact list. It shows no
                        // popup and touches no chat window.
                        messenger1.UpdateStatus("sski", friendId, strStatus);
                    }
                    catch (Exception ex)
                    {
                        RaiseError("UpdateClientStatus data FOR row: " + strstatus + " Message: " + ex.Message + " --> " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("UpdateClientStatus data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Request For Accepting Contact.
        /// </summary>
        /// <param name="data"></param>
        private void ApproveContact(string data)
        {
            try
            {
                // Three positional fields are read: contact id, message and status. They become
                // the RequestID, Description and OnlineStatus of the approval window. Fewer than
                // three fields, or a field without '=', throws and is logged.
                string[] strData = data.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string contactId = strData[0].Split("=".ToCharArray())[1];
                string cmessage = strData[1].Split("=".ToCharArray())[1];
                string cstatus = strData[2].Split("=".ToCharArray())[1];

                // The approval window must be created on the dispatcher thread. The branch below
                // does the same setup directly when the call is already on that thread.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        WndApproveContact frmApproveContact = new WndApproveContact();
                        // Errors raised by the approval window are routed to this window's
                        // RaiseError through frmApproveContact_OnRaiseError.
                        frmApproveContact.OnRaiseError += new WndApproveContact.OnRaiseErrorHandler(frmApproveContact_OnRaiseError);
                        frmApproveContact.IMCode = "sski";
                        frmApproveContact.LoginName = login.LoginName;
                        frmApproveContact.RequestID = contactId;
                        frmApproveContact.Description = cmessage;
                        frmApproveContact.OnlineStatus = cstatus;
                        // Owner ties the window to the main messenger window.
                        // EnableModelessKeyboardInterop lets a modeless WPF window receive
                        // keyboard input alongside a Windows Forms message loop, and Show returns
                        // without waiting.
                        frmApproveContact.Owner = this;
                        System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmApproveContact);
                        frmApproveContact.Show();
                    }));
                }
                else
                {
                    WndApproveContact frmApproveContact = new WndApproveContact();
                    frmApproveContact.OnRaiseError += new WndApproveContact.OnRaiseErrorHandler(frmApproveContact_OnRaiseError);
                    frmApproveContact.IMCode = "sski";
                    frmApproveContact.LoginName = login.LoginName;
                    frmApproveContact.RequestID = contactId;
                    frmApproveContact.Description = cmessage;
                    frmApproveContact.OnlineStatus = cstatus;
                    frmApproveContact.Owner = this;
                    System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmApproveContact);
                    frmApproveContact.Show();
                }

            }
            catch (Exception ex)
            {
                RaiseError("ApproveContact data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards an approval window's error text unchanged to RaiseError.
        /// </summary>
        private void frmApproveContact_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void ContactAcceptDenied(string data)
        {
            try
            {

                // Four positional fields are read: contact id, message, accepted flag and online
                // flag. A missing field or a field without '=' throws, and the catch logs the raw
                // data.
                string[] strData = data.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string deniedId = strData[0].Split("=".ToCharArray())[1];
                string cmessage = strData[1].Split("=".ToCharArray())[1];
                string cAcceptedFlag = strData[2].Split("=".ToCharArray())[1];
                string cOnlineFlag = strData[3].Split("=".ToCharArray())[1];

                string displayName = string.Empty;
                // Flag "r" (trimmed, any case) builds a denial line. The display name is read from
                // messenger1 before the contact is removed from its group in ServiceData. An empty
                // name falls back to the raw id.
                if (cAcceptedFlag.Trim().ToLower().Equals("r"))
                {
                    displayName = messenger1.GetDisplayName("sski", deniedId);
                    Pelralix.Chat.ServiceData.Reference.RemoveContactinGroup("sski", deniedId);
                    if (string.IsNullOrEmpty(displayName))
                        displayName = deniedId + " has denied your request to add them to your Messenger List.";
                    else
                        displayName = displayName + " has denied your request to add them to your Messenger List.";
                }
                else if (cAcceptedFlag.Trim().ToLower().Equals("y"))
                {
                    // Flag "y" first updates the contact in messenger1 with the accepted and
                    // online flags, then builds an acceptance line. Any other flag returns with no
                    // window.
                    messenger1.EditContact("Pelralix", deniedId, cAcceptedFlag, cOnlineFlag, "");
                    displayName = messenger1.GetDisplayName("sski", deniedId);
                    if (string.IsNullOrEmpty(displayName))
                        displayName = deniedId + " has accepted your request to add them to your Messenger List.";
                    else
                        displayName = displayName + " has accepted your request to add them to your Messenger List.";
                }
                else
                    return;


                // DeniedID receives the whole sentence built above, not just the id. The other
                // branch repeats the same setup when the call is already on the dispatcher thread.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        WndContactDenied frmContactDenied = new WndContactDenied();
                        frmContactDenied.OnRaiseError += new WndContactDenied.OnRaiseErrorHandler(frmContactDenied_OnRaiseError);
                        frmContactDenied.DeniedID = displayName;
                        frmContactDenied.Message = cmessage;

                        // The title is chosen by upper-casing the flag and comparing it with "Y".
                        if (cAcceptedFlag.ToUpper() == "Y")
                            frmContactDenied.Title = "Add Contact Request Accepted";
                        else
                            frmContactDenied.Title = "Add Contact Request Denied";

                        frmContactDenied.Owner = this;
                        System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmContactDenied);
                        frmContactDenied.Show();
                    }));
                }
                else
                {
                    WndContactDenied frmContactDenied = new WndContactDenied();
                    frmContactDenied.OnRaiseError += new WndContactDenied.OnRaiseErrorHandler(frmContactDenied_OnRaiseError);
                    frmContactDenied.DeniedID = displayName;
                    frmContactDenied.Message = cmessage;

                    if (cAcceptedFlag.ToUpper() == "Y")
                        frmContactDenied.Title = "Add Contact Request Accepted";
                    else
                        frmContactDenied.Title = "Add Contact Request Denied";

                    frmContactDenied.Owner = this;
                    System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmContactDenied);
                    frmContactDenied.Show();
                }
            }
            catch (Exception ex)
            {
                RaiseError("ContactAcceptDenied data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards a result window's error text unchanged to RaiseError.
        /// </summary>
        private void frmContactDenied_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void SendMessage(string IM, string data)
        {
            try
            {
                // The fields are read by position: the sender login id at index 2 and the message
                // at index 3. Input with fewer than five fields is ignored without an error. For
                // example, "x|y|bob|hi|z" opens or updates bob's window with "hi".
                string[] fieldarray = data.Split("|".ToCharArray());
                if (fieldarray.Length < 5)
                    return;
                string fromloginId = fieldarray[2];
                string message = fieldarray[3];
                // The display name is always looked up under "sski", whatever IM is passed. The IM
                // argument is used only when a new window is created.
                string displayName = messenger1.GetDisplayName("sski", fromloginId);
                WndSendMessage window = null;


                // For an already open window, the message is set only when it is non-empty. The
                // window is then activated and restored if minimized.
                if (dicMessage.ContainsKey(fromloginId.Trim().ToLower()))
                {
                    window = dicMessage[fromloginId.Trim().ToLower()];

                    if (this.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            if (!string.IsNullOrEmpty(message))
                                window.Message = message;
                            window.Activate();
                            if (window.WindowState == System.Windows.WindowState.Minimized)
                                window.WindowState = System.Windows.WindowState.Normal;
                        }));
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(message))
                            window.Message = message;
                        window.Activate();
                        if (window.WindowState == System.Windows.WindowState.Minimized)
                            window.WindowState = System.Windows.WindowState.Normal;
                    }
                }
                else
                {
                    // A new chat window is created, wired and shown on the dispatcher thread. The
                    // else branch below repeats the same steps when the call is already on that
                    // thread.
                    if (this.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            window = new WndSendMessage();
                            // Wires the window's events for closing, sending, errors, hyperlink
                            // clicks, normal IM sends and typing. Typing goes to
                            // WndSendMessage_OnTyping, which forwards it to msgrProc.
                            window.OnClosing += new WndSendMessage.OnRaiseCloseHandler(frmSendMessage_OnClosing);
                            window.OnSendReguest += new WndSendMessage.OnSendReqHandler(frmSendMessage_OnSendReguest);
                            window.OnRaiseError += new WndSendMessage.OnRaiseErrorHandler(frmSendMsg_OnRaiseError);
                            window.OnHyperLinkClick += new WndSendMessage.OnHyperLinkHandler(frmSendMsg_OnHyperLinkClick);
                            window.OnNormalIMMsgSend += new WndSendMessage.OnSendasNormalIMHandler(frmSendMsg_OnNormalIMMsgSend);
                            window.OnTyping += new WndSendMessage.OnTypingIMHandler(WndSendMessage_OnTyping);
                            window.Title = displayName;
                            window.Tag = fromloginId;
                            window.IMCode = IM;

                            // The smiley folder is assigned only when it exists under AppPath.
                            // Otherwise SmileyFileName is left unset.
                            if (Directory.Exists(Pelralix.TradeTiger.Global.Constants.AppPath + @"\Smileys"))
                                window.SmileyFileName = Pelralix.TradeTiger.Global.Constants.AppPath + @"\Smileys";

                            window.SetName = "";
                            window.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");
                            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;

                            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(window);

                            // Looks up the sender in the first "sski" group named
                            // Constants.Konnect. When the sender's status there is "3", the
                            // offline line is set before any message shows. A missing group or
                            // sender leaves no line, since FirstOrDefault yields null.
                            var contacts = GetGroup("sski");
                            var cresult = from c in contacts where c.GroupName == Pelralix.TradeTiger.Global.Constants.Konnect select c;
                            if (cresult.Count() > 0)
                            {
                                var _contacts = cresult.ElementAt(0).Contacts;
                                var statusResult = from status in _contacts where status.ContactName == fromloginId select status.Status;
                                string statusvalue = statusResult.FirstOrDefault();
                                if (statusvalue == "3")
                                    window.OfflineMessage="Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + displayName + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive your messages after signing in.>>>";
                            }

                            if (!string.IsNullOrEmpty(message))
                                window.Message = message;

                            // Any exception from setting Owner is swallowed, so the window is
                            // still shown, just without an owner.
                            try
                            {
                                window.Owner = this;
                            }
                            catch (Exception)
                            {
                            }
                            // This is set before Show, so the window first appears centred on
                            // the screen.
                            window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                            window.Show();

                            // The window is registered after Show under the same normalized key
                            // used for lookups, so later messages and status updates reuse it.
                            // Dictionary.Add throws if that key is already present.
                            dicMessage.Add(fromloginId.Trim().ToLower(), window);
                        }));
                    }
                    else
                    {
                        window = new WndSendMessage();
                        window.OnClosing += new WndSendMessage.OnRaiseCloseHandler(frmSendMessage_OnClosing);
                        window.OnSendReguest += new WndSendMessage.OnSendReqHandler(frmSendMessage_OnSendReguest);
                        window.OnRaiseError += new WndSendMessage.OnRaiseErrorHandler(frmSendMsg_OnRaiseError);
                        window.OnHyperLinkClick += new WndSendMessage.OnHyperLinkHandler(frmSendMsg_OnHyperLinkClick);
                        window.OnNormalIMMsgSend += new WndSendMessage.OnSendasNormalIMHandler(frmSendMsg_OnNormalIMMsgSend);
                        window.OnTyping += new WndSendMessage.OnTypingIMHandler(WndSendMessage_OnTyping);
                        window.Title = displayName;
                        window.Tag = fromloginId;
                        window.IMCode = IM;

                        if (Directory.Exists(Pelralix.TradeTiger.Global.Constants.AppPath + @"\Smileys"))
                            window.SmileyFileName = Pelralix.TradeTiger.Global.Constants.AppPath + @"\Smileys";

                        window.SetName = "";
                        window.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");
                        System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;

                        System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(window);

                        // Same Konnect-group status check as on the dispatcher path: a sender
                        // whose status is "3" starts with the offline line.
                        var contacts = GetGroup("sski");
                        var cresult = from c in contacts where c.GroupName == Pelralix.TradeTiger.Global.Constants.Konnect select c;
                        if (cresult.Count() > 0)
                        {
                            var _contacts = cresult.ElementAt(0).Contacts;
                            var statusResult = from status in _contacts where status.ContactName == fromloginId select status.Status;
                            string statusvalue = statusResult.FirstOrDefault();
                            if (statusvalue == "3")
                                window.OfflineMessage = "Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + displayName + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive your messages after signing in.>>>";
                        }

                        if (!string.IsNullOrEmpty(message))
                            window.Message = message;

                        try
                        {
                            window.Owner = this;
                        }
                        catch (Exception)
                        {
                        }
                        // As on the dispatcher path, centring is set before Show so that it
                        // applies to the first placement.
                        window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                        window.Show();

                        // Registers the window under the trimmed, lower-cased sender id, the same
                        // key that UpdateStatus and later calls look up.
                        dicMessage.Add(fromloginId.Trim().ToLower(), window);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("SendMessage: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Raised by a chat window while the user types. It resolves the user's own login id for
        /// that IM and sends msgrProc an IMTyping notice addressed to tologinId. Failures are
        /// logged and not rethrown.
        /// </summary>
        void WndSendMessage_OnTyping(string IM, string tologinId)
        {
            try
            {
                msgrProc.Typing(Utility.GetIM(IM), Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(IM), tologinId, Pelralix.AllInOneMessenger.Constants.TypingType.IMTyping);
            }
            catch (Exception ex)
            {
                RaiseError("WndSendMessage_OnTyping: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
