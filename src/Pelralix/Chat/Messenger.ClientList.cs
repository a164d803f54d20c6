/*
 * The Messenger control keeps the contact groups held in ServiceData.Reference up to date and
 * drives its own login view and context menus. Contacts are added to named groups under the "sski"
 * service key, seeded with a status found by searching every group of that service, and the tree
 * is refreshed once the batch is done. Status changes are written by cloning the stored contact,
 * setting Status and passing the copy to the group's EditContact, either under a static lock or on
 * the dispatcher thread. Right-clicking the tree first enables every item through ShowMenu and
 * then disables items according to what is selected. Public methods catch their exceptions and
 * report them through RaiseError instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using System.Media;
using System.IO;
using System.Threading;
using DevExpress.Xpf.Editors;

namespace Pelralix.Chat
{
    public partial class Messenger : UserControl
    {
        /// <summary>
        /// Being static, this one lock object serves every Messenger instance;
        /// AddClientList(string, CContact) takes it around the clone-and-edit of a contact's
        /// status.
        /// </summary>
        private static readonly object contactStatusLock = new object();

        #region Public Methods

        /// <summary>
        /// add the clients to the given group of the messenger
        /// </summary>
        /// <param name="groupName">group name</param>
        /// <param name="lstContacts">client details</param>
        public void AddClientList(string groupName, List<string> lstContacts)
        {
            try
            {
                // The groups are fetched afresh and filtered by an exact, case-sensitive name
                // match, and only the first match, lstGroups[0], receives contacts. The lowered
                // literal is the same service key that every method here uses.
                List<CGroup> lstGroups = (from x in ServiceData.Reference.FetchGroupFromService("sski".ToLower())
                                          where x.GroupName == groupName
                                          select x).ToList();
                // If no group has that name, nothing is added and the tree is not refreshed.
                if (lstGroups.Count() == 0)
                    return;
                foreach (string client in lstContacts)
                {
                    // Each entry is expected to be at least three "???"-separated fields: name,
                    // customer id, and S2K id. Fewer fields make data[1] or data[2] throw, and the
                    // outer catch then stops the rest of the list. Empty fields are kept, so an
                    // empty middle field leaves the later fields in their own slots.
                    string[] data = client.Split(new string[] { "???" }, StringSplitOptions.None);
                    // The status is looked up before the duplicate check and searches every group
                    // of the service, not just the target one. A name that is in no group yet
                    // comes back as "3".
                    string status = UpdateStatusinAllClients(data[0].ToString());
                    // When the target group's Contacts is null the entry is skipped without
                    // notice, but RefreshTreeview still runs after the loop.
                    if (lstGroups[0].Contacts != null)
                    {
                        // A contact is a duplicate only when its ContactName matches exactly
                        // within this one group. Passing the same list twice therefore adds
                        // nothing the second time, while the same name may still exist in other
                        // groups.
                        int contactCount = (from x in lstGroups[0].Contacts
                                            where x.ContactName == data[0].ToString()
                                            select x).Count();
                        if (contactCount > 0)
                            continue;
                        // Every new contact starts unblocked ("no"), accepted ("Y") and tied to
                        // the lowered "Pelralix" IM code. Its ShowOffline flag is copied from the
                        // current option when the contact is added.
                        lstGroups[0].AddContact(new CContact()
                        {
                            ContactName = data[0].ToString(),
                            CustID = data[1].ToString(),
                            S2KID = data[2].ToString(),
                            Blocked = "no",
                            GroupName = groupName,
                            Status = status,
                            Accepted = "Y",
                            IM = "Pelralix".ToLower(),
                            ShowOffline = GetShowOfflineContactOption()
                        });
                    }
                }
                // The tree is refreshed once per call, after the whole batch. The refresh is
                // skipped if any entry threw, even though the contacts added before the failure
                // stay in the group.
                RefreshTreeview();
            }
            catch (Exception ex)
            {
                // The message carries the method name, the exception text and its stack trace, so
                // the two AddClientList overloads share one prefix.
                RaiseError("AddClientList: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// add a contact to the given group
        /// </summary>
        /// <param name="groupName">group name</param>
        /// <param name="contact">contact to add</param>
        public void AddClientList(string groupName, CContact contact)
        {
            try
            {
                // This query is deferred, so each Count and ElementAt on it runs
                // FetchGroupFromService and the filter again.
                IEnumerable<CGroup> ienumGroups = from x in ServiceData.Reference.FetchGroupFromService("sski".ToLower())
                                                  where x.GroupName == groupName
                                                  select x;
                // With no group of that name, the contact goes to AddContactintoGroup and no
                // status edit follows.
                if (ienumGroups.Count() == 0)
                    AddContactintoGroup(groupName, contact);
                else
                {
                    // The contact is added to the group named by groupName, but the status edit
                    // below looks up the group named by contact.GroupName, which can be a
                    // different group.
                    ienumGroups.ElementAt(0).AddContact(contact);
                    IEnumerable<CGroup> ienumContactGroups = from x in ServiceData.Reference.FetchGroupFromService("sski".ToLower())
                                                             where x.GroupName == contact.GroupName
                                                             select x;
                    // If contact.GroupName names no group, the method returns after the add and
                    // the status edit is skipped.
                    if (ienumContactGroups.Count() == 0)
                        return;
                    // The stored contact is found by exact name. If none matches, ElementAt(0)
                    // throws and the catch reports it, so the add at the first step has already
                    // taken place.
                    IEnumerable<CContact> ienumContacts = from x in ienumContactGroups.ElementAt(0).Contacts
                                                          where x.ContactName == contact.ContactName
                                                          select x;
                    // The lock is taken on one shared object, so concurrent callers editing a
                    // contact's status wait on the same lock.
                    lock (contactStatusLock)
                    {
                        // Only Status is taken from the incoming contact and every other field
                        // comes from the stored entry. For example, a stored contact with Blocked
                        // "yes" and an incoming Status "2" gives an edited contact with Blocked
                        // "yes" and Status "2".
                        CContact editContact = (CContact)ienumContacts.ElementAt(0).Clone();
                        editContact.Status = contact.Status;
                        ienumContactGroups.ElementAt(0).EditContact(editContact);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("AddClientList: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// update the status of a contact in all groups of the service
        /// </summary>
        /// <param name="IM">service code</param>
        /// <param name="LoginID">login id of the contact</param>
        /// <param name="status">new status</param>
        public void UpdateStatus(string IM, string LoginID, string status)
        {
            try
            {
                // Unlike the other methods here, the service key is the IM argument, not the fixed
                // "sski" key. A null group list ends the call quietly.
                List<CGroup> groups = ServiceData.Reference.FetchGroupFromService(IM);
                if (groups == null)
                    return;
                // ToList fixes the set of groups that hold LoginID at this moment, so the loop is
                // not re-queried while contacts are edited.
                List<CGroup> lstGroups = (from x in groups
                                          where (from c in x.Contacts where c.ContactName == LoginID select c).Count() > 0
                                          select x).ToList();
                foreach (CGroup group in lstGroups)
                {
                    // The per-group try lets a failure in one group be reported while the
                    // remaining groups are still updated.
                    try
                    {
                        IEnumerable<CContact> contacts = from x in @group.Contacts
                                                         where x.ContactName == LoginID
                                                         select x;
                        if (contacts.Count() == 0)
                            continue;
                        // Dispatcher.Invoke blocks until the delegate has run on the UI thread, so
                        // every group edit happens on that thread even when UpdateStatus is called
                        // from a worker thread. The deferred contacts query is evaluated again
                        // inside the delegate.
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            // The stored object is not changed in place. EditContact receives a
                            // clone that has the new status.
                            CContact contact = (CContact)contacts.ElementAt(0).Clone();
                            contact.Status = status;
                            @group.EditContact(contact);
                        }));
                    }
                    catch (Exception ex)
                    {
                        // The "[FOR]" tag marks errors raised inside the per-group loop, as
                        // opposed to the outer catch.
                        RaiseError("UpdateStatus: [FOR] " + ex.Message + " --> " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("UpdateStatus: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// fetch the current status of a client
        /// </summary>
        /// <param name="LoginID">login id of the client</param>
        /// <returns>status of the client</returns>
        public string UpdateStatusinAllClients(string LoginID)
        {
            try
            {
                // The deferred query runs once for the Count check and again for the foreach, so
                // the group list is fetched twice.
                IEnumerable<CGroup> ienumGroups = from x in ServiceData.Reference.FetchGroupFromService("sski".ToLower())
                                                  where (from c in x.Contacts where c.ContactName == LoginID select c).Count() > 0
                                                  select x;
                // Every path that does not find a usable status returns "3", so callers always get
                // a non-empty string.
                if (ienumGroups.Count() == 0)
                    return "3";
                try
                {
                    string status = string.Empty;
                    // The first group in service order that holds the name decides the status, and
                    // the loop stops there even if other groups store a different status.
                    foreach (CGroup group in ienumGroups)
                    {
                        IEnumerable<CContact> contacts = from x in @group.Contacts
                                                         where x.ContactName == LoginID
                                                         select x;
                        if (contacts.Count() > 0)
                        {
                            status = contacts.ElementAt(0).Status;
                            break;
                        }
                    }
                    // A contact stored with a null or empty status also yields "3".
                    if (string.IsNullOrEmpty(status))
                        return "3";
                    // Only "4" is remapped: a stored "4" returns "3", while a stored "1" returns
                    // "1" unchanged.
                    return status == "4" ? "3" : status;
                }
                catch (Exception ex)
                {
                    // Inner and outer failures both return "3" after reporting, so an exception is
                    // never passed to AddClientList's status lookup.
                    RaiseError("UpdateStatus: [FOR] " + ex.Message + " --> " + ex.StackTrace);
                    return "3";
                }
            }
            catch (Exception ex)
            {
                RaiseError("UpdateStatus: " + ex.Message + " --> " + ex.StackTrace);
                return "3";
            }
        }
        /// <summary>
        /// remove the all clients group
        /// </summary>
        public void RemoveAllClientGroup()
        {
            try
            {
                // The service must have at least one group before the search runs. A null list
                // throws here and is reported by the catch.
                if (ServiceData.Reference.FetchGroupFromService("sski".ToLower()).Count > 0)
                {
                    // This match is exact and case-sensitive, so a group named "all clients " is
                    // not removed. TreeviewRightClick, by contrast, compares trimmed, lowercased
                    // names.
                    IEnumerable<CGroup> ienumGroups = from x in ServiceData.Reference.FetchGroupFromService("sski".ToLower())
                                                      where x.GroupName == "All Clients"
                                                      select x;
                    // Only the first "All Clients" group is removed, and it is removed by name
                    // through the service's RemoveGroup.
                    if (ienumGroups.Count() > 0)
                        ServiceData.Reference.RemoveGroup("sski".ToLower(), ienumGroups.ElementAt(0).GroupName);
                }
            }
            catch (Exception ex)
            {
                RaiseError("RemoveAllClientGroup: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// clear all the details
        /// </summary>
        public void ClearAll()
        {
            try
            {
                // This is the reverse of LoginClick, which sets the same flag to 1.
                if (login != null)
                    login.IsMessengerLogin = 0;
                // Each list is cleared before its reference is dropped. Later code therefore finds
                // null, not an empty list, and has to check for null first.
                if (myList != null)
                    myList.Clear();
                if (lstStatus != null)
                    lstStatus.Clear();
                myList = null;
                lstStatus = null;
            }
            catch (Exception ex)
            {
                RaiseError("ClearAll: " + ex.Message + " --> " + ex.StackTrace);
            }
        }
        /// <summary>
        /// login to the messenger
        /// </summary>
        public void LoginClick()
        {
            try
            {
                // The steps run in this order: set the login flag, play the login animation if its
                // file exists, call LoadDetails, pass the typed login name to the callback field,
                // then add the clients. A throw at any step skips the steps after it.
                if (login != null)
                    login.IsMessengerLogin = 1;
                // The animation is optional, and a missing file just skips playback.
                if (File.Exists(Constants.AppPath + "\\SK_Login.swf"))
                    PlayFlash(Constants.AppPath + "\\SK_Login.swf");
                LoadDetails();
                if (cb != null)
                    cb(txtLoginName.Text);
                AddClienttoMessenger();
            }
            catch (Exception ex)
            {
                RaiseError("btnLogin_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
            // This line sits outside the try, so the first options tab is selected even when login
            // failed.
            tbOptions.SelectedIndex = 0;
        }
        /// <summary>
        /// show the messenger or the login screen
        /// </summary>
        /// <param name="visible">messenger visible true or false</param>
        public void ShowMessenger(bool visible)
        {
            try
            {
                // Calls from a non-UI thread are marshalled back through a blocking
                // Dispatcher.Invoke that re-enters with the same argument, so the control changes
                // below always run on the UI thread.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate { ShowMessenger(visible); }));
                }
                else
                {
                    if (visible)
                    {
                        // Hidden, unlike Collapsed, keeps the login panel's layout space while
                        // grdMain is shown.
                        dckLogin.Visibility = Visibility.Hidden;
                        grdMain.Visibility = Visibility.Visible;
                        chkMessengerList.IsChecked = true;
                        mnuMessenger.IsEnabled = true;
                        mnuContacts.IsEnabled = true;
                        // The show-offline item is checked again each time the messenger is shown,
                        // whatever it was set to before.
                        mnuShowOffline.IsChecked = true;
                        StopFlash();
                    }
                    else
                    {
                        // The logged-out view disables the messenger and contacts menus, plays the
                        // offline animation if its file exists and moves focus to the login
                        // button.
                        dckLogin.Visibility = Visibility.Visible;
                        grdMain.Visibility = Visibility.Hidden;
                        mnuMessenger.IsEnabled = false;
                        mnuContacts.IsEnabled = false;
                        if (File.Exists(Constants.AppPath + "\\SK_Offline.swf"))
                            PlayFlash(Constants.AppPath + "\\SK_Offline.swf");
                        btnLogin.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("ShowMessenger: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion Public Methods

        #region Private Methods

        #region Right Click
        /// <summary>
        /// right click on the treeview item 
        /// </summary>
        /// <param name="SelectedItem">select item for right click</param>
        private void TreeviewRightClick(string selectedItem)
        {
            try
            {
                string imName = string.Empty;

                // selectedItem is compared with full type-name strings. Any other value matches no
                // case and leaves imName empty, so control falls to the non-"sski" branch at the
                // bottom.
                switch (selectedItem)
                {
                    // Selecting a service node sets the status checks and enables the status and
                    // logout items, disables every contact and group action, and returns early
                    // without calling ShowMenu.
                    case "Pelralix.Chat.IMService":
                        {
                            // With no tree selection, the service marked selected is the one shown.
                            IMService selService = (tvwContacts.SelectedItem as IMService) ?? ServiceData.Reference.lstServicegrp.First(x => x.IsSelected);
                            imName = selService.ServiceShortName;
                            string selectedStatus = selService.OnlineStatus;
                            bool isExist = false;
                            // A status item is checked only when its Tag string equals the
                            // service's OnlineStatus. If no Tag matches, the invisible item is
                            // checked instead.
                            foreach (MenuItem item in mnuStatus.Items)
                            {
                                if (item.Tag.ToString() == selectedStatus)
                                {
                                    item.IsChecked = true;
                                    isExist = true;
                                }
                                else
                                    item.IsChecked = false;
                            }
                            if (!isExist)
                                mnuInvisible.IsChecked = true;
                            mnuStatus.IsEnabled = true;
                            mnuLogOutIM.IsEnabled = true;
                            mnutvSendMsg.IsEnabled = false;
                            mnutvSendOrder.IsEnabled = false;
                            mnutvSendOrderSell.IsEnabled = false;
                            mnutvwSendSMS.IsEnabled = false;
                            mnutvCopyto.IsEnabled = false;
                            mnutvMoveto.IsEnabled = false;
                            mnutvDelete.IsEnabled = false;
                            mnutvEditContact.IsEnabled = false;
                            mnuEditContact.IsEnabled = false;
                            mnutvEditGroup.IsEnabled = false;
                            mnuEditGroup.IsEnabled = false;
                            mnutvDeleteGroup.IsEnabled = false;
                            mnutvwInviteConference.IsEnabled = false;
                            mnutvBlock.IsEnabled = false;
                            // The idle item is disabled only for the "sski" service. The
                            // comparison lowers both sides, so it ignores case.
                            if (imName.ToLower() == "sski".ToLower())
                                mnuIdle.IsEnabled = false;
                            else
                                mnuIdle.IsEnabled = true;
                            mnutvBlock.Header = "Block Contact";
                            return;
                        }
                    case "Pelralix.Chat.CGroup":
                        // The cast assumes the tree's selected item really is a CGroup. Any other
                        // object throws, and the outer catch reports it.
                        imName = ((CGroup)tvwContacts.SelectedItem).ServiceName;
                        mnuStatus.IsEnabled = false;
                        mnuLogOutIM.IsEnabled = false;
                        break;
                    case "Pelralix.Chat.CContact":
                        // A contact stores its IM name, which FetchIMCode turns into the service
                        // code that is compared with "sski" below.
                        imName = ServiceData.Reference.FetchIMCode(((CContact)tvwContacts.SelectedItem).IM);
                        mnuStatus.IsEnabled = false;
                        mnuLogOutIM.IsEnabled = false;
                        break;
                }
                // Everything is enabled first and the branches below only switch items off.
                // Disabling before this call would be undone by it.
                ShowMenu(true);
                if (imName.ToLower() == "sski".ToLower())
                {
                    mnuIdle.IsEnabled = false;
                    mnuLogOutIM.IsEnabled = false;
                    mnutvBlock.IsEnabled = false;
                    mnutvwInviteConference.Header = "Invite this group to a Conference...";
                    // A selected group takes priority over selected contacts: the group-selection
                    // rules apply whenever any group of the service has IsSelected set.
                    IEnumerable<string> ienumSelected = from x in ServiceData.Reference.FetchGroupFromService(imName)
                                                        where x.IsSelected
                                                        select x.GroupName;
                    if (ienumSelected.Count() > 0)
                    {
                        // The "All Clients" test trims and lowers the name. When such a group is
                        // selected, sending messages, orders, SMS and conference invites are
                        // disabled.
                        int groupCount = (from x in ServiceData.Reference.FetchGroupFromService(imName)
                                          where x.IsSelected && x.GroupName.Trim().ToLower() == "all clients"
                                          select x.GroupName).Count();
                        if (groupCount > 0)
                        {
                            mnutvSendMsg.IsEnabled = false;
                            mnutvSendOrder.IsEnabled = false;
                            mnutvSendOrderSell.IsEnabled = false;
                            mnutvwSendSMS.IsEnabled = false;
                            mnutvwInviteConference.IsEnabled = false;
                        }
                        // With a group selected, items that act on a single contact are disabled
                        // whatever the contact selection.
                        mnutvCopyto.IsEnabled = false;
                        mnutvMoveto.IsEnabled = false;
                        mnutvEditContact.IsEnabled = false;
                        mnuEditContact.IsEnabled = false;
                        mnutvDelete.IsEnabled = false;
                        mnutvwInviteConference.Header = "Invite this group to a Conference...";
                    }
                    else
                    {
                        // Edit contact stays enabled only for exactly one selected contact. For
                        // example, two contacts selected in one group give a count of 2 in the
                        // inner query, and one contact selected in each of two groups gives two
                        // groups; both cases disable it.
                        IEnumerable<CGroup> ienumGroups = from x in ServiceData.Reference.FetchGroupFromService(imName)
                                                          where (from y in x.Contacts
                                                                 where y.IsSelected
                                                                 select y).Count() > 0
                                                          select x;

                        if (ienumGroups.Count() == 1)
                        {
                            IEnumerable<string> contact = from x in ienumGroups.ElementAt(0).Contacts where x.IsSelected select x.ContactName;
                            if (contact.Count() > 1)
                            {
                                mnutvEditContact.IsEnabled = false;
                                mnuEditContact.IsEnabled = false;
                            }
                        }
                        else if (ienumGroups.Count() > 1)
                        {
                            mnutvEditContact.IsEnabled = false;
                            mnuEditContact.IsEnabled = false;
                        }

                        // When contacts are selected instead of groups, the group edit and delete
                        // items are disabled.
                        mnutvEditGroup.IsEnabled = false;
                        mnuEditGroup.IsEnabled = false;
                        mnutvDeleteGroup.IsEnabled = false;
                        mnutvwInviteConference.Header = "Invite to a Conference...";
                    }
                    // ShowCopyOption gets 2 when no contact is selected or when any group is
                    // selected. Otherwise it gets the number of groups that hold selected
                    // contacts; for example, contacts selected in one group only, with no group
                    // selected, gives 1.
                    IEnumerable<CGroup> enumGroup = from x in ServiceData.Reference.FetchGroupFromService(imName)
                                                    where (from c in x.Contacts where c.IsSelected select c).Count() > 0
                                                    select x;
                    if (enumGroup.Count() == 0)
                        ShowCopyOption(imName, 2);
                    else
                    {
                        IEnumerable<CGroup> iEn = from x in ServiceData.Reference.FetchGroupFromService(imName) where x.IsSelected select x;
                        if (iEn.Count() == 0)
                            ShowCopyOption(imName, enumGroup.Count());
                        else
                            ShowCopyOption(imName, 2);
                    }
                    // This check runs last, so a selected "All Clients" node has move and delete
                    // disabled by EnableOption even if the rules above left them enabled. Here the
                    // name match is exact.
                    if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup")
                    {
                        CGroup gr = (CGroup)tvwContacts.SelectedItem;
                        if (gr.GroupName == "All Clients") EnableOption(false);
                    }
                }
                else
                {
                    // For services other than "sski", conference invites, contact editing,
                    // copying, orders and SMS are disabled whatever the selection, and the idle
                    // item is enabled.
                    mnuIdle.IsEnabled = true;
                    mnutvwInviteConference.Header = "Invite this group to a Conference...";
                    mnutvwInviteConference.IsEnabled = false;
                    mnutvEditContact.IsEnabled = false;
                    mnuEditContact.IsEnabled = false;
                    mnutvCopyto.IsEnabled = false;
                    mnutvSendOrder.IsEnabled = false;
                    mnutvSendOrderSell.IsEnabled = false;
                    mnutvwSendSMS.IsEnabled = false;
                    IEnumerable<string> ienumSelected = from x in ServiceData.Reference.FetchGroupFromService(imName)
                                                        where x.IsSelected
                                                        select x.GroupName;
                    // With a group selected, block, move and delete are disabled, and sending a
                    // message is also disabled when the group is "All Clients".
                    if (ienumSelected.Count() > 0)
                    {
                        int groupCount = (from x in ServiceData.Reference.FetchGroupFromService(imName)
                                          where x.IsSelected && x.GroupName.Trim().ToLower() == "all clients"
                                          select x.GroupName).Count();
                        if (groupCount > 0)
                        {
                            mnutvSendMsg.IsEnabled = false;
                        }
                        mnutvBlock.IsEnabled = false;
                        mnutvMoveto.IsEnabled = false;
                        mnutvDelete.IsEnabled = false;
                    }
                    else
                    {
                        IEnumerable<CGroup> ienumGroups = from x in ServiceData.Reference.FetchGroupFromService(imName)
                                                          where (from y in x.Contacts
                                                                 where y.IsSelected
                                                                 select y).Count() > 0
                                                          select x;

                        // For a single selected contact, the block header follows its Blocked
                        // value: "no" in any case gives "Block Contact", and any other value gives
                        // "Unblock Contact". Several selected contacts in one group, or across
                        // groups, disable the block item.
                        if (ienumGroups.Count() == 1)
                        {
                            IEnumerable<string> lstCont = from x in ienumGroups.ElementAt(0).Contacts where x.IsSelected select x.ContactName;
                            if (lstCont.Count() > 1)
                                mnutvBlock.IsEnabled = false;
                            else
                            {
                                IEnumerable<string> lstStat = from x in ienumGroups.ElementAt(0).Contacts where x.IsSelected select x.Blocked;
                                if (lstStat.First().ToLower() == "no")
                                    mnutvBlock.Header = "Block Contact";
                                else
                                    mnutvBlock.Header = "Unblock Contact";
                            }
                        }
                        else if (ienumGroups.Count() > 1)
                            mnutvBlock.IsEnabled = false;

                        mnutvEditGroup.IsEnabled = false;
                        mnuEditGroup.IsEnabled = false;
                        mnutvDeleteGroup.IsEnabled = false;
                    }
                    // The copy-option count follows the same rule as in the "sski" branch.
                    IEnumerable<CGroup> enumGroup = from x in ServiceData.Reference.FetchGroupFromService(imName)
                                                    where (from c in x.Contacts where c.IsSelected select c).Count() > 0
                                                    select x;
                    if (enumGroup.Count() == 0)
                        ShowCopyOption(imName, 2);
                    else
                    {
                        IEnumerable<CGroup> iEn = from x in ServiceData.Reference.FetchGroupFromService(imName) where x.IsSelected select x;
                        if (iEn.Count() == 0)
                            ShowCopyOption(imName, enumGroup.Count());
                        else
                            ShowCopyOption(imName, 2);
                    }
                }

            }
            catch (Exception ex)
            {
                RaiseError("TreeviewRightClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// display menu
        /// </summary>
        /// <param name="isvisble">menu visible true or false</param>
        private void ShowMenu(bool isvisble)
        {
            // All fourteen contact and group action items take the same flag. The status, logout
            // and idle items are not touched here.
            mnutvSendMsg.IsEnabled = isvisble;
            mnutvSendOrder.IsEnabled = isvisble;
            mnutvSendOrderSell.IsEnabled = isvisble;
            mnutvwSendSMS.IsEnabled = isvisble;
            mnutvwInviteConference.IsEnabled = isvisble;
            mnutvEditContact.IsEnabled = isvisble;
            mnutvEditGroup.IsEnabled = isvisble;
            mnutvDeleteGroup.IsEnabled = isvisble;
            mnutvCopyto.IsEnabled = isvisble;
            mnutvMoveto.IsEnabled = isvisble;
            mnutvDelete.IsEnabled = isvisble;
            mnutvBlock.IsEnabled = isvisble;
            mnuEditContact.IsEnabled = isvisble;
            mnuEditGroup.IsEnabled = isvisble;
        }
        /// <summary>
        /// display menu move and delete
        /// </summary>
        /// <param name="p">enable or disable flag</param>
        private void EnableOption(bool p)
        {
            // Only the move and delete items are affected, so the rest of the right-click state
            // stays as it was.
            mnutvMoveto.IsEnabled = p;
            mnutvDelete.IsEnabled = p;
        }
        #endregion Right Click

        /// <summary>
        /// check whether a control key is pressed
        /// </summary>
        /// <returns>true if a control key is down</returns>
        private static bool ControlKeyPress()
        {
            // Either Ctrl key counts. Keyboard.IsKeyDown reads the key state at the time of the
            // call.
            bool isPressed = false;
            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                isPressed = true;
            else
                isPressed = false;
            return isPressed;
        }
        /// <summary>
        /// add the clients to the messenger
        /// </summary>
        private void AddClienttoMessenger()
        {
            try
            {
                // The delegate field is called only when it is set, and any exception it throws is
                // reported rather than rethrown.
                if (dg != null)
                    dg();
            }
            catch (Exception ex)
            {
                RaiseError("AddClienttoMessenger: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #region Event Methods
        /// <summary>
        /// combobox selection changed
        /// </summary>
        private void cboStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (login != null)
                {
                    // The status number is the combo index plus one: index 0 gives 1, and no
                    // selection (-1) gives 0. Its string form goes into the service's
                    // OnlineStatus, which TreeviewRightClick compares with the status menu Tags.
                    login.AvailableStatus = cboStatus.SelectedIndex + 1;
                    ServiceData.Reference.FetchService("sski".ToLower()).OnlineStatus = login.AvailableStatus.ToString();
                    if (cr != null)
                        cr(login.AvailableStatus);
                }
            }
            catch (Exception ex)
            {
                RaiseError("cboStatus_SelectionChanged: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// list view selection item selection count
        /// </summary>
        private void lvwDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With no list items selected, the edit-contact item keeps whatever state it had.
                if (lvwDetails.SelectedItems.Count == 1)
                    mnuEditContact.IsEnabled = true;
                else if (lvwDetails.SelectedItems.Count > 1)
                    mnuEditContact.IsEnabled = false;
            }
            catch (Exception ex)
            {
                RaiseError("lvwDetails_SelectionChanged: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// login button click
        /// </summary>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // The button and any other caller share one login path through LoginClick.
            LoginClick();
        }
        /// <summary>
        /// message archive menu click
        /// </summary>
        private void mnulvwMessageArchive_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The delegate field is called only when it is set, and any exception it throws is
                // reported rather than rethrown.
                if (ct != null)
                    ct();
            }
            catch (Exception ex)
            {
                RaiseError("mnulvwMessageArchive_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// send order to the selected contacts
        /// </summary>
        private void mnuSendOrder_Click(object sender, RoutedEventArgs e)
        {
            // The cast sits outside the try, so a sender that is not a MenuItem throws to the
            // caller instead of reaching RaiseError.
            MenuItem menuItem = (MenuItem)sender;
            try
            {
                // The names are joined with a trailing comma, the last comma is cut off and the
                // string is split again, with empty names dropped. For example, "a,b," becomes
                // "a,b" and then ["a", "b"]. A name that itself contains a comma is split into
                // parts.
                StringBuilder contacts = new StringBuilder();
                foreach (CContact contact in lvwDetails.SelectedItems)
                    contacts.Append(contact.ContactName).Append(",");
                // An empty selection ends the call before the order delegate is invoked.
                if (contacts.ToString().Trim().Length == 0)
                    return;
                string[] lstContacts = contacts.ToString().Substring(0, contacts.ToString().Length - 1).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (cf != null)
                {
                    // The IM code is taken from the first selected contact only, and all selected
                    // names are sent under that one code. The clicked item's Tag and an empty list
                    // are passed with them.
                    string imCode = ServiceData.Reference.FetchIMCode(((CContact)lvwDetails.SelectedItems[0]).IM);
                    cf(imCode, menuItem.Tag.ToString(), new List<string>(), lstContacts.ToList());
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuSendOrder_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        #endregion Event Methods

        #endregion
    }
}
