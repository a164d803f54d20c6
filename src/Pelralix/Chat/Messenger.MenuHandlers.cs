/*
 * Handles the Messenger control's contact-list menus, search box and group list, and turns the
 * user's selection into calls on its delegate fields. Group and contact data are read through
 * ServiceData.Reference, which the move logic and the list refreshes query by service short name.
 * Opening the details context menu rebuilds its Copy to and Move to submenus from the selected
 * contacts' service, and each generated item comes back through Messenger_Click by its Tag. Bulk
 * move and delete pass comma-joined name lists to their delegates, split into batches of ten when
 * more than ten names are collected. All Clients and Default RM groups are refused as sources for
 * move and delete and are left out of the copy and move targets, and handlers report exceptions
 * through RaiseError instead of letting them escape.
 */
namespace Pelralix.Chat
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Media.Animation;
    using System.Diagnostics;
    using System.Threading;

    public partial class Messenger : UserControl
    {
        /// <summary>
        /// Moves the selected groups' and contacts' entries to the given group.
        /// </summary>
        void MoveContactstvw(string togroupName)
        {
            // ConlstName and GrplstName are parallel lists. Entry k holds a moved contact's name
            // and the group it came from, and both lists are joined in the same order for the
            // delegates.
            List<string> ConlstName;
            List<string> GrplstName;
            // ctr counts the contacts actually added to the target group. Once it reaches 20, both
            // passes stop adding, so at most 20 names are collected.
            int ctr = 0;
            int cnt = 0;
            // These flags record that something was skipped, so each warning is raised once after
            // both passes instead of once per group or contact.
            bool isDefaultRMGrp = false;
            bool isAllClientsGrp = false;
            bool isAvail = false;
            string IM = string.Empty;
            try
            {
                // The service short name of the current selection scopes every group lookup below.
                // ToGrp is the target group in that service, found by its trimmed lower-case name.
                IM= GetSelectedItemIMShortName();
                CGroup ToGrp = GetGroup(IM, togroupName.Trim().ToLower());
                // list keeps the original contact objects that were copied into ToGrp, so they can
                // be removed from their old groups after the enumeration has finished.
                List<CContact> list = new List<CContact>();
                ConlstName = new List<string>();
                GrplstName = new List<string>();
                // First pass: whole groups the user selected, where every contact of the group is
                // a move candidate.
                IEnumerable<CGroup> SelectedGroup = from x in ServiceData.Reference.FetchGroupFromService(IM) where x.IsSelected == true select x;
                foreach (CGroup CGrp in SelectedGroup)
                {
                    cnt += CGrp.Contacts.Count;
                    // Contacts in Default RM and All Clients groups are never moved. The group is
                    // only flagged so its warning can be shown.
                    if (CGrp.GroupName.Trim().ToLower() == "default rm")
                    {
                        isDefaultRMGrp = true;
                        continue;
                    }
                    if (CGrp.GroupName.Trim().ToLower() == "all clients")
                    {
                        isAllClientsGrp = true;
                        continue;
                    }
                    // Once 20 contacts have been added, the remaining groups are skipped, but
                    // Default RM and All Clients groups above are still flagged.
                    if (ctr == 20) continue;
                    foreach (CContact contact in CGrp.Contacts)
                    {
                        if (ctr == 20) break;
                        try
                        {
                            CGroup OldGrp = GetGroup(IM, contact.GroupName.Trim().ToLower());
                            // A clone goes into the target so the original keeps its old
                            // GroupName. The removal loop later relies on that name to find the
                            // source group.
                            CContact NewCont = (CContact)contact.Clone();
                            string OldGrp_Name = NewCont.GroupName;
                            // A contact that already belongs to the target group is left alone.
                            // Names are compared after trimming and lower-casing.
                            if (OldGrp_Name.Trim().ToLower().Equals(togroupName.Trim().ToLower())) continue;
                            // If the target group already holds a contact with the same name, this
                            // one is not moved and the duplicate warning is set. For example,
                            // moving alice from Sales to Support when Support already lists Alice
                            // skips her.
                            IEnumerable<CGroup> grp = from x in ServiceData.Reference.FetchGroupFromService(IM) where x.Contacts.Any(c => c.ContactName.Trim().ToLower() == NewCont.ContactName.Trim().ToLower()) && x.GroupName.Trim().ToLower() == togroupName.Trim().ToLower() select x;
                            if (grp.Count() > 0)
                            {
                                isAvail = true;
                                continue;
                            }
                            NewCont.GroupName = togroupName;
                            ToGrp.AddContact(NewCont);
                            // The original, not the clone, is queued for removal, since its
                            // GroupName still names the source group.
                            list.Add(contact);
                            ConlstName.Add(NewCont.ContactName);
                            GrplstName.Add(OldGrp_Name);
                            ctr++;
                        }
                        catch (Exception ex)
                        {
                            RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);
                        }
                    }
                }
                // Removal waits until enumeration is over so that no group's Contacts collection
                // changes while the loop above is walking it. A failure for one contact is
                // reported and the rest are still removed.
                foreach (CContact contact in list)
                {
                    try
                    {
                        CGroup OldGrp = GetGroup(IM, contact.GroupName.Trim().ToLower());
                        OldGrp.RemoveContact(contact);
                    }
                    catch (Exception ex)
                    {
                        RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
                list.Clear();
                // Second pass: individually selected contacts in any group that has at least one
                // selected contact. Contacts removed in the first pass are no longer in their old
                // groups, and any found again in the target group are skipped by the same-group
                // check below.
                IEnumerable<CGroup> SelectedGroupFromCont = from x in ServiceData.Reference.FetchGroupFromService(IM) where x.Contacts.Where(c => c.IsSelected == true).Count() > 0 select x;
                foreach (CGroup CGrp in SelectedGroupFromCont)
                {
                    if (CGrp.GroupName.Trim().ToLower() == "default rm")
                    {
                        isDefaultRMGrp = true;
                        continue;
                    }
                    // Here the limit check comes before the All Clients check, so after 20 moves
                    // an All Clients group no longer sets its warning flag.
                    if (ctr == 20) continue;
                    if (CGrp.GroupName.Trim().ToLower() == "all clients")
                    {
                        isAllClientsGrp = true;
                        continue;
                    }
                    IEnumerable<CContact> SelectedContacts = from c in CGrp.Contacts where c.IsSelected == true select c;
                    cnt += SelectedContacts.Count();
                    foreach (CContact contact in SelectedContacts)
                    {
                        try
                        {
                            if (ctr == 20) continue;

                            CGroup OldGrp = GetGroup(IM, contact.GroupName.Trim().ToLower());
                            CContact NewCont = (CContact)contact.Clone();
                            string OldGrp_Name = NewCont.GroupName;
                            if (OldGrp_Name.Trim().ToLower().Equals(togroupName.Trim().ToLower())) continue;
                            IEnumerable<CGroup> grp = from x in ServiceData.Reference.FetchGroupFromService(IM) where x.Contacts.Any(c => c.ContactName.Trim().ToLower() == NewCont.ContactName.Trim().ToLower()) && x.GroupName.Trim().ToLower() == togroupName.Trim().ToLower() select x;
                            if (grp.Count() > 0)
                            {
                                isAvail = true;
                                continue;
                            }
                            NewCont.GroupName = togroupName;
                            ToGrp.AddContact(NewCont);
                            list.Add(contact);
                            ConlstName.Add(NewCont.ContactName);
                            GrplstName.Add(OldGrp_Name);
                            ctr++;
                        }
                        catch (Exception ex)
                        {
                            RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);                            
                        }
                    }
                }
                // Same deferred removal as after the first pass, this time for contacts moved by
                // individual selection.
                foreach (CContact contact in list)
                {
                    try
                    {
                        CGroup OldGrp = GetGroup(IM, contact.GroupName.Trim().ToLower());
                        OldGrp.RemoveContact(contact);
                    }
                    catch (Exception ex)
                    {
                        RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
                list.Clear();

                // Each warning is raised at most once, and only when da is set. All three can
                // appear for one operation.
                if (isDefaultRMGrp)
                    if (da != null)
                        da("You cannot move the contacts from Default RM Group.");
                if (isAllClientsGrp)
                    if (da != null)
                        da("You cannot move the contacts from All Clients Group.");
                if (isAvail)
                    if (da != null)
                        da("Contacts already exists in the Group.");

                // When nothing was moved, no delegate is called and the group list is not
                // refreshed.
                if (ConlstName.Count == 0) 
                    return;
                else if (ConlstName.Count > 10)
                {
                    // j advances with i, so rCont is the number of names from i onward. With the
                    // cap of 20 there are at most two batches: 15 names go out as 10 then 5, and
                    // 20 names as 10 then 10.
                    int j = 0;
                    for (int i = 0; i < ConlstName.Count; i += 10)
                    {
                        string conlst = string.Empty;
                        string grplst = string.Empty;
                        if (j == 0)
                        {
                            conlst = string.Join(",", ConlstName.ToArray(), i, 10);
                            grplst = string.Join(",", GrplstName.ToArray(), i, 10);
                        }
                        else
                        {
                            int rCont = ConlstName.Count - j;
                            conlst = string.Join(",", ConlstName.ToArray(), i, (rCont <= 10 ? rCont : 10));
                            grplst = string.Join(",", GrplstName.ToArray(), i, (rCont <= 10 ? rCont : 10));
                        }
                        // Each batch goes to cz with the service, the joined names, the joined
                        // source groups in the same order, and the target group name.
                        if (cz != null)
                            cz(IM, conlst, grplst, togroupName);
                        j += 10;
                    }
                    // This notice is passed to da whenever the batched path runs, that is, for 11
                    // to 20 moved contacts.
                    if (da != null)
                        da("You can move only 20 contacts at a time.");
                }
                else
                {
                    // Ten or fewer names go to cx in one call, together with ctr, which equals the
                    // number of names here.
                    string strConName = string.Join(",", ConlstName.ToArray(), 0, ConlstName.Count);
                    string strGrpName = string.Join(",", GrplstName.ToArray(), 0, GrplstName.Count);
                    if (cx != null)
                        cx(IM, strConName, strGrpName, togroupName, ctr);
                }
                // Calling with null arguments re-runs the group selection handler, which reloads
                // the details list from the updated groups.
                this.lvwGroup_SelectionChanged(null, null);
            }
            catch (Exception ex)
            {
                RaiseError("MoveContacts: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #region MenuitemEvents
        /// <summary>
        /// Sends the names of all selected contacts to cd. Nothing happens when cd is unset or no
        /// contact is selected.
        /// </summary>
        private void mnuSendMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cd != null)
                {
                    List<string> strConNames = new List<string>();
                    foreach (CContact contact in lvwDetails.SelectedItems)
                        strConNames.Add(contact.ContactName);

                    if (strConNames.Count > 0)
                    {
                        // The IM code comes from the first selected contact only and is used for
                        // every name in the list.
                        string IM = ServiceData.Reference.FetchIMCode(((CContact)lvwDetails.SelectedItems[0]).IM);
                        if (cd != null)
                            cd(IM, strConNames);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuSendMsg_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Deletes the selected detail contacts through ch, skipping any in All Clients or Default
        /// RM and warning once for each of those groups.
        /// </summary>
        private void mnuDelet_Click(object sender, RoutedEventArgs e)
        {
            bool isAllClints = false;
            bool isDefRMGrp = false;
            if (lvwDetails.SelectedItems.Count == 0)
                return;
            // The three lists stay parallel: entry k of each describes the same contact, and the
            // joined strings keep that order.
            List<string> lstIMs = new List<string>();
            List<string> lstConNames = new List<string>();
            List<string> lstGrpNames = new List<string>();
            try
            {
                foreach (CContact contact in lvwDetails.SelectedItems)
                {
                    if (contact.GroupName.Trim().ToLower() == "all clients")
                        isAllClints = true;
                    else if (contact.GroupName.Trim().ToLower() == "default rm")
                        isDefRMGrp = true;
                    else
                    {
                        try
                        {
                            lstIMs.Add(ServiceData.Reference.FetchIMCode(contact.IM));
                            lstConNames.Add(contact.ContactName);
                            lstGrpNames.Add(contact.GroupName);
                        }
                        catch (Exception ex)
                        {
                            RaiseError("mnuDelet_Click: " + ex.Message + "-->" + ex.StackTrace);
                        }
                    }
                }

                if (isAllClints)
                    if (da != null)
                        da("You cannot delete the contact from All Clients Group.");
                if (isDefRMGrp)
                    if (da != null)
                        da("You cannot delete the contact from Default RM Group.");

                if (lstConNames.Count == 0) 
                    return;
                string strIMs = string.Empty;
                string strCons = string.Empty;
                string strGrps = string.Empty;
                
                // Unlike the move, delete has no overall cap, so each batch holds up to ten names.
                // For example, 25 contacts give batches at i = 0, 10 and 20 with rCont 25, 15 and
                // 5, so the batch sizes are 10, 10 and 5.
                if (lstConNames.Count > 10)
                {
                    int j = 0;
                    for (int i = 0; i < lstConNames.Count; i += 10)
                    {
                        if (j == 0)
                        {
                            strIMs = string.Join(",", lstIMs.ToArray(), i, 10);
                            strCons = string.Join(",", lstConNames.ToArray(), i, 10);
                            strGrps = string.Join(",", lstGrpNames.ToArray(), i, 10);
                        }
                        else
                        {
                            int rCont = lstConNames.Count - j;
                            strIMs = string.Join(",", lstIMs.ToArray(), i, (rCont <= 10 ? rCont : 10));
                            strCons = string.Join(",", lstConNames.ToArray(), i, (rCont <= 10 ? rCont : 10));
                            strGrps = string.Join(",", lstGrpNames.ToArray(), i, (rCont <= 10 ? rCont : 10));
                        }
                        if (ch != null)
                            ch(strIMs, strCons, strGrps);
                        j += 10;
                    }
                }
                else
                {
                    // Ten or fewer contacts go to ch in a single call.
                    strIMs = string.Join(",", lstIMs.ToArray(), 0, lstIMs.Count);
                    strCons = string.Join(",", lstConNames.ToArray(), 0, lstConNames.Count);
                    strGrps = string.Join(",", lstGrpNames.ToArray(), 0, lstGrpNames.Count);
                    if (ch != null)
                        ch(strIMs, strCons, strGrps);
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuDelet_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the selected group's service short name and group name to cg, when cg is set.
        /// </summary>
        private void mnuSendGroupMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cg != null)
                {
                    GroupDetails grpDetls = (GroupDetails)lvwGroup.SelectedItem;
                    cg(grpDetls.ServiceShortName, grpDetls.GroupName);
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuSendGroupMsg_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion
        
        /// <summary>
        /// Only text typed by the user triggers a search. The placeholder written in
        /// txtSearchID_LostFocus arrives while the box is unfocused, so it is ignored here.
        /// </summary>
        private void txtSearchID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (!txtSearchID.IsFocused)
                    return;

                // Clearing the box restores the selected group's contacts, sorted by Status then
                // CntNickName. If that group no longer exists, the details list is emptied.
                if (txtSearchID.Text.Trim().Length == 0)
                {
                    if (lvwGroup.SelectedItem == null)
                        return;
                    GroupDetails grpDetl = (GroupDetails)lvwGroup.SelectedItem;
                    CGroup grp = ServiceData.Reference.FetchGroupFromService(grpDetl.ServiceShortName, grpDetl.GroupName);
                    if (grp == null) this.lvwDetails.DataContext = null;
                    else this.lvwDetails.DataContext = grp.Contacts.OrderBy(x => x.Status).ThenBy(y => y.CntNickName);
                    return;
                }
                // A search switches to the address-book view and scans every group of every
                // service in ServiceData.Reference.lstServicegrp.
                chkAddressBook.IsChecked = true;
                List<CContact> lstConts = new List<CContact>();
                foreach (IMService serv in ServiceData.Reference.lstServicegrp)
                {
                    // The nested try blocks confine a failure, such as a null field in one
                    // contact, to that group or service, so the rest of the search still runs.
                    try
                    {
                        foreach (CGroup grps in ServiceData.Reference.FetchGroupFromService(serv.ServiceShortName))
                        {
                            try
                            {
                                if (grps.Contacts.Count == 0) continue;
                                // Matching is a case-insensitive substring test of the trimmed
                                // text against name, nickname, CustID and S2KID. A contact listed
                                // in several groups is added once for each group.
                                lstConts.AddRange(grps.Contacts.Where(x => x.ContactName.ToLower().Contains(txtSearchID.Text.Trim().ToLower())
                                                                            || x.CntNickName.ToLower().Contains(txtSearchID.Text.Trim().ToLower())
                                                                            || x.CustID.ToLower().Contains(txtSearchID.Text.Trim().ToLower())
                                                                            || x.S2KID.ToLower().Contains(txtSearchID.Text.Trim().ToLower()))
                                                                            .OrderBy(x => x.ContactName).ToList());
                            }
                            catch (Exception ex)
                            {
                                RaiseError("txtSearchID_TextChanged FOR 2: " + ex.Message + "-->" + ex.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseError("txtSearchID_TextChanged FOR: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
                // The final sort by Status then CntNickName replaces the per-group name order.
                // That order survives only among ties, because LINQ's OrderBy is stable.
                this.lvwDetails.DataContext = lstConts.OrderBy(x => x.Status).ThenBy(x => x.CntNickName);
            }
            catch (Exception ex)
            {
                RaiseError("txtSearchID_TextChanged: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        

        /// <summary>
        /// Chooses a service short name and group for cj from the current view, and does nothing
        /// when cj is unset.
        /// </summary>
        private void btnAddContact_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cj != null)
                {
                    if (chkAddressBook.IsChecked.Value)
                    {
                        // With no group selected in the address book, the first sski group other
                        // than All Clients is used. If there is no such group, cj is not called.
                        if (lvwGroup.SelectedItem == null)
                        {
                            IEnumerable<string> allgrp = (from x in ServiceData.Reference.FetchGroupFromService("sski".ToLower())
                                                          where x.GroupName.Trim().ToLower() != "all clients"
                                                          select x.GroupName);
                            if (allgrp.Count() > 0)
                                cj("sski".ToLower(), allgrp.ElementAt(0));
                            return;
                        }
                        GroupDetails contact = (GroupDetails)lvwGroup.SelectedItem;
                        cj(contact.ServiceShortName, contact.GroupName);
                    }
                    else
                    {
                        // In the tree view with nothing selected, the first sski group is used,
                        // whatever its name.
                        if (this.tvwContacts.SelectedItem == null)
                        {
                            cj("sski".ToLower(), ServiceData.Reference.FetchGroupFromService("sski".ToLower()).ElementAt(0).GroupName);
                        }
                        else if (this.tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.IMService")
                        {
                            // The node type is found by comparing ToString with the full type
                            // name, which matches only while these classes keep the default
                            // Object.ToString. A service node passes an empty group name.
                            IMService serv = (IMService)this.tvwContacts.SelectedItem;
                            cj(serv.ServiceShortName, string.Empty);
                        }
                        else if (this.tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup")
                        {
                            CGroup grp = (CGroup)this.tvwContacts.SelectedItem;
                            cj(grp.ServiceName, grp.GroupName);
                        }
                        else if (this.tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CContact")
                        {
                            CContact cont = (CContact)this.tvwContacts.SelectedItem;
                            // A contact node supplies its own group, with its IM turned into the
                            // service code by FetchIMCode.
                            cj(ServiceData.Reference.FetchIMCode(cont.IM), cont.GroupName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("btnAddContact_Click_1: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Reloads lvwDetails from the group selected in lvwGroup, and marshals the control reads
        /// to the UI thread when called from another thread.
        /// </summary>
        private void lvwGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string strsearchtext = string.Empty;
                GroupDetails grp = null;
                // Dispatcher.Invoke with Send priority runs synchronously, so the captured locals
                // are set before the call returns.
                if (txtSearchID.Dispatcher.Thread != Thread.CurrentThread)
                    txtSearchID.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new ThreadStart(() => { if (txtSearchID.Text.Equals("Type ID to Search")) strsearchtext = string.Empty; else strsearchtext = txtSearchID.Text.Trim(); }));
                else
                {
                    if (txtSearchID.Text.Equals("Type ID to Search")) strsearchtext = string.Empty; else strsearchtext = txtSearchID.Text.Trim();
                }
                grp = null;
                // Off the UI thread only the selected group is read. lvwDetails is reloaded only
                // when the handler runs on the UI thread.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new ThreadStart(
                                            () =>
                                                {
                                                    if (lvwGroup.SelectedIndex < 0)
                                                        return;
                                                    grp = (GroupDetails)this.lvwGroup.Items[lvwGroup.SelectedIndex];
                                                }
                                        ));
                else
                {
                    // A negative SelectedIndex means nothing is selected, and the details list is
                    // then left unchanged.
                    if (lvwGroup.SelectedIndex >= 0)
                    {
                        grp = (GroupDetails)this.lvwGroup.Items[lvwGroup.SelectedIndex];
                        CGroup cgrp = ServiceData.Reference.FetchGroupFromService(grp.ServiceShortName, grp.GroupName);
                        if (cgrp == null) this.lvwDetails.DataContext = null;
                        else this.lvwDetails.DataContext = cgrp.Contacts.OrderBy(x => x.Status).ThenBy(y => y.CntNickName);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("lvwGroup_SelectionChanged: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes to ci the service short name for a new group, chosen from the current selection
        /// in the same way as in btnAddContact_Click_1.
        /// </summary>
        private void mnuAddGroup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (chkAddressBook.IsChecked.Value)
                {
                    // With no group selected in the address book, ci receives sski only when sski
                    // has a group other than All Clients.
                    if (lvwGroup.SelectedItem == null)
                    {
                        IEnumerable<string> allgrp = (from x in ServiceData.Reference.FetchGroupFromService("sski".ToLower())
                                                      where x.GroupName.Trim().ToLower() != "all clients"
                                                      select x.GroupName);
                        if (allgrp.Count() > 0)
                            ci("sski".ToLower());
                        return;
                    }

                    else
                    {
                        GroupDetails contact = (GroupDetails)lvwGroup.SelectedItem;
                        ci(contact.ServiceShortName);
                    }
                }
                else
                {
                    // In the tree view an empty selection falls back to sski. Service, group and
                    // contact nodes supply their own service, the contact's through FetchIMCode.
                    if (this.tvwContacts.SelectedItem == null)
                    {
                        if (ci != null)
                            ci("sski".ToLower());
                    }
                    else if (this.tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.IMService")
                    {
                        IMService serv = (IMService)this.tvwContacts.SelectedItem;
                        if (ci != null)
                            ci(serv.ServiceShortName);
                    }
                    else if (this.tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup")
                    {
                        CGroup grp = (CGroup)this.tvwContacts.SelectedItem;
                        if (ci != null)
                            ci(grp.ServiceName);
                    }
                    else if (this.tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CContact")
                    {
                        CContact cont = (CContact)this.tvwContacts.SelectedItem;
                        if (ci != null)
                            ci(ServiceData.Reference.FetchIMCode(cont.IM));
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuAddGroup_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reuses the add-contact logic by calling the button handler with null arguments, which
        /// that handler never reads.
        /// </summary>
        private void mnuAddContact_Click(object sender, RoutedEventArgs e)
        {
            btnAddContact_Click_1(null, null);
        }


        /// <summary>
        /// Sets which context-menu items the current selection allows, and rebuilds the Copy to and
        /// Move to submenus for it.
        /// </summary>
        private void CmnulvwDetails_Opened(object sender, RoutedEventArgs e)
        {
            try
            {
                // All three items start enabled each time the menu opens. With no selection they
                // stay enabled, and the submenus keep whatever the previous opening built.
                mnulvwEditContact.IsEnabled = true;
                mnuCopyto.IsEnabled = true;
                mnuMoveto.IsEnabled = true;

                if (lvwDetails.SelectedItems.Count == 0) return;
                CContact contact;
                if (lvwDetails.SelectedItems.Count == 1)
                {
                    contact = (CContact)lvwDetails.SelectedItems[0];
                    // Editing and copying are allowed only for "Pelralix" contacts. Contacts from
                    // other services can still be moved.
                    if (contact.IM.ToLower() == "Pelralix".ToLower())
                        mnulvwEditContact.IsEnabled = true;
                    else
                    {
                        mnulvwEditContact.IsEnabled = false;
                        mnuCopyto.IsEnabled = false;
                    }

                    CopyMoveSingleItem(ServiceData.Reference.FetchIMCode(contact.IM));
                }
                else
                {
                    // With several contacts selected, edit is always disabled. Mixed services
                    // disable copy and move and leave the submenus unbuilt, while a shared
                    // non-Pelralix service disables copy only. For example, two Pelralix contacts
                    // keep copy and move, but one Pelralix and one other-service contact keep
                    // neither.
                    bool isIMException = false;
                    CContact contactST = (CContact)lvwDetails.SelectedItems[0];
                    for (int i = 0; i < lvwDetails.SelectedItems.Count; i++)
                    {
                        contact = (CContact)lvwDetails.SelectedItems[i];
                        if (contact.IM.ToLower() != contactST.IM.ToLower())
                        {
                            isIMException = true;
                            break;
                        }
                    }
                    if (isIMException)
                    {
                        mnuCopyto.IsEnabled = false;
                        mnuMoveto.IsEnabled = false;
                    }
                    else if (contactST.IM.ToLower() != "Pelralix".ToLower())
                        mnuCopyto.IsEnabled = false;
                    mnulvwEditContact.IsEnabled = false;
                    if (!isIMException)
                        CopyMoveMultipleItem(ServiceData.Reference.FetchIMCode(contactST.IM));
                }
            }
            catch (Exception ex)
            {
                RaiseError("CmnulvwDetails_Opened: " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds one Copy and one Move entry per group of the service, sorted by name, leaving out
        /// All Clients and Default RM. Unlike the single-item version, the selected contacts' own
        /// groups are not left out.
        /// </summary>
        void CopyMoveMultipleItem(string IM)
        {
            try
            {
                IEnumerable<CGroup> currentObjs = from grp in ServiceData.Reference.FetchGroupFromService(IM)
                                                  where grp.GroupName.Trim().ToLower() != "All Clients".ToLower()
                                                  select grp;
                // The array is sized to the groups other than All Clients. Default RM is skipped
                // as well, so the array always has room for every item built.
                MenuItem[] itmCopy = new MenuItem[currentObjs.Count()];
                int cnt=0;

                mnuCopyto.Items.Clear();
                mnuMoveto.Items.Clear();
                // Sorting goes through a collection view over the query, so enumerating view
                // yields the groups in ascending GroupName order.
                ICollectionView view = CollectionViewSource.GetDefaultView(currentObjs);
                view.SortDescriptions.Add(new SortDescription("GroupName", ListSortDirection.Ascending));
                foreach (var curObj in view)
                {
                    CGroup grp = (CGroup)curObj;
                    try
                    {
                        if (grp.GroupName.Trim().ToLower().Equals("All Clients".ToLower())
                        || grp.GroupName.Trim().ToLower().Equals("Default RM".ToLower()))
                        {
                            continue;
                        }
                        // Each item carries its action in Tag and the group name in Header, and
                        // Messenger_Click reads both.
                        itmCopy[cnt] = new MenuItem();
                        itmCopy[cnt].Tag = "Copy";
                        itmCopy[cnt].Header = grp.GroupName;
                        itmCopy[cnt].Click += new RoutedEventHandler(Messenger_Click);
                        mnuCopyto.Items.Add(itmCopy[cnt]);
                        cnt++;
                    }
                    catch (Exception ex)
                    {
                        RaiseError("CopyMoveMultipleItem C: " + ex.Message + " --> " + ex.StackTrace);
                    }
                }

                // The array is reused for the Move pass. The Copy items are already held by
                // mnuCopyto, so overwriting the slots does not affect them.
                cnt = 0;
                foreach (var curObj in view)
                {
                    CGroup grp = (CGroup)curObj;
                    try
                    {
                        if (grp.GroupName.Trim().ToLower().Equals("All Clients".ToLower())
                        || grp.GroupName.Trim().ToLower().Equals("Default RM".ToLower()))
                        {
                            continue;
                        }
                        itmCopy[cnt] = new MenuItem();
                        itmCopy[cnt].Tag = "Move";
                        itmCopy[cnt].Header = grp.GroupName;
                        itmCopy[cnt].Click += new RoutedEventHandler(Messenger_Click);
                        mnuMoveto.Items.Add(itmCopy[cnt]);
                        cnt++;
                    }
                    catch (Exception ex)
                    {
                        RaiseError("CopyMoveMultipleItem M: " + ex.Message + " --> " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("CopyMoveMultipleItem: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the submenus for one selected contact, leaving out the contact's current group as
        /// well as All Clients and Default RM.
        /// </summary>
        void CopyMoveSingleItem(string IM)
        {
            try
            {
                // The array has one slot fewer than the service's group count, matching the
                // contact's own group, which is never listed.
                MenuItem[] itmCopy = new MenuItem[ServiceData.Reference.FetchGroupFromService(IM).Count - 1];
                // The contact is lvwDetails.SelectedItem, which the caller relies on only when
                // exactly one item is selected.
                CContact contact = (CContact)lvwDetails.SelectedItem;
                int cnt = 0;

                mnuCopyto.Items.Clear();
                mnuMoveto.Items.Clear();
                IEnumerable<CGroup> currentObjs = ServiceData.Reference.FetchGroupFromService(IM);
                ICollectionView view = CollectionViewSource.GetDefaultView(currentObjs);
                view.SortDescriptions.Add(new SortDescription("GroupName", ListSortDirection.Ascending));
                foreach (var curObj in view)
                {
                    CGroup grp = (CGroup)curObj;
                    if (contact.GroupName.Trim().ToLower().Equals(grp.GroupName.Trim().ToLower())
                    || grp.GroupName.Trim().ToLower().Equals("All Clients".ToLower())
                    || grp.GroupName.Trim().ToLower().Equals("Default RM".ToLower()))
                    {
                        continue;
                    }
                    itmCopy[cnt] = new MenuItem();
                    itmCopy[cnt].Tag = "Copy";
                    itmCopy[cnt].Header = grp.GroupName;
                    itmCopy[cnt].Click += new RoutedEventHandler(Messenger_Click);
                    mnuCopyto.Items.Add(itmCopy[cnt]);
                    cnt++;
                }

                cnt = 0;
                foreach (var curObj in view)
                {
                    CGroup grp = (CGroup)curObj;
                    if (contact.GroupName.Trim().ToLower().Equals(grp.GroupName.Trim().ToLower())
                    || grp.GroupName.Trim().ToLower().Equals("All Clients".ToLower())
                    || grp.GroupName.Trim().ToLower().Equals("Default RM".ToLower()))
                    {
                        continue;    
                    }
                    itmCopy[cnt] = new MenuItem();
                    itmCopy[cnt].Tag = "Move";
                    itmCopy[cnt].Header = grp.GroupName;
                    itmCopy[cnt].Click += new RoutedEventHandler(Messenger_Click);
                    mnuMoveto.Items.Add(itmCopy[cnt]);
                    cnt++;
                }
            }
            catch (Exception ex)
            {
                RaiseError("CopyMoveMultipleItem: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Dispatches a generated submenu click by its Tag. Copy and tvw_Copy receive the menu
        /// item, while Move and tvw_Move receive the target group name from Header. Any other tag
        /// does nothing, but ListViewDetail is still called afterwards.
        /// </summary>
        void Messenger_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menuItem = (MenuItem)sender;

                switch (menuItem.Tag.ToString())
                {
                    case "tvw_Copy": CopyContactstvw(menuItem);
                        break;

                    case "Copy": CopyContacts(menuItem);
                        break;

                    case "Move": MoveContacts(menuItem.Header.ToString());
                        break;

                    case "tvw_Move": MoveContactstvw(menuItem.Header.ToString());
                        break;
                }
                this.ListViewDetail();
            }
            catch (Exception ex)
            {
                RaiseError("Messenger_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes the placeholder text when the box gains focus, so typing starts from an empty
        /// box.
        /// </summary>
        private void txtSearchID_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtSearchID.Text.Equals("Type ID to Search"))
                {
                    txtSearchID.Clear();
                    txtSearchID.Focus();
                }
            }
            catch (Exception ex)
            {
                RaiseError("txtSearchID_GotFocus: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Puts the placeholder back when the box loses focus while empty or holding only spaces.
        /// </summary>
        private void txtSearchID_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtSearchID.Text.Trim().Length == 0)
                    txtSearchID.Text = "Type ID to Search";
            }
            catch (Exception ex)
            {
                RaiseError("txtSearchID_LostFocus: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Raises Click on each item under mnuLoginOutFrom so their own handlers run as if each had
        /// been clicked. It then sets IsMessengerLogin to 0, hides the messenger and finally calls
        /// cc.
        /// </summary>
        private void mnuSignOut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (MenuItem item in mnuLoginOutFrom.Items)
                    item.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                if (login != null)
                    login.IsMessengerLogin = 0;

                ShowMessenger(false);

                if (cc != null)
                    cc();
            }
            catch (Exception ex)
            {
                RaiseError("mnuSignOut_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Calls cs when it is set, and does nothing else.
        /// </summary>
        private void mnuClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cs != null)
                    cs();
            }
            catch (Exception ex)
            {
                RaiseError("mnuClose_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the contact to edit to ck. In address-book mode it comes from lvwDetails,
        /// otherwise from the tree, where a group node is ignored.
        /// </summary>
        private void mnuEditContact_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (chkAddressBook.IsChecked.Value)
                {
                    if (this.lvwDetails.SelectedItem == null)
                        return;
                    if (ck != null)
                        ck((CContact)lvwDetails.SelectedItem);
                }
                else
                {
                    if (this.tvwContacts.SelectedItem == null)
                        return;
                    if (this.tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup")
                        return;
                    if (ck != null)
                        ck((CContact)this.tvwContacts.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuSignOut_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
