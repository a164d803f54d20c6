/*
 * Partial Messenger control code that renames groups, reports the current selection, rebinds the
 * contact tree and the group list, builds the "copy to" and "move to" submenus, and copies or
 * moves contacts between groups of one IM service. Two selection modes run side by side: when
 * chkAddressBook is checked, lvwGroup and lvwDetails are used; otherwise tvwContacts is. Group and
 * contact data come from ServiceData.Reference. Copy and move change the CGroup objects first,
 * then pass comma-joined contact names to the cw, cy, cx or cz delegates, at most ten names per
 * call and twenty contacts per operation. Failures are caught and handed to RaiseError as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Data;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.Chat
{
    /// <summary>
    /// Interaction logic for Messenger.xaml
    /// </summary>
    public partial class Messenger : UserControl
    {
       
        #region "RenameGroup"
        /// <summary>
        /// To Rename the Group
        /// </summary>
        /// <param name="oldgroupName">Old Name of the group</param>
        /// <param name="newgroupName">New Name of the group</param>
        /// <returns>bool</returns>
        public bool RenameGroup(string IM, string oldgroupName, string newgroupName)
        {
            // Any exception, such as a null selection failing a member access or a missing group,
            // ends in the catch, and the method returns false.
            try
            {
                // In list mode the group comes from the selected lvwGroup row and the IM argument
                // is ignored. In tree mode it is the first group of IM flagged IsSelected.
                if (chkAddressBook.IsChecked.Value)
                {
                    // The row's name is set first, so the list shows the new name even before
                    // ListViewDetail rebuilds the rows.
                    GroupDetails currentRow=(GroupDetails)this.lvwGroup.SelectedItem;
                    currentRow.GroupName = newgroupName;
                    // The lookup uses the row's raw short code and the old name, so it must run
                    // with oldgroupName and not the name just set.
                    CGroup cgroup=ServiceData.Reference.FetchGroupFromService(currentRow.ServiceShortName, oldgroupName);
                    cgroup.GroupName = newgroupName;
                    // Each contact's clone carries the new group name and is passed to
                    // EditContact, so the stored contacts stay in line with the renamed group.
                    foreach (CContact item in cgroup.Contacts)
                    {
                        CContact cc = item;
                        cc = (CContact)cc.Clone();
                        cc.GroupName = newgroupName;
                        cgroup.EditContact(cc);
                    }
                    ListViewDetail();
                }
                else
                {
                    // grp is a lazy query, so each First() call runs the IsSelected filter again.
                    // Renaming does not change IsSelected, so every call finds the same group.
                    IEnumerable<CGroup> grp = ServiceData.Reference.FetchGroupFromService(IM).Where(x => x.IsSelected == true);
                    // With no selected group nothing is renamed, but the list is still rebuilt and
                    // the method still returns true.
                    if (grp.Count() > 0)
                    {
                        grp.First().GroupName = newgroupName;
                        foreach (CContact item in grp.First().Contacts)
                        {
                            CContact cc = item;
                            cc = (CContact)cc.Clone();
                            cc.GroupName = newgroupName;
                            grp.First().EditContact(cc);
                        }
                    }

                    ListViewDetail();
                }
                // True only means no exception was thrown, not that a group was found and renamed.
                return true;
            }
            catch (Exception ex)
            {
                RaiseError("RenameGroup: " + ex.Message + "-->" + ex.StackTrace);
                return false;
            }
        }
        #endregion "RenameGroup"

        #region "GetSelectedContact"
        /// <summary>
        /// Get Selected Contact
        /// </summary>
        /// <returns>Return Sleleted Contact Name</returns>
        public string GetSelectedContact()
        {
            // Returns the selected contact's name, or an empty string when nothing usable is
            // selected or an error occurs.
            try
            {
                if (chkAddressBook.IsChecked.Value)
                {
                    // The list view only holds contacts, so any non-null selection is cast
                    // straight to CContact.
                    if (lvwDetails.SelectedItem == null) return string.Empty;
                    return ((CContact)(lvwDetails.SelectedItem)).ContactName;
                }
                else
                {
                    if (tvwContacts.SelectedItem == null) return string.Empty;
                    // Tree nodes can be services, groups or contacts. The node's ToString text is
                    // compared with the contact type's full name, so group and service nodes give
                    // an empty string.
                    if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CContact")
                        return ((CContact)(tvwContacts.SelectedItem)).ContactName;
                    else
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                RaiseError("GetSelectedContact: " + ex.Message + "-->" + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns a two-element object array of a name and an IM code. It returns string.Empty
        /// when the list has no selection or on error, and null when the tree has no selection or
        /// an unknown node type, so callers must handle all three shapes.
        /// </summary>
        public object GetSelectedContactwithIM()
        {
            try
            {
                if (chkAddressBook.IsChecked.Value)
                {
                    if (lvwDetails.SelectedItem == null) return string.Empty;
                    var cc=(CContact)(lvwDetails.SelectedItem);
                    // For a contact, the second element is the code FetchIMCode gives for the
                    // contact's IM value.
                    return new object[] { cc.ContactName,ServiceData.Reference.FetchIMCode(cc.IM)};
                }
                else
                {
                    // Unlike the list branch, an empty tree selection yields null rather than an
                    // empty string.
                    if (tvwContacts.SelectedItem == null) return null;
                    if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CContact")
                    {
                        var cc = (CContact)(tvwContacts.SelectedItem);
                        return new object[] { cc.ContactName,ServiceData.Reference.FetchIMCode(cc.IM)};
                    }
                    else if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup")
                    {
                        var cg = (CGroup)(tvwContacts.SelectedItem);
                        // Group and service nodes carry no contact, so the first element is an
                        // empty string and only the service value is filled.
                        return  new object[] {"",cg.ServiceName };
                    }
                    else if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.IMService")
                    {
                        var cg = (IMService)(tvwContacts.SelectedItem);
                        return new object[] { "", cg.ServiceShortName };
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                RaiseError("GetSelectedContact: " + ex.Message + "-->" + ex.StackTrace);
                // Errors return string.Empty, the same value as an empty list selection.
                return string.Empty;
            }
        }
        #endregion "GetSelectedContact"

        #region "Treeview Parts"

        /// <summary>
        /// Refresh the Treeview
        /// </summary>
        public void RefreshControl()
        {
            // RefreshTreeview runs first on the calling thread; only the rebinding below is moved
            // to the tree's dispatcher thread.
            try
            {
                RefreshTreeview();
                // WPF controls may only be touched on their dispatcher's thread. Invoke is
                // synchronous, so a background caller waits until the rebinding is done.
                if (!this.tvwContacts.Dispatcher.Thread.Equals(System.Threading.Thread.CurrentThread))
                {
                    this.tvwContacts.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        // ItemsSource is cleared before Items.Clear because WPF throws when Items
                        // is changed while an ItemsSource is bound. Rebinding to lstServicegrp
                        // then makes the tree rebuild every node.
                        tvwContacts.ItemsSource = null;
                        tvwContacts.Items.Clear();
                        tvwContacts.Items.Refresh();
                        tvwContacts.ItemsSource = ServiceData.Reference.lstServicegrp;
                    });
                }
                else
                {
                    tvwContacts.ItemsSource = null;
                    tvwContacts.Items.Clear();
                    tvwContacts.Items.Refresh();
                    tvwContacts.ItemsSource = ServiceData.Reference.lstServicegrp;
                }
                // Refreshing the tree also rebuilds the group rows, so both views show the same
                // data.
                ListViewDetail();
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Builds one GroupDetails row for each group of each service and makes that list the
        /// DataContext of lvwGroup.
        /// </summary>
        public void ListViewDetail()
        {
            try
            {
                // Each service contributes its ServiceGroup collection, and the rows are flattened
                // in service order into dt.
                var l = from c in ServiceData.Reference.lstServicegrp select c.ServiceGroup;
                var dt = new List<GroupDetails>();
                // Example: a group whose ServiceName is "JAB" gives a row with ServiceShortName
                // "JAB" and ServiceName "GTalk".
                foreach (var item in l)
                {
                    // Each group row keeps the raw short code in ServiceShortName and a display
                    // name in ServiceName: "yah", "jab" and "msn" are matched case-insensitively,
                    // and any other code is shown as "Pelralix".
                    var ll = from cc in item select new GroupDetails { GroupName = cc.GroupName, ServiceShortName = cc.ServiceName,ServiceName=((cc.ServiceName.ToLower()=="yah")?"Yahoo":(cc.ServiceName.ToLower()=="jab")?"GTalk":(cc.ServiceName.ToLower()=="msn")?"MSN":"Pelralix") };
                    dt.AddRange(ll);
                }

                // The list is built on the calling thread, and only the DataContext assignment is
                // marshalled to lvwGroup's dispatcher.
                if (!lvwGroup.Dispatcher.Thread.Equals(System.Threading.Thread.CurrentThread))
                {
                    this.lvwGroup.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        lvwGroup.DataContext = dt;
                    });
                }
                else
                {
                    lvwGroup.DataContext = dt;
                }

            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds both tree submenus with the groups of service im, sorted by name, leaving out
        /// "All Clients" and "Default RM". When count is 1, it also leaves out the group of the
        /// selected contact.
        /// </summary>
        private void ShowCopyOption(string im, int count)
        {
            try
            {
                // i counts the menu items actually created and indexes subItems. It is reset
                // before the move menu is built.
                int i = 0;
                mnutvCopyto.Items.Clear();
                mnutvMoveto.Items.Clear();
                MenuItem[] subItems;
                // The groups are copied into an array so a default collection view can sort them
                // without reordering the service's own collection.
                CGroup[] grparr = new CGroup[ServiceData.Reference.FetchGroupFromService(im).Count];
                ServiceData.Reference.FetchGroupFromService(im).CopyTo(grparr, 0);
                System.ComponentModel.ICollectionView myDataView = CollectionViewSource.GetDefaultView(grparr);
                // Sorting applies to the view, so enumerating myDataView yields groups in
                // ascending GroupName order while grparr stays in its original order.
                myDataView.SortDescriptions.Add(new System.ComponentModel.SortDescription("GroupName", System.ComponentModel.ListSortDirection.Ascending));

                // count == 1 means a single contact is selected in the tree. Its own group is left
                // out because copying a contact into its current group does nothing.
                if (count == 1)
                {
                    // The array is one slot shorter because the contact's own group is expected
                    // among the groups. Slots after i are left null, since only the menu's Items
                    // collection is used later.
                    subItems = new MenuItem[(ServiceData.Reference.FetchGroupFromService(im).Count - 1)];
                    foreach (var iter in myDataView)
                    {
                        var _itr = (CGroup)iter;
                        // tvwContacts.SelectedItem must be a CContact here; any other node type
                        // makes the cast throw, and the catch ends the menu build.
                        CContact cc = (CContact)tvwContacts.SelectedItem;
                        // Names are compared trimmed and lower-cased, so " default rm " still
                        // counts as the Default RM group.
                        if ((cc.GroupName.Trim().ToLower().Equals(_itr.GroupName.Trim().ToLower())) ||
                            (_itr.GroupName.Trim().ToLower().Equals("All Clients".ToLower()))||
                            (_itr.GroupName.Trim().ToLower().Equals("Default RM".ToLower())))
                        { }
                        else
                        {
                            subItems[i] = new MenuItem();
                            // Copy and move items share Messenger_Click and differ only in Tag
                            // ("tvw_Copy" or "tvw_Move") and in which menu holds them.
                            subItems[i].Tag = "tvw_Copy";
                            subItems[i].Header = ((CGroup)_itr).GroupName;
                            subItems[i].Click += new RoutedEventHandler(Messenger_Click);
                            this.mnutvCopyto.Items.Add(subItems[i]);
                            i++;
                        }
                    }

                }
                else
                {
                    // With several items selected there is no single own group to leave out, so
                    // every group except the two fixed ones is offered.
                    subItems = new MenuItem[(ServiceData.Reference.FetchGroupFromService(im).Count)];
                    foreach (var iter in myDataView)
                    {
                        var _itr = (CGroup)iter;
                        // Only the two fixed groups are filtered here, so a target may be the
                        // current group of some of the selected contacts. The copy and move code
                        // skips those contacts.
                        if ((_itr.GroupName.Trim().ToLower().Equals("All Clients".ToLower())) ||
                        (_itr.GroupName.Trim().ToLower().Equals("Default RM".ToLower())))
                        { }
                        else
                        {
                            subItems[i] = new MenuItem();
                            subItems[i].Tag = "tvw_Copy";
                            subItems[i].Header = ((CGroup)iter).GroupName;
                            subItems[i].Click += new RoutedEventHandler(Messenger_Click);
                            this.mnutvCopyto.Items.Add(subItems[i]);
                            i++;
                        }
                    }
                }
                // i is reset because the move menu gets a fresh array indexed from zero.
                i = 0;
                if (count == 1)
                {
                    // The move menu repeats the copy menu's filtering, so both menus always offer
                    // the same targets.
                    subItems = new MenuItem[(ServiceData.Reference.FetchGroupFromService(im).Count - 1)];
                    foreach (var iter in myDataView)
                    {
                        var _itr = (CGroup)iter;
                        CContact cc = (CContact)tvwContacts.SelectedItem;
                        if ((cc.GroupName.Trim().ToLower().Equals(_itr.GroupName.Trim().ToLower())) ||
                            (_itr.GroupName.Trim().ToLower().Equals("All Clients".ToLower())) ||
                            (_itr.GroupName.Trim().ToLower().Equals("Default RM".ToLower())))
                        { }
                        else
                        {
                            subItems[i] = new MenuItem();
                            subItems[i].Tag = "tvw_Move";
                            subItems[i].Header = ((CGroup)_itr).GroupName;
                            subItems[i].Click += new RoutedEventHandler(Messenger_Click);
                            this.mnutvMoveto.Items.Add(subItems[i]);
                            i++;
                        }
                    }

                }
                else
                {
                    // Same filter as the multi-selection copy menu, but the items are tagged for
                    // moving.
                    subItems = new MenuItem[(ServiceData.Reference.FetchGroupFromService(im).Count)];
                    foreach (var iter in myDataView)
                    {
                        var _itr = (CGroup)iter;
                        if ((_itr.GroupName.Trim().ToLower().Equals("All Clients".ToLower())) ||
                         (_itr.GroupName.Trim().ToLower().Equals("Default RM".ToLower())))
                        { }
                        else
                        {
                            subItems[i] = new MenuItem();
                            subItems[i].Tag = "tvw_Move";
                            subItems[i].Header = ((CGroup)iter).GroupName;
                            subItems[i].Click += new RoutedEventHandler(Messenger_Click);
                            this.mnutvMoveto.Items.Add(subItems[i]);
                            i++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                RaiseError("CopyContacts: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        #endregion "Treeview Parts"

        #region "CopyMove"
        /// <summary>
        /// Copy Contact
        /// </summary>
        /// <param name="selectedmenu">Menu item naming the target group</param>
        private void CopyContacts(MenuItem selectedmenu)
        {
            // chkCounter counts contacts actually added to the target group; once it reaches 20,
            // the rest of the selection is ignored.
            int chkCounter = 0;
            bool defaultGroupString = false;
            bool sameContactGroup = false;
            string im=string.Empty;
            try
            {
                // The target group name is the clicked menu item's Header text, as set in
                // ShowCopyOption.
                string togroupName = selectedmenu.Header.ToString();
                im = GetSelectedItemIMShortName();
                CGroup cgroup = GetGroup(im, togroupName.Trim().ToLower());
                List<string> lstcontactsChunk = new List<string>();
                // The total selection count, skipped contacts included, is what cw receives later.
                var selectedsitemcount = lvwDetails.SelectedItems.Count;
                // Copies the contacts selected in lvwDetails into the group named by the menu
                // item, in list mode.
                foreach (CContact item in this.lvwDetails.SelectedItems)
                {
                    // Once the cap is hit, continue still walks the rest of the selection but adds
                    // nothing. For example, 25 selected contacts copy at most 20.
                    if(chkCounter==20){
                    continue;
                    }
                    try
                    {
                        CContact c = (CContact)item.Clone();
                        // A contact already in the target group is skipped silently, with no
                        // message.
                        if (c.GroupName.Trim().ToLower().Equals(togroupName.Trim().ToLower()))
                        {
                            continue;
                        }
                        // Contacts from Default RM are never copied; the flag only triggers a
                        // message after the loop.
                        if (c.GroupName.Trim().ToLower().Equals("default rm"))
                        {
                            defaultGroupString = true;
                            continue;
                        }
                        // The target group is found by its trimmed, lower-cased name, and
                        // membership is checked by exact, case-sensitive ContactName.
                        var chkGroup = ServiceData.Reference.FetchGroupFromService(im).Where(x => x.GroupName.Trim().ToLower() == togroupName.Trim().ToLower()
                            && x.Contacts.Where(y => y.ContactName == c.ContactName).Count() > 0);
                        // A name already present in the target group is skipped, and the flag
                        // raises the "already exists" message.
                        if (chkGroup.Count() > 0)
                        {
                            sameContactGroup = true;
                            continue;
                        }
                        // Only the clone gets the new group name, so the selected contact keeps
                        // its original group.
                        c.GroupName = togroupName;
                        cgroup.AddContact(c);
                        lstcontactsChunk.Add(c.ContactName);
                        chkCounter++;
                    }
                    catch (Exception ex)
                    {
                        RaiseError("CopyContacts [FOR]: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                // Because of the else-if, the "already exists" message is not sent when the
                // Default RM message is.
                if (defaultGroupString == true)
                {
                    if (da != null)
                        da("You cannot copy the contacts from Default RM Group.");
                }
                else if (sameContactGroup == true)
                {

                    if (da != null)
                        da("Contacts already exists in the Group.");
                }
                // When nothing was added, no delegate is called, though messages may already have
                // been sent.
                if (lstcontactsChunk.Count == 0) return;
                string strTemp = string.Empty;
                // Up to ten names go in one cw call with the selection count; larger lists go in
                // batches of ten through cy, which gets no count.
                if (lstcontactsChunk.Count <= 10)
                {
                    strTemp = string.Join(",", lstcontactsChunk.ToArray(), 0, lstcontactsChunk.Count);
                    // Example: three copied contacts "a", "b" and "c" give one call with "a,b,c".
                    if (cw != null) cw(im, strTemp, togroupName, selectedsitemcount);
                }
                else
                {
                    // j always equals i, so lastchunk is the number of names left from index i.
                    int j = 0;
                    // Example: 14 names gives i = 0, joining names 0 to 9, then i = 10 with
                    // lastchunk 4, joining names 10 to 13. The cap of 20 means at most two
                    // batches.
                    for (int i = 0; i < lstcontactsChunk.Count; i = i + 10)
                    {
                        if (j == 0)
                        {
                            strTemp = string.Join(",", lstcontactsChunk.ToArray(), i, 10);
                        }
                        else
                        {
                            // The first batch needs no bound check because this branch only runs
                            // with more than ten names.
                            int lastchunk = lstcontactsChunk.Count - j;
                            strTemp = string.Join(",", lstcontactsChunk.ToArray(), i, (lastchunk <= 10) ? lastchunk : 10);
                        }

                        if (cy != null) cy(im, strTemp, togroupName);
                        j = j + 10;
                    }
                    // This message goes with every batched copy, that is, whenever more than ten
                    // names were added.
                    if (da != null)
                        da("You can copy only 20 contacts at a time.");
                }
            }
            catch (Exception ex)
            {
                RaiseError("CopyContacts: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Tree-mode copy. It copies contacts selected individually and whole selected groups of
        /// the current service into the group named by the menu item, under the shared cap of 20.
        /// </summary>
        private void CopyContactstvw(MenuItem selectedmenu)
        {
            List<string> lstcontactsChunk=null;
            int chkCounter = 0;
            // The count adds up every selected contact and every member of a selected group,
            // whether or not it was copied.
            int selectedsitemcount = 0;
            bool defaultGroupString = false;
            bool sameContactGroup = false;
            string im = string.Empty;
            try
            {
                string togroupName=selectedmenu.Header.ToString();
                im = GetSelectedItemIMShortName();
                CGroup cgroup = GetGroup(im, togroupName.Trim().ToLower());
                // First pass: only groups holding at least one contact with IsSelected set.
                var qry = (from c in ServiceData.Reference.FetchGroupFromService(im) where c.Contacts.Where(x => x.IsSelected).Count() > 0 select c);
                lstcontactsChunk = new List<string>();
                // A group is skipped whole when its trimmed, lower-cased name is "default rm";
                // only the flag is set.
                foreach (CGroup item in qry)
                {
                    CGroup c = item;
                    if(c.GroupName.Trim().ToLower()=="default rm")
                    {
                        defaultGroupString = true;
                    }
                    else
                    {
                        // Once 20 contacts are copied, later groups are not counted or scanned.
                        if (chkCounter == 20)
                        {
                            continue;
                        }
                        var selectedContacts=c.Contacts.Where(x => x.IsSelected);
                        // The count is taken before the cap is applied, so it includes selected
                        // contacts that are never copied.
                        selectedsitemcount += selectedContacts.Count();
                        foreach (CContact item2 in selectedContacts)
                        {
                            // The cap is checked for each contact as well, so a group's selection
                            // can be cut off partway.
                            if(chkCounter==20){
                            continue;
                            }
                            CContact cc = item2;
                            try{
                            CContact cc2 = (CContact)cc.Clone();
                            if (cc2.GroupName.Trim().ToLower().Equals(togroupName.Trim().ToLower()))
                            {
                                continue;
                            }
                            // As in list mode, a contact whose exact name is already in the target
                            // group is skipped, and the flag is set.
                            var chkGroup = ServiceData.Reference.FetchGroupFromService(im).Where(x => x.GroupName.Trim().ToLower() == togroupName.Trim().ToLower()
                                && x.Contacts.Where(y => y.ContactName == cc2.ContactName).Count() > 0);
                            if (chkGroup.Count() > 0)
                            {
                                sameContactGroup = true;
                                continue;
                            }
                            cc2.GroupName = togroupName;
                            cgroup.AddContact(cc2);
                            lstcontactsChunk.Add(cc2.ContactName);
                            chkCounter++;
                            }
                            catch (Exception ex)
                            {
                                RaiseError("CopyContacts [FOR]: " + ex.Message + "-->" + ex.StackTrace);
                            }
                           
                        }
                    }
                }
                // Second pass: whole groups flagged IsSelected. Their members can also have been
                // handled in the first pass.
                var cgrps = (from c in ServiceData.Reference.FetchGroupFromService(im) where c.IsSelected == true select c);
                foreach (CGroup item in cgrps)
                {
                    CGroup c = item;
                    if(c.GroupName.Trim().ToLower()=="default rm")
                    {
                        defaultGroupString = true;
                    }
                    else
                    {
                        if (chkCounter == 20)
                        {
                            continue;
                        }
                        // Every member of the group is counted, even when the cap stops some of
                        // them from being copied.
                        selectedsitemcount += c.Contacts.Count();
                        // The members added here are those the listing below sends: the first
                        // ones, until the shared count reaches 20.
                        int addCounter = chkCounter;
                        // addCounter advances before the skip checks, so members skipped as
                        // already present still use up slots, matching the listing loop below.
                        foreach (CContact item2 in c.Contacts)
                        {
                            if (addCounter == 20)
                            {
                                continue;
                            }
                            addCounter++;
                            var cc = item2;
                            try{
                            CContact cc2 = (CContact)cc.Clone();
                            if (cc2.GroupName.Trim().ToLower().Equals(togroupName.Trim().ToLower()))
                            {
                                continue;
                            }
                            var chkGroup = ServiceData.Reference.FetchGroupFromService(im).Where(x => x.GroupName.Trim().ToLower() == togroupName.Trim().ToLower()
                                && x.Contacts.Where(y => y.ContactName == cc2.ContactName).Count() > 0);
                            if (chkGroup.Count() > 0)
                            {
                                sameContactGroup = true;
                                continue;
                            }
                            cc2.GroupName = togroupName;
                            cgroup.AddContact(cc2);
                            }
                            catch (Exception ex)
                            {
                                RaiseError("CopyContacts [FOR]: " + ex.Message + "-->" + ex.StackTrace);
                            }
                        }
                        // This loop does not repeat the skip checks, so the name list can include
                        // members that were not added because they were already in the target
                        // group.
                        foreach (CContact item2 in c.Contacts)
                        {
                            if (chkCounter == 20)
                            {
                                continue;
                            }
                            lstcontactsChunk.Add(item2.ContactName);
                            chkCounter++;
                        }
                       
                    }
                }
                // Both messages can be sent here, unlike in list mode, where the second is sent
                // only without the first.
                if (defaultGroupString == true)
                {
                    if (da != null)
                        da("You cannot copy the contacts from Default RM Group.");
                }
                // The flag is set from either pass.
                if (sameContactGroup == true)
                {

                    if (da != null)
                        da("Contacts already exists in the Group.");
                }
                // An empty name list means no delegate call, only the messages above.
                if (lstcontactsChunk.Count == 0) return;

               //Pull Unique Contacts
                List<string> lstcontactsChunks = new List<string>();
                // A contact selected on its own and also through its selected group appears twice.
                // Distinct removes such repeats by exact name before batching.
                lstcontactsChunks.AddRange(lstcontactsChunk.Distinct());

                string strTemp = string.Empty;
                // The limit of ten is checked after duplicates are removed, so for example 12
                // gathered names with 3 repeats become one cw call of 9 names.
                if (lstcontactsChunks.Count <= 10)
                {
                    strTemp = string.Join(",", lstcontactsChunks.ToArray(), 0, lstcontactsChunks.Count);
                    if (cw != null) cw(im, strTemp, togroupName, selectedsitemcount);
                }
                else
                {
                    int j = 0;
                    // Batching is the same as in list mode: ten names first, then whatever is
                    // left, with i and j moving together.
                    for (int i = 0; i < lstcontactsChunks.Count; i = i + 10)
                    {

                        if (j == 0)
                        {
                            strTemp = string.Join(",", lstcontactsChunks.ToArray(), i, 10);

                        }
                        else
                        {
                            // lastchunk is the number of names left after the first batch, at most
                            // ten since the cap is 20.
                            int lastchunk = lstcontactsChunks.Count - j;
                            strTemp = string.Join(",", lstcontactsChunks.ToArray(), i, (lastchunk <= 10) ? lastchunk : 10);
                        }

                        // Each batch goes through cy with the service code and target group,
                        // without the selection count.
                        if (cy != null) cy(im, strTemp, togroupName);
                        j = j + 10;
                    }
                    if (da != null)
                        da("You can copy only 20 contacts at a time.");
                }
            }
            catch (Exception ex)
            {
                RaiseError("CopyContacts: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Move the Contact
        /// </summary>
        private void MoveContacts(string togroupName)
        {
            // Moves the lvwDetails selection into togroupName: each contact is added as a clone to
            // the target group, then removed from its source group, and up to 20 contacts move at
            // a time.
            bool sameContactGroup = false;
            try
            {
                string im = string.Empty;
                im = GetSelectedItemIMShortName();
                CGroup cgroup = GetGroup(im, togroupName.Trim().ToLower());
                // lstDetailContact holds the original selected instances, which are what
                // RemoveContact receives later.
                List<CContact> lstDetailContact = new List<CContact>();
                List<string> lstcontactsChunk = new List<string>();
                // lstcontactsChunk2 holds each moved contact's source group name at the same index
                // as its name in lstcontactsChunk, so the two lists must grow together.
                List<string> lstcontactsChunk2 = new List<string>();
                int movecount = 0;
                bool defaultGroupString = false; bool allClientsGroupString = false;
                // As in list-mode copy, this count includes skipped contacts and goes to cx only.
                var selectedsitemcount = lvwDetails.SelectedItems.Count;
                foreach (object item in this.lvwDetails.SelectedItems)
                {
                    CContact c = (CContact)item;
                    try
                    {
                        // Once 20 contacts have moved, later ones are passed over before any
                        // check, so they set no flags.
                        if (movecount == 20)
                        {
                            continue;
                        }
                        // Contacts in Default RM never move; a message is sent after the loop.
                        if ((c.GroupName.Trim().ToLower().Equals("default rm")))
                        {
                            defaultGroupString = true;
                            continue;
                        }
                        // The source group is looked up by the contact's own group name. If no
                        // group is found, the member access below throws and the per-contact catch
                        // reports it.
                        CGroup currentGroup = GetGroup(im, c.GroupName.Trim().ToLower());
                        CContact cc = (CContact)c.Clone();
                        var cfromgroupName = cc.GroupName;
                        // Contacts whose source group is "All Clients" are not moved.
                        if (currentGroup.GroupName.Trim().ToLower() == "all clients")
                        {
                            allClientsGroupString = true;
                            continue;
                        }
                        if (cfromgroupName.Trim().ToLower().Equals(togroupName.Trim().ToLower()))
                        {
                            continue;
                        }
                        // Membership in the target group is checked by exact ContactName, as in
                        // copy.
                        var chkGroup = (ServiceData.Reference.FetchGroupFromService(im).Where(x => x.GroupName.Trim().ToLower() == togroupName.Trim().ToLower()
                            && x.Contacts.Where(y => y.ContactName == c.ContactName).Count() > 0));
                        if (chkGroup.Count() > 0)
                        {
                            sameContactGroup = true;
                            continue;
                        }
                        cc.GroupName = togroupName;
                        cgroup.AddContact(cc);
                        // The original instance is kept for removal; only the clone received the
                        // new group name.
                        lstDetailContact.Add(c);
                        lstcontactsChunk.Add(cc.ContactName);
                        // The source name comes from the clone taken before its GroupName was
                        // changed.
                        lstcontactsChunk2.Add(cfromgroupName);
                        movecount++;

                    }
                    catch (Exception ex)
                    {
                        RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                // Removal from the source groups runs only after the selection loop has finished,
                // so nothing is removed while lvwDetails.SelectedItems is being walked.
                foreach (CContact item in lstDetailContact)
                {
                    CContact c = item;
                    try
                    {
                        CGroup cg = GetGroup(im, c.GroupName.Trim().ToLower());
                        // c still holds its original GroupName, so cg is the group it is being
                        // moved from.
                        cg.RemoveContact(c);
                           
                    }
                    catch (Exception ex)
                    {
                        RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
                // The three messages are independent, so one move can send all of them.
                if (defaultGroupString == true)
                {
                    if (da != null)
                        da("You cannot move the contacts from Default RM Group.");
                }
                if (allClientsGroupString == true)
                {
                    if (da != null)
                        da("You cannot move the contacts from All Clients Group.");
                }
                if (sameContactGroup == true)
                {

                    if (da != null)
                        da("Contacts already exists in the Group.");
                }
                // If nothing moved, the method returns before the group list refresh at the end.
                if (lstcontactsChunk.Count == 0) return;

                string strToTemp = string.Empty;
                string strFromTemp = string.Empty;
                // Up to ten moves go in one cx call with target names, matching source groups, the
                // target name and the selection count.
                if (lstcontactsChunk.Count <= 10)
                {
                    strToTemp = string.Join(",", lstcontactsChunk.ToArray(), 0, lstcontactsChunk.Count);
                    strFromTemp = string.Join(",", lstcontactsChunk2.ToArray(), 0, lstcontactsChunk2.Count);
                    // Example: moving "a" from "x" and "b" from "y" gives names "a,b" and sources
                    // "x,y".
                    if (cx != null) cx(im, strToTemp, strFromTemp, togroupName, selectedsitemcount);
                }
                else
                {
                    int j = 0;
                    // Batching uses the same index range for both lists, so each name stays paired
                    // with its source group.
                    for (int i = 0; i < lstcontactsChunk.Count; i = i + 10)
                    {
                        if (j == 0)
                        {
                            strToTemp = string.Join(",", lstcontactsChunk.ToArray(), i, 10);
                            strFromTemp = string.Join(",", lstcontactsChunk2.ToArray(), i, 10);
                        }
                        else
                        {
                            int lastchunk = lstcontactsChunk.Count - j;

                            strToTemp = string.Join(",", lstcontactsChunk.ToArray(), i, (lastchunk <= 10) ? lastchunk : 10);
                            // lastchunk comes from the name list, and the source list has the same
                            // length, so both joins take the same number of items.
                            strFromTemp = string.Join(",", lstcontactsChunk2.ToArray(), i, (lastchunk <= 10) ? lastchunk : 10);
                        }
                        // Each batch goes through cz with both lists, but without the selection
                        // count.
                        if (cz != null) cz(im, strToTemp, strFromTemp, togroupName);
                        j = j + 10;
                    }
                    if (da != null)
                        da("You can move only 20 contacts at a time.");
                }
                // Calling the selection handler with null sender and arguments refreshes the view
                // after a successful move.
                lvwGroup_SelectionChanged(null, null);
            }
            catch (Exception ex)
            {
                RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        #endregion "CopyMove"

    }
}
