/*
 * Shows aggregate open-interest rows in a DevExpress grid bound to a BindingList of OIData, and
 * keeps them current. RequestData builds a request string and passes it to OnRequest. The reply
 * arrives as a split field array in UpdateAggregateData, which updates rows matched by LC or adds
 * new ones, then subscribes new futures tokens through GeneralEvents. Live ticks enter through
 * UpdateFeedAggregateOI, which moves onto the UI thread before UpdateFeedData sets prices on the
 * row whose Token matches. A background thread redraws the control every two minutes until
 * IsAvailableControl goes false, which ClearAggregateOI sets after unsubscribing and emptying the
 * list; a scrip dropdown filters the grid and a context menu routes commands by header text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using Window = System.Windows.Window;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Interaction logic for UCAggregateOI.xaml
    /// </summary>
    public partial class UCAggregateOI : UserControl
    {
        #region Events
        /// <summary>
        /// Receives the complete request string built by RequestData; nothing is sent when no
        /// handler is attached.
        /// </summary>
        public Action<string> OnRequest;
        #endregion

        #region Local Variables
        /// <summary>
        /// Loop condition for the redraw thread: while it is true, CalculateTimeInThread keeps
        /// waking every two minutes, and StopThreads ends the loop by setting it false.
        /// </summary>
        private bool IsAvailableControl = true;
        /// <summary>
        /// Grid rows, bound as gcOIData.ItemsSource in the constructor, so adds, replacements and
        /// Clear reach the grid through BindingList change notification. Rows are identified by
        /// their LC value.
        /// </summary>
        private BindingList<OIData> lstNFAggregateOI = new BindingList<OIData>();
        private Thread calculateTimeThread;

        public Action<string, MarketWatchItem, List<MarketWatchItem>> OnMuseClickAction;
        public Action<string, string, List<MarketWatchItem>> OnLoadChartBook;
        public Action<OptionChainInfo> OnLoadOptionChain;

        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first because gcOIData, leOptionScrips and lbLastUpdateTime
        /// are created by it. If any step throws, the exception is logged and the later steps are
        /// skipped.
        /// </summary>
        public UCAggregateOI()
        {
            try
            {
                this.InitializeComponent();
                this.startCalculateTimeThread();
                this.gcOIData.ItemsSource = this.lstNFAggregateOI;
                
                this.setLastUpdatedTime();
                this.setDecimalPlaces();
                this.AddContextmenu();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("UCAggregateOI", ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to update the Aggregate data
        /// </summary>
        /// <param name="data"></param>
        public void UpdateAggregateData(string[] data)
        {
            // Keeps the value 0 when data[8] does not parse, so the loop below runs zero times.
            int noOfEntries;
            try
            {
                // Replies shorter than 13 fields are ignored without logging.
                if (data.Length < 13)
                    return;

                // data[8] holds the record count, and records start at index 9 with 13 fields
                // each. For example, the second record starts at 22 and the third at 35. Offsets
                // 1, 5 and 9 of a record are not read.
                bool isValid = int.TryParse(data[8], out noOfEntries);
                int iCount = 0;
                var lstMuseContract = new List<MarketWatchItem>();
                // Captured once before the loop. When the list was empty at the start of the call
                // the match search is skipped, so every record in that batch is handled as a new
                // row.
                int lstNFAggregateOICount = lstNFAggregateOI.Count;
                int iIndex = 9;
                // iCount counts records consumed, including skipped ones, and iIndex moves 13
                // fields per record; a continue still runs the iIndex step.
                for (; iCount < noOfEntries; iIndex += 13)
                {
                    string scripName = data[iIndex];
                    bool iFound = false;
                    if (lstNFAggregateOICount > 0)
                    {
                        for (int i = 0; i < lstNFAggregateOI.Count; i++)
                        {
                            // An existing row is updated in place. ScripCode, LinkingFuturesToken
                            // and the prices set by the feed are left as they are.
                            if (lstNFAggregateOI[i].LC == scripName)
                            {
                                lstNFAggregateOI[i].PrevCOI = Convert.ToDecimal(data[iIndex + 3]);
                                lstNFAggregateOI[i].PrevPOI = Convert.ToDecimal(data[iIndex + 4]);
                                lstNFAggregateOI[i].NetPrevOI = Convert.ToDecimal(data[iIndex + 7]);
                                lstNFAggregateOI[i].NetDeltaOI = Convert.ToDecimal(data[iIndex + 8]);
                                lstNFAggregateOI[i].PrevPCR = Convert.ToDecimal(data[iIndex + 11]);
                                lstNFAggregateOI[i].ExpPCR = Convert.ToDecimal(data[iIndex + 12]);

                                lstNFAggregateOI[i].COIVol = Convert.ToDecimal(data[iIndex + 2]);
                                lstNFAggregateOI[i].POIVol = Convert.ToDecimal(data[iIndex + 6]);
                                lstNFAggregateOI[i].NetOIVol = Convert.ToDecimal(data[iIndex + 10]);
                                iFound = true;
                                break;
                            }
                        }
                    }
                    if (!iFound)
                    {
                        // Linear search of the scrip master for an entry with this name, category
                        // text "OPTSTK" and instrument type "FUT". It runs once for each record
                        // that has no existing row.
                        DerScripMaster scripDetails = MarketData.NFScripmaster.Values.FirstOrDefault(a => a.Name == scripName && Convert.ToString(a.Category) == "OPTSTK" && a.InstType == "FUT");
                        if (scripDetails == null)
                        {
                            // An unknown name is logged and skipped, but still counted, so later
                            // records keep their correct offsets.
                            iCount++;
                            GeneralEvents.Reference.SendLog(this, "ScripName Not Found: " + scripName);
                            continue;
                        }

                        var objOIData = new OIData();
                        objOIData.LC = data[iIndex];
                        objOIData.PrevCOI = Convert.ToDecimal(data[iIndex + 3]);
                        objOIData.PrevPOI = Convert.ToDecimal(data[iIndex + 4]);
                        objOIData.NetPrevOI = Convert.ToDecimal(data[iIndex + 7]);
                        objOIData.NetDeltaOI = Convert.ToDecimal(data[iIndex + 8]);
                        objOIData.PrevPCR = Convert.ToDecimal(data[iIndex + 11]);
                        objOIData.ExpPCR = Convert.ToDecimal(data[iIndex + 12]);
                        // scripDetails is non-null here because of the continue above, so this
                        // always takes its Token.
                        objOIData.ScripCode = scripDetails == null ? 0 : scripDetails.Token;

                        objOIData.COIVol = Convert.ToDecimal(data[iIndex + 2]);
                        objOIData.POIVol = Convert.ToDecimal(data[iIndex + 6]);
                        objOIData.NetOIVol = Convert.ToDecimal(data[iIndex + 10]);

                        // A new row starts with no previous price; UpdateFeedData later copies LTP
                        // into PrevLTP before each new LTP.
                        objOIData.PrevLTP = 0;

                        scripName = Convert.ToString(objOIData.LC);

                        // The linking token is the string form of Exchange.NFO followed by the
                        // scrip name. ClearAggregateOI sends this same value when unsubscribing.
                        string objLCName = Exchange.NFO + scripName;
                        objOIData.LinkingFuturesToken = objLCName;

                        lstNFAggregateOI.Add(objOIData);

                        // Only tokens not already known to MarketData are collected for
                        // subscription, so rows whose token already exists are not subscribed
                        // again.
                        if (!MarketData.IsValueExist(objLCName))
                        {
                            lstMuseContract.Add(new MarketWatchItem()
                                {
                                    InstrumentType = StringHelper.RemoveExpiryMonthFromInstrumentName("OPTSTK"),
                                    Exchange = "OPTSTK",
                                    Token = objLCName
                                });
                        }
                    }
                    iCount++;
                }
                // The grid refresh and the dropdown rebuild are skipped while the list is still
                // empty.
                if (lstNFAggregateOI.Count > 0)
                {
                    gcOIData.RefreshData();
                    setLastUpdatedTime();
                }
                // New tokens are subscribed in a single batch after the loop instead of one call
                // per record.
                if (lstMuseContract.Count > 0)
                {
                    UpdateContractInMuse(true, lstMuseContract);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("UpdateAggregateData", ex);
            }
        }
     
        /// <summary>
        /// Method to update the Aggregate data in collection
        /// </summary>
        /// <param name="itemCOI"></param>
        private bool UpdateAggregateDataToCollection(OIData itemCOI)
        {
            // Replaces the row whose LC matches, or appends the item if none does. It returns true
            // only when it appended; a replacement or an exception returns false. Replacing
            // through the indexer makes the BindingList raise an item-changed notification, so the
            // grid redraws that row.
            try
            {
                for (int i = 0; i < lstNFAggregateOI.Count; i++)
                {
                    if (lstNFAggregateOI[i].LC == itemCOI.LC)
                    {                        
                        lstNFAggregateOI[i] = itemCOI;
                        return false;
                    }
                }
                lstNFAggregateOI.Add(itemCOI);
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("UpdateAggregateDataToCollection", ex);
                return false;
            }
        }

        /// <summary>
        /// Raises ContractSubscribed with isSubscribe true to subscribe or false to unsubscribe,
        /// always on the UI thread.
        /// </summary>
        private void UpdateContractInMuse(bool isSubscribe, List<MarketWatchItem> lstMuseContract)
        {
            try
            {
                // Invoke is synchronous, so a caller on another thread waits until the event
                // handlers have finished.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart) delegate
                        {
                            GeneralEvents.Reference.RaiseContractSubscribed(lstMuseContract, isSubscribe, Constants.TTModules.OptionChain);
                        });
                }
                else
                    GeneralEvents.Reference.RaiseContractSubscribed(lstMuseContract, isSubscribe, Constants.TTModules.OptionChain);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("UpdateContractInMuse", ex);
            }
        }

        /// <summary>
        /// Method to update the Aggregate data with the live feed
        /// </summary>
        /// <param name="currentTick"></param>
        public void UpdateFeedAggregateOI(Tick currentTick)
        {
            try
            {
                // BeginInvoke queues the update without blocking the feed thread. Exceptions
                // thrown inside the queued delegate are caught there, because the outer catch has
                // already returned by then.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) delegate
                        {
                            try
                            {
                                UpdateFeedData(currentTick);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.SendLog(this, "Exception In UpdateFeedAggregateOI :: " + ex.Message + "Source = " + ex.Source);
                            }
                        });
                }
                else
                    UpdateFeedData(currentTick);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "Exception In UCAggregateOI :: " + ex);
            }
        }
        #endregion

        #region Thread
        /// <summary>
        /// Starts the background redraw thread. A running earlier thread is not joined; only the
        /// reference to it is dropped. IsBackground keeps this thread from holding the process open
        /// on exit.
        /// </summary>
        private void startCalculateTimeThread()
        {
            try
            {
                if (calculateTimeThread != null)
                {
                    if (calculateTimeThread.IsAlive)
                    {
                        IsAvailableControl = false;
                    }
                    calculateTimeThread = null;
                }
                calculateTimeThread = new Thread(CalculateTimeInThread);
                calculateTimeThread.Name = "calculateTimeThread";
                calculateTimeThread.IsBackground = true;
                IsAvailableControl = true;
                calculateTimeThread.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "startCalculateTimeThread " + ex);
            }
        }

        private void CalculateTimeInThread()
        {
            // The first wait runs to the next two-minute boundary of ExchangeTime. Ticks are
            // rounded up to a multiple of the interval. For example, 10:03:30 rounds up to
            // 10:04:00 and the thread sleeps 30 seconds; a time exactly on a boundary sleeps zero.
            DateTime date = Constants.ExchangeTime;
            TimeSpan sFiveMinutesInterval = TimeSpan.FromMinutes((double)2);
            sFiveMinutesInterval = new DateTime(((date.Ticks + sFiveMinutesInterval.Ticks - 1) / sFiveMinutesInterval.Ticks) * sFiveMinutesInterval.Ticks, date.Kind) - date;
            Thread.Sleep(sFiveMinutesInterval);
            // The flag is checked only after each 120000 ms sleep, so after StopThreads one more
            // redraw can still be queued.
            while (IsAvailableControl)
            {
                try
                {
                    // InvalidateVisual must run on the UI thread, so it is queued through the
                    // dispatcher and not called from this thread.
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) delegate
                        {
                            this.InvalidateVisual();
                        });
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.SendLog(this, "Exception In AmountRestrictionsThread :: " + ex.Message + "Source = " + ex.Source);
                }
                finally
                {
                    Thread.Sleep(120000);
                }
            }
        }

        /// <summary>
        /// Apply the live feed to the matching Aggregate OI record
        /// </summary>
        /// <param name="currentTick"></param>
        private void UpdateFeedData(Tick currentTick)
        {
            decimal value;
            try
            {
                // Ticks are ignored unless they are for "OPTSTK" and their LTP is non-zero after
                // Convert.ToInt32, which rounds. A price of 0.4, for example, rounds to 0 and is
                // dropped.
                if (Convert.ToInt32(currentTick.LTPrice) == 0 || currentTick.ExchangeName != "OPTSTK")
                    return;

                // Matches on the row's Token against the tick's ScripCode; only the first match is
                // updated.
                OIData item = lstNFAggregateOI.FirstOrDefault(a => a.Token == currentTick.ScripCode);
                if (item != null)
                {
                    float price = currentTick.LTPrice;
                    // The float goes through its string form to reach a decimal. When parsing
                    // fails, LTP and PrevLTP both stay unchanged.
                    if (decimal.TryParse(price.ToString(), out value))
                    {
                        // PrevLTP takes the old LTP before it is overwritten, so the two values
                        // always hold the last two accepted prices.
                        item.PrevLTP = item.LTP;
                        item.LTP = value;
                    }
                    price = currentTick.Open;
                    if (decimal.TryParse(price.ToString(), out value))
                    {
                        item.OpenPrice = value;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "Exception In UpdateFeedData :: " + ex.Message + "Source = " + ex.Source);
            }
        }
        #endregion

        /// <summary>
        /// Request to launch COI screen
        /// </summary>
        public void RequestData()
        {
            try
            {
                StringBuilder processRequestCOIData = new StringBuilder();
                // Append returns the same builder, so every named StringBuilder here refers to
                // processRequestCOIData, and the message is built up in order. The final text is
                // "|~", the SessionID, then "~3077~3077~~~~^^0^^0^^0~".
                StringBuilder seperator = processRequestCOIData.Append("|").Append("~");
                StringBuilder Seprator = processRequestCOIData.Append(Constants.SessionID).Append("~");                
                StringBuilder Seprator3077 = processRequestCOIData.Append(3077).Append("~");
                int sub_Id_AggregateOI = 3077;
                // MessageCommand already ends in "~", and another "~" is appended right after it,
                // which gives the run of separators after the second 3077.
                string MessageCommand = sub_Id_AggregateOI.ToString() + "~";
                StringBuilder Seprator1 = processRequestCOIData.Append(MessageCommand).Append("~").Append("").Append("~").Append("~").Append("^").Append("").Append("^");

                StringBuilder Seprator4 = processRequestCOIData.Append(0).Append("^");
                StringBuilder Seprator5 = processRequestCOIData.Append("").Append("^").Append(0).Append("^").Append("").Append("^").Append(0);
                StringBuilder Seprator3 = processRequestCOIData.Append("~").Append("");
                if (OnRequest != null)
                    OnRequest(processRequestCOIData.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("RequestData", ex);

            }
        }

        /// <summary>
        /// Method to set decimal places to the COI columns
        /// </summary>
        private void setDecimalPlaces()
        {
            try
            {
                // Columns that are not defined in the grid are skipped. N0 shows whole numbers
                // with group separators, so 1234567.8 displays as 1,234,568.
                if (gcOIData.Columns["POI"] != null)
                {
                    GridColumn column = gcOIData.Columns["POI"];
                    var textEditSettings = new TextEditSettings();
                    textEditSettings.DisplayFormat = "N0";
                    column.EditSettings = textEditSettings;
                }

                if (gcOIData.Columns["CalculatedVol"] != null)
                {
                    GridColumn column = gcOIData.Columns["CalculatedVol"];
                    var textEditSettings = new TextEditSettings();
                    textEditSettings.DisplayFormat = "N0";
                    column.EditSettings = textEditSettings;
                }
                
                if (gcOIData.Columns["CalculatedOI"] != null)
                {
                    GridColumn column = gcOIData.Columns["CalculatedOI"];
                    var textEditSettings = new TextEditSettings();
                    textEditSettings.DisplayFormat = "N0";
                    column.EditSettings = textEditSettings;
                }
                if (gcOIData.Columns["Change1"] != null)
                {
                    GridColumn column = gcOIData.Columns["Change1"];
                    var textEditSettings = new TextEditSettings();
                    textEditSettings.DisplayFormat = "N0";
                    column.EditSettings = textEditSettings;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("setDecimalPlaces", ex);
            }
        }        
        /// <summary>
        /// Method to refresh the last updated time
        /// </summary>
        void setLastUpdatedTime()
        {
            try
            {
                // "hh:mm:ss tt" is a 12-hour clock with an AM/PM marker.
                lbLastUpdateTime.Text = Constants.TradeTigerMessageBoxTitle + " : " + Constants.ExchangeTime.ToString("hh:mm:ss tt");
                // The previous selection is saved before ItemsSource is cleared so that it can be
                // restored after the list is rebuilt.
                string selectedScrip = leOptionScrips.SelectedItem as string;
                leOptionScrips.ItemsSource = null;
                List<string> lstScrips = null;
                if (lstNFAggregateOI.Count > 0)
                {
                    // One dropdown entry per distinct LC, with "ALL" always inserted first at
                    // index 0.
                    lstScrips = lstNFAggregateOI.Select(p => p.LC).Distinct().ToList();
                }
                else
                {
                    lstScrips = new List<string>();
                }
                lstScrips.Insert(0, "ALL");
                leOptionScrips.ItemsSource = lstScrips;
                // The earlier selection is restored only if that scrip still exists; otherwise the
                // selection falls back to index 0, which is "ALL". Either assignment can raise
                // SelectionChanged and reapply the grid filter.
                if (selectedScrip != null && selectedScrip != "ALL")
                {
                    if (lstScrips.Contains(selectedScrip))
                    {
                        leOptionScrips.SelectedItem = selectedScrip;
                        return;
                    }
                }
                leOptionScrips.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("setLastUpdatedTime", ex);
            }
        }
        /// <summary>
        /// Remove all the records in aggregate OI
        /// </summary>
        public void ClearAggregateOI()
        {
            try
            {
                // The unsubscribe list uses the same scrip-master test as the subscribe path. Rows
                // whose name no longer resolves are left out, and the others are sent with their
                // stored LinkingFuturesToken.
                var lstRemove = new List<MarketWatchItem>();
                foreach (var item in lstNFAggregateOI)
                {
                    DerScripMaster scripDetails = MarketData.NFScripmaster.Values.FirstOrDefault(a => a.Name == item.LC && Convert.ToString(a.Category) == "OPTSTK" && a.InstType == "FUT");
                    if (scripDetails != null)
                    {
                        lstRemove.Add(new MarketWatchItem()
                        {
                            InstrumentType = StringHelper.RemoveExpiryMonthFromInstrumentName("OPTSTK"),
                            Exchange = "OPTSTK",
                            Token = item.LinkingFuturesToken
                        });
                    }
                }
                // Unsubscribing runs before Clear, because the tokens are read from the rows that
                // Clear removes.
                UpdateContractInMuse(false, lstRemove);
                this.lstNFAggregateOI.Clear();
                // Ends the redraw loop, and nothing in this control restarts it after a clear.
                this.StopThreads();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "Exception In UCAggregateOI :: " + ex);
            }
        }
        /// <summary>
        /// Method to stop All Threads
        /// </summary>
        private void StopThreads()
        {
            try
            {
                IsAvailableControl = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("StopThreads", ex);
            }
        }

        /// <summary>
        /// Trigger on selection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void leOptionScrips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Clears any earlier filter first, so choosing "ALL" or having no selection shows
                // every row.
                gcOIData.FilterString = null;
                if (leOptionScrips.SelectedItem != null)
                {
                    if (Convert.ToString(leOptionScrips.SelectedItem) != "ALL")
                    {
                        // Builds an equality filter on LC from the selected text placed between
                        // single quotes.
                        gcOIData.FilterCriteria = CriteriaOperator.Parse("[LC] = '" + leOptionScrips.SelectedItem.ToString() + "'");
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "leOptionScrips_SelectionChanged " + ex);
            }
        }


        /// <summary>
        /// Context Menu Items
        /// </summary>
        void AddContextmenu()
        {
            try
            {
                // All commands share mnuItem_Click, which dispatches on the header text.
                // ProcessAggregateOIMenu's case labels must match these headers exactly as
                // spelled.
                OptionSheetContextMenu objContextMenu = new OptionSheetContextMenu();
                objContextMenu.cmdInstrument.Visibility = Visibility.Visible;
                objContextMenu.strikePriceMenu.Visibility = Visibility.Collapsed;
                gcOIData.ContextMenu = objContextMenu.cmAgrregate;
                objContextMenu.mnuSetAsTopBar.Click += new RoutedEventHandler(mnuItem_Click);
                objContextMenu.mnuAddPriceAlert.Click += new RoutedEventHandler(mnuItem_Click);
                objContextMenu.mnuViewChart.Click += new RoutedEventHandler(mnuItem_Click);
                objContextMenu.mnuViewMarketDepth.Click += new RoutedEventHandler(mnuItem_Click);
                objContextMenu.mnuItemHeatap.Click += new RoutedEventHandler(mnuItem_Click);
                objContextMenu.mnuItemOptionChain.Click += new RoutedEventHandler(mnuItem_Click);
                objContextMenu.mnuItemAddToChartBook.Click += new RoutedEventHandler(mnuItem_Click);
                objContextMenu.mnuItemSaveToFile.Click += new RoutedEventHandler(mnuItem_Click);
                gcOIData.ContextMenuOpening += ContextMenu_ContextMenuOpening;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("AddContextmenu", ex);
            }
        }

        private void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // With no visible rows, marking the event handled suppresses the menu, so no command
            // runs without a row to act on.
            if (gcOIData.VisibleRowCount <= 0)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handle Context Menu Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menu = sender as MenuItem;
                if (menu != null)
                {
                    // The header text itself is the command string passed to
                    // ProcessAggregateOIMenu; a null header does nothing.
                    if (menu.Header != null)
                        this.ProcessAggregateOIMenu(menu.Header.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("AddContextmenu", ex);
            }
        }

        /// <summary>
        /// Method to Process the menu click action
        /// </summary>
        /// <param name="action"></param>
        public void ProcessAggregateOIMenu(string action)
        {
            int result;
            try
            {
                // Single-row commands use the focused SelectedItem and stop when none is focused.
                // Market depth and chart commands collect every selected row. A return inside
                // these cases leaves the method without raising anything.
                switch (action)
                {
                    case "Add To Market Wtach":
                    case "Place_Buy":
                    case "Add_To_Chart_Book":
                    case "Add_To_Price_Alert":
                        OIData drSelected = gcOIData.SelectedItem as OIData;
                        if (drSelected == null)
                            return;

                        string instrumentName = Convert.ToString(drSelected.LC);
                        string exchange = Exchange.NFO.ToString();
                        switch (action)
                        {
                            case "Add To Market Wtach":
                                if (OnMuseClickAction != null)
                                {
                                    OnMuseClickAction(action, new MarketWatchItem()
                                        {
                                            Exchange = exchange,
                                            ScripName = instrumentName,
                                            Token = Convert.ToString(drSelected.Token)
                                        }, null);
                                }
                                break;
                            case "Place_Buy":
                                // The row's Token is passed as text to the order, price-alert and
                                // market-watch paths.
                                GeneralEvents.Reference.RaisePlaceOrder(exchange, Convert.ToString(drSelected.Token), Constants.TTModules.OptionChain);
                                break;
                            case "Add_To_Chart_Book":
                                // The chart book takes an integer code, so a Token that does not
                                // parse as int silently skips this command.
                                if (int.TryParse(Convert.ToString(drSelected.Token), out result))
                                    GeneralEvents.Reference.RaiseAddToChartBook(instrumentName, result, false, exchange);
                                break;
                            case "Add_To_Price_Alert":
                                GeneralEvents.Reference.RaiseAddToPriceAlert(exchange, Convert.ToString(drSelected.Token), false, Constants.TTModules.OptionChain, false);
                                break;
                        }
                        break;
                    case "View_Market_Depth":
                    case "View_Real_Time_Chart":
                        // Each selected item is cast to OIData by the foreach while building one
                        // MarketWatchItem per selected row.
                        System.Collections.IList selectedCOIItems = gcOIData.SelectedItems;
                        var lstMarketWatchItems = new List<MarketWatchItem>();
                        foreach (OIData objSelectedItems in selectedCOIItems)
                        {
                            lstMarketWatchItems.Add(new MarketWatchItem()
                                {
                                    Exchange = Exchange.NFO.ToString(),
                                    ScripName = Convert.ToString(objSelectedItems.LC),
                                    InstrumentType = Exchange.NFO.ToString(),
                                    Token = objSelectedItems.Token
                                });
                        }
                        switch (action)
                        {
                            case "View_Market_Depth":
                                if (OnMuseClickAction != null)
                                {
                                    OnMuseClickAction(action, null, lstMarketWatchItems);
                                }
                                break;
                            case "View_Real_Time_Chart":
                                // The chart opens on the focused row's Token, while the full
                                // selection list is passed along with it.
                                OIData chartScrip = gcOIData.SelectedItem as OIData;
                                if (chartScrip == null)
                                    return;
                                if (OnLoadChartBook != null)
                                {
                                    OnLoadChartBook(Convert.ToString(Exchange.NFO), chartScrip.Token, lstMarketWatchItems);
                                }
                                break;
                        }
                        break;
                    case "View_Option_Chain":
                        OIData selectedScrip = gcOIData.SelectedItem as OIData;
                        if (selectedScrip == null)
                            return;

                        if (OnLoadOptionChain != null)
                        {
                            float value;
                            var optionChainInfo = new OptionChainInfo
                            {
                                ExchangeName = Exchange.NFO.ToString(),
                                Symbol = Convert.ToString(selectedScrip.LC),
                                ScripCode = selectedScrip.Token
                            };
                            // LTP goes from decimal to string to float. If parsing fails, LTP
                            // keeps its default.
                            decimal temp = Convert.ToDecimal(selectedScrip.LTP);

                            if (float.TryParse(temp.ToString(), out value))
                            {
                                optionChainInfo.LTP = value;
                            }
                            OnLoadOptionChain(optionChainInfo);
                        }
                        break;
                    case "Save_To_File":
                        SaveOIdatatoFile();
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("mnuItem_Click", ex);
            }
        }        
        /// <summary>
        /// Method to save the data to file.
        /// </summary>
        public void SaveOIdatatoFile()
        {
            try
            {
                // The ExportFiles folder under the startup path is created if it does not exist
                // and is used as the dialog's starting folder.
                string fileName = System.Windows.Forms.Application.StartupPath + "\\ExportFiles";

                var filePath = new DirectoryInfo(fileName);
                if (!filePath.Exists)
                {
                    Directory.CreateDirectory(fileName);
                }
                var oSave = new System.Windows.Forms.SaveFileDialog();
                oSave.DefaultExt = "xls";
                oSave.InitialDirectory = fileName;
                // The default name ends in a 12-hour hhmmss stamp; at 02:05:09 PM it is "OI
                // Export020509".
                oSave.FileName = "OI Export" + Constants.ExchangeTime.ToString("hhmmss");
                oSave.Filter = "Excel files (*.xls)|*.xls";
                if (oSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Because DefaultExt is set, the dialog normally adds ".xls", so this branch
                    // is the usual one. The confirmation message appears only in the else branch,
                    // which also uses text export mode and a fixed sheet name.
                    if (oSave.FileName.IndexOf(".xls") > 0)
                    {
                        tvOIData.ExportToXls(oSave.FileName);
                    }
                    else
                    {
                        var excelOptions = new XlsExportOptions(TextExportMode.Text, true);
                        excelOptions.SheetName = "My Exported Grid";
                        tvOIData.ExportToXls(oSave.FileName.ToString(), excelOptions);
                        CustomMessageBox.CustomMessageBox.MessageBoxResult ob = CustomMessageBox.CustomMessageBox.Show("File Successfully Saved/Exported at ExportFiles Directory.", Constants.TradeTigerMessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("SaveOIdatatoFile", ex);
            }
        }

        /// <summary>
        /// Method to hide all unwanted 
        /// COI grid menus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gcOIData_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {                
                // Only column header menus are changed; all other grid menus open unchanged.
                if (e.MenuType != GridMenuType.Column)
                {
                    return;    
                }
                for (int i = 0; i < e.Customizations.Count; i++)
                {
                    BarItem menuItem = e.Customizations[i] as BarItem;
                    if (menuItem != null &&
                       (menuItem.Name == "Delete Column"     ||
                       menuItem.Name == "Show All Rows"     ||
                       menuItem.Name == "Filter Editor"     ||
                       menuItem.Name == "Best Fit Column" ||
                       menuItem.Name == "Column Chooser"    ||
                       menuItem.Name == "Column Filter Editor" ||
                       menuItem.Name == "Clear Filter"))
                    {
                        // Matching items are hidden, not removed, and are found by their Name.
                        menuItem.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog("gcOIData_ShowGridMenu", ex);
            }
        }
    }
}
