/*
 * Holds the selection state for a DP report screen: a sortable scrip list that includes an "All
 * Scrips" entry, an exchange list, and a list of DP identifiers taken from the logged-in user's
 * IDs. LoadComboLists fills all three lists, selects the first entry of each, and then sets the
 * loading flag from whether a report request is still pending. UpdateScripCombo and LoadDpList
 * refill the scrip list and the DP list on their own later. The scrip list and its collection view
 * are created together, and AddScrip, IsScripExists and SetScrip work on that list, so one of the
 * two scrip-loading methods must run first. Each public load method catches its exceptions and
 * passes only the message to GeneralEvents.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.Tools;


    public partial class DPSRVM: GeneralVM
    {
        /// <summary>
        /// Backing list for the scrip view. It stays null until LoadComboLists or UpdateScripCombo
        /// runs, and the method that creates it also creates mScriptView over it.
        /// </summary>
        private ObservableCollection<SortScrip> mScripList;
        /// <summary>
        /// Default collection view of mScripList. Sort descriptions set on it change only the order
        /// shown, not the order of items in the list.
        /// </summary>
        private ICollectionView mScriptView;
        private SortScrip mSelectedScript;
        private string[] mExchangeList;
        private string mSelectedExchange;
        /// <summary>
        /// Each load replaces this collection with a new instance instead of refilling it, so a
        /// binding holds whichever instance it last read.
        /// </summary>
        private ObservableCollection<string> mDPList;
        private string mSelectedDP;

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        public DPSRVM()
        {
            
        }

        /// <summary>
        /// Scrip alert list added.
        /// </summary>
        /// <param name="scripName"></param>
        public void AddScrip(string scripName)
        {
            // Skips names that are already present. Because IsScripExists reads mScripList,
            // calling this before the list is built throws NullReferenceException.
            if (IsScripExists(scripName))
                return;

            // SortIndex gets the same text as Scrip, as it does for every entry the load methods
            // add.
            mScripList.Add(new SortScrip() { Scrip = scripName, SortIndex = scripName });
        }

        /// <summary>
        /// Check Scrip alert list.
        /// </summary>
        /// <param name="scripName"></param>
        /// <returns></returns>
        public bool IsScripExists(string scripName)
        {
            // The probe has only Scrip set, and SortScrip.ScripComparar decides whether it matches
            // an existing entry.
            SortScrip scrip = new SortScrip();
            scrip.Scrip = scripName;

            return mScripList.Contains(scrip, SortScrip.ScripComparar);
        }

        /// <summary>
        /// Sets scrip selected.
        /// </summary>
        /// <param name="scripName"></param>
        public void SetScrip(string scripName)
        {
            // String == is an exact, case-sensitive match. If no entry matches, the selection
            // becomes null and a change notice is raised when something was selected before.
            SelectedDPSRScrip = mScripList.FirstOrDefault(Name => Name.Scrip == scripName);
        }

        /// <summary>
        /// Return scrip alert list.
        /// </summary>
        public ICollectionView DPSRScripList
        {
            get { return mScriptView; }
        }

        /// <summary>
        /// Gets, sets selected scrip alert scrip.
        /// </summary>
        public SortScrip SelectedDPSRScrip
        {
            get { return mSelectedScript; }
            set
            {
                // Returning early on an unchanged value avoids a redundant notice. For example,
                // SetScrip with the name that is already selected gets back the same entry and
                // raises nothing.
                if (value == mSelectedScript)
                    return;

                mSelectedScript = value;

                NotifyPropertyChanged("SelectedDPSRScrip");
            }
        }

        /// <summary>
        /// Returns exchange list.
        /// </summary>
        public string[] DPSRExchangeList
        {
            get { return mExchangeList; }
        }

        /// <summary>
        /// Gets, sets selected exchange.
        /// </summary>
        public string SelectedDPSRExchange
        {
            get { return mSelectedExchange; }
            set
            {
                if (value == mSelectedExchange)
                    return;

                mSelectedExchange = value;

                NotifyPropertyChanged("SelectedDPSRExchange");
            }
        }

        /// <summary>
        /// Returns DP list.
        /// </summary>
        public ObservableCollection<string> DPSRDPList
        {
            get { return mDPList; }
        }

        /// <summary>
        /// Gets, sets selected DP.
        /// </summary>
        public string SelectedDPSRDP
        {
            get { return mSelectedDP; }
            set
            {
                if (value == mSelectedDP)
                    return;

                mSelectedDP = value;

                NotifyPropertyChanged("SelectedDPSRDP");
            }
        }

        /// <summary>
        /// Loads current DP list.
        /// </summary>
        public void LoadDpList()
        {
            try
            {
                // Clearing the old instance before it is replaced empties any view that is still
                // bound to it.
                if (null != mDPList)
                    mDPList.Clear();

                // A new collection is assigned here, and a property change is raised for
                // DPSRDPList, so a binding made earlier picks up the new instance.
                mDPList = GetDpList();
                NotifyPropertyChanged("DPSRDPList");

                // An empty result leaves SelectedDPSRDP at its previous value, which may be an ID
                // that is no longer in the list.
                if (mDPList.Count > 0)
                    SelectedDPSRDP = mDPList.ElementAt(0);

            }
            catch (Exception exp)
            {
                // The exception is swallowed; only its message goes on, prefixed with this
                // method's name.
                GeneralEvents.Reference.Invoke("DPSRVM.LoadDpList() : ", exp.Message);
            }
        }

        /// <summary>
        /// Gets DP lisy. 
        /// </summary>
        /// <returns></returns>
        ObservableCollection<string> GetDpList()
        {
            // A fresh collection is built on each call, so the result never shares an instance
            // with the mDPList it replaces.
            ObservableCollection<string> collection = new ObservableCollection<string>();

            try
            {

                collection.Clear();

                // The user type chooses the source IDs. Any type other than the three cases below
                // returns an empty list.
                switch (Global.Links.GetUserType)
                {
                    case Constants.User.Sh:
                        {
                            // An ID is added only when it is non-empty, its Value() is not "0",
                            // and that Value() is not already in the collection. The list order is
                            // user ID, equity client ID, commodity user ID, equity back-office ID,
                            // then commodity back-office ID.
                            if (!String.IsNullOrEmpty(Global.Links.GetUserID)
                                && !collection.Contains(Global.Links.GetUserID.Value())
                                    && Global.Links.GetUserID.Value() != "0")

                                collection.Add(Global.Links.GetUserID);

                            if (!String.IsNullOrEmpty(Global.Links.GetEquityClientID)
                                && !collection.Contains(Global.Links.GetEquityClientID.Value())
                                    && Global.Links.GetEquityClientID.Value() != "0")

                                collection.Add(Global.Links.GetEquityClientID);

                            if (!String.IsNullOrEmpty(Global.Links.GetCommodityUserID)
                                && !collection.Contains(Global.Links.GetCommodityUserID.Value())
                                    && Global.Links.GetCommodityUserID.Value() != "0")

                                collection.Add(Global.Links.GetCommodityUserID);

                            if (!String.IsNullOrEmpty(Global.Links.GetEquityBackOffID)
                                && !collection.Contains(Global.Links.GetEquityBackOffID.Value())
                                    && Global.Links.GetEquityBackOffID.Value() != "0")

                                collection.Add(Global.Links.GetEquityBackOffID);

                            if (!String.IsNullOrEmpty(Global.Links.GetCommodityBackOffID)
                                && !collection.Contains(Global.Links.GetCommodityBackOffID.Value())
                                    && Global.Links.GetCommodityBackOffID.Value() != "0")

                                collection.Add(Global.Links.GetCommodityBackOffID);

                        } break;

                    case Constants.User.Online:
                        {
                            // When advance orders are enabled, an Online user gets an empty DP
                            // list.
                            if (Global.Links.Settings.IsAdvanceOrderEnabled)
                                break;

                            // From here on, the checks and their order are the same as in the Sh
                            // case.
                            if (!String.IsNullOrEmpty(Global.Links.GetUserID)
                                && !collection.Contains(Global.Links.GetUserID.Value())
                                    && Global.Links.GetUserID.Value() != "0")

                                collection.Add(Global.Links.GetUserID);

                            if (!String.IsNullOrEmpty(Global.Links.GetEquityClientID)
                                && !collection.Contains(Global.Links.GetEquityClientID.Value())
                                    && Global.Links.GetEquityClientID.Value() != "0")

                                collection.Add(Global.Links.GetEquityClientID);

                            if (!String.IsNullOrEmpty(Global.Links.GetCommodityUserID)
                                && !collection.Contains(Global.Links.GetCommodityUserID.Value())
                                    && Global.Links.GetCommodityUserID.Value() != "0")

                                collection.Add(Global.Links.GetCommodityUserID);

                            if (!String.IsNullOrEmpty(Global.Links.GetEquityBackOffID)
                                && !collection.Contains(Global.Links.GetEquityBackOffID.Value())
                                    && Global.Links.GetEquityBackOffID.Value() != "0")

                                collection.Add(Global.Links.GetEquityBackOffID);

                            if (!String.IsNullOrEmpty(Global.Links.GetCommodityBackOffID)
                                && !collection.Contains(Global.Links.GetCommodityBackOffID.Value())
                                    && Global.Links.GetCommodityBackOffID.Value() != "0")

                                collection.Add(Global.Links.GetCommodityBackOffID);

                        } break;

                    case Constants.User.Sb:
                        {
                            // Sb users draw from five base DP values instead, each tested for an
                            // existing entry, a Value() of "0", and emptiness, and added in the
                            // order shown.
                            if (!collection.Contains(Global.Links.BaseDP)
                                && Global.Links.BaseDP.Value() != "0"
                                    && !String.IsNullOrEmpty(Global.Links.BaseDP))
                                collection.Add(Global.Links.BaseDP);

                            if (!collection.Contains(Global.Links.BaseCommodityDP)
                                && Global.Links.BaseCommodityDP.Value() != "0"
                                    && !String.IsNullOrEmpty(Global.Links.BaseCommodityDP))
                                collection.Add(Global.Links.BaseCommodityDP);

                            if (!collection.Contains(Global.Links.BaseEquityDP)
                                && Global.Links.BaseEquityDP.Value() != "0"
                                    && !String.IsNullOrEmpty(Global.Links.BaseEquityDP))
                                collection.Add(Global.Links.BaseEquityDP);

                            if (!collection.Contains(Global.Links.BaseCommodityDPEquity)
                                && Global.Links.BaseCommodityDPEquity.Value() != "0"
                                    && !String.IsNullOrEmpty(Global.Links.BaseCommodityDPEquity))
                                collection.Add(Global.Links.BaseCommodityDPEquity);

                            if (!collection.Contains(Global.Links.DPEquityBackOffice)
                                && Global.Links.DPEquityBackOffice.Value() != "0"
                                    && !String.IsNullOrEmpty(Global.Links.DPEquityBackOffice))
                                collection.Add(Global.Links.DPEquityBackOffice);

                        } break;

                } // Switch

            }
            catch (Exception exp)
            {
                // If an exception occurs partway through, the caller still receives the IDs added
                // before it.
                GeneralEvents.Reference.Invoke("DPSRVM.GetDPList() : ", exp.Message);
            }

            return collection;
        }

        /// <summary>
        /// Update Script list view.
        /// </summary>
        public void UpdateScripCombo()
        {
            try
            {
                // The view is created only together with a new list. On later calls the existing
                // list is cleared and refilled, so DPSRScripList keeps returning the same view
                // object.
                bool isNewList = (null == mScripList);

                if (isNewList)
                    mScripList = new ObservableCollection<SortScrip>();
                else
                    mScripList.Clear();

                // The entries come from the FO master scrip list on each refresh.
                foreach (String scrip in RequestUtilityNew.ObjRequestUtilityNew.oDPSR.GetReportScripsFromFOMasterList())
                    mScripList.Add(new SortScrip() { Scrip = scrip, SortIndex = scrip });

                if (isNewList)
                    mScriptView = CollectionViewSource.GetDefaultView(mScripList);

                // Clearing before adding replaces any earlier sort, so the view orders entries by
                // Scrip name in ascending order.
                mScriptView.SortDescriptions.Clear();
                mScriptView.SortDescriptions.Add(new SortDescription("Scrip", ListSortDirection.Ascending));

                // Since the view is sorted, "All Scrips" appears wherever its name sorts, not
                // necessarily first. Inserting at index 0 affects only the underlying list.
                if (!mScripList.Contains(new SortScrip { Scrip = "All Scrips" }, SortScrip.ScripComparar))
                    mScripList.Insert(0, new SortScrip { Scrip = "All Scrips", SortIndex = "All Scrips" });
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Invoke("DPSRVM.UpdateScripCombo() : ", exp.Message);

            } 
        }

        /// <summary>
        /// Comboboxes of UI.
        /// </summary>
        public void LoadComboLists()
        {
            try
            {
                #region Scrip list.

                // An existing list is not cleared here, so the master-list entries are appended to
                // whatever the list already holds.
                if (null == mScripList)
                    mScripList = new ObservableCollection<SortScrip>();

                foreach (String scrip in RequestUtilityNew.ObjRequestUtilityNew.oDPSR.GetReportScripsFromFOMasterList())
                    mScripList.Add(new SortScrip() { Scrip = scrip, SortIndex = scrip });

                // A default view is fetched on every call, and it becomes the object that
                // DPSRScripList returns.
                mScriptView = CollectionViewSource.GetDefaultView(mScripList);
                // After this pair of calls the view has no sort descriptions, so it shows list
                // order, which puts the "All Scrips" entry inserted below at the top.
                mScriptView.SortDescriptions.Add(new SortDescription());
                mScriptView.SortDescriptions.Clear();

                if(!mScripList.Contains(new SortScrip{ Scrip = "All Scrips"}, SortScrip.ScripComparar))
                    mScripList.Insert(0, new SortScrip { Scrip = "All Scrips" , SortIndex = "All Scrips"});

                // Select first scrip.
                if (mScripList.Count > 0)
                    SelectedDPSRScrip = mScripList.ElementAt(0);

                #endregion Scrip list.

                #region Exchange list.

                // The exchange list comes from Constants. If it is empty, reading element 0
                // throws, and the catch then skips the DP list and the loading-flag steps that
                // follow.
                mExchangeList = Constants.ExhangeList;
                SelectedDPSRExchange = DPSRExchangeList[0];

                #endregion Exchange list.

                #region DP List Population.

                // This follows the same clear, replace and select-first steps as LoadDpList, but
                // it raises no DPSRDPList change notice.
                if (null != mDPList)
                    mDPList.Clear();

                mDPList = GetDpList();

                if (mDPList.Count > 0)
                    SelectedDPSRDP = mDPList.ElementAt(0);

                #endregion

                // LoadingRequired is set by passing the pending state of the dtDPSRReport request
                // through PreRequest.ShowRequestLoading, and the inherited TimeSpan is reset to
                // zero.
                LoadingRequired = PreRequest.ShowRequestLoading(PreRequest.IsRequestPending(RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport));
                TimeSpan = TimeSpan.Zero;
            }
            catch (Exception exp)
            {
                // As in the other loaders, the exception is swallowed and only its message is
                // reported, so any steps after the failing one are left undone.
                GeneralEvents.Reference.Invoke("DPSRVM.LoadComboLists() : ", exp.Message);
            }
        }
    }

}
