/*
 * Code-behind for a messenger user control that turns context-menu, check-box and button clicks
 * into raised events or calls on other members, working mostly against the shared login.Chat
 * state: its Users list, UserGroups, SelectedUser and Mode. Send handlers set login.Chat.Mode
 * first; the message and SMS ones also reset tab labels and clear every user's IsSelected flag
 * before the recipients are gathered. The status menu items and cboStatus are kept in step in both
 * directions by matching CStatus names. Two builders define the column layouts of the sent and
 * received call and square-off DataTables, adding order-price columns only for the buy/sell
 * category.
 */
using System;
using c = System.Collections.Generic;
using r = System.Environment;
using System.Linq;
using System.Printing;
using System.Security.Principal;
using System.Media;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;  
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Drawing.Printing;
using System.Windows.Xps;
using System.Windows.Documents;
using System.Diagnostics.Contracts;

namespace Pelralix.Chat
{
    /// <summary>
    /// Interaction logic for Messenger.xaml
    /// </summary>
    public partial class Messenger : System.Windows.Controls.UserControl
    {
        FlashAxControl player = null;

        // The events Messenger raises under these names; their handler types are declared beside
        // Messenger's other handler types.
        public event OnSendMsgGroupHandler OnSendMsgGroupClick;
        public event OnAddGroupHandler OnAddGroupClick;
        public event OnAddContactHandler OnAddContactClick;
        public event OnEditContactHandler OnEditContactClick;
        public event OnSendReqEditContacthandler OnSendReqEditContactClick;
        public event OnSendReqDeleteContacthandler OnSendReqDeleteContactClick;
        public event OnAddContactGroupHandler OnAddContactGroupClick;
        public event OnRenameGroupHandler OnRenameGroupClick;
        public event OnDeleteGroupHandler OnDeleteGroupClick;
        public event OnSendMsgtoListHandler OnSendMsgtoListClick;
        public event OnShowCallHandler OnShowCall;
        public event OnSquareOffClickHandler OnSquareOff;
        public event OnExportHandler OnExport;
        public event OnBlockUnBlockContactHandler OnBlockUnBlockContact;
        public event OnSendSMSHandler OnSendSMS;

