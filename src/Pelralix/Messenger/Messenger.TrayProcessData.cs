/*
 * Runs the Messenger window's tray icon and context menu, and the loop that handles incoming
 * messenger traffic. InitializeNotifyIcon builds the icon and menu. cmnu_Opening relabels the
 * sign-in item each time the menu opens, and the click handlers read that label and the shared
 * login.AvailableStatus to decide what to do. ProcessData takes MessengerData items from myQueue
 * without end and hands each payload to a handler chosen by its transaction code; paged replies
 * add to counter fields until a total is reached. Conference handlers find open windows in
 * dicConfMessage by conference id, and new WPF windows are created on the Dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.Chat;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for Messenger.xaml
    /// </summary>
    public partial class Messenger : Window
    {
        #region Notify Icon
        /// <summary>
        /// Creates the tray icon and its context menu, and wires each menu click to a handler in
        /// this class. If anything throws part-way, the error goes to RaiseError and the objects
        /// created so far stay in their fields, so the menu can be left partly built.
        /// </summary>
        private void InitializeNotifyIcon()
        {
            try
            {
                extendNotifyIcon = new ExtendNotifyIcon();
                // DoubleClick takes a parameterless handler here, which lets showMsgrmnuItem_Click
                // call the same method directly.
                extendNotifyIcon.DoubleClick += extendedNotifyIcon_DoubleClick;
                extendNotifyIcon.targetNotifyIcon.BalloonTipText = "Pelralix Messenger";
                extendNotifyIcon.targetNotifyIcon.Text = "Pelralix Messenger";
                extendNotifyIcon.targetNotifyIcon.Icon = Properties.Resources.favicon;

                cmnu = new System.Windows.Forms.ContextMenuStrip();
                // Opening fires before the menu is drawn each time, so the sign-in label and the
                // availability state are worked out again from the current sessions on every open.
                cmnu.Opening += cmnu_Opening;

                showMsgrmnuItem = new System.Windows.Forms.ToolStripMenuItem();
                seperator1 = new System.Windows.Forms.ToolStripSeparator();
                signOutMsgrmnuItem = new System.Windows.Forms.ToolStripMenuItem();
                seperator2 = new System.Windows.Forms.ToolStripSeparator();
                exitMsgrmnuItem = new System.Windows.Forms.ToolStripMenuItem();

                availabilityMsgrmnuItem = new System.Windows.Forms.ToolStripMenuItem();
                seperator3 = new System.Windows.Forms.ToolStripSeparator();
                availableMsgrmnuItem = new System.Windows.Forms.ToolStripMenuItem();
                busyMsgrmnuItem = new System.Windows.Forms.ToolStripMenuItem();
                invisibleMsgrmnuItem = new System.Windows.Forms.ToolStripMenuItem();

                // SuspendLayout, paired with ResumeLayout(false) at the end, gathers the item
                // additions and property changes into one layout pass. Passing false skips forcing
                // an immediate layout.
                cmnu.SuspendLayout();
                // Menu order is Show, separator, My Availability, separator, Sign Out, separator,
                // Exit. seperator2 sits between availability and sign-out and seperator3 between
                // sign-out and exit, whatever order they were created in.
                this.cmnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { showMsgrmnuItem, seperator1, availabilityMsgrmnuItem,seperator2, signOutMsgrmnuItem, seperator3, exitMsgrmnuItem });
                this.cmnu.Name = "cmnu1";

                // 
                // showMsgrmnuItem
                // 
                this.showMsgrmnuItem.Name = "mnuShowMsgr";
                this.showMsgrmnuItem.Size = new System.Drawing.Size(159, 22);
                this.showMsgrmnuItem.Text = "Show Pelralix Messenger";
                this.showMsgrmnuItem.Click += showMsgrmnuItem_Click;
               
                // 
                // signOutMsgrmnuItem
                // 
                this.signOutMsgrmnuItem.Name = "mnuSignOutMsgr";
                this.signOutMsgrmnuItem.Size = new System.Drawing.Size(159, 22);
                this.signOutMsgrmnuItem.Text = "Sign Out";
                this.signOutMsgrmnuItem.Click += signOutMsgrmnuItem_Click;
    
                // 
                // exitMsgrmnuItem
                // 
                this.exitMsgrmnuItem.Name = "mnuExit";
                this.exitMsgrmnuItem.Size = new System.Drawing.Size(159, 22);
                this.exitMsgrmnuItem.Text = "Exit";
                this.exitMsgrmnuItem.Click += exitMsgrmnuItem_Click;
    
                //
                //availability menu
                //
                this.availabilityMsgrmnuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { availableMsgrmnuItem, busyMsgrmnuItem, invisibleMsgrmnuItem});
                this.availabilityMsgrmnuItem.Name = "myAvailabilityToolStripMenuItem";
                this.availabilityMsgrmnuItem.Size = new System.Drawing.Size(153, 22);
                this.availabilityMsgrmnuItem.Text = "My Availability";

                // 
                // availableMsgrmnuItem
                // 
                this.availableMsgrmnuItem.Checked = true;
                this.availableMsgrmnuItem.CheckOnClick = true;
                this.availableMsgrmnuItem.CheckState = System.Windows.Forms.CheckState.Checked;
                this.availableMsgrmnuItem.Name = "availableMsgrmnuItem";
                this.availableMsgrmnuItem.ShowShortcutKeys = false;
                this.availableMsgrmnuItem.Size = new System.Drawing.Size(179, 22);
                this.availableMsgrmnuItem.Text = "Available";
                this.availableMsgrmnuItem.Click += availableMsgrmnuItem_Click;
                                                                
                // 
                // busyMsgrmnuItem
                // 
                this.busyMsgrmnuItem.CheckOnClick = true;
                this.busyMsgrmnuItem.Name = "busyMsgrmnuItem";
                this.busyMsgrmnuItem.Size = new System.Drawing.Size(179, 22);
                this.busyMsgrmnuItem.Text = "Busy";
                this.busyMsgrmnuItem.Click += busyMsgrmnuItem_Click;
                                                                
                // 
                // invisibleMsgrmnuItem
                // 
                this.invisibleMsgrmnuItem.CheckOnClick = true;
                this.invisibleMsgrmnuItem.Name = "invisibleMsgrmnuItem";
                this.invisibleMsgrmnuItem.Size = new System.Drawing.Size(179, 22);
                this.invisibleMsgrmnuItem.Text = "Invisible";
                this.invisibleMsgrmnuItem.Click += invisibleMsgrmnuItem_Click;
                         
                // The menu is attached to the icon only after all its items are configured.
                extendNotifyIcon.targetNotifyIcon.ContextMenuStrip = cmnu;
                this.cmnu.ResumeLayout(false);
            }
            catch (Exception ex)
            {
                RaiseError("InitializeNotifyIcon: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// An empty ServiceData.Reference.lstServicegrp counts as being signed in to nothing. The
        /// sign-out item then reads "Sign In" and My Availability is disabled.
        /// signOutMsgrmnuItem_Click compares against this label, so the text set here decides
        /// whether a later click signs out or logs in.
        /// </summary>
        private void cmnu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if (ServiceData.Reference.lstServicegrp.Count == 0)
                {
                    signOutMsgrmnuItem.Text = "Sign In";
                    availabilityMsgrmnuItem.Enabled = false;
                }
                else
                {
                    signOutMsgrmnuItem.Text = "Sign Out";
                    availabilityMsgrmnuItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                RaiseError("cmnu_Opening: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Status codes in these three handlers are 1 Available, 2 Busy and 3 Invisible. Unlike the
        /// other two handlers, this one changes the status only when the current value is 2 or
        /// lower. A value above 2 leaves login.AvailableStatus and the combo box untouched, while
        /// the menu ticks still move to Invisible.
        /// </summary>
        private void invisibleMsgrmnuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // All three Checked values are set explicitly, so the earlier choice is unticked
                // and not left ticked alongside the new one.
                invisibleMsgrmnuItem.Checked = true;
                busyMsgrmnuItem.Checked = false;
                availableMsgrmnuItem.Checked = false;
                if (login.AvailableStatus <= 2)
                {
                    login.AvailableStatus = 3;
                    // Keeps the main messenger's status combo box in step with the tray choice.
                    // The index is the status minus one, so Invisible (3) selects index 2.
                    messenger1.cboStatus.SelectedIndex = login.AvailableStatus - 1;
                }
            }
            catch (Exception ex)
            {
                RaiseError("invisibleMsgrmnuItem_Click: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Busy is code 2 and is applied only if the status differs. For example, from Available
        /// (1) the status becomes 2 and cboStatus.SelectedIndex becomes 1.
        /// </summary>
        private void busyMsgrmnuItem_Click(object sender, EventArgs e)
        {
            try
            {
                invisibleMsgrmnuItem.Checked = false;
                busyMsgrmnuItem.Checked = true;
                availableMsgrmnuItem.Checked = false;
                if (login.AvailableStatus != 2)
                {
                    login.AvailableStatus = 2;
                    messenger1.cboStatus.SelectedIndex = login.AvailableStatus - 1;
                }
            }
            catch (Exception ex)
            {
                RaiseError("busyMsgrmnuItem_Click: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Available is code 1. For example, from Invisible (3) the status becomes 1 and
        /// SelectedIndex becomes 0. Nothing is reassigned when the status is already 1.
        /// </summary>
        private void availableMsgrmnuItem_Click(object sender, EventArgs e)
        {
            try
            {
                invisibleMsgrmnuItem.Checked = false;
                busyMsgrmnuItem.Checked = false;
                availableMsgrmnuItem.Checked = true;
                if (login.AvailableStatus != 1)
                {
                    login.AvailableStatus = 1;
                    messenger1.cboStatus.SelectedIndex = login.AvailableStatus - 1;
                }
            }
            catch (Exception ex)
            {
                RaiseError("availableMsgrmnuItem_Click: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The same menu item signs out or signs in, depending on the label cmnu_Opening last gave
        /// it. Any text other than exactly "Sign Out" calls messenger1.LoginClick.
        /// </summary>
        private void signOutMsgrmnuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (signOutMsgrmnuItem.Text == "Sign Out")
                {
                    SignOut();
                }
                else
                    messenger1.LoginClick();
            }
            catch (Exception ex)
            {
                RaiseError("mnuSignOut_Click: " + ex.Message + "-->" + ex.StackTrace);
            }

        }
        /// <summary>
        /// Signs out of every service group except the one whose short name is "sski", then calls
        /// messenger1_OnLoginOffClick. Each per-service logout has its own try/catch, so one
        /// failing logout is reported and the loop carries on with the rest.
        /// </summary>
        private void SignOut()
        {
            try
            {
                // When login is null only this flag write is skipped; the rest of sign-out still
                // runs.
                if (login != null)
                    login.IsMessengerLogin = 0;
                    
                messenger1.ShowMessenger(false);
                // The short name is trimmed and lower-cased before the comparison, so " SSKI " is
                // excluded too. Each remaining entry becomes "ShortName,LoginName". For example,
                // "abc" and "u1" give "abc,u1", which is later split back into ["abc", "u1"].
                // ToList evaluates the query before the loop starts.
                var fototal = (from x in  ServiceData.Reference.lstServicegrp
                                where x.ServiceShortName.Trim().ToLower() != "sski".ToLower()
                                select x.ServiceShortName + "," + x.LoginName).ToList();
                string[] nums = new string[fototal.Count];
                fototal.CopyTo(nums, 0);
                foreach (string combID in nums)
                {
                    try
                    {
                        // RemoveEmptyEntries drops empty parts. If the login name is empty, only
                        // one element is left, and index 1 throws into the catch below.
                        string[] splitCombID = combID.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // The arguments are passed login name first and short name second, the
                        // reverse of how combID was built.
                        wndIMLogin_OnLogOutClick(splitCombID[1], splitCombID[0]);
                    }
                    catch (Exception e1)
                    {
                        RaiseError("mnuSignOut_Click: [FOR] " + e1.Message + "-->" + e1.StackTrace);
                    }
                }
                // Runs after the per-service loop even when some logouts failed, because each
                // failure is caught inside the loop.
                this.messenger1_OnLoginOffClick();
            }
            catch (Exception e1)
            {
                RaiseError("mnuSignOut_Click: " + e1.Message + "-->" + e1.StackTrace);
            }
        }

        /// <summary>
        /// Exit only hides this window; the tray icon is not disposed here, so it stays available
        /// to reopen the window.
        /// </summary>
        private void exitMsgrmnuItem_Click(object sender, EventArgs e)
        {
            Hide();
        }
        private void showMsgrmnuItem_Click(object sender, EventArgs e)
        {
            // Reuses the double-click path, so showing from the menu and from the icon behave the
            // same.
            extendedNotifyIcon_DoubleClick();
        }

        /// <summary>
        /// Show alone would leave a minimized window minimized. WindowState is therefore reset to
        /// Normal before Activate brings the window to the front.
        /// </summary>
        private void extendedNotifyIcon_DoubleClick()
        {
            try
            {
                this.Show();
                WindowState = WindowState.Normal;
                this.Activate();
            }
            catch (Exception ex)
            {
                RaiseError("extendedNotifyIcon_DoubleClick: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Disposes the tray icon wrapper and drops the reference. A second call finds null, skips
        /// Dispose and only repeats the null assignment.
        /// </summary>
        public void ClearNotifyIcon()
        {
            try
            {
                if (extendNotifyIcon != null)
                    extendNotifyIcon.Dispose();
                extendNotifyIcon = null;
            }
            catch (Exception ex)
            {
                RaiseError("ClearNotifyIcon: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Once the content has first rendered, the window takes focus.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            this.Focus();
        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// A maximized window is never kept topmost; any other state takes the user's
        /// MsgrAlwaysOnTop setting. After that, every open chat and conference window is made
        /// visible again.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                // Dispatcher.Invoke returns only after the delegate has run, so Topmost is already
                // updated when the child windows below are handled.
                Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    Topmost = false;
                }));
            }
            else
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    Topmost = UserSettings.Reference.MsgrAlwaysOnTop;
                }));
            }
            try
            {
                // WPF hides owned windows when their owner is minimized. Clearing Owner on
                // minimize detaches them so they stay on screen. Owner is not set back here when
                // the window is restored. Null entries and windows WndSendMessage.IsDisposed
                // reports as disposed are skipped.
                if (dicMessage.Count > 0)
                {
                    foreach (var frmMessage in dicMessage.Values)
                    {
                        // Each window has its own try/catch, so one broken window does not stop
                        // the rest from being shown.
                        try
                        {

                            if (frmMessage == null)
                            {
                                continue;
                            }
                            if (WndSendMessage.IsDisposed(frmMessage))
                            {
                                continue;
                            }
                            frmMessage.Visibility = Visibility.Visible;
                            if (WindowState == WindowState.Minimized)
                                frmMessage.Owner = null;
                        }
                        catch (Exception e1)
                        {
                            RaiseError("Window_StateChanged 1: " + e1.Message + "-->" + e1.StackTrace);
                        }
                    }
                }
                // Conference windows in dicConfMessage get the same treatment, with disposal
                // checked through WndChatConference.IsDisposed.
                if (dicConfMessage.Count > 0)
                {
                    foreach (var frmConfm in dicConfMessage.Values)
                    {
                        try
                        {

                            if (frmConfm == null)
                            {
                                continue;
                            }
                            if (WndChatConference.IsDisposed(frmConfm))
                            {
                                continue;
                            }
                            frmConfm.Visibility = Visibility.Visible;
                            if (WindowState == WindowState.Minimized)
                                frmConfm.Owner = null;
                        }
                        catch (Exception e1)
                        {
                            RaiseError("Window_StateChanged 2: " + e1.Message + "-->" + e1.StackTrace);
                        }
                    }
                }

            }
            catch (Exception e1)
            {
                RaiseError("Window_StateChanged: " + e1.Message + "-->" + e1.StackTrace);
            }
        }
        #endregion

        #region IM Messages
        /// <summary>
        /// This loop never ends, so whatever calls it never gets control back. Each pass takes one
        /// MessengerData from myQueue, parses TransCode into Constants.TradeRequestTranCode and
        /// dispatches it. An exception in a pass is reported, and the loop moves on to the next
        /// item. Causes include an unparseable code, a short Value array, a bad number or a failing
        /// handler. A code that parses but matches no case is dropped.
        /// </summary>
        void ProcessData()
        {
            while (true)
            {
                try
                {
                    Pelralix.Chat.MessengerData dataRec = myQueue.DeQueue();


                    string strReq = string.Empty;
                    // Enum.Parse accepts either the member name or its numeric text. The trailing
                    // comment on each case gives that case's numeric code.
                    switch ((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), dataRec.TransCode))
                    {
                        case Constants.TradeRequestTranCode.ABOUT_TO_FRIENDSLIST_REQ://10008:
                            {
                                // A paged reply. Value[6] holds the expected total and is
                                // overwritten on each page; Value[5] holds this page's count and
                                // is added to counter. With a total of 25 in pages of 10, 10 and
                                // 5, counter runs 10, 20, 25. Only the third page marks the list
                                // complete and resets both fields. Completion needs exact
                                // equality.
                                maxCount = Int32.Parse(dataRec.Value[6]);
                                counter = counter + Int32.Parse(dataRec.Value[5]);
                                // The payload is Value[9] onward: count = GetUpperBound(0) − 8 =
                                // Length − 9. With 12 elements, indices 9 to 11 are joined with
                                // "|". Exactly 9 elements give an empty string. Fewer than 9 give
                                // a negative count, and string.Join throws into the catch below.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                // Records are split on Constants.RecordDelimiter and empty ones
                                // are dropped, so consecutive delimiters never reach
                                // AddClientList.
                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string strData in splitOut)
                                {
                                    AddClientList(strData);
                                }

                                if (maxCount == counter)
                                {
                                    // IsFriendsListCompleted is set here, and nothing in this
                                    // method clears it again.
                                    IsFriendsListCompleted = true;
                                    maxCount = 0;
                                    counter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_CHANGE_STATUS_REQ://10006:
                            {
                                // Status changes arrive as one payload and are passed whole, with
                                // no record splitting.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                UpdateStatus(strReq);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_CHANGE_CLIENT_STATUS_REQ://10017:
                            {
                                // Client status changes are likewise passed whole to
                                // UpdateClientStatus.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                UpdateClientStatus(strReq);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_ADDCONTACT_REQ://10009:
                            {
                                // Each contact request record goes to ApproveContact on its own.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string strData in splitOut)
                                {
                                    ApproveContact(strData);
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_CONTACTACCEPT_REQ://10010:
                            {
                                // Each accept or deny record goes to ContactAcceptDenied on its
                                // own.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string strData in splitOut)
                                {
                                    ContactAcceptDenied(strData);
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_SENDMESSAGE_REQ://10020:
                            {
                                // The whole payload is one chat message, tagged with the "sski" IM
                                // code.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                SendMessage("sski", strReq);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_OFFLINEMESSAGES_REQ://10023:
                            {
                                // Offline messages use the same paging scheme with their own
                                // counters. OfflineMessages runs on every page, but the window
                                // appears only once, when the running count reaches the total.
                                offMsgmaxCount = Int32.Parse(dataRec.Value[6]);
                                offMsgcounter = offMsgcounter + Int32.Parse(dataRec.Value[5]);
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                OfflineMessages(splitOut);

                                if (offMsgmaxCount == offMsgcounter)
                                {
                                    // lstOfflinemsg is passed as it stands; this method does not
                                    // clear it.
                                    ShowOfflineWindow(lstOfflinemsg, "Offline Messages");
                                    offMsgmaxCount = 0;
                                    offMsgcounter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_ORDERMESSAGE_REQ://10031:
                            {
                                // Order messages are split into records and passed together in a
                                // single call.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                string[] messages = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                                SendOrderMessage("sski", messages);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_OFFLINEORDERMSGS_REQ://10033:
                            {
                                // Offline order messages use their own counter pair and the same
                                // equality test. When it is met, lstOfflineOrdermsg is shown in a
                                // window.
                                offOrdeMsgmaxCount = Int32.Parse(dataRec.Value[6]);
                                offOrderMsgcounter = offOrderMsgcounter + Int32.Parse(dataRec.Value[5]);
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                OfflineOrderMessages(splitOut);

                                if (offOrdeMsgmaxCount == offOrderMsgcounter)
                                {
                                    ShowOfflineWindow(lstOfflineOrdermsg, "Offline Order Messages");
                                    offOrderMsgcounter = 0;
                                    offOrderMsgcounter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_SENTORDERMSG_REQ://10034:
                            {
                                // Sent order messages follow the paging scheme. On completion,
                                // AddResearchReq receives the raw TransCode string instead of a
                                // window being shown.
                                csMaxCount = Int32.Parse(dataRec.Value[6]);
                                csCounter = csCounter + Int32.Parse(dataRec.Value[5]);
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                CallSent(splitOut);

                                if (csMaxCount == csCounter)
                                {
                                    AddResearchReq(dataRec.TransCode);
                                    csMaxCount = 0;
                                    csCounter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_RECEIVEDORDER_REQ://10035:
                            {
                                // Received order messages use crMaxCount/crCounter and finish with
                                // AddResearchReq in the same way.
                                crMaxCount = Int32.Parse(dataRec.Value[6]);
                                crCounter = crCounter + Int32.Parse(dataRec.Value[5]);
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                CallReceived(splitOut);

                                if (crMaxCount == crCounter)
                                {
                                    AddResearchReq(dataRec.TransCode);
                                    crMaxCount = 0;
                                    crCounter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_SQROFFORDERMSG_REQ://10041:
                            {
                                // Square-off messages are split into records and passed together,
                                // as for order messages.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                string[] messages = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                                SendSqrOffOrderMessage("sski", messages);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_OFFLINESQROFFORDERMESSAGE_REQ://10043
                            {
                                // Offline square-off messages are paged the same way.
                                // ShowOfflineSqrOffWindow opens nothing when lstOfflineSqrOffmsg
                                // is empty.
                                offSqOffMsgmaxCount = Int32.Parse(dataRec.Value[6]);
                                offSqOffMsgcounter = offSqOffMsgcounter + Int32.Parse(dataRec.Value[5]);
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                OfflineSqrOffMessages(splitOut);

                                if (offSqOffMsgmaxCount == offSqOffMsgcounter)
                                {
                                    ShowOfflineSqrOffWindow(lstOfflineSqrOffmsg);
                                    offSqOffMsgmaxCount = 0;
                                    offSqOffMsgcounter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_ORDERSQROFF_SQDMSG_REQ://10044:
                            {
                                // Square-off sent records use ssMaxCount/ssCounter and end with
                                // AddResearchReq.
                                ssMaxCount = Int32.Parse(dataRec.Value[6]);
                                ssCounter = ssCounter + Int32.Parse(dataRec.Value[5]);
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                SquareOffSent(splitOut);

                                if (ssMaxCount == ssCounter)
                                {
                                    AddResearchReq(dataRec.TransCode);
                                    ssMaxCount = 0;
                                    ssCounter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_ORDER_SQUAREOFF_RECIEVED://10045:
                            {
                                // Square-off received records use srMaxCount/srCounter and end
                                // with AddResearchReq.
                                srMaxCount = Int32.Parse(dataRec.Value[6]);
                                srCounter = srCounter + Int32.Parse(dataRec.Value[5]);
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));

                                string[] splitOut = strReq.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                SquareOffReceived(splitOut);

                                if (srMaxCount == srCounter)
                                {
                                    AddResearchReq(dataRec.TransCode);
                                    srMaxCount = 0;
                                    srCounter = 0;
                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_CONFIRM_FRIEND://10016:
                            {
                                // Friend confirmations are passed whole.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                ConfirmFriend(strReq);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_INVITE_CONFERENCE://10051:
                            {
                                // The four conference codes pass the whole payload, and each
                                // conference handler below splits it on "|" itself.
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                InviteConference(strReq);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_INVITE_CONFERENCE_ACCEPT_DENIED://10052:
                            {
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                AcceptDeniedConference(strReq);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_SEND_MSG_TO_CONFERENCE://10053:
                            {
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                MsgtoConference(strReq);
                                break;
                            }
                        case Constants.TradeRequestTranCode.ABOUT_TO_EXIT_CONFERENCE://10054:
                            {
                                strReq = string.Join("|", dataRec.Value, 9, (dataRec.Value.GetUpperBound(0) - 8));
                                ExitConference(strReq);
                                break;
                            }
                    }
                }
                catch (Exception ee)
                {
                    RaiseError("ProcessData: " + ee.Message + "-->" + ee.StackTrace);
                }
            }
        }
        #endregion

        #region Conference
        /// <summary>
        /// Payload fields are [1] sender login, [2] conference id and [3] message text; [0] is not
        /// read. Messages for a conference with no window in dicConfMessage are dropped. Split
        /// keeps empty fields, so positions stay fixed. Fewer than four fields throw, and the error
        /// reports the raw data.
        /// </summary>
        void MsgtoConference(string data)
        {
            try
            {
                string[] strData = data.Split("|".ToCharArray());
                string from = strData[1];
                string conferenceId = strData[2];
                string strMessage = strData[3];
                if (dicConfMessage.ContainsKey(conferenceId))
                {
                    // The display name is looked up through messenger1 for the "sski" service and
                    // set before Message.
                    string displayname = messenger1.GetDisplayName("sski", from);


                    dicConfMessage[conferenceId].ToDisplayName = displayname;
                    dicConfMessage[conferenceId].Message = strMessage;
                }
            }
            catch (Exception ex)
            {
                RaiseError("MsgtoConference data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fields [1] and [2] are the leaving contact and the conference id. ToDisplayName is
        /// cleared first. A notice is posted only when RemoveContacts returns true, so a contact
        /// the window does not list produces no message.
        /// </summary>
        void ExitConference(string data)
        {
            try
            {
                string[] strData = data.Split("|".ToCharArray());
                string from = strData[1];
                string conferenceId = strData[2];
                if (dicConfMessage.ContainsKey(conferenceId))
                {
                    dicConfMessage[conferenceId].ToDisplayName = "";
                    if (dicConfMessage[conferenceId].RemoveContacts(@from) == true)
                    {
                        // The notice is a fixed prefix followed by the contact and text;
                        // AcceptDeniedConference uses the same prefix.
                        dicConfMessage[conferenceId].Message = @"Trebuchet MS???12???I???Normal???0???FF000000???RUN???" + from +
                                                         "  exit the conference>>>";
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("ExitConference data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fields are [1] responder, [2] conference id, [3] option and [4] the status text to show.
        /// An unknown conference id returns before any change. An option of exactly "Y" adds the
        /// responder, and any other value removes them. When AddContacts or RemoveContacts returns
        /// false, no notice is posted.
        /// </summary>
        private void AcceptDeniedConference(string fdata)
        {
            try
            {
                string[] strData = fdata.Split("|".ToCharArray());
                string from = strData[1];
                string conferenceId = strData[2];
                string option = strData[3];
                string writtenStatus = strData[4];
                if (!dicConfMessage.ContainsKey(conferenceId)) return;
                if (option == "Y")
                {
                    string displayname = messenger1.GetDisplayName("sski", from);
                    if (dicConfMessage[conferenceId].AddContacts(@from, displayname))
                    {
                        dicConfMessage[conferenceId].ToDisplayName = "";
                        dicConfMessage[conferenceId].Message = "Trebuchet MS???12???I???Normal???0???FF000000???RUN???" + writtenStatus +
                                                         " >>>";
                    }
                }
                else
                {
                    string displayname = messenger1.GetDisplayName("sski", from);
                    dicConfMessage[conferenceId].ToDisplayName = "";
                    if (dicConfMessage[conferenceId].RemoveContacts(@from) == true)
                    {
                        dicConfMessage[conferenceId].Message = "Trebuchet MS???12???I???Normal???0???FF000000???RUN???" + writtenStatus +
                                                           ">>>";
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("AcceptDeniedConference(string):Messenger" + ex.Message + "-->" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Shows a confirmation window for a conference invite. Fields are [0] receiver, [1]
        /// sender, [2] conference id and [3] message. Unlike the other conference handlers, this
        /// split drops empty entries, so an empty field shifts the later ones down.
        /// </summary>
        void InviteConference(string data)
        {
            try
            {

                string[] strData = data.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string receiver = strData[0].ToString();
                string sender = strData[1].ToString();
                string confId = strData[2].ToString();
                string message = strData[3].ToString();

                #region confirmation form

                // A WPF window must be created on its Dispatcher's thread. A call from another
                // thread is marshalled through Invoke; otherwise the same code runs directly. The
                // two branches are copies and must be changed together.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {

                    Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                    {
                        WndConfirmConference frm = new WndConfirmConference();
                        frm.OnJoinClick += frmConfirmConf_OnJoinClick;
                        frm.OnSendReq += frmConfirmConf_OnSendReq;
                        frm.OnRaiseError += frmConfirmConf_OnRaiseError;
                        frm.SetFrom = sender;
                        frm.SetMessage = message;
                        frm.SetTo = receiver;
                        frm.ConfID = confId;
                        frm.Owner = this;
                        // EnableModelessKeyboardInterop lets a modeless WPF window receive
                        // keyboard input when a Windows Forms message loop is running.
                        ElementHost.EnableModelessKeyboardInterop(frm);
                        frm.Show();
                    }));


                }
                else
                {
                    WndConfirmConference frm = new WndConfirmConference();
                    frm.OnJoinClick += frmConfirmConf_OnJoinClick;
                    frm.OnSendReq += frmConfirmConf_OnSendReq;
                    frm.OnRaiseError += frmConfirmConf_OnRaiseError;
                    frm.SetFrom = sender;
                    frm.SetMessage = message;
                    frm.SetTo = receiver;
                    frm.ConfID = confId;
                    frm.Owner = this;
                    ElementHost.EnableModelessKeyboardInterop(frm);
                    frm.Show();

                }
                #endregion confirmation form
            }
            catch (Exception ex)
            {
                RaiseError("InviteConference data: " + data + " Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs when the user joins from the confirmation window. The new conference window is
        /// keyed by conferenceId, both in Tag and in dicConfMessage. If the id is already present,
        /// the new window is still shown, but the dictionary keeps the earlier one, and that
        /// earlier window receives incoming conference traffic. frmConfMessage refers only to the
        /// latest window.
        /// </summary>
        void frmConfirmConf_OnJoinClick(string conferenceId, string contacttoadd)
        {
            try
            {
                frmConfMessage = new WndChatConference();
                frmConfMessage.OnRaiseError += frmConfMessage_OnRaiseError;
                frmConfMessage.OnSendReq += frmConfMessage_OnSendReq;
                frmConfMessage.OnCloseClick += frmConfMessage_OnCloseClick;
                // Smileys are enabled only when a Smileys folder exists under Constants.AppPath.
                if (System.IO.Directory.Exists(Constants.AppPath + "\\Smileys"))
                    frmConfMessage.SmileyFileName = Constants.AppPath + "\\Smileys";

                frmConfMessage.Tag = conferenceId;
                string displayname = messenger1.GetDisplayName("sski", contacttoadd);
                frmConfMessage.AddContacts(contacttoadd, displayname);
                frmConfMessage.Owner = this;
                ElementHost.EnableModelessKeyboardInterop(frmConfMessage);
                if (!dicConfMessage.ContainsKey(conferenceId))
                    dicConfMessage.Add(conferenceId, frmConfMessage);
                frmConfMessage.Show();
            }
            catch (Exception ex)
            {
                RaiseError("frmConfirmConf_OnJoinClick:Messenger" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwarding target for WndConfirmConference.OnSendReq, which is wired in
        /// InviteConference.
        /// </summary>
        void frmConfirmConf_OnSendReq(string request)
        {
            try
            {
                // Requests from child windows are passed on only if something has subscribed to
                // bt; otherwise they are silently dropped.
                if (bt != null)
                    bt(request);
            }
            catch (Exception ex)
            {
                RaiseError("frmConfirmConf_OnSendReq:Messenger" + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Errors from the confirmation window are passed on with no prefix added.
        /// </summary>
        void frmConfirmConf_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        /// <summary>
        /// Conference windows send through the same bt delegate as the confirmation window, so both
        /// reach one subscriber.
        /// </summary>
        void frmConfMessage_OnSendReq(string message)
        {
            try
            {
                if (bt != null)
                    bt(message);
            }
            catch (Exception ex)
            {
                RaiseError("frmConfMessage_OnSendReq:Messenger" + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Errors from conference windows are passed on unchanged.
        /// </summary>
        void frmConfMessage_OnRaiseError(string message)
        {
            RaiseError(message);
        }
        #endregion

        #region In Square Off

        /// <summary>
        /// Shows offline square-off messages in a WndOfflineMessages window; an empty list opens
        /// nothing. The window is given the list reference itself. Each window is added to
        /// lstOffMessage, while frmOffliemmsg refers only to the most recent one. The thread check
        /// follows the same pattern as InviteConference.
        /// </summary>
        private void ShowOfflineSqrOffWindow(List<COfflineMsgs> lstOfflineSqrOffmsg)
        {
            try
            {
                if (lstOfflineSqrOffmsg.Count == 0)
                {
                    return;
                }
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                    {
                        frmOffliemmsg = new WndOfflineMessages();
                        frmOffliemmsg.OnRaiseError += frmOffliemmsg_OnRaiseError;
                        frmOffliemmsg.OnMouseDblClick += frmOffliemmsg_OnMouseDblClick;
                        frmOffliemmsg.OnMouseClick += frmOffliemmsg_OnMouseClick;
                        frmOffliemmsg.lstOffmsg = lstOfflineSqrOffmsg;
                        // The window is tagged with the "sski" IM code, as in the other sski
                        // handlers.
                        frmOffliemmsg.IMCode = "sski";
                        frmOffliemmsg.Owner = this;
                        ElementHost.EnableModelessKeyboardInterop(frmOffliemmsg);
                        frmOffliemmsg.Title = "Offline SquareOff Messages";
                        frmOffliemmsg.Show();
                        frmOffliemmsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        lstOffMessage.Add(frmOffliemmsg);
                    }));
                }
                else
                {
                    frmOffliemmsg = new WndOfflineMessages();
                    frmOffliemmsg.OnRaiseError += frmOffliemmsg_OnRaiseError;
                    frmOffliemmsg.OnMouseDblClick += frmOffliemmsg_OnMouseDblClick;
                    frmOffliemmsg.OnMouseClick += frmOffliemmsg_OnMouseClick;
                    frmOffliemmsg.lstOffmsg = lstOfflineSqrOffmsg;
                    frmOffliemmsg.IMCode = "sski";
                    frmOffliemmsg.Owner = this;
                    ElementHost.EnableModelessKeyboardInterop(frmOffliemmsg);
                    frmOffliemmsg.Title = "Offline SquareOff Messages";
                    frmOffliemmsg.Show();
                    frmOffliemmsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    lstOffMessage.Add(frmOffliemmsg);
                }

            }
            catch (Exception ex)
            {
                RaiseError("ShowOfflineSqrOffWindow: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        #endregion
    }
}
