/*
 * Handles events raised by the embedded messenger control and by the child windows this Messenger
 * window opens, turning each event into an outgoing request string, a call on msgrProc, or a new
 * child window. Contact edits, deletes, copies and moves for the "sski" IM are built into request
 * strings by EditRequest, DeleteContactRequest, CopyContactRequest or MoveContactRequest and
 * passed to bt when bt is set, while moves, deletes and messages for other IM codes go through
 * msgrProc. The window-opening handlers create the child window, subscribe this class to its
 * events, set Owner to this window and show it, either modeless or as a dialog. Each handler with
 * a try block reports caught exceptions through RaiseError instead of letting them reach the UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using Pelralix.Chat;
using System.Linq.Expressions;
using System.Windows.Interop;
using Pelralix.TradeTiger.Global;
using System.Collections;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for Messenger.xaml
    /// </summary>
    public partial class Messenger : Window
    {
        #region "Message Window communication with Messenger window"

        /// <summary>
        /// Builds an edit-contact request from the contact and passes it to bt. Nothing is sent
        /// when bt is null. If EditRequest fails, it returns an empty string, and that is what bt
        /// receives.
        /// </summary>
        private void messenger1_OnSendRequestEditContact(CContact e)
        {
            try
            {
                if (bt != null)
                    bt(EditRequest(e));
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnSendRequestEditContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Uses the CContact overload of DeleteContactRequest, which takes FriendId and GroupName
        /// from the contact itself.
        /// </summary>
        private void messenger1_OnSendRequestDeleteContact(CContact e)
        {
            try
            {
                if (bt != null)
                    bt(DeleteContactRequest(e));
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnSendRequestDeleteContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void messenger1_OnCopyContact(string IM,string FriendId, string NewGroupName, int count)
        {
            // Only the "sski" IM, compared case-insensitively, is handled here. Any other IM code
            // returns before any message box appears.
            if (IM.ToLower() != "sski") return;
            // count is the size of the caller's selection, so the warning appears for 21 or more
            // contacts.
            if (count > 20)
                MessageBox.Show(this, "You can copy only 20 contacts at a time.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Information);
            try
            {
                if (bt != null)
                    bt(CopyContactRequest(FriendId, NewGroupName));
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnCopyContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Shows the text supplied by the control unchanged, as an informational box.
        /// </summary>
        private void messenger1_OnCopyContactExceed(string message)
        {
            MessageBox.Show(this, message, "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// Follows the same send path as messenger1_OnCopyContact but has no count check. Here the
        /// IM test sits inside the try, so a null IM is reported through RaiseError instead of
        /// being thrown to the caller.
        /// </summary>
        private void messenger1_OnCopy(string IM, string FriendId, string NewGroupName)
        {
            try
            {
                if (IM.ToLower() != "sski") return;
                if (bt != null) bt(CopyContactRequest(FriendId, NewGroupName));
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnCopyContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void messenger1_OnMoveContact(string IM,string FriendId, string OldGroupName, string NewGroupName,int count)
        {
            if (count > 20)
                MessageBox.Show(this, "You can move only 20 contacts at a time.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Information);
            try
            {
                // For "sski", one MoveContactRequest carries FriendId and OldGroupName exactly as
                // received.
                if (IM.ToLower() == "sski")
                {
                    if (bt != null)
                        bt(MoveContactRequest(FriendId, OldGroupName, NewGroupName));
                }
                else
                {
                    // For other IMs, both comma-separated lists are split, dropping empty entries,
                    // and paired by index. For example, FriendId "a,b" with OldGroupName "g1,g2"
                    // moves a out of g1 and b out of g2, both into NewGroupName.
                    string[] arrFriendID = FriendId.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string[] arrGroupName = OldGroupName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // The login ID for this IM short name is fetched once and reused for every
                    // AddGroup call in the loop.
                    string key = Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(IM);
                    for (int i = 0; i < arrFriendID.Count(); i++)
                    {
                        // The per-contact try lets one failing contact be reported while the rest
                        // are still moved. A group list shorter than the friend list raises
                        // IndexOutOfRangeException here, and it is caught for that index only.
                        try
                        {
                            msgrProc.AddGroup(Pelralix.AllInOneMessenger.Utility.GetIM(IM), key, arrGroupName[i].Trim(), Pelralix.AllInOneMessenger.Constants.GroupType.Move, arrFriendID[i].Trim(), NewGroupName);
                        }
                        catch (Exception ex)
                        {
                            RaiseError("messenger1_OnMoveContact [FOR]: " + ex.Message + "-->" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnMoveContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only "sski" is acted on. Any other IM code falls through silently with no request and no
        /// message.
        /// </summary>
        private void messenger1_OnMove(string IM,string FriendId, string OldGroupName, string NewGroupName)
        {
            try
            {
                if (IM.ToLower() == "sski")
                {
                    if (bt != null)
                        bt(MoveContactRequest(FriendId, OldGroupName, NewGroupName));
                }
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnMoveContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void messenger1_OnDeleteContactClick(string IM,string FriendId, string GroupName)
        {
            try
            {
                // These splits keep empty entries so positions stay aligned: entry i of arrIM,
                // arrFriendID and arrGroupName describe the same selected contact.
                string[] arrIM = IM.Split(",".ToCharArray());
                string[] arrFriendID = FriendId.Split(",".ToCharArray());
                string[] arrGroupName = GroupName.Split(",".ToCharArray());

                // A single contact gets a confirmation naming it; the unsplit IM, FriendId and
                // GroupName strings are then used directly.
                if (arrFriendID.Length == 1)
                {
                    string deleteCtName = messenger1.GetDisplayName(IM, FriendId);
                    string message = "Are you sure want to delete the contact '" + deleteCtName + "'?";
                    MessageBoxResult msgRes = MessageBox.Show(this, message, "Confirm Delete", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgRes == MessageBoxResult.No) return;
                    // The contact is removed from the group through ServiceData.Reference before
                    // any request is sent for it.
                    Pelralix.Chat.ServiceData.Reference.RemoveContactinGroup(IM, GroupName, FriendId);
                    // Non-"sski" contacts are removed on their IM through msgrProc.AddFriend with
                    // FriendShipType.Remove and an empty trailing argument.
                    if (IM.ToLower() != "sski")
                    {
                        msgrProc.AddFriend(Pelralix.AllInOneMessenger.Utility.GetIM(IM), Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(IM), FriendId, Pelralix.AllInOneMessenger.Constants.FriendShipType.Remove, GroupName, "");
                    }
                }
                else
                {
                    // A multi-contact selection gets one generic confirmation covering every
                    // selected contact.
                    MessageBoxResult msgRes = MessageBox.Show(this, "Are you sure want to delete the selected contact?", "Confirm Delete", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgRes == MessageBoxResult.No) return;
                    // arrIM and arrGroupName must have at least as many entries as arrFriendID. A
                    // shorter list throws, and the outer catch reports it, leaving the remaining
                    // contacts unprocessed.
                    for (int i = 0; i < arrFriendID.Length; i++)
                    {
                        Pelralix.Chat.ServiceData.Reference.RemoveContactinGroup(arrIM[i], arrGroupName[i], arrFriendID[i]);
                        if (arrIM[i].ToLower() != "sski")
                        {
                            msgrProc.AddFriend(Pelralix.AllInOneMessenger.Utility.GetIM(arrIM[i]), Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIM(arrIM[i]), arrFriendID[i], Pelralix.AllInOneMessenger.Constants.FriendShipType.Remove, arrGroupName[i], "");
                        }
                    }

                }

                // When IM equals "sski", a single request to bt carries FriendId and GroupName
                // unsplit.
                if (IM.ToLower() == "sski")
                {
                    if (bt != null)
                        bt(DeleteContactRequest(FriendId, GroupName));
                }

                // This line is reached only after the user confirmed. A No answer returns earlier
                // and leaves the list view unrefreshed.
                messenger1.ListViewDetail();
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnDeleteContactClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion "Message Window communication with Messenger window"

        /// <summary>
        /// Forwards to frmSendMsg_OnSendReguest so both send-message events share one validation
        /// and send path.
        /// </summary>
        private void frmSendMessage_OnSendReguest(string message)
        {
            frmSendMsg_OnSendReguest(message);
        }

        private void frmSendMsg_OnSendReguest(string message)
        {
            // Null or empty messages are dropped here and never reach bt.
            if (string.IsNullOrEmpty(message))
                return;
            try
            {
                if (bt != null)
                    bt(message);
            }
            catch (Exception ex)
            {
                RaiseError("frmSendMsg_OnSendReguest: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void messenger1_OnMsgArchive()
        {
            try
            {
                WndMessageArchive frmMsgArchive = new WndMessageArchive();
                frmMsgArchive.OnRaiseError += new WndMessageArchive.OnRaiseErrorHandler(frmMsgArchive_OnRaiseError);
                // FileName becomes the user's Archive folder only when both Profile and the
                // lower-cased login folder exist; otherwise it is empty. The Archive folder itself
                // is not checked, so if it is missing, GetDirectories throws
                // DirectoryNotFoundException and the catch below reports it.
                if (Directory.Exists(Constants.AppPath + @"\Profile"))
                {
                    if (Directory.Exists(Constants.AppPath + @"\Profile\" + UserInfo.LoginID.ToLower()))
                    {
                        if (Directory.Exists(Constants.AppPath + @"\Profile\" + UserInfo.LoginID.ToLower()))
                        {
                            frmMsgArchive.FileName = Constants.AppPath + @"\Profile\" + UserInfo.LoginID.ToLower() + @"\Archive";
                        }
                        else
                            frmMsgArchive.FileName = string.Empty;
                    }
                    else
                        frmMsgArchive.FileName = string.Empty;
                }
                else
                    frmMsgArchive.FileName = string.Empty;

                if (!string.IsNullOrEmpty(frmMsgArchive.FileName))
                {
                    // The folder layout is Archive\<IM code>\<contact code>. For example,
                    // ...\Archive\sski\abc yields fIM "sski" and cntCode "abc".
                    string[] IMArchFol = Directory.GetDirectories(frmMsgArchive.FileName);
                    foreach (string imf in IMArchFol)
                    {
                        string fIM = imf.Substring(imf.LastIndexOf('\\') + 1);
                        if (Directory.Exists(imf))
                        {
                            string[] archFol = Directory.GetDirectories(imf);
                            string cntCode = string.Empty;
                            string dispName = string.Empty;
                            foreach (string fol in archFol)
                            {
                                cntCode = fol.Substring(fol.LastIndexOf('\\') + 1);
                                // For "sski", each entry pairs the contact code with its display
                                // name, and contacts without one are left out. Other IMs repeat
                                // the code, giving "abc,abc".
                                if (fIM.ToLower() == "sski")
                                {
                                    dispName = messenger1.GetDisplayName(fIM, cntCode);
                                    if (string.IsNullOrEmpty(dispName)) continue;
                                    frmMsgArchive.ContactNameWithDispName.Add(cntCode + "," + dispName);
                                }
                                else
                                    frmMsgArchive.ContactNameWithDispName.Add(cntCode + "," + cntCode);
                            }
                        }
                    }
                }
                
                // EnableModelessKeyboardInterop lets this modeless WPF window receive keyboard
                // input when it runs alongside a Windows Forms message loop.
                frmMsgArchive.SelectedContact = messenger1.GetSelectedContactwithIM();
                ElementHost.EnableModelessKeyboardInterop(frmMsgArchive);
                frmMsgArchive.Owner = this;
                frmMsgArchive.Show();

            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnMsgArchive: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void messenger1_OnsendMsgtoList(string IM,List<string> GroupName, List<string> ContactName)
        {
            try
            {
                WndSendMessageList frmSendMsgList = new WndSendMessageList();
                frmSendMsgList.OnRaiseError += new WndSendMessageList.OnRaiseErrorHandler(frmSendMsgList_OnRaiseError);
                frmSendMsgList.OnSendRequest += new WndSendMessageList.OnSendReqHandler(frmSendMsgList_OnSendRequest);
                frmSendMsgList.OnSendIMRequest += new WndSendMessageList.OnSendIMReqHandler(frmSendMsgList_OnSendIMRequest);
                frmSendMsgList.IMCode = IM;
                // Contact and group lists are passed to the window as comma-separated strings,
                // with an empty list becoming "".
                if(ContactName.Count == 0)
                    frmSendMsgList.ContactName = "";
                else
                    frmSendMsgList.ContactName = string.Join(",",ContactName.ToArray());
                if (GroupName.Count == 0)
                    frmSendMsgList.GroupName = "";
                else
                    frmSendMsgList.GroupName =  string.Join(",", GroupName.ToArray());

                // Display names are the nicknames of every contact in each selected group,
                // followed by the individually selected names as given. Groups that GetGroup
                // cannot find are skipped, and duplicates are kept. For example, a group with
                // nicknames "A" and "B" plus contact "c" gives "A,B,c".
                List<string> listDisPlayName = new List<string>();
                foreach (string groupname in GroupName)
                {
                    CGroup group = Pelralix.Chat.Messenger.GetGroup(IM,groupname);
                    if (group == null) continue;
                    IEnumerable<string> contactName = group.Contacts.Select(x => x.CntNickName);
                    listDisPlayName.AddRange(contactName);
                }
                listDisPlayName.AddRange(ContactName.AsEnumerable());
                if (listDisPlayName.Count == 0)
                    frmSendMsgList.DisplayContactNames = "";
                else
                    frmSendMsgList.DisplayContactNames = string.Join(",", listDisPlayName.ToArray());
                frmSendMsgList.Owner = this;
                ElementHost.EnableModelessKeyboardInterop(frmSendMsgList);
                frmSendMsgList.Show();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one reports the full ex.ToString() without a
                // method-name prefix.
                RaiseError(ex.ToString());
            }
        }

        private void messenger1_OnSendOrderClick(string IM,string ordertype, List<string> GroupName, List<string> ContactName)
        {
            try
            {
                // frmBuySellOrder is a field and is replaced with a fresh window, with freshly
                // wired events, on every click.
                frmBuySellOrder = new WndBuySellOrder();
                frmBuySellOrder.OnOpenAddScrip += new WndBuySellOrder.OnOpenScripHandler(frmBuySellOrder_OnOpenAddScrip);
                frmBuySellOrder.OnRaiseError += new WndBuySellOrder.OnRaiseErrorHandler(frmBuySellOrder_OnRaiseError);
                frmBuySellOrder.OnMarketDepthClick += new WndBuySellOrder.OnMarketDepthHandler(frmBuySellOrder_OnMarketDepthClick);
                frmBuySellOrder.OnSendReguest += new WndBuySellOrder.OnSendReqHandler(frmBuySellOrder_OnSendReguest);
                frmBuySellOrder.OnSendIMRequest += new WndBuySellOrder.OnSendIMReqHandler(frmBuySellOrder_OnSendIMRequest);
                frmBuySellOrder.OnBuySellCloseClick += new WndBuySellOrder.OnCloseHandler(frmBuySellOrder_OnBuySellCloseClick);
                frmBuySellOrder.GroupName = string.Join(",", GroupName.ToArray());
                frmBuySellOrder.ContactName = string.Join(",", ContactName.ToArray());
                frmBuySellOrder.IMCode = IM;
                // An order type of "B" maps to 0; any other value, including null, maps to 1.
                frmBuySellOrder.OrderType = (ordertype == "B" ? 0 : 1);
                // Display names are built the same way as in messenger1_OnsendMsgtoList, but an
                // empty result is joined directly into "".
                List<string> listDisPlayName = new List<string>();
                foreach (string groupname in GroupName)
                {
                    CGroup group = Pelralix.Chat.Messenger.GetGroup(IM,groupname);
                    if (group == null) continue;
                    IEnumerable<string> contactName = group.Contacts.Select(x => x.CntNickName);
                    listDisPlayName.AddRange(contactName);
                }
                listDisPlayName.AddRange(ContactName.AsEnumerable());
                frmBuySellOrder.DisplayContactNames = string.Join(",", listDisPlayName.ToArray());
                ElementHost.EnableModelessKeyboardInterop(frmBuySellOrder);
                frmBuySellOrder.Owner = this;
                // ShowDialog makes this handler block until the order window closes, unlike the
                // modeless windows opened elsewhere here.
                frmBuySellOrder.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnSendOrderClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmBuySellOrder_OnMarketDepthClick(string Exchange, string scripCode)
        {
            // Forwards the exchange and scrip code to bz only when bz is set.
            if (bz != null)
                bz(Exchange, scripCode);
        }

        /// <summary>
        /// Sends Message to every member of each listed group and then to each listed contact, all
        /// through msgrProc using the login ID for IMCode.
        /// </summary>
        private void frmBuySellOrder_OnSendIMRequest(string IMCode, string Group, string Contact, string Message)
        {
            try
            {
                string[] arrGroup = Group.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                string key = Pelralix.Chat.ServiceData.Reference.FetchLoginIDFromIMShortName(IMCode);
                foreach (string grp in arrGroup)
                {
                    try
                    {
                        // Membership is fetched with the lower-cased group name. A missing group
                        // or Contacts list throws, and that error is reported for this group only.
                        List<string> lstGroupIDs = Pelralix.Chat.ServiceData.Reference.FetchGroupFromService(IMCode, grp.ToLower())
                                       .Contacts.Select(x => x.ContactName).ToList();

                        foreach (string gropID in lstGroupIDs)
                        {
                            string id = gropID;
                            // The innermost try lets one failed recipient be reported while the
                            // rest of the group still receives the message.
                            try
                            {
                                // TrimEnd with the newline characters strips any trailing run of
                                // CR and LF, so "hi\r\n\r\n" is sent as "hi".
                                msgrProc.SendMessage(Pelralix.AllInOneMessenger.Utility.GetIM(IMCode), key, id, Message.TrimEnd(Environment.NewLine.ToCharArray()));
                            }
                            catch (Exception ex)
                            {
                                RaiseError("frmBuySellOrder_OnSendIMRequest FOR G1I: " + ex.Message + "-->" + ex.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseError("frmBuySellOrder_OnSendIMRequest FOR G1: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
                // Individual contacts are handled after the groups. A contact who is also in a
                // listed group is sent the message a second time.
                string[] arrContact = Contact.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string cnt in arrContact)
                {
                    string id = cnt;
                    try
                    {
                        msgrProc.SendMessage(Pelralix.AllInOneMessenger.Utility.GetIM(IMCode), key, id, Message.TrimEnd(Environment.NewLine.ToCharArray()));
                    }
                    catch (Exception ex)
                    {
                        RaiseError("frmBuySellOrder_OnSendIMRequest [FOR C]: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("frmBuySellOrder_OnSendIMRequest: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmBuySellOrder_OnBuySellCloseClick()
        {
            // Forwards the close to bv only when bv is set.
            if (bv != null)
                bv();
        }

        private void frmMsgArchive_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void messenger1_OnShowCallClick(string from, string to)
        {
            try
            {
                // An empty lstResearchReq means no report request is pending, so the new request
                // goes out at once. Otherwise the user must confirm with Yes before the calls are
                // cleared and requested again.
                if (lstResearchReq.Count == 0)
                {
                    // ClearResearchCalls runs before CallsRequest so results from an earlier
                    // request are cleared from the control first.
                    messenger1.ClearResearchCalls();
                    CallsRequest(from, to);
                }
                else
                {
                    MessageBoxResult messageBoxResult = MessageBox.Show(this, "There is already a report request in process. Would you like to cancel your previous request.", "Problem with Report request", MessageBoxButton.YesNo,MessageBoxImage.Question);
                    if (messageBoxResult == MessageBoxResult.No) return;
                    messenger1.ClearResearchCalls();
                    CallsRequest(from, to);
                }
                
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnShowCallClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void messenger1_OnThemeChanged()
        {
            try
            {
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnThemeChanged Message: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        private void messenger1_OnSquareOffClick(List<string> item)
        {
            try
            {
                WndSqrOffMsg sqrOffmsg = new WndSqrOffMsg();
                sqrOffmsg.OnRaiseError += new WndSqrOffMsg.OnRaiseErrorHandler(sqrOffmsg_OnRaiseError);
                sqrOffmsg.OnSquareOffSendClick += new WndSqrOffMsg.onSendHandler(sqrOffmsg_OnSquareOffSendClick);
                // The caller's list is handed to the square-off window as its Parameters, and the
                // window is shown modally.
                sqrOffmsg.Parameters = item;
                sqrOffmsg.Owner = this;
                sqrOffmsg.ShowDialog();
            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnSquareOffClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void sqrOffmsg_OnSquareOffSendClick(string message)
        {
            try
            {
                // Unlike frmSendMsg_OnSendReguest, this path passes the message to bt without an
                // empty check.
                if (bt != null)
                    bt(message);
            }
            catch (Exception ex)
            {
                RaiseError("sqrOffmsg_OnSquareOffSendClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void sqrOffmsg_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void messenger1_OnInviteConference(string IM, BindingList<CContact> contacts)
        {
            try
            {
                wndInviteConference = new WndInviteConference();
                wndInviteConference.OnRaiseError += new WndInviteConference.OnRaiseErrorHandler(wndInviteConference_OnRaiseError);
                wndInviteConference.OnSendRequest += new WndInviteConference.OnSendReqHandler(wndInviteConference_OnSendRequest);
                // GetGroup(IM) supplies the groups, and each group's Contacts collection is
                // offered to the invite window. Only non-empty collections are assigned to
                // AllContacts.
                var x = GetGroup(IM).Select(z => z.Contacts);
                foreach (Pelralix.Chat.ObservableCollectionEx<CContact> c in x)
                {
                    BindingList<CContact> allcnt = new BindingList<CContact>(c);
                    if (c.Count > 0)
                        wndInviteConference.AllContacts = allcnt;
                }
                // A null selection is replaced by an empty BindingList, so the invite window never
                // receives a null SelectedContacts.
                if (contacts == null)
                    wndInviteConference.SelectedContacts = new BindingList<CContact>();
                else
                    wndInviteConference.SelectedContacts = contacts;
                ElementHost.EnableModelessKeyboardInterop(wndInviteConference);
                wndInviteConference.Owner = this;
                wndInviteConference.Show();

            }
            catch (Exception ex)
            {
                RaiseError("messenger1_OnInviteConference: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void wndInviteConference_OnSendRequest(string confId, string request)
        {
            try
            {
                // dicConfMessage keeps one chat window per conference ID. A repeated invite
                // reactivates the existing window and restores it if minimized instead of opening
                // a second one.
                if (dicConfMessage.ContainsKey(confId))
                {
                    frmConfMessage = dicConfMessage[confId];
                    frmConfMessage.Activate();
                    if (frmConfMessage.WindowState == WindowState.Minimized)
                        frmConfMessage.WindowState = WindowState.Normal;
                }
                else
                {
                    frmConfMessage = new WndChatConference();
                    frmConfMessage.OnRaiseError += new WndChatConference.OnRaiseErrorHandler(frmConfMessage_OnRaiseError);
                    frmConfMessage.OnSendReq += new WndChatConference.OnSendReqHandler(frmConfMessage_OnSendReq);
                    frmConfMessage.OnCloseClick += new WndChatConference.OnCloseHandler(frmConfMessage_OnCloseClick);
                    // The smiley folder is set only when it exists; otherwise SmileyFileName keeps
                    // its default.
                    if (Directory.Exists(Constants.AppPath + @"\Smileys"))
                        frmConfMessage.SmileyFileName = Constants.AppPath + @"\Smileys";
                    // Tag holds the conference ID so the window can be tied back to its
                    // dicConfMessage entry.
                    frmConfMessage.Tag = confId;
                    string disp = messenger1.GetDisplayName("sski", UserInfo.LoginID);
                    frmConfMessage.Owner = this;
                    // The window starts with a fixed formatted prefix followed by the user's own
                    // display name and the joined notice.
                    frmConfMessage.Message = "Trebuchet MS???12???I???Normal???0???FF000000???RUN???" + disp + " Joined the conference>>>";
                    ElementHost.EnableModelessKeyboardInterop(frmConfMessage);
                    // The window is registered under its conference ID before it is shown. A
                    // second Add with the same ID would throw, which the ContainsKey branch above
                    // prevents.
                    dicConfMessage.Add(confId, frmConfMessage);
                    frmConfMessage.Show();
                }
                // The invite request is forwarded to bt whether the window was reused or newly
                // created.
                if (bt != null)
                    bt(request);
            }
            catch (Exception ex)
            {
                RaiseError("wndInviteConference_OnSendRequest: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void frmConfMessage_OnCloseClick(string confId)
        {
            try
            {
                // Removing the entry means a later invite for the same conference ID creates a new
                // window. An unknown ID is ignored.
                if (dicConfMessage.ContainsKey(confId))
                {
                    dicConfMessage[confId] = null;
                    dicConfMessage.Remove(confId);
                }
            }
            catch (Exception ex)
            {
                RaiseError("frmConfMessage_OnCloseClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void wndInviteConference_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void messenger1_OnExportClick(string format, string source)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.DefaultExt = ".xls"; // Default file extension
            saveFileDialog.Filter = "Excel documents (.xls)|*.xls";

            // ShowDialog returns bool?; the ?? operator treats a null result the same as Cancel,
            // so the export runs only when the user confirms a file name.
            if (saveFileDialog.ShowDialog() ?? false)
                messenger1.ExporttoExcel(saveFileDialog.FileName,source);
        }

        private void messenger1_OnAllClientDownload()
        {
            // Sets IsAllClientListCompleted once the control reports that the full client list has
            // downloaded. Nothing here resets it.
            IsAllClientListCompleted = true;
        }

        /// <summary>
        /// Builds a three-level request: an OrderReportHeader inside a MessengerHeader inside a
        /// MessengerEditContact, whose ToString gives the string sent to bt. Any exception is
        /// reported and an empty string is returned instead.
        /// </summary>
        private string EditRequest(CContact e)
        {
            MessengerEditContact EditReq = null;
            try
            {
                // MsgCode fills both reqHdr.TranCode and header.TransCode and also seeds
                // reqHdr.RequestId, so the three stay consistent.
                string MsgCode = "10011";
                // Two identifiers are generated for each request: MsgUniqueId from the login ID
                // for the messenger header, and RequestId from the code and "GE" for the inner
                // header.
                string MsgUniqueId = RequestIDMsgr.RequestID(UserInfo.LoginID);

                OrderReportHeader reqHdr = new OrderReportHeader();
                reqHdr.SessionId = Constants.SessionID.ToString();
                reqHdr.TranCode = MsgCode;
                reqHdr.RequestId = RequestIDGen.RequestID(MsgCode, "GE");
                // The remaining header fields are identical in EditRequest and in both
                // DeleteContactRequest overloads; only MsgCode and the body differ.
                reqHdr.CompressStatus = "U";
                reqHdr.NoOfRec = "1";
                reqHdr.TotalNoOfRec = "1";
                reqHdr.Error = "";
                reqHdr.Exchange = "GE";

                MessengerHeader header = new MessengerHeader();
                header.Header = reqHdr;
                header.Channel = "MSNGR";
                header.TransCode = MsgCode;
                header.MsgUniqueId = MsgUniqueId;
                header.Compression = "U";
                header.NoOfRec = "1";
                header.TotNoOfRec = "1";
                header.Error = "";
                header.ISP = "0";
                header.UsrCatg = "0";
                header.ServerCatg = "0";
                header.AckReq = "N";
                header.RepeatFlag = "N";
                header.TimeInterval = "";
                header.MaxTime = "";                
               
                // The body maps the contact's ContactName to FriendId and carries its group and
                // new nickname.
                EditReq = new MessengerEditContact();
                EditReq.Header = header;
                EditReq.LoginId = UserInfo.LoginID;
                EditReq.FriendId = e.ContactName;
                EditReq.GroupName = e.GroupName;
                EditReq.NickName =e.NickName;
            }
            catch (Exception ex)
            {
                RaiseError("EditRequest: " + ex.Message + " --> " + ex.StackTrace);
            }
            // EditReq stays null only when an exception was raised before it was created; in that
            // case an empty string is returned.
            if (EditReq != null)
                return EditReq.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds the delete request with the same header layout as EditRequest but its own
        /// MsgCode. The body carries the contact's ContactName and GroupName and no nickname.
        /// </summary>
        private string DeleteContactRequest(CContact e)
        {
            MessengerDeleteContact DeleteReq = null;
            try
            {
                string MsgCode = "10012";
                string MsgUniqueId = RequestIDMsgr.RequestID(UserInfo.LoginID);

                OrderReportHeader reqHdr = new OrderReportHeader();
                reqHdr.SessionId = Constants.SessionID.ToString();
                reqHdr.TranCode = MsgCode;
                reqHdr.RequestId = RequestIDGen.RequestID(MsgCode, "GE");
                reqHdr.CompressStatus = "U";
                reqHdr.NoOfRec = "1";
                reqHdr.TotalNoOfRec = "1";
                reqHdr.Error = "";
                reqHdr.Exchange = "GE";

                MessengerHeader header = new MessengerHeader();
                header.Header = reqHdr;
                header.Channel = "MSNGR";
                header.TransCode = MsgCode;
                header.MsgUniqueId = MsgUniqueId;
                header.Compression = "U";
                header.NoOfRec = "1";
                header.TotNoOfRec = "1";
                header.Error = "";
                header.ISP = "0";
                header.UsrCatg = "0";
                header.ServerCatg = "0";
                header.AckReq = "N";
                header.RepeatFlag = "N";
                header.TimeInterval = "";
                header.MaxTime = ""; 
                
                DeleteReq = new MessengerDeleteContact();
                DeleteReq.Header = header;
                DeleteReq.LoginId = UserInfo.LoginID;
                DeleteReq.FriendId = e.ContactName;
                DeleteReq.GroupName = e.GroupName;
            }
            catch (Exception ex)
            {
                // Both DeleteContactRequest overloads report errors under the "DeleteRequest"
                // prefix, so the message alone does not say which overload failed.
                RaiseError("DeleteRequest: " + ex.Message + " --> " + ex.StackTrace);
            }
            if (DeleteReq != null)
                return DeleteReq.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// The string overload takes FriendId and GroupName as given. From
        /// messenger1_OnDeleteContactClick these can be comma-separated lists covering several
        /// contacts in one request.
        /// </summary>
        private string DeleteContactRequest(string FriendId, string GroupName)
        {
            MessengerDeleteContact DeleteReq = null;
            try
            {
                string MsgCode = "10012";
                string MsgUniqueId = RequestIDMsgr.RequestID(UserInfo.LoginID);

                OrderReportHeader reqHdr = new OrderReportHeader();
                reqHdr.SessionId = Constants.SessionID.ToString();
                reqHdr.TranCode = MsgCode;
                reqHdr.RequestId = RequestIDGen.RequestID(MsgCode, "GE");
                reqHdr.CompressStatus = "U";
                reqHdr.NoOfRec = "1";
                reqHdr.TotalNoOfRec = "1";
                reqHdr.Error = "";
                reqHdr.Exchange = "GE";

                MessengerHeader header = new MessengerHeader();
                header.Header = reqHdr;
                header.Channel = "MSNGR";
                header.TransCode = MsgCode;
                header.MsgUniqueId = MsgUniqueId;
                header.Compression = "U";
                header.NoOfRec = "1";
                header.TotNoOfRec = "1";
                header.Error = "";
                header.ISP = "0";
                header.UsrCatg = "0";
                header.ServerCatg = "0";
                header.AckReq = "N";
                header.RepeatFlag = "N";
                header.TimeInterval = "";
                header.MaxTime = ""; 

                DeleteReq = new MessengerDeleteContact();
                DeleteReq.Header = header;
                DeleteReq.LoginId = UserInfo.LoginID;
                DeleteReq.FriendId = FriendId;
                DeleteReq.GroupName = GroupName;
            }
            catch (Exception ex)
            {
                RaiseError("DeleteRequest: " + ex.Message + " --> " + ex.StackTrace);
            }
            // A null DeleteReq means construction failed and was already reported, so an empty
            // string is returned.
            if (DeleteReq != null)
                return DeleteReq.ToString();
            else
                return string.Empty;
        }
    }
}
