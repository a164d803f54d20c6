/*
 * Menu and context-menu handlers for the Messenger control. They turn the current selection into
 * service short names and contact-name lists, then pass them on through delegate fields (dh, di,
 * dj, dk, dl, dm, dn, cf). Each delegate is called only when it is non-null. Service, group and
 * contact data come from the shared ServiceData.Reference object. The selection comes from the
 * address-book list (lvwDetails) when chkAddressBook is checked, or from the contact tree
 * (tvwContacts) otherwise. Exceptions are caught in each handler and passed to RaiseError, with
 * the handler name as a prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Threading;
using System.Diagnostics;

using System.Resources;
using System.Data;

using DevExpress.Xpf.Grid;
using Pelralix.Chat;

using System.Data.OleDb;

using DevExpress.Xpf.Core;
using System.Printing;

namespace Pelralix.Chat
{
    /// <summary>
    /// Interaction logic for Messenger.xaml
    /// </summary>
    public partial class Messenger : UserControl
    {
        /// <summary>
        /// For IM button clicks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMsn_Click(object sender, RoutedEventArgs e)
        {
            // The fixed code "msn" is passed to dh. btnGtalk_Click below does the same with "jab".
            // A click does nothing when no delegate is attached.
            if (dh != null)
                dh("msn");
        }

        private void btnGtalk_Click(object sender, RoutedEventArgs e)
        {
            if (dh != null)
                dh("jab");
        }

        #region Tree Related Events/Functions

        /// <summary>
        /// Status change context
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuAvailable_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves all four status items. The cast assumes the sender is a MenuItem.
            // The switch unchecks the other three items so the menu behaves like a radio group. A
            // sender whose Name matches no case changes no check marks but still sends its Tag
            // below.
            MenuItem mnu = (MenuItem)sender;
            switch (mnu.Name.ToLower())
            {
                case "mnuavailable":
                    {
                        mnu.IsChecked = true;
                        mnuBusy.IsChecked = false;
                        mnuInvisible.IsChecked = false;
                        mnuIdle.IsChecked = false;
                        break;
                    }
                case "mnubusy":
                    {
                        mnu.IsChecked = true;
                        mnuAvailable.IsChecked = false;
                        mnuInvisible.IsChecked = false;
                        mnuIdle.IsChecked = false;
                        break;
                    }
                case "mnuinvisible":
                    {
                        mnu.IsChecked = true;
                        mnuAvailable.IsChecked = false;
                        mnuBusy.IsChecked = false;
                        mnuIdle.IsChecked = false;
                        break;
                    }
                case "mnuidle":
                    {
                        mnu.IsChecked = true;
                        mnuAvailable.IsChecked = false;
                        mnuBusy.IsChecked = false;
                        mnuInvisible.IsChecked = false;
                        break;
                    }
            }
            // The status code sent is taken from the clicked item's Tag; an item with no Tag sends
            // "3". Nothing is sent unless a service node is selected in the tree.
            IMService objSelService = tvwContacts.SelectedItem as IMService;
            if (di != null && objSelService != null)
                di(objSelService.ServiceShortName, mnu.Tag == null ? "3" : mnu.Tag.ToString());
        }

        /// <summary>
        /// The same dh delegate is used as for the IM buttons, here with the code "yah".
        /// </summary>
        private void mnuLoginIntoOtherIM_Click(object sender, RoutedEventArgs e)
        {
            if (dh != null)
                dh("yah");
        }

        /// <summary>
        /// Handles each item that MenuItem_SubmenuOpened builds in mnuLoginOutFrom. An item's Tag
        /// is either a service short name or the marker "all". A null Tag makes ToString throw, and
        /// the catch below reports it.
        /// </summary>
        private void MessengerService_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem mnuItm = (MenuItem)sender;
                // The "all" item does no work itself. It raises Click on every sibling, so each
                // sibling runs the else branch of this same handler.
                if (mnuItm.Tag.ToString() == "all")
                {
                    foreach (MenuItem mnu in mnuLoginOutFrom.Items)
                    {
                        // Skipping the "all" item stops it from raising its own Click again and
                        // recursing. The foreach also casts every submenu entry to MenuItem, which
                        // holds because the submenu is filled only with MenuItems.
                        if (mnu.Tag.ToString() == "all") continue;
                        else
                            mnu.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                    }
                }
                else
                {
                    // The login ID passed with the short name is looked up in ServiceData, so the
                    // result depends on that lookup for the tagged service.
                    if (dj != null)
                        dj(mnuItm.Tag.ToString(), ServiceData.Reference.FetchLoginIDFromIMShortName(mnuItm.Tag.ToString()));
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuLoginOutFrom_SubmenuOpened: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the log-out submenu every time it opens, so it reflects the services online at
        /// that moment.
        /// </summary>
        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            try
            {
                // Old entries are cleared first so they don't pile up. The menu is re-enabled
                // because the previous opening may have disabled it.
                mnuLoginOutFrom.Items.Clear();
                mnuLoginOutFrom.IsEnabled = true;

                int i = 0;
                // The array holds one slot per online service; the slot of a "sski" service
                // skipped below is simply left unused.
                MenuItem[] mnu = new MenuItem[ServiceData.Reference.GetOnlineServices().Count];
                foreach (IMService objService in ServiceData.Reference.GetOnlineServices())
                {
                    // The comparison trims and lowercases the short name, so " SSKI " is skipped
                    // too. "sski".ToLower() is just "sski".
                    if (objService.ServiceShortName.Trim().ToLower() == "sski".ToLower()) continue;


                    mnu[i] = new MenuItem();
                    mnu[i].Tag = objService.ServiceShortName;
                    mnu[i].Header = objService.ServiceName;
                    mnu[i].Click += new RoutedEventHandler(MessengerService_Click);
                    mnuLoginOutFrom.Items.Add(mnu[i]);

                    i++;
                }

                // With no online services, or only "sski" ones, no items are added and the submenu
                // is disabled.
                if (mnuLoginOutFrom.Items.Count == 0)
                    mnuLoginOutFrom.IsEnabled = false;


                // "All" is added only when at least two services were listed. Example: online msn,
                // jab and sski gives i = 2 and an array of 3. The resize grows it to 4, and the
                // "All" item goes into mnu[2]. Example: online msn and jab gives i = 2 and an
                // array of 2. The resize is needed so mnu[2] exists.
                if (i > 1)
                {
                    Array.Resize<MenuItem>(ref mnu, mnu.Length + 1);
                    mnu[i] = new MenuItem();
                    mnu[i].Tag = "all";
                    mnu[i].Header = "All";
                    mnu[i].Click += new RoutedEventHandler(MessengerService_Click);
                    mnuLoginOutFrom.Items.Add(mnu[i]);
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuLoginOutFrom_SubmenuOpened: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Decides whether the list's context menu is shown and which of its items are enabled.
        /// Setting e.Handled to true stops the menu from opening.
        /// </summary>
        private void lvwDetails_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                bool IntermingledContacts = false;

                // With nothing selected, the menu is suppressed. Block is also disabled so it
                // doesn't keep an enabled state from an earlier opening.
                if (lvwDetails.SelectedItems.Count == 0)
                {
                    e.Handled = true;
                    mnulvwBlock.IsEnabled = false;
                    return;
                }

                // The first selected contact is the reference. The loop compares each selected
                // contact's IM with it, ignoring case, and stops at the first one that differs.
                CContact objContact = (CContact)lvwDetails.SelectedItems[0];
                for (int i = 0; i < lvwDetails.SelectedItems.Count; i++)
                {
                    CContact objSel = (CContact)lvwDetails.SelectedItems[i];
                    if (objSel.IM.ToLower() != objContact.IM.ToLower())
                    {
                        IntermingledContacts = true;
                        break;
                    }
                }

                // Selections that mix services get no menu. The enable states below are still
                // updated for the next opening.
                if (IntermingledContacts)
                    e.Handled = true;

                // Block is offered only for a single selection. For a "Pelralix" contact, Block is
                // off and the order and SMS items are on; for any other service it is the other
                // way round. With several contacts selected, the order and SMS items keep whatever
                // state they had last time.
                if (lvwDetails.SelectedItems.Count == 0 || lvwDetails.SelectedItems.Count > 1)
                {
                    mnulvwBlock.IsEnabled = false;
                }
                else
                {
                    // The comparison lowercases both sides, so "pelralix" or "PELRALIX" also
                    // counts as a Pelralix contact.
                    if (objContact.IM.ToLower() == "Pelralix".ToLower())
                    {
                        mnulvwBlock.IsEnabled = false;
                        mnuSendOrder.IsEnabled = true;
                        mnuSendOrderSell.IsEnabled = true;
                        mnuSendSMS.IsEnabled = true;
                    }
                    else
                    {
                        mnulvwBlock.IsEnabled = true;
                        mnuSendOrder.IsEnabled = false;
                        mnuSendOrderSell.IsEnabled = false;
                        mnuSendSMS.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("lvwDetails_ContextMenuOpening: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// dk takes no arguments. Any exception it throws is caught here and passed to RaiseError.
        /// </summary>
        private void mnuConnectionPrefernce_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dk != null)
                    dk();
            }
            catch (Exception ex)
            {
                RaiseError("mnuConnectionPrefernce_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same pattern as above, with dl.
        /// </summary>
        private void mnuArchSetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dl != null)
                    dl();
            }
            catch (Exception ex)
            {
                RaiseError("mnuArchSetting_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Logs out the service of the tree selection. It uses the short name from
        /// GetSelectedItemIMShortName and that service's login ID, the same arguments
        /// MessengerService_Click passes to dj.
        /// </summary>
        private void mnuLogOutIM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string IMShortName = GetSelectedItemIMShortName();
                if (dj != null)
                    dj(IMShortName, ServiceData.Reference.FetchLoginIDFromIMShortName(IMShortName));
            }
            catch (Exception ex)
            {
                RaiseError("mnuLogOutIM_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The Show Offline check box drives both directions. Checking it calls ShowAllContants and
        /// unchecking it calls ShowOnlineContacts. Both methods are also public, so other callers
        /// can use them.
        /// </summary>
        private void mnuShowOffline_Checked(object sender, RoutedEventArgs e)
        {
            ShowAllContants();
        }

        private void mnuShowOffline_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowOnlineContacts();
        }

        /// <summary>
        /// Sets ShowOffline on every contact whose IsIMVisible is false, in every group of every
        /// service. The nested try blocks let a failing group or service be reported ({2} for a
        /// group, {1} for a service) while the rest go on. The tree is refreshed once, after all
        /// changes.
        /// </summary>
        public void ShowAllContants()
        {
            try
            {
                foreach (IMService objService in ServiceData.Reference.lstServicegrp)
                {
                    try
                    {
                        foreach (CGroup Group in objService.ServiceGroup)
                        {
                            try
                            {
                                IEnumerable<CContact> ContactsOffline = Group.Contacts.Where(x => !x.IsIMVisible);
                                foreach (CContact Contact in ContactsOffline)
                                    Contact.ShowOffline = true;
                            }
                            catch (Exception ex)
                            {
                                RaiseError("mnuShowOffline_Checked {2}: " + ex.Message + "-->" + ex.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseError("mnuShowOffline_Checked {1}: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                RefreshTreeview();
            }
            catch (Exception ex)
            {
                RaiseError("mnuShowOffline_Checked {M}: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Resets ShowOffline only on contacts whose Status is exactly "3". This is a different
        /// test from the IsIMVisible check used by ShowAllContants. The error labels and the single
        /// RefreshTreeview at the end follow the same pattern as that method.
        /// </summary>
        public void ShowOnlineContacts()
        {
            try
            {
                foreach (IMService objService in ServiceData.Reference.lstServicegrp)
                {
                    try
                    {
                        foreach (CGroup Group in objService.ServiceGroup)
                        {
                            try
                            {
                                IEnumerable<CContact> ContactsOffline = Group.Contacts.Where(x => x.Status == "3");
                                foreach (CContact Contact in ContactsOffline)
                                    Contact.ShowOffline = false;
                            }
                            catch (Exception ex)
                            {
                                RaiseError("mnuShowOffline_Checked {2}: " + ex.Message + "-->" + ex.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseError("mnuShowOffline_Checked {1}: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                RefreshTreeview();
            }
            catch (Exception ex)
            {
                RaiseError("mnuShowOffline_Checked {M}: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void TreeView_Expanded(object sender, RoutedEventArgs e)
        {
        }

        private void tvwContacts_Collapsed(object sender, RoutedEventArgs e)
        {
        }

        //Activity when 'Block' option is pressed on the tree
        private void mnutvBlock_Click(object sender, RoutedEventArgs e)
        {
            // Passes one contact to dm. In address-book mode it takes the list selection;
            // otherwise it takes the tree selection.
            try
            {
                // IsChecked is a nullable bool. .Value throws when the box is in the indeterminate
                // state, and the catch below reports it.
                if (chkAddressBook.IsChecked.Value)
                {
                    // Block acts on exactly one contact, so an empty or multiple selection returns
                    // quietly.
                    if (lvwDetails.SelectedItems.Count == 0 || lvwDetails.SelectedItems.Count > 1) return;

                    CContact Contact = (CContact)lvwDetails.SelectedItem;

                    if (dm != null)
                        dm(Contact);
                }
                else
                {

                    if (tvwContacts.SelectedItem == null) return;

                    // The test passes only when the selected node's ToString returns that exact
                    // type name. Group and service nodes don't match, and nothing happens for
                    // them.
                    if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CContact")
                    {
                        CContact Contact = (CContact)tvwContacts.SelectedItem;

                        if (dm != null)
                            dm(Contact);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnutvBlock_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Can be called from any thread. Dispatcher.Invoke runs the read on the menu's UI thread
        /// and waits for it to finish, so retval is set before it is returned.
        /// </summary>
        public bool GetShowOfflineContactOption()
        {
            bool retval = false;

            mnuShowOffline.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
            {
                retval = mnuShowOffline.IsChecked;
            }));

            return retval;
        }

        /// <summary>
        /// Rebinds lvwDetails to the contacts of the group selected in lvwGroup, sorted by Status
        /// and then by CntNickName. Calls from a worker thread are marshalled through tvwContacts'
        /// dispatcher; UI-thread calls run directly.
        /// </summary>
        public void RestoreDetail()
        {
            try
            {
                if (tvwContacts.Dispatcher.Thread != Thread.CurrentThread)
                {
                    tvwContacts.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                    {
                        // With no group selected, GrpDetails is null and the next line throws. The
                        // outer catch reports it. An unknown group returns null and clears the
                        // list instead.
                        GroupDetails GrpDetails = (GroupDetails)lvwGroup.SelectedItem;
                        CGroup Group = ServiceData.Reference.FetchGroupFromService(GrpDetails.ServiceShortName, GrpDetails.GroupName);

                        if (Group == null)
                            lvwDetails.DataContext = null;
                        else
                            lvwDetails.DataContext = Group.Contacts.OrderBy(x => x.Status).ThenBy(y => y.CntNickName);
                    });
                }
                else
                {
                    GroupDetails GrpDetails = (GroupDetails)lvwGroup.SelectedItem;
                    CGroup Group = ServiceData.Reference.FetchGroupFromService(GrpDetails.ServiceShortName, GrpDetails.GroupName);

                    if (Group == null)
                        lvwDetails.DataContext = null;
                    else
                        lvwDetails.DataContext = Group.Contacts.OrderBy(x => x.Status).ThenBy(y => y.CntNickName);
                }
            }
            catch (Exception ex)
            {
                RaiseError("RestoreDetail: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the arguments for cf. These are the service short name, ordertype, a list of
        /// group names and a list of contact names. Only "sski" services are handled; for any other
        /// service nothing is sent.
        /// </summary>
        public void BuySellOrder(string ordertype)
        {
            try
            {
                if (chkAddressBook.IsChecked.Value)
                {
                    // Address-book mode: the selected contact names are joined with trailing
                    // commas. Example: A and B give "A,B,". The last character is cut off and the
                    // rest split again, giving ["A","B"]. A name that contains a comma would be
                    // split into several entries.
                    var strBuilder = new StringBuilder();
                    foreach (CContact Contact in lvwDetails.SelectedItems)
                        strBuilder.Append(Contact.ContactName).Append(",");

                    // An empty selection leaves the builder empty, so the method returns before
                    // Substring could be called with length -1.
                    if (strBuilder.ToString().Trim().Length == 0) return;

                    string[] ContactsforCall = strBuilder.ToString().Substring(0, strBuilder.ToString().Length - 1).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (cf != null)
                    {
                        // Only the first selected contact's IM is mapped to a short name. In
                        // address-book mode the group list passed to cf is always empty.
                        string IMShortName = ServiceData.Reference.FetchIMCode(((CContact)lvwDetails.SelectedItems[0]).IM);
                        if (IMShortName.ToLower() == "sski".ToLower())
                            cf(IMShortName, ordertype, new List<string>(), ContactsforCall.ToList<string>());
                    }
                }
                else
                {
                    try
                    {
                        string IMShortName = GetSelectedItemIMShortName();
                        if (IMShortName.ToLower() != "sski".ToLower()) return;

                        // Tree mode. If no group of the service has IsSelected set, only
                        // individually selected contacts are gathered. Otherwise the selected
                        // group names are passed as well.
                        int GroupSelected = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Count(x => x.IsSelected);
                        if (GroupSelected == 0)
                        {
                            // Groups is a lazy query. Each Count and ElementAt call below runs the
                            // filter over the service's groups again.
                            IEnumerable<CGroup> Groups = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Where(Group => Group.Contacts.Where(contact => contact.IsSelected).Count() > 0);

                            if (Groups.Count<CGroup>() == 0) return;

                            Console.WriteLine(Groups);

                            // With a single matching group, its selected contact names are passed
                            // directly. With several, the names are joined in group order into one
                            // list.
                            if (Groups.Count<CGroup>() == 1)
                            {
                                IEnumerable<string> Contacts = Groups.ElementAt<CGroup>(0).Contacts.Where(Contact => Contact.IsSelected).Select(Contact => Contact.ContactName);
                                if (cf != null)
                                    cf(IMShortName, ordertype, new List<string>(), Contacts.ToList());
                            }
                            else
                            {
                                List<string> Contacts = new List<string>();
                                foreach (CGroup g in Groups)
                                {
                                    CGroup Group = g;
                                    IEnumerable<CContact> Selected = Group.Contacts.Where(Contact => Contact.IsSelected);
                                    if (Selected.Count() == 0) continue;

                                    Contacts.AddRange(Selected.Select(x => x.ContactName));
                                }

                                if (cf != null)
                                    cf(IMShortName, ordertype, new List<string>(), Contacts);
                            }
                        }
                        else
                        {
                            // The selected groups travel as names only. Contacts inside them are
                            // not expanded here, and the contact list holds only individually
                            // selected contacts from any group. Example: group G selected plus
                            // contact X selected in group H gives groups ["G"] and contacts ["X"].
                            List<string> GroupiesSelected = new List<string>();
                            List<string> Contacts = new List<string>();

                            IEnumerable<CGroup> GroupSelected1 = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Where(x => x.IsSelected);
                            foreach (CGroup Group in GroupSelected1)
                                GroupiesSelected.Add(Group.GroupName);

                            IEnumerable<CGroup> Groups = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Where(Group => Group.Contacts.Where(contact => contact.IsSelected).Count() > 0);
                            foreach (CGroup g in Groups)
                            {
                                CGroup Group = g;
                                IEnumerable<CContact> Selected = Group.Contacts.Where(Contact => Contact.IsSelected);
                                if (Selected.Count() == 0) continue;

                                Contacts.AddRange(Selected.Select(x => x.ContactName));
                            }

                            if (cf != null)
                                cf(IMShortName, ordertype, GroupiesSelected, Contacts);
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseError("BuyCommand: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("BuyCommand: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The submenu is set up by TreeviewRightClick from the selected node's ToString text. It
        /// does nothing when no tree node is selected.
        /// </summary>
        private void mnuContacts_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tvwContacts.SelectedItem == null) return;
                TreeviewRightClick(tvwContacts.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                RaiseError("mnuContacts_SubmenuOpened: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends to dn the ContactName of each selected list contact whose IMShortName is "sski",
        /// ignoring case. The names are joined with commas; other services' contacts are dropped
        /// silently.
        /// </summary>
        private void mnuSendSMS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<string> strMobNumbers = new List<string>();

                foreach (CContact Contact in lvwDetails.SelectedItems)
                {
                    if (Contact.IMShortName.ToLower() == "sski".ToLower())
                        strMobNumbers.Add(Contact.ContactName);
                }

                // If no "sski" contact is selected, nothing is sent, rather than dn being called
                // with an empty string.
                if (strMobNumbers.Count == 0) return;

                if (dn != null)
                    dn(string.Join(",", strMobNumbers.ToArray()));
            }
            catch (Exception ex)
            {
                RaiseError("mnuSendOrder_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gathers the contact names of every group selected in lvwGroup, in selection order. A
        /// group whose lookup returns null is skipped. A contact that belongs to two selected
        /// groups appears twice in the joined string.
        /// </summary>
        private void mnuSendGroupSMS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The two checks together cover both "no current item" and "empty selection".
                // Either one returns before any lookup is made.
                if (lvwGroup.SelectedItem == null || lvwGroup.SelectedItems.Count == 0) return;

                List<string> strMobNumbers = new List<string>();

                IEnumerable<string> sms;
                foreach (GroupDetails GD in lvwGroup.SelectedItems)
                {
                    sms = ServiceData.Reference.FetchContactNamesFromGroup(GD.ServiceShortName, GD.GroupName);
                    if (sms != null)
                        strMobNumbers.AddRange(sms);
                }

                if (strMobNumbers.Count > 0)
                {
                    if (dn != null)
                        dn(string.Join(",", strMobNumbers.ToArray()));
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuSendGroupOrder_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Tree version of the SMS action, built like the tree branch of BuySellOrder. Here,
        /// though, selected groups are expanded into their contact names through
        /// FetchContactNamesFromGroup, and the result goes to dn as one comma-joined string.
        /// </summary>
        private void mnutvwSendSMS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string IMShortName = GetSelectedItemIMShortName();
                if (IMShortName.ToLower() != "sski".ToLower()) return;

                // When no group is selected, only individually selected contacts are gathered. One
                // matching group is read directly, and several are joined in group order.
                int GroupSelected = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Count(x => x.IsSelected);

                if (GroupSelected == 0)
                {
                    IEnumerable<CGroup> Groups = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Where(Group => Group.Contacts.Where(contact => contact.IsSelected).Count() > 0);

                    if (Groups.Count<CGroup>() == 0) return;

                    Console.WriteLine(Groups);

                    if (Groups.Count<CGroup>() == 1)
                    {
                        IEnumerable<string> Contacts = Groups.ElementAt<CGroup>(0).Contacts.Where(Contact => Contact.IsSelected).Select(Contact => Contact.ContactName);
                        if (dn != null)
                            dn(string.Join(",", Contacts.ToArray()));
                    }
                    else
                    {
                        List<string> Contacts = new List<string>();
                        foreach (CGroup g in Groups)
                        {
                            CGroup Group = g;
                            IEnumerable<CContact> Selected = Group.Contacts.Where(Contact => Contact.IsSelected);
                            if (Selected.Count() == 0) continue;

                            Contacts.AddRange(Selected.Select(x => x.ContactName));
                        }

                        if (dn != null)
                            dn(string.Join(",", Contacts.ToArray()));
                    }
                }
                else
                {
                    // Selected groups' contact names come first, followed by every individually
                    // selected contact. Duplicates are kept. Example: group G holds X and Y and is
                    // selected, and X is also selected on its own; dn receives "X,Y,X".
                    List<string> Contacts = new List<string>();

                    IEnumerable<CGroup> GroupSelected1 = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Where(x => x.IsSelected);
                    foreach (CGroup Group in GroupSelected1)
                    {
                        IEnumerable<string> sms = ServiceData.Reference.FetchContactNamesFromGroup(IMShortName, Group.GroupName);
                        if (sms != null)
                            Contacts.AddRange(sms);
                    }

                    IEnumerable<CGroup> Groups = ServiceData.Reference.FetchService(IMShortName).ServiceGroup.Where(Group => Group.Contacts.Where(contact => contact.IsSelected).Count() > 0);
                    foreach (CGroup g in Groups)
                    {
                        CGroup Group = g;
                        IEnumerable<CContact> Selected = Group.Contacts.Where(Contact => Contact.IsSelected);
                        if (Selected.Count() == 0) continue;

                        Contacts.AddRange(Selected.Select(x => x.ContactName));
                    }

                    if (dn != null)
                        dn(string.Join(",", Contacts.ToArray()));
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnutvwSendSMS_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion
    }
}