        /// <summary>
        /// Replaces dtCallSent and dtCallReceived with new, empty tables, so any rows they held
        /// before are dropped. Column order follows the Add calls. For the buy/sell category the
        /// sent table has 12 columns: 3 leading, 3 order columns, then 6 trailing. For any other
        /// category it has 9 columns.
        /// </summary>
        private void GetCallTable(int callCategory)
        {
            dtCallSent = new DataTable();
            dtCallSent.Columns.Add(CStkReconCall.cnCreationDateTime, typeof(DateTime)); 
            dtCallSent.Columns.Add(CStkReconCall.cnScriptCode, typeof(string)); 
            dtCallSent.Columns.Add(CStkReconCall.cnScriptName, typeof(string));
            // Order type and the two entry-price columns are only added for the buy/sell category.
            // They sit between script name and target, so later column positions shift by three
            // depending on the category.
            if (callCategory == CStkReconCall.ct_BuySell)
            {
                dtCallSent.Columns.Add(CStkReconCall.cnOrderType, typeof(string));
                dtCallSent.Columns.Add(CStkReconCall.cnEnterPrice, typeof(decimal)); 
                dtCallSent.Columns.Add(CStkReconCall.cnEnterPriceTo, typeof(decimal));
            }
            dtCallSent.Columns.Add(CStkReconCall.cnTarget, typeof(decimal)); 
            dtCallSent.Columns.Add(CStkReconCall.cnStopLoss, typeof(decimal));
            dtCallSent.Columns.Add(CStkReconCall.cnSquareOffDate, typeof(DateTime)); 
            dtCallSent.Columns.Add(CStkReconCall.cnCategory, typeof(string)); 
            dtCallSent.Columns.Add(CStkReconCall.cnContactid, typeof(string));   
            dtCallSent.Columns.Add(CStkReconCall.cnUserID, typeof(string));

            // The received layout inserts From and Sender right after the creation time and
            // otherwise mirrors the sent table. That gives 14 columns for buy/sell and 11 for any
            // other category.
            dtCallReceived = new DataTable();
            dtCallReceived.Columns.Add(CStkReconCall.cnCreationDateTime, typeof(DateTime));
            dtCallReceived.Columns.Add(CStkReconCall.cnFrom, typeof(string)); 
            dtCallReceived.Columns.Add(CStkReconCall.cnSender, typeof(string));
            dtCallReceived.Columns.Add(CStkReconCall.cnScriptCode, typeof(string)); 
            dtCallReceived.Columns.Add(CStkReconCall.cnScriptName, typeof(string));

            if ( callCategory == CStkReconCall.ct_BuySell)
            {
                dtCallReceived.Columns.Add(CStkReconCall.cnOrderType, typeof(string));
                dtCallReceived.Columns.Add(CStkReconCall.cnEnterPrice, typeof(decimal));
                dtCallReceived.Columns.Add(CStkReconCall.cnEnterPriceTo, typeof(decimal));
            }
            dtCallReceived.Columns.Add(CStkReconCall.cnTarget, typeof(decimal)); 
            dtCallReceived.Columns.Add(CStkReconCall.cnStopLoss, typeof(decimal));
            dtCallReceived.Columns.Add(CStkReconCall.cnSquareOffDate, typeof(DateTime)); 
            dtCallReceived.Columns.Add(CStkReconCall.cnCategory, typeof(string)); 
            dtCallReceived.Columns.Add(CStkReconCall.cnContactid, typeof(string));   
            dtCallReceived.Columns.Add(CStkReconCall.cnUserID, typeof(string));   
        }

