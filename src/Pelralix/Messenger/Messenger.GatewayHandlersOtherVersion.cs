/*
 * Handles events from the messenger back end and from its dialog windows, and turns them into UI
 * on the main window: typing notices, conference joins, contact approval dialogs, login responses,
 * contact status changes and incoming messages. Chat windows are kept one per contact in
 * dicMessage, keyed by the trimmed, lowercased login id. Each incoming-message handler either
 * reuses the window found there or builds a new WndSendMessage, wires its events, shows it and
 * only then registers it. Work on windows goes through Dispatcher.Invoke, so these handlers can be
 * called from a thread other than the UI thread. A contact's status is found through GetGroup,
 * taking the first group that holds the contact and that contact's Status, where "3" leads to a
 * two-record offline notice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Pelralix.AllInOneMessenger;
using Pelralix.Chat;
using Control = System.Windows.Forms.Control;
using Global = Pelralix.TradeTiger.Global;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBox = System.Windows.MessageBox;
using VerticalAlignment = System.Windows.VerticalAlignment;


namespace Pelralix.Messenger
{
    public partial class Messenger
    {
        /// <summary>
        /// Raised by a chat window's OnTyping event. A start marker appends an entry to Typing and
        /// then shows "&lt;name&gt; is typing..." for the last entry. Any other text marks the last
        /// entry as stopped and clears the notice. Nothing happens when Typing is null, when
        /// msgrProc is null, or when msgrProc.GetIMDUD rejects the lowercased im code.
        /// </summary>
        void WndSendMessage_OnTyping(string Message, string im, string LoginName)
        {
            if (Typing == null) return;
            try
            {
                if (msgrProc == null || !msgrProc.GetIMDUD(im.ToLower())) return;

                // Only these two exact literals count as a start. Every other text, empty
                // included, takes the stop branch.
                if (Message == "Tying" || Message == "Ty..")
                {
                    // Each start appends a new entry. Only the last entry is ever read, both here
                    // and in the stop branch.
                    Typing.Add(new WUpdateIMStatus() { Name = LoginName, Type = "start" });

                    if (Typing.Count > 0)
                        Dispatcher.Invoke(new Action(() =>
                        {
                            // The last entry is read when the delegate runs on the UI thread, so
                            // its Type is whatever it holds at that moment.
                            if (Typing[Typing.Count - 1].Type == "start")
                                this.WndSendMessage.TypingMessage(Typing[Typing.Count - 1].Name + " is typing...");
                            else
                                this.WndSendMessage.TypingMessage("");
                        }));
                }
                else
                {
                    // A stop changes the Type of the last entry and clears the notice on the UI
                    // thread.
                    if (Typing.Count > 0)
                    {
                        // Only the last entry is changed. Earlier entries keep their Type.
                        Typing[Typing.Count - 1].Type = "stop";
                        Dispatcher.Invoke(new Action(() => this.WndSendMessage.TypingMessage("")));
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }


        /// <summary>
        /// The message must hold at least one ';'. The second field becomes the first argument of
        /// CreateFriendRoom and the first field the third, with _master between them. For example,
        /// "a;b" gives CreateFriendRoom("b", _master, "a").
        /// </summary>
        void frmConfirmConf_OnJoinClick(string message)
        {
            var room = new WndConferenceRoom();
            room.CreateFriendRoom(message.Split(';')[1], _master, message.Split(';')[0]);

            // The room runs on the thread returned by PelralixApplication.CreateWindow. A
            // System.Threading.Thread does nothing until Start is called on it.
            Thread wnd = this.PelralixApplication.CreateWindow(room);
            wnd.Start();
        }

        /// <summary>
        /// The notification uses the fixed heading "IM Chat" and the tag "Received Message" rather
        /// than the Title passed in.
        /// </summary>
        void frmConfirmConf_OnRaiseError(string Message, string Title)
        {
            AddNotification(Message,
                0, "IM Chat", null, "Received Message");

        }

        void frmConfirmConf_OnSendReq(DateTime SendTime, string From, string To, string Message, int Style, string ConfId)
        {
        }

        /// <summary>
        /// Forwards the caller's Title with the "Deny Contact" tag.
        /// </summary>
        void frmContactDenied_OnRaiseError(string Message, string Title)
        {
            AddNotification(Message,
                0, Title, null, "Deny Contact");
        }

        /// <summary>
        /// Uses the same "Deny Contact" tag as the denied-contact handler, so both dialogs raise
        /// notifications that look alike.
        /// </summary>
        void frmApproveContact_OnRaiseError(string Message, string Title)
        {
            AddNotification(Message,
                   0, Title, null, "Deny Contact");
        }

        private void frmOffliemmsg_OnMouseClick(Point point)
        {
        }

        /// <summary>
        /// Opens or focuses the chat window for a contact double-clicked in the offline-message
        /// list. If a window already exists in dicMessage, it is activated and restored. Otherwise
        /// a new window is built, shown and registered, and it gets the offline notice when the
        /// contact's status is "3".
        /// </summary>
        private void frmOffliemmsg_OnMouseDblClick(Point point, string title, string imCode, string FriendID)
        {
            try
            {
                // Because "3" is the default, a contact found in no group of imCode is treated
                // like one whose Status is "3", and its window title stays empty.
                string strStatus = "3", displayname = "";
                // FriendID is compared trimmed and lowercased against each contact name. The query
                // is enumerated once by Count and again by ElementAt.
                var strgroups = from x in GetGroup(imCode)
                                where x.Contacts.Count(y => y.ContactName.Trim().ToLower() == FriendID.Trim().ToLower()) > 0
                                select x;
                if (strgroups.Count() > 0)
                {
                    // Only the first matching group is used. ElementAt(0) on status cannot run out
                    // of items, because that group was picked for holding a matching contact.
                    var groups = strgroups.ElementAt(0).Contacts;
                    var status = from x in groups
                                 where x.ContactName.Trim().ToLower() == FriendID.Trim().ToLower()
                                 select x.Status;
                    strStatus = status.ElementAt(0);
                    displayname = Utility.GetDisplayName(imCode, FriendID.Trim().ToLower());
                }
                // The trimmed, lowercased key makes ids that differ only in case or surrounding
                // spaces share one window.
                if (dicMessage.ContainsKey(FriendID.Trim().ToLower()))
                {
                    frmSndMessage = dicMessage[FriendID.Trim().ToLower()];
                    frmSndMessage.Activate();
                    if (frmSndMessage.WindowState == WindowState.Minimized)
                        frmSndMessage.WindowState = WindowState.Normal;
                }
                else
                {
                    // GSMS codes never get a new window from this handler. A window already in
                    // dicMessage is still activated by the branch above.
                    if (Utility.GetIM(imCode) == IM.GSMS)
                        return;

                    // DoProcessMessage and DoProcessChatMessage attach the same set of handlers,
                    // so windows opened by any of the three paths behave alike.
                    frmSndMessage = new WndSendMessage();
                    frmSndMessage.OnClosing += frmSendMessage_OnClosing;
                    frmSndMessage.OnSendReguest += frmSendMessage_OnSendReguest;
                    frmSndMessage.OnRaiseError += frmSendMsg_OnRaiseError;
                    frmSndMessage.OnHyperLinkClick += frmSendMsg_OnHyperLinkClick;
                    frmSndMessage.OnNormalIMMsgSend += frmSendMsg_OnNormalIMMsgSend;
                    frmSndMessage.OnTyping += WndSendMessage_OnTyping;
                    frmSndMessage.Title = displayname;
                    frmSndMessage.IMCode = imCode;
                    // Tag keeps FriendID exactly as passed in, while the dictionary key is trimmed
                    // and lowercased.
                    frmSndMessage.Tag = FriendID;

                    // SmileyFileName is set only when a Smileys folder exists under AppPath.
                    // Otherwise the window keeps its own default.
                    if (Directory.Exists(Global.Constants.AppPath + "\\Smileys"))
                        frmSndMessage.SmileyFileName = Global.Constants.AppPath + "\\Smileys";

                    frmSndMessage.SetName = "";
                    frmSndMessage.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");

                    // This is a static Windows Forms setting, so it applies to every Windows Forms
                    // control in the process, not only this window.
                    Control.CheckForIllegalCrossThreadCalls = true;

                    // A smiley picker is built for every new window, with its Tag pointing back at
                    // that window. It is closed below unless the window's IM code passes the
                    // check.
                    var smiley = new WndSmiley(this.SmileyFileName) { Tag = frmSndMessage };

                    smiley.cnvSmiley.Visibility = Visibility.Collapsed;

                    smiley.OnSendReq += frmSmiley_OnSendReq;
                    smiley.OnSmiley += frmSmiley_OnSmiley;

                    var imchk = Utility.GetIM(imCode);

                    // For GSMS the method has already returned before any window was built.
                    if (imchk == IM.GSMS)
                        return;

                    var imcode = frmSndMessage.IMCode;

                    // Setting Owner to the main window keeps the chat window above it and
                    // minimizes it along with it.
                    frmSndMessage.Owner = this;
                    frmSndMessage.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                    frmSndMessage.Show();

                    // The window is registered only after Show returns, so an exception while it
                    // is being built leaves no entry. Dictionary.Add throws on a duplicate key,
                    // but contacts already in dicMessage take the branch above.
                    dicMessage.Add(FriendID.Trim().ToLower(), frmSndMessage);

                    // The picker is shown only when IMCode equals the lowercased name of IM.AIM.
                    // It is placed 45 units in from the chat window's right edge and 35 units up
                    // from its bottom, in screen coordinates.
                    if (imcode == IM.AIM.ToString().ToLower())
                    {
                        smiley.Show();
                        smiley.Owner = frmSndMessage;

                        // Canvas.SetLeft and Canvas.SetTop affect layout only for an element
                        // inside a Canvas. The picker window's real position comes from Left and
                        // Top below.
                        Canvas.SetLeft(smiley, frmSndMessage.ActualWidth - 45);
                        Canvas.SetTop(smiley, frmSndMessage.ActualHeight - 43);

                        smiley.Left = frmSndMessage.Left + frmSndMessage.ActualWidth - 45;
                        smiley.Top = frmSndMessage.Top + frmSndMessage.ActualHeight - 35;
                    }
                    else
                        smiley.Close();

                    // The notice is two records. Each is a list of fields joined by spRep and ends
                    // with NEWLINE. The first says "<title> appears to be offline", and the second
                    // " and will receive your messages after signing in." They differ only in the
                    // third and fourth fields ("N"/"Bold" against "I"/"Normal"). The other
                    // handlers here build the same layout.
                    if (strStatus == "3")
                        frmSndMessage.OfflineMessage = "Trebuchet MS" + Global.Constants.spRep +
                               "12" + Global.Constants.spRep +
                               "N" + Global.Constants.spRep +
                               "Bold" + Global.Constants.spRep +
                               "0" + Global.Constants.spRep +
                               "FF000000" + Global.Constants.spRep +
                               "RUN" + Global.Constants.spRep + frmSndMessage.Title + " appears to be offline" + Global.Constants.NEWLINE +
                               "Trebuchet MS" + Global.Constants.spRep +
                               "12" + Global.Constants.spRep +
                               "I" + Global.Constants.spRep +
                               "Normal" + Global.Constants.spRep +
                               "0" + Global.Constants.spRep +
                               "FF000000" + Global.Constants.spRep +
                               "RUN" + Global.Constants.spRep + " and will receive your messages after signing in." + Global.Constants.NEWLINE;
                }

            }


            catch (Exception ex)
            {
                // Any exception while looking up or building the window is logged. The user sees
                // no error.
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        /// <summary>
        /// Runs only when msgrProc exists, GetIMDualLogin returns true and GetThread returns
        /// non-null. It looks up msgrProc's own login name among the contacts of the "sski" groups,
        /// and when found it activates and restores a window from dicMessage.
        /// </summary>
        private void DoProcessStatusMessage()
        {
            if (msgrProc == null || !msgrProc.GetIMDualLogin() || msgrProc.GetThread() == null) return;

            // SetThread(false) runs before the lookup, so it happens even when no group matches or
            // no window is found.
            msgrProc.SetThread(false);

            var strgroups = from x in GetGroup("sski")
                            where x.Contacts.Count(y => y.ContactName.Trim().ToLower() == msgrProc.GetLoginName().Trim().ToLower()) > 0
                            select x;
            // When no "sski" group holds the login name, nothing else happens.
            if (strgroups.Count() > 0)
            {
                var groups = strgroups.ElementAt(0).Contacts;
                var status = from x in groups
                             where x.ContactName.Trim().ToLower() == msgrProc.GetLoginName().Trim().ToLower()
                             select x.Status;

                if (dicMessage.ContainsKey(status.ElementAt(0).Trim().ToLower()))
                {
                    frmSndMessage = dicMessage[status.ElementAt(0).Trim().ToLower()];
                    frmSndMessage.Activate();
                    if (frmSndMessage.WindowState == WindowState.Minimized)
                        frmSndMessage.WindowState = WindowState.Normal;
                }
            }
        }

        /// <summary>
        /// The whole switch runs on the UI thread because every branch creates a window. "deny" and
        /// "confirm" are the only Type values handled. Any other value does nothing.
        /// </summary>
        private void DoProcessBuddyApprove(AllInOneMessenger.BuddyApprove buddy)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                switch (buddy.Type)
                {
                    case "deny":
                        {
                            // The contact is removed from ServiceData before the notice appears,
                            // so the list no longer holds it when the user reads the dialog.
                            ServiceData.Reference.RemoveContactinGroup(buddy.IM, buddy.Name);

                            var wndDeniedContact = new WndContactDenied();
                            wndDeniedContact.OnRaiseError += frmContactDenied_OnRaiseError;
                            wndDeniedContact.DeniedID = buddy.Name + " has denied your request to add them to your Messenger List.";
                            wndDeniedContact.Message = "";
                            wndDeniedContact.Title = "Add Contact Request Denied";
                            wndDeniedContact.Owner = this;

                            // EnableModelessKeyboardInterop lets a WPF window shown modelessly
                            // next to Windows Forms code receive keyboard input.
                            ElementHost.EnableModelessKeyboardInterop(wndDeniedContact);

                            wndDeniedContact.Show();
                        }
                        break;
                    case "confirm":
                        // If the contact is already in that IM's list, the acceptance notice is
                        // shown and the friend is added. Otherwise an approval dialog is opened,
                        // carrying the request's IM, login, name and description.
                        if (ServiceData.Reference.IsContactExistsinIM(buddy.IM, buddy.Name))
                        {
                            var wnddenied = new WndContactDenied();
                            wnddenied.OnRaiseError += frmContactDenied_OnRaiseError;

                            wnddenied.DeniedID = buddy.Name + " has accepted your request to add them to your Messenger List.";
                            wnddenied.Message = "";
                            wnddenied.Title = "Add Contact Request Accepted";
                            wnddenied.Owner = this;
                            ElementHost.EnableModelessKeyboardInterop(wnddenied);
                            wnddenied.Show();
                            // Show does not block, so AddFriend runs right after the notice opens.
                            // This branch is the only one here that adds a friend.
                            this.msgrProc.AddFriend(Utility.GetIM(buddy.IM), buddy.Login, buddy.Name, AllInOneMessenger.Constants.FriendShipType.Fwd, "", "");
                        }
                        else
                        {
                            var wndApprContact = new WndApproveContact();
                            wndApprContact.OnRaiseError += frmApproveContact_OnRaiseError;
                            wndApprContact.IMCode = buddy.IM;
                            wndApprContact.LoginName = buddy.Login;
                            wndApprContact.RequestID = buddy.Name;
                            // A message of exactly "undefined" becomes an empty description. Any
                            // other value passes through unchanged.
                            wndApprContact.Description = buddy.Message == "undefined" ? "" : buddy.Message;
                            wndApprContact.Owner = this;

                            ElementHost.EnableModelessKeyboardInterop(wndApprContact);
                            wndApprContact.Show();
                        }
                        break;
                }
            }));
        }

        /// <summary>
        /// Three progress texts are handled and return early. Every other ResponseText is treated
        /// as an error: the im's login flag is cleared, a message box shows the text with the IM's
        /// full name, and bx gets the same text. Then the service is removed for one disconnect
        /// case, and the login window is refocused for all others.
        /// </summary>
        private void DoProcessMessageResponse(string im, string loginName, string ResponseText)
        {
            switch (ResponseText)
            {
                // Both "getting Ready" texts only call SetReady(im, false) when msgrProc exists,
                // and show nothing.
                case "Service is getting Ready":
                    {
                        if (msgrProc != null)
                            msgrProc.SetReady(im, false);

                        return;
                    }
                case "Service is getting Ready. Trying to login Shortly":
                    {
                        if (msgrProc != null)
                            msgrProc.SetReady(im, false);

                        return;
                    }
                // This branch runs on the calling thread, not through Dispatcher, unlike the error
                // path below.
                case "Authenticating":
                    {
                        menu.Visibility = Visibility.Visible;
                        // The login window is touched only while it is not disposed.
                        if (wndIMLogin != null && !WndIMLogin.IsDisposed(wndIMLogin))
                            wndIMLogin.PBar.Visibility = Visibility.Visible;

                        return;
                    }
            }

            Dispatcher.Invoke(new Action(() =>
            {
                // The key is the lowercased im. An im with no entry in dicLoginIM is skipped.
                if (dicLoginIM.ContainsKey(im.ToLower()))
                    dicLoginIM[im.ToLower()].IsLoging = false;

                // MessageBox.Show with an owner blocks until the user closes it, so bx and the
                // steps after it run only once the box is dismissed.
                MessageBox.Show(this, ResponseText + " - [" + Utility.GetIMFullName(im.ToLower()) + "]", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Error);

                if (bx != null)
                    bx(ResponseText + " - [" + Utility.GetIMFullName(im.ToLower()) + "]");

                // im is lowercased and ResponseText is trimmed and lowercased before comparing, so
                // " Disconnected " with that im code removes the service and refreshes the list
                // view.
                if (im.ToLower() == "msn".ToLower() && ResponseText.Trim().ToLower() == "disconnected")
                {
                    ServiceData.Reference.RemoveService(im.ToLower());
                    messenger1.ListViewDetail();
                }
                else
                {
                    if (wndIMLogin != null && !WndIMLogin.IsDisposed(wndIMLogin))
                    {
                        // Only the exact, case-sensitive "Invalid Password" moves focus to the
                        // password box. Every other error moves focus to the user-name box. The
                        // login button is enabled again in both cases.
                        if (ResponseText == "Invalid Password")
                            wndIMLogin.SetFocusForControl(wndIMLogin.txtPassword, im.ToLower());
                        else
                            wndIMLogin.SetFocusForControl(wndIMLogin.txtUserName, im.ToLower());

                        wndIMLogin.btnLogin.IsEnabled = true;
                    }
                }
            }));
        }

        /// <summary>
        /// Status "1" maps to facts "BSY" and every other value to "FLN". Either way the result
        /// goes to HandleContactStatus under the lowercased name of IM.SRKH before any window is
        /// touched. If a chat window exists for the contact, "1" adds a signed-back-in notice, "3"
        /// and "4" add the offline notice, and any other value leaves OfflineMessage as it was. The
        /// window is activated and restored in all cases.
        /// </summary>
        private void DoProcessContactStatus(string status, string loginId, string displayName)
        {
            string facts;
            var im = IM.SRKH.ToString().ToLower();
            switch (status)
            {
                case "1":
                    facts = "BSY";
                    break;
                default:
                    facts = "FLN";
                    break;
            }
            // This call runs for every status, even when no chat window exists. loginId is
            // lowercased here but not trimmed, while the dictionary lookup below does trim it.
            HandleContactStatus(im, loginId.ToLower(), facts, displayName, true);
            try
            {
                if (dicMessage.ContainsKey(loginId.Trim().ToLower()))
                {
                    // This local shadows the frmSndMessage member, so the member keeps its earlier
                    // value.
                    var frmSndMessage = dicMessage[loginId.Trim().ToLower()];
                    Dispatcher.Invoke(new Action(() =>
                    {
                        switch (status)
                        {
                            case "1":
                                // DateTime.Now is read when the delegate runs on the UI thread,
                                // and it is formatted with the current culture by string
                                // concatenation.
                                frmSndMessage.OfflineMessage = "Trebuchet MS" + Global.Constants.spRep +
                                                             "12" + Global.Constants.spRep +
                                                             "N" + Global.Constants.spRep +
                                                             "Bold" + Global.Constants.spRep +
                                                             "0" + Global.Constants.spRep +
                                                             "FF000000" + Global.Constants.spRep +
                                                             "RUN" + Global.Constants.spRep + displayName +
                                                             " has signed back in (" + DateTime.Now +
                                                             ")" + Global.Constants.NEWLINE;
                                break;

                            case "3":
                            case "4":
                                frmSndMessage.OfflineMessage = "Trebuchet MS" + Global.Constants.spRep +
                                                             "12" + Global.Constants.spRep +
                                                             "N" + Global.Constants.spRep +
                                                             "Bold" + Global.Constants.spRep +
                                                             "0" + Global.Constants.spRep +
                                                             "FF000000" + Global.Constants.spRep +
                                                             "RUN" + Global.Constants.spRep + displayName +
                                                             " appears to be offline" + Global.Constants.NEWLINE +
                                                             "Trebuchet MS" + Global.Constants.spRep +
                                                             "12" + Global.Constants.spRep +
                                                             "I" + Global.Constants.spRep +
                                                             "Normal" + Global.Constants.spRep +
                                                             "0" + Global.Constants.spRep +
                                                             "FF000000" + Global.Constants.spRep +
                                                             "RUN" + Global.Constants.spRep +
                                                             " and will receive your messages after signing in." +
                                                             Global.Constants.NEWLINE;
                                break;
                        }
                        // Activation and restore happen whatever the status, including values that
                        // set no notice.
                        frmSndMessage.Activate();
                        if (frmSndMessage.WindowState == WindowState.Minimized)
                            frmSndMessage.WindowState = WindowState.Normal;
                    }));
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        /// <summary>
        /// Plays winnudge.wav from the current directory when the file exists, then shows Message
        /// in the sender's chat window. For a known sender the sound plays on the calling thread,
        /// and only the message update and activation go to the UI thread. For a new sender the
        /// whole window is built on the UI thread. The status lookup for a new window uses the
        /// "sski" groups. Message is assigned only when it is non-empty.
        /// </summary>
        private void DoProcessMessage(string fromloginId, string im, string Message, string DisplayName)
        {
            try
            {
                System.Media.SoundPlayer simpleSound;
                // The lambdas capture this local. Dispatcher.Invoke is synchronous, so any
                // assignment made inside the delegate has finished when Invoke returns.
                WndSendMessage frmSndMessage = null;

                if (dicMessage.ContainsKey(fromloginId.Trim().ToLower()))
                {
                    frmSndMessage = dicMessage[fromloginId.Trim().ToLower()];

                    // The path is built from the process's current directory, not from AppPath, so
                    // whether the file is found depends on where the process was started.
                    string itemPath = Directory.GetCurrentDirectory() + "\\winnudge.wav";
                    if (File.Exists(itemPath))
                    {
                        simpleSound = new SoundPlayer(itemPath);
                        // SoundPlayer.Play starts playback and returns without waiting for the
                        // sound to finish.
                        simpleSound.Play();
                    }

                    Dispatcher.Invoke(new Action(() =>
                    {
                        if (!string.IsNullOrEmpty(Message))
                            frmSndMessage.Message = Message;

                        frmSndMessage.Activate();
                        if (frmSndMessage.WindowState == WindowState.Minimized)
                            frmSndMessage.WindowState = WindowState.Normal;
                    }));
                }
                else
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        frmSndMessage = new WndSendMessage();
                        frmSndMessage.OnClosing += frmSendMessage_OnClosing;
                        frmSndMessage.OnSendReguest += frmSendMessage_OnSendReguest;
                        frmSndMessage.OnRaiseError += frmSendMsg_OnRaiseError;
                        frmSndMessage.OnHyperLinkClick += frmSendMsg_OnHyperLinkClick;
                        frmSndMessage.OnNormalIMMsgSend += frmSendMsg_OnNormalIMMsgSend;
                        frmSndMessage.OnTyping += WndSendMessage_OnTyping;
                        frmSndMessage.Title = DisplayName;
                        frmSndMessage.IMCode = im;
                        frmSndMessage.Tag = fromloginId;

                        if (Directory.Exists(Global.Constants.AppPath + "\\Smileys"))
                            frmSndMessage.SmileyFileName = Global.Constants.AppPath + "\\Smileys";

                        frmSndMessage.SetName = "";
                        frmSndMessage.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");
                        Control.CheckForIllegalCrossThreadCalls = true;
                        ElementHost.EnableModelessKeyboardInterop(frmSndMessage);

                        string itemPath = Directory.GetCurrentDirectory() + "\\winnudge.wav";
                        if (File.Exists(itemPath))
                        {
                            simpleSound = new System.Media.SoundPlayer(itemPath);
                            simpleSound.Play();
                        }

                        // The group lookup uses the literal code "sski" rather than the im
                        // parameter.
                        var strgroups = from x in GetGroup("sski")
                                        where x.Contacts.Count(y => y.ContactName.Trim().ToLower() == fromloginId.Trim().ToLower()) > 0
                                        select x;

                        if (strgroups.Count() > 0)
                        {
                            var groups = strgroups.ElementAt(0).Contacts;
                            var status = from x in groups
                                         where x.ContactName.Trim().ToLower() == fromloginId.Trim().ToLower()
                                         select x.Status;
                            // Only an exact "3" adds the offline notice here. A status of "4" does
                            // not, unlike the contact status handler.
                            if (status.ElementAt(0) == "3")
                                frmSndMessage.OfflineMessage = "Trebuchet MS" + Global.Constants.spRep +
                                    "12" + Global.Constants.spRep +
                                    "N" + Global.Constants.spRep +
                                    "Bold" + Global.Constants.spRep +
                                    "0" + Global.Constants.spRep +
                                    "FF000000" + Global.Constants.spRep +
                                    "RUN" + Global.Constants.spRep + DisplayName + " appears to be offline" + Global.Constants.NEWLINE +
                                    "Trebuchet MS" + Global.Constants.spRep +
                                    "12" + Global.Constants.spRep +
                                    "I" + Global.Constants.spRep +
                                    "Normal" + Global.Constants.spRep +
                                    "0" + Global.Constants.spRep +
                                    "FF000000" + Global.Constants.spRep +
                                    "RUN" + Global.Constants.spRep +
                                    " and will receive your messages after signing in." + Global.Constants.NEWLINE;

                        }
                        if (!string.IsNullOrEmpty(Message))
                            frmSndMessage.Message = Message;

                        // If setting Owner throws, the exception is swallowed and the window is
                        // shown without an owner.
                        try
                        {
                            frmSndMessage.Owner = this;
                        }
                        catch (Exception)
                        {
                        }

                        frmSndMessage.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        frmSndMessage.Show();

                        // The window is added to dicMessage after Show, inside the same UI-thread
                        // delegate.
                        dicMessage.Add(fromloginId.Trim().ToLower(), frmSndMessage);
                    }));
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        /// <summary>
        /// Works like DoProcessMessage, with three differences: the text and IM code come from
        /// msgText, no sound is played, and the whole lookup-or-create runs under a lock on
        /// dicMessage. For a new window, the group lookup and IMCode both use msgText.IM.
        /// </summary>
        private void DoProcessChatMessage(string fromloginId, string im, TextMessage msgText, string DisplayName)
        {
            try
            {
                // The lock is held across the synchronous Dispatcher.Invoke calls. This keeps the
                // check and the later Add together, as seen by other code that also locks
                // dicMessage.
                lock (dicMessage)
                {
                    WndSendMessage frmSndMessage = null;

                    if (dicMessage.ContainsKey(fromloginId.Trim().ToLower()))
                    {
                        frmSndMessage = dicMessage[fromloginId.Trim().ToLower()];

                        Dispatcher.Invoke(new Action(() =>
                        {
                            if (!string.IsNullOrEmpty(msgText.Message))
                                frmSndMessage.Message = msgText.Message;

                            frmSndMessage.Activate();
                            if (frmSndMessage.WindowState == WindowState.Minimized)
                                frmSndMessage.WindowState = WindowState.Normal;
                        }));
                    }
                    else
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            frmSndMessage = new WndSendMessage();
                            frmSndMessage.OnClosing += frmSendMessage_OnClosing;
                            frmSndMessage.OnSendReguest += frmSendMessage_OnSendReguest;
                            frmSndMessage.OnRaiseError += frmSendMsg_OnRaiseError;
                            frmSndMessage.OnHyperLinkClick += frmSendMsg_OnHyperLinkClick;
                            frmSndMessage.OnNormalIMMsgSend += frmSendMsg_OnNormalIMMsgSend;
                            frmSndMessage.Title = DisplayName;
                            frmSndMessage.IMCode = msgText.IM;
                            frmSndMessage.Tag = fromloginId;
                            frmSndMessage.OnTyping += WndSendMessage_OnTyping;
                            if (Directory.Exists(Global.Constants.AppPath + "\\Smileys"))
                                frmSndMessage.SmileyFileName = Global.Constants.AppPath + "\\Smileys";

                            frmSndMessage.SetName = "";
                            frmSndMessage.sendMessage1.ShowHidePanel("Show Recent Messages (F3)", "show");
                            Control.CheckForIllegalCrossThreadCalls = true;
                            ElementHost.EnableModelessKeyboardInterop(frmSndMessage);

                            var strgroups = from x in GetGroup(msgText.IM)
                                            where x.Contacts.Count(y => y.ContactName.Trim().ToLower() == fromloginId.Trim().ToLower()) > 0
                                            select x;

                            if (strgroups.Count() > 0)
                            {
                                var groups = strgroups.ElementAt(0).Contacts;
                                var status = from x in groups
                                             where x.ContactName.Trim().ToLower() == fromloginId.Trim().ToLower()
                                             select x.Status;

                                // Only an exact "3" from the first matching contact adds the
                                // offline notice.
                                if (status.ElementAt(0) == "3")
                                    frmSndMessage.OfflineMessage = "Trebuchet MS" + Global.Constants.spRep +
                                        "12" + Global.Constants.spRep +
                                        "N" + Global.Constants.spRep +
                                        "Bold" + Global.Constants.spRep +
                                        "0" + Global.Constants.spRep +
                                        "FF000000" + Global.Constants.spRep +
                                        "RUN" + Global.Constants.spRep + DisplayName + " appears to be offline" + Global.Constants.NEWLINE +
                                        "Trebuchet MS" + Global.Constants.spRep +
                                        "12" + Global.Constants.spRep +
                                        "I" + Global.Constants.spRep +
                                        "Normal" + Global.Constants.spRep +
                                        "0" + Global.Constants.spRep +
                                        "FF000000" + Global.Constants.spRep +
                                        "RUN" + Global.Constants.spRep +
                                        " and will receive your messages after signing in." + Global.Constants.NEWLINE;
                            }
                            if (!string.IsNullOrEmpty(msgText.Message))
                                frmSndMessage.Message = msgText.Message;

                            try
                            {

                                frmSndMessage.Owner = this;
                            }
                            catch (Exception)
                            {
                            }

                            frmSndMessage.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                            frmSndMessage.Show();

                            // The window is registered while the lock is still held, so a second
                            // chat message from the same sender that takes this lock later finds
                            // the window.
                            dicMessage.Add(fromloginId.Trim().ToLower(), frmSndMessage);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }
    }
}
