/*
 * A WPF user control for picking instruments to add, which shows asset-class tabs according to the
 * application ID and fills its derivative scrip, month and year combo boxes from scrip
 * dictionaries. On load, PopulateData runs first, then the pending-orders button is enabled from
 * the trade status and the underlying list is built from the configured exchanges. A change of the
 * derivative exchange selection and loss of focus on the scrip box are both wired in the
 * constructor. LoadDerivativeScrips moves the fill onto the scrip box's UI thread, and
 * FillDerivativeScrips rebuilds all three boxes from the derivative and futures dictionaries and
 * then calls LoadDerExipreDate. Closing is left to whoever handles OnCloseAddScrip.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl : UserControl
    {
        #region Variable Declaration

        private bool checkAll1, checkAll2, checkAll3, unCheckAll1, unCheckAll2, unCheckAll3;
        private CheckBox lstData1, lstData2, lstData3;

        /// <summary>
        /// Static, so one flag is shared by every instance of the control.
        /// </summary>
        public static bool isAddScripFocused;

        private bool isDataPopulated;
        private string searchText = string.Empty;

        // Value by MarketData (Starts here)
        public PriorityList<CashScripMaster> GlobalListNew = new PriorityList<CashScripMaster>();

        Dictionary<string, CashScripMaster> GlobalDictCashList, GlobalDictCashListNC;
        Dictionary<string, CommScripMaster> GlobalDictCommList, GlobalDictCommListAll;
        /// <summary>
        /// FillDerivativeScrips only reads these two; a null dictionary is treated as having no
        /// scrips.
        /// </summary>
        Dictionary<string, DerScripMaster> GlobalDictDerList, GlobalDictFutList;
        Dictionary<string, CurrencyScripMaster> GlobalDictCurList, GlobalDictCurListAll;

        public List<CashScripMaster> DistList = new List<CashScripMaster>();
        public List<CashScripMaster> GlobalList = new List<CashScripMaster>();
        public List<CashScripMaster> GlobalListWithoutBond = new List<CashScripMaster>();
        public List<CashScripMaster> AliasName = new List<CashScripMaster>();

        public delegate void OnCloseAddScripHandler();
        public event OnCloseAddScripHandler OnCloseAddScrip;
        string openFrom;
        public string OpenFrom
        {
            get
            {
                return openFrom;
            }
            set
            {
                openFrom = value;
            }
        }
        string selectedExchange;
        public string SelectedExchange
        {
            get
            {
                return selectedExchange;
            }
            set
            {
                selectedExchange = value;
            }
        }
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);
        public event OnAddScripHandler OnAddScrip;


        public delegate void OnRefreshAddScripHandler(Constants.ExCode Exchange);
        public event OnRefreshAddScripHandler OnRefreshAddScrip;

        public event Action OnShowMsg;

        public delegate void OnLoggerHandler(Object sender, String s);
        public event OnLoggerHandler OnLogger;

        public string text;
        public string tempText;

        public delegate void OnAddScripMBHandler(string eventName, string text);
        public event OnAddScripMBHandler OnAddScripMB;
        #endregion

        #region constructor

        public AddScripControl()
        {
            InitializeComponent();

            // The tab visibility below is set after InitializeControls, and the two combo handlers
            // are attached only after that.
            InitializeControls();

            //Will Handle this issue of forcing the GUI to display all elements and then
            //delayed load the buttons,labels,etc. inside the AddScripControl control.
            if (this.Dispatcher.Thread != Thread.CurrentThread)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    AddScripControlVisibility();
                });
            }
            else
            {
                AddScripControlVisibility();
            }

            cmbExchangeDerivative.SelectionChanged += cmbExchangeDerivative_SelectionChanged;
            cmbScripDerivative.LostFocus += cmbScripDerivative_LostFocus;
        }
        #endregion

        private void cmbScripDerivative_LostFocus(object sender, RoutedEventArgs e)
        {
            // Passes false, while a full refill in FillDerivativeScrips passes true.
            LoadDerExipreDate(false);
        }

        /// <summary>
        /// Picks tab visibility by Constants.AppID. Any other AppID leaves the XAML visibility
        /// unchanged. After that, Equities is selected if visible, else Commodity; if neither is
        /// visible, no tab is selected here.
        /// </summary>
        public void AddScripControlVisibility()
        {
            try
            {
                //This is just for Display - Should not go in Logs, and Issue.
                if (Constants.AppID == Constants.AppIDs.SPR_Local)
                {

                    tiEquities.Visibility = Visibility.Collapsed;
                    tiBonds.Visibility = Visibility.Collapsed;
                    tbDerivative.Visibility = Visibility.Collapsed;
                    tiCurrency.Visibility = Visibility.Collapsed;
                    tbCommodity.Visibility = Visibility.Visible;
                    tbIndices.Visibility = Visibility.Collapsed;
                }
                else if (Constants.AppID == Constants.AppIDs.SPR_Web)
                {
                    tiEquities.Visibility = Visibility.Visible;
                    tiBonds.Visibility = Visibility.Visible;
                    tbDerivative.Visibility = Visibility.Visible;
                    tiCurrency.Visibility = Visibility.Visible;

                    //Hiding Commodity tab for Demo Clients and Branch users
                    tbCommodity.Visibility = Visibility.Visible;
                    // For SPR_Web, Commodity stays visible only when AccountName equals the Client
                    // user type's name, so any other account type hides it.
                    if (Constants.AccountName != Constants.UserType.Client.ToString())
                        tbCommodity.Visibility = Visibility.Collapsed;

                    tbIndices.Visibility = Visibility.Visible;
                }
                else if (Constants.AppID == Constants.AppIDs.Trader)
                {
                    tiEquities.Visibility = Visibility.Visible;
                    tiBonds.Visibility = Visibility.Visible;
                    tbDerivative.Visibility = Visibility.Visible;
                    tiCurrency.Visibility = Visibility.Visible;
                    tbCommodity.Visibility = Visibility.Visible;
                    tbIndices.Visibility = Visibility.Visible;
                }

                if (tiEquities.Visibility == Visibility.Visible)
                    tiEquities.IsSelected = true;
                else if (tbCommodity.Visibility == Visibility.Visible)
                    tbCommodity.IsSelected = true;
            }
            catch (Exception ex)
            {
                // Any exception while setting visibility is logged and swallowed, leaving the tabs
                // in whatever partial state they reached.
                Logger.Logger.LogError(GeneralEvents.Reference, this, ":WindowLoaded:Exception" + ex.ToString());
            }
        }

        private void LoadDerivativeScrips()
        {
            try
            {
                // BeginInvoke only queues the fill when called off the UI thread, so the method
                // then returns before the boxes change. Exceptions inside the queued fill are not
                // caught here; FillDerivativeScrips logs its own.
                if (cmbScripDerivative.Dispatcher.Thread != Thread.CurrentThread)
                {
                    cmbScripDerivative.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        FillDerivativeScrips();
                    });
                }
                else
                {
                    FillDerivativeScrips();
                }
            }
            catch (InvalidOperationException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "LoadDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "LoadDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
            }
            catch (ArgumentException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "LoadDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "LoadDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
            }
        }

        private void FillDerivativeScrips()
        {
            try
            {
                // Clearing ItemsSource first keeps the box empty if building the new list fails.
                cmbScripDerivative.ItemsSource = null;
                List<string> scripList = new List<string>();
                try
                {
                    // Exchange index 0 reads the derivative dictionary, 1 the futures dictionary
                    // and 2 both; any other index leaves the list empty apart from the
                    // placeholder.
                    if (cmbExchangeDerivative.SelectedIndex == 0 && GlobalDictDerList != null)
                    {
                        // Distinct keeps one entry per scrip name even though many contracts
                        // (expiries) share a name.
                        scripList = GlobalDictDerList.Values.ToList().Select(x => x.ScripName).Distinct().ToList();
                    }
                    else if (cmbExchangeDerivative.SelectedIndex == 1 && GlobalDictFutList != null)
                    {
                        scripList = GlobalDictFutList.Values.ToList().Select(x => x.ScripName).Distinct().ToList();
                    }
                    else if (cmbExchangeDerivative.SelectedIndex == 2)
                    {
                        if (GlobalDictDerList != null)
                            scripList = GlobalDictDerList.Values.ToList().Select(x => x.ScripName).Distinct().ToList();

                        // The combined list is copied before scripList is reassigned to the second
                        // dictionary's names. Names held by both dictionaries are kept once.
                        List<string> combinedList = new List<string>(scripList);
                        if (GlobalDictFutList != null)
                            scripList = GlobalDictFutList.Values.ToList().Select(x => x.ScripName).Distinct().ToList();

                        if (scripList != null)
                            combinedList.AddRange(scripList);

                        // Example: derivative names {A, B} and futures names {B, C} give combined
                        // {A, B, B, C}, which Distinct reduces to {A, B, C}.
                        scripList = combinedList.Distinct().ToList();
                    }

                    // Iterates a copy because removing from the list being enumerated would throw.
                    // Remove drops only the first match, which is enough after Distinct.
                    foreach (string scrip in new List<string>(scripList))
                    {
                        if (string.IsNullOrEmpty(scrip))
                            scripList.Remove(scrip);
                    }

                    if (scripList != null)
                    {
                        scripList.Sort();
                        // Inserted after sorting so the placeholder always heads the list rather
                        // than sorting among names.
                        if (!scripList.Contains("Select Scrip"))
                            scripList.Insert(0, "Select Scrip");
                    }
                    cmbScripDerivative.ItemsSource = scripList;
                    cmbScripDerivative.Text = "Select Scrip";
                    // The expiry load runs before the month and year boxes below are rebuilt.
                    LoadDerExipreDate(true);
                }
                catch (Exception ex)
                {
                    // A failure in the scrip list is logged here, and the month and year boxes are
                    // still rebuilt below.
                    Logger.Logger.LogError(GeneralEvents.Reference, this, "FillDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
                }

                // Months and years come only from the derivative dictionary, even when the futures
                // exchange is chosen. Distinct over the anonymous type compares by ExpiryDate
                // value. OrderBy sorts the strings alphabetically, not by date, which is why
                // months are reordered by calendar below and years by a sort description.
                var expiryDates = GlobalDictDerList != null
                    ? GlobalDictDerList.Values.ToList()
                        .Where(x => !string.IsNullOrEmpty(x.ExpiryDate))
                        .OrderBy(x => x.ExpiryDate)
                        .Select(x => new { x.ExpiryDate })
                        .Distinct()
                    : null;

                List<string> monthList = new List<string>();
                // When the dictionary is null, the year box is not cleared and keeps the entries
                // it had.
                if (expiryDates != null)
                {
                    cmbYearDerivative.Items.Clear();
                    foreach (var item in expiryDates)
                    {
                        // Takes the three characters at positions 3 to 5 as the month code and the
                        // last four as the year. A string shorter than six characters throws
                        // ArgumentOutOfRangeException, which the outer catch logs, ending the rest
                        // of the fill.
                        string month = item.ExpiryDate.Substring(3, 3);
                        string year = item.ExpiryDate.Substring(item.ExpiryDate.Length - 4);
                        if (!monthList.Contains(month))
                            monthList.Add(month);
                        if (!cmbYearDerivative.Items.Contains(year))
                            cmbYearDerivative.Items.Add(year);
                    }
                }

                string months = "JANFEBMARAPRMAYJUNJULAUGSEPOCTNOVDEC";
                cmbMonthDerivative.Items.Clear();
                // Steps i = 0, 3, ..., 33, giving twelve three-letter codes in calendar order.
                // Only codes found in the expiries are added, so the month box lists them by
                // calendar regardless of the order they were met.
                for (int i = 0; i < months.Length; i += 3)
                {
                    string month = months.Substring(i, 3);
                    if (monthList.Contains(month))
                        cmbMonthDerivative.Items.Add(month);
                }

                // The empty property name sorts the items themselves. Because the view is sorted,
                // the inserted placeholder need not stay at index 0, so the year selection below
                // finds it with IndexOf.
                cmbYearDerivative.Items.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));

                if (cmbMonthDerivative.Items != null)
                {
                    // When the placeholder is already present it is selected in place instead of
                    // being added twice.
                    if (!cmbMonthDerivative.Items.Contains("Select"))
                        cmbMonthDerivative.Items.Insert(0, "Select");
                    else
                        cmbMonthDerivative.SelectedIndex = cmbMonthDerivative.Items.IndexOf("Select");
                }
                if (cmbYearDerivative.Items != null)
                {
                    if (!cmbYearDerivative.Items.Contains("Select"))
                        cmbYearDerivative.Items.Insert(0, "Select");
                    else
                        cmbYearDerivative.SelectedIndex = cmbYearDerivative.Items.IndexOf("Select");
                }
                // The placeholder entry is picked on all three boxes after each refill, so a new
                // fill always starts from it.
                cmbMonthDerivative.SelectedIndex = 0;
                // Unlike the month box, the year box uses IndexOf because the sort view can move
                // "Select" away from the top.
                cmbYearDerivative.SelectedIndex = cmbYearDerivative.Items.IndexOf("Select");
                cmbScripDerivative.SelectedIndex = 0;
            }
            catch (InvalidOperationException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "FillDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "FillDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "FillDerivativeScrips:" + ex.Message + ":Exception" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only raises the event; hiding or removing the control is up to its handlers.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (OnCloseAddScrip != null)
                OnCloseAddScrip();
        }

        #region Load Controls
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Populate values into Control.
            PopulateData();

            // Reads the equity name box's keyboard focus state after PopulateData runs.
            bool tempResult = txtScrNameEq.IsKeyboardFocusWithin;

            #region put pending orders via space 30-09-13
            // The button is enabled only when the trade status string equals the Online status's
            // name; any other status, including null, disables it.
            if (Constants.tradeStatus == Constants.TradeStatus.Online.ToString())
            {
                btnPendingOrders.IsEnabled = true;
            }
            else
            {
                btnPendingOrders.IsEnabled = false;
            }
            #endregion
            this.Background = Constants.brushGridBgColor;
            List<string> newAcc = new List<string>();
            // Builds the underlying list from the configured exchanges by their upper-cased names.
            // Exchanges outside the five listed are added by name. MCX, NCDEX and BFO are dropped,
            // and CDS or COMEX add the single Locales.All entry, which the Contains check keeps
            // from being added twice.
            foreach (Exchange exch in Constants.lstVExchange)
            {
                if (exch.ToString().ToUpper() != Locales.IndiaMCX && exch.ToString().ToUpper() != Locales.IndiaNCDEX &&
                    exch.ToString().ToUpper() != Locales.IndiaCDS && exch.ToString().ToUpper() != Locales.IndiaCOMEX &&
                    exch.ToString().ToUpper() != Locales.IndiaBFO)
                {
                    newAcc.Add(exch.ToString());
                }
                else if ((exch.ToString().ToUpper() == Locales.IndiaCDS || exch.ToString().ToUpper() == Locales.IndiaCOMEX) && !newAcc.Contains(Locales.All))
                {
                    newAcc.Add(Locales.All);
                }
            }
            // Replaces the whole source on each load, so repeated loads do not accumulate entries.
            cmbUnderlyingDerivative.ItemsSource = newAcc;
        }
        #endregion
    }
}
