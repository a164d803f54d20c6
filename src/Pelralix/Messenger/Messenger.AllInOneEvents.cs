/*
 * Connects this window to the messenger object msgrProc: InitializeAllinOneMessenger subscribes
 * the handlers, and each handler turns an event into changes in the shared contact store
 * Pelralix.Chat.ServiceData.Reference, refreshes of the messenger1 control, or popup windows and
 * message boxes. Handlers that show windows mostly compare the current thread with the window's
 * dispatcher thread and otherwise marshal the work with a synchronous Dispatcher.Invoke at Send
 * priority. Several members are shared between handlers: dicLoginIM tracks login progress per IM,
 * wndIMLogin is the login window, dicMessage maps lowercased contact names to chat windows, and
 * lstBuddyApprove holds add requests until that IM's buddy list has arrived. Most handlers catch
 * their own exceptions, often per entry, and report them as text through RaiseError.
 */
#pragma warning disable 1591

using System;
using System.Linq;

namespace Pelralix.Messenger {
    
    
    /// <summary>
    /// Messenger
    /// </summary>
    public partial class Messenger : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Subscribes one handler to each of nineteen events of msgrProc, so it has to run before
        /// msgrProc raises anything, or those events reach no handler in this window. The
        /// subscriptions use +=, so calling this method a second time attaches every handler again
        /// and each event would then be handled twice.
        /// </summary>
        private void InitializeAllinOneMessenger() {

            // Most of these events deliver a list of entries, which is why most handlers below
            // loop over a batch and report a failure per entry instead of giving up on the whole
            // batch.
            msgrProc.OnException += new Pelralix.AllInOneMessenger.Messenger.OnExceptionHandler(msgrProc_OnException);
            msgrProc.OnLoginSucessful += new Pelralix.AllInOneMessenger.Messenger.OnLoginSucessfulHandler(msgrProc_OnLoginSucessful);
            msgrProc.OnResponse += new Pelralix.AllInOneMessenger.Messenger.OnResponseHandler(msgrProc_OnResponse);
            msgrProc.OnAddBuddy += new Pelralix.AllInOneMessenger.Messenger.OnAddBuddyHandler(msgrProc_OnAddBuddy);
            msgrProc.OnBuddyApprove += new Pelralix.AllInOneMessenger.Messenger.OnBuddyApproveHandler(msgrProc_OnBuddyApprove);
            msgrProc.OnGetBuddyList += new Pelralix.AllInOneMessenger.Messenger.OnFetchBuddyListHandler(msgrProc_OnGetBuddyList);
            msgrProc.OnLogOut += new Pelralix.AllInOneMessenger.Messenger.OnLogOutHandler(msgrProc_OnLogOut);
            msgrProc.OnMessage += new Pelralix.AllInOneMessenger.Messenger.OnMessageHandler(msgrProc_OnMessage);
            msgrProc.OnMoveContact += new Pelralix.AllInOneMessenger.Messenger.OnMoveContactHandler(msgrProc_OnMoveContact);
            msgrProc.OnRemoveGroup += new Pelralix.AllInOneMessenger.Messenger.OnRemoveGroupHandler(msgrProc_OnRemoveGroup);
            msgrProc.OnRenameGroup += new Pelralix.AllInOneMessenger.Messenger.OnRenameGroupHandler(msgrProc_OnRenameGroup);
            msgrProc.OnTyping += new Pelralix.AllInOneMessenger.Messenger.OnTypingHandler(msgrProc_OnTyping);
            msgrProc.OnUpdateBuddyList += new Pelralix.AllInOneMessenger.Messenger.OnUpdateBuddyListHandler(msgrProc_OnUpdateBuddyList);
            msgrProc.OnLoginResponse += new Pelralix.AllInOneMessenger.Messenger.OnLoginResponseHandler(msgrProc_OnLoginResponse);
            msgrProc.OnResponseType += new Pelralix.AllInOneMessenger.Messenger.OnResponseTypeHandler(msgrProc_OnResponseType);
            msgrProc.OnError += new Pelralix.AllInOneMessenger.Messenger.OnErrorHandler(msgrProc_OnError);
            msgrProc.OnLogOutAll += new Pelralix.AllInOneMessenger.Messenger.OnLogOutAllHandler(msgrProc_OnLogOutAll);
            // OnErrorLogger and OnErrorLog both carry plain text, but the first is passed to bx
            // and the second goes through RaiseError to br, so the two strings reach different
            // receivers.
            msgrProc.OnErrorLogger += new Pelralix.AllInOneMessenger.Messenger.OnErrorLoggerHandler(msgrProc_OnErrorLogger);
            msgrProc.OnErrorLog += new Pelralix.AllInOneMessenger.Messenger.OnErrorLogHandler(msgrProc_OnErrorLog);
        }

        /// <summary>
        /// Passes the library's text through RaiseError as it is, without the prefix and stack
        /// trace that msgrProc_OnException adds.
        /// </summary>
        private void msgrProc_OnErrorLog(string error)
        {
            RaiseError(error);
        }

        private void msgrProc_OnErrorLogger(string error) {

            // The text is passed on only when bx is set; with bx null the message is dropped and
            // nothing is raised.
            if (bx != null) bx(error);
        }