        /// <summary>
        /// Builds the square-off tables the same way as GetCallTable and also replaces the previous
        /// tables. It adds average exit price and date of exit before contact and user id. For
        /// buy/sell that comes to 14 columns sent and 16 received; for any other category, 11 and
        /// 13.
        /// </summary>
        private void GetSquareOffTable(int callCategory)
        {
            dtSqrOffSent = new DataTable();
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnCreationDateTime, typeof(DateTime)); 
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnScriptCode, typeof(string)); 
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnScriptName, typeof(string));
            // The category is tested against CStkReconCall's buy/sell constant, even though the
            // column names come from CStkReconSqOffCall.
            if (callCategory == CStkReconCall.ct_BuySell)
            {
                dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnOrderType, typeof(string)); 
                dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnEnterPrice, typeof(decimal));
                dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnEnterPriceTo, typeof(decimal));
            }
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnTarget, typeof(decimal)); 
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnStopLoss, typeof(decimal));
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnSquareOffDate, typeof(DateTime)); 
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnCategory, typeof(string));
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnAverageExitPrice, typeof(decimal));
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnDateOfExit, typeof(DateTime));  
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnContactid, typeof(string));  
            dtSqrOffSent.Columns.Add(CStkReconSqOffCall.cnUserID, typeof(string));

            dtSqrOffReceived = new DataTable();
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnCreationDateTime, typeof(DateTime));
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnFrom, typeof(string)); 
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnSender, typeof(string)); 
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnScriptCode, typeof(string)); 
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnScriptName, typeof(string));
            if (callCategory == CStkReconCall.ct_BuySell)
            {
                dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnOrderType, typeof(string)); 
                dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnEnterPrice, typeof(decimal));
                dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnEnterPriceTo, typeof(decimal));
            }
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnTarget, typeof(decimal)); 
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnStopLoss, typeof(decimal));
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnSquareOffDate, typeof(DateTime)); 
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnCategory, typeof(string));
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnAverageExitPrice, typeof(decimal));
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnDateOfExit, typeof(DateTime));  
            dtSqrOffReceived.Columns.Add(CStkReconCall.cnContactid, typeof(string));  
            dtSqrOffReceived.Columns.Add(CStkReconSqOffCall.cnUserID, typeof(string));  
        }

        #region Contact Menu Events

        /// <summary>
        /// Both tree send-order items go through BuySellOrder and differ only in the one-letter
        /// code they pass, "B" here and "S" for the sell item.
        /// </summary>
        private void mnutvSendOrder_Click(object sender, RoutedEventArgs e)
        {
            BuySellOrder("B"); 
        }

        private void mnutvSendOrderSell_Click(object sender, RoutedEventArgs e)
        {
            BuySellOrder("S"); 
        }

        private void mnutvwInviteConference_Click(object sender, RoutedEventArgs e)
        {
            // The login state is checked by comparing its string form with the status name
            // constants, so an idle or offline user is stopped before the online count is taken.
            if (login.AvailableStatus.ToString() == CStatus.cnIdle || login.AvailableStatus.ToString() == CStatus.cnOffline)
            {
                System.Windows.MessageBox.Show("Please Log in first",CMessageBox._Header, MessageBoxButton.OK);
                return;
            }
            // Counts every online entry in login.Chat.Users; two or fewer online ends the handler
            // with a message. For example, 3 online users pass and 2 do not.
            if ((from online in login.Chat.Users where online.Status == CStatus.cnOnline select online).Count() < 3)
            {
                System.Windows.MessageBox.Show("Please select more than two contacts from online contacts.", CMessageBox._Header, MessageBoxButton.OK);
                return;
            }
            // A contact-level invite clears ConferenceGroup; the group-level invite below sets it
            // to true before making the same call.
            login.ConferenceGroup = false;
            // The online users are queried again and copied into a new BindingList, so the
            // argument is a snapshot taken at click time, not a live view of Users.
            de("sski".ToLower(), new System.ComponentModel.BindingList<CContact>((from online in login.Chat.Users where online.Status == CStatus.cnOnline select online).ToList()));
        }

        private void mnutvAddContact_Click(object sender, RoutedEventArgs e)
        {
            // The second argument is left empty for a contact added from the tree menu.
            OnAddContactClick("sski".ToLower(), string.Empty);
        }

        private void mnutvAddGroup_Click(object sender, RoutedEventArgs e)
        {
            OnAddGroupClick("sski".ToLower());
        }

        private void mnutvEditGroup_Click(object sender, RoutedEventArgs e)
        {
            // The selected tree item is cast to CGroup twice, so this item assumes a group node is
            // selected; service and group name both come from that same item.
            OnRenameGroupClick(((CGroup)tvwContacts.SelectedItem).ServiceName, ((CGroup)tvwContacts.SelectedItem).GroupName);

        }

        private void mnutvDeleteGroup_Click(object sender, RoutedEventArgs e)
        {
            OnDeleteGroupClick(((CGroup)tvwContacts.SelectedItem).ServiceName, ((CGroup)tvwContacts.SelectedItem).GroupName);
        }
        
        private void mnutvCopyto_Click(object sender, RoutedEventArgs e)
        {
            if (tvwContacts.SelectedItem != null)
            {
                // With the as-casts, a selected node that is not a CGroup passes null for both
                // service and group name rather than throwing.
                cy((tvwContacts.SelectedItem as CGroup)?.ServiceName, string.Empty, (tvwContacts.SelectedItem as CGroup)?.GroupName);
            }

        }

        private void mnutvMoveto_Click(object sender, RoutedEventArgs e)
        {
            if (tvwContacts.SelectedItem != null)
            {
                // Same pattern as copy, with two empty strings in the middle positions instead of
                // one.
                cz((tvwContacts.SelectedItem as CGroup)?.ServiceName, string.Empty, string.Empty, (tvwContacts.SelectedItem as CGroup)?.GroupName);
            }
        }

        private void mnutvwMessageArchive_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no user is selected; otherwise the selected user is marked
            // IsSelected before ct is called.
            if (login.Chat.SelectedUser != null)
            {
                login.Chat.SelectedUser.IsSelected = true;
                ct();
            }
        }

        /// <summary>
        /// Toggles a contact between the "Contacts" and "Blocked Contacts" groups in
        /// login.Chat.UserGroups, matching group names case-insensitively and contacts by IM. Both
        /// groups must exist, since FirstOrDefault's result is used without a check. If no contact
        /// with the same IM is found, nothing moves and GroupName stays as it was.
        /// </summary>
        public void UpdateBlockUnBlockContact(CContact contact)
        {
            if (contact.GroupName.ToUpper() == "BLOCKED CONTACTS")
            {
                // The collection being enumerated is changed inside the loop. The break straight
                // after the move stops the enumeration, so the loop never advances over the
                // altered list.
                foreach (CContact item in login.Chat.UserGroups.Where(group => group.GroupName.ToUpper() == "BLOCKED CONTACTS").FirstOrDefault().Contacts)
                {
                    if (contact.IM == item.IM)
                    {
                        login.Chat.UserGroups.Where(group => group.GroupName.ToUpper() == "BLOCKED CONTACTS").FirstOrDefault().Contacts.Remove(item);
                        // GroupName is set before the contact is added to its new group, so the
                        // tree pass below searches for the destination group.
                        contact.GroupName = "Contacts";
                        login.Chat.UserGroups.Where(group => group.GroupName.ToUpper() == "CONTACTS").FirstOrDefault().Contacts.Add(contact);
                        break;
                    }
                }
            }
            else
            {
                foreach (CContact item in login.Chat.UserGroups.Where(group => group.GroupName.ToUpper() == "CONTACTS").FirstOrDefault().Contacts)
                {
                    if (contact.IM == item.IM)
                    {
                        login.Chat.UserGroups.Where(group => group.GroupName.ToUpper() == "CONTACTS").FirstOrDefault().Contacts.Remove(item);
                        contact.GroupName = "Blocked Contacts";
                        login.Chat.UserGroups.Where(group => group.GroupName.ToUpper() == "BLOCKED CONTACTS").FirstOrDefault().Contacts.Add(contact);
                        break;
                    }
                }
            }
            // The tree is only walked when something in it is selected. It finds the top-level
            // group whose name equals the contact's current GroupName (exact, case-sensitive) and
            // copies that name onto the entry with the same IM.
            if (tvwContacts.SelectedItem != null)
            {
                foreach (CGroup item in tvwContacts.Items)
                {
                    if (item is CGroup && item.GroupName == contact.GroupName)
                    {
                        foreach (CContact item1 in item.Contacts)
                        {
                            if (item1.IM == contact.IM)
                            {
                                item1.GroupName = contact.GroupName;
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        #endregion

        #region GridContact Menu Events

        private void mnuSendOrderSell_Click(object sender, RoutedEventArgs e)
        {
            BuySellOrder("S"); 
        }

        private void mnuCopyto_Click(object sender, RoutedEventArgs e)
        {
            // Needs a non-empty list and a selection. Name, contact name and group come from
            // SelectedItem, the first selected row, while the last argument is the count of all
            // selected rows; for example, 4 selected rows pass the first row's details and 4.
            if (lvwDetails.Items.Count > 0 && lvwDetails.SelectedItem != null)
            {
                cw(((CContact)lvwDetails.SelectedItem).IMShortName, ((CContact)lvwDetails.SelectedItem).ContactName, ((CContact)lvwDetails.SelectedItem).GroupName, lvwDetails.SelectedItems.Count);
            }
        }

        private void mnuMoveto_Click(object sender, RoutedEventArgs e)
        {
            if (lvwDetails.Items.Count > 0 && lvwDetails.SelectedItem != null)
            {
                // Same arguments as copy, plus an empty string in the fourth position ahead of the
                // selection count.
                cx(((CContact)lvwDetails.SelectedItem).IMShortName, ((CContact)lvwDetails.SelectedItem).ContactName, ((CContact)lvwDetails.SelectedItem).GroupName, string.Empty, lvwDetails.SelectedItems.Count);
            }
        }

        #endregion

        #region Grid Group Menu Events

        private void mnuSendGroupOrder_Click(object sender, RoutedEventArgs e)
        {
            BuySellOrder("B"); 
        }

        private void mnuSendGroupOrderSell_Click(object sender, RoutedEventArgs e)
        {
            BuySellOrder("S"); 
        }

        private void mnulvwInviteConference_Click(object sender, RoutedEventArgs e)
        {
            if (login.AvailableStatus.ToString() == CStatus.cnIdle || login.AvailableStatus.ToString() == CStatus.cnOffline)
            {
                System.Windows.MessageBox.Show("Please Log in first",CMessageBox._Header, MessageBoxButton.OK);
                return;
            }
            // Same rule as the tree invite: at least three online users are needed, and
            // ConferenceGroup is cleared.
            if ((from online in login.Chat.Users where online.Status == CStatus.cnOnline select online).Count() < 3)
            {
                System.Windows.MessageBox.Show("Please select more than two contacts from online contacts.",CMessageBox._Header, MessageBoxButton.OK);
                return;
            }
            login.ConferenceGroup = false; 
            de("sski".ToLower(), new System.ComponentModel.BindingList<CContact>((from online in login.Chat.Users where online.Status == CStatus.cnOnline select online).ToList()));
        }

        private void mnulvwDeleteGroup_Click(object sender, RoutedEventArgs e)
        {
            // The list view holds GroupDetails rather than CGroup, so the service comes from
            // ServiceShortName; the cast assumes a group row is selected.
            OnDeleteGroupClick(((GroupDetails)lvwGroup.SelectedItem).ServiceShortName, ((GroupDetails)lvwGroup.SelectedItem).GroupName);
        }

        private void mnulvwAddGroup_Click(object sender, RoutedEventArgs e)
        {
           OnAddGroupClick("sski".ToLower());
        }
       
        #endregion

        #region TreeView Menu Events

        private void mnutvSendMsgGroup_Click(object sender, RoutedEventArgs e)
        {
           // Messenger mode and reset tab labels come first. Then every user flagged IsSelected is
           // cleared before the recipient names are gathered from the IsSelected users.
           login.Chat.Mode = CChat.cnModeMessenger;
           login.Chat.ResetTabLabels();
            if (login.Chat.Users.Where(contact => contact.IsSelected == true).Count() > 0)
            {
                login.Chat.Users.Where(contact => contact.IsSelected == true).ToList().ForEach(delegate(CContact contact)
                {
                    contact.IsSelected = false;
                });
            }
           // The second list argument is always a new, empty List<string>; only the third carries
           // contact names.
           OnSendMsgtoListClick("sski".ToLower(), new List<string>(), login.Chat.Users.Where(contact => contact.IsSelected).Select(contact => contact.ContactName).ToList());
        }

        
        private void mnutvSendMsgGroupOrder_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the message and SMS items, order mode keeps existing selections and does not
            // reset tab labels, so the names passed are those of the contacts selected at click
            // time.
            login.Chat.Mode = CChat.cnModeOrder;
            OnSendMsgtoListClick("sski".ToLower(), new List<string>(), login.Chat.Users.Where(contact => contact.IsSelected).Select(contact => contact.ContactName).ToList()); 
        }

        private void mnutvSendMsgGroupSMS_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as the message item, but in SMS mode.
            login.Chat.Mode = CChat.cnModeSMS;
            login.Chat.ResetTabLabels();
            if (login.Chat.Users.Where(contact => contact.IsSelected == true).Count() > 0)
            {
                login.Chat.Users.Where(contact => contact.IsSelected == true).ToList().ForEach(delegate(CContact contact)
                {
                    contact.IsSelected = false;
                });
            }
            OnSendMsgtoListClick("sski".ToLower(), new List<string>(), login.Chat.Users.Where(contact => contact.IsSelected).Select(contact => contact.ContactName).ToList());
        }

        private void mnutvwInviteConferenceGroup_Click(object sender, RoutedEventArgs e)
        {
            if (login.AvailableStatus.ToString() == CStatus.cnIdle || login.AvailableStatus.ToString() == CStatus.cnOffline)
            {
                System.Windows.MessageBox.Show("Please Log in first",CMessageBox._Header, MessageBoxButton.OK);
                return;
            }
            // The group invite lets two online users through, where the contact-level invites need
            // three, and it sets ConferenceGroup to true.
            if ((from online in login.Chat.Users where online.Status == CStatus.cnOnline select online).Count() < 2)
            {
                System.Windows.MessageBox.Show("Please select more than two contacts from online contacts.",CMessageBox._Header, MessageBoxButton.OK);
                return;
            }
            login.ConferenceGroup = true; 
            de("sski".ToLower(), new System.ComponentModel.BindingList<CContact>((from online in login.Chat.Users where online.Status == CStatus.cnOnline select online).ToList())); 
        }

        private void mnutvCopyMsgGroupto_Click(object sender, RoutedEventArgs e)
        {
            // The is-CGroup test keeps contact nodes out, so the null-conditional accesses below
            // always see a group here.
            if (tvwContacts.SelectedItem != null && tvwContacts.SelectedItem is CGroup)
            {
                cy((tvwContacts.SelectedItem as CGroup)?.ServiceName, string.Empty, (tvwContacts.SelectedItem as CGroup)?.GroupName);
            }
        }

        private void mnutvMoveMsgGroupto_Click(object sender, RoutedEventArgs e)
        {
            if (tvwContacts.SelectedItem != null && tvwContacts.SelectedItem is CGroup)
            {
                cz((tvwContacts.SelectedItem as CGroup)?.ServiceName, string.Empty, string.Empty, (tvwContacts.SelectedItem as CGroup)?.GroupName);
            }
        }
        #endregion


        #region Status Menu Events

        private void mnuStatus_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // Each check mark mirrors whether the combo's selected CStatus carries that name. A
            // selection that is not a CStatus leaves all four unchecked, and at most one can be
            // checked at a time.
            mnuAvailable.IsChecked = (cboStatus.SelectedItem is CStatus && ((CStatus)cboStatus.SelectedItem).Name == CStatus.cnOnline) ? true : false;
            mnuBusy.IsChecked = (cboStatus.SelectedItem is CStatus && ((CStatus)cboStatus.SelectedItem).Name == CStatus.cnBusy) ? true : false;
            mnuIdle.IsChecked = (cboStatus.SelectedItem is CStatus && ((CStatus)cboStatus.SelectedItem).Name == CStatus.cnIdle) ? true : false;
            mnuInvisible.IsChecked = (cboStatus.SelectedItem is CStatus && ((CStatus)cboStatus.SelectedItem).Name == CStatus.cnOffline) ? true : false;
        }

        private void mnuAvailable_Checked(object sender, RoutedEventArgs e)
        {
            // Selects the first combo entry whose name is the online constant. With no
            // ItemsSource, or no matching entry, the combo selection is left unchanged.
            if (cboStatus.ItemsSource != null)
            {
                foreach (CStatus item in cboStatus.ItemsSource)
                {
                    if (item is CStatus && item.Name == CStatus.cnOnline)
                    {
                        cboStatus.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        private void mnuBusy_Checked(object sender, RoutedEventArgs e)
        {
            // Same lookup as the available item, matching the busy status name.
            if (cboStatus.ItemsSource != null)
            {
                foreach (CStatus item in cboStatus.ItemsSource)
                {
                    if (item is CStatus && item.Name == CStatus.cnBusy)
                    {
                        cboStatus.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        private void mnuIdle_Checked(object sender, RoutedEventArgs e)
        {
            // Same lookup, matching the idle status name.
            if (cboStatus.ItemsSource != null)
            {
                foreach (CStatus item in cboStatus.ItemsSource)
                {
                    if (item is CStatus && item.Name == CStatus.cnIdle)
                    {
                        cboStatus.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        private void mnuInvisible_Checked(object sender, RoutedEventArgs e)
        {
            // Same lookup; the invisible item maps to the offline status name.
            if (cboStatus.ItemsSource != null)
            {
                foreach (CStatus item in cboStatus.ItemsSource)
                {
                    if (item is CStatus && item.Name == CStatus.cnOffline)
                    {
                        cboStatus.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        #endregion


        #region Menu Events

        #endregion

        /// <summary>
        /// The messenger list and the address book panel are mutually exclusive. Checking one
        /// unchecks the other box. Setting IsChecked from code does not raise Click, so the other
        /// panel is collapsed here directly.
        /// </summary>
        private void chkMessengerList_Click(object sender, RoutedEventArgs e)
        {
            if (chkMessengerList.IsChecked == true)
            {
                dckMsgList.Visibility = System.Windows.Visibility.Visible;
                chkAddressBook.IsChecked = false;
                dckAddressBook.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
                dckMsgList.Visibility = System.Windows.Visibility.Collapsed; 
        }

        private void chkAddressBook_Click(object sender, RoutedEventArgs e)
        {
            if (chkAddressBook.IsChecked == true)
            {
                dckAddressBook.Visibility = System.Windows.Visibility.Visible;
                chkMessengerList.IsChecked = false;
                dckMsgList.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
                dckAddressBook.Visibility = System.Windows.Visibility.Collapsed;
        }

        #region Button Events

        private void btnSendMessage_Click(object sender, RoutedEventArgs e)
        {
            login.Chat.Mode = CChat.cnModeMessenger;
            login.Chat.ResetTabLabels();
            // Clearing IsSelected does not change the recipients here, because the list below is
            // chosen by equality with SelectedUser, not by the IsSelected flag.
            if (login.Chat.Users.Where(contact => contact.IsSelected == true).Count() > 0)
            {
                login.Chat.Users.Where(contact => contact.IsSelected == true).ToList().ForEach(delegate(CContact contact)
                {
                    contact.IsSelected = false;
                });
            }
            // The list holds SelectedUser's contact name when that user is in Users, or nothing
            // when no user is selected.
            cd("sski".ToLower(), login.Chat.Users.Where(contact => contact == login.Chat.SelectedUser).Select(contact => contact.ContactName).ToList());
            // SelectedUser is marked selected again after cd runs, undoing the clear above for
            // that one contact.
            if (login.Chat.SelectedUser != null)
                login.Chat.SelectedUser.IsSelected = true;  
        }

        private void btnSendEmail_Click(object sender, RoutedEventArgs e)
        {
            // Order mode is set and ce receives the login name. Selections are not cleared first,
            // and afterwards only SelectedUser is marked selected.
            login.Chat.Mode = CChat.cnModeOrder;
            ce(login.LoginName);
            if (login.Chat.SelectedUser != null)
                login.Chat.SelectedUser.IsSelected = true; 
        }

        private void btnSendSMS_Click(object sender, RoutedEventArgs e)
        {
            login.Chat.Mode = CChat.cnModeSMS;
            login.Chat.ResetTabLabels();
            if (login.Chat.Users.Where(contact => contact.IsSelected == true).Count() > 0)
            {
                login.Chat.Users.Where(contact => contact.IsSelected == true).ToList().ForEach(delegate(CContact contact)
                {
                    contact.IsSelected = false;
                });
            }
            // Same flow as the send-message button, with SMS mode set beforehand.
            cd("sski".ToLower(), login.Chat.Users.Where(contact => contact == login.Chat.SelectedUser).Select(contact => contact.ContactName).ToList());
            if (login.Chat.SelectedUser != null)
                login.Chat.SelectedUser.IsSelected = true; 
        }

        #endregion

    }
}
