/*
 * Covers the contact, group and call-history side of the Messenger control. On construction it
 * registers the IM service and its default groups with the shared ServiceData.Reference store,
 * builds four in-memory call tables bound to grids, loads a grouped news list and maps keyboard
 * gestures to routed commands. Contact edits look up groups and contacts in that store by trimmed,
 * usually lower-cased names, and several of them finish by calling lvwGroup_SelectionChanged with
 * null arguments so the group view picks up the change. Research-call records arrive as strings,
 * are parsed into the table whose TableName matches, and can be written to a file as tab-separated
 * text. Each method catches its own exceptions and reports them as text through RaiseError, so
 * callers get a false or empty result instead of an exception.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using System.Windows.Forms.Integration;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
using Pelralix.HTMLParser;
using System.Linq;
using System.Collections.Generic;


namespace Pelralix.Chat
{
    public partial class Messenger : UserControl
    {

        /// <summary>
        /// The four events use custom accessors that add or remove the handler on a backing
        /// delegate field. Subscribers are therefore called wherever that field is invoked, not by
        /// any code in this file.
        /// </summary>
        public event OnConnectionHandler OnConnectionPreference
        {
            add { this.dk += value; }
            remove { this.dk -= value; }


        }

        public event OnArchiveSettingsHandler OnArchiveSettings
        {
            add { this.dl += value; }
            remove { this.dl -= value; }
        }

        public event OnBlockUnBlockContactHandler OnBlockUnblockContact
        {
            add { this.dm += value; }
            remove { this.dm -= value; }
        }

        public event OnSendSMSHandler OnSendSMSClick
        {
            add { this.dn += value; }
            remove { this.dn -= value; }
        }

        bool IsMsgrClicked = true;

        /// <summary>
        /// The signed-in user's state, set by the messenger window through SetLogin.
        /// </summary>
        private CLogin login = null;

        /// <summary>
        /// These four tables stay null until CreateTableCallHistory runs. The clear, add and export
        /// methods below skip a null table, so they work before the tables exist or after their
        /// creation has failed.
        /// </summary>
        DataTable dtCallSent, dtCallReceived, dtSqrOffSent, dtSqrOffReceived;
        /// <summary>
        /// Holds the fixed news items from LoadNews. Its default collection view is grouped by
        /// GroupName, so any binding that uses the default view shows a header for each group.
        /// </summary>
        ObservableCollectionEx<CNews> myList;
        List<string> lstStatus;
        /// <summary>
        /// Created on first use by PlayFlash and released by StopFlash. The next PlayFlash after a
        /// stop therefore builds a new player.
        /// </summary>
        FlashAxControl flashPlayer;

        /// <summary>
        /// Only stores the value. The DataContext picks it up when LoadLoginStaus next runs, which
        /// happens in UserControl_Loaded. Bindings see the login only if it is assigned before the
        /// control loads, or if LoadLoginStaus is called again.
        /// </summary>
        public CLogin SetLogin
        {
            set
            {
                login = value;
            }
        }


        /// <summary>
        /// InitializeComponent must run first, because LoadDetails reaches named elements such as
        /// the grids, cboStatus and cboThemes. The login is still null at this point, so the
        /// DataContext set during LoadDetails is null until the Loaded handler runs.
        /// </summary>
        public Messenger()
        {
            InitializeComponent();
            // Reports any exception that escapes this control's dispatcher. The handler does not
            // set Handled, so the dispatcher's normal handling of the exception still follows.
            this.Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
            LoadDetails();
            
            InitializeRCommand();
        }

        void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Concatenates the inner exception, which shows as an empty string when there is none,
            // with the outer exception's stack trace.
            this.RaiseError("Chat: Dispatcher_UnhandledException: " + e.Exception.InnerException + "-->" + e.Exception.StackTrace);
        }
        

        /// <summary>
        /// Maps Ctrl+Shift+A to the add-contact command, F1 to buy and F2 to sell. A gesture fires
        /// only where a command binding for that routed command is in scope.
        /// </summary>
        private void InitializeRCommand()
        {

            try
            {
                ModifierKeys mod = ModifierKeys.Control | ModifierKeys.Shift;

                KeyGesture k = new KeyGesture(Key.A, mod);
                AddContactRoutedCommand.InputGestures.Add(k);

                KeyGesture k1 = new KeyGesture(Key.F1);
                BuyRoutedCommand.InputGestures.Add(k1);

                KeyGesture k2 = new KeyGesture(Key.F2);
                SellRoutedCommand.InputGestures.Add(k2);

            }
            catch (Exception ex)
            {
                this.RaiseError("InitializeRCommand: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        public void ShowOfflineCommand(object sender,ExecutedRoutedEventArgs e)
        {
            // Flips the menu item's check state. Whatever reads or binds IsChecked sees the new
            // value. AddContact gets the show-offline option for new contacts from
            // GetShowOfflineContactOption.
            this.mnuShowOffline.IsChecked = !this.mnuShowOffline.IsChecked;

        }
        /// <summary>
        /// This and the other CanExecute handlers enable a command only when the routed event's
        /// source is a Control. A source that is not a Control, or a null source, leaves the
        /// command disabled.
        /// </summary>
        public void CanExecuteShowOfflineCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            Control target = e.Source as Control;
            if (target == null)
            {
                e.CanExecute = false;
            }
            else
              e.CanExecute = true;
        }
        public void SignOutCommand(object sender, ExecutedRoutedEventArgs e)
        {

        }
        public void CanExecuteSignOutCommand(object sender, CanExecuteRoutedEventArgs e)
        {

        }
        public void AddContactCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Reuses the Add Contact button handler, passing null for both the sender and the
            // event args. That handler must not read either argument.
            btnAddContact_Click_1(null, null);
        }
        public void CanExecuteAddContactCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            Control target = e.Source as Control;
            if (target == null)
            {
                e.CanExecute = false;
            }
            else
             e.CanExecute = true;

        }
        public void BuyCommand(object sender, ExecutedRoutedEventArgs e)
        {

        }
        public void CanExecuteBuyCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            Control target = e.Source as Control;
            if (target == null)
            {
                e.CanExecute = false;
            }
            else
                e.CanExecute = true;
        }

        public void SellCommand(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void CanExecuteSellCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            Control target = e.Source as Control;
            if (target == null)
            {
                e.CanExecute = false;
            }
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Each loader has its own try/catch, so a failure in one step is reported and the later
        /// steps still run. The outer catch only sees exceptions that escape those handlers.
        /// </summary>
        private void LoadDetails()
        {
            try
            {
                LoadGroup();
                LoadNews();
                LoadStatus();
                LoadLoginStaus();
                CreateTableCallHistory();
                LoadThemes();
            }
            catch (Exception ex)
            {
                this.RaiseError("LoadDetails: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the current login into the DataContext for the control's bindings. During the
        /// constructor the login is still null. The call from UserControl_Loaded sets whatever
        /// SetLogin stored.
        /// </summary>
        private void LoadLoginStaus()
        {

            try
            {
                this.DataContext = login;

            }
            catch (Exception ex)
            {
                this.RaiseError("LoadLoginStaus: " + ex.Message + "-->" + ex.StackTrace);
            }

        }

        /// <summary>
        /// The sent-call table has an Action column that the received-call table lacks. The two
        /// square-off tables share one schema. The TableName values set here are the keys that
        /// AddResearchCalls and ExporttoExcel match on, so renaming a table changes which name
        /// callers must pass.
        /// </summary>
        private void CreateTableCallHistory()
        {
            try
            {
                dtCallSent = new DataTable("CallSent");
                dtCallSent.Columns.Add("MsgID", typeof(string));
                dtCallSent.Columns.Add("MsgDate", typeof(string));
                dtCallSent.Columns.Add("FriendID", typeof(string));
                dtCallSent.Columns.Add("OrderType", typeof(string));
                dtCallSent.Columns.Add("Exchange", typeof(string));
                dtCallSent.Columns.Add("Scrip", typeof(string));
                // Price, Target1, Target2 and StopLoss are decimal columns. AddResearchCalls
                // parses text into them and leaves a cell empty when the text is not a number.
                dtCallSent.Columns.Add("Price", typeof(decimal));
                dtCallSent.Columns.Add("Target1", typeof(decimal));
                dtCallSent.Columns.Add("Target2", typeof(decimal));
                dtCallSent.Columns.Add("StopLoss", typeof(decimal));
                dtCallSent.Columns.Add("Action", typeof(string));
                dtCallSent.Columns.Add("Msg", typeof(string));
                grdSent.DataSource = dtCallSent;

                dtCallReceived = new DataTable("CallReceived");
                dtCallReceived.Columns.Add("MsgID", typeof(string));
                dtCallReceived.Columns.Add("MsgDate", typeof(string));
                dtCallReceived.Columns.Add("FriendID", typeof(string));
                dtCallReceived.Columns.Add("OrderType", typeof(string));
                dtCallReceived.Columns.Add("Exchange", typeof(string));
                dtCallReceived.Columns.Add("Scrip", typeof(string));
                dtCallReceived.Columns.Add("Price", typeof(decimal));
                dtCallReceived.Columns.Add("Target1", typeof(decimal));
                dtCallReceived.Columns.Add("Target2", typeof(decimal));
                dtCallReceived.Columns.Add("StopLoss", typeof(decimal));
                dtCallReceived.Columns.Add("Msg", typeof(string));
                grdReceived.DataSource = dtCallReceived;

                dtSqrOffSent = new DataTable("SqrOffSent");
                dtSqrOffSent.Columns.Add("MsgID", typeof(string));
                dtSqrOffSent.Columns.Add("MsgDate", typeof(string));
                dtSqrOffSent.Columns.Add("FriendID", typeof(string));
                dtSqrOffSent.Columns.Add("Exchange", typeof(string));
                dtSqrOffSent.Columns.Add("Scrip", typeof(string));
                dtSqrOffSent.Columns.Add("Price", typeof(decimal));
                dtSqrOffSent.Columns.Add("OrderType", typeof(string));
                dtSqrOffSent.Columns.Add("Msg", typeof(string));
                grdSqSent.DataSource = dtSqrOffSent;

                // Clone copies the columns but no rows. The rename is required because the clone
                // keeps the name SqrOffSent. Without it, a lookup for SqrOffSent would find
                // dtSqrOffSent first, and no lookup would ever reach this table.
                dtSqrOffReceived = dtSqrOffSent.Clone();
                dtSqrOffReceived.TableName = "SqrOffReceived";
                grdSqReceived.DataSource = dtSqrOffReceived;

            }
            catch (Exception ex)
            {
                this.RaiseError("CreateTableCallHistory: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadLoginStaus();
        }

        /// <summary>
        /// Registers the service for the current UserInfo.LoginID and then creates the default
        /// groups. Advisors get five client groups, and every other user type gets a single Friends
        /// group.
        /// </summary>
        private void LoadGroup()
        {
            try
            {

                ServiceData.Reference.AddService("Pelralix", "sski", UserInfo.LoginID, "1");

                if (UserInfo.UserType == Constants.UserType.Advisor)
                {
                    ServiceData.Reference.AddGroupInIM("Pelralix", "sski", "All Clients");
                    ServiceData.Reference.AddGroupInIM("Pelralix", "sski", "Intraday");
                    ServiceData.Reference.AddGroupInIM("Pelralix", "sski", "Long-Term");
                    ServiceData.Reference.AddGroupInIM("Pelralix", "sski", "Mid-Term");
                    ServiceData.Reference.AddGroupInIM("Pelralix", "sski", "Short-Term");
                }
                else
                    ServiceData.Reference.AddGroupInIM("Pelralix", "sski", "Friends");
                
             

            }
            catch (Exception ex)
            {
                this.RaiseError("LoadLoginStaus: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies the sort order at three levels of the shared default views. Services are sorted
        /// by DisplayNo, groups by GroupName, and contacts by Status and then CntNickName. Each
        /// level has its own try/catch, so a failure in one group is reported and the remaining
        /// groups are still sorted.
        /// </summary>
        public void RefreshTreeview()
        {
            try
            {
                ICollectionView item = CollectionViewSource.GetDefaultView(ServiceData.Reference.lstServicegrp);
                item.SortDescriptions.Add(new SortDescription("DisplayNo", ListSortDirection.Ascending));

                foreach (IMService group in item)
                {
                    try
                    {
                        ICollectionView childItem = CollectionViewSource.GetDefaultView(group.ServiceGroup);
                        childItem.SortDescriptions.Add(new SortDescription("GroupName", ListSortDirection.Ascending));

                        foreach (CGroup groups in childItem)
                        {
                            try
                            {
                                ICollectionView subChildItem = CollectionViewSource.GetDefaultView(groups.Contacts);
                                subChildItem.SortDescriptions.Add(new SortDescription("Status", ListSortDirection.Ascending));
                                subChildItem.SortDescriptions.Add(new SortDescription("CntNickName", ListSortDirection.Ascending));
                            }
                            catch (Exception exx)
                            {
                                RaiseError("RefreshTreeview [FOR2]: " + exx.Message + "-->" + exx.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseError("RefreshTreeview [FOR]: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("RefreshTreeview [FOR]: " + ex.Message + "-->" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Runs on the UI thread through a synchronous Dispatcher.Invoke, so it can be called from
        /// a background thread and returns only after the refresh. Refreshing the service's group
        /// view re-applies that view's sorting and grouping. Only the IM argument is read.
        /// </summary>
        public void RefreshTreeview(string IM, string groupName)
        {
            try
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        ICollectionView lvIM = CollectionViewSource.GetDefaultView(ServiceData.Reference.FetchGroupFromService(IM));
                        lvIM.Refresh();
                    }));

            }
            catch (Exception ex)
            {
                this.RaiseError("RefreshTreeview(groupName) : " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// A null group returns without doing anything. Otherwise the group's contacts get the same
        /// Status-then-nickname sort that the full refresh applies.
        /// </summary>
        public void RefreshTreeview(CGroup group)
        {

            try
            {
                if (group == null)
                    return;
                ICollectionView node = CollectionViewSource.GetDefaultView(group.Contacts);
                node.SortDescriptions.Add(new SortDescription("Status", ListSortDirection.Ascending));
                node.SortDescriptions.Add(new SortDescription("CntNickName", ListSortDirection.Ascending));
            }
            catch (Exception ex)
            {
                this.RaiseError("RefreshTreeview(group) : " + ex.Message + "-->" + ex.StackTrace);
            }

        }

        private void LoadNews()
        {
            try
            {
                // Each group of items ends with an empty entry, a "Read More..." entry and, in
                // most groups, another empty entry. These act as spacing and a link line in the
                // grouped list. The groups appear in the order they are first met, because no sort
                // is set on the view.
                myList = new ObservableCollectionEx<CNews>
                { 
                //Must Know
                new CNews(){NewsContent = "Max India to consider preferential issue", GroupName = "Must Know News"},
                new CNews(){NewsContent = "Ruchi Soya plans Rs150 crore investments in palm plantation", GroupName = "Must Know News"},
                new CNews(){NewsContent = "Sensex follows global cues", GroupName = "Must Know News"},
                new CNews(){NewsContent = "Chettinad Cement eyes capacity expansion", GroupName = "Must Know News"},
                new CNews(){NewsContent = "Bloom: GM, Chrysler in better than expected shape- WSJ", GroupName = "Must Know News"},
                new CNews(){NewsContent = "", GroupName = "Must Know News"},
                new CNews(){NewsContent = "Read More...", GroupName = "Must Know News"},
              new CNews(){NewsContent = "", GroupName = "Must Know News"},


                //All News
                new CNews(){NewsContent = "Max India to consider preferential issue", GroupName = "All News"},
                 new CNews(){NewsContent = "Chettinad Cement eyes capacity expansion", GroupName = "All News"},
                 new CNews(){NewsContent = "Bloom: GM, Chrysler in better than expected shape- WSJ", GroupName = "All News"},
                 new CNews(){NewsContent = "Sensex follows global cues", GroupName = "All News"},
                    new CNews(){NewsContent = "", GroupName = "All News"},
                     new CNews(){NewsContent = "Read More...", GroupName = "All News"},
              new CNews(){NewsContent = "", GroupName = "All News"},

                //Real Time News 
                new CNews(){NewsContent = "ANALYSIS - Madoff case to test Luxembourg fund rules", GroupName = "Real Time News"},
                new CNews(){NewsContent = "IMF sees fragile global recovery, no double-dip", GroupName = "Real Time News"},
                new CNews(){NewsContent = "Bloom: GM, Chrysler in better than expected shape - WSJ", GroupName = "Real Time News"},
                  new CNews(){NewsContent = "", GroupName = "Real Time News"},
                     new CNews(){NewsContent = "Read More...", GroupName = "Real Time News"},
              new CNews(){NewsContent = "", GroupName = "Real Time News"},
		
                //Events News 
                new CNews(){NewsContent = "Ruchi Soya plans Rs150 crore investments in palm plantation", GroupName = "Events"},
                new CNews(){NewsContent = "Max India to consider preferential issue", GroupName = "Events"},
                new CNews(){NewsContent = "Bloom: GM, Chrysler in better than expected shape- WSJ", GroupName = "Events"},
                  new CNews(){NewsContent = "", GroupName = "Events"},
                      new CNews(){NewsContent = "Read More...", GroupName = "Events"},
                new CNews(){NewsContent = "", GroupName = "Events"},

                //Other
                new CNews(){NewsContent = "ANALYSIS - Madoff case to test Luxembourg fund rules", GroupName = "Other News"},
                new CNews(){NewsContent = "IMF sees fragile global recovery, no double-dip", GroupName = "Other News"},
                  new CNews(){NewsContent = "", GroupName = "Other News"},
                      new CNews(){NewsContent = "Read More...", GroupName = "Other News"},
               new CNews(){NewsContent = "", GroupName = "Other News"},

                new CNews(){NewsContent = "Chettinad Cement eyes capacity expansion", GroupName = "Corporate Earnings"},
                new CNews(){NewsContent = "ANALYSIS - Madoff case to test Luxembourg fund rules", GroupName = "Corporate Earnings"},
                new CNews(){NewsContent = "Ruchi Soya plans Rs150 crore investments in palm plantation", GroupName = "Corporate Earnings"},

                  new CNews(){NewsContent = "", GroupName = "Corporate Earnings"},
                      new CNews(){NewsContent = "Read More...", GroupName = "Corporate Earnings"},
             
                        };

                var view = CollectionViewSource.GetDefaultView(myList);

                // Grouping is set on the default view, so it applies to every binding that uses
                // myList without its own CollectionViewSource.
                view.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
            }
            catch (Exception ex)
            {
                this.RaiseError("LoadNews: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void LoadStatus()
        {
            try
            {
                // Selects the first status option when the control starts.
                cboStatus.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                this.RaiseError("LoadStatus: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void LoadThemes()
        {
            try
            {
                cboThemes.Items.Clear();
            }
            catch (Exception ex)
            {
                this.RaiseError("LoadThemes: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Every catch block in this file reports through here. When ca is null the message is
        /// dropped, and nothing is rethrown to the caller.
        /// </summary>
        private void RaiseError(string message)
        {
            if (ca != null)
                ca(message);
        }

        /// <summary>
        /// Builds a new contact record with Blocked set to "no" and Accepted set to "Y", and takes
        /// the current show-offline option. Returns false only when the store call throws. The
        /// finally block refreshes the group view whether or not the add succeeded.
        /// </summary>
        public bool AddContact(string IM, string IMShortName, string contact, string groupName, string nickName, string status)
        {
            bool WENT = false;
            try
            {
                // The IM and IMShortName arguments pick the service. The contact's own IM field is
                // set to the fixed service name in lower case.
                ServiceData.Reference.AddContactinGroup(IM, IMShortName, groupName,

                            new CContact()
                            {
                                ContactName = contact,
                                Blocked = "no",
                                GroupName = groupName,
                                NickName = nickName,
                                Accepted = "Y",
                                Status = status,
                                IM = "Pelralix".ToLower(),
                                ShowOffline = this.GetShowOfflineContactOption()

                            }
                     );
                WENT = true;


            }
            catch (Exception ex)
            {
                this.RaiseError("AddContact(contact): " + ex.Message + "-->" + ex.StackTrace);
                WENT = false;
            }
            finally
            {
                lvwGroup_SelectionChanged(null, null);
            }
            return WENT;
        }

        /// <summary>
        /// The group name is lower-cased before it is passed to the store. The contact object
        /// itself is handed over, so later changes to it by the caller affect the stored entry.
        /// </summary>
        public bool AddContact(CContact e)
        {
            bool WENT = false;
            try
            {
                ServiceData.Reference.AddContactinGroup("Pelralix", "sski", e.GroupName.ToLower(), e);
                WENT = true;
            }
            catch (Exception ex)
            {
                this.RaiseError("AddContact: " + ex.Message + "-->" + ex.StackTrace);
                WENT = false;
            }
            finally
            {
                lvwGroup_SelectionChanged(null, null);
            }
            return WENT;
        }

        public void EditContact(string IM, CContact oldContact, CContact newContact)
        {
            try
            {
                // Both the stored and the given group names are trimmed and lower-cased, so "
                // Intraday " matches "intraday". These LINQ queries are lazy: each Count or
                // ElementAt call runs the filter again over the current groups.
                var lstGrp = from grp in ServiceData.Reference.FetchGroupFromService(IM) where grp.GroupName.Trim().ToLower().Equals(oldContact.GroupName.Trim().ToLower()) select grp;
                if (lstGrp.Count() > 0)
                {
                    // When the group does not change, only the contact name is updated, on a clone
                    // of the stored entry. Other fields of newContact are not copied in this
                    // branch.
                    if (oldContact.GroupName.Trim().ToLower().Equals(newContact.GroupName.Trim().ToLower()))
                    {
                        var cnt = from contact in lstGrp.ElementAt(0).Contacts where contact.ContactName.Trim().ToLower().Equals(oldContact.ContactName.Trim().ToLower()) select contact;
                        if (cnt.Count() > 0)
                        {
                            CContact cc = (CContact)cnt.ElementAt(0).Clone();
                            cc.ContactName = newContact.ContactName;
                            lstGrp.ElementAt(0).EditContact(cc);
                            RefreshTreeview(IM, cc.GroupName);
                        }
                    }
                    else
                    {
                        //Check If group exists or not, if not create it first then edit contact

                        var lstNewGrp = from lg in ServiceData.Reference.FetchGroupFromService(IM) where lg.GroupName.Trim().ToLower().Equals(newContact.GroupName.Trim().ToLower()) select lg;

                        // When no group has the new name yet, the store's AddContactinGroup is
                        // given the trimmed group name along with the contact.
                        if (lstNewGrp.Count() == 0)
                        {//Create own group
                            ServiceData.Reference.AddContactinGroup(
                                                                    "Pelralix",
                                                                    "sski",
                                                                    newContact.GroupName.Trim(),
                                                                    newContact
                                                                    );

                        }
                        else
                        {
                            // Looks the target group up again just before adding. If it is no
                            // longer there, the method returns without changing anything.
                            var lstNewGrp1 = from lg in ServiceData.Reference.FetchGroupFromService(IM) where lg.GroupName.Trim().ToLower().Equals(newContact.GroupName.Trim().ToLower()) select lg;
                            if (lstNewGrp1.Count() == 0)
                                return;

                            lock (lstNewGrp)
                            {
                                lstNewGrp.ElementAt(0).AddContact(newContact);

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.RaiseError("EditContact(oldContact,newContact): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps the IM name to its code, then searches every group for a contact whose trimmed name
        /// matches exactly, including case. Unlike the other overloads, this match is
        /// case-sensitive. Only the first match is updated, with new Accepted and Status values on
        /// a clone. The last parameter is not read.
        /// </summary>
        public void EditContact(string im, string contactName, string accepted, string status, string empty)
        {
            try
            {
                string returnValue = ServiceData.Reference.FetchIMCode(im);
                var lstGrp = from g in ServiceData.Reference.FetchGroupFromService(returnValue) select g;

                foreach (CGroup grp in lstGrp)
                {
                    // A failure inside one group is reported, and the search moves on to the next
                    // group.
                    try
                    {
                        var objCnt = from cnt in grp.Contacts where cnt.ContactName.Trim().Equals(contactName.Trim()) select cnt;
                        if (objCnt.Count() > 0)
                        {
                            CContact cc = (CContact)objCnt.ElementAt(0).Clone();
                            cc.ContactName = contactName;
                            cc.Accepted = accepted;
                            cc.Status = status;
                            grp.EditContact(cc);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        this.RaiseError("EditContact(FOR): " + ex.Message + "-->" + ex.StackTrace);
                    }

                }
                lvwGroup_SelectionChanged(null, null);
            }
            catch (Exception ex)
            {
                this.RaiseError("EditContact(2): " + ex.Message + "-->" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Returns the nickname of the first contact with a matching name, ignoring case, found in
        /// the named service's groups. If no service matches, ElementAt(0) throws; the exception is
        /// reported and the method falls through to return contactName. So a caller always gets a
        /// string back, either the nickname or the name it passed in.
        /// </summary>
        public string GetDisplayName(string IM, string contactName)
        {
            try
            {
                var lstIM = from im in ServiceData.Reference.lstServicegrp where im.ServiceShortName.ToLower().Equals(IM.ToLower()) select im;
                foreach (CGroup grp in lstIM.ElementAt(0).ServiceGroup)
                {
                    var lstCnt = from cnt in grp.Contacts where cnt.ContactName.ToLower().Equals(contactName.ToLower()) select cnt;
                    if (lstCnt.Count() > 0)
                        return lstCnt.ElementAt(0).CntNickName;
                }

            }
            catch (Exception ex)
            {
                this.RaiseError("GetDisplayName: " + ex.Message + "-->" + ex.StackTrace);
            }
            return contactName;
        }

        /// <summary>
        /// FetchIMCode runs outside the try block, so an exception from it reaches the caller. The
        /// group name is matched ignoring case but without trimming. The contact name is trimmed
        /// but matched case-sensitively. Returns true whenever the search itself does not throw,
        /// even if no contact matched.
        /// </summary>
        public bool EditContact(string im, string contactName, string groupName, string nickName)
        {
            bool WENT = false;
            string returnValue = ServiceData.Reference.FetchIMCode(im);
            try
            {
                var lstGrp = from g in ServiceData.Reference.FetchGroupFromService(returnValue) where g.GroupName.ToLower().Equals(groupName.ToLower()) select g;
                if (lstGrp.Count() > 0)
                {
                    var objCnt = from cnt in lstGrp.ElementAt(0).Contacts where cnt.ContactName.Trim().Equals(contactName.Trim()) select cnt;

                    if (objCnt.Count() > 0)
                    {
                        // Only NickName changes, and the change is made on a clone that the
                        // group's EditContact receives.
                        CContact cc = (CContact)objCnt.ElementAt(0).Clone();
                        cc.NickName = nickName;
                        lstGrp.ElementAt(0).EditContact(cc);

                        // The query is run again here, so cl receives the entry the group holds
                        // after EditContact, not the clone.
                        if (cl != null)
                            cl(objCnt.ElementAt(0));

                        RefreshTreeview(im, cc.GroupName);
                    }
                }
                WENT = true;
                lvwGroup_SelectionChanged(null, null);
            }
            catch (Exception ex)
            {
                this.RaiseError("EditContact (3): " + ex.Message + "-->" + ex.StackTrace);
            }
            return WENT;
        }

        /// <summary>
        /// Only the stored group name is trimmed, not the argument. For example, " Friends" does
        /// not match a group named "Friends", but "friends" does. Returns null when no group
        /// matches.
        /// </summary>
        public static CGroup GetGroup(string imShortName, string groupName)
        {
            var lstGrp = from grp in ServiceData.Reference.FetchGroupFromService(imShortName) where grp.GroupName.Trim().ToLower().Equals(groupName.ToLower()) select grp;

            if (lstGrp.Count() > 0)
                return lstGrp.First();
            else
                return null;
        }

        /// <summary>
        /// Returns false only when the store throws while adding the group.
        /// </summary>
        public bool AddGroup(string group)
        {
            try
            {
                ServiceData.Reference.AddGroupInIM("Pelralix", "sski", group);
            }
            catch (Exception ex)
            {

                this.RaiseError("AddGroup(group): " + ex.Message + "-->" + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Plays an animation file in the login panel, the way the IM login window plays its own.
        /// </summary>
        public void PlayFlash(string path)
        {
            try
            {
                // An existing player is reused, but each call wraps it in a new WindowsFormsHost
                // that replaces the previous content of flashHost.
                if (flashPlayer == null) flashPlayer = new FlashAxControl();
                flashPlayer.Menu = false;
                flashHost.Content = new WindowsFormsHost { Child = flashPlayer };
                flashPlayer.LoadMovie(path);
                flashPlayer.Play();
            }
            catch (Exception ex)
            {
                this.RaiseError("PlayFlash: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Works even when nothing has played yet. Clearing both the player and the host content
        /// means the next PlayFlash starts from a new player.
        /// </summary>
        public void StopFlash()
        {
            if (flashPlayer != null) flashPlayer.Stop();
            flashPlayer = null;
            flashHost.Content = null;
        }

        /// <summary>
        /// Empties the call and square-off tables before a new research-calls request fills them.
        /// </summary>
        public void ClearResearchCalls()
        {
            // Clears only the rows and keeps the columns. Tables not created yet are skipped.
            foreach (DataTable table in new[] { dtCallSent, dtCallReceived, dtSqrOffSent, dtSqrOffReceived })
                if (table != null) table.Rows.Clear();
        }

        /// <summary>
        /// Adds the server's call records to the table named (CallSent, CallReceived, SqrOffSent
        /// or SqrOffReceived): each field goes to the column of its name; a number column left
        /// empty or unreadable stays empty.
        /// </summary>
        public void AddResearchCalls(string tableName, string[] records)
        {
            // The table name must match exactly, including case. An unknown name returns without
            // adding rows and without reporting an error.
            DataTable table = new[] { dtCallSent, dtCallReceived, dtSqrOffSent, dtSqrOffReceived }.FirstOrDefault(x => x != null && x.TableName == tableName);
            if (table == null) return;
            // Rows are added on the UI thread, because these tables are bound to grids. Invoke is
            // synchronous, so the caller waits until all records are added.
            Dispatcher.Invoke(new Action(() =>
            {
                foreach (string record in records)
                {
                    DataRow row = table.NewRow();
                    // Each record is parsed into name/value pairs. A record with no fields still
                    // adds one row in which every cell is empty.
                    foreach (KeyValuePair<string, string> field in MessengerRequest.ParseRecord(record))
                    {
                        decimal number;
                        // Fields whose name matches no column are skipped, so one parser can fill
                        // tables with different columns.
                        if (!table.Columns.Contains(field.Key)) continue;
                        // Text columns take the value as given. For a decimal column, "125.50" is
                        // stored as the number 125.50, while "abc" or an empty value leaves the
                        // cell empty.
                        if (table.Columns[field.Key].DataType != typeof(decimal)) row[field.Key] = field.Value;
                        else if (decimal.TryParse(field.Value, out number)) row[field.Key] = number;
                    }
                    table.Rows.Add(row);
                }
            }));
        }

        /// <summary>
        /// Writes the call table named by source (CallSent, CallReceived, SqrOffSent or
        /// SqrOffReceived) to the file as tab-separated rows under a header row, which Excel opens.
        /// </summary>
        public void ExporttoExcel(string fileName, string source)
        {
            try
            {
                // Uses the same exact TableName lookup as AddResearchCalls. An unknown source
                // writes no file.
                DataTable table = new[] { dtCallSent, dtCallReceived, dtSqrOffSent, dtSqrOffReceived }.FirstOrDefault(x => x != null && x.TableName == source);
                if (table == null) return;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // The header row lists the column names in table order, so the data columns below
                // it line up with the headers.
                sb.AppendLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray()));
                foreach (DataRow row in table.Rows)
                    sb.AppendLine(string.Join("\t", row.ItemArray.Select(x => Convert.ToString(x)).ToArray()));
                // WriteAllText replaces any existing file at that path. The text is written as
                // UTF-8.
                System.IO.File.WriteAllText(fileName, sb.ToString());
            }
            catch (Exception ex)
            {
                this.RaiseError("ExporttoExcel: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds the given contact to the named group of the fixed service. Returns false only when
        /// the store call throws.
        /// </summary>
        public bool AddContactintoGroup(string grp, CContact contact)
        {
            try
            {
                ServiceData.Reference.AddContactinGroup("Pelralix", "sski".ToLower(), grp, contact);
            }
            catch (Exception ex)
            {
                this.RaiseError("AddContactintoGroup(group,contact): " + ex.Message + "-->" + ex.StackTrace);
                return false;
            }
            return true;
        }
    }
}
