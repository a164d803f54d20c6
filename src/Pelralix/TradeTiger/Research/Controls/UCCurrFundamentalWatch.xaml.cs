/*
 * Shows research calls in a DevExpress master grid with nested detail grids, one product at a
 * time, chosen by the tab header in ucCurrFundSelector. On a tab change the outgoing product's
 * column layout is cached in the static layoutCache, rows are rebound from
 * ResearchMaster.OBJResearchMasterHolder, columns are hidden and then shown for the new product,
 * the cached layout is reapplied and the status filter kept in statusByProduct is set. Menu and
 * mouse handlers on both grids turn the selected rows into events for the host. isLayoutDirty, set
 * by the column handlers that SubscribeFundWatchColumnEvents attaches, decides when a snapshot is
 * taken, and LoadFundWatchLayout and SaveFundWatchLayout move the cache to and from files.
 */
#region References

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.ResearchDataTypes;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;

#endregion

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    ///     Interaction logic for UCCurrFundamentalWat.xaml
    /// </summary>
    public partial class UCCurrFundamentalWat : UserControl
    {
        #region private member variables

        /// <summary>
        /// Detail-row IDs are split at the first occurrence of this text. The part before it is
        /// matched against MasterResearchID of the main calls held in the cache, which is how a leg
        /// is tied back to its main call in the close, update, menu and double-click handlers.
        /// </summary>
        private const string MasterIdSeparator = "_";
        /// <summary>
        /// Compared without regard to case against a row's OrderTradeType to choose the buy or the
        /// sell wording of the Act On Call item. A trade type matching neither hides that item in
        /// the context menu handlers.
        /// </summary>
        private const string DirectionBuy = "BUY";
        private const string DirectionSell = "SELL";

        /// <summary>
        /// One menu instance per control, built in the constructor and assigned to the master grid.
        /// Its Click handlers are attached once there, and gridControl_ContextMenuOpening sets
        /// which of its items are shown before each opening.
        /// </summary>
        private ResContextMenuControl resContextMenu;
        /// <summary>
        /// Set by TableView_Initialized, so it points at the detail view that initialised last.
        /// SetTableViewStyle restyles it together with the master view; it is null until a detail
        /// view has initialised, and then only that view is restyled.
        /// </summary>
        private TableView detailTableView;
        /// <summary>
        /// True after a width or visibility change on a master column. Cleared on every tab switch
        /// and on the first layout pass after a rebind. While it is true, a tab switch, FlushLayout
        /// or SaveFundWatchLayout first caches the current layout.
        /// </summary>
        private bool isLayoutDirty = false;
        /// <summary>
        /// Maps a product key to the text of the status item chosen for it, so each tab reopens
        /// with its own filter. The tab handler adds ALL on a product's first visit, and
        /// cboStatus_SelectionChanged overwrites the entry whenever the combo changes.
        /// </summary>
        private Dictionary<string, string> statusByProduct = new Dictionary<string, string>();
        /// <summary>
        /// Working reference only: it holds whichever stream was last created for, read into or
        /// taken from layoutCache. The cache entries own the streams, and pointing this field
        /// elsewhere removes nothing from the cache.
        /// </summary>
        private MemoryStream layoutStream = null;
        private static UCCurrFundamentalWat instance = null;

        #endregion

        #region Events

        /// <summary>
        /// Receives a non-empty list of market watch items built from the chosen rows, together
        /// with a fixed sender string set in MouseActionAddAll.
        /// </summary>
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);

        public event OnAddScripHandler OnAddScrip;

        /// <summary>
        /// The counterpart event for every MouseActionAddAll operation other than
        /// "AdvMktSummaryAdd", which includes the plain Add Scrip and Add All Scrips items of the
        /// shared menu.
        /// </summary>
        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);

        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary;

        /// <summary>
        /// Raised by OpenMarketDepth after a left press on a detail row, carrying the row's
        /// Exchange and ScripCode; the subscriber decides what to open.
        /// </summary>
        public delegate void OnMarketDepthHandler(object sender, OrderEventArgs e);

        public event OnMarketDepthHandler OnMarketDepth;

        /// <summary>
        /// Raised by OpenGraphView from double-clicks on either grid, with the same argument shape
        /// as OnMarketDepth.
        /// </summary>
        public delegate void OnGraphViewHandler(object sender, OrderEventArgs e);

        public event OnGraphViewHandler OnGraphView;

        /// <summary>
        /// Receives a clone of a main call, or a call converted from a simple row, and only when
        /// RaiseUpdateCall finds at least one delivery-series entry on it.
        /// </summary>
        public delegate void OnUpdateCallHandler(AdvancedResearchCall e);

        public event OnUpdateCallHandler OnUpdateCall;

        /// <summary>
        /// Receives the call to close and the research IDs of the legs to close. As
        /// mnuItemCloseCall_Click shows, the list can be empty and the call can be a blank instance
        /// when a status matches neither code.
        /// </summary>
        public delegate void OnCloseCallHandler(AdvancedResearchCall e, List<string> lstResUnqID);

        public event OnCloseCallHandler OnCloseCall;

        /// <summary>
        /// Forwarded without arguments from ucCurrFundSelector.OnOpenLink.
        /// </summary>
        public delegate void OnOpenLinkHandler();

        public event OnOpenLinkHandler OnOpenLink;

        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        #endregion

        #region Public Constructor

        /// <summary>
        /// Builds the shared research context menu, wires the menu and selector handlers and
        /// records itself as the static Reference. The grid contents are not built here; they
        /// appear once UserControl_Loaded selects the first tab and the tab handler runs.
        /// </summary>
        public UCCurrFundamentalWat()
        {
            // InitializeComponent runs outside the try block, so a XAML load failure reaches the
            // caller, while a failure in the wiring below is only logged.
            InitializeComponent();

            try
            {
                // A static DevExpress setting, so it applies to every grid in the process, not
                // just this one.
                DevExpress.Xpf.Grid.DataViewBase.DisableOptimizedModeVerification = true;

                resContextMenu = new ResContextMenuControl();
                // Each menu handler finds the grid it acts on through the menu's PlacementTarget,
                // so one set of handlers serves whichever grid the menu was opened on.
                resContextMenu.mnuItemActOnCall.Click += mnuItemActOnCall_Click;
                // The Update Call header comes from ResearchConstants; the Act On Call header is
                // not set here but in the context menu handler, which changes it with the row's
                // trade direction.
                resContextMenu.mnuItemUpdateCall.Header = ResearchConstants.MENU_UPDATE_CALL;
                resContextMenu.mnuItemUpdateCall.Click += mnuItemUpdateCall_Click;
                // Close Call starts hidden; the context menu handler shows it only for eligible
                // calls.
                resContextMenu.mnuItemCloseCall.Visibility = Visibility.Collapsed;
                resContextMenu.mnuItemCloseCall.Click += mnuItemCloseCall_Click;
                // Add Scrip and Add All Scrips both go through MouseActionAddAll with the "AddAll"
                // operation, so they raise OnAddScripAdvMktSummary.
                resContextMenu.mnuAddScrip.Click += mnuAddScrip_Click;
                resContextMenu.mnuAddAllScrip.Click += mnuAddAllScrip_Click;
                // Save and Remove Layout write and delete XML files per login and product; they do
                // not touch the in-memory layoutCache.
                resContextMenu.mnuSaveLayout.Click += mnuSaveLayout_Click;
                resContextMenu.mnuRemoveLayout.Click += mnuRemoveLayout_Click;
                resContextMenu.mnuItemSaveReport.Click += mnuItemSaveReport_Click;
                // Tab selection drives everything the master grid shows: data source, visible
                // columns, cached layout and status filter are all rebuilt in
                // tbcTabControl_SelectionChanged.
                ucCurrFundSelector.tbcTabControl.SelectionChanged += tbcTabControl_SelectionChanged;
                ucCurrFundSelector.OnOpenLink += ucCurrFundSelector_OnOpenLink;
                // The master grid uses the shared menu, while each detail grid keeps the menu
                // declared in XAML.
                gridControl.ContextMenu = resContextMenu.cmResearch;
                // Loaded, not the constructor, selects the first tab, so the first rebuild happens
                // once the control is in the visual tree.
                this.Loaded += UserControl_Loaded;
                // The static Reference gives the control created last; an earlier instance is no
                // longer reachable through it.
                instance = this;
                // Row drag and drop is switched off on the master view only; detail views keep
                // what their XAML sets.
                gridView.AllowDragDrop = false;
            }
            catch (Exception ex)
            {
                // A failure part way through leaves the handlers after the failing line
                // unattached, and instance may then still be null; the exception is logged and not
                // rethrown.
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch - Constructor():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Returns null until some instance has reached the assignment in the constructor's try
        /// block.
        /// </summary>
        public static UCCurrFundamentalWat Reference
        {
            get
            {
                return instance;
            }
        }

        #region static Dictionary For save/restore layout

        static Dictionary<string, MemoryStream> layoutCache = new Dictionary<string, MemoryStream>();

        #endregion
        #region DependencyProperties

        /// <summary>
        /// Registered with UCStrategyWatch as the owner type and true as the default.
        /// </summary>
        public static readonly DependencyProperty ExpandedSWProperty = DependencyProperty.RegisterAttached("Expanded", typeof(bool), typeof(UCStrategyWatch), new FrameworkPropertyMetadata(true));

        public static void SetExpanded(DependencyObject element, bool value)
        {
            try
            {
                // The value is stored on the element given, under the property registered with
                // UCStrategyWatch as owner.
                element.SetValue(ExpandedSWProperty, value);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a caller cannot tell whether the value was
                // stored.
                GeneralEvents.Reference.OnErrorLogger(null, ex);
            }
        }

        public static bool GetExpanded(DependencyObject element)
        {
            try
            {
                // If GetValue or the cast throws, the caught exception turns the result into false
                // instead of the default true.
                return (bool)element.GetValue(ExpandedSWProperty);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region UnLock event

        #endregion


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to a visual tree, and each time
            // it resets the tab to the first one and the status combo to its first item.
            try
            {
                // Selecting the first tab sets the product key, and the status reset after it can
                // then be stored for that product.
                ucCurrFundSelector.tbcTabControl.SelectedIndex = 0;         //when research opens first time
                cboStatus.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat - UserControl_Loaded(): " + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #region OpenLinkCode
        // Currency Selector
        private void ucCurrFundSelector_OnOpenLink()
        {
            // With no subscriber the selector's link request is dropped without any message.
            if (OnOpenLink != null)
            {
                OnOpenLink.Invoke();
            }
        }

        #endregion

        #region Tab Control

        /// <summary>
        /// Rebuilds the master grid for the product named by the newly selected tab and reapplies
        /// that product's stored status filter. An exception at any step is logged and the steps
        /// after it are skipped for this switch.
        /// </summary>
        private void tbcTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Events raised off the UI thread are sent back through the control's dispatcher
                // and re-enter this handler, so everything in the else branch runs on the UI
                // thread.
                if (System.Windows.Threading.Dispatcher.CurrentDispatcher != base.Dispatcher)
                {
                    // Invoke is synchronous, so the calling thread waits until the re-entered
                    // handler has finished the whole rebuild on the UI thread.
                    base.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        tbcTabControl_SelectionChanged(sender, e);
                    });
                }
                else
                {
                    // The outgoing product's layout is cached before currentProductType is
                    // overwritten, so the snapshot is filed under the tab being left rather than
                    // the one being entered.
                    if (!string.IsNullOrWhiteSpace(currentProductType) && isLayoutDirty == true)
                    {
                        // The snapshot is taken only when a column change is pending, so a product
                        // whose layout was never edited keeps its earlier cached entry or has
                        // none.
                        SaveFundWatchLayoutToMemory(currentProductType);
                    }
                    // Cleared whether or not a save happened, so column changes made while
                    // rebuilding the new product's grid do not count as user edits to it.
                    isLayoutDirty = false;

                    // The product key is the text of the second child of the tab header's
                    // StackPanel; a header laid out any other way makes this cast throw and the
                    // switch is abandoned, leaving the previous product's grid in place.
                    currentProductType = ((TextBlock)((StackPanel)((TabItem)ucCurrFundSelector.tbcTabControl.SelectedItem).Header).Children[1]).Text;

                    // Each product keeps its own status choice. The first visit records ALL, so
                    // the lookup further down always finds a key.
                    if (statusByProduct.ContainsKey(currentProductType))
                    {
                        // If the stored text is no longer among the combo items, IndexOf gives -1
                        // and the combo loses its selection. When the index changes,
                        // cboStatus_SelectionChanged runs with the new product key already in
                        // place.
                        cboStatus.SelectedIndex = cboStatus.Items.IndexOf(statusByProduct[currentProductType]);
                    }
                    else
                    {
                        // Setting SelectedIndex to 0 on the next line can raise
                        // cboStatus_SelectionChanged, which overwrites this entry with the text of
                        // the first combo item.
                        statusByProduct.Add(currentProductType, ResearchConstants.ALL);
                        cboStatus.SelectedIndex = 0;
                    }
                    // The column collection is emptied before any filter clearing, so the filter
                    // loop below runs over no columns; the new filter is set in full at the end of
                    // this method.
                    lock (gridControl)
                    {
                        // Clearing the columns lets AutoGenerateColumns create a fresh set for the
                        // new row type when the data is bound below.
                        gridControl.Columns.Clear();
                        foreach (GridColumn column in gridControl.Columns)
                        {
                            gridControl.ClearColumnFilter(column.FieldName);
                        }
                    }
                    // Order matters: data is bound first so AutoGenerateColumns can create the
                    // columns, then headers and visibility are set, then the cached layout is
                    // applied over them, then editors are set. Restoring before binding would find
                    // no columns to apply to.
                    RefreshGridData();
                    // The master view and the last initialised detail view get the style resource
                    // again on each product switch.
                    SetTableViewStyle(gridView);
                    // Hides every generated column and sets headers and alignment; only
                    // ResearchUniqueID is left visible before the product step adds its own set.
                    SetColumnAppearance();
                    // Chooses the visible columns and their order for the current product on top
                    // of the hidden set left by the previous step.
                    SetColumnShowHideforProuduct();
                    // Applied after the default visibility and order, so a layout the user saved
                    // for this product wins over the defaults.
                    RestoreFundWatchLayoutFromMemory();
                    // Runs after the restore, so the sparkline template, the direction cell style
                    // and the right-border template are set even when the cached layout carries
                    // others.
                    SetColumnEditor();

                    // Safe to index because the product was added to statusByProduct above if it
                    // was missing.
                    string status = statusByProduct[currentProductType];
                    // The stored text is upper-cased before each comparison; ALL is upper-cased as
                    // well, while the KYA code below is compared as it stands.
                    if (status.ToUpper() == ResearchConstants.ALL.ToUpper())
                    {
                        gridControl.FilterString = null;
                    }
                    else if (status.ToUpper() == Constants.WINDOW_CODE_KYA)
                    {
                        gridControl.FilterString = null;
                        // Under this status, rows with no PriceRange (null or empty) count as well
                        // as rows marked Hit.
                        gridControl.FilterCriteria = CriteriaOperator.Parse(@"(Isnull(PriceRange, '') = '' or PriceRange = 'Hit')");
                    }
                    else
                    {
                        gridControl.FilterString = null;
                        // Any other stored status, including the KYC code and any text not matched
                        // above, shows only rows whose PriceRange is Stopped.
                        gridControl.FilterCriteria = CriteriaOperator.Parse(@"PriceRange = 'Stopped'");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and the switch ends where it failed, which can leave the new
                // product's data with the previous filter or defaults.
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat - tbcTabControl_SelectionChanged(): " + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Collects the call to close and the research IDs of its legs for the row under the menu,
        /// then raises OnCloseCall. It stops early, raising nothing, for an empty master grid, a
        /// selection other than one row, an already closed call or a main call that cannot be
        /// found.
        /// </summary>
        private void mnuItemCloseCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This guard looks at the master grid's row count, even when the menu was opened
                // on a detail grid.
                if (gridControl.VisibleRowCount == 0) return;

                // Starts as a blank call and an empty list, so OnCloseCall receives non-null
                // arguments on every path that reaches it.
                AdvancedResearchCall resAdvCall = new AdvancedResearchCall();
                List<string> lstResUnqID = new List<string>();

                // The chain of menu item, parent ContextMenu and PlacementTarget grid recovers the
                // grid the menu was opened on; a missing link ends the handler without a message.
                MenuItem contextMenuItem = sender as MenuItem;
                if (contextMenuItem == null)
                    return;
                ContextMenu contextMenu = contextMenuItem.Parent as ContextMenu;
                if (contextMenu == null)
                    return;
                var targetGrid = contextMenu.PlacementTarget as GridControl;
                if (targetGrid == null)
                    return;
                int[] rowHandles;
                // The detail grids take their name from the product constant, so a grid with this
                // name is a detail grid with its own selection; any other grid uses the master
                // view's selection.
                if (targetGrid.Name == Research_Constants.OPTIONS)
                    rowHandles = ((TableView)targetGrid.View).GetSelectedRowHandles();
                else
                    rowHandles = gridView.GetSelectedRowHandles();

                // Close works on exactly one selected row; none or several do nothing.
                if (rowHandles.Length != 1)
                    return;

                // Dispatch is by product type. A product that matches neither branch sends
                // resAdvCall as a blank AdvancedResearchCall with an empty ID list.
                if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                {
                    // Simple rows are read from the master grid by the selected handle; a row of
                    // another type makes the cast throw, and the catch below logs it.
                    SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(rowHandles[0]);
                    // Only the KYA and KYC codes are handled; a call with any other status falls
                    // through with the blank call and no IDs.
                    if (simpleCall.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYA)
                    {
                        // The simple call is converted so OnCloseCall gets an AdvancedResearchCall
                        // for simple products as well, with a single ID in the list.
                        resAdvCall = new AdvancedResearchCall(simpleCall);    //mapping simple call to advanced call
                        lstResUnqID.Add(simpleCall.ResearchUniqueID);   //add call id
                    }
                    else if (simpleCall.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        return;
                    }
                }
                else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                {
                    if (targetGrid.Name == Research_Constants.OPTIONS)
                    {
                        // The selected leg is read from the detail grid that opened the menu, not
                        // from the master grid.
                        ResearchCallBaseData selectedCall = (ResearchCallBaseData)targetGrid.GetRow(rowHandles[0]);
                        string uniqueKey = selectedCall.ResearchUniqueID;
                        // A detail row's ResearchUniqueID is taken to be "<MasterID>_<suffix>".
                        // The part before the first "_" is upper-cased, trimmed and matched
                        // against MasterID in the cache; for example "ab12_3" gives "AB12". An ID
                        // with no "_" makes IndexOf return -1 and Substring throw, which the outer
                        // catch logs.
                        uniqueKey = uniqueKey.Substring(0, uniqueKey.IndexOf(MasterIdSeparator)).ToUpper().Trim();
                        IEnumerable<AdvancedResearchCall> advCall = null;
                        // The main call is looked up in a different cache collection depending on
                        // the product. If the product matches none of these, advCall stays null
                        // and Count() throws.
                        if (currentProductType == Research_Constants.DELIVERY_SERIES)
                        {
                            advCall = from res in ResearchMaster.OBJResearchMasterHolder.objResDeliverySeries.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                        }
                        else if (currentProductType == Research_Constants.OPTION_STRATEGY)
                        {
                            advCall = from res in ResearchMaster.OBJResearchMasterHolder.objOptionStrategy.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                        }
                        else if (currentProductType == Research_Constants.CROSSCURRENCY)
                        {
                            advCall = from res in ResearchMaster.OBJResearchMasterHolder.objCrossCurrency.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                        }

                        AdvancedResearchCall mainCallCopy = null;
                        // Count runs the query once and ElementAt runs it again to take the first
                        // match; if several calls share a master ID, the first in cache order is
                        // used.
                        if (advCall.Count() > 0)
                            mainCallCopy = advCall.ElementAt(0);
                        if (mainCallCopy == null)
                        {
                            return;
                        }
                        // A clone is changed below so the cached main call's own status is left
                        // untouched; the detail rows reached through the clone may still be the
                        // cached ones.
                        resAdvCall = (AdvancedResearchCall)mainCallCopy.Clone();

                        // The main call's status decides the branch; for the two strategy products
                        // the legs' own statuses are not checked before they are restored from
                        // backup.
                        if (resAdvCall.Status.ToUpper().Trim() == Constants.WINDOW_CODE_KYA)
                        {
                            if (currentProductType == Research_Constants.CROSSCURRENCY || currentProductType == Research_Constants.OPTION_STRATEGY)
                            {
                                // For these strategy products, closing applies to every leg. Each
                                // leg's status is put back from its backup and every leg's ID is
                                // sent.
                                foreach (ResearchCallBaseData call in resAdvCall.objResDeliverySeries)
                                {
                                    call.CallStatus = call.BackUpResearchStatus;
                                    lstResUnqID.Add(call.ResearchUniqueID);   //add call id
                                }
                            }
                            else
                            {
                                // For other products only the one selected detail row is closed,
                                // and only while its status is still the KYA code.
                                int[] rowHandlesNew = ((TableView)targetGrid.View).GetSelectedRowHandles();
                                // This reads the same view whose selection was already checked to
                                // hold one row, so the count test here matches the one above.
                                if (rowHandlesNew.Length != 1)
                                    return;

                                ResearchCallBaseData resCallBaseData = (ResearchCallBaseData)targetGrid.GetRow(rowHandlesNew[0]);
                                if (resCallBaseData.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYA)
                                {
                                    // resCallBaseData is the row object of the detail grid, not a
                                    // leg of the clone, so this assignment changes the status of
                                    // the row that grid shows.
                                    resCallBaseData.CallStatus = resCallBaseData.BackUpResearchStatus;
                                    lstResUnqID.Add(resCallBaseData.ResearchUniqueID);   //add call id
                                }
                                else if (resCallBaseData.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                        else if (resAdvCall.Status.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {
                        // In this branch targetGrid is the master grid, whose selected handle came
                        // from gridView above; the row is cloned before its legs are edited, as in
                        // the detail branch.
                        resAdvCall = (AdvancedResearchCall)((AdvancedResearchCall)targetGrid.GetRow(rowHandles[0])).Clone();

                        if (resAdvCall.Status.ToUpper().Trim() == Constants.WINDOW_CODE_KYA)
                        {
                            if (currentProductType == Research_Constants.CROSSCURRENCY || currentProductType == Research_Constants.OPTION_STRATEGY)
                            {
                                foreach (ResearchCallBaseData call in resAdvCall.objResDeliverySeries)
                                {
                                    call.CallStatus = call.BackUpResearchStatus;
                                    lstResUnqID.Add(call.ResearchUniqueID);   //add call id
                                }
                            }
                            else if (targetGrid.View.IsKeyboardFocusWithin)
                            {
                                // When the focus is inside the detail view, every leg whose
                                // restored status is the KYA code is closed, not just the selected
                                // row.
                                foreach (ResearchCallBaseData call in resAdvCall.objResDeliverySeries)
                                {
                                    call.CallStatus = call.BackUpResearchStatus;
                                    if (call.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYA)
                                    {
                                        lstResUnqID.Add(call.ResearchUniqueID);
                                    }
                                }
                            }
                            else
                            {
                                // The selection is read again from the master view, which has
                                // already been checked to hold exactly one row.
                                int[] totalRowHandles = ((TableView)targetGrid.View).GetSelectedRowHandles();
                                if (totalRowHandles.Length != 1)
                                    return;

                                // The master row is read here as ResearchCallBaseData, and its own
                                // status, not a leg of the clone, is restored from backup.
                                ResearchCallBaseData resCallBaseData = (ResearchCallBaseData)targetGrid.GetRow(totalRowHandles[0]);
                                if (resCallBaseData.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYA)
                                {
                                    resCallBaseData.CallStatus = resCallBaseData.BackUpResearchStatus;
                                    lstResUnqID.Add(resCallBaseData.ResearchUniqueID);   //add call id
                                }
                                else if (resCallBaseData.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                        else if (resAdvCall.Status.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                    }
                }

                // Reached on every path that did not return early, including a status that is
                // neither the KYA nor the KYC code, in which case the ID list is empty.
                RaiseCloseCall(resAdvCall, lstResUnqID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamental - mnuItemCloseCall_Click() : " + ex.Message + "<StackTrace>" + ex.StackTrace);
                return;
            }
        }

        /// <summary>
        /// Finds the call behind the single selected row and passes a copy to RaiseUpdateCall. A
        /// closed call shows a message instead, and a product of neither call type raises nothing.
        /// </summary>
        private void mnuItemUpdateCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // As in the close handler, the guard uses the master grid's row count whatever
                // grid opened the menu.
                if (gridControl.VisibleRowCount == 0) return;

                var contextMenuItem = sender as MenuItem;
                if (contextMenuItem == null)
                    return;
                var contextMenu = contextMenuItem.Parent as ContextMenu;
                if (contextMenu == null)
                    return;
                var targetGrid = contextMenu.PlacementTarget as GridControl;
                if (targetGrid == null)
                    return;
                int[] rowHandles;
                // Selection comes from the detail grid's own view when the menu was opened there,
                // and from the master view otherwise.
                if (targetGrid.Name == Research_Constants.OPTIONS)
                    rowHandles = ((TableView)targetGrid.View).GetSelectedRowHandles();
                else
                    rowHandles = gridView.GetSelectedRowHandles();

                AdvancedResearchCall resAdvCall = new AdvancedResearchCall();

                // Update works only on a single selected row; with any other count nothing is
                // raised.
                if (rowHandles.Length == 1) //user has selected single row to perform operation
                {
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(rowHandles[0]);
                        // Only a call with the KYA status is converted; any other status that is
                        // not KYC leaves resAdvCall as the blank instance.
                        if (simpleCall.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYA)
                        {
                            resAdvCall = new AdvancedResearchCall(simpleCall);    //mapping simple call to advanced call
                        }
                        else if (simpleCall.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        if (targetGrid.Name == Research_Constants.OPTIONS)
                        {
                            // This branch reads detail row 0, not the selected row, to find the
                            // master ID, so the first leg's MasterID decides which main call is
                            // updated.
                            ResearchCallBaseData resCallGenericData = (ResearchCallBaseData)targetGrid.GetRow(0);
                            string uniqueKey = resCallGenericData.ResearchUniqueID;
                            uniqueKey = uniqueKey.Substring(0, uniqueKey.IndexOf(MasterIdSeparator)).ToUpper().Trim();
                            IEnumerable<AdvancedResearchCall> advCall = null;
                            // Only the two strategy products have a lookup here; for any other
                            // product advCall stays null and Count() throws, which is caught and
                            // logged.
                            if (currentProductType == Research_Constants.OPTION_STRATEGY)
                            {
                                advCall = from res in ResearchMaster.OBJResearchMasterHolder.objOptionStrategy.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                            }
                            else if (currentProductType == Research_Constants.CROSSCURRENCY)
                            {
                                advCall = from res in ResearchMaster.OBJResearchMasterHolder.objCrossCurrency.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                            }

                            // If no main call matches, resAdvCall stays the blank instance, and
                            // RaiseUpdateCall drops it because it has no delivery series.
                            if (advCall.Count() > 0)
                            {
                                // The clone is what subscribers receive, so changes they make to
                                // its own fields do not reach the cached main call.
                                resAdvCall = (AdvancedResearchCall)advCall.ElementAt(0).Clone();
                                if (resAdvCall.Status.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // For the master grid the selected row is itself the main call and is
                            // cloned directly.
                            resAdvCall = (AdvancedResearchCall)((AdvancedResearchCall)targetGrid.GetRow(rowHandles[0])).Clone();
                            if (resAdvCall.Status.ToUpper().Trim() == Constants.WINDOW_CODE_KYC)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Reached for both call types with whatever resAdvCall now holds;
                    // RaiseUpdateCall decides whether the event is raised.
                    RaiseUpdateCall(resAdvCall);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamental - mnuItemUpdateCall_Click(): " + ex.Message + "<StackTrace>" + ex.StackTrace);
                return;
            }
        }

        /// <summary>
        /// Exports the grid the menu was opened on to an Excel file picked by the user. The format
        /// follows the extension in the chosen name, and a name with neither .xlsx nor .xls goes
        /// through a path that hides the total summary during the export.
        /// </summary>
        private void mnuItemSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The export folder is created before the dialog so InitialDirectory points at an
                // existing folder.
                DirectoryInfo di = new DirectoryInfo(FoldersPath.Reference.ExportToExcelFolderPath);
                if (!di.Exists)
                {
                    di.Create();
                }
                MenuItem contextMenuItem = sender as MenuItem;
                if (contextMenuItem == null)
                    return;
                ContextMenu contextMenu = contextMenuItem.Parent as ContextMenu;
                if (contextMenu == null)
                    return;
                var targetGrid = contextMenu.PlacementTarget as GridControl;
                if (targetGrid == null)
                    return;

                // A Windows Forms dialog is used from WPF here; ShowDialog blocks until the user
                // confirms or cancels.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                // With the dialog's default AddExtension setting, a name typed without an
                // extension gets .xls appended, which sends it to the .xls branch.
                saveFileDialog.DefaultExt = ".xls";
                saveFileDialog.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;
                // The exchange time goes into the default file name, e.g.
                // "Research_<product>_05-03-2024-02.15.30"; hh is the 12-hour clock, so morning
                // and evening exports can produce the same name.
                saveFileDialog.FileName = "Research_" + currentProductType + "_" + Constants.ExchangeTime.ToString("dd-MM-yyyy-hh.mm.ss");
                saveFileDialog.Filter = "Excel documents (.xls)|*.xls";
                // Cancelling skips the export, both log lines and the usage record.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GeneralEvents.Reference.OnInfoLogger(this, "Report Export Function Called");
                    // ".xlsx" is checked before ".xls" because every ".xlsx" name also contains
                    // ".xls".
                    if (saveFileDialog.FileName.IndexOf(".xlsx") > 0)
                    {
                        // Detail grids export their own view; any other grid exports the master
                        // view, whichever non-detail grid the menu was opened on.
                        if (targetGrid.Name == Research_Constants.OPTIONS)
                        {
                            TableView tableView = targetGrid.View as TableView;
                            if (tableView != null)
                            {
                                tableView.ExportToXlsx(saveFileDialog.FileName);
                            }
                        }
                        else
                        {
                            gridView.ExportToXlsx(saveFileDialog.FileName);
                        }
                    }
                    else if (saveFileDialog.FileName.IndexOf(".xls") > 0)
                    {
                        if (targetGrid.Name == Research_Constants.OPTIONS)
                        {
                            TableView tableView = targetGrid.View as TableView;
                            if (tableView != null)
                            {
                                // In the .xls branches the sheet is named Research and the total
                                // summary stays as shown on screen.
                                tableView.ExportToXls(saveFileDialog.FileName, new DevExpress.XtraPrinting.XlsExportOptions() { SheetName = "Research" });
                            }
                        }
                        else
                        {
                            gridView.ExportToXls(saveFileDialog.FileName, new DevExpress.XtraPrinting.XlsExportOptions() { SheetName = "Research" });
                        }
                    }
                    else if (targetGrid.Name == Research_Constants.OPTIONS)
                    {
                        TableView exp2 = targetGrid.View as TableView;
                        if (exp2 != null)
                        {
                            // The layout is saved before the total summary is hidden for export
                            // and restored afterwards, so the grid returns to its state before the
                            // export.
                            using (MemoryStream gStream = new MemoryStream())
                            {
                                targetGrid.SaveLayoutToStream(gStream);
                                // Rewound here so RestoreLayoutFromStream reads from the start
                                // after the export.
                                gStream.Seek(0, System.IO.SeekOrigin.Begin);

                                exp2.ShowTotalSummary = false;
                                exp2.ExportToXls(saveFileDialog.FileName, new DevExpress.XtraPrinting.XlsExportOptions() { ShowGridLines = true });

                                // The success box is modal, so the grid stays without its total
                                // summary until the user closes it.
                                CustomMessageBox.CustomMessageBox.Show(Constants.STR_EXPORT_SUCCESSFUL, Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question);
                                exp2.ShowTotalSummary = true;
                                targetGrid.RestoreLayoutFromStream(gStream);

                                // The restore can drop the display templates and cell styles, so
                                // they are set again.
                                this.SetColumnAppearance(targetGrid.View as GridViewBase);
                            }
                        }
                    }
                    else
                    {
                        // The master path saves and restores gridControl itself rather than
                        // targetGrid.
                        using (MemoryStream destination = new MemoryStream())
                        {
                            gridControl.SaveLayoutToStream(destination);
                            destination.Seek(0, System.IO.SeekOrigin.Begin);

                            gridView.ShowTotalSummary = false;
                            gridView.ExportToXls(saveFileDialog.FileName, new DevExpress.XtraPrinting.XlsExportOptions() { ShowGridLines = true });

                            CustomMessageBox.CustomMessageBox.Show(Constants.STR_EXPORT_SUCCESSFUL, Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question);
                            gridView.ShowTotalSummary = true;

                            gridControl.RestoreLayoutFromStream(destination);

                            this.SetColumnAppearance(gridControl.View as GridViewBase);
                        }
                    }
                    GeneralEvents.Reference.OnInfoLogger(this, "Report Export Function Done");

                    // An export event is sent only after a confirmed save dialog.
                    var obj = new UATResearch_Data(0);
                    obj.IsExport = true;
                    obj.ReportType = Pelralix.TradeTiger.Global.TTModules.RESEARCH;
                    UATLogger.Log(obj);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch - mnuItemSaveReport_Click(): " + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #endregion

        #region Save and Remove Layout
        private void mnuItemRemoveLayout_Click(object sender, RoutedEventArgs e)
        {

        }
        private void mnuItemSaveLayout_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        #region Context Menu

        //Add All Scrip Advance
        private void mnuAddAllScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            // Uses every visible row, with the "AdvMktSummaryAdd" operation that MouseActionAddAll
            // routes to OnAddScrip; unlike the two handlers below it has no empty-grid guard.
            MouseActionAddAll(true, "AdvMktSummaryAdd", sender);
        }


        //Add Selected Scip Advance
        private void mnuAddScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            // Uses the selected rows with the same operation, so the list also goes to OnAddScrip.
            MouseActionAddAll(false, "AdvMktSummaryAdd", sender);
        }

        private void mnuAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            // Returns early when the master grid shows no rows, even if the menu was opened on a
            // detail grid that has rows.
            if (gridControl.VisibleRowCount == 0) return;

            // The "AddAll" operation sends the list through OnAddScripAdvMktSummary.
            MouseActionAddAll(true, "AddAll", sender);
        }

        private void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0) return;

            MouseActionAddAll(false, "AddAll", sender);
        }

        /// <summary>
        /// Opens an order window for the single selected call. A locked terminal sends an unlock
        /// request instead, and the call user ID gets nothing at all.
        /// </summary>
        private void mnuItemActOnCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // While the terminal is locked only the unlock request is sent; the call user
                // never gets an order window.
                if (Constants.IsTerminalLocked == true)
                {
                    SendUnLockMsg();
                    return;
                }
                // The lock check comes before this guard, so the unlock request is sent even when
                // the grid is empty.
                if (gridControl.VisibleRowCount == 0) return;
                if (UserInfo.UserId != Constants.User.PELRALIX_CALL)
                {
                    var contextMenuItem = sender as MenuItem;
                    if (contextMenuItem == null)
                        return;
                    var contextMenu = contextMenuItem.Parent as ContextMenu;
                    if (contextMenu == null)
                        return;
                    var targetGrid = contextMenu.PlacementTarget as GridControl;
                    if (targetGrid == null)
                        return;
                    int[] rowHandles;
                    if (targetGrid.Name == Research_Constants.OPTIONS)
                        rowHandles = ((TableView)targetGrid.View).GetSelectedRowHandles();
                    else
                        rowHandles = gridView.GetSelectedRowHandles();

                    // Acts only with exactly one row selected, and only for the two product types
                    // below.
                    if (rowHandles.Length == 1)
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // Simple rows come from the master grid, matching the master selection
                            // read above.
                            SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(rowHandles[0]);
                            ShowOrderWindow(simpleCall);
                        }
                        else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            if (targetGrid.Name == Research_Constants.OPTIONS)
                            {
                                // A detail row is passed with the product type so the order window
                                // can find the leg's main call.
                                ResearchCallBaseData advCall = targetGrid.GetRow(rowHandles[0]) as ResearchCallBaseData;
                                ShowOrderWindow(advCall, currentProductType);
                            }
                            else
                            {
                                // A master row is passed as the whole main call, without the
                                // product type.
                                AdvancedResearchCall advCall = (AdvancedResearchCall)targetGrid.GetRow(rowHandles[0]);
                                ShowOrderWindow(advCall);
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat: mnuItemActOnCall_Click(): " + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #endregion

        #region Restore/Save Layout

        /// <summary>
        /// Binds the current product's rows, moving to the UI thread when needed. The tab handler
        /// calls it before any column work because the columns exist only after binding.
        /// </summary>
        private void RefreshGridData()
        {
            try
            {
                // Binding touches WPF objects, so a call from another thread is marshalled to the
                // control's dispatcher and runs synchronously before this method returns.
                if (System.Windows.Threading.Dispatcher.CurrentDispatcher != base.Dispatcher)
                {
                    base.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        BindGridData();
                    });
                }
                else
                {
                    BindGridData();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the binding are already caught inside BindGridData; this catch
                // covers the dispatcher call itself.
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:RestoreLayout():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Replaces the master grid's items with a snapshot of the current product's cache
        /// collection and arranges for the next layout pass to clear isLayoutDirty.
        /// </summary>
        private void BindGridData()
        {
            try
            {
                // The tab handler takes the same lock around its column clearing; both run on the
                // UI thread, and Monitor locks are re-entrant, so the nested acquisition does not
                // block.
                lock (gridControl)
                {
                    // ItemsSource is cleared first so that a product with no case in the switch
                    // ends up with an empty grid instead of the previous product's rows.
                    gridControl.ItemsSource = null;
                    // Any product without a case here, DELIVERY_SERIES among them, binds no rows.
                    switch (currentProductType)
                    {
                        // Simple products bind their ResearchCalls collection, while the two
                        // strategy products bind LstResearchCalls, the list of main calls.
                        case Research_Constants.CURR_POSITIONAL:
                            // ToList binds a snapshot of the cache collection. Later changes to
                            // the cache appear in the grid only after the next rebind.
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objCurrPositional.ResearchCalls.ToList();
                            break;
                        case Research_Constants.DIRECTIONAL:
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objDirectional.ResearchCalls.ToList();
                            break;
                        case Research_Constants.SPECIAL:
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objSpecialResearch.ResearchCalls.ToList();
                            break;
                        case Research_Constants.CROSSCURRENCY:
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objCrossCurrency.LstResearchCalls.ToList();
                            break;
                        // OPTIONS is both a product key here and the Name that identifies detail
                        // grids in the handlers of this control.
                        case Research_Constants.OPTIONS:
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objOptions.ResearchCalls.ToList();
                            break;
                        case Research_Constants.OPTION_STRATEGY:
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objOptionStrategy.LstResearchCalls.ToList();
                            break;
                        default:

                            break;
                    }
                    // RefreshData makes the grid re-read the new source; UpdateLayout then forces
                    // a synchronous layout pass.
                    gridControl.RefreshData();
                    // The handler below is attached after this forced pass, so it runs on the next
                    // layout pass rather than this one.
                    UpdateLayout();

                    // One-shot handler: the first layout pass after a rebind clears isLayoutDirty
                    // and then unsubscribes, so width and visibility changes caused by the rebind
                    // itself are not taken as user edits.
                    gridControl.LayoutUpdated += gridControl_LayoutUpdated;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:BindGridData():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets templates only where a column has none yet, so repeating the call does not replace
        /// templates already in place.
        /// </summary>
        private void SetColumnAppearance(GridViewBase view)
        {
            try
            {
                // Columns are found by field name; a product whose rows lack a field has no such
                // column, and that step is skipped.
                if (view.Grid.Columns["SparkLineCount"] != null)
                {
                    if (view.Grid.Columns["SparkLineCount"].DisplayTemplate == null)
                    {
                        // Resources are looked up from gridControl even for a detail view; a
                        // missing key gives null, which leaves the column without a template.
                        ControlTemplate template = gridControl.TryFindResource("gridTableCellUCFundWat") as ControlTemplate;
                        view.Grid.Columns["SparkLineCount"].DisplayTemplate = template;
                    }
                }
                // This block tests DisplayTemplate but assigns CellStyle, so the cell style is set
                // again on every call while the column has no display template.
                if (view.Grid.Columns["Direction"] != null)
                {
                    if (view.Grid.Columns["Direction"].DisplayTemplate == null)
                    {
                        Style columnstyle = gridControl.TryFindResource("gridTableViewDetail") as Style;
                        view.Grid.Columns["Direction"].CellStyle = columnstyle;
                    }
                }
                if (view.Grid.Columns["DirectionForNotification"] != null)
                {
                    if (view.Grid.Columns["DirectionForNotification"].DisplayTemplate == null)
                    {
                        // DirectionForNotification gets the detail cell template;
                        // SetGridAppearanceSettings gives the same column the header text
                        // RightBorder.
                        ControlTemplate detailtemplate = gridControl.TryFindResource("gridTableCellDetailFundWat") as ControlTemplate;
                        view.Grid.Columns["DirectionForNotification"].DisplayTemplate = detailtemplate;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:SetColumnAppearance():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Every column is hidden and removed from the chooser first; only ResearchUniqueID is
        /// shown here, and SetColumnShowHideforProuduct adds the rest.
        /// </summary>
        private void SetColumnAppearance()
        {
            try
            {
                for (int i = 0; i < gridControl.Columns.Count; i++)
                {
                    gridControl.Columns[i].Visible = false;
                    gridControl.Columns[i].ShowInColumnChooser = false;
                }

                if (gridControl.Columns["ExpiryDate"] != null)
                {
                    // Headers come from ResearchConstants; each block runs only when the bound row
                    // type produced a column with that field name.
                    gridControl.Columns["ExpiryDate"].Header = ResearchConstants.EXPIRY;
                    // ActualEditSettings returns the column's effective editor settings, so the
                    // alignment is set on whatever editor the grid generated.
                    gridControl.Columns["ExpiryDate"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["StrikePrice"] != null)
                {
                    gridControl.Columns["StrikePrice"].Header = ResearchConstants.STRIKE_PRICE;
                    gridControl.Columns["StrikePrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["SparkLineCount"] != null)
                {
                    gridControl.Columns["SparkLineCount"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["OptionType"] != null)
                {
                    gridControl.Columns["OptionType"].Header = ResearchConstants.OPTION_TYPE;
                    gridControl.Columns["OptionType"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["EntryPrice"] != null)
                {
                    gridControl.Columns["EntryPrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["SLPrice"] != null)
                {
                    gridControl.Columns["SLPrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["T2Price"] != null)
                {
                    gridControl.Columns["T2Price"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["T3Price"] != null)
                {
                    gridControl.Columns["T3Price"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["DTSliderValue"] != null)
                {
                    // DTSliderValue is the one column aligned left here; its header is set further
                    // down.
                    gridControl.Columns["DTSliderValue"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
                }
                if (gridControl.Columns["CurrenPriceChgareaPercent"] != null)
                {
                    gridControl.Columns["CurrenPriceChgareaPercent"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["CurrentPrice"] != null)
                {
                    gridControl.Columns["CurrentPrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["ResearchUniqueID"] != null)
                {
                    gridControl.Columns["ResearchUniqueID"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    gridControl.Columns["ResearchUniqueID"].Visible = true;
                    gridControl.Columns["ResearchUniqueID"].ShowInColumnChooser = true;
                }
                if (gridControl.Columns["ResearchID"] != null)
                {
                    gridControl.Columns["ResearchID"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["Direction"] != null)
                {
                    gridControl.Columns["Direction"].Header = ResearchConstants.DIRECTION;
                }
                if (gridControl.Columns["DistributionID"] != null)
                {
                    gridControl.Columns["DistributionID"].Header = ResearchConstants.RESEARCHCLIENTTYPE_EXCEL;
                }
                if (gridControl.Columns["DTSliderValue"] != null)
                {
                    gridControl.Columns["DTSliderValue"].Header = ResearchConstants.TT_SCORE_EXCEL;
                }
                if (gridControl.Columns["ResearchUniqueID"] != null)
                {
                    // ResearchUniqueID and ResearchID receive the same header constant; both were
                    // right-aligned above.
                    gridControl.Columns["ResearchUniqueID"].Header = Constants.ORDERKEY_RESEARCH_ID;
                }
                if (gridControl.Columns["ResearchID"] != null)
                {
                    gridControl.Columns["ResearchID"].Header = Constants.ORDERKEY_RESEARCH_ID;
                }
                if (gridControl.Columns["BasketSubscription"] != null)
                {
                    // Sorting by BasketSubscription descending replaces any sort the user set.
                    gridControl.SortInfo.ClearAndAddRange(new GridSortInfo[] { new GridSortInfo("BasketSubscription", System.ComponentModel.ListSortDirection.Descending) });
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch : SetColumnAppearance() :" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the sparkline template, the direction cell style and the right-border template on
        /// the master columns without checking what is there, replacing what the restored layout or
        /// earlier calls left.
        /// </summary>
        private void SetColumnEditor()
        {
            try
            {
                ControlTemplate template = gridControl.TryFindResource("gridTableCellUCFundWat") as ControlTemplate;
                if (gridControl.Columns["SparkLineCount"] != null)
                {
                    gridControl.Columns["SparkLineCount"].DisplayTemplate = template;
                }

                Style style = gridControl.TryFindResource("gridTableViewDetail") as Style;
                if (gridControl.Columns["Direction"] != null)
                {
                    gridControl.Columns["Direction"].CellStyle = style;
                }

                // RightBorder uses the gridTableDetailDetail template, a different resource key
                // from the ones SetColumnAppearance uses.
                ControlTemplate detailtemplate = gridControl.TryFindResource("gridTableDetailDetail") as ControlTemplate;
                if (gridControl.Columns["RightBorder"] != null)
                {
                    gridControl.Columns["RightBorder"].DisplayTemplate = detailtemplate;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:SetColumnEditor():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows and orders the master grid's columns for the current product. Every other column
        /// stays hidden from the grid and the chooser.
        /// </summary>
        private void SetColumnShowHideforProuduct()
        {
            try
            {
                // The two strategy cases rely on SetColumnAppearance having hidden every column
                // first; only the default case resets visibility itself.
                switch (currentProductType)
                {
                    case Research_Constants.OPTION_STRATEGY:
                        if (gridControl.Columns["Symbol"] != null)
                        {
                            gridControl.Columns["Symbol"].Header = ResearchConstants.SYMBOL;
                            gridControl.Columns["Symbol"].Visible = true;
                            gridControl.Columns["Symbol"].ShowInColumnChooser = true;
                            // Indexes start at 2, so slots 0 and 1 go to columns made visible
                            // elsewhere, such as ResearchUniqueID.
                            gridControl.Columns["Symbol"].VisibleIndex = 2;
                        }
                        // CallExpiryDate and CallStrikePrice keep their field names as headers,
                        // since no header is set for them here.
                        if (gridControl.Columns["CallExpiryDate"] != null)
                        {
                            gridControl.Columns["CallExpiryDate"].Visible = true;
                            gridControl.Columns["CallExpiryDate"].ShowInColumnChooser = true;
                            gridControl.Columns["CallExpiryDate"].VisibleIndex = 3;
                        }
                        if (gridControl.Columns["CallStrikePrice"] != null)
                        {
                            gridControl.Columns["CallStrikePrice"].Visible = true;
                            gridControl.Columns["CallStrikePrice"].ShowInColumnChooser = true;
                            gridControl.Columns["CallStrikePrice"].VisibleIndex = 4;
                        }
                        if (gridControl.Columns["ResearchClientType"] != null)
                        {
                            gridControl.Columns["ResearchClientType"].Header = ResearchConstants.RESEARCHCLIENTTYPE_EXCEL;
                            gridControl.Columns["ResearchClientType"].Visible = true;
                            gridControl.Columns["ResearchClientType"].ShowInColumnChooser = true;
                            gridControl.Columns["ResearchClientType"].VisibleIndex = 5;
                        }
                        if (gridControl.Columns["EntryVWAPprice"] != null)
                        {
                            gridControl.Columns["EntryVWAPprice"].Visible = true;
                            gridControl.Columns["EntryVWAPprice"].ShowInColumnChooser = true;
                            gridControl.Columns["EntryVWAPprice"].VisibleIndex = 6;
                        }
                        if (gridControl.Columns["RightBorder"] != null)
                        {
                            gridControl.Columns["RightBorder"].Visible = true;
                            gridControl.Columns["RightBorder"].ShowInColumnChooser = true;
                            gridControl.Columns["RightBorder"].VisibleIndex = 7;
                        }
                        break;
                    // Cross-currency shows the option strategy columns minus CallStrikePrice, so
                    // each later index is one lower.
                    case Research_Constants.CROSSCURRENCY:
                        if (gridControl.Columns["Symbol"] != null)
                        {
                            gridControl.Columns["Symbol"].Header = ResearchConstants.SYMBOL;
                            gridControl.Columns["Symbol"].Visible = true;
                            gridControl.Columns["Symbol"].ShowInColumnChooser = true;
                            gridControl.Columns["Symbol"].VisibleIndex = 2;
                        }
                        if (gridControl.Columns["CallExpiryDate"] != null)
                        {
                            gridControl.Columns["CallExpiryDate"].Visible = true;
                            gridControl.Columns["CallExpiryDate"].ShowInColumnChooser = true;
                            gridControl.Columns["CallExpiryDate"].VisibleIndex = 3;
                        }
                        if (gridControl.Columns["ResearchClientType"] != null)
                        {
                            gridControl.Columns["ResearchClientType"].Header = ResearchConstants.RESEARCHCLIENTTYPE_EXCEL;
                            gridControl.Columns["ResearchClientType"].Visible = true;
                            gridControl.Columns["ResearchClientType"].ShowInColumnChooser = true;
                            gridControl.Columns["ResearchClientType"].VisibleIndex = 4;
                        }
                        if (gridControl.Columns["EntryVWAPprice"] != null)
                        {
                            gridControl.Columns["EntryVWAPprice"].Visible = true;
                            gridControl.Columns["EntryVWAPprice"].ShowInColumnChooser = true;
                            gridControl.Columns["EntryVWAPprice"].VisibleIndex = 5;
                        }
                        if (gridControl.Columns["RightBorder"] != null)
                        {
                            gridControl.Columns["RightBorder"].Visible = true;
                            gridControl.Columns["RightBorder"].ShowInColumnChooser = true;
                            gridControl.Columns["RightBorder"].VisibleIndex = 6;
                        }
                        break;
                    default:
                        // The default case hides every column again before showing its own set, so
                        // it does not depend on SetColumnAppearance having run first.
                        for (int i = 0; i < gridControl.Columns.Count; i++)
                        {
                            gridControl.Columns[i].Visible = false;
                            gridControl.Columns[i].ShowInColumnChooser = false;
                        }
                        if (gridControl.Columns["Symbol"] != null)
                        {
                            gridControl.Columns["Symbol"].Header = ResearchConstants.SYMBOL;
                            gridControl.Columns["Symbol"].Visible = true;
                            gridControl.Columns["Symbol"].ShowInColumnChooser = true;
                            // The default loop above also hid ResearchUniqueID, which
                            // SetColumnAppearance had left visible, and this case does not show it
                            // again; only a restored layout can bring it back.
                            gridControl.Columns["Symbol"].VisibleIndex = 0;
                        }
                        if (gridControl.Columns["CallStrikePrice"] != null)
                        {
                            gridControl.Columns["CallStrikePrice"].Visible = true;
                            gridControl.Columns["CallStrikePrice"].ShowInColumnChooser = true;
                            gridControl.Columns["CallStrikePrice"].VisibleIndex = 1;
                        }
                        if (gridControl.Columns["SymbolSplit"] != null)
                        {
                            gridControl.Columns["SymbolSplit"].Visible = true;
                            gridControl.Columns["SymbolSplit"].ShowInColumnChooser = true;
                            gridControl.Columns["SymbolSplit"].VisibleIndex = 2;
                        }
                        if (gridControl.Columns["Direction"] != null)
                        {
                            gridControl.Columns["Direction"].Header = ResearchConstants.DIRECTION;
                            gridControl.Columns["Direction"].Visible = true;
                            gridControl.Columns["Direction"].ShowInColumnChooser = true;
                            gridControl.Columns["Direction"].VisibleIndex = 3;
                        }
                        if (gridControl.Columns["RightBorder"] != null)
                        {
                            gridControl.Columns["RightBorder"].Visible = true;
                            gridControl.Columns["RightBorder"].ShowInColumnChooser = true;
                            gridControl.Columns["RightBorder"].VisibleIndex = 4;
                        }
                        if (gridControl.Columns["SparkLineCount"] != null)
                        {
                            gridControl.Columns["SparkLineCount"].Visible = true;
                            gridControl.Columns["SparkLineCount"].ShowInColumnChooser = true;
                            gridControl.Columns["SparkLineCount"].VisibleIndex = 5;
                        }
                        if (gridControl.Columns["EntryPrice"] != null)
                        {
                            // The header here is a literal text, not a ResearchConstants value.
                            gridControl.Columns["EntryPrice"].Header = "Entry Price";
                            gridControl.Columns["EntryPrice"].Visible = true;
                            gridControl.Columns["EntryPrice"].ShowInColumnChooser = true;
                            gridControl.Columns["EntryPrice"].VisibleIndex = 6;
                        }
                        if (gridControl.Columns["ExpiryDate"] != null)
                        {
                            gridControl.Columns["ExpiryDate"].Visible = true;
                            gridControl.Columns["ExpiryDate"].ShowInColumnChooser = true;
                            // Visible indexes 7 and 13 are left unused in this list; the grid
                            // packs the shown columns up to close the gaps.
                            gridControl.Columns["ExpiryDate"].VisibleIndex = 8;
                        }
                        if (gridControl.Columns["StrikePrice"] != null)
                        {
                            gridControl.Columns["StrikePrice"].Visible = true;
                            gridControl.Columns["StrikePrice"].ShowInColumnChooser = true;
                            gridControl.Columns["StrikePrice"].VisibleIndex = 9;
                        }
                        if (gridControl.Columns["OptionType"] != null)
                        {
                            gridControl.Columns["OptionType"].Visible = true;
                            gridControl.Columns["OptionType"].ShowInColumnChooser = true;
                            gridControl.Columns["OptionType"].VisibleIndex = 10;
                        }
                        if (gridControl.Columns["ResearchClientType"] != null)
                        {
                            gridControl.Columns["ResearchClientType"].Header = ResearchConstants.RESEARCHCLIENTTYPE_EXCEL;
                            gridControl.Columns["ResearchClientType"].Visible = true;
                            gridControl.Columns["ResearchClientType"].ShowInColumnChooser = true;
                            gridControl.Columns["ResearchClientType"].VisibleIndex = 11;
                        }
                        if (gridControl.Columns["PLPercent"] != null)
                        {
                            gridControl.Columns["PLPercent"].Visible = true;
                            gridControl.Columns["PLPercent"].ShowInColumnChooser = true;
                            gridControl.Columns["PLPercent"].VisibleIndex = 12;
                        }
                        if (gridControl.Columns["RestorReportBackUp"] != null)
                        {
                            gridControl.Columns["RestorReportBackUp"].Visible = true;
                            gridControl.Columns["RestorReportBackUp"].ShowInColumnChooser = true;
                            // RestorReportBackUp is placed last in the default set, after
                            // PLPercent.
                            gridControl.Columns["RestorReportBackUp"].VisibleIndex = 14;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch:UC_Load():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #endregion

        #region Mouse Action

        /// <summary>
        /// Opens the graph for the double-clicked master row and publishes a snap quote for it; the
        /// two steps have their own try blocks and fail independently.
        /// </summary>
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl clickedGrid = sender as GridControl;
                if (clickedGrid == null)
                {
                    return;
                }
                // Hit testing uses the master view, so a double-click on any other element does
                // nothing here.
                var hitInfo = gridView.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hitInfo.RowHandle >= 0)
                {
                    // Focusing and selecting the row first makes it the selection that the context
                    // menu handlers read afterwards.
                    gridView.FocusedRowHandle = hitInfo.RowHandle;
                    gridView.SelectRow(hitInfo.RowHandle);
                    try
                    {
                        ResearchCallBaseData resGenericCall = null;
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // Only Exchange, ScripCode and Instrument are copied; OpenGraphView
                            // uses the first two.
                            SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            resGenericCall = new ResearchCallBaseData();
                            resGenericCall.Exchange = researchCall.Exchange;
                            resGenericCall.ScripCode = researchCall.ScripCode;
                            resGenericCall.Instrument = researchCall.Instrument;
                        }
                        else if (clickedGrid.Name == Research_Constants.OPTIONS)
                        {
                            // Row 0 of the clicked grid is used, not the row under the mouse.
                            resGenericCall = clickedGrid.GetRow(0) as ResearchCallBaseData;
                        }
                        if (resGenericCall != null)
                        {
                            // OpenGraphView checks that both values are non-empty before raising
                            // the event.
                            OpenGraphView(resGenericCall.Exchange, resGenericCall.ScripCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:gridControl_MouseDoubleClick():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                    }

                    // The snap quote is published in its own try block, so a failure to open the
                    // graph view does not stop it.
                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // The row is read again by the same handle, so a simple product gets
                            // its quote even when the graph step threw.
                            SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            PublishSnapQuote(researchCall);
                        }
                        else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            // For advanced products the master row is read as the main call; a row
                            // of another type makes the cast throw and the catch logs it.
                            AdvancedResearchCall researchCall = (AdvancedResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            PublishSnapQuote(researchCall);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:gridControl_MouseDoubleClick():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:gridControl_MouseDoubleClick():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        private void gridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
        }

        /// <summary>
        /// Sets which items of the shared menu are shown for the selected master row and then opens
        /// it. Visibility reads only the master selection, and a selection other than one row keeps
        /// the defaults: Act On Call shown, Update and Close hidden.
        /// </summary>
        private void gridControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                // With no rows the menu is suppressed altogether by marking the event handled.
                if (gridView.Grid.VisibleRowCount > 0)
                {
                    Visibility enableActOnCall = Visibility.Visible;
                    Visibility enableUpdateCall = Visibility.Collapsed;
                    Visibility enableCloseCall = Visibility.Collapsed;

                    // The call user ID never sees Act On Call from this menu, whatever row is
                    // selected.
                    if (UserInfo.UserId == Constants.User.PELRALIX_CALL)
                    {
                        enableActOnCall = Visibility.Collapsed;
                    }
                    Visibility enableSeparator;
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        int[] rowHandles = gridView.GetSelectedRowHandles();
                        if (rowHandles.Length == 1)
                        {
                            SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(rowHandles[0]);
                            // Act On Call is offered only when the contract is known not to have
                            // expired. An unknown result (null) hides it as well.
                            bool? isExpired = Utility.IsOptionExpired(researchCall.Exchange, researchCall.ScripCode);
                            if (isExpired == false)
                            {
                                // string.Compare with ignoreCase set to true already ignores case,
                                // so the result depends only on the trimmed text.
                                if (string.Compare(researchCall.OrderTradeType.ToUpper().Trim(), DirectionBuy.ToUpper(), true) == 0)
                                {
                                    resContextMenu.mnuItemActOnCall.Header = ResearchConstants.MENU_ACT_ON_CALL;
                                    // Buy and sell use the same image; only the header text
                                    // differs.
                                    resContextMenu.imgActOnCall.Source = new BitmapImage(new Uri(@"/Pelralix.TradeTiger.MenuContainer;component/Images/ActOnCall.png", UriKind.Relative));
                                }
                                else if (string.Compare(researchCall.OrderTradeType.ToUpper().Trim(), DirectionSell.ToUpper(), true) == 0)
                                {
                                    resContextMenu.mnuItemActOnCall.Header = ResearchConstants.MENU_SEL_ACT_ON_CALL;
                                    resContextMenu.imgActOnCall.Source = new BitmapImage(new Uri(@"/Pelralix.TradeTiger.MenuContainer;component/Images/ActOnCall.png", UriKind.Relative));
                                }
                                else
                                {
                                    enableActOnCall = Visibility.Collapsed;
                                }
                            }
                            else
                            {
                                enableActOnCall = Visibility.Collapsed;
                            }

                            // Update and Close are offered only for calls that originated from the
                            // same terminal type as this one, and never once the call has the KYC
                            // status, because that check runs last and overrides it.
                            if (researchCall.TTCTerminalType.Trim().ToUpper() == TTC_TERMINAL_TYPE.Trim().ToUpper())
                            {
                                enableUpdateCall = Visibility.Visible;
                                enableCloseCall = Visibility.Visible;
                            }
                            if (researchCall.CallStatus.Trim().ToUpper() == Constants.WINDOW_CODE_KYC)
                            {
                                enableUpdateCall = Visibility.Collapsed;
                                enableCloseCall = Visibility.Collapsed;
                            }
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        int[] rowHandles = gridView.GetSelectedRowHandles();
                        if (rowHandles.Length == 1)
                        {
                            // For advanced products the header is the plain Act On Call text, the
                            // icon is cleared and no expiry check is made.
                            resContextMenu.mnuItemActOnCall.Header = ResearchConstants.MENU_ACT_ON_CALL;
                            resContextMenu.imgActOnCall.Source = null;

                            AdvancedResearchCall advCall = (AdvancedResearchCall)gridControl.GetRow(rowHandles[0]);

                            if (advCall.TTCTerminalType.Trim().ToUpper() == TTC_TERMINAL_TYPE.Trim().ToUpper())
                            {
                                enableUpdateCall = Visibility.Visible;
                                // Of the advanced products, only cross-currency gets Close Call
                                // from this menu.
                                if (currentProductType == Research_Constants.CROSSCURRENCY)
                                {
                                    enableCloseCall = Visibility.Visible;
                                }
                                else
                                {
                                    enableCloseCall = Visibility.Collapsed;
                                }
                            }
                            if (advCall.Status.Trim().ToUpper() == Constants.WINDOW_CODE_KYC)
                            {
                                enableUpdateCall = Visibility.Collapsed;
                                enableCloseCall = Visibility.Collapsed;
                            }
                        }
                    }
                    // The separator is shown only when at least one of the call actions above it
                    // is visible.
                    if (enableActOnCall == Visibility.Visible || enableUpdateCall == Visibility.Visible || enableCloseCall == Visibility.Visible)
                    {
                        enableSeparator = Visibility.Visible;
                    }
                    else
                    {
                        enableSeparator = Visibility.Collapsed;
                    }
                    // The positional visibility arguments follow the parameter order of
                    // ResContextMenuControl.ChangeContextMenu.
                    resContextMenu.ChangeContextMenu(enableActOnCall, enableUpdateCall, enableCloseCall, enableSeparator, Visibility.Visible, Visibility.Visible,
                        Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Visible);

                    // The menu is opened explicitly after its items are set, so the item states
                    // are current when it appears.
                    resContextMenu.cmResearch.IsOpen = true;
                }
                else
                    e.Handled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch:gridControl_ContextMenuOpening:" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        private void TableView_Initialized(object sender, EventArgs e)
        {
            // Each detail view that initialises overwrites the field, so only the most recent one
            // is kept.
            detailTableView = sender as TableView;
        }

        private void detail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Runs once the detail grid has generated its columns, so the lookups by field name find
        /// them.
        /// </summary>
        private void detail_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl detail = sender as GridControl;
                if (detail == null)
                {
                    return;
                }

                // Order matters: SetGridAppearanceSettings hides every column,
                // DetailcontrolColumnSetting shows the product's set, and the templates go on
                // last.
                SetGridAppearanceSettings(detail);
                DetailcontrolColumnSetting(detail);
                this.SetColumnAppearance(detail.View as GridViewBase);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch:detail_ColumnsPopulated():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the visibility of the detail grid's own XAML menu for the current product and
        /// selection; WPF opens that menu after the handler returns unless the event is handled.
        /// </summary>
        private void detail_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                GridControl detail = sender as GridControl;
                if (detail == null)
                {
                    return;
                }
                ContextMenu contextMenu = detail.ContextMenu;
                if (contextMenu == null)
                    return;
                // Menu items are found by position in the XAML menu: 0 Act On Call, 1 Update Call,
                // 2 Close Call, 3 separator, 4 Add Scrip, 5 Add All Scrips. Reordering the XAML
                // changes which item each variable holds.
                MenuItem actOnCallItem = contextMenu.Items[0] as MenuItem;
                if (actOnCallItem == null)
                    return;
                MenuItem updateCallItem = contextMenu.Items[1] as MenuItem;
                if (updateCallItem == null)
                    return;
                MenuItem closeCallItem = contextMenu.Items[2] as MenuItem;
                if (closeCallItem == null)
                    return;
                MenuItem addScripItem = contextMenu.Items[4] as MenuItem;
                if (addScripItem == null)
                    return;
                MenuItem addAllScripItem = contextMenu.Items[5] as MenuItem;
                if (addAllScripItem == null)
                    return;

                // With no rows nothing is changed and the event is not marked handled, so the menu
                // opens with its earlier item states.
                if (((TableView)detail.View).Grid.VisibleRowCount > 0)
                {
                    Visibility enableActOnCall = Visibility.Visible;
                    Visibility enableUpdateCall = Visibility.Collapsed;
                    Visibility enableCloseCall = Visibility.Collapsed;

                    if (UserInfo.UserId == Constants.User.PELRALIX_CALL)
                    {
                        enableActOnCall = Visibility.Collapsed;
                    }
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        // For the generic product, the row is read from the master grid's
                        // selection even though this menu belongs to a detail grid.
                        int[] rowHandles = gridView.GetSelectedRowHandles();
                        if (rowHandles.Length == 1)
                        {
                            SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(rowHandles[0]);
                            // No expiry check is made here, unlike the master menu, and the icon
                            // is left as it is.
                            if (string.Compare(researchCall.OrderTradeType.ToUpper().Trim(), DirectionBuy.ToUpper(), true) == 0)
                            {
                                actOnCallItem.Header = ResearchConstants.MENU_ACT_ON_CALL;
                            }
                            else if (string.Compare(researchCall.OrderTradeType.ToUpper().Trim(), DirectionSell.ToUpper(), true) == 0)
                            {
                                actOnCallItem.Header = ResearchConstants.MENU_SEL_ACT_ON_CALL;
                            }
                            else
                            {
                                enableActOnCall = Visibility.Collapsed;
                            }

                            if (researchCall.TTCTerminalType.Trim().ToUpper() == TTC_TERMINAL_TYPE.Trim().ToUpper())
                            {
                                enableUpdateCall = Visibility.Visible;
                                enableCloseCall = Visibility.Visible;
                            }
                            if (researchCall.CallStatus.Trim().ToUpper() == Constants.WINDOW_CODE_KYC)
                            {
                                enableUpdateCall = Visibility.Collapsed;
                                enableCloseCall = Visibility.Collapsed;
                            }
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        int[] rowHandles = ((TableView)detail.View).GetSelectedRowHandles();
                        if (rowHandles.Length == 1)
                        {
                            actOnCallItem.Header = ResearchConstants.MENU_ACT_ON_CALL;

                            ResearchCallBaseData resCallGenericData = (ResearchCallBaseData)detail.GetRow(rowHandles[0]);
                            // Both directions set the same image; a trade type matching neither
                            // leaves the icon unchanged and Act On Call visible.
                            if (string.Compare(resCallGenericData.OrderTradeType.ToUpper().Trim(), DirectionBuy.ToUpper(), true) == 0)
                            {
                                var targetControl = actOnCallItem.Icon as System.Windows.Controls.Image;
                                if (targetControl != null)
                                    targetControl.Source = new BitmapImage(new Uri(@"/Pelralix.TradeTiger.MenuContainer;component/Images/ActOnCall.png", UriKind.Relative));
                            }
                            else if (string.Compare(resCallGenericData.OrderTradeType.ToUpper().Trim(), DirectionSell.ToUpper(), true) == 0)
                            {
                                var targetControl = actOnCallItem.Icon as System.Windows.Controls.Image;
                                if (targetControl != null)
                                    targetControl.Source = new BitmapImage(new Uri(@"/Pelralix.TradeTiger.MenuContainer;component/Images/ActOnCall.png", UriKind.Relative));
                            }

                            // Update and Close visibility depend on the main call found through
                            // the master ID prefix, not on the leg itself.
                            string uniqueKey = resCallGenericData.ResearchUniqueID;
                            uniqueKey = uniqueKey.Substring(0, uniqueKey.IndexOf(MasterIdSeparator)).ToUpper().Trim();
                            IEnumerable<AdvancedResearchCall> advCall = null; //masterid
                            // For any other advanced product advCall stays null, Count throws, and
                            // the catch leaves the items as they were.
                            if (currentProductType == Research_Constants.OPTION_STRATEGY)
                            {
                                advCall = from res in ResearchMaster.OBJResearchMasterHolder.objOptionStrategy.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                            }
                            else if (currentProductType == Research_Constants.CROSSCURRENCY)
                            {
                                advCall = from res in ResearchMaster.OBJResearchMasterHolder.objCrossCurrency.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                            }

                            AdvancedResearchCall mainCallCopy = null;
                            if (advCall.Count() > 0)
                                mainCallCopy = advCall.ElementAt(0);
                            // No matching main call ends the handler before visibility is applied,
                            // so the items keep whatever visibility they had the last time the
                            // menu opened.
                            if (mainCallCopy == null)
                            {
                                return;
                            }

                            if (mainCallCopy.TTCTerminalType.Trim().ToUpper() == TTC_TERMINAL_TYPE.Trim().ToUpper())
                            {
                                enableUpdateCall = Visibility.Visible;
                                // Close Call is offered only for the cross-currency strategy
                                // product; other products show Update alone.
                                if (currentProductType == Research_Constants.CROSSCURRENCY)
                                {
                                    enableCloseCall = Visibility.Visible;
                                }
                                else
                                {
                                    enableCloseCall = Visibility.Collapsed;
                                }
                            }
                            if (mainCallCopy.Status.Trim().ToUpper() == Constants.WINDOW_CODE_KYC)
                            {
                                enableUpdateCall = Visibility.Collapsed;
                                enableCloseCall = Visibility.Collapsed;
                            }
                        }
                    }

                    // Add Scrip and Add All Scrips are shown whenever the detail grid has rows.
                    actOnCallItem.Visibility = enableActOnCall;
                    updateCallItem.Visibility = enableUpdateCall;
                    closeCallItem.Visibility = enableCloseCall;
                    addScripItem.Visibility = Visibility.Visible;
                    addAllScripItem.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch:detail_ContextMenuOpening:" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Hides every column of a detail grid and sets its headers and alignment;
        /// DetailcontrolColumnSetting then picks which columns are shown.
        /// </summary>
        private void SetGridAppearanceSettings(GridControl grid)
        {
            try
            {
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    grid.Columns[i].Visible = false;
                    grid.Columns[i].ShowInColumnChooser = false;
                }
                if (grid.Columns["ExpiryDate"] != null)
                {
                    // Both branches assign the same header, so the product does not change it.
                    if (currentProductType == Research_Constants.CROSSCURRENCY)
                        grid.Columns["ExpiryDate"].Header = ResearchConstants.EXPIRY;
                    else
                        grid.Columns["ExpiryDate"].Header = ResearchConstants.EXPIRY;

                    grid.Columns["ExpiryDate"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["T3Price"] != null)
                {
                    // Cross-currency shows the short header T3; other products see the field name.
                    if (currentProductType == Research_Constants.CROSSCURRENCY)
                        grid.Columns["T3Price"].Header = "T3";
                    else
                        grid.Columns["T3Price"].Header = "T3Price";
                }
                if (grid.Columns["StrikePrice"] != null)
                {
                    grid.Columns["StrikePrice"].Header = ResearchConstants.STRIKE_PRICE;
                    grid.Columns["StrikePrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["SparkLineCount"] != null)
                {
                    grid.Columns["SparkLineCount"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["OptionType"] != null)
                {
                    grid.Columns["OptionType"].Header = ResearchConstants.OPTION_TYPE;
                    grid.Columns["OptionType"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["EntryPrice"] != null)
                {
                    grid.Columns["EntryPrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["SLPrice"] != null)
                {
                    grid.Columns["SLPrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["T1Price"] != null)
                {
                    grid.Columns["T1Price"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["T2Price"] != null)
                {
                    grid.Columns["T2Price"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["T3Price"] != null)
                {
                    grid.Columns["T3Price"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["DTSliderValue"] != null)
                {
                    grid.Columns["DTSliderValue"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["CurrenPriceChgareaPercent"] != null)
                {
                    grid.Columns["CurrenPriceChgareaPercent"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["CurrentPrice"] != null)
                {
                    grid.Columns["CurrentPrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["PLPercent"] != null)
                {
                    grid.Columns["PLPercent"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["CurrentReturnonSale"] != null)
                {
                    grid.Columns["CurrentReturnonSale"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["InitiationPrice"] != null)
                {
                    grid.Columns["InitiationPrice"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["ResearchUniqueID"] != null)
                {
                    grid.Columns["ResearchUniqueID"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    grid.Columns["ResearchUniqueID"].Header = Constants.ORDERKEY_RESEARCH_ID;
                }
                if (grid.Columns["ResearchID"] != null)
                {
                    grid.Columns["ResearchID"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    grid.Columns["ResearchID"].Header = Constants.ORDERKEY_RESEARCH_ID;
                }
                if (grid.Columns["CallSpecificID"] != null)
                {
                    grid.Columns["CallSpecificID"].ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (grid.Columns["Direction"] != null)
                {
                    grid.Columns["Direction"].Header = ResearchConstants.DIRECTION;
                }
                if (grid.Columns["LastTradedValue"] != null)
                {
                    grid.Columns["LastTradedValue"].Header = "LTQ";
                }
                if (grid.Columns["InitiationPrice"] != null)
                {
                    grid.Columns["InitiationPrice"].Header = ResearchConstants.OPTION_INPUT;
                }
                if (grid.Columns["CallSpecificID"] != null)
                {
                    grid.Columns["CallSpecificID"].Header = Constants.ORDERKEY_CALL_SPECIFIC_ID;
                }
                if (grid.Columns["EntryPrice"] != null)
                {
                    grid.Columns["EntryPrice"].Header = "Entry Price";
                }
                if (grid.Columns["ResearchUniqueID"] != null)
                {
                    // This sets the ResearchUniqueID header a second time, to the same value as
                    // above.
                    grid.Columns["ResearchUniqueID"].Header = Constants.ORDERKEY_RESEARCH_ID;
                }
                if (grid.Columns["DirectionForNotification"] != null)
                {
                    // The notification direction column is headed with the literal text
                    // RightBorder.
                    grid.Columns["DirectionForNotification"].Header = "RightBorder";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:SetGridAppearanceSettings():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }

        }
        /// <summary>
        /// Only the two strategy products show any detail columns; every other product leaves all
        /// detail columns hidden.
        /// </summary>
        private void DetailcontrolColumnSetting(GridControl grid)
        {
            try
            {
                switch (currentProductType)
                {
                    // Indexes 9, 10 and 12 to 14 are not used in this case.
                    case Research_Constants.OPTION_STRATEGY:
                        if (grid.Columns["SymbolSplit"] != null)
                        {
                            grid.Columns["SymbolSplit"].Visible = true;
                            grid.Columns["SymbolSplit"].ShowInColumnChooser = true;
                            grid.Columns["SymbolSplit"].VisibleIndex = 0;
                        }
                        if (grid.Columns["Direction"] != null)
                        {
                            grid.Columns["Direction"].Visible = true;
                            grid.Columns["Direction"].ShowInColumnChooser = true;
                            grid.Columns["Direction"].VisibleIndex = 1;
                        }
                        if (grid.Columns["DirectionForNotification"] != null)
                        {
                            grid.Columns["DirectionForNotification"].Visible = true;
                            grid.Columns["DirectionForNotification"].ShowInColumnChooser = true;
                            grid.Columns["DirectionForNotification"].VisibleIndex = 2;
                        }
                        if (grid.Columns["SLPrice"] != null)
                        {
                            // Only this method renames SLPrice to SL; SetGridAppearanceSettings
                            // leaves it with its field name.
                            grid.Columns["SLPrice"].Header = "SL";
                            grid.Columns["SLPrice"].Visible = true;
                            grid.Columns["SLPrice"].ShowInColumnChooser = true;
                            grid.Columns["SLPrice"].VisibleIndex = 3;
                        }
                        if (grid.Columns["SparkLineCount"] != null)
                        {
                            grid.Columns["SparkLineCount"].Visible = true;
                            grid.Columns["SparkLineCount"].ShowInColumnChooser = true;
                            grid.Columns["SparkLineCount"].VisibleIndex = 4;
                        }
                        if (grid.Columns["EntryPrice"] != null)
                        {
                            grid.Columns["EntryPrice"].Visible = true;
                            grid.Columns["EntryPrice"].ShowInColumnChooser = true;
                            grid.Columns["EntryPrice"].VisibleIndex = 5;
                        }
                        if (grid.Columns["ExpiryDate"] != null)
                        {
                            grid.Columns["ExpiryDate"].Visible = true;
                            grid.Columns["ExpiryDate"].ShowInColumnChooser = true;
                            grid.Columns["ExpiryDate"].VisibleIndex = 6;
                        }
                        if (grid.Columns["StrikePrice"] != null)
                        {
                            grid.Columns["StrikePrice"].Visible = true;
                            grid.Columns["StrikePrice"].ShowInColumnChooser = true;
                            grid.Columns["StrikePrice"].VisibleIndex = 7;
                        }
                        if (grid.Columns["OptionType"] != null)
                        {
                            grid.Columns["OptionType"].Visible = true;
                            grid.Columns["OptionType"].ShowInColumnChooser = true;
                            grid.Columns["OptionType"].VisibleIndex = 8;
                        }
                        if (grid.Columns["DistributionID"] != null)
                        {
                            grid.Columns["DistributionID"].Visible = true;
                            grid.Columns["DistributionID"].ShowInColumnChooser = true;
                            grid.Columns["DistributionID"].VisibleIndex = 11;
                        }
                        if (grid.Columns["PLPercent"] != null)
                        {
                            grid.Columns["PLPercent"].Visible = true;
                            grid.Columns["PLPercent"].ShowInColumnChooser = true;
                            grid.Columns["PLPercent"].VisibleIndex = 15;
                        }
                        if (grid.Columns["RestorReportBackUp"] != null)
                        {
                            grid.Columns["RestorReportBackUp"].Visible = true;
                            grid.Columns["RestorReportBackUp"].ShowInColumnChooser = true;
                            grid.Columns["RestorReportBackUp"].VisibleIndex = 16;
                        }
                        if (grid.Columns["ResearchUniqueID"] != null)
                        {
                            grid.Columns["ResearchUniqueID"].Visible = true;
                            grid.Columns["ResearchUniqueID"].ShowInColumnChooser = true;
                            grid.Columns["ResearchUniqueID"].VisibleIndex = 17;
                        }
                        if (grid.Columns["ResearchID"] != null)
                        {
                            grid.Columns["ResearchID"].Visible = true;
                            grid.Columns["ResearchID"].ShowInColumnChooser = true;
                            grid.Columns["ResearchID"].VisibleIndex = 18;
                        }
                        break;
                    // Cross-currency leaves out StrikePrice, DistributionID and the two research
                    // ID columns that option strategy shows.
                    case Research_Constants.CROSSCURRENCY:
                        if (grid.Columns["SymbolSplit"] != null)
                        {
                            grid.Columns["SymbolSplit"].Visible = true;
                            grid.Columns["SymbolSplit"].ShowInColumnChooser = true;
                            grid.Columns["SymbolSplit"].VisibleIndex = 0;
                        }
                        if (grid.Columns["Direction"] != null)
                        {
                            grid.Columns["Direction"].Visible = true;
                            grid.Columns["Direction"].ShowInColumnChooser = true;
                            grid.Columns["Direction"].VisibleIndex = 1;
                        }
                        if (grid.Columns["DirectionForNotification"] != null)
                        {
                            grid.Columns["DirectionForNotification"].Visible = true;
                            grid.Columns["DirectionForNotification"].ShowInColumnChooser = true;
                            grid.Columns["DirectionForNotification"].VisibleIndex = 2;
                        }
                        if (grid.Columns["SLPrice"] != null)
                        {
                            grid.Columns["SLPrice"].Header = "SL";
                            grid.Columns["SLPrice"].Visible = true;
                            grid.Columns["SLPrice"].ShowInColumnChooser = true;
                            grid.Columns["SLPrice"].VisibleIndex = 3;
                        }
                        if (grid.Columns["SparkLineCount"] != null)
                        {
                            grid.Columns["SparkLineCount"].Visible = true;
                            grid.Columns["SparkLineCount"].ShowInColumnChooser = true;
                            grid.Columns["SparkLineCount"].VisibleIndex = 4;
                        }
                        if (grid.Columns["EntryPrice"] != null)
                        {
                            grid.Columns["EntryPrice"].Visible = true;
                            grid.Columns["EntryPrice"].ShowInColumnChooser = true;
                            grid.Columns["EntryPrice"].VisibleIndex = 5;
                        }
                        if (grid.Columns["ExpiryDate"] != null)
                        {
                            grid.Columns["ExpiryDate"].Visible = true;
                            grid.Columns["ExpiryDate"].ShowInColumnChooser = true;
                            grid.Columns["ExpiryDate"].VisibleIndex = 6;
                        }
                        if (grid.Columns["OptionType"] != null)
                        {
                            grid.Columns["OptionType"].Visible = true;
                            grid.Columns["OptionType"].ShowInColumnChooser = true;
                            grid.Columns["OptionType"].VisibleIndex = 7;
                        }
                        if (grid.Columns["PLPercent"] != null)
                        {
                            grid.Columns["PLPercent"].Visible = true;
                            grid.Columns["PLPercent"].ShowInColumnChooser = true;
                            grid.Columns["PLPercent"].VisibleIndex = 11;
                        }
                        if (grid.Columns["RestorReportBackUp"] != null)
                        {
                            grid.Columns["RestorReportBackUp"].Visible = true;
                            grid.Columns["RestorReportBackUp"].ShowInColumnChooser = true;
                            grid.Columns["RestorReportBackUp"].VisibleIndex = 12;
                        }
                        break;
                    default:

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:DetailcontrolColumnSetting():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Opens the graph for the double-clicked detail row and publishes a snap quote for that
        /// leg's main call.
        /// </summary>
        private void detail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl detail = sender as GridControl;
                if (detail == null)
                {
                    return;
                }
                var tableView = detail.View as TableView;
                if (tableView == null)
                {
                    return;
                }
                // Only a click on a data row (handle >= 0) acts; headers, empty space and group
                // rows give negative handles.
                var hitInfo = tableView.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hitInfo.RowHandle >= 0)
                {
                    // Selecting the clicked row makes it the selection read a few lines below.
                    tableView.FocusedRowHandle = hitInfo.RowHandle;
                    tableView.SelectRow(hitInfo.RowHandle);
                    ResearchCallBaseData resGenericCall = null;
                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // For the generic product the row under the mouse is read from the
                            // master grid by the detail grid's handle.
                            SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            resGenericCall = new ResearchCallBaseData();
                            resGenericCall.Exchange = researchCall.Exchange;
                            resGenericCall.ScripCode = researchCall.ScripCode;
                            resGenericCall.Instrument = researchCall.Instrument;
                        }
                        else if (detail.Name == Research_Constants.OPTIONS)
                        {
                            // totalRows[0] is the first selected handle, which is the clicked row
                            // only when it is the sole selection.
                            int[] totalRows = ((TableView)detail.View).GetSelectedRowHandles();
                            resGenericCall = detail.GetRow(totalRows[0]) as ResearchCallBaseData;
                        }
                        if (resGenericCall != null)
                        {
                            OpenGraphView(resGenericCall.Exchange, resGenericCall.ScripCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:detail_MouseDoubleClick():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                    }
                    // The snap quote goes out for the main call found through the master ID
                    // prefix, not for the leg that was double-clicked.
                    try
                    {
                        if (resGenericCall != null)
                        {
                            // The master ID is the part of the leg's ID before the first
                            // separator, as in the menu handlers.
                            string uniqueKey = resGenericCall.ResearchUniqueID;
                            uniqueKey = uniqueKey.Substring(0, uniqueKey.IndexOf(MasterIdSeparator)).ToUpper().Trim();
                            IEnumerable<AdvancedResearchCall> advCall = null;
                            if (currentProductType == Research_Constants.OPTION_STRATEGY)
                            {
                                advCall = from res in ResearchMaster.OBJResearchMasterHolder.objOptionStrategy.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                            }
                            else if (currentProductType == Research_Constants.CROSSCURRENCY)
                            {
                                advCall = from res in ResearchMaster.OBJResearchMasterHolder.objCrossCurrency.LstResearchCalls where res.MasterResearchID.ToUpper().Trim() == uniqueKey select res;
                            }
                            AdvancedResearchCall mainCallCopy = null;
                            if (advCall.Count() > 0)
                                mainCallCopy = advCall.ElementAt(0);
                            if (mainCallCopy == null)
                            {
                                // This return leaves the whole handler; no quote goes out when no
                                // main call matches.
                                return;
                            }
                            PublishSnapQuote(mainCallCopy);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:detail_MouseDoubleClick():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:detail_MouseDoubleClick():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #endregion

        #region saveRestoreLayout
        /// <summary>
        /// Saves the layout of the grid the menu was opened on to an XML file per login and
        /// product. These files are separate from the in-memory layoutCache and from the files
        /// SaveFundWatchLayout writes.
        /// </summary>
        private void mnuSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem contextMenuItem = sender as MenuItem;
                if (contextMenuItem == null)
                    return;
                ContextMenu contextMenu = contextMenuItem.Parent as ContextMenu;
                if (contextMenu == null)
                    return;
                var targetGrid = contextMenu.PlacementTarget as GridControl;
                if (targetGrid == null)
                    return;
                // Layouts are written under "<startup>\\Layouts" as
                // "<LoginID>_<product>_AdvWatch.dat" for detail grids and "..._Window.dat" for the
                // master grid. mnuRemoveLayout_Click deletes by the same names.
                string ApplicationFolder = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "Layouts";
                DirectoryInfo di = new DirectoryInfo(ApplicationFolder);
                if (!di.Exists)
                {
                    di.Create();
                }
                string path = null;
                if (targetGrid.Name == Research_Constants.OPTIONS)
                {
                    path = Constants.LoginID + "_" + currentProductType + "_AdvWatch.dat";
                    // Detail grids share one file per product, so the detail grid saved last
                    // decides that file's contents.
                    targetGrid.SaveLayoutToXml(System.IO.Path.Combine(ApplicationFolder, path));
                }
                else
                {
                    path = Constants.LoginID + "_" + currentProductType + "_Window.dat";
                    // The master branch saves gridControl itself, whichever non-detail grid opened
                    // the menu.
                    gridControl.SaveLayoutToXml(System.IO.Path.Combine(ApplicationFolder, path));
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch:mnuSaveLayout_Click():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Deletes the file mnuSaveLayout_Click writes for the same grid kind, login and product;
        /// the grid's current layout is not changed.
        /// </summary>
        private void mnuRemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem contextMenuItem = sender as MenuItem;
                if (contextMenuItem == null)
                    return;
                ContextMenu contextMenu = contextMenuItem.Parent as ContextMenu;
                if (contextMenu == null)
                    return;
                var targetGrid = contextMenu.PlacementTarget as GridControl;
                if (targetGrid == null)
                    return;
                if (Directory.Exists(System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Layouts"))
                {
                    string fileName = null;
                    if (targetGrid.Name == Research_Constants.OPTIONS)
                    {
                        fileName = Constants.LoginID + "_" + currentProductType + "_AdvWatch.dat";
                    }
                    else
                    {
                        fileName = Constants.LoginID + "_" + currentProductType + "_Window.dat";
                    }

                    // A file that is not there is skipped, so removing twice does nothing.
                    if (File.Exists(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Layouts", fileName)))
                    {
                        File.Delete(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Layouts", fileName));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch:mnuRemoveLayout_Click():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }
        #endregion
        /// <summary>
        /// Stores the chosen status for the current product and filters the master grid by it.
        /// </summary>
        private void cboStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Ignored until a tab has been selected, which includes the SelectedIndex set made
                // in UserControl_Loaded.
                if (string.IsNullOrWhiteSpace(currentProductType))
                {
                    return;
                }

                if (statusByProduct.ContainsKey(currentProductType))
                {
                    // The status is stored per product so it can be restored when the user comes
                    // back to this tab.
                    statusByProduct[currentProductType] = cboStatus.Items[cboStatus.SelectedIndex].ToString();
                }
                else
                {
                    statusByProduct.Add(currentProductType, cboStatus.Items[cboStatus.SelectedIndex].ToString());
                }

                // Choosing ALL leaves only this cleared filter string in place.
                gridControl.FilterString = null;

                // The chosen text is upper-cased and compared with the KYA and KYC codes; any
                // other choice leaves the grid with the cleared filter only.
                if (cboStatus.Items[cboStatus.SelectedIndex].ToString().ToUpper().Equals(Constants.WINDOW_CODE_KYA) || cboStatus.Items[cboStatus.SelectedIndex].ToString().ToUpper().Equals(Constants.WINDOW_CODE_KYC))
                {
                    // The filter compares PriceRange with the combo text itself. For the same
                    // status, tab switching builds a different criterion.
                    gridControl.FilterCriteria = CriteriaOperator.Parse(@"PriceRange = '" + cboStatus.Items[cboStatus.SelectedIndex].ToString().Trim() + "'");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWatch:cboStatus_SelectionChanged():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Wired to the detail grid's PreviewMouseLeftButtonDown, so market depth opens on any left
        /// press on a detail row, before the grid handles the click.
        /// </summary>
        private void gridControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl detail = sender as GridControl;
                if (detail == null)
                {
                    return;
                }
                var tableView = detail.View as TableView;
                if (tableView == null)
                {
                    return;
                }
                var hitInfo = tableView.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hitInfo.RowHandle >= 0)
                {
                    // Only grids named with the OPTIONS constant, the detail grids, act here.
                    if (detail.Name == Research_Constants.OPTIONS)
                    {
                        ResearchCallBaseData researchCall = detail.GetRow(hitInfo.RowHandle) as ResearchCallBaseData;
                        if (researchCall != null)
                        {
                            // Exchange is passed as the filter key and ScripCode as the ID.
                            OpenMarketDepth(researchCall.Exchange, researchCall.ScripCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:gridControl_MouseLeftButtonDown():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }

        }
        #region OpenRMLLinkCode
        /// <summary>
        /// Raises OnMarketDepth with a new OrderEventArgs tagged Research; an exception from a
        /// subscriber is logged here and not rethrown.
        /// </summary>
        private void OpenMarketDepth(string filterKey, string uniqueId)
        {
            try
            {
                // Nothing is raised unless both the key and the ID are non-empty. A null filterKey
                // throws here and is logged.
                if (filterKey.Length > 0 && uniqueId != null && uniqueId.Length > 0)
                {
                    OrderEventArgs marketDepthInfo = new OrderEventArgs(filterKey, uniqueId, "Research");
                    if (OnMarketDepth != null)
                    {
                        OnMarketDepth.Invoke(this, marketDepthInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:OpenMarketDepth():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Makes the same checks as OpenMarketDepth and raises OnGraphView instead.
        /// </summary>
        private void OpenGraphView(string filterKey, string uniqueId)
        {
            try
            {
                if (filterKey.Length > 0 && uniqueId != null && uniqueId.Length > 0)
                {
                    OrderEventArgs graphInfo = new OrderEventArgs(filterKey, uniqueId, "Research");
                    if (OnGraphView != null)
                    {
                        OnGraphView.Invoke(this, graphInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:OpenGraphView():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }
        #endregion

        #region Call events

        /// <summary>
        /// Reapplies the gridTableViewFundWat style to the given view and to the last initialised
        /// detail view, on the UI thread.
        /// </summary>
        private void SetTableViewStyle(TableView tableView)
        {
            try
            {
                if (System.Windows.Threading.Dispatcher.CurrentDispatcher != base.Dispatcher)
                {
                    // Invoke waits, so callers see the style applied when this method returns.
                    base.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        SetTableViewStyle(tableView);
                    });
                }
                else
                {
                    // The style is cleared before it is set again so the resource is re-applied
                    // even when the same instance is found.
                    tableView.Style = null;
                    // The resource is looked up from this control; a missing key leaves the view
                    // with no style.
                    tableView.Style = this.TryFindResource("gridTableViewFundWat") as Style;
                    // detailTableView holds the detail view initialised most recently, so only
                    // that one is restyled here.
                    if (detailTableView != null)
                    {
                        detailTableView.Style = null;
                        detailTableView.Style = this.TryFindResource("gridTableViewFundWat") as Style;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:SetTableViewStyle():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Public entry point that restyles only the master view and the last detail view; it
        /// shares a name with the private overload that sets detail columns but does no column
        /// work.
        /// </summary>
        public void SetGridAppearanceSettings()
        {
            SetTableViewStyle(gridView);
        }

        /// <summary>
        /// Raises OnCloseCall with the arguments as given, even with an empty ID list; an exception
        /// from a subscriber is logged and not rethrown.
        /// </summary>
        private void RaiseCloseCall(AdvancedResearchCall resAdvCall, List<string> lstResUnqID)
        {
            try
            {
                if (OnCloseCall != null)
                {
                    OnCloseCall.Invoke(resAdvCall, lstResUnqID);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:RaiseCloseCall():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        private void RaiseUpdateCall(AdvancedResearchCall resAdvCall)
        {
            try
            {
                // Update is raised only for a call that carries at least one delivery-series
                // entry, which filters out the blank AdvancedResearchCall built at the start of
                // mnuItemUpdateCall_Click.
                if (resAdvCall == null)
                {
                    return;
                }
                if (resAdvCall.objResDeliverySeries == null)
                {
                    return;
                }
                // Count() here is the LINQ extension, so it works on any enumerable collection
                // type.
                if (resAdvCall.objResDeliverySeries.Count() < 1)
                {
                    return;
                }
                if (OnUpdateCall != null)
                {
                    OnUpdateCall.Invoke(resAdvCall);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:RaiseUpdateCall():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// Mouse presses and key presses on a detail grid both pass through SelectDetailRow,
        /// recording the leg selected when the event arrives.
        /// </summary>
        private void detail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SelectDetailRow(sender);
        }

        private void detail_KeyDown(object sender, KeyEventArgs e)
        {
            SelectDetailRow(sender);
        }

        /// <summary>
        /// Passes the report name on to ucCurrFundSelector.HighlightCall unchanged.
        /// </summary>
        public void HightlightCall(string reportName)
        {
            ucCurrFundSelector.HighlightCall(reportName);
        }

        #region Add to MarketWatch

        /// <summary>
        /// Builds the list of market watch items and raises one event for it. isAddAll takes every
        /// visible row, otherwise the selected rows. Only the two product types checked below
        /// produce items; any other product results in no event.
        /// </summary>
        private void MouseActionAddAll(bool isAddAll, string operation, object sender)
        {
            try
            {

                List<MarketWatchItem> lstMwi = new List<MarketWatchItem>();
                MarketWatchItem mwItem;

                // targetGrid stays null when the sender is not a menu item; the simple-product
                // paths work without it, and the advanced paths then add nothing.
                var item = sender as MenuItem;
                ContextMenu contextMenu = null;
                GridControl targetGrid = null;
                if (item != null)
                {
                    contextMenu = item.Parent as ContextMenu;
                }
                if (contextMenu != null)
                {
                    targetGrid = contextMenu.PlacementTarget as GridControl;
                }
                if (isAddAll)
                {
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        try
                        {
                            // Visible indexes are mapped to row handles, so rows are read in the
                            // visible order; group rows have negative handles and are skipped.
                            for (int i = 0; i < gridControl.VisibleRowCount; i++)
                            {
                                int rowHandle = gridControl.GetRowHandleByVisibleIndex(i);
                                if (rowHandle < 0) continue;
                                // The cast expects each data row to be a SimpleResearchCall; an
                                // exception ends the loop, and the rows collected before it are
                                // still sent.
                                SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);
                                mwItem = new MarketWatchItem();
                                mwItem.Symbol = researchCall.ScripName;
                                mwItem.Exchange = researchCall.Exchange;
                                mwItem.Product = researchCall.Instrument;
                                mwItem.ScripCode = researchCall.ScripCode;
                                lstMwi.Add(mwItem);
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:MouseActionAddAll():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        try
                        {
                            if (targetGrid != null && targetGrid.Name == Research_Constants.OPTIONS)
                            {
                                TableView tableView = targetGrid.View as TableView;
                                if (tableView != null)
                                {
                                    // On a detail grid, even "add all" takes only the selected
                                    // rows, and each selected advanced call adds every leg in its
                                    // delivery series.
                                    foreach (int rowHandle in tableView.GetSelectedRowHandles())
                                    {
                                        // Rows that are not AdvancedResearchCall become null
                                        // through the as cast and are skipped.
                                        AdvancedResearchCall researchCall = targetGrid.GetRow(rowHandle) as AdvancedResearchCall;
                                        if (researchCall != null)
                                        {
                                            foreach (ResearchCallBaseData call in researchCall.objResDeliverySeries)
                                            {
                                                mwItem = new MarketWatchItem();
                                                mwItem.Symbol = call.ScripName;
                                                mwItem.Exchange = call.Exchange;
                                                mwItem.Product = call.Instrument;
                                                mwItem.ScripCode = call.ScripCode;
                                                lstMwi.Add(mwItem);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (targetGrid != null)
                            {
                                // Here targetGrid is the grid the menu was opened on, so each
                                // visible row of it becomes one item.
                                for (int i = 0; i < targetGrid.VisibleRowCount; i++)
                                {
                                    ResearchCallBaseData researchCall = targetGrid.GetRow(targetGrid.GetRowHandleByVisibleIndex(i)) as ResearchCallBaseData;
                                    if (researchCall != null)
                                    {
                                        mwItem = new MarketWatchItem();
                                        mwItem.Symbol = researchCall.ScripName;
                                        mwItem.Exchange = researchCall.Exchange;
                                        mwItem.Product = researchCall.Instrument;
                                        mwItem.ScripCode = researchCall.ScripCode;
                                        lstMwi.Add(mwItem);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:MouseActionAddAll():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                        }
                    }
                }
                else
                {
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        try
                        {
                            // Selected rows are read from the master view, whichever grid opened
                            // the menu.
                            foreach (int rowHandle in gridView.GetSelectedRowHandles())
                            {
                                SimpleResearchCall researchCall = gridControl.GetRow(rowHandle) as SimpleResearchCall;
                                if (researchCall != null)
                                {
                                    mwItem = new MarketWatchItem();
                                    mwItem.Symbol = researchCall.ScripName;
                                    mwItem.Exchange = researchCall.Exchange;
                                    mwItem.Product = researchCall.Instrument;
                                    mwItem.ScripCode = researchCall.ScripCode;
                                    lstMwi.Add(mwItem);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:MouseActionAddAll():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        try
                        {
                            if (targetGrid != null && targetGrid.Name == Research_Constants.OPTIONS)
                            {
                                TableView tableView = targetGrid.View as TableView;
                                if (tableView != null)
                                {
                                    foreach (int rowHandle in tableView.GetSelectedRowHandles())
                                    {
                                        AdvancedResearchCall researchCall = targetGrid.GetRow(rowHandle) as AdvancedResearchCall;
                                        if (researchCall != null)
                                        {
                                            foreach (ResearchCallBaseData call in researchCall.objResDeliverySeries)
                                            {
                                                mwItem = new MarketWatchItem();
                                                mwItem.Symbol = call.ScripName;
                                                mwItem.Exchange = call.Exchange;
                                                mwItem.Product = call.Instrument;
                                                mwItem.ScripCode = call.ScripCode;
                                                lstMwi.Add(mwItem);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (targetGrid != null)
                            {
                                TableView tableView = targetGrid.View as TableView;
                                if (tableView != null)
                                {
                                    int[] totalRows = tableView.GetSelectedRowHandles();
                                    // Only the first selected row is added here. An empty
                                    // selection makes totalRows[0] throw, which the surrounding
                                    // catch logs, and no event is raised.
                                    ResearchCallBaseData researchCall = targetGrid.GetRow(totalRows[0]) as ResearchCallBaseData;
                                    if (researchCall != null)
                                    {
                                        mwItem = new MarketWatchItem();
                                        mwItem.Symbol = researchCall.ScripName;
                                        mwItem.Exchange = researchCall.Exchange;
                                        mwItem.Product = researchCall.Instrument;
                                        mwItem.ScripCode = researchCall.ScripCode;
                                        lstMwi.Add(mwItem);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:MouseActionAddAll():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                        }
                    }
                }
                // With nothing collected no event is raised, so subscribers never receive an empty
                // list.
                if (lstMwi.Count > 0)
                {
                    // "AdvMktSummaryAdd" raises OnAddScrip and every other operation raises
                    // OnAddScripAdvMktSummary; both pass "marketSummaryAddAll" as the sender
                    // string. Handlers are matched to menu items by this mapping.
                    if (operation.Equals("AdvMktSummaryAdd"))
                    {
                        if (OnAddScrip != null)
                        {
                            OnAddScrip.Invoke("marketSummaryAddAll", lstMwi);
                        }
                    }
                    else
                    {
                        if (OnAddScripAdvMktSummary != null)
                        {
                            OnAddScripAdvMktSummary.Invoke("marketSummaryAddAll", lstMwi);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:MouseActionAddAll():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }

        }
        #endregion

        #region place order
        #endregion

        /// <summary>
        /// Remembers the single selected leg of a detail grid for PlaceOrder. A selection of any
        /// other size keeps the previous value.
        /// </summary>
        private void SelectDetailRow(object sender)
        {
            try
            {
                int[] totalRows = null;
                GridControl detail = sender as GridControl;
                if (detail != null)
                {
                    // An empty grid or a simple product leaves the remembered leg unchanged.
                    if (((TableView)detail.View).Grid.VisibleRowCount > 0)
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            totalRows = ((TableView)detail.View).GetSelectedRowHandles();
                            if (totalRows.Length == 1)
                            {
                                selectedDetailCall = (ResearchCallBaseData)detail.GetRow(totalRows[0]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:SelectDetailRow():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }

        #endregion

        #region Fund watch layout

        /// <summary>
        /// Looks for the layout under "&lt;startup&gt;\\Layouts\\&lt;ResearchLayout&gt;" and
        /// returns true only if the file existed and was applied without throwing. A missing file
        /// returns false and changes nothing.
        /// </summary>
        public static bool RestoreLayout(string ResearchLayout, GridControl grid)
        {
            bool isRestored = false;
            try
            {
                // For ResearchLayout "X_Window.dat" the path is the startup folder, a separator,
                // Layouts, another separator and then "X_Window.dat".
                StringBuilder layoutPath = new StringBuilder().Append(System.Windows.Forms.Application.StartupPath).Append(Path.DirectorySeparatorChar + "Layouts" + Path.DirectorySeparatorChar).Append(ResearchLayout);
                if (File.Exists(layoutPath.ToString()))
                {
                    grid.RestoreLayoutFromXml(layoutPath.ToString());
                    isRestored = true;
                }
            }
            catch (Exception ex)
            {
                // An exception while applying is logged, and the method returns false.
                GeneralEvents.Reference.OnErrorLogger("UCCurrFundamentalWat:RestoreLayout():", ex);
            }
            return isRestored;
        }

        /// <summary>
        /// Writes every cached layout to "&lt;layoutFolder&gt;&lt;key&gt;_Window.dat". layoutFolder
        /// is joined with no separator, so it must already end in one. Any unsaved edit for the
        /// current product is cached first so the file reflects it.
        /// </summary>
        public void SaveFundWatchLayout(string layoutFolder)
        {
            FileStream fileStream = null;
            MemoryStream memoryStream = null;
            try
            {
                if (isLayoutDirty)
                {
                    SaveFundWatchLayoutToMemory(currentProductType);
                }
                // Every cached product is written, not only those changed since loading.
                foreach (KeyValuePair<string, MemoryStream> layout in layoutCache)
                {
                    try
                    {
                        // The cache key becomes the file name prefix; for example the key "X" with
                        // folder "C:\\L\\" gives "C:\\L\\X_Window.dat".
                        string filePath = layoutFolder + layout.Key + "_Window.dat";
                        memoryStream = layout.Value;
                        // FileMode.Create replaces an existing file of that name.
                        fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                        // WriteTo copies the stream's whole buffer whatever its Position, so a
                        // stream left at its end by a restore is still written in full.
                        memoryStream.WriteTo(fileStream);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged and the loop goes on to the next entry.
                        GeneralEvents.Reference.OnErrorLogger(this, ex);
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                            fileStream = null;
                        }
                        // The cached stream is only released here, not closed, so layoutCache
                        // still holds open streams for later restores and saves.
                        if (memoryStream != null)
                        {
                            memoryStream = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger(this, ex);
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
        /// Reads every file in "&lt;layoutRoot&gt;\\CurrFundWatch\\" into memory, keyed by file
        /// name without extension, and applies the current product's file to the grid straight away
        /// if one exists.
        /// </summary>
        public void LoadFundWatchLayout(string layoutRoot)
        {
            FileStream fileStream = null;
            string productType = string.Empty;
            string layoutFile = string.Empty;
            try
            {
                if (!string.IsNullOrWhiteSpace(currentProductType))
                {
                    // The current product's file is applied straight from disk before the cache is
                    // filled, so it takes effect even if the folder scan below fails.
                    layoutFile = layoutRoot + Path.DirectorySeparatorChar + "CurrFundWatch" + Path.DirectorySeparatorChar + currentProductType + "_Window.dat";
                    if (File.Exists(layoutFile))
                    {
                        gridControl.RestoreLayoutFromXml(layoutFile);
                    }
                }
                // GetFiles throws for a missing folder; the outer catch logs it and the cache
                // stays as it was.
                foreach (string file in Directory.GetFiles(layoutRoot + Path.DirectorySeparatorChar + "CurrFundWatch" + Path.DirectorySeparatorChar))
                {
                    try
                    {
                        // A new stream is created for each file, so every cache entry owns its own
                        // stream; sharing one would make all entries hold the last file read.
                        layoutStream = new MemoryStream();
                        fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
                        // CopyTo leaves layoutStream at its end; RestoreFundWatchLayoutFromMemory
                        // rewinds before reading.
                        fileStream.CopyTo(layoutStream);
                        // The key is the whole file name without extension, so "X_Window.dat" is
                        // stored under "X_Window", not "X". Tab switching looks up the bare
                        // product name.
                        productType = Path.GetFileNameWithoutExtension(file);
                        // The indexer replaces an existing entry with the same key instead of
                        // throwing.
                        layoutCache[productType] = layoutStream;
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnErrorLogger(this, ex);
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                            fileStream = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger(this, ex);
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
        /// The grid layout is serialised into a fresh stream that replaces the cached one for this
        /// product. The stream is left positioned at its end; RestoreFundWatchLayoutFromMemory
        /// seeks back to the start before reading.
        /// </summary>
        private void SaveFundWatchLayoutToMemory(string productType)
        {
            try
            {
                // With no product key nothing is cached, so edits made before the first tab
                // selection are never stored.
                if (!string.IsNullOrWhiteSpace(productType))
                {
                    // The previous stream for the product is dropped from the cache without being
                    // disposed.
                    layoutStream = new MemoryStream();
                    gridControl.SaveLayoutToStream(layoutStream);
                    layoutCache[productType] = layoutStream;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Only products in layoutCache are restored. A product with no cached layout keeps the
        /// defaults set by SetColumnAppearance and SetColumnShowHideforProuduct.
        /// </summary>
        private void RestoreFundWatchLayoutFromMemory()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(currentProductType))
                {
                    // Keys.Contains is the LINQ extension over the key collection; it gives the
                    // same result as ContainsKey.
                    if (layoutCache.Keys.Contains(currentProductType))
                    {
                        layoutStream = layoutCache[currentProductType];
                        // The cached stream may have been left at its end by the last write or
                        // read, so it is rewound before every restore.
                        layoutStream.Seek(0, SeekOrigin.Begin);
                        gridControl.RestoreLayoutFromStream(layoutStream);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handlers are attached to the columns that exist at the time of the call. Columns the
        /// grid creates after a later rebind are not watched unless this is called again, and
        /// calling it twice on the same columns attaches the handler twice.
        /// </summary>
        public void SubscribeFundWatchColumnEvents()
        {
            try
            {
                for (int i = 0; i < gridControl.Columns.Count; i++)
                {
                    // Width changes made by the grid's own sizing also reach View_AutoSaveColumn,
                    // just as user edits do.
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).AddValueChanged(gridControl.Columns[i], View_AutoSaveColumn);
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).AddValueChanged(gridControl.Columns[i], View_AutoSaveColumn);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger(this, ex);
            }
        }

        /// <summary>
        /// Any width or visibility change on a main-grid column marks the layout for saving. The
        /// snapshot is taken lazily, on a tab switch, a flush or a save to disk.
        /// </summary>
        private void View_AutoSaveColumn(object sender, EventArgs e)
        {
            try
            {
                isLayoutDirty = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, ex.ToString());
            }
        }

        private void gridControl_LayoutUpdated(object sender, EventArgs e)
        {
            try
            {
                // Cleared without checking what changed, so a user edit made before this first
                // pass after a rebind is also forgotten.
                isLayoutDirty = false;
                // Unsubscribing here keeps the handler to a single run for each BindGridData call,
                // which adds it again.
                gridControl.LayoutUpdated -= gridControl_LayoutUpdated;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Caches the current grid layout only when there are unsaved column changes. With no
        /// argument it is filed under the current product; if both are empty,
        /// SaveFundWatchLayoutToMemory does nothing.
        /// </summary>
        public void FlushLayout(string productType = null)
        {
            try
            {
                if (isLayoutDirty)
                {
                    if (string.IsNullOrWhiteSpace(productType))
                    {
                        if (!string.IsNullOrWhiteSpace(currentProductType))
                        {
                            productType = currentProductType;
                        }
                    }
                    // An explicit productType wins over the current product, so the layout can be
                    // filed under another key.
                    SaveFundWatchLayoutToMemory(productType);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Sorting and grouping are turned off on every master column each time the grid menu
        /// opens, which overrides any earlier setting.
        /// </summary>
        private void TableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                // Only the master columns are changed; detail grid columns keep their settings.
                foreach (var column in gridView.Grid.Columns)
                {
                    column.AllowSorting = DevExpress.Utils.DefaultBoolean.False;
                    column.AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat: Error on gridView_ShowGridMenu :" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }
    }
}
