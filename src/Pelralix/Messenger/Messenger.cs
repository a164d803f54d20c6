/*
 * Handles the messenger window's side of received instant messages, offline message batches,
 * session reset, logout and startup. A received text is turned into display markup and plain text,
 * then either shown in a chat window for its sender or queued in lstOfflinemsg and shown in an
 * offline window once the last record of a batch arrives. Chat windows are kept in dicMessage,
 * keyed by the trimmed lowercase login. ParseData turns the "???" and ">>>" run markup into plain
 * text for both paths. Window_Loaded prepares configuration, archive folders and lists, prunes old
 * archives and starts the ProcessData background thread, while ClearAll closes the windows held in
 * dicMessage, dicConfMessage and lstOffMessage and empties the shared lists.
 */
using System;
using System.Threading;
using System.Windows.Forms.Integration;
using System.Windows;
using Pelralix.AllInOneMessenger;
using Utility = Pelralix.AllInOneMessenger.Utility;
using Pelralix.Chat;
using static Pelralix.Chat.ServiceData;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using System.Text;
using System.IO;

namespace Pelralix.Messenger
{
    public partial class Messenger : Window
    {
        #region Window Events
        /// <summary>
        /// Despite its name, this handles one received text message. The sender's login is
        /// msgText.Name. When IsOnlineMsg returns true, the message goes to a chat window for that
        /// sender; otherwise it is queued as an offline record. recCount and totRec give the
        /// position in a batch, and the offline window opens only when they are equal: for a batch
        /// of three, records 1 and 2 are only queued and record 3 shows everything queued.
        /// </summary>
        private void SendMessage(TextMessage msgText, string ResponseDate, int recCount, int totRec)
        {
            try
            {
                // Both predicates start null on each call and are built on first use by the ??
                // assignments below.
                Func<CGroup, bool> condgrp = null;
                Func<CContact, bool> condCont = null;
                string fromloginId = msgText.Name;
                // message keeps the markup for the chat window; actualMsg is the plain text that
                // ParseData extracts, stored with queued records.
                string message = ParseIMMessage.ProcessHTML(msgText.MessageText);
                string actualMsg = ParseData(message);

                // dtime is used only on the queued path, where it becomes the record's time.
                DateTime dtime = GetIMMessageTime(msgText.TimeStamp, ResponseDate);

                if (IsOnlineMsg(msgText.TimeStamp, ResponseDate))
                {
                    // The display name becomes the title of a newly built chat window.
                    string DisplayName = messenger1.GetDisplayName(msgText.IM, fromloginId);
                    WndSendMessage frmSendMsg = null;
                    // Keys are always the trimmed lowercase login, so "Bob " and "bob" share one
                    // window; RemoveMsgContact uses the same normalisation.
                    if (dicMessage.ContainsKey(fromloginId.Trim().ToLower()))
                    {
                        frmSendMsg = dicMessage[fromloginId.Trim().ToLower()];
                        // The window must be touched on the thread that owns this dispatcher.
                        // Invoke runs the lambda synchronously, so the calling thread waits until
                        // the window is updated.
                        if (this.Dispatcher.Thread != Thread.CurrentThread)
                        {
                            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                            {
                                // An empty text still brings the window forward but assigns
                                // nothing to it.
                                if (!String.IsNullOrEmpty(message))
                                    frmSendMsg.Message = message;
                                frmSendMsg.Activate();
                                // A minimized window is restored so the new text can be seen.
                                if (frmSendMsg.WindowState == WindowState.Minimized)
                                {
                                    frmSendMsg.WindowState = WindowState.Normal;
                                }
                            }));
                        }
                        else
                        {
                            // Same steps as the dispatched branch, run directly because the caller
                            // is already on the UI thread.
                            if (!String.IsNullOrEmpty(message))
                                frmSendMsg.Message = message;
                            frmSendMsg.Activate();
                            if (frmSendMsg.WindowState == WindowState.Minimized)
                            {
                                frmSendMsg.WindowState = WindowState.Normal;
                            }
                        }
                    }
                    else
                    {
                        // No window exists for this sender yet, so one is built, wired up, shown
                        // and registered on the UI thread.
                        if (this.Dispatcher.Thread != Thread.CurrentThread)
                        {
                            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                            {
                                frmSendMsg = new WndSendMessage();
                                //Register the SendMessage form event
                                frmSendMsg.OnClosing += new WndSendMessage.OnRaiseCloseHandler(frmSendMessage_OnClosing);
                                // These handlers route the window's send requests, closing,
                                // errors, link clicks, plain IM sends and typing notices back to
                                // this class.
                                frmSendMsg.OnSendReguest += new WndSendMessage.OnSendReqHandler(frmSendMessage_OnSendReguest);
                                frmSendMsg.OnRaiseError += new WndSendMessage.OnRaiseErrorHandler(frmSendMsg_OnRaiseError);
                                frmSendMsg.OnHyperLinkClick += new WndSendMessage.OnHyperLinkHandler(frmSendMsg_OnHyperLinkClick);
                                frmSendMsg.OnNormalIMMsgSend += new WndSendMessage.OnSendasNormalIMHandler(frmSendMsg_OnNormalIMMsgSend);
                                frmSendMsg.OnTyping += new WndSendMessage.OnTypingIMHandler(WndSendMessage_OnTyping);
                                frmSendMsg.Title = DisplayName;
                                // Tag keeps the login as received, without trimming. IMCode
                                // carries msgText.IM, the same value used below to look up the
                                // contact groups.
                                frmSendMsg.Tag = fromloginId;
                                frmSendMsg.IMCode = msgText.IM;
                                // The smiley folder is passed only when it exists, so a missing
                                // folder leaves SmileyFileName unset.
                                if (Directory.Exists(Constants.AppPath + "\\Smileys"))
                                    frmSendMsg.SmileyFileName = Constants.AppPath + "\\Smileys";
                                frmSendMsg.SetName = "";
                                frmSendMsg.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");

                                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
                                // Lets this WPF window, opened modelessly through Windows Forms
                                // interop, receive keyboard input.
                                ElementHost.EnableModelessKeyboardInterop(frmSendMsg);
                                // Only groups named exactly "Contact" (case-sensitive) are
                                // searched, and the first match is used.
                                var currGroup = GetGroup(msgText.IM).Where(condgrp ?? (condgrp = x => x.GroupName == "Contact"));
                                if (currGroup.Count() > 0)
                                {
                                    var currCont = currGroup.ElementAt(0).Contacts.Where(condCont ?? (condCont = x => x.ContactName.ToLower()
                                      == fromloginId.ToLower())).Select(x => x.Status);
                                    // A sender who is not in the "Contact" group has no status,
                                    // and the window then opens without the offline notice.
                                    string status = currCont.FirstOrDefault();
                                    // Status "3" selects an offline notice written in the same
                                    // markup ParseData reads: two runs, each with eight
                                    // "???"-separated fields, where the seventh field is RUN and
                                    // the eighth is the text.
                                    if (status == "3")
                                        frmSendMsg.OfflineMessage = "Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + DisplayName
                                            + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive " +
                                            "your messages after signing in.>>>";
                                }
                                if (!String.IsNullOrEmpty(message))
                                    frmSendMsg.Message = message;
                                // Setting Owner can throw, for example when this window has not
                                // been shown yet. The error is ignored and the chat window opens
                                // without an owner.
                                try
                                {
                                    frmSendMsg.Owner = this;
                                }
                                catch (Exception) { }
                                frmSendMsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                frmSendMsg.Show();
                                // The window is registered only after Show. An exception earlier
                                // in the block leaves no entry in dicMessage, so the next message
                                // from this sender builds a window again.
                                dicMessage.Add(fromloginId.Trim().ToLower(), frmSendMsg);
                            }));
                        }
                        else
                        {
                            // Direct-thread copy of the dispatched block above; both copies need
                            // the same changes when window setup changes.
                            frmSendMsg = new WndSendMessage();
                            //Register the SendMessage form event
                            frmSendMsg.OnClosing += new WndSendMessage.OnRaiseCloseHandler(frmSendMessage_OnClosing);
                            frmSendMsg.OnSendReguest += new WndSendMessage.OnSendReqHandler(frmSendMessage_OnSendReguest);
                            frmSendMsg.OnRaiseError += new WndSendMessage.OnRaiseErrorHandler(frmSendMsg_OnRaiseError);
                            frmSendMsg.OnHyperLinkClick += new WndSendMessage.OnHyperLinkHandler(frmSendMsg_OnHyperLinkClick);
                            frmSendMsg.OnNormalIMMsgSend += new WndSendMessage.OnSendasNormalIMHandler(frmSendMsg_OnNormalIMMsgSend);
                            frmSendMsg.OnTyping += new WndSendMessage.OnTypingIMHandler(WndSendMessage_OnTyping);
                            frmSendMsg.Title = DisplayName;
                            frmSendMsg.Tag = fromloginId;
                            frmSendMsg.IMCode = msgText.IM;
                            if (Directory.Exists(Constants.AppPath + "\\Smileys"))
                                frmSendMsg.SmileyFileName = Constants.AppPath + "\\Smileys";
                            frmSendMsg.SetName = "";
                            frmSendMsg.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");

                            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
                            ElementHost.EnableModelessKeyboardInterop(frmSendMsg);
                            var currGroup = GetGroup(msgText.IM).Where(condgrp ?? (condgrp = x => x.GroupName == "Contact"));
                            if (currGroup.Count() > 0)
                            {
                                var currCont = currGroup.ElementAt(0).Contacts.Where(condCont ?? (condCont = x => x.ContactName.ToLower()
                                  == fromloginId.ToLower())).Select(x => x.Status);
                                string status = currCont.FirstOrDefault();
                                if (status == "3")
                                    frmSendMsg.OfflineMessage = "Trebuchet MS???12???N???Bold???0???FF000000???RUN???" + DisplayName
                                        + " appears to be offline>>>Trebuchet MS???12???I???Normal???0???FF000000???RUN??? and will receive " +
                                        "your messages after signing in.>>>";
                            }
                            if (!String.IsNullOrEmpty(message))
                                frmSendMsg.Message = message;
                            try
                            {
                                frmSendMsg.Owner = this;
                            }
                            catch (Exception) { }
                            frmSendMsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                            frmSendMsg.Show();
                            dicMessage.Add(fromloginId.Trim().ToLower(), frmSendMsg);
                        }
                    }
                }
                else
                {
                    // lstOfflinemsg is shared with OfflineMessages, ShowOfflineWindow and
                    // ClearAll. It is created here if Window_Loaded has not yet done so.
                    if (lstOfflinemsg == null)
                        lstOfflinemsg = new List<COfflineMsgs>();
                    try
                    {
                        COfflineMsgs coff = new COfflineMsgs();
                        coff.LoginName = fromloginId;
                        // The time is stored as DateTime text in the current culture, while
                        // OfflineMessages keeps the time text exactly as received.
                        coff.DateTime = Convert.ToString(dtime);
                        coff.Message = message;
                        coff.ActualMsg = actualMsg;
                        coff.MessageTag = string.Empty;
                        lstOfflinemsg.Add(coff);
                        // The whole accumulated list is passed to the window, including any
                        // records added by OfflineMessages.
                        if (recCount == totRec)
                            ShowOfflineWindow(lstOfflinemsg, "Offline Messages");
                    }
                    catch (Exception ex)
                    {
                        // Failures on the queued path are reported here and do not reach the outer
                        // catch.
                        RaiseError("OfflineMessages [FOR]: " + ex.Message + " --> " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through RaiseError with their stack trace instead of being
                // rethrown to the caller.
                RaiseError("SendMessage: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Parses a batch of offline entries into lstOfflinemsg without showing a window. Each
        /// entry has at least three pipe-separated name=value fields, in order time, login and
        /// message, and empty fields are dropped first. For example "T=10:00||L=bob|M=hi" adds one
        /// record for bob at "10:00" with text "hi". Fields after the third are ignored.
        /// </summary>
        private void OfflineMessages(string[] data)
        {
            COfflineMsgs coff;
            string[] date;
            string[] msgArr;
            string ImStatusDateTime;
            string LoginName;
            string Message;

            try
            {
                if (lstOfflinemsg == null)
                    lstOfflinemsg = new List<COfflineMsgs>();

                #region Update - Offline Msg
                // Each entry has its own try, so a malformed entry is reported and the rest of the
                // batch is still parsed.
                foreach (string tmpmsg in data)
                {
                    try
                    {
                        date = tmpmsg.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        // Entries with fewer than three non-empty fields are skipped without an
                        // error.
                        if (date.Length >= 3)
                        {

                            // Split('=')[1] keeps only the text between the first and second '='.
                            // Any further '=' in the login or time cuts it short. The message
                            // keeps all text after its first '='.
                            LoginName = date[1].Split("=".ToCharArray())[1];
                            // A field with no '=' makes index 1 out of range, and the exception is
                            // caught for that entry only.
                            Message = date[2].Split("=".ToCharArray(), 2)[1];
                            ImStatusDateTime = date[0].Split("=".ToCharArray())[1];

                            // One message field can hold several records split by
                            // Constants.RecordDelimiter. Empty records are dropped, and each
                            // remaining one becomes its own entry with the same login and time and
                            // its own plain text from ParseData.
                            msgArr = Message.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string msg in msgArr)
                            {
                                coff = new COfflineMsgs();
                                coff.LoginName = LoginName;
                                coff.DateTime = ImStatusDateTime;
                                coff.Message = msg;
                                coff.ActualMsg = ParseData(msg);
                                lstOfflinemsg.Add(coff);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseError("OfflineMessages [FOR]: " + ex.Message + " --> " + ex.StackTrace);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                RaiseError("OfflineMessages: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Converts run markup into plain text. Each run ends with "&gt;&gt;&gt;" and holds eight
        /// "???"-separated fields. Only runs whose seventh field is "RUN" contribute, and only
        /// their eighth field is kept. For
        /// "F???12???N???Bold???0???C???RUN???Hi&gt;&gt;&gt;F???12???N???Bold???0???C???RUN???
        /// there&gt;&gt;&gt;" the result is "Hi there". Input with no runs returns an empty string.
        /// A null input throws, is reported, and returns the empty builder's text.
        /// </summary>
        private string ParseData(string inline)
        {
            StringBuilder strMessage = new StringBuilder();
            string[] sprMsg;
            string[] mainData;
            try
            {
                // Splits on the whole three-character sequence, so a single '>' in the text stays
                // in its run. RemoveEmptyEntries drops empty runs.
                sprMsg = inline.Split(new string[] { ">>>" }, StringSplitOptions.RemoveEmptyEntries);
                if (sprMsg.Length == 0)
                    return string.Empty;
                foreach (string str in sprMsg)
                {
                    try
                    {
                        // Fields are split on the whole "???" string, with the text field taking
                        // the rest of the run, so a '?' in the text stays in it.
                        mainData = str.Split(new string[] { "???" }, 8, StringSplitOptions.None);
                        // Runs with fewer than eight fields, or with any other value in the
                        // seventh field, are dropped without error.
                        if (mainData.Length >= 8)
                            if (mainData[6] == "RUN")
                                strMessage.Append(mainData[7]);
                    }
                    catch (Exception ex)
                    {
                        RaiseError("ParseData 1 [FOR]: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("ParseData: " + ex.Message + "-->" + ex.StackTrace);
            }
            // Text appended before an error is still returned.
            return strMessage.ToString();
        }

        /// <summary>
        /// Opens a window listing the given offline records, on the UI thread. An empty list
        /// returns without opening a window. Each window is added to lstOffMessage so ClearAll can
        /// close it later. frmOffliemmsg points at the newest window, and ClearAll resets it to
        /// null.
        /// </summary>
        private void ShowOfflineWindow(List<COfflineMsgs> lstmsgs, string title)
        {
            try
            {
                if (lstmsgs.Count == 0)
                {
                    return;
                }
                ThreadStart thrd = null;
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    // Invoke blocks the calling thread until the window has been built and shown.
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, thrd ?? (thrd = new ThreadStart(() =>
                    {
                        frmOffliemmsg = new WndOfflineMessages();
                        frmOffliemmsg.OnRaiseError += new WndOfflineMessages.OnRaiseErrorHandler(frmOffliemmsg_OnRaiseError);
                        frmOffliemmsg.OnMouseDblClick += new WndOfflineMessages.OnMouseDblClickHandler(frmOffliemmsg_OnMouseDblClick);
                        frmOffliemmsg.OnMouseClick += new WndOfflineMessages.OnMouseClickHandler(frmOffliemmsg_OnMouseClick);

                        // The window is given the same list object, not a copy.
                        frmOffliemmsg.lstOffmsg = lstmsgs;
                        // "sski" is the same value that frmOffliemmsg_OnMouseDblClick compares
                        // against before it requests calls.
                        frmOffliemmsg.IMCode = "sski";
                        frmOffliemmsg.Owner = this;
                        ElementHost.EnableModelessKeyboardInterop(frmOffliemmsg);
                        frmOffliemmsg.Title = title;
                        frmOffliemmsg.Show();
                        frmOffliemmsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        lstOffMessage.Add(frmOffliemmsg);
                    })));
                }
                else
                {
                    frmOffliemmsg = new WndOfflineMessages();
                    frmOffliemmsg.OnRaiseError += new WndOfflineMessages.OnRaiseErrorHandler(frmOffliemmsg_OnRaiseError);
                    frmOffliemmsg.OnMouseDblClick += new WndOfflineMessages.OnMouseDblClickHandler(frmOffliemmsg_OnMouseDblClick);
                    frmOffliemmsg.OnMouseClick += new WndOfflineMessages.OnMouseClickHandler(frmOffliemmsg_OnMouseClick);

                    frmOffliemmsg.lstOffmsg = lstmsgs;
                    frmOffliemmsg.IMCode = "sski";
                    frmOffliemmsg.Owner = this;
                    ElementHost.EnableModelessKeyboardInterop(frmOffliemmsg);
                    frmOffliemmsg.Title = title;
                    frmOffliemmsg.Show();
                    frmOffliemmsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    lstOffMessage.Add(frmOffliemmsg);
                }
            }
            catch (Exception ex)
            {
                RaiseError("ShowOfflineWindow: " + ex.Message + "-->" + ex.StackTrace);
            }
            finally
            {

            }
        }

        /// <summary>
        /// A single click starts a reply to that sender through ReplyOfflineMsg.
        /// </summary>
        private void frmOffliemmsg_OnMouseClick(string IM, string loginId)
        {
            ReplyOfflineMsg(IM, loginId);
        }

        #region frmOffliemmsg_OnMouseDblClick
        /// <summary>
        /// Handles a double click on an offline record. An empty or null message does nothing.
        /// Otherwise bw is called with the message when it is set, and for the "sski" service,
        /// compared case-insensitively, CallReqSent then runs.
        /// </summary>
        private void frmOffliemmsg_OnMouseDblClick(string IM, string message)
        {
            try
            {
                if (string.IsNullOrEmpty(message))
                {

                }
                else
                {
                    if (bw != null)
                        bw(message);

                    // A null IM throws here, and the catch reports it.
                    if (IM.ToLower() == "sski")
                        CallReqSent();
                }
            }
            catch (Exception ex)
            {
                RaiseError("frmOffliemmsg_OnMouseDblClick(string):Messenger" + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Requests calls for the range in messenger1's From and To pickers. ClearResearchCalls
        /// runs first, then CallsRequest gets both dates. Each date is written as month/day/year
        /// with no zero padding and no time of day, so the 7th day of month 3 gives "3/7/" followed
        /// by the four-digit year.
        /// </summary>
        private void CallReqSent()
        {
            try
            {
                messenger1.ClearResearchCalls();
                string strFromDt = string.Empty;
                string strToDt = string.Empty;
                StringBuilder sb = new StringBuilder();
                sb.Append(messenger1.dtpFrom.Value.Month.ToString()).Append("/");
                sb.Append(messenger1.dtpFrom.Value.Day.ToString()).Append("/");
                sb.Append(messenger1.dtpFrom.Value.Year.ToString());
                strFromDt = sb.ToString();
                // The builder is emptied so it can be reused for the To date.
                sb.Remove(0, sb.Length);
                sb.Append(messenger1.dtpTo.Value.Month.ToString()).Append("/");
                sb.Append(messenger1.dtpTo.Value.Day.ToString()).Append("/");
                sb.Append(messenger1.dtpTo.Value.Year.ToString());
                strToDt = sb.ToString();
                CallsRequest(strFromDt, strToDt);
            }
            catch (Exception ex)
            {
                RaiseError("CallReqSent: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        #endregion

        private void frmOffliemmsg_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        #region ClearAll & Window_Loaded
        /// <summary>
        /// Resets session state so the messenger can start again. closeMessenger and
        /// IsAllClientListCompleted are set to false, messenger1 is cleared, and the three offline
        /// lists are emptied. Every chat, conference and offline window held in dicMessage,
        /// dicConfMessage and lstOffMessage is then closed. Reference.ClearAllIMService runs last.
        /// </summary>
        public void ClearAll()
        {
            try
            {
                closeMessenger = false;
                frmOffliemmsg = null;
                IsAllClientListCompleted = false;
                //Clear all controls
                if (messenger1 != null)
                    messenger1.ClearAll();
                messenger1.ListViewDetail();
                // The lists are cleared in place rather than set to null, so any code holding the
                // same list object sees it empty.
                if (lstOfflinemsg != null)
                    lstOfflinemsg.Clear();
                if (lstOfflineOrdermsg != null)
                    lstOfflineOrdermsg.Clear();
                if (lstOfflineSqrOffmsg != null)
                    lstOfflineSqrOffmsg.Clear();
                if (dicMessage != null)
                {
                    // Walking from the last index down keeps the indices still to be visited valid
                    // if closing a window removes its entry from the dictionary.
                    for (int i = dicMessage.Values.Count - 1; i >= 0; i--)
                    {
                        try
                        {
                            WndSendMessage frm = dicMessage.Values.ElementAt(i);
                            // A window that fails to close is reported, and the loop goes on to
                            // the next one.
                            frm.Close();
                        }
                        catch (Exception ex)
                        {
                            RaiseError("FrmMessenger: ClearAll() [FOR]: " + ex.Message + " --> " + ex.StackTrace);
                        }
                    }
                }
                if (dicConfMessage != null)
                {
                    for (int i = dicConfMessage.Values.Count - 1; i >= 0; i--)
                    {
                        try
                        {
                            WndChatConference frm = dicConfMessage.Values.ElementAt(i);
                            frm.Close();
                        }
                        catch (Exception ex)
                        {
                            RaiseError("FrmMessenger: ClearAll() [FOR 2]: " + ex.Message + " --> " + ex.StackTrace);
                        }
                    }
                }
                if (lstOffMessage != null)
                {
                    for (int i = lstOffMessage.Count - 1; i >= 0; i--)
                    {
                        try
                        {
                            lstOffMessage[i].Close();
                        }
                        catch (Exception ex)
                        {
                            RaiseError("FrmMessenger: ClearAll() [FOR 3]: " + ex.Message + " --> " + ex.StackTrace);
                        }
                    }
                }
                frmConfMessage = null;
                wndInviteConference = null;

                //################### Clear the IM Services & its Data ######################
                Reference.ClearAllIMService();
            }
            catch (Exception ex)
            {
                RaiseError("FrmMessenger: ClearAll(): " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Logs out every service in Reference.lstServicegrp except "sski". Each call to
        /// msgrProc.LogOut gets the service code from Utility.GetIM and the login name stored on
        /// the service.
        /// </summary>
        public void LogOutAllIM()
        {
            try
            {
                // The "sski" service is never logged out here. The method returns early when
                // it is the only one in the list.
                int count = Reference.lstServicegrp.Count(x => x.ServiceShortName.Trim().ToLower() != "sski".ToLower());
                if (count == 0)
                {
                    return;
                }

                foreach (IMService service in Reference.lstServicegrp)
                {
                    try
                    {
                        if (service.ServiceShortName.ToLower() == "sski".ToLower())
                        {
                            continue;
                        }
                        // Each logout has its own try, so one failure does not stop the rest.
                        msgrProc.LogOut(Utility.GetIM(service.ServiceShortName), service.LoginName);
                    }
                    catch (Exception ex)
                    {
                        RaiseError("FrmMessenger: LogOutAllIM() [FOR]: " + ex.Message + " --> " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("FrmMessenger: LogOutAllIM(): " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes a sender's chat window entry using the same trimmed lowercase key that
        /// SendMessage uses. An unknown key is ignored.
        /// </summary>
        private void RemoveMsgContact(string key)
        {
            try
            {
                if (dicMessage.ContainsKey(key.Trim().ToLower()))
                {
                    dicMessage.Remove(key.Trim().ToLower());
                }
            }
            catch (Exception ex)
            {
                RaiseError("RemoveMsgContact(string):Messenger" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the startup sequence, and the order matters. ArcSettingfileName must be built
        /// before the archive settings are loaded and before DeleteMsgArchiveFiles joins it with a
        /// service folder. The ProcessData thread starts after the try block, so it starts even
        /// when a startup step failed and was reported.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.SmileyXmlPath = Constants.AppPath + "\\Smileys\\emoticons.xml";
                MessengerConnection.GetRef().LoadConfiguration();
                //Note: Get the Password from Compression
                if (!string.IsNullOrEmpty(MessengerConnection.GetRef().CompressPassword))
                    MessengerConnection.GetRef().kadavusol = xceed.DeCompress(MessengerConnection.GetRef().CompressPassword);

                #region Create the Archive File and Directory
                // Builds AppPath\Profile\<LoginID>\Archive one level at a time. ArcSettingfileName
                // ends up holding that folder path, not a file name.
                ArcSettingfileName = Constants.AppPath + "\\Profile";

                if (!Directory.Exists(ArcSettingfileName))
                    Directory.CreateDirectory(ArcSettingfileName);           
                ArcSettingfileName = ArcSettingfileName + "\\" + UserInfo.LoginID;                
                if (!Directory.Exists(ArcSettingfileName))
                    Directory.CreateDirectory(ArcSettingfileName);
                ArcSettingfileName = ArcSettingfileName + "\\Archive";
                if (!Directory.Exists(ArcSettingfileName))
                    Directory.CreateDirectory(ArcSettingfileName);
                // The archive settings file lives inside the per-user Archive folder.
                ArchiveSetting.GetRef().LoadConfiguration(Path.Combine(ArcSettingfileName, "RecordArchiveSetting.dat"));

                #endregion Create the Archive File and Directory

                // Association users are marked as having a complete client list at once, and they
                // are the only users for whom the contact status request below is sent.
                if (UserInfo.UserType == Constants.UserType.Association)
                    IsAllClientListCompleted = true;
                if (File.Exists(Constants.AppPath + "\\SK_Login.swf"))
                    messenger1.PlayFlash(Constants.AppPath + "\\SK_Login.swf");
                // At load time the To picker cannot be set earlier than the From value.
                messenger1.dtpTo.MinDate = messenger1.dtpFrom.Value;

                // Fresh lists replace any left from an earlier session.
                lstOfflinemsg = new List<COfflineMsgs>();
                lstOfflineOrdermsg = new List<COfflineMsgs>();
                lstOfflineSqrOffmsg = new List<COfflineMsgs>();

                // The hook sends this window's Win32 messages to WindowProc. The window handle
                // exists by the time Loaded fires.
                System.Windows.Interop.HwndSource source = (System.Windows.Interop.HwndSource)System.Windows.PresentationSource.FromDependencyObject(this);
                source.AddHook(new System.Windows.Interop.HwndSourceHook(WindowProc));

                this.Visibility = System.Windows.Visibility.Visible;
                this.ShowInTaskbar = true;

                login.LoginName = LoginName;
                login.AvailableStatus = 1;
                // IsMessengerLogin is 0 when closeMessenger is set and 1 otherwise.
                login.IsMessengerLogin = (closeMessenger == true) ? 0 : 1;
                messenger1.SetLogin = login;

                if (UserInfo.UserType == Constants.UserType.Association)
                    SendContactStatusRequest("1");  //Get the Contact List
                messenger1.tpMessenger.Focus();

                InitializeNotifyIcon();
                ReadIMLogin();

                #region Delete the Archive File
                // Archives are pruned for a service only when archiving is on for it and its days
                // setting is not "never" in any letter case. The folder names passed are sski,
                // yah, msn and jab.
                if (ArchiveSetting.GetRef().IsPelralix && ArchiveSetting.GetRef().SSKIDays.ToLower() != "never")
                    DeleteMsgArchiveFiles("sski".ToLower(), ArchiveSetting.GetRef().SSKIDays);
                if (ArchiveSetting.GetRef().IsYahoo && ArchiveSetting.GetRef().YahDays.ToLower() != "never")
                    DeleteMsgArchiveFiles("yah".ToLower(), ArchiveSetting.GetRef().YahDays);
                if (ArchiveSetting.GetRef().IsMSN && ArchiveSetting.GetRef().MsnDays.ToLower() != "never")
                    DeleteMsgArchiveFiles("msn".ToLower(), ArchiveSetting.GetRef().MsnDays);
                if (ArchiveSetting.GetRef().IsGTalk && ArchiveSetting.GetRef().JabDays.ToLower() != "never")
                    DeleteMsgArchiveFiles("jab".ToLower(), ArchiveSetting.GetRef().JabDays);
                #endregion Delete the Archive File
                lstRestrictedID.Add("offline@offline.com");
                msgrProc.ConnectServer();
            }
            catch (Exception ex)
            {
                RaiseError("Window_Loaded Message: " + ex.Message + " --> " + ex.StackTrace);
            }

            messenger1.txtSearchID.Text = "Type ID to Search";
            // As a background thread, it does not keep the process alive once the foreground
            // threads end.
            thProcess = new Thread(new ThreadStart(ProcessData));
            thProcess.Name = "RALBENOMessengerThread";
            thProcess.IsBackground = true;
            thProcess.Start();
        }

        /// <summary>
        /// Deletes archive files older than the given number of days under
        /// ArcSettingfileName\service, then removes folders left empty. Subfolders are handled one
        /// at a time, each in its own try. A service folder with no subfolders is deleted at once.
        /// </summary>
        private void DeleteMsgArchiveFiles(string service, string days1)
        {
            List<CArchiveFile> lstfiles;
            string servicepath;

            try
            {
                lstfiles = new List<CArchiveFile>();
                servicepath = Path.Combine(ArcSettingfileName, service);
                if (Directory.Exists(servicepath))
                {
                    var dircs = Directory.GetDirectories(servicepath);
                    if (dircs.Length == 0)
                    {
                        Directory.Delete(servicepath);
                        return;
                    }
                    foreach (string dirc in dircs)
                    {
                        try
                        {
                            foreach (string file in Directory.GetFiles(dirc))
                            {
                                lstfiles.Add(new CArchiveFile { FileName = file, FileWriteDate = File.GetLastWriteTime(file) });
                            }
                            // days1 must be an integer. A non-numeric value throws here, is
                            // reported, and this subfolder is skipped.
                            int days = Convert.ToInt32(days1);
                            DateTime retval = DateTime.Now;
                            retval = DateTime.Now.AddDays(-days);
                            // The cutoff is the end of the day that many days ago. With days 7 and
                            // a run on day D, the cutoff is 23:59:59 of day D-7, so files last
                            // written on day D-7 or earlier are deleted and files from day D-6
                            // onward are kept.
                            retval = new DateTime(retval.Year, retval.Month, retval.Day, 23, 59, 59);
                            var dfiles = lstfiles.Where(x => x.FileWriteDate < retval).OrderByDescending(x => x.FileWriteDate);

                            // When no file is old enough, the subfolder is removed only if it
                            // holds no files.
                            if (dfiles.Count() == 0)
                            {
                                if (Directory.GetFiles(dirc).Length == 0)
                                    Directory.Delete(dirc);
                                continue;
                            }

                            for (int idx = 0; idx < dfiles.Count(); idx++)
                            {
                                try
                                {
                                    string filename = Path.Combine(dirc, dfiles.ElementAt(idx).FileName);
                                    if (File.Exists(filename))
                                        File.Delete(filename);
                                }
                                catch (Exception ex)
                                {
                                    RaiseError("DeleteMsgArchiveFiles: [FOR2] " + ex.Message + " --> " + ex.StackTrace);
                                }
                            }
                            // A subfolder is removed once its last file has been deleted.
                            if (Directory.GetFiles(dirc).Length == 0)
                                Directory.Delete(dirc);
                        }
                        catch (Exception ex)
                        {
                            RaiseError("DeleteMsgArchiveFiles: [FOR] " + ex.Message + " --> " + ex.StackTrace);
                        }
                    }
                }
                // The service folder itself is removed when no subfolders remain in it.
                if (Directory.Exists(servicepath))
                {
                    if (Directory.GetDirectories(servicepath).Length == 0)
                        Directory.Delete(servicepath);
                }
            }
            catch (Exception ex)
            {
                RaiseError("DeleteMsgArchiveFiles: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        #endregion
        #endregion Window Events
    }
}
