/*
 * Loads the chat services registered as adapter types in ChatRealTimeFields.Messngers, adds one
 * menu entry per service to several context menus, and signs into the chosen service through a
 * cached adapter instance. LoginIntoClient reads the saved contact, message, alert, conference and
 * group data through chatUtility, hides services named in the failed-login or saved-settings
 * lists, and rebuilds the groups and contacts of each visible service in
 * ServiceData.Reference.lstServicegrp. A copy of the contact list is then bound to the tree, and
 * dispatcher timers refresh the sent and received grids. LoadServices must fill lstMessenger
 * first, because LoginIntoClient takes new service names from it. Static helpers find a service or
 * contact by service, group and contact name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Printing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

using Pelralix.HTMLParser;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;



namespace Pelralix.Chat
{
    public partial class Messenger : UserControl
    {
        /// <summary>
        /// One ServiceStatus per registered adapter type, in registration order, filled by
        /// LoadServices. It is not created at its declaration, so it must be assigned before
        /// LoadServices runs. LoginIntoClient also reads it to name a newly created IMService.
        /// </summary>
        List<ServiceStatus> lstMessenger;
        bool _failedLoginIM;
        /// <summary>
        /// Set to true after a retried login or when the user declines to log off, and to false
        /// only after EndChatEvent has been raised.
        /// </summary>
        bool _isChatLogedin;
        InviteMembers ivm;
        /// <summary>
        /// Keeps every headless sign-in object that Login_Messenger creates, so each one stays
        /// referenced for the life of this control.
        /// </summary>
        List<X_Signin_Headless> status_windows_Mess = new List<X_Signin_Headless>();
        /// <summary>
        /// Static, so every Messenger instance shares one ChatUtility for all file loads and saves.
        /// </summary>
        static ChatUtility chatUtility = new ChatUtility();
        /// <summary>Raised when the user chooses to log off the chat on exit.</summary>
        public event Action<Window> EndChatEvent;
        /// <summary>
        /// LoginIntoClient calls this when the failed-login list hides every service in the contact
        /// list. Answering Yes empties that list and runs LoginIntoClient again. Answering No asks
        /// whether to log off, and a Yes there raises EndChatEvent with the main window.
        /// </summary>
        void FirstTimeLoginAlert()
        {
            if (MessageBox.Show("Chat Login Failed , Do you wish to try again?", "Login Failed", MessageBoxButton.YesNo, MessageBoxImage.Error, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                // With an empty list, the retried LoginIntoClient skips the failed-service filter,
                // so it cannot come back here through that path and recurse.
                ChatRealTimeFields.Login_Failed_IM = new System.Collections.ArrayList();
                _failedLoginIM = false;
                LoginIntoClient();
                // This is set once LoginIntoClient returns, even if that call returned early
                // without binding any contacts.
                _isChatLogedin = true;
            }
            else
            {
                // The log-off question is queued on the dispatcher instead of running inline, so
                // it is shown only after the current call chain, including the calling
                // LoginIntoClient, has returned.
                Dispatcher.BeginInvoke((ThreadStart)(() =>
                {
                    CCustomMessege customMessege = new CCustomMessege("Log off On Exit?", MessegeType.ChatLoginFail, MsgBoxDialogBtnType.YesNo);

                    MessageBoxResult result =
                            customMessege.ShowMsg1();
                    if (result == MessageBoxResult.Yes)
                    {
                        // The event needs at least one subscriber. With none, invoking it throws
                        // NullReferenceException before the flag below is set.
                        EndChatEvent(Application.Current.MainWindow);
                        _isChatLogedin = false;
                    }
                    else
                    {
                        _isChatLogedin = true;
                    }
                }));
            }
        }
        /// <summary>
        /// Each registered type is built through its public parameterless constructor. Its short
        /// name, display name and icon all come from its first MessengerDetail attribute. A type
        /// with no such constructor fails with NullReferenceException, and a type with no attribute
        /// fails with IndexOutOfRangeException. The second loop then adds eight menu items per
        /// service.
        /// </summary>
        private void LoadServices()
        {
            // A null or empty registration list returns before any adapter or menu item is
            // created, so the service menus stay empty.
            if (ChatRealTimeFields.Messngers == null || ChatRealTimeFields.Messngers.Count == 0) return;

            foreach (Type itrMessengerType in ChatRealTimeFields.Messngers)
            {
                Messenger_Interface MessengerAdapter = (Messenger_Interface)itrMessengerType.GetConstructor(Type.EmptyTypes).Invoke(null);
                MessengerAdapter.ShortName = ((MessengerDetail[])itrMessengerType.GetCustomAttributes(typeof(MessengerDetail), false))[0].IMShortName;
                MessengerAdapter.MessengerName = ((MessengerDetail[])itrMessengerType.GetCustomAttributes(typeof(MessengerDetail), false))[0].IMName;
                // The icon is set through the last index, which is the ServiceStatus just added
                // for this type.
                lstMessenger.Add(new ServiceStatus(MessengerAdapter));

                lstMessenger[lstMessenger.Count - 1].IconImage =
                        ((MessengerDetail[])itrMessengerType.GetCustomAttributes(typeof(MessengerDetail), false))[0].getIcon();
            }

            // In below each item click is attached with the event so that the service can be loaded in particular context menu 
            // in corresponding Tree item Context menu or in Services Middle Context menu

            foreach (ServiceStatus Messenger in lstMessenger)
            {
                // Each target menu gets its own MenuItem instance, because a WPF element can have
                // only one logical parent. The Tag carries the ServiceStatus that each click
                // handler casts back. Six of the eight items route to LoginIntoIM_Click, one to
                // ShowOnliePersonal_Check and one to Priority_Click.
                MenuItem MessengerMenuItem = new MenuItem();

                MessengerMenuItem.Header = Messenger.Name;
                MessengerMenuItem.Icon = Messenger.IconImage;
                MessengerMenuItem.Tag = Messenger;
                MessengerMenuItem.Click += new RoutedEventHandler(LoginIntoIM_Click);
                mnuMessenger.Items.Add(MessengerMenuItem);

                // FindResource throws ResourceNotFoundException if the named menu resource is
                // missing from the element or its ancestors.
                MenuItem mnuContact = new MenuItem();
                mnuContact.Header = Messenger.Name;
                mnuContact.Icon = Messenger.IconImage;
                mnuContact.Tag = Messenger;
                mnuContact.Click += new RoutedEventHandler(LoginIntoIM_Click);
                ((MenuItem)tvwContacts.FindResource("MenuAddContact")).Items.Add(mnuContact);

                MenuItem mnuContact2 = new MenuItem();
                mnuContact2.Header = Messenger.Name;
                mnuContact2.Icon = Messenger.IconImage;
                mnuContact2.Tag = Messenger;
                mnuContact2.Click += new RoutedEventHandler(LoginIntoIM_Click);
                ((MenuItem)lvwDetails.FindResource("MenuAddContact")).Items.Add(mnuContact2);

                MenuItem mnuContactGroup = new MenuItem();
                mnuContactGroup.Header = Messenger.Name;
                mnuContactGroup.Icon = Messenger.IconImage;
                mnuContactGroup.Tag = Messenger;
                mnuContactGroup.Click += new RoutedEventHandler(LoginIntoIM_Click);
                ((MenuItem)lvwGroup.FindResource("MenuAddContact")).Items.Add(mnuContactGroup);

                MenuItem mnuContactGroup2 = new MenuItem();
                mnuContactGroup2.Header = Messenger.Name;
                mnuContactGroup2.Icon = Messenger.IconImage;
                mnuContactGroup2.Tag = Messenger;
                mnuContactGroup2.Click += new RoutedEventHandler(LoginIntoIM_Click);
                ((MenuItem)tvwContacts.FindResource("MenuGroupNode")).Items.Add(mnuContactGroup2);

                MenuItem mnuContactGroup3 = new MenuItem();
                mnuContactGroup3.Header = Messenger.Name;
                mnuContactGroup3.Icon = Messenger.IconImage;
                mnuContactGroup3.Tag = Messenger;
                mnuContactGroup3.Click += new RoutedEventHandler(LoginIntoIM_Click);
                ((MenuItem)lvwDetails.FindResource("MenuAddGroup")).Items.Add(mnuContactGroup3);

                // Unlike the entries above, this item toggles the self-online display through its
                // handler instead of starting a login.
                MenuItem mnuShowPersonal = new MenuItem();
                mnuShowPersonal.Header = Messenger.Name;
                mnuShowPersonal.Icon = Messenger.IconImage;
                mnuShowPersonal.Tag = Messenger;
                mnuShowPersonal.Click += new RoutedEventHandler(ShowOnliePersonal_Check);
                ((MenuItem)tvwContacts.FindResource("MenuShowOffline")).Items.Add(mnuShowPersonal);

                MenuItem mnuPriority = new MenuItem();
                mnuPriority.Header = Messenger.Name;
                mnuPriority.Icon = Messenger.IconImage;
                mnuPriority.Tag = Messenger;
                mnuPriority.Click += new RoutedEventHandler(Priority_Click);
                ((MenuItem)tvwContacts.FindResource("MenuPriority")).Items.Add(mnuPriority);
            }
        }

        /// <summary>
        /// The handler passes the clicked service and the item's current IsChecked state to
        /// ShowSelfOnline. A sender that is not a MenuItem makes the cast to null fail with
        /// NullReferenceException.
        /// </summary>
        void ShowOnliePersonal_Check(object sender, EventArgs e)
        {

            MenuItem mnu = sender as MenuItem;
            ServiceStatus serv = (ServiceStatus)mnu.Tag;
            chatUtility.ShowSelfOnline(serv, mnu.IsChecked);


        }
        /// <summary>
        /// The handler passes the item's checked state and the tree's current selection to
        /// PrioritypersonCheck. The selection arrives as null when it is not a CContact.
        /// </summary>
        void Priority_Click(object sender, EventArgs e)
        {
            MenuItem mnu = sender as MenuItem;
            ServiceStatus serv = (ServiceStatus)mnu.Tag;
            chatUtility.PrioritypersonCheck(mnu.IsChecked, tvwContacts.SelectedItem as CContact);

        }
        bool firstIv;
        /// <summary>
        /// Every click creates and shows a new, modeless Windows Forms InviteMembers window centred
        /// on the screen. ivm keeps only the latest one.
        /// </summary>
        private void mnuInviteConference_Click(object sender, RoutedEventArgs e)
        {
            ivm = new InviteMembers();
            ivm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ivm.Show();
        }




        /// <summary>
        /// All six login menu entries that LoadServices creates share this handler.
        /// </summary>
        private void LoginIntoIM_Click(object sender, RoutedEventArgs e)
        {
            LoginIntoServices(sender);
        }

        /// <summary>
        /// Adapters keyed by the short name from MessengerDetail. LoginIntoServices fills it on
        /// first use and reuses it afterwards, so repeated logins to one service share one adapter.
        /// These instances are separate from the adapters held in lstMessenger.
        /// </summary>
        public Dictionary<string, Messenger_Interface> MessengersRef = new Dictionary<string, Messenger_Interface>();
        public Dictionary<string, Messenger_Interface> ToClosemessengerRef = new Dictionary<string, Messenger_Interface>();

        public static ObservableCollection<CCredential> All_Messenger_credentials = new ObservableCollection<CCredential>();


        /// <summary>
        /// Holds only the most recent sign-in. status_windows_Mess keeps all of them.
        /// </summary>
        X_Signin_Headless messengerSignin;

        /// <summary>
        /// If the clicked service's short name is already cached, login starts at once. Otherwise
        /// every registered type is instantiated into the cache and the lookup is tried again. A
        /// short name with no registered type ends with no login and no message.
        /// </summary>
        private void LoginIntoServices(object sender)
        {
            MenuItem mnu = sender as MenuItem;

            ServiceStatus serv = (ServiceStatus)mnu.Tag;
            Messenger_Interface _service = null;
            if (MessengersRef.ContainsKey(serv.ShortName))
            {
                _service = MessengersRef[serv.ShortName];
                Login_Messenger(_service);
                return;
            }
            // Dictionary.Add throws ArgumentException on a key that is already present. This fill
            // therefore relies on distinct short names and on the cache not yet holding any of
            // them.
            foreach (Type itrMessengerType in ChatRealTimeFields.Messngers)
            {
                Messenger_Interface MessengerAdapter = (Messenger_Interface)itrMessengerType.GetConstructor(Type.EmptyTypes).Invoke(null);
                MessengersRef.Add(((MessengerDetail[])itrMessengerType.GetCustomAttributes(typeof(MessengerDetail), false))[0].IMShortName, MessengerAdapter);

            }
            if (MessengersRef.ContainsKey(serv.ShortName))
            {
                _service = MessengersRef[serv.ShortName];
                Login_Messenger(_service);
                return;
            }
        }

        /// <summary>
        /// Wraps the adapter in a new X_Signin_Headless and records it, replacing messengerSignin
        /// while keeping the earlier ones in the list.
        /// </summary>
        private void Login_Messenger(Messenger_Interface _service)
        {
            messengerSignin = new X_Signin_Headless(_service);
            status_windows_Mess.Add(messengerSignin);
        }
         

        // Loading the ContactList DetailsFrom Chat Details
        #region Member Variables for loading the contact list

        bool canLoadtvwContacts, _isGroupLoaded;
        /// <summary>
        /// Static, so all instances share it. Each LoginIntoClient call replaces it with the list
        /// read from file.
        /// </summary>
        public static CContactList AllContactList;
        /// <summary>
        /// The copy that LoginIntoClient binds to the tree, kept separate from AllContactList. Each
        /// login replaces it with a new instance.
        /// </summary>
        public static ObservableCollection<CContactList> AllContactListCategory = new ObservableCollection<CContactList>();
        ObservableCollection<CConference> ConferenceDetails;
        ObservableCollection<CMoveToGroup> MoveToGroupDetails;
        ObservableCollection<CMessageBox> SendMessageDetails;
        ObservableCollection<CNameList> Recieved;
        ObservableCollection<CContactListAlert> Alerts;

        #endregion



        /// <summary>
        /// The steps run in order: load the contact list, hide services that failed or are excluded
        /// by saved settings, and load messages, alerts, conferences and group moves. Next, one
        /// IMService is built per visible IM entry, with its groups, conference group and Pending
        /// group. Last, a copy is bound to the tree and the timed grid refreshes start. Each IM
        /// entry has its own try block, so one bad entry is logged and skipped while the others
        /// still load.
        /// </summary>
        private void LoginIntoClient()
        {
            #region Load all contact name from chat details doc

            // Every chatUtility load and save here uses this same path, built by putting "..\" in
            // front of the startup path, so a change to the location must be made in all of them.
            chatUtility.LoadContactsfromFile(@"..\" + System.Windows.Forms.Application.StartupPath, out AllContactList);
            if (AllContactList == null)
                AllContactList = new CContactList();
            // Entries in Login_Failed_IM are cast to ServiceStatus, so an item of any other type
            // throws InvalidCastException. For example, with IM entries A and B and A listed as
            // failed, B stays visible and loading goes on. With both listed, no entry is visible
            // and the retry prompt is shown.
            if (ChatRealTimeFields.Login_Failed_IM != null && ChatRealTimeFields.Login_Failed_IM.Count > 0)
            {
                if (AllContactList != null && AllContactList.IM != null)
                {
                    foreach (IM_Details IM in AllContactList.IM)
                    {
                        foreach (object failedServices in ChatRealTimeFields.Login_Failed_IM)
                        {
                            if (((ServiceStatus)failedServices).ShortName == IM.ShortName)
                            { IM.CanShow = false; break; }
                        }
                    }
                }
                if (AllContactList == null || AllContactList.IM.Count(x => x.CanShow) == 0)
                {
                    FirstTimeLoginAlert();
                    return;
                }
            }
            // This is the same filter applied to Options_SaveSetting, except that when no service
            // stays visible it returns quietly without any prompt.
            if (ChatRealTimeFields.Options_SaveSetting != null && ChatRealTimeFields.Options_SaveSetting.Count > 0)
            {
                if (AllContactList != null && AllContactList.IM != null)
                {
                    foreach (IM_Details IM in AllContactList.IM)
                    {
                        foreach (object failedServices in ChatRealTimeFields.Options_SaveSetting)
                        {
                            if (((ServiceStatus)failedServices).ShortName == IM.ShortName)
                            { IM.CanShow = false; break; }
                        }
                    }
                }
                if (AllContactList == null || AllContactList.IM.Count(x => x.CanShow) == 0)
                {
                    return;
                }
            }

            SendMessageDetails = chatUtility.LoadSendMessengefromFile(@"..\" + System.Windows.Forms.Application.StartupPath);
            Recieved = chatUtility.LoadRecievedfromFile(@"..\" + System.Windows.Forms.Application.StartupPath);
            Alerts = chatUtility.LoadAlertsfromFile(@"..\" + System.Windows.Forms.Application.StartupPath);

            if (AllContactList == null || AllContactList.IM == null)
                return;

            ConferenceDetails = chatUtility.LoadConferencedetails(@"..\" + System.Windows.Forms.Application.StartupPath);
            MoveToGroupDetails = chatUtility.LoadMoveToGroupdetails(@"..\" + System.Windows.Forms.Application.StartupPath);

            // An entry hidden by either filter is skipped here, so it gets no IMService and no
            // groups.
            foreach (IM_Details details in AllContactList.IM)
            {
                try
                {
                    if (details.CanShow == false) continue;
                    NickName objnickname = new NickName();
                    // For IMtyp "Messenger", an entry needs an account and a nickname record
                    // matching it, with spaces trimmed and case ignored, or it is skipped. For
                    // other types, objnickname stays a blank NickName, and its members are read
                    // only behind "Messenger" checks that short-circuit first.
                    if (ChatRealTimeFields.IMtyp == "Messenger")
                    {
                        if (details.Cred.Account == null)
                            continue;

                        objnickname = AllContactList.CNickname.Where(x => x.ContactName.Trim().ToLower() == details.Cred.Account.Trim().ToLower()).FirstOrDefault();
                        if (objnickname == null) continue;
                        // The matched record takes the account's exact spelling and casing.
                        objnickname.ContactName = details.Cred.Account;
                    }
                    // An existing IMService with the same short name, ignoring case and spaces, is
                    // reused. Otherwise a new one is created and registered. First() throws
                    // InvalidOperationException when lstMessenger has no matching service, and the
                    // per-entry catch then logs it and skips the entry.
                    IMService service = ServiceData.Reference.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == details.ShortName.Trim().ToLower()).FirstOrDefault();

                    if (service == null)
                    {
                        service = new IMService();
                        service.ServiceName = lstMessenger.Where(x => x.ShortName.Trim().ToLower() == details.ShortName.Trim().ToLower()).First().Name;
                        service.ServiceShortName = details.ShortName;

                        if (ChatRealTimeFields.IMtyp.Equals("Messenger"))
                            service.YourNickName = objnickname.CName;

                        service.Destination = details.Port;
                        ServiceData.Reference.lstServicegrp.Add(service);
                    }

                    // Groups are replaced rather than appended to, so running LoginIntoClient
                    // again rebuilds each service's groups from the file data.
                    service.ServiceGroup = new ObservableCollectionEx<CGroup>();
                    if (details.ContactGroup != null)
                    {
                        foreach (ContactGroup grp in details.ContactGroup)
                        {
                            CGroup _grp = new CGroup();
                            _grp.Contacts = new ObservableCollectionEx<CContact>();

                            // Only the exact, case-sensitive value "Y", after trimming, marks a
                            // group as Tiger.
                            if (grp.InvolveTiger != null && grp.InvolveTiger.Trim() == "Y") _grp.IsTiger = true;
                            else _grp.IsTiger = false;

                            _grp.ServiceName = service.ServiceShortName;
                            _grp.IMDetails = details;
                            _grp.GroupName = grp.ContactGroupName;

                            // When the entry has no contacts, every group, including one named
                            // conference, is still added but left empty.
                            if (details.Contact != null)
                            {
                                // A group named conference is filled from ConferenceDetails, using
                                // every conference whose IM matches this entry's short name,
                                // instead of from the entry's contacts.
                                if (grp != null && grp.ContactGroupName != null && grp.ContactGroupName.Trim().ToLower().Equals("conference"))
                                {
                                    foreach (CConference conference in ConferenceDetails)
                                    {
                                        if (conference.IM.Trim().ToLower() == details.ShortName.Trim().ToLower())
                                        {
                                            CContact cont = new CContact { IM = details.ShortName };
                                            // The contact name is the second part of ConfName
                                            // after splitting on the separator. For a ConfName
                                            // made of "x", the separator and "y", the name is "y".
                                            // A ConfName with no separator throws
                                            // IndexOutOfRangeException, and the catch drops the
                                            // rest of this IM entry.
                                            string contactName = conference.ConfName.Split(chatUtility.ConferenceSeperator)[1];
                                            cont.ContactName = contactName;
                                            cont.NickName = contactName;
                                            _grp.Contacts.Add(cont);
                                        }
                                    }

                                    // The continue skips the Add below, so a conference group is
                                    // never added to service.ServiceGroup.
                                    continue;
                                }

                                // Contacts are placed by an exact, case-sensitive match between
                                // the contact's group name and this group's name, so a contact
                                // whose group matches no group is not shown in any.
                                foreach (Contact existingContact in details.Contact)
                                {

                                    if (grp != null && existingContact.ContactGroup == grp.ContactGroupName)
                                    {
                                        CContact cont = new CContact { IM = details.ShortName };
                                        string contactName = existingContact.UserID.Trim();
                                        cont.ContactName = contactName.Trim();

                                        // The display name is the first nickname whose Name
                                        // matches the contact, ignoring case and spaces. A missing
                                        // or blank nickname falls back to the contact name. For
                                        // example, a nickname entry " Bob " with NickName "" gives
                                        // the contact the nickname "Bob".
                                        if (ChatRealTimeFields.IMtyp.Equals("Messenger") && objnickname.Nicknames.Count > 0)
                                        {
                                            string nickName = objnickname.Nicknames.Where(x =>
                                                x.Name != null && x.Name.Trim().ToLower() == contactName.Trim().ToLower()).Select(y => y.NickName).
                                                    FirstOrDefault();
                                            if (nickName == null)
                                                cont.NickName = contactName;
                                            else if (nickName.Trim().Length < 1)
                                                cont.NickName = contactName;
                                            else
                                                cont.NickName = nickName;
                                        }
                                        else
                                            cont.NickName = contactName;

                                        // Alert is set only when exactly one alert matches the
                                        // screen name. With no match or with two matches, it keeps
                                        // its default.
                                        if (ChatRealTimeFields.IMtyp.Equals("Messenger") && Alerts.Count > 0)
                                        {
                                            if (Alerts.Where(x =>
                                                x.ScreenName.Trim().ToLower() == contactName.Trim().ToLower()).Count() == 1)
                                                cont.Alert = true;
                                            if (Alerts.Where(x =>
                                                x.ScreenName.Trim().ToLower() == contactName.Trim().ToLower()).Count() == 1)
                                                cont.Alert = true;
                                        }
                                        // UserId keeps the UserID exactly as stored, while
                                        // ContactName was trimmed.
                                        cont.UserId = existingContact.UserID;

                                        if (ChatRealTimeFields.IMtyp.Equals("Messenger"))
                                        {
                                            // List.Contains compares the trimmed name exactly, so
                                            // block and priority lists match with case taken into
                                            // account.
                                            if (objnickname.BlockPerson != null && objnickname.BlockPerson.Contains(contactName) == true)
                                                cont.IsBlock = true;

                                            if (objnickname.PriorityPerson != null && objnickname.PriorityPerson.Contains(contactName) == true)
                                                cont.IsPriority = true;
                                        }
                                        else
                                        {
                                            cont.IsBlock = true;
                                            cont.IsPriority = true;
                                        }

                                        cont.AccName = details.Cred.Account;

                                        _grp.Contacts.Add(cont);
                                    }
                                }
                            }
                            service.ServiceGroup.Add(_grp);
                        }
                    }

                    // A Pending group is added only for "Messenger" entries that have nicknames
                    // and no group already named pending, ignoring case. It holds every nickname
                    // that is not among the entry's contacts.
                    if (ChatRealTimeFields.IMtyp.Equals("Messenger") && objnickname.Nicknames.Count > 0)
                        if (service.ServiceGroup.Where(x => x.GroupName.Trim().ToLower().Equals("pending")).Count() == 0)
                        {
                            CGroup _grp = new CGroup();
                            _grp.Contacts = new ObservableCollectionEx<CContact>();
                            _grp.IsTiger = true;
                            _grp.ServiceName = service.ServiceShortName;
                            _grp.IMDetails = details;
                            _grp.GroupName = "Pending";

                            foreach (NickNameDetail nname in objnickname.Nicknames)
                            {
                                string contactName = nname.Name;
                                // For example, with nicknames "alice" and "bob" and one contact
                                // with UserID "Alice", only "bob" goes into Pending. A null
                                // contact list throws ArgumentNullException here, which the
                                // per-entry catch logs.
                                if (details.Contact.Where(x => x.UserID.Trim().ToLower() == contactName.Trim().ToLower()).Count() > 0) continue;
                                // The empty-name check comes after the contact check, so an empty
                                // name is compared first and then skipped.
                                if (nname.Name.Length == 0) continue;
                                CContact cont = new CContact { IM = details.ShortName };
                                cont.ContactName = nname.Name;

                                if (ChatRealTimeFields.IMtyp.Equals("Messenger") && objnickname.Nicknames.Count > 0)
                                {
                                    string nickName = objnickname.Nicknames.Where(x =>
                                        x.Name != null && x.Name.Trim().ToLower() == contactName.Trim().ToLower()).Select(y => y.NickName).
                                            FirstOrDefault();
                                    if (nickName == null)
                                        cont.NickName = contactName;
                                    else if (nickName.Trim().Length < 1)
                                        cont.NickName = contactName;
                                    else
                                        cont.NickName = nickName;
                                }
                                else
                                    cont.NickName = contactName;

                                if (ChatRealTimeFields.IMtyp.Equals("Messenger") && Alerts.Count > 0)
                                {
                                    if (Alerts.Where(x =>
                                        x.ScreenName.Trim().ToLower() == contactName.Trim().ToLower()).Count() == 1)
                                        cont.Alert = true;
                                    if (Alerts.Where(x =>
                                        x.ScreenName.Trim().ToLower() == contactName.Trim().ToLower()).Count() == 1)
                                        cont.Alert = true;
                                }
                                // For Pending contacts, UserId is the nickname's Name, because no
                                // stored contact exists for them.
                                cont.UserId = nname.Name;

                                if (ChatRealTimeFields.IMtyp.Equals("Messenger"))
                                {
                                    if (objnickname.BlockPerson != null && objnickname.BlockPerson.Contains(contactName) == true)
                                        cont.IsBlock = true;

                                    if (objnickname.PriorityPerson != null && objnickname.PriorityPerson.Contains(contactName) == true)
                                        cont.IsPriority = true;
                                }
                                else
                                {
                                    cont.IsBlock = true;
                                    cont.IsPriority = true;
                                }

                                cont.AccName = details.Cred.Account;

                                _grp.Contacts.Add(cont);
                            }
                            service.ServiceGroup.Add(_grp);
                        }
                }
                catch (Exception ex)
                {
                    // The error is logged and the loop moves on to the next IM entry.
                    Pelralix.TradeTiger.Global.ExceptionUtility.LogError(Pelralix.TradeTiger.Global.ExceptionUtility.FormatException(ex));
                }
            }

            #endregion

            if (AllContactList == null || AllContactList.IM == null)
                return;
            // The tree gets a copy made by CContactList.Copy, not AllContactList itself.
            AllContactListCategory = CContactList.Copy(AllContactList);

            try
            {
                // The Binding object, with the copy as its Source, is stored as the tree's
                // DataContext value.
                Binding binding = new Binding();
                binding.Source = AllContactListCategory;
                tvwContacts.DataContext = binding;
                canLoadtvwContacts = true;

                imgAddressBook.IsEnabled = true;

                GetSendUpdates();
                // The counter is reset before the received-message refresh, so the first match
                // uses the base content string with no number after it.
                _irecieveMessage = 0;
                GetRecieveUpdates();

            }
            catch (Exception ex)
            {
                // Any failure while binding or starting the refreshes is shown to the user with
                // the full exception text, and the method then returns.
                MessageBox.Show(ex.ToString());
            }

        }
        /// <summary>
        /// Stays 0 until the first tick of the sent-grid timer, then becomes 1.
        /// </summary>
        int _isend = 0;
        /// <summary>
        /// Binds grdSent to Recieved and then rebinds it on a DispatcherTimer. Ticks run on the UI
        /// thread, and the interval is ChatAccessUpdateInterval seconds, so a value of 30 gives a
        /// refresh every 30 seconds. A null or mismatched Recieved leaves the grid untouched and
        /// starts no timer.
        /// </summary>
        private void GetSendUpdates()
        {
            try
            {
                if (Recieved == null) return;
                if (Recieved.Count == 11)
                {

                    grdSent.ItemsSource = Recieved;
                    var myTimer = new System.Windows.Threading.DispatcherTimer();

                    myTimer.Tick += new EventHandler(delegate(object s, EventArgs a)
                    {
                        try
                        {
                            // Stopping first and restarting after the work starts each countdown
                            // when the tick finishes. The interval is read again, so a changed
                            // ChatAccessUpdateInterval applies from the next restart.
                            myTimer.Stop();


                            // Clearing to null first makes the next line a real change, so the
                            // grid reloads even though the same collection is assigned again.
                            grdSent.ItemsSource = null;

                            if (_isend != 0)
                            {
                                grdSent.ItemsSource = Recieved;
                            }
                            else
                            {
                                grdSent.ItemsSource = Recieved;
                                _isend = 1;


                            }
                        }
                        catch (Exception ex)
                        {
                        }

                        myTimer.Interval = new TimeSpan(0, 0, ChatRealTimeFields.ChatAccessUpdateInterval);
                        myTimer.Start();
                    });

                    myTimer.Interval = new TimeSpan(0, 0, ChatRealTimeFields.ChatAccessUpdateInterval);
                    myTimer.Start();
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.ExceptionUtility.LogError(Pelralix.TradeTiger.Global.ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Alternates on each call. When _isUpdate is false, ChatAlerts are copied into new
        /// ContactListAlert objects and written through InsertUpdateChatAlerts. For example, the
        /// first call writes and sets the flag, the second only clears it, and the third writes
        /// again.
        /// </summary>
        void AutoUpdatesStart()
        {
            if (_isUpdate == false)
            {
                List<ContactListAlert> _alert = (from chatAlerts in AllContactList.ChatAlerts
                                                 select new ContactListAlert()
                {
                    ScreenName = chatAlerts.ScreenName,
                    SNo = chatAlerts.SNo

                }).ToList();

                Parallel.Invoke(() => chatUtility.InsertUpdateChatAlerts(true, _alert), () => chatUtility.InsertUpdateChatAlerts(true, _alert), () => chatUtility.InsertUpdateChatAlerts(true, _alert));
            }
            _isUpdate = !_isUpdate;
        }

        bool _isUpdate;
        int _irecieveMessage;
        /// <summary>
        /// Reads the received messages from file again, separately from the Recieved field.
        /// Messages whose trimmed, lowercased Content equals the marker string, with
        /// _irecieveMessage appended when it is not 0, get the alert text. For example, a counter
        /// of 2 matches a Content of " {SQUARE2 ".
        /// </summary>
        private void GetRecieveUpdates()
        {
            try
            {
                var recievemessages = chatUtility.LoadRecievedfromFile(@"..\" + System.Windows.Forms.Application.StartupPath);
                var messages = recievemessages.Where(x => x.Content.Trim().ToLower() == "{square" + (_irecieveMessage == 0 ? string.Empty : "" + _irecieveMessage)).ToList();

                int _recordsLimit = ChatRealTimeFields.IrecordLimit;

                if (_irecieveMessage == 0)
                    messages = recievemessages.Where(x => x.Content.Trim().ToLower() == "{square").ToList();
                else
                {
                    messages = recievemessages.Where(x => x.Content.Trim().ToLower() == "{square" + _irecieveMessage).ToList();
                }
                if (messages.Count > 0)
                {
                    foreach (var item in messages)
                    {
                        // Only the objects in memory change here. Nothing is written back to the
                        // file.
                        item.Content = ChatRealTimeFields.AlertMessage;
                    }
                }
                else
                {
                    // With no matching message, a timer waits one interval and then calls
                    // SaveMessege with null. Stop comes after the save, so a failing save keeps
                    // the timer running and retrying every interval.
                    var myTimer1 = new System.Windows.Threading.DispatcherTimer();
                    myTimer1.Tick += new EventHandler(delegate(object s, EventArgs a)
                    {
                        try
                        {
                            chatUtility.SaveMessege(@"..\" + System.Windows.Forms.Application.StartupPath, null);
                            myTimer1.Stop();

                        }
                        catch (Exception ex)
                        {
                        }
                    });

                    myTimer1.Interval = new TimeSpan(0, 0, ChatRealTimeFields.ChatAccessUpdateInterval);
                    myTimer1.Start();
                }

                // The grid stays empty until the first tick below fills it.
                grdReceived.ItemsSource = null;
                var myTimer = new System.Windows.Threading.DispatcherTimer();

                myTimer.Tick += new EventHandler(delegate(object s, EventArgs a)
                {
                    try
                    {
                        // This two-second pause runs on the UI thread, so input is not handled
                        // while it lasts.
                        Thread.Sleep(2000);

                        // Each tick assigns the list that was read when this method ran. The file
                        // is not read again on later ticks.
                        grdReceived.ItemsSource = recievemessages;


                        myTimer.Stop();

                    }
                    catch (Exception ex)
                    {
                    }

                    myTimer.Interval = new TimeSpan(0, 0, ChatRealTimeFields.ChatAccessUpdateInterval);
                    myTimer.Start();
                });

                myTimer.Interval = new TimeSpan(0, 0, ChatRealTimeFields.ChatAccessUpdateInterval);
                myTimer.Start();
            }
            catch (Exception ex)
            {
                // An empty entry is logged before the formatted exception.
                Pelralix.TradeTiger.Global.ExceptionUtility.LogError("");
                Pelralix.TradeTiger.Global.ExceptionUtility.LogError(Pelralix.TradeTiger.Global.ExceptionUtility.FormatException(ex));
            }
        }


        #region Common functions to return Service , Group , Contact
        // The First Value is the Service name , second is the group name and third is the contact name
        public static IMService GetPerson(string IM, string groupName, string contactName)
        {
            // Returns the service, not the contact, when the named contact exists in a group with
            // the given name. All names are compared trimmed and case-insensitively. The result is
            // null when the service, group or contact is missing, and a null argument throws
            // NullReferenceException.
            IMService objIM = ServiceData.Reference.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IM.Trim().ToLower()).FirstOrDefault();
            if (objIM == null) return null;
            foreach (CGroup grp in objIM.ServiceGroup)
            {
                if (grp.GroupName.Trim().ToLower() != groupName.Trim().ToLower()) continue;
                foreach (CContact cont in grp.Contacts)
                    if (cont.ContactName.Trim().ToLower() == contactName.Trim().ToLower())
                        return objIM;
            }
            return null;
        }
        public static CContact GetContact(string IM, string groupName, string contactName)
        {

            // Uses the same search as GetPerson but returns the first matching CContact. Every
            // group with the matching name is searched in order.
            IMService objIM = ServiceData.Reference.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IM.Trim().ToLower()).FirstOrDefault();
            if (objIM == null) return null;
            foreach (CGroup grp in objIM.ServiceGroup)
            {
                if (grp.GroupName.Trim().ToLower() != groupName.Trim().ToLower()) continue;
                foreach (CContact cont in grp.Contacts)
                    if (cont.ContactName.Trim().ToLower() == contactName.Trim().ToLower())
                        return cont;
            }
            return null;
        }

        #endregion


        public static string OldGroup;


        public static ObservableCollection<CNameList> lstFiltering = new ObservableCollection<CNameList>();
        public static ObservableCollection<CNameList> lstFiltering1 = new ObservableCollection<CNameList>();

        #region Drag n Drop between chat list view
        Point myStartPoint = new Point();



        /// <summary>
        /// The else belongs to the inner if. A press in lvwDetails therefore disables lvwGroup, any
        /// other ListView enables it, and a source that is not a ListView leaves it unchanged.
        /// </summary>
        private void MouseDown_Selection(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListView lv = e.Source as ListView;
                if (lv != null)
                    if (lv.Name.Trim() == lvwDetails.Name)
                        lvwGroup.IsEnabled = false;
                    else lvwGroup.IsEnabled = true;
                // Runs lvwDetails_SelectionChanged directly with a placeholder sender and empty
                // added and removed lists, so its work happens on every press even when the
                // selection has not changed. Exceptions from either step are swallowed.
                lvwDetails_SelectionChanged(new object(), new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new string[0], new string[0]));
            }
            catch (Exception) { }
        }
        #endregion
    }
}