        /// <summary>
        /// Shows the library's error text in a modal error box owned by this window, with a fixed
        /// hint appended, e.g. "Timeout" is shown as "Timeout Please verify your Internet
        /// connection.".
        /// </summary>
        private void msgrProc_OnError(string error) {
            try {

                // MessageBox.Show with an owner window has to run on the thread that owns the
                // window, so a call from any other thread is marshalled; Invoke waits for the
                // delegate, so the calling thread stays blocked until the user dismisses the box.
                if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread) {

                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                        System.Windows.MessageBox.Show(this, error + " Please verify your Internet connection.", "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    }));
                } else {
                    // On the window's own thread the box is shown directly, and being modal, this
                    // call returns only after OK is pressed.
                    System.Windows.MessageBox.Show(this, error + " Please verify your Internet connection.", "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
            catch (System.Exception ex) {
                // A failure while showing the box is reported as text and not thrown back into
                // msgrProc.
                RaiseError("msgrProc_OnError: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Turns an exception from the library into one line of the form "AllInOneMessenger:
        /// message--&gt;stack trace" for RaiseError; the exception is not rethrown.
        /// </summary>
        private void msgrProc_OnException(System.Exception ex) {
            RaiseError("AllInOneMessenger: " + ex.Message + "-->" + ex.StackTrace);
        }

        /// <summary>
        /// Handles one login result per IM. An entry whose Type is "error" clears that IM's
        /// IsLoging flag, shows an error box, forwards the text and stops the login window's flash;
        /// an entry with Code "102" clears the flag, forwards the text, stops the flash and sets
        /// CloseWindow without a box; every other entry only forwards its text. Type is tested
        /// first, so an entry with Type "error" and Code "102" takes the error path.
        /// </summary>
        private void msgrProc_OnLoginResponse(System.Collections.Generic.List<Pelralix.AllInOneMessenger.LoginResponse> ValidLogin) {

            try {
                foreach (var item in ValidLogin) {

                    // Each entry has its own try, so a bad entry, for instance one with a null IM
                    // that throws on ToLower, is reported with the [FOR] tag while the remaining
                    // entries are still processed.
                    try {

                        if (item.Type == "error") {
                            // dicLoginIM is keyed by the lowercased IM code, so the lookup
                            // lowercases item.IM; an IM without an entry is skipped without error.
                            if (dicLoginIM.ContainsKey(item.IM.ToLower())) dicLoginIM[item.IM.ToLower()].IsLoging = false;

                            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread) {

                                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                                    // The text is the server response followed by the full IM name
                                    // in brackets, e.g. ResponseText "Bad user" gives "Bad user-
                                    // [X]", where X is what GetIMFullName returns for item.IM.
                                    System.Windows.MessageBox.Show(this, item.ResponseText + "- [" + Pelralix.TradeTiger.Global.Utility.GetIMFullName(item.IM) + "]", "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                                    if (bx != null) bx(item.ResponseText + "- [" + Pelralix.TradeTiger.Global.Utility.GetIMFullName(item.IM) + "]");
                                    // wndIMLogin is null when no login window is held, so it is
                                    // checked before the flash for this IM is stopped.
                                    if (wndIMLogin != null) wndIMLogin.PlayIMFlash(false, item.IM.ToLower());

                                }));
                            } else {
                                System.Windows.MessageBox.Show(this, item.ResponseText + "- [" + Pelralix.TradeTiger.Global.Utility.GetIMFullName(item.IM) + "]", "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                                // Status text is forwarded and the login flash stopped on both
                                // the direct-thread and the dispatcher path.
                                if (bx != null) bx(item.ResponseText + "- [" + Pelralix.TradeTiger.Global.Utility.GetIMFullName(item.IM) + "]");
                                if (wndIMLogin != null) wndIMLogin.PlayIMFlash(false, item.IM.ToLower());
                            }
                        } else if (item.Code == "102") {
                            if (dicLoginIM.ContainsKey(item.IM.ToLower())) dicLoginIM[item.IM.ToLower()].IsLoging = false;

                            if (bx != null) bx(item.ResponseText + "- [" + Pelralix.TradeTiger.Global.Utility.GetIMFullName(item.IM) + "]");

                            // When called from a worker thread, the login window is stopped
                            // flashing and closed on the dispatcher thread.
                            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread) {

                                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                                    if (wndIMLogin != null) {
                                        wndIMLogin.PlayIMFlash(false, item.IM.ToLower());
                                        wndIMLogin.CloseWindow = true;
                                    }
                                }));
                            } else {
                                if (wndIMLogin != null) {
                                    wndIMLogin.PlayIMFlash(false, item.IM.ToLower());
                                    wndIMLogin.CloseWindow = true;
                                }
                            }

                        } else
                            if (bx != null) bx(item.ResponseText + "- [" + Pelralix.TradeTiger.Global.Utility.GetIMFullName(item.IM) + "]");
                    }
                    catch (System.Exception ex) {
                        RaiseError("msgrProc_OnLoginResponse: [FOR] " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                // Runs once after the loop, also for an empty list or when every entry failed,
                // because the per-entry exceptions are caught inside the loop; only a null list,
                // which throws in foreach, reaches the outer catch and skips this call.
                wndIMLogin_OnLogin();
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnLoginResponse: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Registers each logged-in IM as a service, then refreshes the contact tree once. The
        /// status given to the store is "13" when the matching dicLoginIM entry has IsVisible set
        /// and "1" otherwise, also "1" when the IM has no entry. For a "jab" entry that same code
        /// is kept and sent to the Jabber server after the loop: "13" sends Invisible and anything
        /// else Available; with several "jab" entries the last one decides.
        /// </summary>
        private void msgrProc_OnLoginSucessful(System.Collections.Generic.List<Pelralix.AllInOneMessenger.Buddies> ValidLogin) {
            try {
                bool isSetStatus = false;
                string myStatus = "1";

                foreach (var item in ValidLogin) {

                    try {
                        // Entries without an IM code are skipped, since the ToLower calls below
                        // would throw on them.
                        if (item.IM == null) continue;

                        string m_myStatus = "1";

                        if (dicLoginIM.ContainsKey(item.IM.ToLower())) {
                            m_myStatus = dicLoginIM[item.IM.ToLower()].IsVisible ? "13" : "1";
                        }

                        // The service is stored under the short IM code together with its full
                        // display name, the login from the entry and the status code chosen above.
                        Pelralix.Chat.ServiceData.Reference.AddService(Pelralix.AllInOneMessenger.Utility.GetIMFullName(item.IM), item.IM, item.Login, m_myStatus);

                        if (item.IM.ToLower() == "jab") {

                            isSetStatus = true;
                            myStatus = m_myStatus;


                        }
                    }
                    catch (System.Exception ex) {
                        RaiseError("msgrProc_OnLoginSucessful [FOR]: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                // The tree is refreshed once after all services are added, not once per entry.
                messenger1.RefreshTreeview();

                if (isSetStatus) {
                    // Sleep blocks whichever thread raised this event for 1500 ms before
                    // ChangeStatus is sent.
                    System.Threading.Thread.Sleep(1500);

                    switch (myStatus) {
                        case "13":
                            msgrProc.ChangeStatus(Pelralix.AllInOneMessenger.Constants.IMServers.Jabber, Pelralix.AllInOneMessenger.Constants.MessengerStatus.Invisible);
                            break;
                        default:
                            msgrProc.ChangeStatus(Pelralix.AllInOneMessenger.Constants.IMServers.Jabber, Pelralix.AllInOneMessenger.Constants.MessengerStatus.Available);
                            break;
                    }

                }
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnLoginSucessful: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes presence changes into contacts already held in the store and may show a popup
        /// alert. Only the first entry's status word and stored previous code are read before the
        /// loop, because the popup logic applies only when the list has exactly one entry.
        /// prevStatus is read before the loop edits any contact, so it reflects the store as it was
        /// before this event.
        /// </summary>
        private void msgrProc_OnUpdateBuddyList(System.Collections.Generic.List<Pelralix.AllInOneMessenger.UpdateBuddy> UpdateBuddyList) {
            try {
                string prevStatus = string.Empty;
                string currstatus = string.Empty;

                if (UpdateBuddyList.Count > 0) {
                    var status = UpdateBuddyList[0].Status.ToLower();

                    // Server words map to store codes: "online" and "available" to "1", "busy" to
                    // "2", "away" and "idle" to "5", and any other word to "3". The same table
                    // appears in the loop below and in msgrProc_OnGetBuddyList, so a change has to
                    // be made in all three places.
                    switch (status) {

                        case "online":
                        case "available":
                            currstatus = "1";
                            break;
                        case "busy":
                            currstatus = "2";
                            break;
                        case "away":
                        case "idle":
                            currstatus = "5";
                            break;
                        default:
                            currstatus = "3";
                            break;
                    }

                    prevStatus = Pelralix.Chat.ServiceData.Reference.FetchContactStatus(UpdateBuddyList[0].IM, UpdateBuddyList[0].Name);

                }
                
                foreach (var item in UpdateBuddyList) {
                    try {

                        // Entries with a null or empty group are skipped and never written to the
                        // store.
                        if (String.IsNullOrEmpty(item.Group)) continue;

                        Pelralix.Chat.CContact e = new Pelralix.Chat.CContact();
                        e.ContactName = item.Name;
                        // Blocked is kept lowercased, or as "" when missing; Accepted becomes "Y"
                        // only when that value is exactly "no", so a missing value yields "N".
                        e.Blocked = string.IsNullOrEmpty(item.Blocked) ? "" : item.Blocked.ToLower();
                        e.GroupName = item.Group;
                        e.Accepted = e.Blocked == "no" ? "Y" : "N";

                        var status = item.Status.ToLower();

                        switch (status) {

                            case "online":
                            case "available":
                                e.Status = "1";
                                break;
                            case "busy":
                                e.Status = "2";
                                break;
                            case "away":
                            case "idle":
                                e.Status = "5";
                                break;
                            default:
                                e.Status = "3";
                                break;
                        }


                        e.ShowOffline = messenger1.GetShowOfflineContactOption();
                        // Here the IM name comes from FetchServiceName on the stored service,
                        // whereas msgrProc_OnGetBuddyList derives it with GetIMFullName; both
                        // start from the short code in item.IM.
                        e.IM = Pelralix.Chat.ServiceData.Reference.FetchServiceName(item.IM);

                        Pelralix.Chat.ServiceData.Reference.EditContactinGroup(item.IM, item.Group, e);
                    }
                    catch (System.Exception ex) {
                        RaiseError("msgrProc_OnUpdateBuddyList {F}: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                // A batch of several changes updates the store without any popup. For a single
                // change the popup is skipped when the previous code was "2" or "5", when the
                // contact is not found in that IM, or when the code did not change. Example:
                // previous "3" and word "available" give "3" against "1", so a popup shows;
                // previous "5" with "online" shows nothing.
                if (UpdateBuddyList.Count == 1) {

                    if (prevStatus == "2" || prevStatus == "5") { }
                    else {
                        if (Pelralix.Chat.ServiceData.Reference.IsContactExistsinIM(UpdateBuddyList[0].IM, UpdateBuddyList[0].Name)) {

                            if (prevStatus != currstatus) {
                                popAlert.DisplayText(new PopupItem() { ContactName = UpdateBuddyList[0].Name, IM = UpdateBuddyList[0].IM, Status = currstatus });
                            }
                        }
                        
                    }
                }

                // The tree is refreshed even when the list was empty or every entry failed.
                messenger1.RefreshTreeview();
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnUpdateBuddyList: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows or clears the typing notice in the sender's open chat window. Only the last entry
        /// of the list is used; an empty list makes Typing[-1] throw ArgumentOutOfRangeException,
        /// which the catch reports. dicMessage is looked up by the trimmed, lowercased name, and a
        /// sender with no open window is ignored.
        /// </summary>
        private void msgrProc_OnTyping(System.Collections.Generic.List<Pelralix.AllInOneMessenger.Typing> Typing) {
            try {
                string m_Name = Typing[Typing.Count - 1].Name.Trim().ToLower();

                if (dicMessage.ContainsKey(m_Name)) {

                    WndSendMessage wndSendMessage = dicMessage[m_Name];

                    if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread) {

                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                            // Type "start" shows "<Name> is typing..." with the untrimmed name;
                            // any other Type clears the notice with an empty string.
                            if (Typing[Typing.Count - 1].Type == "start")
                                wndSendMessage.TypingMessage(Typing[Typing.Count - 1].Name + " is typing...");
                            else wndSendMessage.TypingMessage("");

                        }));
                    }
                    else {
                        if (Typing[Typing.Count - 1].Type == "start")
                            wndSendMessage.TypingMessage(Typing[Typing.Count - 1].Name + " is typing...");
                        else wndSendMessage.TypingMessage("");
                    }
                }
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnTyping: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void msgrProc_OnRenameGroup(System.Collections.Generic.List<Pelralix.AllInOneMessenger.RenameGroup> RenameGroup) {
        }

        private void msgrProc_OnRemoveGroup(System.Collections.Generic.List<Pelralix.AllInOneMessenger.RemoveGroup> RemoveGroup) {
        }

        private void msgrProc_OnMoveContact(System.Collections.Generic.List<Pelralix.AllInOneMessenger.MoveContact> MoveContact) {
        }

        /// <summary>
        /// Passes each message to SendMessage with its 1-based position and the batch size, e.g.
        /// three messages give (1,3), (2,3) and (3,3), all with the same ResponseDate. There is no
        /// try here, so an exception from SendMessage stops the remaining messages and propagates
        /// back into msgrProc.
        /// </summary>
        private void msgrProc_OnMessage(System.Collections.Generic.List<Pelralix.AllInOneMessenger.TextMessage> Message, string ResponseDate) {
            for (int i = 0; i < Message.Count; i++) {
                SendMessage(Message[i], ResponseDate, i + 1, Message.Count);
            }
        }

        /// <summary>
        /// Removes the service of each logged-out IM, skipping entries without a code, then
        /// refreshes the list view once.
        /// </summary>
        private void msgrProc_OnLogOut(System.Collections.Generic.List<Pelralix.AllInOneMessenger.LogOut> LogOut) {
            try {
                foreach (var item in LogOut) {
                    if (item.IM == null) continue;
                    Pelralix.Chat.ServiceData.Reference.RemoveService(item.IM);
                }

                messenger1.ListViewDetail();
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnLogOut: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes the services for the three fixed IM codes, whichever of them were logged in,
        /// then refreshes the list view.
        /// </summary>
        private void msgrProc_OnLogOutAll() {
            try {
                Pelralix.Chat.ServiceData.Reference.RemoveService("yah");
                Pelralix.Chat.ServiceData.Reference.RemoveService("jab");
                Pelralix.Chat.ServiceData.Reference.RemoveService("msn");

                messenger1.ListViewDetail();
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnLogOut: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads a freshly received buddy list for one IM. Groups are created first, so contacts
        /// can be placed in them; then each contact with a group and a name not in lstRestrictedID
        /// is converted and added. After the control refresh, requests queued in lstBuddyApprove
        /// for this IM are shown, because msgrProc_OnBuddyApprove queues a request when the IM had
        /// no groups yet.
        /// </summary>
        private void msgrProc_OnGetBuddyList(string IM, System.Collections.Generic.List<Pelralix.AllInOneMessenger.Buddy> BuddyList) {

            try {
                // Example: buddies in groups "Work", "Friends" and "Work" give ["Friends",
                // "Work"], sorted with the default string comparison.
                var m_group = BuddyList.Select(x => x.Group).Distinct().ToList();
                m_group.Sort();

                foreach (var item in m_group)
                    Pelralix.Chat.ServiceData.Reference.AddGroupInIM(IM, IM, item);

                foreach (var item in BuddyList) {
                    try {

                        if (String.IsNullOrEmpty(item.Group)) continue;

                        // List.Contains compares names exactly and case-sensitively, so a name
                        // differing only in case is still added.
                        if (lstRestrictedID.Contains(item.Name)) continue;

                        Pelralix.Chat.CContact e = new Pelralix.Chat.CContact();
                        e.ContactName = item.Name;
                        e.Blocked = string.IsNullOrEmpty(item.Blocked) ? "" : item.Blocked.ToLower();
                        e.GroupName = item.Group;
                        e.IM = Pelralix.AllInOneMessenger.Utility.GetIMFullName(IM);
                        e.Accepted = (e.Blocked == "no" ? "Y" : "N");

                        // A null Status throws on ToLower; the per-contact catch reports it and
                        // the rest of the list is still loaded.
                        var status = item.Status.ToLower();

                        switch (status) {
                            case "online":
                            case "available":
                                e.Status = "1";
                                break;
                            case "busy":
                                e.Status = "2";
                                break;
                            case "away":
                            case "idle":
                                e.Status = "5";
                                break;
                            default:
                                e.Status = "3";
                                break;
                        }


                        e.ShowOffline = messenger1.GetShowOfflineContactOption();

                        Pelralix.Chat.ServiceData.Reference.AddContactinGroup(Pelralix.AllInOneMessenger.Utility.GetIMFullName(IM), IM, item.Group, e);
                    }
                    catch (System.Exception ex) {
                        RaiseError("msgrProc_OnGetBuddyList: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                // RefreshControl runs before any approval window opens, so the new groups and
                // contacts are already in the control when the user answers a request.
                messenger1.RefreshControl();


                if (lstBuddyApprove.Count > 0) {
                    // Only queued requests for the IM whose list just arrived are shown. Only
                    // those are then removed from the queue, so requests for other IMs stay
                    // queued.
                    var oFilterlist = lstBuddyApprove.Where(x => x.IM == IM).ToList();

                    for (int i = 0; i < oFilterlist.Count; i++) {

                        try {

                            // Dispatcher.Invoke waits until the lambda has run, so the lambda
                            // reads oFilterlist[i] while i still holds the value of this pass.
                            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread) {

                                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                                    // Each queued request gets its own modeless approval window
                                    // owned by this window, so several requests open several
                                    // windows at once.
                                    WndApproveContact frmApproveContact = new WndApproveContact();
                                    frmApproveContact.OnRaiseError += new WndApproveContact.OnRaiseErrorHandler(frmApproveContact_OnRaiseError);
                                    frmApproveContact.IMCode = oFilterlist[i].IM;
                                    frmApproveContact.LoginName = oFilterlist[i].LoginName;
                                    frmApproveContact.RequestID = oFilterlist[i].RequestID;
                                    frmApproveContact.Description = oFilterlist[i].Description;
                                    frmApproveContact.Owner = this;
                                    // EnableModelessKeyboardInterop lets the modeless WPF window
                                    // receive keyboard input when shown from a Windows Forms
                                    // message loop; it has to be called before Show.
                                    System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmApproveContact);
                                    frmApproveContact.Show();
                                }));
                            }
                            else {

                                WndApproveContact frmApproveContact = new WndApproveContact();
                                frmApproveContact.OnRaiseError += new WndApproveContact.OnRaiseErrorHandler(frmApproveContact_OnRaiseError);
                                frmApproveContact.IMCode = oFilterlist[i].IM;
                                frmApproveContact.LoginName = oFilterlist[i].LoginName;
                                frmApproveContact.RequestID = oFilterlist[i].RequestID;
                                frmApproveContact.Description = oFilterlist[i].Description;
                                frmApproveContact.Owner = this;
                                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmApproveContact);
                                frmApproveContact.Show();
                            }


                        }
                        catch (System.Exception ex) {
                            RaiseError("msgrProc_OnGetBuddyList [lstBuddyApprove]: " + ex.Message + "-->" + ex.StackTrace);
                        }
                    }
                    // Removal happens after all windows have been handled, and also covers entries
                    // whose window failed to open, since the per-entry catch does not stop the
                    // loop.
                    foreach (var approved in oFilterlist) lstBuddyApprove.Remove(approved);
                }


                // The list view is refreshed last, after the control refresh and the approval
                // windows.
                messenger1.ListViewDetail();
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnGetBuddyList [G]: " + ex.Message + "-->" + ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Handles answers to add requests and incoming add requests. Type "deny" removes the
        /// contact from the store and shows a notice. Type "confirm" shows an accepted notice and
        /// sends AddFriend with Accepted when the contact already exists in the IM; otherwise the
        /// request is queued in lstBuddyApprove when the IM has no groups yet, or shown at once in
        /// an approval window. Any other Type creates the notice window but shows nothing.
        /// </summary>
        private void msgrProc_OnBuddyApprove(System.Collections.Generic.List<Pelralix.AllInOneMessenger.BuddyApprove> BuddyApprove) {
            try {
                foreach (var buddy in BuddyApprove) {
                    try {

                        // The dispatcher branch and the direct branch below run the same steps, so
                        // a change to one has to be repeated in the other.
                        if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread) {

                            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                                WndContactDenied frmContactDenied = new WndContactDenied();
                                switch (buddy.Type) {
                                    case "deny":

                                        Pelralix.Chat.ServiceData.Reference.RemoveContactinGroup(buddy.IM, buddy.Name);

                                        frmContactDenied.OnRaiseError += new WndContactDenied.OnRaiseErrorHandler(frmContactDenied_OnRaiseError);
                                        frmContactDenied.DeniedID = buddy.Name + " has denied your request to add them to your Messenger List.";
                                        frmContactDenied.Message = "";
                                        frmContactDenied.Title = "Add Contact Request Denied";
                                        frmContactDenied.Owner = this;
                                        System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmContactDenied);
                                        frmContactDenied.Show();
                                        break;
                                    case "confirm":
                                        if (Pelralix.Chat.ServiceData.Reference.IsContactExistsinIM(buddy.IM, buddy.Name)) {
                                            frmContactDenied.OnRaiseError += new WndContactDenied.OnRaiseErrorHandler(frmContactDenied_OnRaiseError);
                                            frmContactDenied.DeniedID = buddy.Name + " has accepted your request to add them to your Messenger List.";
                                            frmContactDenied.Message = "";
                                            frmContactDenied.Title = "Add Contact Request Accepted";
                                            frmContactDenied.Owner = this;
                                            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmContactDenied);
                                            frmContactDenied.Show();

                                            msgrProc.AddFriend(Pelralix.AllInOneMessenger.Utility.GetIM(buddy.IM), buddy.Login, buddy.Name, Pelralix.AllInOneMessenger.Constants.FriendShipType.Accepted, "", "");
                                        }
                                        else {

                                            // A null result short-circuits the || so Count is read
                                            // only on a non-null list. Queuing defers the approval
                                            // window until msgrProc_OnGetBuddyList has created
                                            // groups for this IM and shows it there.
                                            if (Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(buddy.IM) == null || Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(buddy.IM).Count == 0) {
                                                lstBuddyApprove.Add(new Pelralix.Chat.BuddyApprove() { IM = buddy.IM, Description = "", LoginName = buddy.Login, RequestID = buddy.Name });
                                            }
                                            else {

                                                WndApproveContact frmApproveContact = new WndApproveContact();
                                                frmApproveContact.OnRaiseError += new WndApproveContact.OnRaiseErrorHandler(frmApproveContact_OnRaiseError);
                                                frmApproveContact.IMCode = buddy.IM;
                                                frmApproveContact.LoginName = buddy.Login;
                                                frmApproveContact.RequestID = buddy.Name;
                                                frmApproveContact.Description = "";
                                                frmApproveContact.Owner = this;
                                                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmApproveContact);
                                                frmApproveContact.Show();

                                            }
                                        }
                                        break;
                                }
                            }));
                        }
                        else {

                            WndContactDenied frmContactDenied = new WndContactDenied();
                            switch (buddy.Type) {
                                case "deny":

                                    Pelralix.Chat.ServiceData.Reference.RemoveContactinGroup(buddy.IM, buddy.Name);

                                    frmContactDenied.OnRaiseError += new WndContactDenied.OnRaiseErrorHandler(frmContactDenied_OnRaiseError);
                                    frmContactDenied.DeniedID = buddy.Name + " has denied your request to add them to your Messenger List.";
                                    frmContactDenied.Message = "";
                                    frmContactDenied.Title = "Add Contact Request Denied";
                                    frmContactDenied.Owner = this;
                                    System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmContactDenied);
                                    frmContactDenied.Show();
                                    break;
                                case "confirm":
                                    if (Pelralix.Chat.ServiceData.Reference.IsContactExistsinIM(buddy.IM, buddy.Name)) {
                                        frmContactDenied.OnRaiseError += new WndContactDenied.OnRaiseErrorHandler(frmContactDenied_OnRaiseError);
                                        frmContactDenied.DeniedID = buddy.Name + " has accepted your request to add them to your Messenger List.";
                                        frmContactDenied.Message = "";
                                        frmContactDenied.Title = "Add Contact Request Accepted";
                                        frmContactDenied.Owner = this;
                                        System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmContactDenied);
                                        frmContactDenied.Show();

                                        msgrProc.AddFriend(Pelralix.AllInOneMessenger.Utility.GetIM(buddy.IM), buddy.Login, buddy.Name, Pelralix.AllInOneMessenger.Constants.FriendShipType.Accepted, "", "");
                                    }
                                    else {

                                        if (Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(buddy.IM) == null || Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(buddy.IM).Count == 0) {
                                            lstBuddyApprove.Add(new Pelralix.Chat.BuddyApprove() { IM = buddy.IM, Description = "", LoginName = buddy.Login, RequestID = buddy.Name });
                                        }
                                        else {

                                            WndApproveContact frmApproveContact = new WndApproveContact();
                                            frmApproveContact.OnRaiseError += new WndApproveContact.OnRaiseErrorHandler(frmApproveContact_OnRaiseError);
                                            frmApproveContact.IMCode = buddy.IM;
                                            frmApproveContact.LoginName = buddy.Login;
                                            frmApproveContact.RequestID = buddy.Name;
                                            frmApproveContact.Description = "";
                                            frmApproveContact.Owner = this;
                                            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frmApproveContact);
                                            frmApproveContact.Show();

                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    catch (System.Exception ex) {
                        // A failure for one buddy is reported with the [F] tag and the loop moves
                        // on to the next.
                        RaiseError("msgrProc_OnBuddyApprove [F]: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnBuddyApprove : " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void msgrProc_OnAddBuddy(System.Collections.Generic.List<Pelralix.AllInOneMessenger.AddBuddy> AddBuddy) {
        }

        /// <summary>
        /// Raw response text is only written to the console; nothing in the window changes.
        /// </summary>
        private void msgrProc_OnResponse(Pelralix.AllInOneMessenger.Constants.IMServers IM, string ResponseText) {
            System.Console.WriteLine(ResponseText);
        }

        /// <summary>
        /// Handles typed responses. Type "error", compared after trimming, clears the IM's IsLoging
        /// flag, shows an error box and forwards the text; then a trimmed, case-insensitive
        /// "disconnected" for "msn" removes that service and refreshes the list, while any other
        /// error returns the login window to input, focusing the password field only for the exact
        /// text "Invalid Password" and the user name field otherwise, and re-enables its login
        /// button. Type "progress", compared without trimming, only forwards the text.
        /// </summary>
        private void msgrProc_OnResponseType(string im, string type, string ResponseText) {
            try {

                if (type.Trim() == "error") {

                    if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread) {

                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                            // In this branch IsLoging is cleared inside the dispatcher call, after
                            // the thread switch, while the direct branch below clears it before
                            // the box.
                            if (dicLoginIM.ContainsKey(im.ToLower())) dicLoginIM[im.ToLower()].IsLoging = false;

                            System.Windows.MessageBox.Show(this, ResponseText + " - [" + Pelralix.AllInOneMessenger.Utility.GetIMFullName(im.ToLower()) + "]", "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                            if (bx != null) bx(ResponseText + " - [" + Pelralix.AllInOneMessenger.Utility.GetIMFullName(im.ToLower()) + "]");

                            if (im.ToLower() == "msn" && ResponseText.Trim().ToLower() == "disconnected") {
                                Pelralix.Chat.ServiceData.Reference.RemoveService(im.ToLower());
                                messenger1.ListViewDetail();
                            }
                            else {

                                // This return leaves only the lambda; it is reached when there is
                                // no login window or it is disposed, so no control of a closed
                                // window is touched.
                                if (wndIMLogin == null || WndIMLogin.IsDisposed(wndIMLogin)) return;

                                if (ResponseText == "Invalid Password") wndIMLogin.SetFocusForControl(wndIMLogin.txtPassword, im.ToLower());
                                else wndIMLogin.SetFocusForControl(wndIMLogin.txtUserName, im.ToLower());
                                wndIMLogin.btnLogin.IsEnabled = true;
                            }
                            
                        }));
                    }
                    else {
                        if (dicLoginIM.ContainsKey(im.ToLower())) dicLoginIM[im.ToLower()].IsLoging = false;

                        System.Windows.MessageBox.Show(this, ResponseText + " - [" + Pelralix.AllInOneMessenger.Utility.GetIMFullName(im.ToLower()) + "]", "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        if (bx != null) bx(ResponseText + " - [" + Pelralix.AllInOneMessenger.Utility.GetIMFullName(im.ToLower()) + "]");

                        if (im.ToLower() == "msn" && ResponseText.Trim().ToLower() == "disconnected") {
                            Pelralix.Chat.ServiceData.Reference.RemoveService(im.ToLower());
                            messenger1.ListViewDetail();
                        }
                        else {

                            if (wndIMLogin == null || WndIMLogin.IsDisposed(wndIMLogin)) return;

                            if (ResponseText == "Invalid Password") wndIMLogin.SetFocusForControl(wndIMLogin.txtPassword, im.ToLower());
                            else wndIMLogin.SetFocusForControl(wndIMLogin.txtUserName, im.ToLower());
                            wndIMLogin.btnLogin.IsEnabled = true;
                        }
                    }

                }
                else
                    if (type == "progress")
                        if (bx != null) bx(ResponseText + "- [" + Pelralix.TradeTiger.Global.Utility.GetIMFullName(im) + "]");


            }
            catch (System.Exception ex) {
                RaiseError("msgrProc_OnResponseType: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the message to bt when set, logs to the console and then calls CallReqSent, in
        /// that order; an exception from any step is reported and does not reach the order form.
        /// </summary>
        private void frmBuySellOrder_OnSendReguest(string message) {
            try {

                if (bt != null) bt(message);

                System.Console.WriteLine("Sent Started...");
                CallReqSent();
            }
            catch (System.Exception ex) {
                RaiseError("frmBuySellOrder_OnSendReguest: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmBuySellOrder_OnRaiseError(string message) {
            RaiseError(message);
        }

        /// <summary>
        /// Opens the add-scrip window when the order form asks for it, reporting any failure
        /// through RaiseError.
        /// </summary>
        private void frmBuySellOrder_OnOpenAddScrip() {
            try {
                OpenAddScrip();
            }
            catch (System.Exception ex) {
                RaiseError("frmBuySellOrder_OnOpenAddScrip: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the conversation for a contact whose popup alert was clicked. Only the IM and
        /// login name arrive with the click, so the group set on the contact is the first group
        /// returned for that service.
        /// </summary>
        private void popAlert_OnClick(string im, string loginName) {

            try {

                // Invoke is always used here, because the alert click may arrive from a non-UI
                // thread.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Threading.ThreadStart(() => {

                    var selectedObject = new Pelralix.Chat.CContact();
                    selectedObject.IM = im;
                    selectedObject.ContactName = loginName;

                    // Without groups for the service there is nothing to attach the conversation
                    // to, so nothing opens. An empty group list is treated the same way.
                    if (Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(im.ToLower()) == null || Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(im.ToLower()).Count == 0) return;

                    selectedObject.GroupName = Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(im.ToLower())[0].GroupName;

                    // The conversation opens, or comes forward, as from the contact list.
                    messenger1_OnContactNodeDoubleClick(im, selectedObject);
                }));


            }
            catch (System.Exception ex) {
                RaiseError("messenger1_OnContactNodeDoubleClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The catch blocks in this file report through this method; when br is not set the text is
        /// dropped without any other trace.
        /// </summary>
        private void RaiseError(string message) {
            if (br != null) br(message);
        }

        /// <summary>
        /// Creates the CLogin object held in login; if the constructor throws, the failure is
        /// reported and login keeps its previous value.
        /// </summary>
        private void InitializeObjects() {
            try {
                login = new Pelralix.Chat.CLogin();
            }
            catch (System.Exception ex) {
                RaiseError("InitializeObjects: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Toggles a contact's block state. The stored value is lowercased and mapped: "yes"
        /// becomes "no", any other non-empty value becomes "yes", and an empty or missing value
        /// becomes "no". Example: Blocked "No" lowers to "no", becomes "yes", and AddFriend is sent
        /// with Blocked; Blocked "YES" gives "no" and UnBlocked.
        /// </summary>
        private void messenger1_OnBlockUnblockContact(Pelralix.Chat.CContact e) {
            try {
                string m_blocked = string.IsNullOrEmpty(e.Blocked) ? "" : e.Blocked.ToLower();

                if (m_blocked == "") m_blocked = "no";
                else if (m_blocked == "yes") m_blocked = "no";
                else
                    m_blocked = "yes";

                // The short IM code is looked up from the contact's IM name, and the account's own
                // login name from that code, since AddFriend is called with both.
                string IMCode = Pelralix.Chat.ServiceData.Reference.FetchIMCode(e.IM);
                string LoginName = Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(IMCode);

                if (m_blocked == "yes")
                    msgrProc.AddFriend(Pelralix.AllInOneMessenger.Utility.GetIM(IMCode), LoginName, e.ContactName, Pelralix.AllInOneMessenger.Constants.FriendShipType.Blocked, "", "");
                else
                    msgrProc.AddFriend(Pelralix.AllInOneMessenger.Utility.GetIM(IMCode), LoginName, e.ContactName, Pelralix.AllInOneMessenger.Constants.FriendShipType.UnBlocked, "", "");

                // The store is updated through a clone carrying the new value, so e's own Blocked
                // is left unchanged; the update runs after AddFriend has been sent.
                Pelralix.Chat.CContact orig = (Pelralix.Chat.CContact)e.Clone();
                orig.Blocked = m_blocked;

                Pelralix.Chat.ServiceData.Reference.EditContactinGroup(IMCode, e.GroupName, orig);

            }
            catch (System.Exception ex) {
                RaiseError("messenger1_OnBlockUnblockContact: " + ex.Message + "-->" + ex.StackTrace);
            }

        }
        /// <summary>
        /// Opens the connection preferences dialog modally with this window as owner, so this call
        /// returns only after the dialog closes.
        /// </summary>
        private void messenger1_OnConnectionPreference() {
            try {
                WndConnectionPreference oChangeTemplate = new WndConnectionPreference();
                oChangeTemplate.Owner = this;
                oChangeTemplate.ShowDialog();
            }
            catch (System.Exception ex) {
                RaiseError("messenger1_OnConnectionPreference: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}

#pragma warning restore 1591
