/*
 * Handles the Messenger control's contact tree, its address-book lists and their menu and mouse
 * commands. Selection is kept in IsSelected flags on the IMService, CGroup and CContact objects
 * held by ServiceData.Reference, and not only in the TreeView's single SelectedItem. The
 * selection-change handler toggles these flags and clears the flags of other services, so after
 * each click the selection lies within one service. The send, edit and delete commands read those
 * flags, find the service code through GetSelectedItemIMShortName or FetchIMCode, and pass the
 * gathered names to co, cd, cq, ck or ch. Two checkboxes switch between the address-book panel and
 * the messenger panel, and that choice decides whether a command reads the list views or the tree.
 * Each handler catches its exceptions and passes the message and stack trace to RaiseError.
 */
namespace Pelralix.Chat
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Collections.Generic;

    public partial class Messenger : UserControl
    {
        /// <summary>
        /// Raises the rename request for the selected group
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuEditGroup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The address-book checkbox picks the source. In that mode the selected row of
                // lvwGroup is cast to GroupDetails; otherwise the tree's selected item must be a
                // CGroup. Reading IsChecked.Value throws when the checkbox is indeterminate, and
                // the catch below reports that.
                if (chkAddressBook.IsChecked.Value == true)
                {
                    // With no group row selected there is nothing to rename, so the handler leaves
                    // before calling co.
                    if (lvwGroup.SelectedItem == null) return;
                    if (co != null)
                    {
                        GroupDetails groupdetails = (GroupDetails)lvwGroup.SelectedItem;
                        co(groupdetails.ServiceShortName, groupdetails.GroupName);
                    }
                }
                else
                {
                    if (this.tvwContacts.SelectedItem == null) return;

                    // The check compares ToString with the full type name, which is what object's
                    // default ToString returns. A contact or service selected in the tree
                    // therefore leaves here without calling co.
                    if (tvwContacts.SelectedItem.ToString() != "Pelralix.Chat.CGroup") return; // return if a group is not selected ... 
                    if (co != null)
                    {
                        CGroup selectedGrp = (CGroup)tvwContacts.SelectedItem;
                        co(selectedGrp.ServiceName, selectedGrp.GroupName);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuSignOut_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Forwards the list view's menu command to mnuEditContact_Click and passes null for both
        /// sender and args.
        /// </summary>
        private void mnulvwEditContact_Click(object sender, RoutedEventArgs e)
        {
            mnuEditContact_Click(null, null);
        }

        /// <summary>
        /// Forwards to mnuEditGroup_Click, which ignores its arguments and reads lvwGroup or the
        /// tree itself, depending on the address-book checkbox.
        /// </summary>
        private void mnulvwEditGroup_Click(object sender, RoutedEventArgs e)
        {
            mnuEditGroup_Click(null, null);
        }

        /// <summary>
        /// <Description>
        /// when tree view item selected,the corresponding list item is also selected
        /// </Description>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwContacts_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                // A cleared selection gives a null NewValue, and leaving here avoids calling
                // ToString on it.
                if (e.NewValue == null) return;
                // The branch is chosen by comparing ToString with each full type name. It
                // therefore relies on these model classes keeping the default ToString.
                if (e.NewValue.ToString().Equals("Pelralix.Chat.CContact"))
                {
                    var contact = tvwContacts.SelectedItem as CContact;
                    // FetchIMCode turns the contact's IM value into the service code, and every
                    // per-service lookup below uses this code.
                    string im_code = ServiceData.Reference.FetchIMCode(contact.IM);
                    // When ControlKeyPress returns false, earlier picks in this service are
                    // cleared first, so the click starts a new selection. When it returns true,
                    // the click adds to the current set or removes from it.
                    if (!ControlKeyPress())
                    {
                        // Finds the service's groups that hold a selected contact whose GroupName
                        // matches the group's own name, with both trimmed and lower-cased. It
                        // takes their contact lists so that every contact in them can be
                        // unselected.
                        var lstOfLst = ServiceData.Reference
                            .FetchGroupFromService(im_code)
                            .Where(g => g.Contacts.Where(c => c.IsSelected)
                            .Select(c => c.GroupName.Trim().ToLower())
                            .Contains(g.GroupName.Trim().ToLower()))
                            .Select(g => g.Contacts)
                            .ToList();

                        // Every contact in the collected lists is unselected, and the query after
                        // the loop then clears each selected group of the same service.
                        for (int i = 0; i < lstOfLst.Count(); i++)
                        {
                            var temp = lstOfLst[i];
                            for (int j = 0; j < temp.Count(); j++)
                                temp[j].IsSelected = false;
                        }

                        (from CGroup x in
                             ServiceData.Reference.FetchGroupFromService(im_code)
                         where x.IsSelected
                         select x).ToList().ForEach(x => { x.IsSelected = false; });
                    }

                        // The flag is read after the clearing above. Without the modifier it is
                        // normally false, so the toggle selects the contact. With the modifier,
                        // clicking a contact that is already selected unselects it.
                        bool isSelected = contact.IsSelected;

                        contact.IsSelected = !contact.IsSelected;

                        // When the contact has just been unselected, its TreeView container may
                        // still be marked selected. The code finds the group's container first and
                        // then the contact's container inside it, and clears that mark.
                        // ContainerFromItem returns null for an item whose container has not been
                        // generated, which is why both lookups are checked for null.
                        if (isSelected)
                        {
                            var grpItem =
                                (TreeViewItem)tvwContacts.ItemContainerGenerator.ContainerFromItem(GetGroup(im_code,contact.GroupName)
                                );
                            if (grpItem != null)
                            {
                                var cntItem =
                                     (TreeViewItem)
                                     grpItem.ItemContainerGenerator.ContainerFromItem(
                                          contact);
                                if (cntItem != null)
                                    cntItem.IsSelected = false;
                                // Marking the event handled stops later handlers on the route from
                                // acting on it.
                                e.Handled = true;
                            }
                        }

                        #region SelectionNone
                        // SelectionNone: the contact's own service loses its service-level flag.
                        // Every other service loses its service, group and contact flags, so after
                        // the click the selection is confined to this service.
                        var imservice = ServiceData.Reference.FetchService(im_code);

                        imservice.IsSelected = false;

                        // Services are matched by ServiceName against the contact's code, and only
                        // the services that do not match are swept.
                        var serviceToBeWatched = ServiceData.Reference.lstServicegrp
                            .Where(x => x.ServiceName != im_code);

                        foreach (IMService _imService in serviceToBeWatched)
                        {
                            _imService.IsSelected = false;
                            // The selected groups are copied into a list before their flags
                            // change, so clearing does not alter the sequence being iterated.
                            List<CGroup> SelectedGroupOfService =
                                (from x in _imService.ServiceGroup where x.IsSelected select x).ToList();
                            SelectedGroupOfService.ForEach(x => x.IsSelected = false);

                            // This query is deferred. The loop below evaluates it once and gets
                            // each group of the service that still has at least one selected
                            // contact.
                            IEnumerable<CGroup> groups =
                                from x in _imService.ServiceGroup where (x.Contacts.Count(y => y.IsSelected) > 0) select x;

                            foreach (var group in groups)
                            {
                                var grp = group;
                                List<CContact> SelectedContactsOfGroup =
                                    (from x in grp.Contacts where x.IsSelected select x).ToList();
                                SelectedContactsOfGroup.ForEach(x => x.IsSelected = false);
                            }

                        }

                        #endregion

                }
                else if (e.NewValue.ToString().Equals("Pelralix.Chat.CGroup"))
                {
                    string im_code;
                    // A group click follows the same steps as a contact click, except that the
                    // service code comes directly from the group's ServiceName.
                    var cgroup = tvwContacts.SelectedItem as CGroup;
                    im_code = cgroup.ServiceName;
                    if (!ControlKeyPress())
                    {
                        var lstOfLst = ServiceData.Reference
                            .FetchGroupFromService(im_code)
                            .Where(g => g.Contacts.Where(c => c.IsSelected)
                            .Select(c => c.GroupName.Trim().ToLower())
                            .Contains(g.GroupName.Trim().ToLower()))
                            .Select(g => g.Contacts)
                            .ToList();

                        for (int i = 0; i < lstOfLst.Count(); i++)
                        {
                            var temp = lstOfLst[i];
                            for (int j = 0; j < temp.Count(); j++)
                                temp[j].IsSelected = false;
                        }

                        (from CGroup x in
                             ServiceData.Reference.FetchGroupFromService(im_code)
                         where x.IsSelected
                         select x).ToList().ForEach(x => { x.IsSelected = false; });
                    }
                        // The send and delete commands read CGroup.IsSelected, so toggling this
                        // flag puts the whole group into or out of those commands.
                        bool isSelected = cgroup.IsSelected;

                        cgroup.IsSelected = !cgroup.IsSelected;

                        if (isSelected)
                        {
                            // The group's container is looked up directly through tvwContacts'
                            // generator, as in the contact branch, and its selection mark is
                            // cleared when the group has just been unselected.
                            var grpItem =
                                (TreeViewItem)tvwContacts.ItemContainerGenerator.ContainerFromItem(cgroup);
                            if (grpItem != null)
                            {
                                grpItem.IsSelected = false;
                                e.Handled = true;
                            }
                        }
                        #region SelectionNone
                        // The same sweep as in the contact branch leaves the selection inside this
                        // group's service.
                        var imservice = ServiceData.Reference.FetchService(im_code);

                        imservice.IsSelected = false;

                        var serviceToBeWatched = ServiceData.Reference.lstServicegrp
                            .Where(x => x.ServiceName != im_code);

                        foreach (IMService _imService in serviceToBeWatched)
                        {
                            _imService.IsSelected = false;
                            List<CGroup> SelectedGroupOfService =
                                (from x in _imService.ServiceGroup where x.IsSelected select x).ToList();
                            SelectedGroupOfService.ForEach(x => x.IsSelected = false);

                            IEnumerable<CGroup> groups =
                                from x in _imService.ServiceGroup where (x.Contacts.Count(y => y.IsSelected) > 0) select x;

                            foreach (var group in groups)
                            {
                                var grp = group;
                                List<CContact> SelectedContactsOfGroup =
                                    (from x in grp.Contacts where x.IsSelected select x).ToList();
                                SelectedContactsOfGroup.ForEach(x => x.IsSelected = false);
                            }

                        }
                        #endregion


                }
                else if (e.NewValue.ToString().Equals("Pelralix.Chat.IMService"))
                {
                    // A service click clears the flags of every service, this one included, and
                    // only then toggles this service. A service held in lstServicegrp therefore
                    // ends up selected after the click.
                    var cservice = tvwContacts.SelectedItem as IMService;


                    #region SelectionNone
                    var serviceToBeWatched = ServiceData.Reference.lstServicegrp;

                    foreach (IMService _imService in serviceToBeWatched)
                    {
                        _imService.IsSelected = false;
                        List<CGroup> SelectedGroupOfService =
                            (from x in _imService.ServiceGroup where x.IsSelected select x).ToList();
                        SelectedGroupOfService.ForEach(x => x.IsSelected = false);

                        IEnumerable<CGroup> groups =
                            from x in _imService.ServiceGroup where (x.Contacts.Count(y => y.IsSelected) > 0) select x;

                        foreach (var group in groups)
                        {
                            var grp = group;
                            List<CContact> SelectedContactsOfGroup =
                                (from x in grp.Contacts where x.IsSelected select x).ToList();
                            SelectedContactsOfGroup.ForEach(x => x.IsSelected = false);
                        }

                    }
                    #endregion
                    cservice.IsSelected = !cservice.IsSelected;
                }
            }
            catch (Exception ex)
            {
                RaiseError("tvwContacts_SelectedItemChanged: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// <Description> the Trading Centerchat presentation dialog window is displayed for this contact</Description>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwContacts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A double-click with nothing selected does nothing. Otherwise it runs the tree's
                // send command, which reads the IsSelected flags and not its null arguments.
                if (((TreeView)sender).SelectedItem==null) return;
                mnutvSendMsg_Click(null, null);
            }
            catch (Exception ex)
            {
                RaiseError("tvwContacts_MouseDoubleClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// <Description> the Trading Centerchat presentation dialog window is displayed for this contact</Description>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Runs the address-book send command directly, with null arguments.
                mnuSendMsg_Click(null, null);
            }
            catch (Exception ex)
            {
                RaiseError("lvwDetails_MouseDoubleClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// set button images and view when checked, shows addressbook
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAddressBook_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checked can fire while the XAML is still loading, before chkMessengerList has
                // been assigned. This guard skips that call.
                if (chkMessengerList == null) return;

                // Unchecking the other box keeps the two panel checkboxes exclusive, and
                // IsMsgrClicked records which panel is showing.
                IsMsgrClicked = false;
                chkMessengerList.IsChecked = false;
                txtSearchID.Focus();

                dckAddressBook.Visibility = Visibility.Visible;
                dckMsgList.Visibility = Visibility.Hidden;

                lvwGroup_SelectionChanged(null, null);
                // This is a pack URI into the assembly's Resources folder. string.Format with no
                // arguments returns the text unchanged, so the address-book image is shown while
                // that panel is active.
                var _imgSourceAB = string.Format("pack://application:,,,/Pelralix.Chat;component/Resources/Addressbook.PNG");
                var imgUri = new Uri(_imgSourceAB, UriKind.RelativeOrAbsolute);
                imgAddressBook.Source = BitmapFrame.Create(imgUri);
            }
            catch (Exception ex)
            {
                RaiseError("chkAddressBook_Checked: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// set button images and view when checked, shows messenger list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkMessengerList_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same loading guard as in chkAddressBook_Checked, this time for the
                // address-book checkbox.
                if (chkAddressBook == null) return;

                IsMsgrClicked = true;
                chkAddressBook.IsChecked = false;
                tpMessenger.Focus();
                dckAddressBook.Visibility = Visibility.Hidden;
                dckMsgList.Visibility = Visibility.Visible;
       
                // The messenger panel shows a different image file in the same image control.
                var _imgSourceMsgr = string.Format("pack://application:,,,/Pelralix.Chat;component/Resources/address_book.png");
                var imgUri = new Uri(_imgSourceMsgr, UriKind.RelativeOrAbsolute);
                imgAddressBook.Source = BitmapFrame.Create(imgUri);
            }
            catch (Exception ex)
            {
                RaiseError("chkMessengerList_Checked: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// <Description>if one contact is selected,then singlemsg window is opened for that contact
        /// otherwise multimessage window is opened with all contacts of selected groups</Description>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnutvSendMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This service code drives every FetchService call below. It is empty when nothing
                // is selected.
                string im_code = GetSelectedItemIMShortName();
                // The number of selected groups picks the mode. With none, only individually
                // selected contacts receive the message. With one or more, the names of the
                // selected groups are sent along with the selected contacts.
                int sel_grp_count =
                      (from CGroup x in ServiceData.Reference.FetchService(im_code).ServiceGroup
                       where x.IsSelected == true
                       select x).Count();
                if (sel_grp_count == 0)
                {
                    // This query is deferred, so each Count and ElementAt below runs it again over
                    // the current flags.
                    var btemsselgrps =
                        from Group in ServiceData.Reference.FetchService(im_code).ServiceGroup
                        where (
                                from contact in Group.Contacts
                                where contact.IsSelected == true
                                select contact).Count
                            () > 0
                        select Group;
                    if (btemsselgrps.Count() == 0) return;
                    var lstReceivers = new List<string>();
                    // One group with exactly one selected contact leads to a single-recipient call
                    // to cd. One group with several selected contacts goes to cq with no group
                    // names. For example, selecting A and B in one group gives cq(code, [], [A,
                    // B]).
                    if (btemsselgrps.Count() == 1)
                    {
                        var btmselcontacts = from Contact in btemsselgrps.ElementAt(0).Contacts
                                             where Contact.IsSelected
                                             select Contact;
                        if (btmselcontacts.Count() == 1)
                        {
                            lstReceivers.Add(btmselcontacts.ElementAt(0).ContactName);
                            if (cd != null) cd(im_code, lstReceivers);
                        }
                        else
                            cq(im_code, new List<string>(), btmselcontacts.Select(x => x.ContactName).ToList());

                    }
                    else
                    {
                        // Across several groups the names are gathered in group order. For
                        // example, A in group 1 and B and C in group 2 give [A, B, C].
                        foreach (var Group in btemsselgrps)
                        {
                            var grp = Group;
                            var btmselcontacts = from Contact in grp.Contacts
                                                 where Contact.IsSelected
                                                 select Contact;
                            if (btmselcontacts.Count() == 0)
                                continue;
                            lstReceivers.AddRange(btmselcontacts.Select(x => x.ContactName));
                        }
                        cq(im_code, new List<string>(), lstReceivers);
                    }
                }
                else
                {
                    // In this mode the individually selected contacts are still gathered, in group
                    // order, so that they go along with the selected groups.
                    var btemsselgrps =
                      from Group in ServiceData.Reference.FetchService(im_code).ServiceGroup
                      where (
                              from contact in Group.Contacts
                              where contact.IsSelected == true
                              select contact).Count
                          () > 0
                      select Group;
                    var lstReceivers = new List<string>();
                    foreach (var Group in btemsselgrps)
                    {
                        var grp = Group;
                        var btmselcontacts = from Contact in grp.Contacts
                                             where Contact.IsSelected
                                             select Contact;

                        if (btmselcontacts.Count() == 0)
                            continue;
                        lstReceivers.AddRange(btmselcontacts.Select(x => x.ContactName));
                    }
                    // The names of all selected groups go to cq, even groups with no contacts.
                    // btmselcontacts1 only counts the selected groups that have at least one
                    // contact.
                    var lstGrps = from Group in ServiceData.Reference.FetchService(im_code).ServiceGroup
                                  where Group.IsSelected == true
                                  select Group.GroupName;
                    var btmselcontacts1 = from Group in ServiceData.Reference.FetchService(im_code).ServiceGroup
                                          where Group.IsSelected == true &&
                                                (from contact in Group.Contacts select contact).Count() > 0
                                          select Group;
                    // The handler stops when no selected group has contacts and no contact is
                    // selected. Otherwise cq receives both the group names and the contact names.
                    if (btmselcontacts1.Count() == 0 && lstReceivers.Count == 0) return;
                        cq(im_code, lstGrps.ToList(), lstReceivers);
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnutvSendMsg_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Gets Short Code of service for selected contacts
        /// </summary>
        /// <returns></returns>
        private string GetSelectedItemIMShortName()
        {
            // Starts empty, so both an empty selection and an exception reported by RaiseError
            // return an empty code.
            string im_code = string.Empty;
            try
            {
                // In address-book mode the first selected row of lvwDetails is read as a CContact.
                // In tree mode the code picks by the selected item's type name: a group gives its
                // ServiceName, a service gives its ServiceShortName, and a contact gives its IM
                // code.
                if (chkAddressBook.IsChecked.Value == true)
                {
                    if (lvwDetails.SelectedItem == null)
                        im_code = string.Empty;
                    else
                        im_code = ServiceData.Reference.FetchIMCode(((CContact)lvwDetails.SelectedItems[0]).IM);
                }
                else
                {
                    if (tvwContacts.SelectedItem == null)
                        im_code = string.Empty;
                    else if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup")
                        im_code = ((CGroup)tvwContacts.SelectedItem).ServiceName;
                    else if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.IMService")
                        im_code = ((IMService)tvwContacts.SelectedItem).ServiceShortName;
                    else
                        im_code = ServiceData.Reference.FetchIMCode(((CContact)tvwContacts.SelectedItem).IM);
                }
            }
            catch (Exception ex)
            {
                RaiseError("GetSelectedItemIMShortName: " + ex.Message + "-->" + ex.StackTrace);
            }
            return im_code;
        }
        /// <summary>
        /// Edits the contact of the selected contact
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnutvEditContact_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a contact can be edited. Group and service selections return early, and any
                // other item is cast to CContact and passed to ck.
                if (tvwContacts.SelectedItem == null) return;

                if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup") return; // return if group is selected ... 
                if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.IMService") return; // return if Imservice is selected ... 

                if (ck != null)
                {
                    CContact _contact = (CContact)tvwContacts.SelectedItem;
                    ck(_contact);
                    }
            }
            catch (Exception ex)
            {
                RaiseError("mnutvEditContact_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Deletes the selected contacts and the contacts of the selected groups, 10 contacts per request
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnutvDelete_Click(object sender, RoutedEventArgs e)
        {
            // These flags record that a protected group was skipped, so that each kind of warning
            // is shown at most once, after collection ends.
            bool isRMGroup = false;
            bool isAllClientsGroup = false;
            try
            {
                // The tree's SelectedItem must be a contact. Its IM code picks the service whose
                // selected contacts and groups are deleted.
                if (this.tvwContacts.SelectedItem == null) return;

                if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.CGroup") return; // return if group is selected ... 
                if (tvwContacts.SelectedItem.ToString() == "Pelralix.Chat.IMService") return; // return if Imservice is selected ... 
                var imCode = "";

                var lstConts = new List<CContact>();
                CContact contact = (CContact)tvwContacts.SelectedItem;
                
                lstConts.Add(contact);
                imCode = ServiceData.Reference
                    .FetchIMCode(contact.IM);

                // Takes the first service with that name, and ElementAt(0) throws when none
                // matches, which the catch reports. Only the groups that hold at least one
                // selected contact are kept.
                var tmpgrp = ServiceData.Reference.lstServicegrp.Where(m => m.ServiceName == imCode).ElementAt(0).ServiceGroup.Where(m => m.Contacts.Where(n => n.IsSelected).Count() > 0);


                // The three lists are parallel. Index i holds the IM code, contact name and group
                // name of one deletion, and every add below keeps the lists the same length.
                var lstContacts = new List<string>();
                var lstGroups = new List<string>();
                var lstIMCodes = new List<string>();
                
                foreach (var grp in tmpgrp)
                {
                    // Groups named all clients or default rm, compared trimmed and
                    // case-insensitively, are only flagged and skipped, so none of their contacts
                    // are collected.
                    if (grp.GroupName.Trim().ToLower() == "all clients")
                    {
                        isAllClientsGroup = true;
                        continue;
                    }
                    else if (grp.GroupName.Trim().ToLower() == "default rm")
                    {
                        isRMGroup = true;
                        continue;
                    }
                    var conts =
                        from contact1 in grp.Contacts
                        where contact1.IsSelected
                        select contact1;
                    foreach (var cont in conts)
                    {
                        lstIMCodes.Add(ServiceData.Reference.FetchIMCode(cont.IM));
                        lstContacts.Add(cont.ContactName);
                        lstGroups.Add(cont.GroupName);
                    }
                }

                // Each selected group adds all of its contacts, not only the selected ones. The
                // group's ServiceName and GroupName are repeated once per contact so that the
                // lists stay aligned.
                var tmpgrpg = ServiceData.Reference.FetchGroupFromService(imCode).Where(m => m.IsSelected);
                foreach (CGroup grp in tmpgrpg)
                {
                    if (grp.GroupName.Trim().ToLower() == "all clients")
                    {
                        isAllClientsGroup = true;
                        continue;
                    }
                    else if (grp.GroupName.Trim().ToLower() == "default rm")
                    {
                        isRMGroup = true;
                        continue;
                    }
                    var conts =
                        from contact1 in grp.Contacts
                        select contact1.ContactName;
                    lstIMCodes.AddRange(Enumerable.Repeat(grp.ServiceName, conts.Count()));
                    lstContacts.AddRange(conts);
                    lstGroups.AddRange(Enumerable.Repeat(grp.GroupName, conts.Count()));
                }

                // The warnings go to da before the empty check. When only protected groups were
                // involved, the user therefore still sees why nothing was deleted.
                if (isAllClientsGroup)
                    if (da != null)
                        da("You cannot delete the contact from All Clients Group.");
                if (isRMGroup)
                    if (da != null)
                        da("You cannot delete the contact from Default RM Group.");

                if (lstContacts.Count == 0) return;

                var imCodes = string.Empty;
                var contactIDs = string.Empty;
                var groupNames = string.Empty;
                // Up to ten contacts go to ch in one call, each list joined with commas. Larger
                // sets are split into calls of at most ten.
                if (lstContacts.Count <= 10)
                {
                    imCodes = string.Join(",", lstIMCodes.ToArray(), 0, lstIMCodes.Count);
                    contactIDs = string.Join(",", lstContacts.ToArray(), 0, lstContacts.Count);
                    groupNames = string.Join(",", lstGroups.ToArray(), 0, lstGroups.Count);
                    if (ch != null)
                        ch(imCodes, contactIDs, groupNames);
                }
                else
                {
                    // start advances together with i, so leftCnt is the number still unsent. With
                    // 23 contacts: i = 0 sends 10, i = 10 has leftCnt 13 and sends 10, and i = 20
                    // has leftCnt 3 and sends 3, for three calls in all. The first batch takes ten
                    // without checking, since this branch only runs with more than ten.
                    int start = 0;
                    for (int i = 0; i < lstContacts.Count; i = i + 10)
                    {
                        if (start == 0)
                        {
                            imCodes = string.Join(",", lstIMCodes.ToArray(), i, 10);
                            contactIDs = string.Join(",", lstContacts.ToArray(), i, 10);
                            groupNames = string.Join(",", lstGroups.ToArray(), i, 10);
                        }
                        else
                        {
                            var leftCnt = lstContacts.Count - start;
                            imCodes = string.Join(",", lstIMCodes.ToArray(), i,
                                (leftCnt <= 10 ? leftCnt : 10));
                            contactIDs = string.Join(",", lstContacts.ToArray(), i,
                                (leftCnt <= 10 ? leftCnt : 10));
                            groupNames = string.Join(",", lstGroups.ToArray(), i,
                                                     (leftCnt <= 10 ? leftCnt : 10));
                        }

                        if (ch != null)
                            ch(imCodes, contactIDs, groupNames);

                        start += 10;
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnutvDelete_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void tvwContacts_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                // With no tree selection, the menu opens only when some service carries its
                // IsSelected flag. In that case the service menu is requested by type name below.
                if (tvwContacts.SelectedItem == null) // if nothing is selected in tree view, then we get null here
                {
                    // count2 stays zero, so the inner check always passes and the menu is
                    // cancelled whenever no service is flagged.
                    int count = (from x in ServiceData.Reference.lstServicegrp where x.IsSelected select x).Count();
                    int count2 = 0;
                    if (count == 0)
                    {
                        if (count2 == 0)
                        {
                            e.Handled = true; // discards opening of context menu ... 
                            return;
                        }
                    }
                }
                // When a service is marked selected but SelectedItem is null, the service menu is
                // shown.
                TreeviewRightClick(tvwContacts.SelectedItem == null ? "Pelralix.Chat.IMService" : tvwContacts.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                RaiseError("tvwContacts_ContextMenuOpening: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
