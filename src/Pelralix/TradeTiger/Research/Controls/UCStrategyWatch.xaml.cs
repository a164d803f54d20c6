/*
 * Shows the research calls of the chosen strategy tab in a DevExpress grid with per-row detail
 * grids. Context-menu and mouse actions on those rows become events for the host (add to market
 * watch, update or close a call, market depth, chart, open link) or become order placement. A tab
 * change drives the main flow: SaveStrategyDatasSafe snapshots the outgoing tab's layout, restores
 * the remembered status filter, rebinds the grid through fetchResearchData, then applies headers,
 * visibility, any stored layout and the templates, in that order. Column width and visibility
 * handlers set isLayoutChanged, which decides whether a snapshot goes into the static
 * layoutStreams dictionary shared by all instances. SaveStrategyWatchLayout later writes those
 * snapshots to files. Most handlers catch exceptions and log them through GeneralEvents instead of
 * letting them escape.
 */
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
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCStrategyWatch : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared context menu of the main grid. The constructor wires its items to this control's
        /// handlers, and gridControl_ContextMenuOpening sets which items are visible each time it
        /// opens.
        /// </summary>
        private Pelralix.TradeTiger.MenuContainer.ResContextMenuControl resContextMenuControl;
        /// <summary>
        /// Set by TableView_Initialized to the detail view that was initialized last.
        /// ApplyTableViewStyle restyles it when it is not null, and ShowOrder reads its grid.
        /// </summary>
        private TableView detailTableView;
        /// <summary>
        /// Working reference reused by SaveLayoutToStream, LoadLayout and SaveStrategyWatchLayout.
        /// It points at whichever stream in layoutStreams was handled last and holds no data of its
        /// own.
        /// </summary>
        private MemoryStream layoutStream;
        /// <summary>
        /// Set to true by View_AutoSaveColumn on any column width or visibility change. Cleared on
        /// each tab change and by the one-shot LayoutUpdated handler. A layout snapshot is taken
        /// only while it is true.
        /// </summary>
        private bool isLayoutChanged;
        /// <summary>
        /// Backing field of the static Reference property. The constructor overwrites it, so it
        /// holds the latest instance.
        /// </summary>
        private static UCStrategyWatch reference;

        /// <summary>
        /// Maps each product type to the status text last chosen in cboStatus, so the filter can be
        /// put back when the user returns to that tab. SaveStrategyDatasSafe and
        /// cboStatus_SelectionChanged write to it; each product has at most one entry.
        /// </summary>
        private Dictionary<string, string> statusByProduct = new Dictionary<string, string>();
        /// <summary>
        /// Static, so every instance in the process reads and writes the same snapshots. Keyed by
        /// product type, with one stream per key that is replaced on each save. It holds only
        /// main-grid layouts; detail layouts go straight to XML files.
        /// </summary>
        private static Dictionary<string, MemoryStream> layoutStreams = new Dictionary<string, MemoryStream>();

        /// <summary>
        /// AddScrip raises this with a sender text and the built market-watch items. Which of the
        /// two add events fires depends on the report label passed to AddScrip.
        /// </summary>
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);

        public event OnAddScripHandler OnAddScrip;

        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);

        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary;

        /// <summary>
        /// Receives an OrderEventArgs built by GenerateOrderEvent from a leg's scrip code and
        /// research ID. RaiseMarketDepth raises it when a detail row is left-clicked.
        /// </summary>
        public delegate void OnMarketDepthHandler(object sender, OrderEventArgs e);

        public event OnMarketDepthHandler OnMarketDepth;

        /// <summary>
        /// Receives the same kind of OrderEventArgs as OnMarketDepth. RaiseGraphView raises it on a
        /// double click on a row.
        /// </summary>
        public delegate void OnGraphViewHandler(object sender, OrderEventArgs e);

        public event OnGraphViewHandler OnGraphView;

        /// <summary>
        /// Receives either a clone of a cached AdvancedResearchCall or a new one wrapped around a
        /// simple call. It is raised only through UpdateCall, after that method checks the call has
        /// at least one leg.
        /// </summary>
        public delegate void OnUpdateCallHandler(AdvancedResearchCall e);

        public event OnUpdateCallHandler OnUpdateCall;

        /// <summary>
        /// Receives the call to close together with the research unique IDs collected while marking
        /// legs closed. CloseCall raises it, and any exception from a handler is logged there.
        /// </summary>
        public delegate void OnCloseCallHandler(AdvancedResearchCall e, List<string> lstResUnqID);

        public event OnCloseCallHandler OnCloseCall;

        /// <summary>
        /// Carries no arguments. It is raised after a double click on a row, and the strategy
        /// selector's own OnOpenLink is forwarded through it.
        /// </summary>
        public delegate void OnOpenLinkHandler();

        public event OnOpenLinkHandler OnOpenLink;

        /// <summary>
        /// Attached bool property with a default of true. SetExpanded and GetExpanded below are its
        /// accessors, so XAML can store an expanded flag on any element.
        /// </summary>
        public static readonly DependencyProperty ExpandedSWProperty = DependencyProperty.RegisterAttached("ExpandedSW", typeof(bool), typeof(UCStrategyWatch), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// The grid is not filled here. It is filled only when Loaded selects the first tab, which
        /// runs the tab-change path. An exception partway through is logged and leaves the control
        /// partly wired.
        /// </summary>
        public UCStrategyWatch()
        {
            // Must run first, because ucStrategySelector, gridControl and gridView come from the
            // XAML and are used below.
            InitializeComponent();
            try
            {
                // This disables DevExpress's optimized-mode verification for every grid in the
                // process, because the property is static.
                DataViewBase.DisableOptimizedModeVerification = true;
                // One menu instance per control. Its item handlers all find the grid that opened
                // the menu through the menu's PlacementTarget.
                resContextMenuControl = new Pelralix.TradeTiger.MenuContainer.ResContextMenuControl();

                resContextMenuControl.mnuItemActOnCall.Click += new System.Windows.RoutedEventHandler(this.mnuItemActOnCall_Click);
                resContextMenuControl.mnuItemUpdateCall.Header = GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_UPDATE_CALL;
                resContextMenuControl.mnuItemUpdateCall.Click += new System.Windows.RoutedEventHandler(this.mnuItemUpdateCall_Click);
                // Close starts hidden; gridControl_ContextMenuOpening decides its visibility each
                // time the menu is about to open.
                resContextMenuControl.mnuItemCloseCall.Visibility = System.Windows.Visibility.Collapsed;
                resContextMenuControl.mnuItemCloseCall.Click += new System.Windows.RoutedEventHandler(this.mnuItemCloseCall_Click);

                resContextMenuControl.mnuAddScrip.Click += new RoutedEventHandler(mnuAddScrip_Click);
                resContextMenuControl.mnuAddAllScrip.Click += new RoutedEventHandler(mnuAddAllScrip_Click);
                resContextMenuControl.mnuSaveLayout.Click += new RoutedEventHandler(this.mnuSaveLayout_Click);
                resContextMenuControl.mnuRemoveLayout.Click += new RoutedEventHandler(this.mnuRemoveLayout_Click);
                resContextMenuControl.mnuItemSaveReport.Click += new System.Windows.RoutedEventHandler(this.mnuItemSaveReport_Click);

                // This subscription is what rebinds the grid on every strategy change; see
                // SaveStrategyDatasSafe for the order of steps.
                ucStrategySelector.tbcTabControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tbcTabControl_SelectionChanged);

                // RaiseOpenLink has the selector's handler signature, so the selector's event is
                // forwarded unchanged to this control's subscribers.
                ucStrategySelector.OnOpenLink += new UCStrategySelector.OnOpenLinkHandler(this.RaiseOpenLink);
                // The main grid uses the shared research menu. Detail grids use the menu defined
                // in their own template.
                gridControl.ContextMenu = resContextMenuControl.cmResearch;

                this.Loaded += new System.Windows.RoutedEventHandler(this.UserControl_Loaded);
                // The static Reference always points to the last instance that was built.
                reference = this;

                // Groups start collapsed when the main grid is grouped.
                gridView.AutoExpandGroups = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window UCStrategyWatch : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Standard attached-property setter. A null element throws inside the try, and the
        /// exception is logged instead of being passed to the caller.
        /// </summary>
        public static void SetExpanded(DependencyObject element, bool value)
        {
            try
            {
                element.SetValue(UCStrategyWatch.ExpandedSWProperty, value);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(null, ex);
            }
        }

        /// <summary>
        ///     Reads the expanded state attached to the element.
        /// </summary>
        public static bool GetExpanded(DependencyObject element)
        {
            // Returns false when the element is null or the value cannot be read. An element with
            // no value set returns the default, true.
            try
            {
                return (bool)element.GetValue(UCStrategyWatch.ExpandedSWProperty);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the most recently constructed instance, or null before any instance has been
        /// built.
        /// </summary>
        public static UCStrategyWatch Reference
        {
            get
            {
                return reference;
            }
        }

        /// <summary>
        /// Raises OnOpenLink only when it has a subscriber, so an unsubscribed host makes double
        /// clicks and selector links do nothing.
        /// </summary>
        private void RaiseOpenLink()
        {
            if (OnOpenLink != null)
            {
                OnOpenLink();
            }
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The tab index and the status index are set on load so that both selection
                // handlers run and fill the grid.
                ucStrategySelector.tbcTabControl.SelectedIndex = 0;
                cboStatus.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window UserControl_Loaded : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Strategy tab selection change
        /// </summary>
        private void tbcTabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // A tab change from another thread is posted to the UI thread; the grid and the
                // combo box may only be changed there.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.SaveStrategyDatasSafe));
                }
                else
                {
                    this.SaveStrategyDatasSafe();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window tbcTabControl_SelectionChanged : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on every strategy tab change. It first stores the outgoing tab's column layout, but
        /// only when a column width or visibility changed, so unchanged tabs keep the stream they
        /// already had.
        /// </summary>
        private void SaveStrategyDatasSafe()
        {
            // On the very first tab change currentProductType is still empty, so nothing is stored
            // and only the new tab is loaded.
            if (!string.IsNullOrEmpty(currentProductType))
            {
                if (isLayoutChanged)
                {
                    this.SaveLayoutToStream(currentProductType);
                }
            }
            // The flag is cleared before the new tab loads, so edits made on the old tab are not
            // carried over as pending changes on the new one.
            isLayoutChanged = false;
            // The tab header is expected to be a StackPanel whose second child is a TextBlock
            // holding the product type; any other header shape throws an invalid cast here.
            currentProductType = (((TextBlock)((StackPanel)((TabItem)this.ucStrategySelector.tbcTabControl.SelectedItem).Header).Children[1]).Text);

            // The status filter is remembered per product. A product seen for the first time
            // starts at the first combo entry, ALL.
            if (statusByProduct.ContainsKey(currentProductType))
            {
                // IndexOf gives -1 when the stored text is no longer a combo item, which clears
                // the combo selection. When the index actually changes, cboStatus_SelectionChanged
                // also runs and sets its own filter; the block at the end of this method replaces
                // that filter after the rebind.
                cboStatus.SelectedIndex = cboStatus.Items.IndexOf(statusByProduct[currentProductType]);
            }
            else
            {
                // The stored default must equal the first combo item's text, so that IndexOf can
                // find it when the user returns to this tab.
                statusByProduct.Add(currentProductType, GlobalResources.Selection_Research_547);
                cboStatus.SelectedIndex = 0;
            }

            // fetchResearchDataSafe locks the same object, so clearing columns and rebinding
            // cannot overlap when both take the lock.
            lock (gridControl)
            {
                // Clearing the columns empties the collection, so the ungroup loop that follows
                // runs zero times.
                gridControl.Columns.Clear();
                foreach (GridColumn column in gridControl.Columns)
                {
                    gridControl.UngroupBy(column.FieldName);
                }
            }

            // The data source must be set before headers, visibility, layout and templates are
            // applied, because those steps only touch columns that already exist in
            // gridControl.Columns.
            fetchResearchData();
            ApplyTableViewStyle(gridView);
            // SetColumnHeaders hides every column before setting headers, and SetColumnVisibility
            // then shows the per-product set, so these two calls must stay in this order.
            SetColumnHeaders();
            SetColumnVisibility();
            // Puts keyboard focus back on the matching fixed tab after the rebind has focused the
            // grid view.
            FocusProductTab(currentProductType);
            // The saved layout is restored after the default headers and visibility, so a layout
            // stored by the user overrides the defaults. The templates are applied afterwards
            // because a restored layout can replace column settings.
            LoadLayout();
            ApplyGridColumnTemplates();

            // This reapplies the remembered filter. Setting FilterCriteria would also replace
            // FilterString; clearing FilterString first makes sure no earlier text filter stays
            // active.
            string status = statusByProduct[currentProductType];
            if (status.ToUpper() == GlobalResources.Research_STATUS_ALL)
            {
                // For ALL, clearing the string form of the filter leaves the grid unfiltered,
                // which also removes any criteria set by the status handler.
                this.gridControl.FilterString = null;
            }
            else if (status.ToUpper() == LabelResource.Research_OPEN_CALLSTATUS)
            {
                this.gridControl.FilterString = null;
                this.gridControl.FilterCriteria = CriteriaOperator.Parse(GlobalResources.Research_FILTER_OPENCALLS);
            }
            else
            {
                this.gridControl.FilterString = null;
                this.gridControl.FilterCriteria = CriteriaOperator.Parse(GlobalResources.Research_FILTER_CLOSEDCALLS);
            }
        }

        /// <summary>
        /// Focuses the strategy tab that belongs to the product
        /// </summary>
        private void FocusProductTab(string productType)
        {
            try
            {
                if (productType == Convert.ToString(ucStrategySelector.tbItem.Header))
                {
                    ucStrategySelector.tbItem.Focus();
                }
                else if (productType == Convert.ToString(ucStrategySelector.tbItemDynamic.Header))
                {
                    ucStrategySelector.tbItemDynamic.Focus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window FocusProductTab : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Closes one research call. Exactly one row must be selected, and the grid the menu was
        /// opened on decides where the row is read from. A call that is already closed shows a
        /// warning and stops.
        /// </summary>
        private void mnuItemCloseCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The empty check looks at the main grid even when the menu was opened on a detail
                // grid.
                if (gridControl.VisibleRowCount == 0)
                {
                    return;
                }
                // advancedCall starts as an empty instance. A simple call whose status matches
                // neither EXEC_STATUS_R nor EXEC_STATUS_N goes out in that empty form with an
                // empty ID list.
                AdvancedResearchCall advancedCall = new AdvancedResearchCall();
                List<string> uniqIDAlerts = new List<string>();

                // Each of these early returns drops the click silently when the menu cannot be
                // traced back to a grid.
                MenuItem menu = sender as MenuItem;
                if (menu == null) { return; }

                ContextMenu contextMenu = menu.Parent as ContextMenu;
                if (contextMenu == null) { return; }

                // A single handler serves both the main grid and the detail grids. PlacementTarget
                // tells which grid raised the menu.
                GridControl grid = contextMenu.PlacementTarget as GridControl;
                if (grid == null) { return; }

                int[] indexes;
                // "detail" is the name the detail template gives its grid. Row handles taken from
                // a detail view index that detail grid's own rows.
                if (grid.Name == "detail")
                {
                    indexes = (grid.View as TableView).GetSelectedRowHandles();
                }
                else
                {
                    indexes = this.gridView.GetSelectedRowHandles();
                }

                // No selection or a multiple selection does nothing, and no message is shown.
                if (indexes.Length != 1)
                {
                    return;
                }

                // GetCallType sorts the current product into SIMPLECALL or ADVANCEDCALL. A product
                // that is neither skips both branches and still reaches CloseCall with the empty
                // call.
                if (Constants.GetCallType(this.currentProductType) == Constants.SIMPLECALL)
                {
                    // Delivery rows are SimpleResearchCall objects in the main grid. The advanced
                    // call they carry is sent out as is, not cloned.
                    SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(indexes[0]);

                    // ToUpper and Trim make the status comparison ignore case and surrounding
                    // spaces; the same pattern is used for every status check in this file.
                    if (simpleCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                    {
                        // The wrapper call is built from the simple call, and only that call's own
                        // ResearchUniqueID is sent with it.
                        advancedCall = new AdvancedResearchCall(simpleCall);
                        uniqIDAlerts.Add(simpleCall.ResearchUniqueID);
                    }
                    else if (simpleCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                    {
                        CustomMessageBox.CustomMessageBox.Show(GlobalResources.Research_CLOSEDCALL_DUMMY_MESSAGE, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (Constants.GetCallType(this.currentProductType) == Constants.ADVANCEDCALL)
                {
                    if (grid.Name == "detail")
                    {
                        AdvancedResearchCall foundCall = null;
                        // Unlike the main grid, a detail row is a single leg, so its parent call
                        // has to be looked up by master ID.
                        ResearchCallBaseData selectedCall = (ResearchCallBaseData)grid.GetRow(indexes[0]);
                        string strResID = selectedCall.ResearchUniqueID;
                        // The strategy ID is expected to contain a "|". The part before it is the
                        // master ID used to find the parent advanced call. If there is no "|",
                        // IndexOf returns -1 and Substring throws, which the outer catch logs.
                        strResID = strResID.Substring(0, strResID.IndexOf("|")).ToUpper().Trim();

                        IEnumerable<AdvancedResearchCall> obResCall = null;
                        // Each product reads its own cached list from
                        // ResearchMaster.OBJResearchMasterHolder. Where is lazy, so the filter
                        // runs only when Count is called below.
                        if (currentProductType == Research_Constants.DELIVERY_SERIES)
                        {
                            obResCall = ResearchMaster.OBJResearchMasterHolder.objResDeliverySeries.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                        }
                        else if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY)
                        {
                            obResCall = ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivStrategy.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                        }
                        else if (currentProductType == Research_Constants.PAIRTRADING)
                        {
                            obResCall = ResearchMaster.OBJResearchMasterHolder.objResNiftyPairTrading.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                        }
                        // obResCall stays null when the product matches none of the branches
                        // above, and Count would then throw. That error is caught and logged by
                        // the outer handler.
                        if (obResCall.Count() > 0)
                        {
                            // When several cached calls share the master ID, the first one in list
                            // order is used.
                            foundCall = obResCall.ElementAt(0);
                        }
                        if (foundCall == null)
                        {
                            return;
                        }
                        // The found call is cloned so that marking legs closed below does not
                        // change the cached object the grid is bound to until the close event is
                        // handled.
                        advancedCall = (AdvancedResearchCall)foundCall.Clone();

                        // This is the parent call's status, not the status of the leg that was
                        // selected.
                        if (advancedCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                        {
                            // For Nifty strategies and pair trades every leg is closed together.
                            // Other products close only the leg selected in the detail grid.
                            if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY || currentProductType == Research_Constants.PAIRTRADING)
                            {
                                foreach (ResearchCallBaseData call in advancedCall.ResearchDataList)
                                {
                                    // CloseCall returns the leg's new status, which is written
                                    // back on the cloned leg. Every leg's ID is added, whatever
                                    // status the leg had before.
                                    call.CallStatus = call.CloseCall();
                                    uniqIDAlerts.Add(call.ResearchUniqueID);
                                }
                            }
                            else if (!CloseSelectedDetailCall(grid, uniqIDAlerts))
                            {
                                return;
                            }
                        }
                        else if (advancedCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                        {
                            CustomMessageBox.CustomMessageBox.Show(GlobalResources.Research_CLOSEDCALL_DUMMY_MESSAGE, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        // In the main grid the row is the AdvancedResearchCall itself. It is
                        // cloned for the same reason as the cached call above.
                        advancedCall = (AdvancedResearchCall)((AdvancedResearchCall)grid.GetRow(indexes[0])).Clone();

                        if (advancedCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                        {
                            if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY || currentProductType == Research_Constants.PAIRTRADING)
                            {
                                foreach (ResearchCallBaseData call in advancedCall.ResearchDataList)
                                {
                                    call.CallStatus = call.CloseCall();
                                    uniqIDAlerts.Add(call.ResearchUniqueID);
                                }
                            }
                            else if (grid.View.IsFocusedView)
                            {
                                // Only legs that are still open after CloseCall are added to the
                                // list sent with the event.
                                foreach (ResearchCallBaseData call in advancedCall.ResearchDataList)
                                {
                                    call.CallStatus = call.CloseCall();
                                    if (call.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                                    {
                                        uniqIDAlerts.Add(call.ResearchUniqueID);
                                    }
                                }
                            }
                            else if (!CloseSelectedDetailCall(grid, uniqIDAlerts))
                            {
                                return;
                            }
                        }
                        else if (advancedCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                        {
                            CustomMessageBox.CustomMessageBox.Show(GlobalResources.Research_CLOSEDCALL_DUMMY_MESSAGE, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                // The (possibly cloned) call with its updated leg statuses and the ID list are
                // handed to OnCloseCall together through CloseCall.
                CloseCall(advancedCall, uniqIDAlerts);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuItemCloseCall_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Closes the single selected leg of the detail grid; false when nothing must be closed
        /// </summary>
        private bool CloseSelectedDetailCall(GridControl grid, List<string> uniqIDAlerts)
        {
            // grid.View is cast with as. A view that is not a TableView makes this line throw, and
            // the caller's catch logs it.
            int[] detailIndexes = (grid.View as TableView).GetSelectedRowHandles();
            // No selection or several selected legs return false, so the caller stops without
            // raising the close event.
            if (detailIndexes.Length != 1)
            {
                return false;
            }
            // The row object read from the grid is changed in place, and its ID is added to the
            // caller's list.
            ResearchCallBaseData detailCall = (ResearchCallBaseData)grid.GetRow(detailIndexes[0]);
            // A leg whose status matches neither constant is left unchanged and true is still
            // returned. The close event then goes out without an ID for it.
            if (detailCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
            {
                detailCall.CallStatus = detailCall.CloseCall();
                uniqIDAlerts.Add(detailCall.ResearchUniqueID);
            }
            else if (detailCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N)
            {
                CustomMessageBox.CustomMessageBox.Show(GlobalResources.Research_CLOSEDCALL_DUMMY_MESSAGE, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a copy of the selected open call through OnUpdateCall. Closed calls are refused
        /// with a warning, and products other than delivery and Nifty derivative do nothing.
        /// </summary>
        private void mnuItemUpdateCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // As in close, the empty check uses the main grid whichever grid opened the menu.
                if (gridControl.VisibleRowCount == 0)
                {
                    return;
                }

                MenuItem menu = sender as MenuItem;
                if (menu == null) { return; }

                ContextMenu contextMenu = menu.Parent as ContextMenu;
                if (contextMenu == null) { return; }

                GridControl grid = contextMenu.PlacementTarget as GridControl;
                if (grid == null) { return; }

                int[] indexes;
                if (grid.Name == "detail")
                {
                    indexes = (grid.View as TableView).GetSelectedRowHandles();
                }
                else
                {
                    indexes = this.gridView.GetSelectedRowHandles();
                }
                AdvancedResearchCall advancedCall = new AdvancedResearchCall();
                // Only an exact single selection goes on. Anything else ends the handler without a
                // message.
                if (indexes.Length == 1)
                {
                    if (Constants.GetCallType(this.currentProductType) == Constants.SIMPLECALL)
                    {
                        // Simple rows are always read from the main grid, using the handle taken
                        // from whichever grid opened the menu.
                        SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(indexes[0]);

                        if (simpleCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                        {
                            // A simple call in any other status leaves advancedCall empty, and
                            // UpdateCall then returns without raising the event.
                            advancedCall = new AdvancedResearchCall(simpleCall);
                        }
                        else if (simpleCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                        {
                            CustomMessageBox.CustomMessageBox.Show(GlobalResources.Research_CLOSEDCALL_DUMMY_MESSAGE, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else if (Constants.GetCallType(this.currentProductType) == Constants.ADVANCEDCALL)
                    {
                        if (grid.Name == "detail")
                        {
                            // In a detail grid the first row, not the selected one, is used to
                            // find the parent call. All legs of one detail grid share that parent.
                            ResearchCallBaseData recall = (ResearchCallBaseData)grid.GetRow(0);
                            string strResID = recall.ResearchUniqueID;
                            strResID = strResID.Substring(0, strResID.IndexOf("|")).ToUpper().Trim();

                            // Only the three products below have a lookup. For any other product
                            // obResCall stays null, Count throws, and the outer catch logs it.
                            IEnumerable<AdvancedResearchCall> obResCall = null;
                            if (currentProductType == Research_Constants.DELIVERY_SERIES)
                            {
                                obResCall = ResearchMaster.OBJResearchMasterHolder.objResDeliverySeries.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                            }
                            else if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY)
                            {
                                obResCall = ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivStrategy.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                            }
                            else if (currentProductType == Research_Constants.PAIRTRADING)
                            {
                                obResCall = ResearchMaster.OBJResearchMasterHolder.objResNiftyPairTrading.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                            }
                            // If no parent is found, advancedCall stays as an empty new instance,
                            // and UpdateCall then stops because it has no legs.
                            if (obResCall.Count() > 0)
                            {
                                // Cloned so that whoever handles OnUpdateCall works on a copy and
                                // not on the cached call that the grid shows.
                                advancedCall = (AdvancedResearchCall)obResCall.ElementAt(0).Clone();
                                if (advancedCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                                {
                                    CustomMessageBox.CustomMessageBox.Show(GlobalResources.Research_CLOSEDCALL_DUMMY_MESSAGE, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // A main-grid row is the advanced call itself and is cloned before
                            // being sent.
                            advancedCall = (AdvancedResearchCall)((AdvancedResearchCall)grid.GetRow(indexes[0])).Clone();
                            if (advancedCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                            {
                                CustomMessageBox.CustomMessageBox.Show(GlobalResources.Research_CLOSEDCALL_DUMMY_MESSAGE, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A product that is neither simple nor advanced raises nothing.
                        return;
                    }
                    // UpdateCall checks for a null call and for missing or empty legs before
                    // raising OnUpdateCall.
                    UpdateCall(advancedCall);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuItemUpdateCall_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Exports the grid the menu was opened on. The export folder is created first because it
        /// is also the dialog's starting folder.
        /// </summary>
        private void mnuItemSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // DirectoryInfo.Create also creates any missing parent folders of the export path.
                DirectoryInfo directoryInfo = new DirectoryInfo(FoldersPath.Reference.ExportToExcelFolderPath);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                MenuItem menu = sender as MenuItem;
                if (menu == null) { return; }

                ContextMenu contextMenu = menu.Parent as ContextMenu;
                if (contextMenu == null) { return; }

                GridControl grid = contextMenu.PlacementTarget as GridControl;
                if (grid == null) { return; }

                // A WinForms SaveFileDialog is used from WPF. ShowDialog blocks until the user
                // closes it, and Cancel skips both the export and the audit record.
                System.Windows.Forms.SaveFileDialog save = new System.Windows.Forms.SaveFileDialog();
                save.Filter = "Excel File (*.xls)|*.xls";
                save.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;
                // Example: the report prefix, then the product type, an underscore, and the
                // exchange time as ddMMyyyyHHmmss, such as 25012024093015.
                save.FileName = GlobalResources.Research_File_NameInReport + currentProductType + "_" + Constants.ExchangeTime.ToString("ddMMyyyyHHmmss");
                save.DefaultExt = ".xls";
                if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The two log lines before and after the export bracket it in the general log.
                    GeneralEvents.Reference.Write(this, GlobalResources.Research_CM_RETURNING_FILE_NAME);
                    // When the file name has an extension, the first branch always takes it and
                    // exports plain XLS. The branches below are reached only when the name has no
                    // dot after its first character.
                    if (save.FileName.LastIndexOf(".") > 0)
                    {
                        if (grid.Name == "detail")
                        {
                            TableView tbView = grid.View as TableView;
                            if (tbView != null)
                            {
                                tbView.ExportToXls(save.FileName);
                            }
                        }
                        else
                        {
                            gridView.ExportToXls(save.FileName);
                        }
                    }
                    else if (save.FileName.LastIndexOf(GlobalResources.Research_TEXT_FILE_EXT) > 0)
                    {
                        if (grid.Name == "detail")
                        {
                            TableView tbView = grid.View as TableView;
                            if (tbView != null)
                            {
                                // Text export puts the resource separator between cells.
                                tbView.ExportToText(save.FileName, new TextExportOptions(GlobalResources.Research_TEXT_SEPARATOR));
                            }
                        }
                        else
                        {
                            gridView.ExportToText(save.FileName, new TextExportOptions(GlobalResources.Research_TEXT_SEPARATOR));
                        }
                    }
                    else if (grid.Name == "detail")
                    {
                        TableView tbView = grid.View as TableView;
                        if (tbView != null)
                        {
                            using (MemoryStream memStream = new MemoryStream())
                            {
                                // The layout is saved to memory before the group panel is hidden
                                // for the export, and restored afterwards. Restoring a layout can
                                // clear column templates, so they are applied again.
                                grid.SaveLayoutToStream(memStream);
                                memStream.Seek(0, System.IO.SeekOrigin.Begin);
                                tbView.ShowGroupPanel = false;
                                XlsExportOptions exportOptions = new XlsExportOptions();
                                exportOptions.ShowGridLines = true;
                                tbView.ExportToXls(save.FileName, exportOptions);
                                CustomMessageBox.CustomMessageBox.Show(GlobalResources.FileExport_SaveSuccessfull_Text, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                tbView.ShowGroupPanel = true;
                                grid.RestoreLayoutFromStream(memStream);
                                ApplyColumnTemplates(grid.View as GridViewBase);
                            }
                        }
                    }
                    else
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            // Same save, hide, export and restore sequence as the detail branch
                            // above, applied to the main grid and its view.
                            gridControl.SaveLayoutToStream(memStream);
                            memStream.Seek(0, System.IO.SeekOrigin.Begin);
                            gridView.ShowGroupPanel = false;
                            XlsExportOptions exportOptions = new XlsExportOptions();
                            exportOptions.ShowGridLines = true;
                            gridView.ExportToXls(save.FileName, exportOptions);
                            CustomMessageBox.CustomMessageBox.Show(GlobalResources.FileExport_SaveSuccessfull_Text, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            gridView.ShowGroupPanel = true;
                            gridControl.RestoreLayoutFromStream(memStream);
                            ApplyColumnTemplates(gridControl.View as GridViewBase);
                        }
                    }
                    GeneralEvents.Reference.Write(this, GlobalResources.Research_CM_STOP_FILE_NAME);
                    // An export audit record is logged after any export the user confirmed,
                    // whichever branch ran.
                    UATResearch_Data UATResearch = new UATResearch_Data(0);
                    UATResearch.IsExport = true;
                    UATResearch.ReportType = TTModules.Research;
                    UATLogger.Log(UATResearch);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuItemSaveReport_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds every visible row (isAll is true). The label passed here decides which add event
        /// AddScrip raises.
        /// </summary>
        private void mnuAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0)
            {
                return;
            }
            AddScrip(true, LabelResource.Research_MARKETWATCH_MENUITEM_ADDALLSCRIPS_TOSIMPLE, sender);
        }

        /// <summary>
        /// Adds only the selected rows (isAll is false). It passes the same label as the add-all
        /// handler, so both raise the same event.
        /// </summary>
        private void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0)
            {
                return;
            }
            AddScrip(false, LabelResource.Research_MARKETWATCH_MENUITEM_ADDALLSCRIPS_TOSIMPLE, sender);
        }

        /// <summary>
        /// A locked terminal asks to be unlocked first. Research accounts never act on calls, and
        /// exactly one row must be selected.
        /// </summary>
        private void mnuItemActOnCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    // The request to unlock replaces the action, and the handler returns, so the
                    // user has to choose the item again once unlocked.
                    RaiseUnLock();
                    return;
                }
                if (gridControl.VisibleRowCount == 0)
                {
                    return;
                }

                // The research account skips every action here without a message, which matches
                // the menu hiding this item for that account.
                if (UserInfo.UserId != Constants.User.RESEARCHACCOUNT)
                {
                    MenuItem menu = sender as MenuItem;
                    if (menu == null) { return; }

                    ContextMenu contextMenu = menu.Parent as ContextMenu;
                    if (contextMenu == null) { return; }

                    GridControl grid = contextMenu.PlacementTarget as GridControl;
                    if (grid == null) { return; }

                    int[] indexes;
                    if (grid.Name == "detail")
                    {
                        indexes = (grid.View as TableView).GetSelectedRowHandles();
                    }
                    else
                    {
                        indexes = this.gridView.GetSelectedRowHandles();
                    }
                    if (indexes.Length == 1)
                    {
                        if (Constants.GetCallType(this.currentProductType) == Constants.SIMPLECALL)
                        {
                            // Delivery rows are always read from the main grid, whichever grid
                            // opened the menu.
                            SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(indexes[0]);

                            // GetOrderTypeForRecomNew maps the call's OrderTradeType to an order
                            // type, and the call is placed as a normal order.
                            ResearchOrder.ResearchOrderRef.PlaceCallOrder(simpleCall, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(simpleCall.OrderTradeType), Constants.IgOrderType.Normal, false);
                        }
                        else if (Constants.GetCallType(this.currentProductType) == Constants.ADVANCEDCALL)
                        {
                            if (grid.Name == "detail")
                            {
                                // If the row is not a ResearchCallBaseData, call is null, the next
                                // line throws, and the catch logs it.
                                ResearchCallBaseData call = grid.GetRow(indexes[0]) as ResearchCallBaseData;
                                ResearchOrder.ResearchOrderRef.PlaceCallOrder(call, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(call.OrderTradeType), Constants.IgOrderType.Normal, false);
                            }
                            else
                            {
                                AdvancedResearchCall advancedCall = (AdvancedResearchCall)grid.GetRow(indexes[0]);
                                // One order is placed per leg, in list order. An exception on one
                                // leg leaves the loop, so the legs after it get no order.
                                foreach (ResearchCallBaseData leg in advancedCall.ResearchDataList) ResearchOrder.ResearchOrderRef.PlaceCallOrder(leg, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(leg.OrderTradeType), Constants.IgOrderType.Normal, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuItemActOnCall_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the research data of the current strategy into the grid
        /// </summary>
        private void fetchResearchData()
        {
            try
            {
                // Rebinding must happen on the UI thread, so calls from other threads are posted
                // there.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.fetchResearchDataSafe));
                }
                else
                {
                    this.fetchResearchDataSafe();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window fetchResearchData : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Binds gridControl to the cached list of the current product, then refreshes the data,
        /// focuses the view, attaches the column change handlers and arms the one-shot
        /// LayoutUpdated handler. Only Nifty strategy, pair trading and the derivative idea product
        /// get a list here. Every other product, delivery series included, is left with no
        /// ItemsSource.
        /// </summary>
        private void fetchResearchDataSafe()
        {
            try
            {
                lock (gridControl)
                {
                    // ItemsSource is set to null first, so a product with no branch below is left
                    // with an empty grid and not the previous product's data.
                    gridControl.ItemsSource = null;
                    if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY)
                    {
                        gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivStrategy.LstResearchCalls;
                    }
                    else if (currentProductType == Research_Constants.PAIRTRADING)
                    {
                        gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResNiftyPairTrading.LstResearchCalls;
                    }
                    else if (currentProductType == Research_Constants.DRIVEIDEA)
                    {
                        // Idea calls are wrapped through FetchOrderData before binding; the other
                        // products bind their cached collections directly.
                        gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResDerivativeIdea.ResearchCalls;
                    }
                    // RefreshData makes the grid reread the new source before columns are
                    // subscribed below.
                    gridControl.RefreshData();
                    gridView.Focus();
                    // The column handlers are attached after binding. Their firings during the
                    // first layout pass are then cleared by gridControl_LayoutUpdated.
                    this.SubscribeStrategyColumnEvents();
                    // This is subscribed again on every rebind. It is paired with
                    // gridControl_LayoutUpdated, which removes itself after its first run.
                    gridControl.LayoutUpdated += new EventHandler(gridControl_LayoutUpdated);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window fetchResearchDataSafe : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies cell templates and styles of a detail view when they are not set yet
        /// </summary>
        private void ApplyColumnTemplates(GridViewBase view)
        {
            // Any column that is missing is skipped.
            try
            {
                // view.Grid is the grid that owns the view, main or detail, so this method serves
                // both kinds of grid. Resources are always looked up from gridControl, not from
                // that grid.
                GridColumn placeOrderColumn = view.Grid.Columns["ISM_PlaceOrder"];
                if (placeOrderColumn != null && placeOrderColumn.DisplayTemplate == null)
                {
                    ControlTemplate template = gridControl.TryFindResource(GlobalResources.Research_KEY_PLACEORDER_TEMPLATE) as ControlTemplate;
                    placeOrderColumn.DisplayTemplate = template;
                }

                GridColumn callStatusColumn = view.Grid.Columns["ISM_CallStatus"];
                if (callStatusColumn != null && callStatusColumn.DisplayTemplate == null)
                {
                    Style style = gridControl.TryFindResource(GlobalResources.Research_KEY_CALLSTATUS_STYLE) as Style;
                    callStatusColumn.CellStyle = style;
                }

                GridColumn reasonColumn = view.Grid.Columns["ISM_ReasonDetail"];
                if (reasonColumn != null && reasonColumn.DisplayTemplate == null)
                {
                    // The detail reason column uses the detail template key. The main grid's
                    // ISM_Reason column uses the reason template key in ApplyGridColumnTemplates.
                    ControlTemplate template = gridControl.TryFindResource(GlobalResources.Research_KEY_DETAIL_TEMPLATE) as ControlTemplate;
                    reasonColumn.DisplayTemplate = template;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window ApplyColumnTemplates : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies cell templates and styles of the main grid
        /// </summary>
        private void ApplyGridColumnTemplates()
        {
            try
            {
                ControlTemplate placeOrderTemplate = gridControl.TryFindResource(GlobalResources.Research_KEY_PLACEORDER_TEMPLATE) as ControlTemplate;
                if (gridControl.Columns["ISM_PlaceOrder"] != null)
                {
                    gridControl.Columns["ISM_PlaceOrder"].DisplayTemplate = placeOrderTemplate;
                }

                Style callStatusStyle = gridControl.TryFindResource(GlobalResources.Research_KEY_CALLSTATUS_STYLE) as Style;
                if (gridControl.Columns["ISM_CallStatus"] != null)
                {
                    gridControl.Columns["ISM_CallStatus"].CellStyle = callStatusStyle;
                }

                ControlTemplate reasonTemplate = gridControl.TryFindResource(GlobalResources.Research_KEY_REASON_TEMPLATE) as ControlTemplate;
                if (gridControl.Columns["ISM_Reason"] != null)
                {
                    gridControl.Columns["ISM_Reason"].DisplayTemplate = reasonTemplate;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window ApplyGridColumnTemplates : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method is responsible for add scrip from research to market watch or simple Call
        /// </summary>
        /// <param name="isAll">To decline what to add (one scrip or all)</param>
        /// <param name="reportName">Tells what context menu exactly we are handling</param>
        private void AddScrip(bool isAll, string reportName, object sender)
        {
            try
            {
                // Each item copies the scrip code into both EntityCode and ScripCode, and the
                // research unique ID into both StrategyID and UniqueResearchID; the same four
                // fields are filled in every branch below.
                List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                MarketWatchItem watch = null;

                MenuItem menu = sender as MenuItem;
                ContextMenu contextMenu = null;
                GridControl grid = null;

                // grid stays null when the sender is not a menu item inside a context menu. The
                // advanced branches then add nothing, and no event is raised.
                if (menu != null)
                {
                    contextMenu = menu.Parent as ContextMenu;
                }
                if (contextMenu != null)
                {
                    grid = contextMenu.PlacementTarget as GridControl;
                }

                if (isAll)
                {
                    // Simple calls are always read from the main grid, whichever grid opened the
                    // menu.
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        try
                        {
                            // Visible indexes follow display order. Group rows have negative
                            // handles and are skipped, so only data rows are added, and rows
                            // hidden by the status filter are not added.
                            for (int i = 0; i < gridControl.VisibleRowCount; i++)
                            {
                                int rowHandle = gridControl.GetRowHandleByVisibleIndex(i);
                                if (rowHandle < 0) continue;
                                SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);
                                watch = new MarketWatchItem();
                                watch.EntityCode = simpleCall.ScripCode;
                                watch.ScripCode = simpleCall.ScripCode;
                                watch.StrategyID = simpleCall.ResearchUniqueID;
                                watch.UniqueResearchID = simpleCall.ResearchUniqueID;
                                marketWatchItems.Add(watch);
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Write(this, "Problem in Window AddScrip : " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        try
                        {
                            // The detail template names its grid "detail". A grid named
                            // "detailGrid" never matches, so detail rows take the else branch
                            // below.
                            if (grid != null && grid.Name == "detailGrid")
                            {
                                foreach (int row in (grid.View as TableView).GetSelectedRowHandles())
                                {
                                    foreach (ResearchCallBaseData call in ((AdvancedResearchCall)grid.GetRow(row)).ResearchDataList)
                                    {
                                        watch = new MarketWatchItem();
                                        watch.EntityCode = call.ScripCode;
                                        watch.ScripCode = call.ScripCode;
                                        watch.StrategyID = call.ResearchUniqueID;
                                        watch.UniqueResearchID = call.ResearchUniqueID;
                                        marketWatchItems.Add(watch);
                                    }
                                }
                            }
                            else if (grid != null)
                            {
                                // Here the grid that opened the menu is walked, so from a detail
                                // grid every visible leg of that grid is added.
                                for (int i = 0; i < grid.VisibleRowCount; i++)
                                {
                                    int rowHandle = grid.GetRowHandleByVisibleIndex(i);
                                    if (rowHandle < 0) continue;
                                    ResearchCallBaseData call = (ResearchCallBaseData)grid.GetRow(rowHandle);
                                    watch = new MarketWatchItem();
                                    watch.EntityCode = call.ScripCode;
                                    watch.ScripCode = call.ScripCode;
                                    watch.StrategyID = call.ResearchUniqueID;
                                    watch.UniqueResearchID = call.ResearchUniqueID;
                                    marketWatchItems.Add(watch);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Write(this, "Problem in Window AddScrip : " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }
                }
                else
                {
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        try
                        {
                            // Only rows selected in the main view are added. With no selection the
                            // list stays empty and no event is raised.
                            foreach (int i in gridView.GetSelectedRowHandles())
                            {
                                SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(i);
                                watch = new MarketWatchItem();
                                watch.EntityCode = simpleCall.ScripCode;
                                watch.ScripCode = simpleCall.ScripCode;
                                watch.StrategyID = simpleCall.ResearchUniqueID;
                                watch.UniqueResearchID = simpleCall.ResearchUniqueID;
                                marketWatchItems.Add(watch);
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Write(this, "Problem in Window AddScrip : " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        try
                        {
                            if (grid != null && grid.Name == "detailGrid")
                            {
                                foreach (int row in (grid.View as TableView).GetSelectedRowHandles())
                                {
                                    foreach (ResearchCallBaseData call in ((AdvancedResearchCall)grid.GetRow(row)).ResearchDataList)
                                    {
                                        watch = new MarketWatchItem();
                                        watch.EntityCode = call.ScripCode;
                                        watch.ScripCode = call.ScripCode;
                                        watch.StrategyID = call.ResearchUniqueID;
                                        watch.UniqueResearchID = call.ResearchUniqueID;
                                        marketWatchItems.Add(watch);
                                    }
                                }
                            }
                            else if (grid != null)
                            {
                                // Adding a single item from a detail grid uses only the first
                                // selected row. With no selection, indexes[0] throws, and the
                                // inner catch logs it.
                                int[] indexes = (grid.View as TableView).GetSelectedRowHandles();
                                ResearchCallBaseData call = (ResearchCallBaseData)grid.GetRow(indexes[0]);

                                watch = new MarketWatchItem();
                                watch.EntityCode = call.ScripCode;
                                watch.ScripCode = call.ScripCode;
                                watch.StrategyID = call.ResearchUniqueID;
                                watch.UniqueResearchID = call.ResearchUniqueID;
                                marketWatchItems.Add(watch);
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Write(this, "Problem in Window AddScrip : " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }
                }

                // An empty selection raises no event at all.
                if (marketWatchItems.Count > 0)
                {
                    // Both menu handlers pass the simple-watch label. A list is raised through
                    // OnAddScrip only when it matches the advance label, and in every other case
                    // through OnAddScripAdvMktSummary.
                    if (reportName.Equals(LabelResource.Research_MARKETWATCH_MENUITEM_ADDALLSCRIP_ADVANCE))
                    {
                        if (OnAddScrip != null)
                            OnAddScrip(LabelResource.Research_MARKET_ADD_DATA, marketWatchItems);
                    }
                    else
                    {
                        if (OnAddScripAdvMktSummary != null)
                            OnAddScripAdvMktSummary(LabelResource.Research_MARKET_ADD_DATA, marketWatchItems);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window AddScrip : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Hides every column and also removes it from the column chooser. Columns that are not
        /// shown again afterwards cannot be turned back on by the user.
        /// </summary>
        private static void HideAllColumns(GridControl grid)
        {
            // A while loop over the indexes works because the collection is not changed while it
            // is hidden.
            int counter = 0;
            while (counter < grid.Columns.Count)
            {
                grid.Columns[counter].ShowInColumnChooser = false;
                grid.Columns[counter].Visible = false;
                counter++;
            }
        }

        /// <summary>
        /// Sets the header only when the field exists in the grid, so callers can name fields that
        /// only some products have.
        /// </summary>
        private static void SetColumnHeader(GridControl grid, string fieldName, object header)
        {
            if (grid.Columns[fieldName] != null)
            {
                grid.Columns[fieldName].Header = header;
            }
        }

        /// <summary>
        /// Changes the alignment through the column's EditSettings, so it expects the column to
        /// have EditSettings. A missing field is skipped.
        /// </summary>
        private static void AlignColumn(GridControl grid, string fieldName, EditSettingsHorizontalAlignment alignment)
        {
            if (grid.Columns[fieldName] != null)
            {
                grid.Columns[fieldName].EditSettings.HorizontalContentAlignment = alignment;
            }
        }

        /// <summary>
        /// Makes a column visible at the given position and lists it in the chooser. A column that
        /// does not exist is skipped, so the callers can list fields that only some products have.
        /// </summary>
        private static void ShowColumn(GridControl grid, string fieldName, int visibleIndex, object header = null)
        {
            GridColumn column = grid.Columns[fieldName];
            if (column != null)
            {
                if (header != null)
                {
                    column.Header = header;
                }
                column.ShowInColumnChooser = true;
                column.Visible = true;
                column.VisibleIndex = visibleIndex;
            }
        }

        /// <summary>
        /// Column headers and alignments of the main grid
        /// </summary>
        private void SetColumnHeaders()
        {
            try
            {
                // Every column starts hidden and out of the chooser. SetColumnVisibility, called
                // next, decides which columns come back.
                HideAllColumns(gridControl);

                SetColumnHeader(gridControl, "ISM_TargetPrice", LabelResource.Research_CM_COL_530);
                AlignColumn(gridControl, "ISM_TargetPrice", EditSettingsHorizontalAlignment.Right);
                SetColumnHeader(gridControl, "ISM_StopLoss", LabelResource.Research_CM_COL_531);
                AlignColumn(gridControl, "ISM_StopLoss", EditSettingsHorizontalAlignment.Right);
                if (gridControl.Columns["ISM_PlaceOrder"] != null)
                {
                    gridControl.Columns["ISM_StopLoss"].EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                if (gridControl.Columns["ISM_TrailingStopLoss"] != null)
                {
                    gridControl.Columns["ISM_TrailingStopLoss"].Header = LabelResource.Research_CM_COL_543;
                    gridControl.Columns["ISM_StopLoss"].EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                }
                AlignColumn(gridControl, "ISM_Quantity", EditSettingsHorizontalAlignment.Right);
                AlignColumn(gridControl, "ISM_SellPrice", EditSettingsHorizontalAlignment.Right);
                AlignColumn(gridControl, "ISM_RecommendedOnRef", EditSettingsHorizontalAlignment.Right);
                AlignColumn(gridControl, "ISM_TimeInForce", EditSettingsHorizontalAlignment.Right);
                if (gridControl.Columns["ISM_LastTradedPriceRef"] != null)
                {
                    gridControl.Columns["ISM_TimeInForce"].EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
                }
                AlignColumn(gridControl, "ISM_LastTradedPriceDtTmRef", EditSettingsHorizontalAlignment.Right);
                AlignColumn(gridControl, "ISM_BuyPrice", EditSettingsHorizontalAlignment.Right);
                // ISM_PNLPer is made visible here. In the generic branch of SetColumnVisibility it
                // is hidden again and then shown at position 16; the other two products keep it
                // visible from this step.
                if (gridControl.Columns["ISM_PNLPer"] != null)
                {
                    gridControl.Columns["ISM_PNLPer"].EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    gridControl.Columns["ISM_PNLPer"].ShowInColumnChooser = true;
                    gridControl.Columns["ISM_PNLPer"].Visible = true;
                }
                AlignColumn(gridControl, "ISM_ClosedPrice", EditSettingsHorizontalAlignment.Right);

                // Some of these headers can be replaced later. ISM_CreatedDate, for example, gets
                // its header again from ShowColumn in SetColumnVisibility.
                SetColumnHeader(gridControl, "ISM_CallStatus", LabelResource.Research_CM_COL_527);
                SetColumnHeader(gridControl, "ISM_CreatedTime", LabelResource.Research_CM_COL_526);
                SetColumnHeader(gridControl, "ISM_LastTradedPriceRef", LabelResource.Research_CM_COL_537);
                SetColumnHeader(gridControl, "ISM_PNLPer", LabelResource.Research_CM_COL_540);
                SetColumnHeader(gridControl, "ISM_ClosedPrice", LabelResource.Research_CM_COL_528);

                if (gridControl.Columns["ISM_ValidTime"] != null)
                {
                    // SortInfo is added to, not replaced, each time the headers are set. The
                    // descending valid-time sort is added again on every tab change.
                    gridControl.SortInfo.AddRange(new GridSortInfo[] { new GridSortInfo("ISM_ValidTime", ListSortDirection.Descending) });
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window SetColumnHeaders : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Visible columns and their order in the main grid per strategy
        /// </summary>
        private void SetColumnVisibility()
        {
            try
            {
                if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY)
                {
                    // For Nifty strategy and pair trading, columns not listed here stay as
                    // SetColumnHeaders left them: hidden, except ISM_PNLPer.
                    ShowColumn(gridControl, "NiftyInstrument", 2, LabelResource.Research_CM_COL_525);
                    ShowColumn(gridControl, "ISM_LongPositionName", 3);
                    ShowColumn(gridControl, "ISM_CmpResRef", 4);
                    ShowColumn(gridControl, "ISM_CreatedDate", 5, LabelResource.Research_CM_COL_526);
                    ShowColumn(gridControl, "ISM_ShortPositionName", 6);
                    ShowColumn(gridControl, "ISM_Reason", 7);
                }
                else if (currentProductType == Research_Constants.PAIRTRADING)
                {
                    // Pair trading gives no column positions 0, 1 or 3.
                    ShowColumn(gridControl, "NiftyInstrument", 2, LabelResource.Research_CM_COL_525);
                    ShowColumn(gridControl, "ISM_CreatedDate", 4, LabelResource.Research_CM_COL_526);
                    ShowColumn(gridControl, "ISM_ShortPositionName", 5);
                    ShowColumn(gridControl, "ISM_Reason", 6);
                }
                else
                {
                    // The generic product view hides everything again so that only the list below
                    // is shown. Position 13 is left unused.
                    HideAllColumns(gridControl);

                    ShowColumn(gridControl, "NiftyInstrument", 0, LabelResource.Research_CM_COL_525);
                    ShowColumn(gridControl, "ISM_CmpResRef", 1);
                    ShowColumn(gridControl, "ISM_ScripName", 2);
                    ShowColumn(gridControl, "ISM_CallStatus", 3, LabelResource.Research_CM_COL_529);
                    ShowColumn(gridControl, "ISM_Reason", 4);
                    ShowColumn(gridControl, "ISM_PlaceOrder", 5);
                    ShowColumn(gridControl, "ISM_Quantity", 6, LabelResource.Research_CM_COL_544);
                    ShowColumn(gridControl, "ISM_TimeInForce", 7);
                    ShowColumn(gridControl, "ISM_TargetPrice", 8);
                    ShowColumn(gridControl, "ISM_StopLoss", 9);
                    ShowColumn(gridControl, "ISM_TrailingStopLoss", 10);
                    ShowColumn(gridControl, "ISM_CreatedDate", 11, LabelResource.Research_CM_COL_526);
                    ShowColumn(gridControl, "ISM_Time", 12);
                    ShowColumn(gridControl, "ISM_Remarks", 14);
                    ShowColumn(gridControl, "ISM_LastTradedPriceRef", 15);
                    ShowColumn(gridControl, "ISM_PNLPer", 16);
                    ShowColumn(gridControl, "ISM_ClosedPrice", 17);

                    // Time-in-force is placed in the order above and then hidden again, so it
                    // keeps its slot without being shown.
                    if (gridControl.Columns["ISM_TimeInForce"] != null)
                    {
                        gridControl.Columns["ISM_TimeInForce"].ShowInColumnChooser = false;
                        gridControl.Columns["ISM_TimeInForce"].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window SetColumnVisibility : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Column headers and alignments of a detail grid
        /// </summary>
        private void SetDetailColumnHeaders(GridControl grid)
        {
            try
            {
                // Each detail grid starts with all columns hidden. SetDetailColumnVisibility then
                // shows the per-product set.
                HideAllColumns(grid);

                SetColumnHeader(grid, "ISM_TargetPrice", LabelResource.Research_CM_COL_530);
                AlignColumn(grid, "ISM_TargetPrice", EditSettingsHorizontalAlignment.Right);
                SetColumnHeader(grid, "ISM_StopLoss", LabelResource.Research_CM_COL_531);
                AlignColumn(grid, "ISM_StopLoss", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_PlaceOrder", EditSettingsHorizontalAlignment.Right);
                SetColumnHeader(grid, "ISM_TrailingStopLoss", LabelResource.Research_CM_COL_543);
                AlignColumn(grid, "ISM_TrailingStopLoss", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_Quantity", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_SellPrice", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_PreviousClosePriceRef", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_RecommendedOnRef", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_TimeInForce", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_LastTradedPriceRef", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_LastTradedPriceDtTmRef", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_BuyPrice", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_Time", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_ExitPrice", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_RecommendedOnDtTmRef", EditSettingsHorizontalAlignment.Right);
                AlignColumn(grid, "ISM_PNLPer", EditSettingsHorizontalAlignment.Right);
                // ISM_PNLPer gets a header twice in this method. The later assignment,
                // Research_CM_COL_540, is the one that remains.
                SetColumnHeader(grid, "ISM_PNLPer", LabelResource.Research_CM_COL_545);
                AlignColumn(grid, "ISM_ClosedPrice", EditSettingsHorizontalAlignment.Right);
                SetColumnHeader(grid, "ISM_ClosedPrice", LabelResource.Research_CM_COL_528);
                AlignColumn(grid, "ISM_CmpComRef", EditSettingsHorizontalAlignment.Right);

                SetColumnHeader(grid, "ISM_CallStatus", LabelResource.Research_CM_COL_529);
                SetColumnHeader(grid, "ISM_Date", LabelResource.Research_CM_COL_547);
                SetColumnHeader(grid, "ISM_RecommendedOnDtTmRef", LabelResource.Research_CM_COL_548);
                SetColumnHeader(grid, "ISM_CmpComRef", LabelResource.Research_CM_COL_539);
                SetColumnHeader(grid, "ISM_Quantity", LabelResource.Research_CM_COL_544);
                SetColumnHeader(grid, "ISM_PNLPer", LabelResource.Research_CM_COL_540);
                // The header of ISM_ReasonDetail is set to the literal text "ISM_Reason", not to a
                // resource value.
                SetColumnHeader(grid, "ISM_ReasonDetail", "ISM_Reason");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window SetDetailColumnHeaders : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Visible columns and their order in a detail grid per strategy
        /// </summary>
        private void SetDetailColumnVisibility(GridControl grid)
        {
            try
            {
                // Only Nifty strategy and pair trading show detail columns. For every other
                // product all detail columns stay hidden after SetDetailColumnHeaders. The Nifty
                // list leaves positions 12 to 14 unused.
                if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY)
                {
                    ShowColumn(grid, "ISM_ScripName", 0);
                    ShowColumn(grid, "ISM_CallStatus", 1);
                    ShowColumn(grid, "ISM_ReasonDetail", 2);
                    ShowColumn(grid, "ISM_SellPrice", 3, LabelResource.Research_CM_COL_549);
                    ShowColumn(grid, "ISM_PlaceOrder", 4);
                    ShowColumn(grid, "ISM_Quantity", 5);
                    ShowColumn(grid, "ISM_TargetPrice", 6);
                    ShowColumn(grid, "ISM_StopLoss", 7);
                    ShowColumn(grid, "ISM_TrailingStopLoss", 8);
                    ShowColumn(grid, "ISM_CmpComRef", 9);
                    ShowColumn(grid, "ISM_RecommendedOnDtTmRef", 10);
                    ShowColumn(grid, "ISM_CreatedTime", 11);
                    ShowColumn(grid, "ISM_Time", 15);
                    ShowColumn(grid, "ISM_Remarks", 16);
                    ShowColumn(grid, "ISM_PNLPer", 17);
                    ShowColumn(grid, "ISM_ClosedPrice", 18);
                }
                else if (currentProductType == Research_Constants.PAIRTRADING)
                {
                    ShowColumn(grid, "ISM_ScripName", 0);
                    ShowColumn(grid, "ISM_CallStatus", 1);
                    ShowColumn(grid, "ISM_ReasonDetail", 2);
                    ShowColumn(grid, "ISM_SellPrice", 3, LabelResource.Research_CM_COL_549);
                    ShowColumn(grid, "ISM_PlaceOrder", 4);
                    ShowColumn(grid, "ISM_Quantity", 5);
                    ShowColumn(grid, "ISM_CreatedTime", 6);
                    ShowColumn(grid, "ISM_CmpComRef", 7);
                    ShowColumn(grid, "ISM_RecommendedOnDtTmRef", 8);
                    ShowColumn(grid, "ISM_Time", 9);
                    ShowColumn(grid, "ISM_Remarks", 10);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window SetDetailColumnVisibility : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies the base style to the main view and the detail view
        /// </summary>
        private void ApplyTableViewStyle(TableView view)
        {
            try
            {
                // The style is reset to null before being set again, so the same style instance is
                // applied fresh even when it is already set. The detail view is restyled only
                // after a detail template has been created.
                Action applyStyle = () =>
                {
                    view.Style = null;
                    // The style is looked up by key from this control's resources. If the key is
                    // missing, the result is null and the view keeps its default style.
                    view.Style = this.TryFindResource("userControlBaseStyle") as Style;
                    if (detailTableView != null)
                    {
                        detailTableView.Style = null;
                        detailTableView.Style = this.TryFindResource("userControlBaseStyle") as Style;
                    }
                };

                // Work coming from another thread is posted to the UI thread, because WPF objects
                // may only be changed on their owning thread.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(applyStyle));
                }
                else
                {
                    applyStyle();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window ApplyTableViewStyle : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Public entry that reapplies the base style to the main view and to the last initialized
        /// detail view.
        /// </summary>
        public void SetGridAppearanceSettings()
        {
            ApplyTableViewStyle(gridView);
        }

        private void RaiseMarketDepth(string entityCode, string masterID)
        {
            try
            {
                // Nothing is raised without an entity code and a master ID. A null entityCode
                // throws here, and the exception is logged.
                if (entityCode.Length > 0 && masterID != null && masterID.Length > 0)
                {
                    // The event arguments are tagged with GlobalResources.Research_ORDER_SOURCE as
                    // the order source.
                    OrderEventArgs args = GenerateOrderEvent(entityCode, masterID, GlobalResources.Research_ORDER_SOURCE);
                    if (OnMarketDepth != null)
                    {
                        OnMarketDepth(this, args);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window RaiseMarketDepth : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void RaiseGraphView(string entityCode, string masterID)
        {
            try
            {
                // Same checks as RaiseMarketDepth. Callers pass a leg's research unique ID as
                // masterID.
                if (entityCode.Length > 0 && masterID != null && masterID.Length > 0)
                {
                    OrderEventArgs args = GenerateOrderEvent(entityCode, masterID, GlobalResources.Research_ORDER_SOURCE);
                    if (OnGraphView != null)
                    {
                        OnGraphView(this, args);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window RaiseGraphView : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        #region "Buy and Sell on Right Click"

        /// <summary>
        /// Raises OnCloseCall. An exception thrown by a subscriber is caught and logged here, so
        /// the menu handler that called this never sees it.
        /// </summary>
        private void CloseCall(AdvancedResearchCall advancedCall, List<string> uniqIDAlerts)
        {
            try
            {
                if (OnCloseCall != null)
                {
                    OnCloseCall(advancedCall, uniqIDAlerts);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window CloseCall : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Update Call Opens the Call
        /// </summary>
        private void UpdateCall(AdvancedResearchCall advancedCall)
        {
            try
            {
                // Each guard returns silently, and no message is shown for a call without legs.
                if (advancedCall == null)
                {
                    return;
                }

                if (advancedCall.ResearchDataList == null)
                {
                    return;
                }

                if (advancedCall.ResearchDataList.Count < 1)
                {
                    return;
                }

                if (OnUpdateCall != null)
                {
                    OnUpdateCall(advancedCall);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window UpdateCall : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void ShowOrder()
        {
            if (gridView.Grid.VisibleRowCount < 0)
                return;

            int[] ObjRoW = gridView.GetSelectedRowHandles();
            ObjRoW = ((TableView)gridControl.View).GetSelectedRowHandles();

            if (detailTableView.Grid.VisibleRowCount > 0)
            {
                object resCallData = detailTableView.Grid.GetRow(0);
            }

            if (ObjRoW.Length == 1)
            {
                ResearchCallBaseData basecalldata = (ResearchCallBaseData)gridControl.GetRow(ObjRoW[0]);
            }
        }

        #endregion

        /// <summary>
        /// Mouse Double Click on the main grid
        /// </summary>
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;

                // Hit testing always uses the main view, even for the sender. A negative row
                // handle, such as a header or an empty area, skips all actions.
                TableViewHitInfo info = gridView.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (info.RowHandle >= 0)
                {
                    // Focus and selection move to the clicked row first, so menu actions that read
                    // the selection afterwards see this row.
                    gridView.FocusedRowHandle = info.RowHandle;
                    gridView.SelectRow(info.RowHandle);

                    try
                    {
                        ResearchCallBaseData data = null;

                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // A new ResearchCallBaseData carries only the scrip code and the ID
                            // through to RaiseGraphView.
                            var simpleCall = (SimpleResearchCall)gridControl.GetRow(info.RowHandle);
                            data = new ResearchCallBaseData();
                            data.ScripCode = simpleCall.ScripCode;
                            data.ResearchUniqueID = simpleCall.ResearchUniqueID;
                            data.ResearchUniqueID = simpleCall.ResearchUniqueID;
                        }
                        else if (grid != null)
                        {
                            if (grid.Name == "detail")
                            {
                                // A detail grid supplies its first row for the chart.
                                data = grid.GetRow(0) as ResearchCallBaseData;
                            }
                        }
                        if (data != null)
                        {
                            RaiseGraphView(data.ScripCode, data.ResearchUniqueID);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Write(this, "Problem in Window gridControl_MouseDoubleClick : " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                    // The chart and the research report are in separate try blocks, so a failure
                    // in one still lets the other run.
                    try
                    {
                        // For both call types the row is read and cast, and a failed cast is
                        // logged. RaiseOpenLink then fires without any row data.
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            var simpleCall = (SimpleResearchCall)gridControl.GetRow(info.RowHandle);
                            RaiseOpenLink();
                        }
                        else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            AdvancedResearchCall advCall = (AdvancedResearchCall)gridControl.GetRow(info.RowHandle);
                            RaiseOpenLink();
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Write(this, "Problem in Window gridControl_MouseDoubleClick : " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                }
                // The product tab is focused again after every double click, whether or not a row
                // was hit.
                FocusProductTab(currentProductType);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window gridControl_MouseDoubleClick : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void gridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
        }

        private void gridControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                // With no rows the menu is suppressed by marking the event handled.
                if (gridView.Grid.VisibleRowCount > 0)
                {
                    // Defaults: act is shown, update and close are hidden. The checks below only
                    // change these three values.
                    Visibility actOnCallVisibility = Visibility.Visible;
                    Visibility updateCallVisibility = Visibility.Collapsed;
                    Visibility closeCallVisibility = Visibility.Collapsed;
                    Visibility addScripVisibility;

                    if (UserInfo.UserId == Constants.User.RESEARCHACCOUNT)
                    {
                        actOnCallVisibility = Visibility.Collapsed;
                    }

                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        // Only a single selection changes anything. With several rows selected the
                        // defaults stand, and the act item keeps the header from its previous
                        // opening.
                        int[] ObjRoW = gridView.GetSelectedRowHandles();

                        if (ObjRoW.Length == 1)
                        {
                            SimpleResearchCall call = (SimpleResearchCall)gridControl.GetRow(ObjRoW[0]);

                            if (!call.HasActed)
                            {
                                // A call that has not been acted on shows the action-on-call text
                                // and icon; an acted call shows the edit text and icon.
                                resContextMenuControl.mnuItemActOnCall.Header = GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_ACTION_ON_CALL;
                                resContextMenuControl.imgActOnCall.Source = new BitmapImage(new Uri(GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_OBJACTIONONCALL, UriKind.Relative));
                            }
                            else if (call.HasActed)
                            {
                                resContextMenuControl.mnuItemActOnCall.Header = GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_EDIT_ACTION;
                                resContextMenuControl.imgActOnCall.Source = new BitmapImage(new Uri(GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_OBJEDIT, UriKind.Relative));
                            }
                            else
                            {
                                actOnCallVisibility = Visibility.Collapsed;
                            }

                            // Update and close are offered only to the user who created the call,
                            // and never for a closed call. The closed check runs second so that it
                            // wins.
                            if (call.RecommendedBy.Trim().ToUpper() == Constants.AccountInfo.UserName.Trim().ToUpper())
                            {
                                updateCallVisibility = Visibility.Visible;
                                closeCallVisibility = Visibility.Visible;
                            }

                            if (call.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCallVisibility = Visibility.Collapsed;
                                closeCallVisibility = Visibility.Collapsed;
                            }
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        int[] ObjRoW = gridView.GetSelectedRowHandles();
                        if (ObjRoW.Length == 1)
                        {
                            // Advanced calls always show the place-order header with no icon.
                            // Close stays hidden for them in this menu, because the only check
                            // that touches it sets it hidden.
                            resContextMenuControl.mnuItemActOnCall.Header = GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_PLACE_ORDER;
                            resContextMenuControl.imgActOnCall.Source = null;
                            AdvancedResearchCall AdvancedCall = (AdvancedResearchCall)gridControl.GetRow(ObjRoW[0]);

                            if (AdvancedCall.RecommendedBy.Trim().ToUpper() == Constants.AccountInfo.UserName.Trim().ToUpper())
                            {
                                updateCallVisibility = Visibility.Visible;
                            }

                            if (AdvancedCall.Status.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCallVisibility = Visibility.Collapsed;
                                closeCallVisibility = Visibility.Collapsed;
                            }
                        }
                    }

                    // Add scrip is offered only when at least one call action is visible.
                    if (actOnCallVisibility == Visibility.Visible
                        || updateCallVisibility == Visibility.Visible
                        || closeCallVisibility == Visibility.Visible)
                    {
                        addScripVisibility = Visibility.Visible;
                    }
                    else
                    {
                        addScripVisibility = Visibility.Collapsed;
                    }

                    // The visibility arguments follow ResContextMenuControl.ChangeContextMenu's
                    // parameter order, with the four call flags first.
                    resContextMenuControl.ChangeContextMenu(actOnCallVisibility,
                    updateCallVisibility,
                    closeCallVisibility,
                    addScripVisibility,
                    Visibility.Visible,
                    Visibility.Visible,
                    Visibility.Visible,
                    Visibility.Visible,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible);

                    // Re-enabled on every opening, so a menu disabled elsewhere becomes usable
                    // again whenever the grid has rows.
                    resContextMenuControl.cmResearch.IsEnabled = true;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window gridControl_ContextMenuOpening : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Keeps the most recently initialized detail view, so styling and ShowOrder refer to that
        /// one only.
        /// </summary>
        private void TableView_Initialized(object sender, EventArgs e)
        {
            detailTableView = sender as TableView;
        }

        /// <summary>
        /// Detail grids get their headers, visibility and templates once their columns exist. Doing
        /// this earlier would find no columns.
        /// </summary>
        private void detail_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }

                // The order matters: hide all and set headers, then show the per-product columns,
                // then apply templates only where none is set yet.
                SetDetailColumnHeaders(grid);
                SetDetailColumnVisibility(grid);
                ApplyColumnTemplates(grid.View as GridViewBase);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window detail_ColumnsPopulated : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void detail_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }

                // Detail grids use their own menu from the template, not resContextMenuControl, so
                // the menu items are reached by index.
                System.Windows.Controls.ContextMenu MenuOptions = grid.ContextMenu;
                if (MenuOptions == null)
                {
                    return;
                }

                // The indexes follow the order of the template's menu: act, update, close,
                // separator, add scrip, add all scrip. Index 3 is the separator, so it is skipped.
                MenuItem actOnCallItem = MenuOptions.Items[0] as MenuItem;
                MenuItem updateCallItem = MenuOptions.Items[1] as MenuItem;
                MenuItem closeCallItem = MenuOptions.Items[2] as MenuItem;
                MenuItem addScripItem = MenuOptions.Items[4] as MenuItem;
                MenuItem addAllScripItem = MenuOptions.Items[5] as MenuItem;
                // With no rows nothing is changed, and the menu opens with whatever state it had
                // last.
                if (((TableView)grid.View).Grid.VisibleRowCount > 0)
                {
                    Visibility actOnCallVisibility = Visibility.Visible;
                    Visibility updateCallVisibility = Visibility.Collapsed;
                    Visibility closeCallVisibility = Visibility.Collapsed;

                    if (UserInfo.UserId == Constants.User.RESEARCHACCOUNT)
                    {
                        actOnCallVisibility = Visibility.Collapsed;
                    }

                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        // In the simple-call branch the selection and the row come from the main
                        // grid, not from the detail grid that opened the menu.
                        int[] ObjRoW = gridView.GetSelectedRowHandles();

                        if (ObjRoW.Length == 1)
                        {
                            SimpleResearchCall call = (SimpleResearchCall)gridControl.GetRow(ObjRoW[0]);

                            if (actOnCallItem != null && !call.HasActed)
                            {
                                actOnCallItem.Header = GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_ACTION_ON_CALL;
                            }
                            else if (actOnCallItem != null && call.HasActed)
                            {
                                actOnCallItem.Header = GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_EDIT_ACTION;
                            }
                            else
                            {
                                actOnCallVisibility = Visibility.Collapsed;
                            }

                            if (call.RecommendedBy.Trim().ToUpper() == Constants.AccountInfo.UserName.Trim().ToUpper())
                            {
                                updateCallVisibility = Visibility.Visible;
                                closeCallVisibility = Visibility.Visible;
                            }

                            if (call.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCallVisibility = Visibility.Collapsed;
                                closeCallVisibility = Visibility.Collapsed;
                            }
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        // In the advanced branch the selection comes from the detail grid that
                        // opened the menu.
                        int[] ObjRoW = ((TableView)grid.View).GetSelectedRowHandles();
                        if (ObjRoW.Length == 1)
                        {
                            if (actOnCallItem != null)
                            {
                                actOnCallItem.Header = GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_PLACE_ORDER;
                            }

                            ResearchCallBaseData selectedCall = (ResearchCallBaseData)grid.GetRow(ObjRoW[0]);
                            // The icon follows the leg's status: EXEC_STATUS_R gets the action
                            // icon, and any other status gets the edit icon.
                            if (actOnCallItem != null && selectedCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                            {
                                Image icon = actOnCallItem.Icon as Image;
                                if (icon != null)
                                {
                                    icon.Source = new BitmapImage(new Uri(GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_OBJACTIONONCALL, UriKind.Relative));
                                }
                            }
                            else if (actOnCallItem != null && selectedCall.CallStatus.ToUpper().Trim() != Constants.EXEC_STATUS_R)
                            {
                                Image icon = actOnCallItem.Icon as Image;
                                if (icon != null)
                                {
                                    icon.Source = new BitmapImage(new Uri(GlobalResources.Research_GRID_MENUITEM_CONTEXTMENU_OBJEDIT, UriKind.Relative));
                                }
                            }

                            string strResID = selectedCall.ResearchUniqueID;
                            // Keeps the part before the first "|", upper-cased and trimmed. For
                            // example, "ab1|2" gives "AB1". An ID without "|" throws, and the
                            // outer catch logs it.
                            strResID = strResID.Substring(0, strResID.IndexOf("|")).ToUpper().Trim();

                            IEnumerable<AdvancedResearchCall> obResCall = null;
                            // Only Nifty strategy and pair trading have a lookup here. Other
                            // products leave obResCall null, so Count throws and the exception is
                            // logged.
                            if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY)
                            {
                                obResCall = ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivStrategy.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                            }
                            else if (currentProductType == Research_Constants.PAIRTRADING)
                            {
                                obResCall = ResearchMaster.OBJResearchMasterHolder.objResNiftyPairTrading.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                            }
                            AdvancedResearchCall AdvancedCall = null;
                            if (obResCall.Count() > 0)
                            {
                                AdvancedCall = obResCall.ElementAt(0);
                            }
                            // When no parent call is found, the method returns before any
                            // visibility is applied, so the items keep their previous state.
                            if (AdvancedCall == null)
                            {
                                return;
                            }

                            if (AdvancedCall.RecommendedBy.Trim().ToUpper() == Constants.AccountInfo.UserName.Trim().ToUpper())
                            {
                                updateCallVisibility = Visibility.Visible;
                                // On detail legs, the creator can update but close stays hidden.
                                closeCallVisibility = Visibility.Collapsed;
                            }

                            if (AdvancedCall.Status.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCallVisibility = Visibility.Collapsed;
                                closeCallVisibility = Visibility.Collapsed;
                            }
                        }
                    }

                    if (actOnCallItem != null)
                    {
                        actOnCallItem.Visibility = actOnCallVisibility;
                    }
                    if (updateCallItem != null)
                    {
                        updateCallItem.Visibility = updateCallVisibility;
                    }
                    if (closeCallItem != null)
                    {
                        closeCallItem.Visibility = closeCallVisibility;
                    }
                    if (addScripItem != null)
                    {
                        // Both add items are always shown when the detail grid has rows, whatever
                        // the call status.
                        addScripItem.Visibility = Visibility.Visible;
                    }
                    if (addAllScripItem != null)
                    {
                        addAllScripItem.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window detail_ContextMenuOpening : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void detail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }

                TableView view = grid.View as TableView;
                if (view == null)
                {
                    return;
                }

                // Hit testing uses the detail view that was double-clicked. A header or empty area
                // gives a negative handle and does nothing.
                TableViewHitInfo tableViewHitInfo = view.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (tableViewHitInfo.RowHandle >= 0)
                {
                    view.FocusedRowHandle = tableViewHitInfo.RowHandle;
                    view.SelectRow(tableViewHitInfo.RowHandle);

                    ResearchCallBaseData data = null;
                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // For simple calls the handle from the detail view is used to read a
                            // row of the main grid.
                            var simpleCall = (SimpleResearchCall)gridControl.GetRow(tableViewHitInfo.RowHandle);
                            data = new ResearchCallBaseData();
                            data.ScripCode = simpleCall.ScripCode;
                            data.ResearchUniqueID = simpleCall.ResearchUniqueID;
                            data.ResearchUniqueID = simpleCall.ResearchUniqueID;
                        }
                        else if (grid.Name == "detail")
                        {
                            // The first selected handle is used, which is the clicked row when it
                            // is the only row selected.
                            int[] ObjRoW = ((TableView)grid.View).GetSelectedRowHandles();
                            data = grid.GetRow(ObjRoW[0]) as ResearchCallBaseData;
                        }
                        if (data != null)
                        {
                            RaiseGraphView(data.ScripCode, data.ResearchUniqueID);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Write(this, "Problem in Window detail_MouseDoubleClick : " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                    try
                    {
                        if (data != null)
                        {
                            string strResID = data.ResearchUniqueID;
                            // The master ID is the part of the strategy ID before "|"; an ID
                            // without "|" throws, and the exception is logged.
                            strResID = strResID.Substring(0, strResID.IndexOf("|")).ToUpper().Trim();

                            // Only delivery series and Nifty strategy have a lookup here. Other
                            // products leave obResCall null, so Count throws and the exception is
                            // logged.
                            IEnumerable<AdvancedResearchCall> obResCall = null;
                            if (currentProductType == Research_Constants.DELIVERY_SERIES)
                            {
                                obResCall = ResearchMaster.OBJResearchMasterHolder.objResDeliverySeries.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                            }
                            else if (currentProductType == Research_Constants.NIFTY_DERIVE_STRATEGY)
                            {
                                obResCall = ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivStrategy.LstResearchCalls.Where(objRes => objRes.MasterResearchID.ToUpper().Trim() == strResID);
                            }
                            AdvancedResearchCall advCall = null;
                            if (obResCall.Count() > 0)
                            {
                                advCall = obResCall.ElementAt(0);
                            }
                            if (advCall == null)
                            {
                                return;
                            }
                            // The open-link event is raised only when the leg's parent call exists
                            // in the cache.
                            RaiseOpenLink();
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Write(this, "Problem in Window detail_MouseDoubleClick : " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window detail_MouseDoubleClick : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves the layout to one file per login and product. Detail grids and the main grid use
        /// different suffixes, so each keeps its own file.
        /// </summary>
        private void mnuSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menu = sender as MenuItem;

                if (menu == null) { return; }

                ContextMenu contextMenu = menu.Parent as ContextMenu;
                if (contextMenu == null) { return; }

                GridControl grid = contextMenu.PlacementTarget as GridControl;
                if (grid == null) { return; }

                // The folder path is the process's current directory with the layout location
                // appended by plain concatenation, so the result depends on the current directory
                // at the time of the click.
                string strLayoutSpath = Directory.GetCurrentDirectory() + FoldersPath.Reference.ResearchLayoutLocationPath;
                DirectoryInfo MainDir = new DirectoryInfo(strLayoutSpath);
                if (!MainDir.Exists)
                {
                    MainDir.Create();
                }

                string strLayout = null;
                if (grid.Name == "detail")
                {
                    // For example, login "u1" and product "P" give "u1_P" followed by the advance
                    // suffix resource. The main grid uses the other suffix, so the two files never
                    // collide.
                    strLayout = Constants.LoginID + "_" + currentProductType + LabelResource.Research_RestoreResearchLayoutAdvance;
                    // SaveLayoutToXml writes the grid's layout as XML, replacing any earlier file
                    // with the same name.
                    grid.SaveLayoutToXml(Path.Combine(strLayoutSpath, strLayout));
                }
                else
                {
                    strLayout = Constants.LoginID + "_" + currentProductType + LabelResource.Research_RestoreResearchLayout;
                    gridControl.SaveLayoutToXml(Path.Combine(strLayoutSpath, strLayout));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuSaveLayout_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes only the file. The in-memory snapshot in layoutStreams and the layout now on
        /// screen stay as they are.
        /// </summary>
        private void mnuRemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menu = sender as MenuItem;

                if (menu == null) { return; }

                ContextMenu contextMenu = menu.Parent as ContextMenu;
                if (contextMenu == null) { return; }

                GridControl grid = contextMenu.PlacementTarget as GridControl;
                if (grid == null) { return; }

                // When the layout folder does not exist there is nothing to delete, and the
                // handler ends quietly.
                if (new DirectoryInfo(Directory.GetCurrentDirectory() + FoldersPath.Reference.ResearchLayoutLocationPath).Exists)
                {
                    string strLayout = null;
                    if (grid.Name == "detail")
                    {
                        strLayout = Constants.LoginID + "_" + currentProductType + LabelResource.Research_RestoreResearchLayoutAdvance;
                    }
                    else
                    {
                        strLayout = Constants.LoginID + "_" + currentProductType + LabelResource.Research_RestoreResearchLayout;
                    }
                    // Deletion looks inside the layouts subfolder, while saving writes directly
                    // under the layout location, so the two paths differ.
                    if (File.Exists(Directory.GetCurrentDirectory() + FoldersPath.Reference.ResearchLayoutLocationPath + FoldersPath.LayoutsPath + strLayout))
                    {
                        File.Delete(Directory.GetCurrentDirectory() + FoldersPath.Reference.ResearchLayoutLocationPath + FoldersPath.LayoutsPath + strLayout);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuRemoveLayout_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void cboStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Before the first tab has been chosen there is no product to remember the status
                // for.
                if (string.IsNullOrEmpty(currentProductType))
                    return;

                // The chosen status is saved first so that switching tabs can reapply it.
                string status = Convert.ToString(cboStatus.Items[cboStatus.SelectedIndex]);
                if (statusByProduct.ContainsKey(currentProductType))
                {
                    statusByProduct[currentProductType] = status;
                }
                else
                {
                    statusByProduct.Add(currentProductType, status);
                }

                gridControl.FilterString = null;
                // Contains is used rather than equality, so any entry whose upper-cased text
                // includes either status constant gets a filter.
                if (status.ToUpper().Contains(LabelResource.Research_OPEN_CALLSTATUS) || status.ToUpper().Contains(LabelResource.Research_CLOSED_CALLSTATUS))
                {
                    // The filter text is built from a resource prefix, the lower-cased status and
                    // a resource suffix. ALL matches neither status, so it leaves the grid
                    // unfiltered.
                    gridControl.FilterCriteria = CriteriaOperator.Parse(GlobalResources.Research_FILTER_STATUS_PREFIX + status.ToLower() + GlobalResources.Research_FILTER_STATUS_SUFFIX);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window cboStatus_SelectionChanged : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Highlight Call
        /// </summary>
        public void HightlightCall(string reportName)
        {
            // Forwards to the strategy selector, which does the highlighting.
            ucStrategySelector.HighlightCall(reportName);
        }

        private void gridControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left click on a detail row opens market depth for that leg; clicks on the main
            // grid do nothing.
            try
            {
                GridControl grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }
                TableView view = grid.View as TableView;
                if (view == null)
                {
                    return;
                }
                TableViewHitInfo info = view.CalcHitInfo(e.OriginalSource as DependencyObject);
                // A click outside any row gives a negative handle and does nothing.
                if (info != null)
                {
                    if (info.RowHandle >= 0)
                    {
                        ResearchCallBaseData data = null;
                        if (grid.Name == "detail")
                        {
                            data = grid.GetRow(info.RowHandle) as ResearchCallBaseData;
                            if (data != null)
                            {
                                RaiseMarketDepth(data.ScripCode, data.ResearchUniqueID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window gridControl_MouseLeftButtonDown : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Mouse and key input on a detail grid both go to SetRESData, so the remembered leg
        /// follows the selection either way.
        /// </summary>
        private void detail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetRESData(sender);
        }

        /// <summary>
        /// Remembers the single selected detail leg on mouse or key input, so that PlaceOrder can
        /// use it later for Nifty derivative products.
        /// </summary>
        private void SetRESData(object sender)
        {
            try
            {
                int[] ObjRoW = null;

                GridControl detail = sender as GridControl;
                if (detail != null)
                {
                    if (((TableView)detail.View).Grid.VisibleRowCount > 0)
                    {
                        // Only advanced products record a leg. For simple products, or when not
                        // exactly one row is selected, selectedResearchCall keeps its previous
                        // value.
                        if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            ObjRoW = ((TableView)detail.View).GetSelectedRowHandles();
                            if (ObjRoW.Length == 1)
                            {
                                selectedResearchCall = (ResearchCallBaseData)detail.GetRow(ObjRoW[0]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window SetRESData : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void detail_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            SetRESData(sender);
        }

        /// <summary>
        /// Writes every stored layout stream to one file per product. A failure on one file is
        /// logged and the loop moves on to the next product.
        /// </summary>
        public void SaveStrategyWatchLayout(string layoutPath)
        {
            FileStream fileStream = null;
            // layoutStream is cleared and then reused to hold each dictionary stream in turn.
            layoutStream = null;

            try
            {
                if (isLayoutChanged)
                {
                    // The layout of the tab on screen is snapshotted first, so pending edits on
                    // that tab are included in the save.
                    this.SaveLayoutToStream(currentProductType);
                }

                // Every product in the shared dictionary is written, including products this
                // instance never showed.
                foreach (var item in layoutStreams)
                {
                    try
                    {
                        // The path is plain concatenation, so layoutPath must end with a
                        // separator. For example, a layoutPath of "dir/" and key "P" give "dir/P"
                        // followed by the layout suffix resource.
                        string strLayout = layoutPath + item.Key + LabelResource.Research_RestoreResearchLayout;
                        layoutStream = item.Value;
                        // FileMode.Create replaces an existing file, so each save writes the whole
                        // snapshot anew.
                        fileStream = new FileStream(strLayout, FileMode.Create, FileAccess.Write);
                        // WriteTo copies the whole buffer no matter where the stream position is,
                        // so no seek is needed before it.
                        layoutStream.WriteTo(fileStream);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Write(this, ex);
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            // Closed after every item and set to null, so the outer finally does
                            // not close the same stream twice.
                            fileStream.Close();
                            fileStream = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, ex);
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
        /// Stores a snapshot of the main grid layout for the product in the static dictionary.
        /// Every instance shares these snapshots, and they are later written to disk by
        /// SaveStrategyWatchLayout. Nothing is stored when productType is null or empty.
        /// </summary>
        public void SaveLayoutToStream(string productType)
        {
            try
            {
                if (!string.IsNullOrEmpty(productType))
                {
                    layoutStream = null;
                    layoutStream = new MemoryStream();
                    // Only the main grid is serialized here. Detail grid layouts never enter the
                    // dictionary.
                    gridControl.SaveLayoutToStream(layoutStream);
                    // The new stream replaces the old one for this key. The old stream is not
                    // disposed here.
                    layoutStreams[productType] = layoutStream;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Restores the product's layout from memory if one exists. Seeking to the start is
        /// required because a stream that was just written, or was already read once, has its
        /// position at the end.
        /// </summary>
        private void LoadLayout()
        {
            try
            {
                if (!string.IsNullOrEmpty(currentProductType))
                {
                    if (layoutStreams.Keys.Contains(currentProductType))
                    {
                        layoutStream = null;
                        layoutStream = layoutStreams[currentProductType];
                        layoutStream.Seek(0, System.IO.SeekOrigin.Begin);
                        gridControl.RestoreLayoutFromStream(layoutStream);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, Convert.ToString(ex));
            }
        }

        #region ColumnLayoutProperty

        /// <summary>
        /// Adds ActualWidth and Visible change handlers to every current column, so any resize or
        /// show/hide marks the layout as changed. The handlers are added each time data is fetched,
        /// so a column that survives a rebind can end up with several of them; setting the flag
        /// more than once does no harm.
        /// </summary>
        public void SubscribeStrategyColumnEvents()
        {
            try
            {
                int counter = 0;
                while (counter < gridControl.Columns.Count)
                {
                    // Both properties get the same handler, so a resize and a show or hide are
                    // treated alike and only set isLayoutChanged.
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).AddValueChanged(gridControl.Columns[counter], new EventHandler(View_AutoSaveColumn));
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).AddValueChanged(gridControl.Columns[counter], new EventHandler(View_AutoSaveColumn));
                    counter++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, ex);
            }
        }

        /// <summary>
        /// Marks the column layout as changed
        /// </summary>
        private void View_AutoSaveColumn(object sender, EventArgs e)
        {
            try
            {
                isLayoutChanged = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, Convert.ToString(ex));
            }
        }
        #endregion

        /// <summary>
        /// This one-shot handler runs on the first LayoutUpdated after a rebind and clears the
        /// changed flag. Width changes fired by the initial layout pass would otherwise count as
        /// user edits, and it unsubscribes itself so later layout passes leave the flag alone.
        /// </summary>
        private void gridControl_LayoutUpdated(object sender, EventArgs e)
        {
            isLayoutChanged = false;
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            gridControl.LayoutUpdated -= new EventHandler(gridControl_LayoutUpdated);
        }

        /// <summary>
        /// Save Layout Updated
        /// </summary>
        public void FlushLayout(string productType = null)
        {
            try
            {
                if (isLayoutChanged)
                {
                    if (string.IsNullOrEmpty(productType))
                    {
                        if (!string.IsNullOrEmpty(currentProductType))
                        {
                            productType = currentProductType;
                        }
                    }
                    this.SaveLayoutToStream(productType);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Sorting and grouping are turned off on every master column each time the grid menu
        /// opens (master or detail view), as the research watches' grid menus do.
        /// </summary>
        private void TableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                // This walks gridView.Grid, the main grid's columns, whichever view raised the
                // menu.
                foreach (var column in gridView.Grid.Columns)
                {
                    column.AllowSorting = DevExpress.Utils.DefaultBoolean.False;
                    column.AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in TableView_ShowGridMenu : " + ex.Message);
            }
        }
    }
}
