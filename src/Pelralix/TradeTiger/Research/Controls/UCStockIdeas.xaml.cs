/*
 * Shows research stock ideas in a grid with one tab per product type and keeps per-tab lookup
 * lists, filters and column layouts. A tab change stores the old tab's layout if it was modified,
 * records the selected tab's Tag as the current product type, binds the grid to that type's
 * collection on StockIdeaProcessor, sets the default columns and styles, and then restores any
 * layout kept in memory. Data arriving through the stock idea holder's OnLiveDisplayRequest event
 * rebuilds the lookup lists in static dictionaries, and a per-type FilteredObject holds the lookup
 * choices that SetFilter turns into the grid's FilterString. Menu items and double-clicks raise
 * events for market watch, chart and market depth, and orders go to OrderTypeRights.PlaceOrder.
 * Column layouts live as streams in a static dictionary that SaveLayout writes to files and
 * LoadLayout reads back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using DevExpress.XtraPrinting;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using UserControl = System.Windows.Controls.UserControl;


namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Interaction logic for UCStockIdeas.xaml
    /// </summary>
    public partial class UCStockIdeas : UserControl, INotifyPropertyChanged
    {
        #region Member Variables

        #region UI
        /// <summary>
        /// Holds the most recently constructed instance, assigned in the constructor and exposed
        /// through Reference.
        /// </summary>
        static UCStockIdeas mObject;
        /// <summary>
        /// Tag of the selected tab, empty until the first tab change. It is the key into
        /// mfilterobject, the three lookup dictionaries and mCurrentLayout, and it selects the
        /// cases in the column and binding switches.
        /// </summary>
        public string currentProductType = string.Empty;
        /// <summary>
        /// Separate context menu control whose item clicks are wired to this control's handlers in
        /// the constructor.
        /// </summary>
        ResContextMenuControl mMenu;
        /// <summary>
        /// Set to true on the first Loaded event and never reset. As a public field it hides the
        /// inherited FrameworkElement.IsLoaded property when accessed through this type.
        /// </summary>
        public bool IsLoaded;
       
        #endregion

        #region Variable
        /// <summary>
        /// Backing field for FObject. It is a single object, not keyed by product type like
        /// mfilterobject.
        /// </summary>
        private FilteredObject mFObj = new FilteredObject();
        /// <summary>
        /// Backing field for SelectedStockIdea, read by Placeorder and OpenMarketDepth.
        /// </summary>
        private ResearchStockIdea selectedStockIdea;
        /// <summary>
        /// Set to true by View_AutoSaveColumn when a subscribed column's width or visibility
        /// changes. It is set back to false on each tab change and on the first LayoutUpdated after
        /// a bind. It decides whether the grid layout is copied into mCurrentLayout before the tab
        /// switches or the layout is saved.
        /// </summary>
        bool mIsLayoutModified;

        /// <summary>
        /// Layout streams keyed by product type when written by SaveCurrentLayout, and by file name
        /// without extension when read by LoadLayout. Because the field is static, every instance
        /// of the control shares it.
        /// </summary>
        static Dictionary<string, MemoryStream> mCurrentLayout = new Dictionary<string, MemoryStream>();
        /// <summary>
        /// Scratch reference to the layout stream being built or restored. The dictionary holds the
        /// lasting reference.
        /// </summary>
        MemoryStream mTempLayout;

        /// <summary>
        /// Per product type: distinct security ids in ascending order with AllScripText inserted at
        /// index 0. It is the source for cmbLookUpSecurityId and is shared across instances because
        /// it is static.
        /// </summary>
        private static Dictionary<string, ObservableCollection<string>> mSecFetchedData = new Dictionary<string, ObservableCollection<string>>();
        /// <summary>
        /// Per product type: distinct issue names in ascending order with AllScripText first. It is
        /// the source for cmbLookUpExchangeId.
        /// </summary>
        private static Dictionary<string, ObservableCollection<string>> mexFetchedData = new Dictionary<string, ObservableCollection<string>>();
        /// <summary>
        /// Per product type: distinct status display texts in first-seen order with AllScripText
        /// first. It is the source for txtkBTrackRecord.
        /// </summary>
        private static Dictionary<string, ObservableCollection<string>> _IssueyName = new Dictionary<string, ObservableCollection<string>>();

        /// <summary>
        /// Current filter choices of this instance, one entry per product type. The constructor
        /// adds all three entries, and indexing with any other product type throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, FilteredObject> mfilterobject=new Dictionary<string,FilteredObject>();
      
        #endregion


        #endregion

        #region Events
        /// <summary>
        /// Raised by AddSelectedItem with the sender text "Research" for any target other than
        /// AdvMktSummaryTag.
        /// </summary>
        public event OnAddScripHandler OnAddScrip;
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);

        /// <summary>
        /// Raised by AddSelectedItem only when the target is AdvMktSummaryTag.
        /// </summary>
        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary;
        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);

        public event OnMarketDepthHandler OnMarketDepth;
        public delegate void OnMarketDepthHandler(object sender, OrderEventArgs e);

        /// <summary>
        /// Raised by ShowGraph with the exchange, the symbol and the ViewChart action.
        /// </summary>
        public event OnGraphViewHandler OnGraphView;
        public delegate void OnGraphViewHandler(object sender, OrderEventArgs e);

        public event OnStockInvestorOrderPlaceHandler OnStockInvestorOrderPlace;
        public delegate void OnStockInvestorOrderPlaceHandler(IOrder sender);

        /// <summary>
        /// Raised by OpenMarketDepth with the ShortCutKey action.
        /// </summary>
        public event OnStockInvestorMarketDepathHandler OnStockInvestorMarketDepath;
        public delegate void OnStockInvestorMarketDepathHandler(object sender, OrderEventArgs StockIdea);
        #endregion

        #region Propertie
        public FilteredObject FObject
        {
            get { return mFObj; }
            // Raises PropertyChanged on every assignment, even when the same object is assigned
            // again.
            set
            {
                mFObj = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FObject"));
                }
            }
        }

        public ResearchStockIdea SelectedStockIdea
        {
            get { return selectedStockIdea; }
            // Raises PropertyChanged only when the reference actually changes.
            set
            {
                if (selectedStockIdea != value)
                {
                    selectedStockIdea = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("SelectedStockIdea"));
                    }
                }
            }
        }

        public static UCStockIdeas Reference
        {
            // Returns null until the first instance has been constructed.
            get { return mObject; }
        }
        #endregion

        #region Constructor and Destructor
        public UCStockIdeas()
        {
            // Runs first so that the named XAML elements used below already exist.
            InitializeComponent();

            try
            {
                // Creates the separate menu control so its items can be wired. Only the handlers
                // are attached here, and the control itself is not placed as the grid's menu.
                mMenu = new ResContextMenuControl();

                mMenu.mnuAddScrip.Click += mnuAddScrip_Click;
                mMenu.mnuAddAllScrip.Click += mnuAddAllScrip_Click;

                mMenu.mnuSaveLayout.Click += mnuSaveLayout_Click;
                mMenu.mnuRemoveLayout.Click += mnuRemoveLayout_Click;
                mMenu.mnuItemSaveReport.Click += mnuItemSaveReport_Click;

                stockIdeasSelector.tbcTabControl.SelectionChanged += tbcTabControl_SelectionChanged;
                // The holder keeps a reference to this control through this handler, so new data
                // for any product type reaches Reference_NewStockIdeaReceived.
                StockIdeaProcessor.OBJStockIdeaHolder.OnLiveDisplayRequest += Reference_NewStockIdeaReceived;
                // The XAML menu cmSearchResult becomes the grid's context menu, and its Opened
                // event sets the chart item's visibility.
                gridControl.ContextMenu = cmSearchResult;
                gridControl.ContextMenu.Opened += ContextMenu_Opened;
                
                this.Loaded += UCStockIdeas_Loaded;
                mObject=this  ;
                // Each product type starts with its track record choice set to AllScripText. The
                // security and exchange choices start as null, which RefreshFilter shows as
                // AllScripText and SetFilter leaves out.
                mfilterobject.Add(Constants.ResearchStockIdeas.ToString(),new FilteredObject{TxtkBTrackRecord=Constants.AllScripText});
                mfilterobject.Add(Constants.RecomendationHistory.ToString(),new FilteredObject{TxtkBTrackRecord=Constants.AllScripText});
                mfilterobject.Add(Constants.ResearchDailyCallUpdates.ToString(),new FilteredObject{TxtkBTrackRecord=Constants.AllScripText});
                
                DataContext = this;

               // When no tab is selected yet and the tab control has items, selecting index 0
               // raises SelectionChanged, which runs the full tab-change sequence for the first
               // tab. The filter objects above must exist before that happens.
               if(this.stockIdeasSelector.tbcTabControl.SelectedItem==null)
               {
                 this.stockIdeasSelector.tbcTabControl.SelectedIndex=0;
               }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            try
            {
                // The chart item is hidden only on the recommendation history tab. If no tab is
                // selected, the cast and Tag access throw, and the exception is logged.
                if (((HeaderedContentControl)stockIdeasSelector.tbcTabControl.SelectedItem).Tag.ToString() != Constants.RecomendationHistory)
                {
                    mnuItemViewChart.Visibility = Visibility.Visible;
                }
                else
                {
                    mnuItemViewChart.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Called by the holder's event and by RequestStockIdeas. The lock on the collection covers
        /// only the queuing of the work, because the lambda runs later on the UI thread outside the
        /// lock.
        /// </summary>
        private void Reference_NewStockIdeaReceived(string productType, ObservableCollection<ResearchStockIdea> e)
        {
            lock (e)
            {
                try
                {
                    // BeginInvoke queues the rebuild and returns at once, so the lookup lists are
                    // not ready when this method returns.
                    DispatcherOperation operation = Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            // The previous list is cleared before it is replaced, so any control
                            // still bound to the old instance sees it empty rather than stale.
                            if (mSecFetchedData.ContainsKey(productType))
                                mSecFetchedData[productType].Clear();

                            // Duplicates are dropped before sorting. For example, ids B, A, B
                            // become A, B, and after the insert below the list reads AllScripText,
                            // A, B.
                            mSecFetchedData[productType] = new ObservableCollection<string>(e.Select(r => r.SecurityId).Distinct().OrderBy(r => r));
                            mSecFetchedData[productType].Insert(0, Constants.AllScripText);

                            if (mexFetchedData.ContainsKey(productType))
                                mexFetchedData[productType].Clear();

                            mexFetchedData[productType] = new ObservableCollection<string>(e.Select(r => r.GetIssueName()).Distinct().OrderBy(r => r));
                            mexFetchedData[productType].Insert(0, Constants.AllScripText);

                            if (_IssueyName.ContainsKey(productType))
                                _IssueyName[productType].Clear();

                            // No OrderBy is applied here, so statuses keep the order in which they
                            // first appear in the collection.
                            _IssueyName[productType] = new ObservableCollection<string>(e.Select(r => r.GetStatusDisplay()).Distinct());
                            _IssueyName[productType].Insert(0, Constants.AllScripText);

                            // Queues a second dispatcher operation that points the three lookup
                            // controls at the new lists and reapplies the stored choices.
                            RefreshFilter();
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.ErrorLog(this, ex.ToString());
                        }
                    }));
                    return;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.ErrorLog(this, ex.ToString());
                    return;
                }
            }
        }
        private void UCStockIdeas_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsLoaded)
                {
                    IsLoaded = true;
                }

                // The menu items stay visible only when the control sits directly in a RibbonTab
                // whose header is ResearchPredefinedColumnSeting. In every other host, place order
                // and chart are hidden and market depth keeps its XAML visibility.
                RibbonTab ribbonTab = Parent as RibbonTab;
                if (ribbonTab != null)
                {
                    if (ribbonTab.Header.ToString() == Constants.ResearchPredefinedColumnSeting)
                    {
                        mnuItemPlaceOrder.Visibility = Visibility.Visible;
                        mnuItemViewChart.Visibility = Visibility.Visible;
                        mnuItemMarketDepth.Visibility = Visibility.Visible;
                        return;
                    }
                }
                mnuItemPlaceOrder.Visibility = Visibility.Collapsed;
                mnuItemViewChart.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void tbcTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The steps run in a fixed order. The old layout is saved under the old product
                // type while the grid still shows it. The flag is cleared before binding. The new
                // type is shared with the holder. Then the grid is bound, the default columns and
                // styles are set, and the saved layout is restored last so that it overrides the
                // defaults.
                ThreadStart changeTab = () =>
                {
                    // Skipped on the first selection, when no product type has been recorded yet.
                    if (!string.IsNullOrEmpty(currentProductType))
                        if (mIsLayoutModified)
                            SaveCurrentLayout(currentProductType);

                    mIsLayoutModified = false;

                    // The tab's Tag becomes the product type. It needs to match one of the three
                    // constants for the bindings, columns and filters to apply.
                    currentProductType = ((TabItem)stockIdeasSelector.tbcTabControl.SelectedItem).Tag.ToString();

                    // The holder is told which product type is on screen.
                    StockIdeaProcessor.OBJStockIdeaHolder.currentProductType = currentProductType;

                    FetchStockIdeas();
                    ReSubscribeDefaultColumnEVENTS();
                    ApplyStyle();
                    RestoreCurrentLayout();
                };

                // When called off the UI thread, Dispatcher.Invoke runs the sequence synchronously
                // on the UI thread, so the caller waits for it to finish.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    object opr = Dispatcher.Invoke(DispatcherPriority.Normal, changeTab);
                }
                else
                {
                    changeTab();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
           
        }

        private void mnuItemSaveReport_Click(object sender, RoutedEventArgs e)
        {
            // The current product type becomes the default file and sheet name of the export.
            ExportData(currentProductType);
        }

        private void mnuAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            // With no visible rows there is nothing to add, so no event is raised.
            if (gridControl.VisibleRowCount == 0) return;
            AddSelectedItem(true, Constants.ResearchMarketWatchTag);
        }

        private void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0)
            {
                return;
            }

            AddSelectedItem(false, Constants.ResearchMarketWatchTag);
        }

        private void ApplyStyle()
        {
            try
            {
                // FindResource throws when a key is missing, and the exception is logged by the
                // catch. Each style is applied only if its column exists.
                Style posLabelStyle = gridControl.FindResource(Constants.ViewTypePositiveCellStyle) as Style;
                if (gridControl.Columns[Constants.RecommendedOn] != null)
                {
                    gridControl.Columns[Constants.RecommendedOn].CellStyle = posLabelStyle;
                }

                Style negLabelStyle = gridControl.FindResource(Constants.ViewTypeCurrentPriceCellStyle) as Style;
                if (gridControl.Columns[Constants.CurrentPrice] != null)
                {
                    gridControl.Columns[Constants.CurrentPrice].CellStyle = negLabelStyle;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this,
                       "Function: ApplyStyle  Message: " + ex.Message + "  StackTracs: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Hides every column and removes it from the column chooser, then shows the columns for
        /// the current product type with fixed headers and positions. A product type outside the
        /// switch leaves every column hidden.
        /// </summary>
        private void ReSubscribeDefaultColumnEVENTS()
        {
            try
            {
                for (int i = 0; i < gridControl.Columns.Count; i++)
                {
                    gridControl.Columns[i].Visible = false;
                    gridControl.Columns[i].ShowInColumnChooser = false;
                }

                switch (currentProductType)
                {
                    case Constants.ResearchStockIdeas:
                    case Constants.ResearchDailyCallUpdates:
                        // Stock ideas and daily call updates share one column set. Only stock
                        // ideas adds the channel column at position 0, so the daily updates list
                        // starts at position 1.
                        if (currentProductType == Constants.ResearchStockIdeas)
                        {
                            ShowColumn(Constants.ResearchChannel, Constants.ResearchRecommendedBy, 0);
                        }
                        ShowColumn(Constants.StockIdeaScrip, Constants.ResearchScrip, 1);
                        ShowColumn(Constants.BuyBelow, Constants.ResearchBuyAt, 2);
                        ShowColumn(Constants.BonusClassification, Constants.ResearchBonus, 3);
                        ShowColumn(Constants.Message, Constants.ResearchRationale, 4);
                        ShowColumn(Constants.GoodFor, Constants.GoodFor, 5);
                        ShowColumn(Constants.RecommendedOn, Constants.ResearchRecommendOn, 6);
                        ShowColumn(Constants.TradeDuration, Constants.ResearchRecommended, 7);
                        ShowColumn(Constants.PriceLevels, Constants.ResearchPriceLevels, 8);
                        ShowColumn(Constants.CurrentPrice, Constants.CurrentPrice, 9);
                        ShowColumn(Constants.DisplayLabel, Constants.DisplayLabel, 10);
                        ShowColumn(Constants.StockRating, Constants.ResearchStockRating, 11);
                        HideColumn(Constants.IsNew);
                        HideColumn(Constants.SubTitle);
                        break;

                    // History orders channel, buy-at and scrip differently from the other tabs. It
                    // shows IsNew and leaves position 6 unassigned.
                    case Constants.RecomendationHistory:
                        ShowColumn(Constants.ResearchChannel, Constants.ResearchRecommendedBy, 0);
                        ShowColumn(Constants.BuyBelow, Constants.ResearchBuyAt, 1);
                        ShowColumn(Constants.StockIdeaScrip, Constants.ResearchScrip, 2);
                        ShowColumn(Constants.BonusClassification, Constants.ResearchBonus, 3);
                        ShowColumn(Constants.Message, Constants.ResearchRationale, 4);
                        ShowColumn(Constants.GoodFor, Constants.GoodFor, 5);
                        ShowColumn(Constants.PriceLevels, Constants.ResearchPriceLevels, 7);
                        ShowColumn(Constants.CurrentPrice, Constants.CurrentPrice, 8);
                        ShowColumn(Constants.IsNew, Constants.ResearchIsNew, 9);
                        ShowColumn(Constants.DisplayLabel, Constants.DisplayLabel, 10);
                        ShowColumn(Constants.StockRating, Constants.ResearchStockRating, 11);
                        HideColumn(Constants.TradeDuration);
                        HideColumn(Constants.SubTitle);
                        HideColumn(Constants.StockRatingUserFacing);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        
        }

        private void ShowColumn(string fieldName, string header, int visibleIndex)
        {
            // A field name that has no column in the grid is ignored.
            GridColumn column = gridControl.Columns[fieldName];
            if (column != null)
            {
                column.Header = header;
                column.Visible = true;
                column.ShowInColumnChooser = true;
                column.VisibleIndex = visibleIndex;
            }
        }

        private void HideColumn(string fieldName)
        {
            GridColumn column = gridControl.Columns[fieldName];
            if (column != null)
            {
                column.Visible = false;
                column.ShowInColumnChooser = false;
            }
        }

        private void FetchStockIdeas()
        {
            try
            {
                // Marshals BindStockIdeas to the UI thread and waits for it when called from
                // another thread.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    object opr = Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => BindStockIdeas()));
                }
                else
                {
                    BindStockIdeas();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        private void BindStockIdeas()
        {
            try
            {
                // The lock serialises this body with any other code that locks the same grid
                // instance.
                lock (gridControl)
                {
                    // Detaches the previous collection before the switch picks the collection for
                    // the new product type.
                    gridControl.ItemsSource = null;
               
                    switch (currentProductType)
                    {
                        case Constants.ResearchStockIdeas:
                            gridControl.CurrentItem = null;
                            // Each case follows the same order. It clears the current item, builds
                            // the lookups if they are missing, asks the holder to handle the
                            // securities to fetch for this type, and then binds the grid to the
                            // holder's collection for that type.
                            RequestStockIdeas(StockIdeaProcessor.StockIdeaAllCalls);
                            StockIdeaProcessor.OBJStockIdeaHolder.HandleSecToFetch(Constants.ResearchStockIdeas);

                            gridControl.ItemsSource = StockIdeaProcessor.StockIdeaAllCalls;

                            break;

                        case Constants.RecomendationHistory:
                            gridControl.CurrentItem = null;
                            RequestStockIdeas(StockIdeaProcessor.StockIdeaBooked);
                            StockIdeaProcessor.OBJStockIdeaHolder.HandleSecToFetch(Constants.RecomendationHistory);
                            gridControl.ItemsSource = StockIdeaProcessor.StockIdeaBooked;

                            break;

                        case Constants.ResearchDailyCallUpdates:
                            gridControl.CurrentItem = null;
                            RequestStockIdeas(StockIdeaProcessor.StockIdeaUpdates);
                            StockIdeaProcessor.OBJStockIdeaHolder.HandleSecToFetch(Constants.ResearchDailyCallUpdates);
                            gridControl.ItemsSource = StockIdeaProcessor.StockIdeaUpdates;

                            break;
                    }

                    // Queues the lookup sources and stored choices for the new product type.
                    RefreshFilter();
                    // Added on every bind. The handler removes itself after it fires once, so each
                    // bind produces one reset of mIsLayoutModified on the next layout pass,
                    // clearing column changes made by the default column setup.
                    gridControl.LayoutUpdated += gridControl_LayoutUpdated;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this,
                       "Function: FetchStockIdeas  Message: " + ex.Message + "  StackTracs: " + ex.StackTrace);
            }
        }

        private void RequestStockIdeas(object stockIdeas)
        {
            ThreadStart request = () =>
            {
                // Builds the lookups only when the current type has no list or an empty one. A
                // built list always contains at least AllScripText, so in practice this runs once
                // per type.
                if (!mSecFetchedData.ContainsKey(currentProductType) || mSecFetchedData[currentProductType].Count == 0)
                {
                    // The argument must be an ObservableCollection<ResearchStockIdea>, otherwise
                    // the cast throws. The rebuild is itself queued with BeginInvoke, so it
                    // completes later.
                    Reference_NewStockIdeaReceived(currentProductType, (ObservableCollection<ResearchStockIdea>)stockIdeas);
                }
            };

            if (Dispatcher.Thread != Thread.CurrentThread)
            {
                object opr = Dispatcher.Invoke(DispatcherPriority.Normal, request);
            }
            else
            {
                request();
            }
        }

        private void RefreshFilter()
        {
            try
            {
                // currentProductType is read when the queued lambda runs, not when it is queued.
                DispatcherOperation operation = Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    // The lookup sources are replaced only when data exists for the type, but the
                    // displayed choices below are always reset from the filter object.
                    if (mSecFetchedData.ContainsKey(currentProductType))
                    {
                        cmbLookUpSecurityId.ItemsSource = mSecFetchedData[currentProductType];
                        cmbLookUpExchangeId.ItemsSource = mexFetchedData[currentProductType];
                        txtkBTrackRecord.ItemsSource = _IssueyName[currentProductType];
                    }

                    // A null stored choice is displayed as AllScripText, so a type that has never
                    // been filtered shows "all" in every box.
                    txtkBTrackRecord.Text = mfilterobject[currentProductType].TxtkBTrackRecord == null ? Constants.AllScripText : mfilterobject[currentProductType].TxtkBTrackRecord;
                    cmbLookUpSecurityId.EditValue = mfilterobject[currentProductType].CmbLookUpSecurityId == null ? Constants.AllScripText : mfilterobject[currentProductType].CmbLookUpSecurityId;
                    cmbLookUpExchangeId.EditValue = mfilterobject[currentProductType].CmbLookUpExchangeId == null ? Constants.AllScripText : mfilterobject[currentProductType].CmbLookUpExchangeId;
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }

        }

        private void ShowGraph(string exchange, string symbol)
        {
            try
            {
                // A null exchange throws here and is logged. The event is raised only when the
                // exchange and the symbol are both non-empty.
                if (exchange.Length > 0)
                {
                    if (symbol != null)
                    {
                        if (symbol.Length > 0)
                        {
                            OrderEventArgs orderEventArgs = new OrderEventArgs(exchange, symbol, Constants.ViewChart);
                            if (OnGraphView != null)
                            {
                                OnGraphView(this, orderEventArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Returns the focused row as a market watch item, or null when no row is focused or has a
        /// negative handle, or when anything fails. For example, a row of an unexpected type makes
        /// the cast throw, and null is returned.
        /// </summary>
        public MarketWatchItem FetchResearchData()
        {
            MarketWatchItem marketWatchItem = null;
            try
            {
                GridViewBase view = gridControl.View as GridViewBase;
                // The row type depends on the view: tvStockIdeas rows are read as
                // SimpleResearchCall, and rows of any other grid view as ResearchCallBaseData.
                if (view == tvStockIdeas)
                {
                    int rowHandle = tvStockIdeas.FocusedRowHandle;
                    if (rowHandle >= 0)
                    {
                        SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);
                        marketWatchItem = new MarketWatchItem();
                        marketWatchItem.Exchange = researchCall.Exchange;
                        marketWatchItem.ExchangeName = researchCall.Exchange.Trim();
                        marketWatchItem.Symbol = researchCall.ScripName;
                        marketWatchItem.ScripCode = researchCall.ScripCode;
                    }
                }
                else if (view != null)
                {
                    int rowHandle = view.FocusedRowHandle;
                    if (rowHandle >= 0)
                    {
                        ResearchCallBaseData researchCall = (ResearchCallBaseData)gridControl.GetRow(rowHandle);
                        marketWatchItem = new MarketWatchItem();
                        marketWatchItem.Exchange = researchCall.Exchange;
                        marketWatchItem.ExchangeName = researchCall.Exchange.Trim();
                        marketWatchItem.Symbol = researchCall.ScripName;
                        marketWatchItem.ScripCode = researchCall.ScripCode;
                    }
                }
            }
            catch
            {
                marketWatchItem = null;
            }
            return marketWatchItem;
        }

        /// <summary>
        /// Collects scrips into market watch items and raises one event with the whole list. The
        /// target picks the event, and nothing is raised when the list is empty.
        /// </summary>
        private void AddSelectedItem(bool addAll, string target)
        {
            try
            {
                List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                MarketWatchItem marketWatchItem = null;

                // With addAll, every visible data row is added, and duplicates are kept.
                if (addAll)
                {
                    // If a row fails, the error is logged and the items collected before it are
                    // still sent.
                    try
                    {
                        for (int i = 0; i < gridControl.VisibleRowCount; i++)
                        {
                            // The visible index is mapped to its row handle; group rows have
                            // negative handles and are skipped.
                            int rowHandle = gridControl.GetRowHandleByVisibleIndex(i);
                            if (rowHandle < 0) continue;
                            ResearchStockIdea stockIdea = (ResearchStockIdea)gridControl.GetRow(rowHandle);
                            marketWatchItem = new MarketWatchItem();
                            marketWatchItem.Exchange = stockIdea.Exchange;
                            marketWatchItem.ExchangeName = stockIdea.Exchange.Trim();
                            marketWatchItem.ScripCode = stockIdea.SecurityId;
                            marketWatchItem.Symbol = stockIdea.Symbol;
                            marketWatchItems.Add(marketWatchItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.ErrorLog(this, ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        // Only selected rows are taken, and a symbol and exchange pair already in
                        // the list is skipped. For example, two selected rows for the same symbol
                        // on the same exchange yield one item.
                        foreach (int rowHandle in tvStockIdeas.GetSelectedRowHandles())
                        {
                            ResearchStockIdea stockIdea = (ResearchStockIdea)gridControl.GetRow(rowHandle);
                            marketWatchItem = marketWatchItems.FirstOrDefault(m => m.Symbol == stockIdea.Symbol && m.Exchange == stockIdea.Exchange);
                            if (marketWatchItem == null)
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.Exchange = stockIdea.Exchange;
                                marketWatchItem.ExchangeName = stockIdea.Exchange.Trim();
                                marketWatchItem.ScripCode = stockIdea.SecurityId;
                                marketWatchItem.Symbol = stockIdea.Symbol;
                                marketWatchItems.Add(marketWatchItem);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.ErrorLog(this, ex.Message);
                    }
                }

                if (marketWatchItems.Count > 0)
                {
                    if (target != Constants.AdvMktSummaryTag)
                    {
                        if (OnAddScrip != null)
                        {
                            OnAddScrip("Research", marketWatchItems);
                        }
                    }
                    else if (OnAddScripAdvMktSummary != null)
                    {
                        OnAddScripAdvMktSummary("Research", marketWatchItems);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ViewCharts()
        {
            try
            {
                // Returns early only when there is no focused row and the focused handle is
                // negative.
                if (tvStockIdeas.FocusedRow == null)
                {
                    if (tvStockIdeas.FocusedRowHandle < 0)
                    {
                        return;
                    }
                }

                int rowHandle = tvStockIdeas.FocusedRowHandle;
                ResearchStockIdea stockIdea = (ResearchStockIdea)gridControl.GetRow(rowHandle);
                if (stockIdea != null)
                {
                    // The exchange is trimmed before ShowGraph checks it.
                    ShowGraph(stockIdea.Exchange.Trim(), stockIdea.Symbol);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a row opens a chart on every tab except recommendation history.
            if (((HeaderedContentControl)stockIdeasSelector.tbcTabControl.SelectedItem).Tag.ToString() != Constants.RecomendationHistory)
            {
                ViewCharts();
            }
        }

        private void gridControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                // Marking the event handled when no rows are selected stops the context menu from
                // opening.
                if (tvStockIdeas.SelectedRows.Count == 0)
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ExportData(string defaultSheetName)
        {
            try
            {
                // Creates the export folder if needed so that the dialog can start in it.
                DirectoryInfo excelInfo = new DirectoryInfo(FoldersPath.Reference.ExportPath);
                if (!excelInfo.Exists)
                {
                    excelInfo.Create();
                }

                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = Constants.ExcelFilter;
                saveFileDialog.InitialDirectory = FoldersPath.Reference.ExportPath;
                // The default name joins the export path, the sheet name, an underscore and the
                // exchange time in DateTimeNetFormat.
                saveFileDialog.FileName = FoldersPath.Reference.ExportPath + defaultSheetName + "_" + Constants.ExchangeTime.ToString(Constants.DateTimeNetFormat);
                saveFileDialog.DefaultExt = Constants.XLSF;

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // IndexOf greater than 0 is required, so a name containing the XLSX text
                    // anywhere past its first character goes to the xlsx export. That path shows
                    // no message, and every other name goes to the xls export below.
                    if (saveFileDialog.FileName.IndexOf(Constants.XLSX) > 0)
                    {
                        tvStockIdeas.ExportToXlsx(saveFileDialog.FileName);
                    }
                    else
                    {
                        // The xls export writes cell text, uses the current product type as the
                        // sheet name and includes hyperlinks.
                        XlsExportOptions xlsOptions = new XlsExportOptions(TextExportMode.Text, true);
                        xlsOptions.SheetName = currentProductType;
                        xlsOptions.ExportHyperlinks = true;
                        tvStockIdeas.ExportToXls(saveFileDialog.FileName.ToString(), xlsOptions);

                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Exported successfully", Constants.MetroWindowParent,
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                            CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    }
                }
                // The usage record is written after the dialog closes, even when it was cancelled.
                UATResearch_Data usageData = new UATResearch_Data(0);
                usageData.IsExport = true;
                usageData.ReportType = TTModules.ResearchData;
                UATLogger.Log(usageData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        public void RestoreLayout(string ReportLayout)
        {
            try
            {
              // The folder path and the name are joined with no separator added, so the folder
              // value must end with one. A missing file is ignored.
              string  Layoutsetting = new StringBuilder().Append(FoldersPath.Reference.ResearchLayout).Append(ReportLayout).ToString();

              if (File.Exists(Layoutsetting))
              {
                  gridControl.RestoreLayoutFromXml(Layoutsetting);
              }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }
       
        private void mnuSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The file name is the login id, an underscore, the current product type and the
                // StockIdeaLayout suffix. It is written straight to disk, and mCurrentLayout is
                // not changed.
                string layoutsetting = Constants.LoginID + "_" + currentProductType + Constants.StockIdeaLayout;

                DirectoryInfo layoutDir = new DirectoryInfo(FoldersPath.Reference.ResearchLayout);
                if (!layoutDir.Exists)
                {
                    layoutDir.Create();
                }

                string currentResLayout = FoldersPath.Reference.ResearchLayout + layoutsetting;
                gridControl.SaveLayoutToXml(currentResLayout);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void mnuRemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Deletes the same file that mnuSaveLayout_Click writes. The grid's current layout
                // and mCurrentLayout stay as they are.
                string layoutsetting = Constants.LoginID + "_" + currentProductType + Constants.StockIdeaLayout;
                if (Directory.Exists(FoldersPath.Reference.ResearchLayout))
                {
                    if (File.Exists(FoldersPath.Reference.ResearchLayout + layoutsetting))
                    {
                        File.Delete(FoldersPath.Reference.ResearchLayout + layoutsetting);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void hpText_Click(object sender, RoutedEventArgs e)
        {
            // Passes the link's URI text to Process.Start, which hands it to the shell to open.
            string s = (((Hyperlink)sender).NavigateUri.ToString());
            if(s.Length>0)
            {System.Diagnostics.Process PS= System.Diagnostics.Process.Start (s) ;}
        }
        private void SetFilter() 
        {
            // Builds the grid filter from the current type's three choices. A choice that is null
            // or AllScripText adds nothing, and an included choice adds its constant prefix, the
            // value and a "$" marker.
            StringBuilder strBuilt = new StringBuilder();
            try
            {
                if (mfilterobject[currentProductType].CmbLookUpSecurityId != null)
                {
                    if (mfilterobject[currentProductType].CmbLookUpSecurityId != Constants.AllScripText)
                    {
                        strBuilt.Append(String.Concat(Constants.FilterExpressionOne, mfilterobject[currentProductType].CmbLookUpSecurityId, "$"));
                    }
                }

                // An And separator is appended whenever anything has been built so far. Skipped
                // choices therefore leave extra separators, which the replacements below work on.
                // For example, with only a security chosen, the string is the security part
                // followed by two separators.
                if (strBuilt.Length != 0)
                {
                    strBuilt.Append(Constants.FilterExpressionAnd);
                }

                if (mfilterobject[currentProductType].TxtkBTrackRecord != null)
                {
                    if (mfilterobject[currentProductType].TxtkBTrackRecord != Constants.AllScripText)
                    {
                        strBuilt.Append(String.Concat(Constants.FilterExpressionTwo, mfilterobject[currentProductType].TxtkBTrackRecord, "$"));
                    }
                }

                if (strBuilt.Length != 0)
                {
                    strBuilt.Append(Constants.FilterExpressionAnd);
                }

                if (mfilterobject[currentProductType].CmbLookUpExchangeId != null)
                {
                    if (mfilterobject[currentProductType].CmbLookUpExchangeId != Constants.AllScripText)
                    {
                        strBuilt.Append(String.Concat(Constants.FilterExpressionThree, mfilterobject[currentProductType].CmbLookUpExchangeId, "$"));
                    }
                }

                // When all three choices are null or AllScripText, nothing is appended and the
                // grid's FilterString becomes empty.
                string finalText = strBuilt.ToString();
                finalText = finalText.Replace(Constants.FilterExpressionReplaceOne, Constants.FilterExpressionAnd);
                // Trim removes "$" only at the two ends of the string, so markers between parts
                // remain for the replacements.
                finalText = finalText.Trim(new char[] { '$' });
                finalText = finalText.Replace(Constants.FilterExpressionAnd, Constants.FilterExpressionReplaceThree);
                gridControl.FilterString = finalText;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        #region PropertyChanged and INotifyPropertyChanged Members

        /// <summary>
        /// Starts with an empty delegate, so the event is non-null from construction.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        private void cmbLookUpEditScrip_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                var newValue = sender as LookUpEdit;

                if (newValue == null)
                {
                    return;
                }
              // Any LookUpEdit whose name is not cmbLookUpSecurityId is treated as the exchange
              // lookup.
              if(newValue.Name=="cmbLookUpSecurityId")
                {
                    // A null edit value is stored as null, which SetFilter treats as "all" and
                    // leaves out of the filter.
                    mfilterobject[currentProductType].CmbLookUpSecurityId = newValue.EditValue == null ? null : newValue.EditValue.ToString();
                }
                else
                {
                    // A null edit value is stored as null, so the exchange part is dropped from
                    // the filter.
                    mfilterobject[currentProductType].CmbLookUpExchangeId = newValue.EditValue == null ? null : newValue.EditValue.ToString();
                }

                SetFilter();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
           
        }
       
        private void cmbBuySellType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A change with no added item, such as a deselection, keeps the previous track
                // record choice.
                if (e.AddedItems.Count == 0) return;

                // Only the first added item's text is kept.
                mfilterobject[currentProductType].TxtkBTrackRecord = e.AddedItems[0].ToString();
                
                SetFilter();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Sorting and grouping are turned off on every column each time the grid menu opens, as
        /// the research watches' grid menus do.
        /// </summary>
        private void gridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                foreach (var column in gridControl.Columns)
                {
                    column.AllowSorting = DevExpress.Utils.DefaultBoolean.False;
                    column.AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCStockIdeas: Error on gridView_ShowGridMenu :" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #region Bulk orders

        public void Placeorder(BuySellType buy, Constants.IgOrderType ign, bool isSam, bool isShortCut = false)
        {
            try
            {
                var orders = new PriceDetails();
                orders.BuySell = buy;
                // A null SelectedStockIdea throws here, and the exception is logged, so no order
                // is placed.
                orders.Exchange = SelectedStockIdea.Exchange;
                orders.ScripCode = SelectedStockIdea.SecurityId;
                orders.CanCopyOnBulk = false;

                RibbonTab _MetroWindow = this.Parent as RibbonTab;
                // Validity depends on the exchange only for shortcut orders from the predefined
                // research ribbon tab, and every other call uses DAY.
                if (ign == Constants.IgOrderType.SHORTKEY && _MetroWindow != null && _MetroWindow.Header.ToString() == Constants.ResearchPredefinedColumnSeting)
                {
                    // Enum.TryParse is case-sensitive by default. Exchange text that does not
                    // parse maps to -1, which matches no case, so Validity keeps the value it had
                    // in the new PriceDetails.
                    switch (Enum.TryParse(Constants.GetExchange(orders.Exchange), out Exchange exchange) ? exchange : (Exchange)(-1))
                    {
                        case Exchange.NSE:
                        case Exchange.NSEWDM:
                            orders.Validity = OrderValidity.IFF;
                            break;

                        case Exchange.BSE:
                        case Exchange.BSEDE:
                            orders.Validity = OrderValidity.DAY;
                            break;

                        case Exchange.NCDEX:
                        case Exchange.MCX:
                            orders.Validity = OrderValidity.GTD;
                            break;
                    }
                }
                else
                {
                    orders.Validity = OrderValidity.DAY;
                }

                // Building and sending the order is left to OrderTypeRights, with the side, order
                // type and flag passed through.
                OrderTypeRights.PlaceOrder(orders, buy, ign, isSam);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        #endregion

        private void mnuItemPlaceOrder_Click(object sender, RoutedEventArgs e)
        {
            // The menu item always places a buy as a shortcut order with isSam false.
            Placeorder(BuySellType.B, Constants.IgOrderType.SHORTKEY, false,false);
        }

        private void mnuItemViewChart_Click(object sender, RoutedEventArgs e)
        {
            ViewCharts();
        }

        private void mnuItemMarketDepth_Click(object sender, RoutedEventArgs e)
        {
            OpenMarketDepth();
        }
        public void OpenMarketDepth()
        {
            try
            {
                // Raised only when a stock idea is selected with a non-empty exchange and symbol.
                // A null exchange throws, and the exception is logged.
                if (SelectedStockIdea != null)
                {
                    if (SelectedStockIdea.Exchange.Length > 0 )
                    {
                        if (SelectedStockIdea.Symbol != null)
                        {
                            if (SelectedStockIdea.Symbol.Length > 0)
                            {
                                OrderEventArgs orderEventArgs = new OrderEventArgs(SelectedStockIdea.Exchange.Trim(), SelectedStockIdea.Symbol, Constants.ShortCutKey);
                                if (OnStockInvestorMarketDepath != null)
                                {
                                    OnStockInvestorMarketDepath(this, orderEventArgs);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }
        #region Search
        public void SetSelectedTab( Constants.ResearchType researchType)
        {
            try
            {
                // Maps a research type to a tab position. Any value outside the two named cases,
                // including RecomendationHistory, selects position 1. Selecting a different tab
                // starts the tab-change sequence.
                switch (researchType)
                {
                    case Constants.ResearchType.ResearchPriceUpdate:
                        stockIdeasSelector.tbcTabControl.SelectedIndex = 2;
                        break;

                    case Constants.ResearchType.ResearchStockIdeas:
                        stockIdeasSelector.tbcTabControl.SelectedIndex = 0;
                        break;

                    case Constants.ResearchType.RecomendationHistory:
                    default:
                        stockIdeasSelector.tbcTabControl.SelectedIndex = 1;
                        break;

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        public void FilterFromSmartSearch(string scripName)
        {
            try
            {
                // Focuses the first row whose scrip column equals the name. The grid's filter is
                // not changed, and an invalid handle leaves focus where it was.
                int objHandle = gridControl.FindRowByValue(Constants.StockIdeaScrip, scripName);
                if (gridControl.IsValidRowHandle(objHandle))
                {
                    tvStockIdeas.FocusedRowHandle = objHandle;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }
        #endregion


        #region Layout Save/load

        /// <summary>
        /// Writes every layout held in mCurrentLayout to a file named by its key plus
        /// StockIdeaLayout in the given folder, overwriting existing files.
        /// </summary>
        public void SaveLayout(string layoutFolder)
        {
            FileStream fileStream = null;
            MemoryStream memoryStream = null;
            try
            {
                // Copies the grid's unsaved layout into memory first, so the file reflects the
                // latest edits.
                if (mIsLayoutModified)
                {
                    SaveCurrentLayout(currentProductType);
                }

                foreach (KeyValuePair<string, MemoryStream> kvp in mCurrentLayout)
                {
                    try
                    {
                        string fileName = layoutFolder + kvp.Key + Constants.StockIdeaLayout;
                        memoryStream = kvp.Value;
                        fileStream = File.Open(fileName, FileMode.Create, FileAccess.Write);
                        // WriteTo copies the stream's whole buffer whatever its position, so no
                        // Seek is needed before it.
                        memoryStream.WriteTo(fileStream);
                    }
                    catch (Exception exp)
                    {
                        // A failure on one entry is logged, and the loop moves on to the next
                        // entry.
                        GeneralEvents.Reference.ErrorLog(this, exp);
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                            fileStream = null;
                        }
                        if (memoryStream != null)
                        {
                            // Clearing the local reference does not dispose the stream, which
                            // stays in the dictionary for later restores.
                            memoryStream = null;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.ErrorLog(this, exp);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }


        /// <summary>
        /// Applies the current type's file from the layout subfolder to the grid directly, then
        /// loads every file in that folder into mCurrentLayout. The keys are file names without
        /// extension, which match the keys SaveLayout writes only if removing the extension from
        /// key plus StockIdeaLayout gives back the key.
        /// </summary>
        public void LoadLayout(string layoutRoot)
        {
            FileStream fs = null;
            string view = string.Empty;
            string currentProducteLayout = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(currentProductType))
                {
                    currentProducteLayout = layoutRoot + Constants.StockIdeaLayoutFolder + currentProductType + Constants.StockIdeaLayout;
                    if (File.Exists(currentProducteLayout))
                    {
                        gridControl.RestoreLayoutFromXml(currentProducteLayout);
                    }
                }
                // A missing folder throws here after the grid restore above, and the outer catch
                // logs it.
                var filesInfo = Directory.GetFiles(layoutRoot + Constants.StockIdeaLayoutFolder);
                
                foreach (var file in filesInfo)
                {
                    try
                    {
                        mTempLayout = null;
                        mTempLayout = new MemoryStream();
                        fs = File.Open(file, FileMode.Open, FileAccess.Read);
                        // CopyTo leaves the stream positioned at its end, which
                        // RestoreCurrentLayout accounts for with its Seek.
                        fs.CopyTo(mTempLayout);

                        view = Path.GetFileNameWithoutExtension(file);
                        mCurrentLayout[view] = mTempLayout;
                    }
                    catch (Exception exp)
                    {
                        GeneralEvents.Reference.ErrorLog(this, exp);
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.ErrorLog(this, exp);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        private void SaveCurrentLayout(string productType)
        {
            try
            {
                // An empty product type is ignored, so nothing is stored before the first tab has
                // been selected.
                if (!String.IsNullOrEmpty(productType))
                {
                    mTempLayout = null;
                    mTempLayout = new MemoryStream();
                    // Each save makes a new stream and replaces the stream stored for that type.
                    gridControl.SaveLayoutToStream(mTempLayout);
                    mCurrentLayout[productType] = mTempLayout;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        private void RestoreCurrentLayout()
        {
            try
            {
                if (!string.IsNullOrEmpty(currentProductType))
                {
                    if (mCurrentLayout.Keys.Contains(currentProductType))
                    {
                        mTempLayout = null;
                        mTempLayout = mCurrentLayout[currentProductType];
                        // A stream written by the grid or filled by CopyTo is positioned at its
                        // end, so it must be rewound before the grid can read it.
                        long ret = mTempLayout.Seek(0, System.IO.SeekOrigin.Begin);
                        gridControl.RestoreLayoutFromStream(mTempLayout);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Adds a value-changed handler to the width and the visibility of each column that exists
        /// when the method is called, so that a later user edit sets mIsLayoutModified.
        /// </summary>
        public void SubscribeColumnEvents()
        {
            try
            {
                for (int i = 0; i < gridControl.Columns.Count; i++)
                {
                    DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.ActualWidthProperty, typeof(DevExpress.Xpf.Grid.GridColumn)).AddValueChanged(gridControl.Columns[i], View_AutoSaveColumn);
                    DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.VisibleProperty, typeof(DevExpress.Xpf.Grid.GridColumn)).AddValueChanged(gridControl.Columns[i], View_AutoSaveColumn);
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.ErrorLog(this, exp);
            }
        }

        private void View_AutoSaveColumn(object sender, EventArgs e)
        {
            try
            {
                mIsLayoutModified = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());

            }
        }

        private void gridControl_LayoutUpdated(object sender, EventArgs e)
        {
            try
            {
                // Clears changes recorded during the first layout pass after a bind, then
                // unsubscribes so that later passes leave the flag alone.
                mIsLayoutModified = false;
                gridControl.LayoutUpdated -= new EventHandler(gridControl_LayoutUpdated);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Stores the grid's layout in memory only when it has been modified. With no argument it
        /// uses the current product type, and when both are empty SaveCurrentLayout stores nothing.
        /// The modified flag is not reset here.
        /// </summary>
        public void FlushLayout(string productType = null)
        {
            try
            {
                if (mIsLayoutModified)
                {
                    if (string.IsNullOrEmpty(productType))
                    {
                        if (!string.IsNullOrEmpty(currentProductType))
                        {
                            productType = currentProductType;
                        }
                    }
                    SaveCurrentLayout(productType);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }
    }
}
