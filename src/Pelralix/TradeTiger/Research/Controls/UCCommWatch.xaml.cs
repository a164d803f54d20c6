/*
 * Shows research calls in a DevExpress grid, one product per selector tab, and turns grid clicks
 * and context-menu choices into events for the hosting window. A tab change runs
 * SwitchProductType. It caches the outgoing tab's column layout when that layout was edited, binds
 * gridControl to the matching ResearchMaster collection, rebuilds headers, visibility and
 * templates, restores any cached layout and reapplies the status filter remembered in
 * _cboStausValue. Menu handlers find the clicked grid through the menu's PlacementTarget, so the
 * shared main-grid menu and the XAML menus of detail grids run through the same code. They read
 * currentProductType to choose between simple and advanced call handling. Column watchers set
 * layoutAutoSave, gridControl_LayoutUpdated clears it after each reload, and snapshots stay in the
 * static _layoutStreamlist until SaveCommWatchLayout writes them to files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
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
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.Tools;
using CustomMessageBoxControl = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;


namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCCommWatch
    {
        /// <summary>
        /// Shared context menu for the main grid, created once in the constructor, where all its
        /// item handlers are wired. SwitchProductType and gridControl_ContextMenuOpening then
        /// change its headers, icon and item visibility before each open, so its state always
        /// reflects the last product switch or the last open.
        /// </summary>
        private ResContextMenuControl _resCommContextMenu;

        /// <summary>
        /// Static, so cached column layouts per product type are shared by every instance of this
        /// control and survive recreating it. Keyed by the product tab header text.
        /// </summary>
        private static Dictionary<string, MemoryStream> _layoutStreamlist =
            new Dictionary<string, MemoryStream>();

        /// <summary>
        /// Remembers the status-filter choice per product tab, so switching back to a tab restores
        /// its last filter. Values are combo item strings such as "Open Calls".
        /// </summary>
        private Dictionary<string, string> _cboStausValue = new Dictionary<string, string>();

        /// <summary>
        /// The string argument is the name of the raising control, and AddScrip always passes
        /// "UCCommWatch". The list holds one watch item per collected row or sub-contract, and it
        /// is never empty when the event is raised.
        /// </summary>
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);

        /// <summary>
        /// Same shape as OnAddScripHandler. AddScrip picks between the two events only by the menu
        /// name it is given, not by which grid opened the menu.
        /// </summary>
        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);

        /// <summary>
        /// Receives the call to close and the unique research ids collected for it. The list can be
        /// empty, for example when a call's status matched neither status constant, so a subscriber
        /// sees the call object with no ids.
        /// </summary>
        public delegate void OnCloseCallHandler(AdvancedResearchCall e, List<string> lstResUnqID);

        /// <summary>
        /// The OrderEventArgs carry the trimmed scrip name, the scrip code and Constants.FNO, built
        /// by OnAddGraphView.
        /// </summary>
        public delegate void OnGraphViewHandler(object sender, OrderEventArgs e);

        /// <summary>
        /// Built by OnAddMarketDepth with the same three values as the graph view event, and raised
        /// from single clicks on grid rows.
        /// </summary>
        public delegate void OnMarketDepthHandler(object sender, OrderEventArgs e);

        /// <summary>
        /// Takes no arguments; the control only relays the selector's own OnOpenLink through
        /// UCControlSelector_OnOpenLink.
        /// </summary>
        public delegate void OnOpenLinkHandler();

        /// <summary>
        /// ProceedUpdateCall raises this only for a non-null call whose ResearchDataList has at
        /// least one entry.
        /// </summary>
        public delegate void OnUpdateCallHandler(AdvancedResearchCall e);

        /// <summary>
        /// Detail TableView captured by TableView_Initialized. It is null until a detail view
        /// initializes, and only the latest initialized detail view is kept, so ApplyViewStyles
        /// restyles that one view and no earlier ones.
        /// </summary>
        private TableView gridView_Advance;

        /// <summary>
        /// Holds the stream last used by RestoreColumnLayout or ColumnLayoutAutoSave. The same
        /// object is also stored in _layoutStreamlist, so this field is just a second reference to
        /// a cache entry, not a separate copy.
        /// </summary>
        private MemoryStream oMemoryStream;
        /// <summary>
        /// Attached boolean registered under the name "Expanded" with a default of true. It is read
        /// and written only through GetExpanded and SetExpanded.
        /// </summary>
        public static readonly DependencyProperty ExpanderProperty = DependencyProperty.RegisterAttached(
            "Expanded", typeof(bool), typeof(UCCommWatch),
            new FrameworkPropertyMetadata(true));


        /// <summary>
        /// Set when a watched column's width or visibility changes. Cleared after the first layout
        /// pass following a data load, so only user changes trigger a snapshot.
        /// </summary>
        private bool layoutAutoSave;

        /// <summary>
        /// Last constructed instance, exposed through Reference. A later construction overwrites
        /// it.
        /// </summary>
        private static UCCommWatch ucReference;

        /// <summary>
        /// Wires the shared menu, the tab selector and Loaded once per instance, then publishes the
        /// instance through Reference. Any exception after InitializeComponent is logged, so
        /// construction does not throw, but the handlers after the failing line stay unwired.
        /// </summary>
        public UCCommWatch()
        {
            InitializeComponent();
            try
            {
                _resCommContextMenu = new ResContextMenuControl();
                _resCommContextMenu.mnuItemActOnCall.Click += mnuItemActOnCall_Click;
                _resCommContextMenu.mnuItemUpdateCall.Click += mnuItemUpdateCall_Click;
                _resCommContextMenu.mnuItemCloseCall.Click += mnuItemCloseCall_Click;
                _resCommContextMenu.mnuAddScrip.Click += mnuAddScrip_Click;
                _resCommContextMenu.mnuAddAllScrip.Click += mnuAddAllScrip_Click;
                _resCommContextMenu.mnuSaveLayout.Click += mnuSaveLayout_Click;
                _resCommContextMenu.mnuRemoveLayout.Click += mnuRemoveLayout_Click;
                _resCommContextMenu.mnuItemSaveReport.Click += mnuItemSaveReport_Click;
                // Every tab change goes through tbcTabControl_SelectionChanged, which is the only
                // path that reloads the grid for a new product.
                cmnControlSelector.tbcMarketInfo.SelectionChanged += tbcTabControl_SelectionChanged;
                cmnControlSelector.OnOpenLink += UCControlSelector_OnOpenLink;
                // The main grid uses the shared menu built in code, replacing the one in XAML. The
                // detail grids in the template keep their own XAML menu, which is why handlers
                // must check which grid opened the menu.
                gridControl.ContextMenu = _resCommContextMenu.cmResearch;
                // Loaded selects the first tab, and that selection raises the first tab change and
                // so the first data load.
                Loaded += UCCommWatch_Loaded;
                // Must run after InitializeComponent, because gridView is created by it.
                HideGridMenu(gridView, false);
                // Assigned last, so Reference never points at an instance whose wiring above threw
                // part way.
                ucReference = this;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "constructor--" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Raised by AddScrip only when the menu name is exactly "mnuAddAllScripAdvance", which the
        /// two advance handlers pass.
        /// </summary>
        public event OnAddScripHandler OnAddScrip;

        /// <summary>
        /// Raised by AddScrip for every other menu name, which includes both main-grid add
        /// handlers.
        /// </summary>
        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary;

        /// <summary>
        /// Raised from single clicks on simple-call rows in the main grid and on rows of grids
        /// named gridControlDetail.
        /// </summary>
        public event OnMarketDepthHandler OnMarketDepth;

        /// <summary>
        /// Raised from double clicks on main or detail rows, after the clicked row has been focused
        /// and selected.
        /// </summary>
        public event OnGraphViewHandler OnGraphView;

        /// <summary>
        /// Subscribers get the call as resolved by mnuItemUpdateCall_Click, which may be the parent
        /// of a clicked detail row.
        /// </summary>
        public event OnUpdateCallHandler OnUpdateCall;

        /// <summary>
        /// Raised through ProceedCloseCall, which adds no checks of its own before invoking it.
        /// </summary>
        public event OnCloseCallHandler OnCloseCall;

        public event OnOpenLinkHandler OnOpenLink;

        /// <summary>
        /// Writes the attached Expanded value. Exceptions, such as one from a null element, are
        /// logged through GeneralEvents rather than raised, so a failed write leaves the old value
        /// and no error reaches the caller.
        /// </summary>
        public static void SetExpanded(DependencyObject element, bool value)
        {
            try
            {
                element.SetValue(ExpanderProperty, value);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnWriteToFile(MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the element cannot be read, for example when it
        /// is null.
        /// </summary>
        public static bool GetExpanded(DependencyObject element)
        {
            try
            {
                return (bool)element.GetValue(ExpanderProperty);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Static access to the last constructed instance; it stays null until some constructor
        /// finishes its try block.
        /// </summary>
        public static UCCommWatch Reference
        {
            get { return ucReference; }
        }

        /// <summary>
        /// Runs each time Loaded is raised, so every load reselects the first tab and resets the
        /// status combo to its first item.
        /// </summary>
        private void UCCommWatch_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selecting the first tab raises SelectionChanged, which loads the grid. The combo
                // reset runs afterwards, while currentProductType is already set.
                cmnControlSelector.tbcMarketInfo.SelectedIndex = 0;
                // When the combo already shows index 0 no change event fires. Otherwise
                // cboStatus_SelectionChanged overwrites the current tab's remembered filter with
                // the first combo item and clears the filter.
                cboStatus.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|UCCommWatch_Loaded|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Relays the selector's open-link request to this control's subscribers; with no
        /// subscriber nothing happens.
        /// </summary>
        private void UCControlSelector_OnOpenLink()
        {
            if (OnOpenLink != null)
                OnOpenLink();
        }

        /// <summary>
        /// SwitchProductType may be queued onto the UI thread. In that case SetActOnCallStatus runs
        /// before the switch and sees the previous product type.
        /// </summary>
        private void tbcTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The dispatcher check compares threads; from any thread other than the UI thread
                // the switch is queued at Normal priority instead of run inline.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(SwitchProductType));
                }
                else
                {
                    SwitchProductType();
                }
                // Runs in both branches, whether the switch above ran inline or was only queued.
                SetActOnCallStatus(currentProductType);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|tbcTabControl_SelectionChanged|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Order matters here. The old product's layout is cached before currentProductType
        /// changes. Columns are rebuilt and defaults applied before RestoreColumnLayout, so a
        /// cached layout overrides the defaults. Templates come last so the restored layout does
        /// not drop them.
        /// </summary>
        private void SwitchProductType()
        {
            // Before the first tab has been shown currentProductType is empty, so there is no
            // outgoing layout to keep.
            if (!string.IsNullOrEmpty(currentProductType))
            {
                // Only a layout changed since its last load is snapshotted. A tab the user did not
                // touch keeps its earlier cache entry, or has none.
                if (layoutAutoSave)
                {
                    ColumnLayoutAutoSave(currentProductType);
                }
            }
            // The product key is the text of the second child of the selected tab header's
            // StackPanel. That key chooses the data source, the remembered filter, the layout
            // cache entry and layout file names. A header of any other shape throws an invalid
            // cast or index exception here.
            currentProductType =
      ((TextBlock)((StackPanel)((TabItem)cmnControlSelector.tbcMarketInfo.SelectedItem).Header).Children[1]).Text;

            // Only FUTCOMM hides Close Call on the shared menu. Both branches set the same header.
            if (currentProductType == Constants.FUTCOMM)
            {
                _resCommContextMenu.mnuItemUpdateCall.Header = "Update Call";
                _resCommContextMenu.mnuItemCloseCall.Visibility = Visibility.Collapsed;
            }
            else
            {
                _resCommContextMenu.mnuItemUpdateCall.Header = "Update Call";
                _resCommContextMenu.mnuItemCloseCall.Visibility = Visibility.Visible;
            }
            // Setting SelectedIndex raises cboStatus_SelectionChanged when the index changes, and
            // currentProductType is already the new product, so that handler writes the same value
            // back and sets the filter once before the reload below.
            if (_cboStausValue.ContainsKey(currentProductType))
            {
                cboStatus.SelectedIndex = cboStatus.Items.IndexOf(_cboStausValue[currentProductType]);
            }
            else
            {
                // The first visit to a product defaults to the unfiltered "Open Calls" view.
                _cboStausValue.Add(currentProductType, "Open Calls");
                // When the combo already sits at index 0 no change event fires, so the dictionary
                // entry added above is what the filter step at the end of this method reads.
                cboStatus.SelectedIndex = 0;
            }
            // The same monitor is taken in SetGridItemsSource. The lock is reentrant, so on the UI
            // thread it only serializes against other threads that lock on the grid.
            lock (gridControl)
            {
                // Clearing the columns lets the grid generate a fresh set for the new row type
                // once the new items source is bound.
                gridControl.Columns.Clear();
                foreach (GridColumn gridColumn in gridControl.Columns)
                {
                    gridControl.ClearColumnFilter(gridColumn.FieldName);
                }
            }
            // SwitchProductType runs on the UI thread, so LoadGridData takes its inline branch and
            // binds the new source before the appearance and column steps below.
            LoadGridData();
            GridAppearanceSettings(gridView);
            UpdateAppearence();
            SetDefaultSortingPositions();
            RestoreColumnLayout();
            ApplyColumnTemplates();
            // Reapplies the remembered filter, because replacing the items source and columns
            // resets the grid's view state. "Open Calls" means no filter at all. Any other value
            // than Open is treated as ActedOn.
            string strStatus = _cboStausValue[currentProductType];
            // The stored value is upper-cased before comparing, so the combo text "Open Calls"
            // matches "OPEN CALLS" and the grid shows every row.
            if (strStatus.ToUpper() == "OPEN CALLS")
            {
                gridControl.FilterCriteria = null;
            }
            else if (strStatus.ToUpper() == Constants.EXEC_STATUS_R)
            {
                gridControl.FilterCriteria = null;
                gridControl.FilterCriteria = CriteriaOperator.Parse("[CallStatus] = 'OPEN'");
            }
            else
            {
                gridControl.FilterCriteria = null;
                gridControl.FilterCriteria = CriteriaOperator.Parse("[CallStatus] = 'ACTEDON'");
            }
        }

        /// <summary>
        /// Moves focus to the selector control whose header text equals the product type. If
        /// neither matches, nothing happens.
        /// </summary>
        private void SetActOnCallStatus(string contractType)
        {
            try
            {
                // Header.ToString() throws on a null selector Header; the catch below logs it and
                // no focus change happens.
                if (contractType == cmnControlSelector.ucSimpleCallAdvancedCallSelectControl.Header.ToString())
                {
                    cmnControlSelector.ucSimpleCallAdvancedCallSelectControl.Focus();
                }
                else if (contractType == cmnControlSelector.ucAdvancedCallControlSelect.Header.ToString())
                {
                    cmnControlSelector.ucAdvancedCallControlSelect.Focus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|SetActOnCallStatus|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        #region " Column Helpers "

        /// <summary>
        /// Also removes each column from the column chooser, so users cannot bring hidden fields
        /// back; ShowColumn is the helper that puts a column back.
        /// </summary>
        private static void HideAllColumns(GridControl grid)
        {
            for (int index = 0; index < grid.Columns.Count; index++)
            {
                grid.Columns[index].ShowInColumnChooser = false;
                grid.Columns[index].Visible = false;
            }
        }

        /// <summary>
        /// Names the current row type lacks are skipped, so one list can serve every product.
        /// </summary>
        private static void HideColumns(GridControl grid, params string[] fieldNames)
        {
            foreach (string fieldName in fieldNames)
            {
                GridColumn column = grid.Columns[fieldName];
                if (column != null)
                {
                    column.ShowInColumnChooser = false;
                    column.Visible = false;
                }
            }
        }

        /// <summary>
        /// Also puts the column back into the column chooser, undoing HideColumns or
        /// HideAllColumns.
        /// </summary>
        private static void ShowColumn(GridControl grid, string fieldName, int visibleIndex)
        {
            GridColumn column = grid.Columns[fieldName];
            if (column != null)
            {
                column.ShowInColumnChooser = true;
                column.Visible = true;
                column.VisibleIndex = visibleIndex;
            }
        }

        /// <summary>
        /// A missing column is skipped, like in the other helpers, so headers can be set for fields
        /// only some products have.
        /// </summary>
        private static void SetColumnHeader(GridControl grid, string fieldName, string header)
        {
            GridColumn column = grid.Columns[fieldName];
            if (column != null)
            {
                column.Header = header;
            }
        }

        /// <summary>
        /// Names the row type lacks are skipped. The alignment is written through the column's
        /// EditSettings, so it applies to the column's editor rather than the header.
        /// </summary>
        private static void AlignColumns(GridControl grid, EditSettingsHorizontalAlignment alignment, params string[] fieldNames)
        {
            foreach (string fieldName in fieldNames)
            {
                GridColumn column = grid.Columns[fieldName];
                if (column != null)
                {
                    column.EditSettings.HorizontalContentAlignment = alignment;
                }
            }
        }

        /// <summary>
        /// ScripName is the trimmed symbol, while Symbol keeps the raw value. Both overloads copy
        /// the same four fields.
        /// </summary>
        private static MarketWatchItem CreateMarketWatchItem(SimpleResearchCall simpleResearchCall)
        {
            var marketWatchItem = new MarketWatchItem();
            marketWatchItem.Symbol = simpleResearchCall.ScripName;
            // Trim throws on a null ScripName, so a row without a name fails here and the caller's
            // catch decides what happens to the rest.
            marketWatchItem.ScripName = simpleResearchCall.ScripName.Trim();
            marketWatchItem.Exchange = simpleResearchCall.Exchange;
            marketWatchItem.ScripCode = simpleResearchCall.ScripCode;
            return marketWatchItem;
        }

        private static MarketWatchItem CreateMarketWatchItem(ResearchCallBaseData researchCall)
        {
            var marketWatchItem = new MarketWatchItem();
            marketWatchItem.Symbol = researchCall.ScripName;
            marketWatchItem.ScripName = researchCall.ScripName.Trim();
            marketWatchItem.Exchange = researchCall.Exchange;
            marketWatchItem.ScripCode = researchCall.ScripCode;
            return marketWatchItem;
        }

        #endregion

        /// <summary>
        /// Returns true only when the layout file existed and was restored. The path is application
        /// dir, then layouts folder, then the given name, concatenated without separators, so the
        /// folder string must carry them.
        /// </summary>
        public static bool RestoreLayout(string ResearchLayout, GridControl grid)
        {
            bool status = false;
            try
            {
                StringBuilder settingLayoutPath = Helper.GetStringBuilder()
                    .Append(Constants.DAL.AppPath)
                    .Append(FoldersPath.Reference.LayoutsFolder)
                    .Append(ResearchLayout);

                // A missing file is a normal outcome and returns false without logging; only read
                // or parse failures reach the catch.
                if (File.Exists(settingLayoutPath.ToString()))
                {
                    grid.RestoreLayoutFromXml(settingLayoutPath.ToString());
                    status = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile("UCCommWatch|RestoreLayout", ex);
            }
            return status;
        }

        #region  RightClickConText Menu Functions

        /// <summary>
        /// Builds the close request from the single selected row. The grid that owns the menu
        /// decides the source. For a detail grid it is that grid's own view; otherwise it is the
        /// main gridView. ActedOn calls stop with a warning. Any other status falls through and
        /// sends an empty call with no ids.
        /// </summary>
        private void mnuItemCloseCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tests the main grid even when a detail grid opened the menu, so an empty master
                // view blocks closing from any grid.
                if (gridControl.VisibleRowCount == 0)
                {
                    return;
                }
                AdvancedResearchCall advancedResearchCall = new AdvancedResearchCall();

                List<string> lstUnqResearchID = new List<string>();

                MenuItem menuItem = sender as MenuItem;
                if (menuItem == null)
                {
                    return;
                }
                ContextMenu cm = menuItem.Parent as ContextMenu;
                if (cm == null)
                {
                    return;
                }
                // The grid comes from the menu's PlacementTarget, which is how this handler tells
                // the shared main-grid menu from a detail grid's XAML menu.
                GridControl grid = cm.PlacementTarget as GridControl;
                if (grid == null)
                {
                    return;
                }
                int[] selectedRows;
                // Detail grids are recognized only by the name "gridControlDetail". Their
                // selection comes from their own TableView, while the main grid's selection comes
                // from gridView.
                if (grid.Name == "gridControlDetail")
                {
                    selectedRows = ((TableView)grid.View).GetSelectedRowHandles();
                }
                else
                {
                    selectedRows = gridView.GetSelectedRowHandles();
                }

                // Closing works on exactly one row. Zero or multiple selections do nothing.
                if (selectedRows.Length != 1)
                {
                    return;
                }
                // Simple calls are always read from gridControl with the selected handle,
                // whichever grid opened the menu.
                if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                {
                    var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                    // An EXEC_STATUS_R simple call is wrapped in an AdvancedResearchCall so both
                    // call types reach OnCloseCall in one shape, with its own unique id as the
                    // only entry.
                    if (simpleResearchCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                    {
                        advancedResearchCall = new AdvancedResearchCall(simpleResearchCall);
                        lstUnqResearchID.Add(simpleResearchCall.ResearchUniqueID);
                    }
                    else if (simpleResearchCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                    {
                        ShowRecertifiedCallMessage();
                        return;
                    }
                }
                else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                {
                    if (grid.Name == "gridControlDetail")
                    {
                        var selectedCall = (ResearchCallBaseData)grid.GetRow(selectedRows[0]);
                        string uid = selectedCall.ResearchUniqueID;
                        // The parent call id is the part of the sub-call id before the first "F".
                        // For "C123F2" it is "C123". An id without "F" makes IndexOf return -1 and
                        // Substring throw. The exception is logged and nothing is sent.
                        uid = uid.Substring(0, uid.IndexOf("F")).ToUpper().Trim();
                        IEnumerable<AdvancedResearchCall> subCallsarc = null;
                        if (currentProductType == Constants.FUTCOMM)
                        {
                            // Matches the spread calls whose MasterResearchID, upper-cased and
                            // trimmed, equals the prefix computed above.
                            subCallsarc = ResearchMaster.OBJResearchMasterHolder.objResInterCommSpread.LstResearchCalls.Where(x => x.MasterResearchID.ToUpper().Trim() == uid);
                        }
                        AdvancedResearchCall researchCall = null;
                        if (subCallsarc.Count() > 0)
                        {
                            // If several parent calls share the prefix, only the first match is
                            // used.
                            researchCall = subCallsarc.ElementAt(0);
                        }
                        if (researchCall == null)
                        {
                            return;
                        }

                        // The matched spread row is replaced by its ParentObject. Status checks
                        // and sub-contract lists come from the parent.
                        advancedResearchCall = researchCall;
                        if (advancedResearchCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                        {
                            if (currentProductType == Constants.FUTCOMM)
                            {
                                // For FUTCOMM every sub-contract id is collected, whatever status
                                // each sub-contract itself has.
                                foreach (ResearchCallBaseData oSubContracts in advancedResearchCall.ResearchDataList)
                                {
                                    // Copies CallStatus into Status on each sub-contract before
                                    // its id is collected for closing.
                                    oSubContracts.CallStatus = oSubContracts.CallStatus;
                                    lstUnqResearchID.Add(oSubContracts.ResearchUniqueID);
                                }
                            }
                            else
                            {
                                // Other products read the detail selection again and close only
                                // that one sub-contract.
                                int[] selectedRowsinner = ((TableView)grid.View).GetSelectedRowHandles();
                                if (selectedRowsinner.Length != 1)
                                {
                                    return;
                                }
                                var advancedCall = (ResearchCallBaseData)grid.GetRow(selectedRowsinner[0]);
                                if (advancedCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                                {
                                    advancedCall.CallStatus = advancedCall.CallStatus;
                                    lstUnqResearchID.Add(advancedCall.ResearchUniqueID);
                                }
                                else if (advancedCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                                {
                                    ShowRecertifiedCallMessage();
                                    return;
                                }
                            }
                        }
                        else if (advancedResearchCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                        {
                            ShowRecertifiedCallMessage();
                            return;
                        }
                    }
                    else
                    {
                        // Main-grid rows are AdvancedResearchCall objects themselves, so no parent
                        // lookup is needed here.
                        advancedResearchCall = (AdvancedResearchCall)grid.GetRow(selectedRows[0]);
                        if (advancedResearchCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                        {
                            if (currentProductType == Constants.FUTCOMM)
                            {
                                foreach (ResearchCallBaseData oSubContracts in advancedResearchCall.ResearchDataList)
                                {
                                    oSubContracts.CallStatus = oSubContracts.CallStatus;
                                    lstUnqResearchID.Add(oSubContracts.ResearchUniqueID);
                                }
                            }
                            else if (grid.View.IsRootView)
                            {
                                // On the root view only sub-contracts still at EXEC_STATUS_R are
                                // collected. For example, a call whose three sub-contracts are at
                                // R, N and R yields two ids, and the N one stays open.
                                foreach (ResearchCallBaseData oSubContracts in advancedResearchCall.ResearchDataList)
                                {
                                    oSubContracts.CallStatus = oSubContracts.CallStatus;
                                    if (oSubContracts.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                                        lstUnqResearchID.Add(oSubContracts.ResearchUniqueID);
                                }
                            }
                            else
                            {
                                // A non-root view reads its own selection a second time and works
                                // on exactly one sub-contract.
                                int[] selectedRowsinner = ((TableView)grid.View).GetSelectedRowHandles();
                                if (selectedRowsinner.Length != 1)
                                {
                                    return;
                                }
                                var advancedCall = (ResearchCallBaseData)grid.GetRow(selectedRowsinner[0]);
                                if (advancedCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                                {
                                    advancedCall.CallStatus = advancedCall.CallStatus;
                                    lstUnqResearchID.Add(advancedCall.ResearchUniqueID);
                                }
                                else if (advancedCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                                {
                                    ShowRecertifiedCallMessage();
                                    return;
                                }
                            }
                        }
                        else if (advancedResearchCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                        {
                            ShowRecertifiedCallMessage();
                            return;
                        }
                    }
                }
                // Raised for every path that did not return early, even when lstUnqResearchID is
                // empty.
                ProceedCloseCall(advancedResearchCall, lstUnqResearchID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|mnuItemCloseCall_Click|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Shared warning for the close and update paths, shown whenever the selected call or
        /// sub-contract has EXEC_STATUS_N. The caller returns right after it, so no event is
        /// raised.
        /// </summary>
        private static void ShowRecertifiedCallMessage()
        {
            CustomMessageBoxControl.Show("Re certified call cannot be updated or closed.",
                Constants.MessageBoxTitle,
                CustomMessageBoxControl.MessageBoxButton.OK,
                CustomMessageBoxControl.MessageBoxIcon.Warning,
                CustomMessageBoxControl.SetButtonFocus.None);
        }

        /// <summary>
        /// Resolves the call to update from the single selected row. ActedOn calls are refused with
        /// a warning. ProceedUpdateCall then drops calls with no sub-contracts.
        /// </summary>
        private void mnuItemUpdateCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // As in closing, an empty main grid blocks updating from any grid.
                if (gridControl.VisibleRowCount == 0)
                {
                    return;
                }
                MenuItem menuItem = sender as MenuItem;
                if (menuItem == null)
                {
                    return;
                }
                ContextMenu cm = menuItem.Parent as ContextMenu;
                if (cm == null)
                {
                    return;
                }
                GridControl grid = cm.PlacementTarget as GridControl;
                if (grid == null)
                {
                    return;
                }
                int[] selectedRows;

                if (grid.Name == "gridControlDetail")
                {
                    selectedRows = ((TableView)grid.View).GetSelectedRowHandles();
                }
                else
                {
                    selectedRows = gridView.GetSelectedRowHandles();
                }


                AdvancedResearchCall advancedResearchCall = new AdvancedResearchCall();

                // Zero or several selected rows leave the handler without raising anything.
                if (selectedRows.Length == 1)
                {
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                        if (simpleResearchCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_R)
                        {
                            // A simple call with any status other than the two constants still
                            // reaches ProceedUpdateCall as a new AdvancedResearchCall, which that
                            // method drops unless its ResearchDataList has entries.
                            advancedResearchCall = new AdvancedResearchCall(simpleResearchCall);
                        }
                        else if (simpleResearchCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                        {
                            ShowRecertifiedCallMessage();
                            return;
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        if (grid.Name == "gridControlDetail")
                        {
                            // Uses the detail grid's first row, not the selected one, only to find
                            // the parent call. Any row of a detail grid shares the same parent id
                            // prefix.
                            var firstCall = (ResearchCallBaseData)grid.GetRow(0);
                            string uid = firstCall.ResearchUniqueID;
                            // The part before the first "F" is the parent id, the same rule the
                            // close handler uses.
                            uid = uid.Substring(0, uid.IndexOf("F")).ToUpper().Trim();
                            IEnumerable<AdvancedResearchCall> subCallsarc = null;
                            if (currentProductType == Constants.FUTCOMM)
                            {
                                subCallsarc = ResearchMaster.OBJResearchMasterHolder.objResInterCommSpread.LstResearchCalls.Where(x => x.MasterResearchID.ToUpper().Trim() == uid);
                            }
                            if (subCallsarc.Count() > 0)
                            {
                                // Only the first parent match is used, and only EXEC_STATUS_N
                                // refuses the update; any other status goes on to
                                // ProceedUpdateCall.
                                advancedResearchCall = subCallsarc.ElementAt(0);
                                if (advancedResearchCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                                {
                                    ShowRecertifiedCallMessage();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Main-grid rows are updated as whole parent calls, never as single
                            // sub-contracts.
                            advancedResearchCall = (AdvancedResearchCall)grid.GetRow(selectedRows[0]);
                            if (advancedResearchCall.Status.ToUpper().Trim() == Constants.EXEC_STATUS_N)
                            {
                                ShowRecertifiedCallMessage();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A product that is neither simple nor advanced does nothing.
                        return;
                    }
                    ProceedUpdateCall(advancedResearchCall);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|mnuItemUpdateCall_Click|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        #endregion

        #region " Right Click Context Menu for Selected Row in Grid "

        /// <summary>
        /// Exports the grid that opened the menu. The file extension picks the format: .xlsx, .csv,
        /// otherwise XLS. The output folder is created first so the dialog can start in it.
        /// </summary>
        private void mnuItemSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The folder is created before the grid is resolved, so it exists even if the user
                // cancels the dialog.
                var dir = new DirectoryInfo(FoldersPath.Reference.ExportToExcelFolderPath);

                if (!dir.Exists)
                {
                    dir.Create();
                }

                MenuItem menuItem = sender as MenuItem;
                if (menuItem == null)
                {
                    return;
                }
                ContextMenu cm = menuItem.Parent as ContextMenu;
                if (cm == null)
                {
                    return;
                }
                GridControl grid = cm.PlacementTarget as GridControl;
                if (grid == null)
                {
                    return;
                }

                var dialog = new System.Windows.Forms.SaveFileDialog();

                // CALL_ACTUAL_REPORT supplies the dialog filter, which sets the file types the
                // user is offered.
                dialog.Filter = Constants.CALL_ACTUAL_REPORT;
                dialog.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;
                // For example, LOGIN + "Intraday" + "_" + "05032024_101500". The time part uses
                // ExchangeTime in ddMMyyyy_HHmmss format.
                dialog.FileName = Constants.LOGIN + currentProductType + Constants.UNDERSCORE +
                                  Constants.ExchangeTime.ToString("ddMMyyyy_HHmmss");
                dialog.DefaultExt = Constants.Excelextension;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GeneralEvents.Reference.OnWriteToFile(this, "Actual Calls Report Creation Started");
                    // IndexOf is case-sensitive and needs the text after the first character. So
                    // "Report.XLSX" matches neither ".xlsx" nor ".csv" and is written by the XLS
                    // branch below.
                    if (dialog.FileName.IndexOf(".xlsx") > 0)
                    {
                        if (grid.Name == "gridControlDetail")
                        {
                            var view = grid.View as TableView;
                            if (view != null)
                            {
                                view.ExportToXlsx(dialog.FileName);
                            }
                        }
                        else
                        {
                            gridView.ExportToXlsx(dialog.FileName);
                        }
                    }
                    else if (dialog.FileName.IndexOf(".csv") > 0)
                    {
                        if (grid.Name == "gridControlDetail")
                        {
                            var view = grid.View as TableView;
                            if (view != null)
                            {
                                // CSV output uses an explicit comma separator in both the detail
                                // and main branches.
                                view.ExportToCsv(dialog.FileName, new CsvExportOptions(","));
                            }
                        }
                        else
                        {
                            gridView.ExportToCsv(dialog.FileName, new CsvExportOptions(","));
                        }
                    }
                    else if (grid.Name == "gridControlDetail")
                    {
                        var view = grid.View as TableView;
                        if (view != null)
                        {
                            // The XLS export switches AutoWidth off so columns keep their widths
                            // in the file. The layout is saved first and restored afterwards,
                            // because the restore can drop the column templates, so they are
                            // applied again.
                            using (MemoryStream layoutStream = new MemoryStream())
                            {
                                grid.SaveLayoutToStream(layoutStream);
                                // Rewound so RestoreLayoutFromStream below reads the saved layout
                                // from its start.
                                layoutStream.Seek(0, SeekOrigin.Begin);
                                view.AutoWidth = false;
                                var exportOptions = new XlsExportOptions();
                                exportOptions.ShowGridLines = true;
                                view.ExportToXls(dialog.FileName, exportOptions);
                                CustomMessageBoxControl.Show("File Saved Successfully.", Constants.MessageBoxTitle,
                                    CustomMessageBoxControl.MessageBoxButton.OK, CustomMessageBoxControl.MessageBoxIcon.Information,
                                    CustomMessageBoxControl.SetButtonFocus.None);
                                view.AutoWidth = true;
                                grid.RestoreLayoutFromStream(layoutStream);
                                // ApplyDetailTemplates fills only empty template slots, so
                                // templates that survived the restore are kept as they are.
                                ApplyDetailTemplates(grid.View as GridViewBase);
                            }
                        }
                    }
                    else
                    {
                        using (MemoryStream layoutStream = new MemoryStream())
                        {
                            gridControl.SaveLayoutToStream(layoutStream);
                            layoutStream.Seek(0, SeekOrigin.Begin);
                            gridView.AutoWidth = false;
                            var exportOptions = new XlsExportOptions();
                            exportOptions.ShowGridLines = true;
                            gridView.ExportToXls(dialog.FileName, exportOptions);
                            CustomMessageBoxControl.Show("File Saved Successfully.", Constants.MessageBoxTitle,
                                CustomMessageBoxControl.MessageBoxButton.OK, CustomMessageBoxControl.MessageBoxIcon.Information,
                                CustomMessageBoxControl.SetButtonFocus.None);
                            gridView.AutoWidth = true;
                            gridControl.RestoreLayoutFromStream(layoutStream);
                            // The main grid is also repaired with ApplyDetailTemplates, which
                            // fills only empty LTP, ExpiredAfter and IsAct slots.
                            ApplyDetailTemplates(gridControl.View as GridViewBase);
                        }
                    }
                    GeneralEvents.Reference.OnWriteToFile(this, "Actual Calls Report Creation Done");
                    // Records the export in the UAT trail only after a file was written.
                    var objUAT = new UATResearch_Data(0);
                    objUAT.IsExport = true;
                    objUAT.ReportType = TTModules.Research;
                    UATLogger.Log(objUAT);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|mnuItemSaveReport_Click|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Only this menu name routes to OnAddScrip. Every other name, including the ones used by
        /// the main-grid handlers, goes to OnAddScripAdvMktSummary.
        /// </summary>
        private void mnuAddAllScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddScrip(true, "mnuAddAllScripAdvance", sender);
        }

        /// <summary>
        /// Single-row variant; it passes the same menu name as the all-rows variant, so it also
        /// routes to OnAddScrip.
        /// </summary>
        private void mnuAddScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddScrip(false, "mnuAddAllScripAdvance", sender);
        }

        /// <summary>
        /// Main-grid handler. It returns before resolving the grid when the master view is empty,
        /// and its menu name routes to OnAddScripAdvMktSummary.
        /// </summary>
        private void mnuAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0)
            {
                return;
            }
            AddScrip(true, "mnuAddAllScrip_Click", sender);
        }

        /// <summary>
        /// Passes the same menu name as mnuAddAllScrip_Click, so both main-grid adds raise
        /// OnAddScripAdvMktSummary.
        /// </summary>
        private void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0)
            {
                return;
            }
            AddScrip(false, "mnuAddAllScrip_Click", sender);
        }

        #endregion

        #region " Right Click Context Menu for Selected Row in Grid "

        private void mnuItemActOnCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // While the terminal is locked, the host is notified and no order is sent.
                if (Constants.IsTerminalLocked)
                {
                    NotifyProcessingComplete();
                    return;
                }


                if (gridControl.VisibleRowCount == 0)
                {
                    return;
                }
                // Reporting users can never act on a call.
                if (UserInfo.UserId != Constants.User.Reporting)
                {
                    MenuItem menuItem = sender as MenuItem;
                    if (menuItem == null)
                    {
                        return;
                    }
                    ContextMenu cm = menuItem.Parent as ContextMenu;
                    if (cm == null)
                    {
                        return;
                    }
                    GridControl grid = cm.PlacementTarget as GridControl;
                    if (grid == null)
                    {
                        return;
                    }
                    int[] selectedRows;

                    if (grid.Name == "gridControlDetail")
                        selectedRows = ((TableView)grid.View).GetSelectedRowHandles();
                    else
                        selectedRows = gridView.GetSelectedRowHandles();

                    // Exactly one selected row is needed; with zero or several nothing is sent.
                    if (selectedRows.Length == 1)
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // Simple calls are read from gridControl with the handle taken from
                            // whichever grid opened the menu.
                            var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                            SendOrderFromResearchCall(simpleResearchCall);
                        }
                        else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            if (grid.Name == "gridControlDetail")
                            {
                                // Detail rows go to the overload that also takes the product type.
                                // A row that is not ResearchCallBaseData arrives there as null
                                // because of the as cast.
                                var researchCall = grid.GetRow(selectedRows[0]) as ResearchCallBaseData;
                                SendOrderFromResearchCall(researchCall, currentProductType);
                            }
                            else
                            {
                                var advancedResearchCall = (AdvancedResearchCall)grid.GetRow(selectedRows[0]);
                                SendOrderFromResearchCall(advancedResearchCall);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|mnuItemActOnCall_Click|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        #endregion

        #region "[ Set Control Appearence Setting ]"

        /// <summary>
        /// Marshals SetGridItemsSource to the UI thread when called from another thread. When it is
        /// queued, the caller carries on before the grid is rebound.
        /// </summary>
        private void LoadGridData()
        {
            try
            {
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(SetGridItemsSource));
                }
                else
                {
                    SetGridItemsSource();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|LoadGridData|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Picks the data source by product tab text. An unknown product leaves the grid empty. The
        /// source is set to null first so columns regenerate for the new row type. The column
        /// watchers and the one-shot LayoutUpdated handler are attached after loading, so the load
        /// itself does not mark the layout dirty.
        /// </summary>
        private void SetGridItemsSource()
        {
            try
            {
                lock (gridControl)
                {
                    gridControl.ItemsSource = null;
                    string productType = currentProductType;
                    // A null product leaves the source null and the grid empty, but the watchers
                    // and the LayoutUpdated hook below are still attached.
                    if (productType != null)
                    {
                        // Product keys are compared by exact, case-sensitive text against the tab
                        // header text, so a tab whose text differs falls through every branch and
                        // shows no rows.
                        if (productType == "Intraday")
                        {
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResIntradayComm.ResearchCalls;
                        }
                        else if (productType == "Momentum")
                        {
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResMomentumComm.ResearchCalls;
                        }
                        else if (productType == "DTC")
                        {
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResCommDTC.ResearchCalls;
                        }
                        else if (productType == "Positional")
                        {
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResPositionalComm.ResearchCalls;
                        }
                        else if (productType == Constants.FUTCOMM)
                        {
                            gridControl.ItemsSource = ResearchMaster.OBJResearchMasterHolder.objResInterCommSpread.LstResearchCalls;
                        }
                    }
                    gridControl.RefreshData();
                    // Focus moves to the main view after each reload, whichever tab was clicked.
                    gridView.Focus();
                    // Attaches watchers to the columns that exist right after the rebind.
                    AttachColumnAutoSave();
                    // The handler removes itself after one pass, so each reload gets one reset of
                    // layoutAutoSave.
                    gridControl.LayoutUpdated += gridControl_LayoutUpdated;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|SetGridItemsSource|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Unlike ApplyColumnTemplates, this fills in only the template or style slots that are
        /// still empty. Resources are looked up from the main grid, because the detail grid lives
        /// in a DataTemplate.
        /// </summary>
        private void ApplyDetailTemplates(GridViewBase view)
        {
            try
            {
                if (view.Grid.Columns["LTP"] != null)
                {
                    if (view.Grid.Columns["LTP"].DisplayTemplate == null)
                    {
                        // TryFindResource returns null for a missing key, which leaves the slot
                        // empty.
                        var template = gridControl.TryFindResource("CustomHeaderClosedCalls") as ControlTemplate;
                        view.Grid.Columns["LTP"].DisplayTemplate = template;
                    }
                }
                if (view.Grid.Columns["ExpiredAfter"] != null)
                {
                    if (view.Grid.Columns["ExpiredAfter"].CellStyle == null)
                    {
                        var style = gridControl.TryFindResource("ExpiredAfterCellStyle") as Style;
                        view.Grid.Columns["ExpiredAfter"].CellStyle = style;
                    }
                }
                if (view.Grid.Columns["IsAct"] != null)
                {
                    if (view.Grid.Columns["IsAct"].DisplayTemplate == null)
                    {
                        var template = gridControl.TryFindResource("CustomHeaderForActiveCall") as ControlTemplate;
                        view.Grid.Columns["IsAct"].DisplayTemplate = template;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|SetGridItemsSource|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Assigns all three slots unconditionally, overwriting whatever a restored layout left. A
        /// missing resource sets the slot to null. SwitchProductType calls this after
        /// RestoreColumnLayout so the restored layout cannot leave the columns without templates.
        /// </summary>
        private void ApplyColumnTemplates()
        {
            try
            {
                var ltpTemplate = gridControl.TryFindResource("CustomHeaderClosedCalls") as ControlTemplate;
                if (gridControl.Columns["LTP"] != null)
                {
                    gridControl.Columns["LTP"].DisplayTemplate = ltpTemplate;
                }
                var expiredAfterStyle = gridControl.TryFindResource("ExpiredAfterCellStyle") as Style;
                if (gridControl.Columns["ExpiredAfter"] != null)
                {
                    gridControl.Columns["ExpiredAfter"].CellStyle = expiredAfterStyle;
                }
                var statusTemplate = gridControl.TryFindResource("StatusDisplayTemplate") as ControlTemplate;
                if (gridControl.Columns["Status"] != null)
                {
                    gridControl.Columns["Status"].DisplayTemplate = statusTemplate;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|ApplyColumnTemplates|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the focused row as a watch item, or null when nothing is focused or a cast
        /// fails. On the main view only simple calls are handled.
        /// </summary>
        public MarketWatchItem FetchResearchData()
        {
            MarketWatchItem marketWatchItem = null;
            try
            {
                var view = gridControl.View as GridViewBase;
                // The views are compared by reference. When the main grid's view is gridView, only
                // SIMPLECALL products produce an item.
                if (view == gridView)
                {
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        int rowHandle = gridView.FocusedRowHandle;
                        // Negative handles are not data rows, so nothing is created and null is
                        // returned.
                        if (rowHandle >= 0)
                        {
                            var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);
                            marketWatchItem = CreateMarketWatchItem(simpleResearchCall);
                        }
                    }
                }
                else if (view != null)
                {
                    // Any other view reads through gridControl.GetRow with that view's focused
                    // handle.
                    int rowHandle = view.FocusedRowHandle;
                    if (rowHandle >= 0)
                    {
                        var researchCall = (ResearchCallBaseData)gridControl.GetRow(rowHandle);
                        marketWatchItem = CreateMarketWatchItem(researchCall);
                    }
                }
            }
            catch
            {
                // Any failure, such as a row of another type or a null scrip name, yields null
                // instead of an exception.
                marketWatchItem = null;
            }
            return marketWatchItem;
        }

        /// <summary>
        /// Collects watch items from the grid that opened the menu. "All" means every visible row
        /// for simple calls and for detail grids. For advanced calls in the main grid, both modes
        /// take the sub-contracts of the selected parents. Nothing is raised when the list is
        /// empty.
        /// </summary>
        private void AddScrip(bool isAllScrips, string menuName, object sender)
        {
            try
            {
                List<MarketWatchItem> lstMarketWatchItems = new List<MarketWatchItem>();
                MenuItem menuItem = sender as MenuItem;
                if (menuItem == null)
                {
                    return;
                }
                ContextMenu cm = menuItem.Parent as ContextMenu;
                if (cm == null)
                {
                    return;
                }
                GridControl grid = cm.PlacementTarget as GridControl;
                if (grid == null)
                {
                    return;
                }
                if (isAllScrips)
                {
                    // Simple calls are always read from gridControl, whichever grid opened the
                    // menu.
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        // Each branch has its own catch. A row that fails stops the collecting,
                        // but items gathered before it are still raised below.
                        try
                        {
                            // Walking visible indexes skips filtered-out rows, and group rows are
                            // passed over because their handles are negative.
                            for (int visibleIndex = 0; visibleIndex < gridControl.VisibleRowCount; visibleIndex++)
                            {
                                int rowHandle = gridControl.GetRowHandleByVisibleIndex(visibleIndex);
                                if (rowHandle < 0) continue;
                                var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);
                                lstMarketWatchItems.Add(CreateMarketWatchItem(simpleResearchCall));
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnWriteToFile(this, "|AddScrip|" + ex.StackTrace + "|" + ex.Message);
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        try
                        {
                            // The main grid is recognized by its name "gridControl"; any other
                            // name is treated as a detail grid.
                            if (grid.Name == "gridControl")
                            {
                                // A selected parent with three sub-contracts adds three items, in
                                // ResearchDataList order.
                                foreach (int rowHandle in ((TableView)grid.View).GetSelectedRowHandles())
                                {
                                    foreach (ResearchCallBaseData oSubContracts in ((AdvancedResearchCall)grid.GetRow(rowHandle)).ResearchDataList)
                                    {
                                        lstMarketWatchItems.Add(CreateMarketWatchItem(oSubContracts));
                                    }
                                }
                            }
                            else
                            {
                                for (int visibleIndex = 0; visibleIndex < grid.VisibleRowCount; visibleIndex++)
                                {
                                    int rowHandle = grid.GetRowHandleByVisibleIndex(visibleIndex);
                                    if (rowHandle < 0) continue;
                                    var researchCall = (ResearchCallBaseData)grid.GetRow(rowHandle);
                                    lstMarketWatchItems.Add(CreateMarketWatchItem(researchCall));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnWriteToFile(this, "|AddScrip|" + ex.StackTrace + "|" + ex.Message);
                        }
                    }
                }
                else
                {
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        try
                        {
                            // The selection comes from gridView even when a detail grid opened the
                            // menu.
                            foreach (int rowHandle in gridView.GetSelectedRowHandles())
                            {
                                var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);
                                lstMarketWatchItems.Add(CreateMarketWatchItem(simpleResearchCall));
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnWriteToFile(this, "|AddScrip|" + ex.StackTrace + "|" + ex.Message);
                        }
                    }
                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        try
                        {
                            if (grid.Name == "gridControl")
                            {
                                foreach (int rowHandle in ((TableView)grid.View).GetSelectedRowHandles())
                                {
                                    foreach (ResearchCallBaseData oSubContracts in ((AdvancedResearchCall)grid.GetRow(rowHandle)).ResearchDataList)
                                    {
                                        lstMarketWatchItems.Add(CreateMarketWatchItem(oSubContracts));
                                    }
                                }
                            }
                            else
                            {
                                int[] selectedRows = ((TableView)grid.View).GetSelectedRowHandles();
                                // Single-add in a detail grid takes the first selected row. An
                                // empty selection throws and is logged.
                                var researchCall = (ResearchCallBaseData)grid.GetRow(selectedRows[0]);
                                lstMarketWatchItems.Add(CreateMarketWatchItem(researchCall));
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnWriteToFile(this, "|AddScrip|" + ex.StackTrace + "|" + ex.Message);
                        }
                    }
                }
                if (lstMarketWatchItems.Count > 0)
                {
                    // string.Equals compares ordinally and case-sensitively, so only the exact
                    // text "mnuAddAllScripAdvance" selects OnAddScrip.
                    if (string.Equals(menuName, "mnuAddAllScripAdvance"))
                    {
                        if (OnAddScrip != null)
                            OnAddScrip("UCCommWatch", lstMarketWatchItems);
                    }
                    else if (OnAddScripAdvMktSummary != null)
                    {
                        OnAddScripAdvMktSummary("UCCommWatch", lstMarketWatchItems);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|AddScrip|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Hides internal fields, names the headers and right-aligns the numeric columns. Columns a
        /// product lacks are skipped by the helpers.
        /// </summary>
        private void UpdateAppearence()
        {
            try
            {
                // SetDefaultSortingPositions runs next and hides every column before showing its
                // fixed set. So the headers and alignment set here last, while visibility is
                // decided there.
                HideColumns(gridControl, "IsAct", "ActiveOnname", "callStatus", "IsRead", "CreatedByname",
                    "CreatedTime", "CurrentScripID", "ViewID", "MaturityDate", "GraphValue", "InstrumentType",
                    "CallCategory", "DateRecall", "TimeRecall", "ExpiryNoOfDays", "Expiry", "IsCertRec",
                    "ReasonRecAmended", "Remarks", "CurrentPriceTime", "CurrentPriceDate", "CreateDate",
                    "ByAmountAmended", "MarginAmount", "tOM");

                SetColumnHeader(gridControl, "TargetValue1", "Target 1");
                SetColumnHeader(gridControl, "TargetValue2", "Target 2");
                SetColumnHeader(gridControl, "TargetValue3", "Target 3");
                AlignColumns(gridControl, EditSettingsHorizontalAlignment.Right, "TargetValue1", "TargetValue2", "LTP",
                    "TargetValue3", "LotSize", "EntryLowerVal", "NearContractCMP", "CurrentPnL", "NetPnL");
                AlignColumns(gridControl, EditSettingsHorizontalAlignment.Left, "CallDate");
                SetColumnHeader(gridControl, "CallDate", "Call Date");
                AlignColumns(gridControl, EditSettingsHorizontalAlignment.Right, "BooksInfo", "CurrentPrice",
                    "StopLossValue", "DTCrossValue");
                SetColumnHeader(gridControl, "StopLossValue", "Stop Loss");
                SetColumnHeader(gridControl, "DTCrossValue", "DTCross Value");
                SetColumnHeader(gridControl, "ExpiredAfter", "Life");
                SetColumnHeader(gridControl, "CallEntryPrice", "Entry Price");
                SetColumnHeader(gridControl, "EntryLowerVal", "Entry Range");

                if (gridControl.Columns["callID"] != null)
                {
                    // Newest calls first, when the row type has a callID column.
                    gridControl.SortInfo.ClearAndAddRange(new GridSortInfo("callID", ListSortDirection.Descending));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|UpdateAppearence|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Hides every column, then shows a fixed set in a fixed order. FUTCOMM returns early with
        /// its own spread columns, whose indexes start at 2.
        /// </summary>
        private void SetDefaultSortingPositions()
        {
            try
            {
                HideAllColumns(gridControl);
                // Whatever the product, everything is hidden first, so a column not named below
                // stays hidden and out of the chooser.
                if (currentProductType != null && currentProductType == Constants.FUTCOMM)
                {
                    SetColumnHeader(gridControl, "CurrentSymbol", "Symbol");
                    ShowColumn(gridControl, "CurrentSymbol", 2);
                    ShowColumn(gridControl, "NearContractExpiry", 3);
                    ShowColumn(gridControl, "CallType", 4);
                    SetColumnHeader(gridControl, "EntryPrice", "Entry Price");
                    ShowColumn(gridControl, "EntryPrice", 5);
                    ShowColumn(gridControl, "FarContractExpiry", 6);
                    ShowColumn(gridControl, "Status", 7);
                    return;
                }

                SetColumnHeader(gridControl, "CurrentSymbol", "Symbol");
                // Each column gets a fixed VisibleIndex in the order of the calls below. A column
                // the row type lacks is skipped and leaves its index unused.
                ShowColumn(gridControl, "CurrentSymbol", 0);
                ShowColumn(gridControl, "CallType", 1);
                ShowColumn(gridControl, "ModeOfCall", 2);
                ShowColumn(gridControl, "ExpiredAfter", 3);
                ShowColumn(gridControl, "Status", 4);
                ShowColumn(gridControl, "LTP", 5);
                ShowColumn(gridControl, "EntryLowerVal", 6);
                ShowColumn(gridControl, "TargetValue1", 7);
                ShowColumn(gridControl, "TargetValue2", 8);
                ShowColumn(gridControl, "TargetValue3", 9);
                // The EntryPrice header is set in both branches because the FUTCOMM branch returns
                // before reaching this point.
                SetColumnHeader(gridControl, "EntryPrice", "Entry Price");
                ShowColumn(gridControl, "EntryPrice", 10);
                ShowColumn(gridControl, "LotSize", 11);
                ShowColumn(gridControl, "StratagyType", 12);
                ShowColumn(gridControl, "CallDate", 13);
                ShowColumn(gridControl, "StopLossValue", 14);
                ShowColumn(gridControl, "DTCrossValue", 15);
                if (currentProductType == "Intraday")
                {
                    // Intraday rows hide CallType even though it was just shown.
                    HideColumns(gridControl, "CallType");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|SetDefaultSortingPositions|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Prepares a detail grid: everything is hidden, then headers and alignment are set.
        /// SetDetailColumnPositions decides what becomes visible.
        /// </summary>
        private void SetGridColumnSetting(GridControl grid)
        {
            try
            {
                HideAllColumns(grid);
                SetColumnHeader(grid, "TargetValue1", "Target 1");
                SetColumnHeader(grid, "TargetValue2", "Target 2");
                SetColumnHeader(grid, "TargetValue3", "Target 3");
                AlignColumns(grid, EditSettingsHorizontalAlignment.Right, "TargetValue1", "TargetValue2", "LTP",
                    "TargetValue3", "EntryLowerVal", "NearContractCMP", "CurrentPriceDate", "CurrentPnL", "NetPnL",
                    "CallDate", "BooksInfo", "CurrentPrice", "StopLossValue", "DTCrossValue", "LotSize",
                    "SignalActitvatedPrice", "MarginAmount", "FarContractCMP");
                SetColumnHeader(grid, "StopLossValue", "Stop Loss");
                SetColumnHeader(grid, "DTCrossValue", "DTCross Value");
                SetColumnHeader(grid, "ExpiredAfter", "Life");
                SetColumnHeader(grid, "Remarks", "Remarks");
                SetColumnHeader(grid, "MarginAmount", "Margin Amount");
                SetColumnHeader(grid, "FarContractCMP", "Far Contract CMP");
                SetColumnHeader(grid, "EntryLowerVal", "Entry Range");
                SetColumnHeader(grid, "StopLossValue", "Stop Loss");
                // IsGraph is titled Status here, and SetDetailColumnPositions gives IsAct the same
                // title for FUTCOMM.
                SetColumnHeader(grid, "IsGraph", "Status");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|SetGridColumnSetting|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Only FUTCOMM detail grids get visible columns. For other products every detail column
        /// stays hidden after SetGridColumnSetting. The index gaps (8 to 11, 11 to 15) leave room
        /// for columns placed later by a restored layout.
        /// </summary>
        private void SetDetailColumnPositions(GridControl grid)
        {
            try
            {
                if (currentProductType != null && currentProductType == Constants.FUTCOMM)
                {
                    ShowColumn(grid, "ModeOfCall", 0);
                    ShowColumn(grid, "ExpiredAfter", 1);
                    SetColumnHeader(grid, "ExpiredAfter", "Life");
                    ShowColumn(grid, "IsAct", 2);
                    // IsAct is shown under the Status header and gets its
                    // CustomHeaderForActiveCall template from ApplyDetailTemplates.
                    SetColumnHeader(grid, "IsAct", "Status");
                    SetColumnHeader(grid, "NearContractCMP", "Near Contract CMP");
                    ShowColumn(grid, "NearContractCMP", 3);
                    ShowColumn(grid, "LTP", 4);
                    ShowColumn(grid, "EntryLowerVal", 5);
                    SetColumnHeader(grid, "EntryLowerVal", "Entry Range");
                    ShowColumn(grid, "TargetValue1", 6);
                    ShowColumn(grid, "TargetValue2", 7);
                    ShowColumn(grid, "TargetValue3", 8);
                    ShowColumn(grid, "CallEntryPrice", 11);
                    ShowColumn(grid, "LotSize", 15);
                    ShowColumn(grid, "StratagyType", 16);
                    ShowColumn(grid, "StopLossValue", 17);
                    ShowColumn(grid, "DTCrossValue", 18);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|SetDetailColumnPositions|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Marshals ApplyViewStyles to the UI thread in the same way as LoadGridData. When it is
        /// queued, the view captured in the delegate is styled later.
        /// </summary>
        private void GridAppearanceSettings(TableView view)
        {
            try
            {
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        ApplyViewStyles(view);
                    });
                }
                else
                {
                    ApplyViewStyles(view);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|GridAppearanceSettings|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Resetting RowStyle to null first forces the style to be reapplied even when the same
        /// resource instance is found again. The detail view is styled only after
        /// TableView_Initialized has captured it.
        /// </summary>
        private void ApplyViewStyles(TableView view)
        {
            view.RowStyle = null;
            view.RowStyle = TryFindResource("SearchControlStyle") as Style;
            if (gridView_Advance != null)
            {
                gridView_Advance.RowStyle = null;
                gridView_Advance.RowStyle = TryFindResource("SearchControlStyle") as Style;
            }
        }

        /// <summary>
        /// Public entry that restyles the main view, and the captured detail view when there is
        /// one.
        /// </summary>
        public void SetGridAppearanceSettings()
        {
            try
            {
                GridAppearanceSettings(gridView);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|SetGridAppearanceSettings|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        #endregion

        #region " Switching Events "

        /// <summary>
        /// Raises market depth only for a non-empty symbol and a non-empty scrip code. A null
        /// symbol throws and is logged.
        /// </summary>
        private void OnAddMarketDepth(string symbol, string scripCode)
        {
            try
            {
                if (symbol.Length > 0)
                {
                    if (scripCode != null)
                    {
                        if (scripCode.Length > 0)
                        {
                            // The segment passed is always Constants.FNO, whatever the row's own
                            // Exchange value.
                            var oEvent = new OrderEventArgs(symbol, scripCode, Constants.FNO);
                            if (OnMarketDepth != null)
                                OnMarketDepth(this, oEvent);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|OnAddMarketDepth|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Same guards as OnAddMarketDepth: a non-empty symbol and scrip code, with a null symbol
        /// thrown and logged. It raises OnGraphView with Constants.FNO instead.
        /// </summary>
        private void OnAddGraphView(string symbol, string scripCode)
        {
            try
            {
                if (symbol.Length > 0)
                {
                    if (scripCode != null)
                    {
                        if (scripCode.Length > 0)
                        {
                            var oEvent = new OrderEventArgs(symbol, scripCode, Constants.FNO);
                            if (OnGraphView != null)
                                OnGraphView(this, oEvent);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|OnAddGraphView|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Raises OnCloseCall with no checks of its own. A subscriber exception is logged here and
        /// does not reach the menu handler.
        /// </summary>
        private void ProceedCloseCall(AdvancedResearchCall advancedResearchCall, List<string> lstUnqResearchID)
        {
            try
            {
                if (OnCloseCall != null)
                    OnCloseCall(advancedResearchCall, lstUnqResearchID);
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|ProceedCloseCall|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Checks in order for a null call, a null list and an empty list; only a call with at
        /// least one ResearchDataList entry reaches OnUpdateCall.
        /// </summary>
        private void ProceedUpdateCall(AdvancedResearchCall advancedResearchCall)
        {
            try
            {
                if (advancedResearchCall == null)
                {
                    return;
                }
                if (advancedResearchCall.ResearchDataList == null)
                {
                    return;
                }
                if (advancedResearchCall.ResearchDataList.Count < 1)
                {
                    return;
                }
                if (OnUpdateCall != null)
                    OnUpdateCall(advancedResearchCall);
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|ProceedUpdateCall|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                //-1 when user click on non row surfaces i.e. columnheader filterheader area of grid,so to 
                //determine whether user active row is header or content row of grid.
                TableViewHitInfo hitInfo = gridView.CalcHitInfo(e.OriginalSource as DependencyObject);

                // Hit row handles below zero mean headers or empty space. Those clicks only
                // refresh focus.
                if (hitInfo.RowHandle >= 0)
                {
                    // Focus and selection move to the clicked row first, so the menu handlers and
                    // FetchResearchData see that row afterwards.
                    gridView.FocusedRowHandle = hitInfo.RowHandle;
                    gridView.SelectRow(hitInfo.RowHandle);
                    try
                    {
                        // The graph step and the detail step have separate try blocks, so a
                        // failure opening the graph still lets the details open.
                        ResearchCallBaseData researchRecommendationCall = null;

                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            researchRecommendationCall = new ResearchCallBaseData();
                            researchRecommendationCall.ScripName = simpleResearchCall.ScripName;
                            researchRecommendationCall.ScripCode = simpleResearchCall.ScripCode;
                            researchRecommendationCall.Exchange = simpleResearchCall.Exchange;
                        }
                        else if (grid != null)
                        {
                            // For advanced products the graph opens only when the sender is named
                            // gridControlDetail, and then from row handle 0 of that grid.
                            if (grid.Name == "gridControlDetail")
                            {
                                researchRecommendationCall =
                                    grid.GetRow(0) as ResearchCallBaseData;
                            }
                        }

                        if (researchRecommendationCall != null)
                        {
                            string symbol = researchRecommendationCall.ScripName.Trim();
                            OnAddGraphView(symbol, researchRecommendationCall.ScripCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnWriteToFile(this, "|gridControl_MouseDoubleClick|" + ex.StackTrace + "|" + ex.Message);
                    }

                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            DisplayCallDetail(simpleResearchCall);
                        }
                        else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            // Advanced rows are cast straight from gridControl with the clicked
                            // handle, so the details shown are those of the parent call.
                            var advancedResearchCall = (AdvancedResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            DisplayCallDetail(advancedResearchCall);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnWriteToFile(this, "|gridControl_MouseDoubleClick|" + ex.StackTrace + "|" + ex.Message);
                    }
                }

                // Runs for header clicks too, and refocuses the selector control that matches the
                // product.
                SetActOnCallStatus(currentProductType);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|gridControl_MouseDoubleClick|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        private void gridControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                // With no rows the menu is suppressed by marking the event handled. Otherwise the
                // menu item visibility is recomputed for every open, from the selected call.
                if (gridView.DataControl.VisibleRowCount > 0)
                {
                    // Act starts visible, and Update and Close stay hidden until the selected call
                    // is found to belong to the current recommender.
                    Visibility actOnCalls = Visibility.Visible;
                    Visibility updateCalls = Visibility.Collapsed;
                    Visibility closeCalls = Visibility.Collapsed;

                    if (UserInfo.UserId == Constants.User.Reporting)
                    {
                        actOnCalls = Visibility.Collapsed;
                    }

                    // Only a single selected row changes the items. With several rows the defaults
                    // stand and the Act header keeps whatever the last open set.
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        int[] selectedRows = gridView.GetSelectedRowHandles();
                        if (selectedRows.Length == 1)
                        {
                            var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                            // The instrument decides the Act item's label and icon. Cash and FNO
                            // each get their own text and image, and any other instrument hides
                            // Act.
                            if (string.Compare(simpleResearchCall.Instrument.ToUpper().Trim(), Constants.CASH, true) == 0)
                            {
                                _resCommContextMenu.mnuItemActOnCall.Header = "Cash Only";
                                _resCommContextMenu.imgActOnCall.Source = new BitmapImage(new Uri("/Images/iconCash.png", UriKind.Relative));
                            }
                            else if (string.Compare(simpleResearchCall.Instrument.ToUpper().Trim(), Constants.FNO, true) == 0)
                            {
                                _resCommContextMenu.mnuItemActOnCall.Header = "F&&O Only";
                                _resCommContextMenu.imgActOnCall.Source = new BitmapImage(new Uri("/Images/iconFnO.png", UriKind.Relative));
                            }
                            else
                            {
                                actOnCalls = Visibility.Collapsed;
                            }

                            // Update and Close show only for calls created by the current
                            // recommender. ActedOn then hides both again.
                            if (simpleResearchCall.RecommendedBy.Trim().ToUpper() == UserInfo.LoginID.Trim().ToUpper())
                            {
                                updateCalls = Visibility.Visible;
                                closeCalls = Visibility.Visible;
                            }

                            if (simpleResearchCall.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCalls = Visibility.Collapsed;
                                closeCalls = Visibility.Collapsed;
                            }
                        }
                    }

                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        int[] selectedRows = gridView.GetSelectedRowHandles();

                        if (selectedRows.Length == 1)
                        {
                            // For advanced calls each open resets the Act label and drops the icon
                            // that a simple-call open may have set.
                            _resCommContextMenu.mnuItemActOnCall.Header = "Act On Call";
                            _resCommContextMenu.imgActOnCall.Source = null;
                            var advancedResearchCall = (AdvancedResearchCall)gridControl.GetRow(selectedRows[0]);
                            if (advancedResearchCall.RecommendedBy.Trim().ToUpper() == UserInfo.LoginID.Trim().ToUpper())
                            {
                                updateCalls = Visibility.Visible;
                                // For advanced calls Close is never made visible here, so only
                                // Update follows ownership.
                                if (currentProductType == Constants.FUTCOMM)
                                {
                                    closeCalls = Visibility.Collapsed;
                                }
                            }
                            if (advancedResearchCall.Status.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCalls = Visibility.Collapsed;
                                closeCalls = Visibility.Collapsed;
                            }
                        }
                    }

                    // Add Scrip is shown only if at least one call action is visible.
                    Visibility scripToAdd = (actOnCalls == Visibility.Visible || updateCalls == Visibility.Visible ||
                                             closeCalls == Visibility.Visible)
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                    // The eight visibilities after scripToAdd are constants, the same for every
                    // product and selection.
                    _resCommContextMenu.ChangeContextMenu(actOnCalls, updateCalls,
                                                             closeCalls, scripToAdd,
                                                             Visibility.Visible, Visibility.Visible,
                                                             Visibility.Visible, Visibility.Visible,
                                                             Visibility.Visible, Visibility.Collapsed,
                                                             Visibility.Collapsed, Visibility.Visible);

                    // The shared menu is opened explicitly, because it is attached in code rather
                    // than resolved from the event.
                    _resCommContextMenu.cmResearch.IsOpen = true;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|gridControl_ContextMenuOpening|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Captures each detail view as it initializes. A later detail view replaces the earlier
        /// one, and a sender that is not a TableView sets the field to null.
        /// </summary>
        private void TableView_Initialized(object sender, EventArgs e)
        {
            gridView_Advance = sender as TableView;
        }

        #endregion

        #region " Detail View Events "

        /// <summary>
        /// Runs each time a detail grid generates its columns. Settings and positions are applied
        /// before the cached layout, and the templates last.
        /// </summary>
        private void detail_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                var ctlGrid = sender as GridControl;
                if (ctlGrid != null)
                {
                    SetGridColumnSetting(ctlGrid);
                    SetDetailColumnPositions(ctlGrid);
                    // RestoreColumnLayout restores the main grid from the product cache, not this
                    // detail grid, so the detail keeps the positions set just above.
                    RestoreColumnLayout();
                    var view = ctlGrid.View as GridViewBase;
                    if (view != null)
                    {
                        ApplyDetailTemplates(view);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|detail_ColumnsPopulated|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        private void detail_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }
                var view = grid.View as TableView;
                if (view == null)
                {
                    return;
                }
                // Works on the detail grid's own XAML menu, not the shared main-grid menu.
                ContextMenu cm = grid.ContextMenu;
                if (cm == null)
                {
                    return;
                }
                // Menu items are fetched by position in the XAML menu: 0 Act, 1 Update, 2 Close, 3
                // separator, 4 and 5 Add items. Reordering the XAML menu breaks this.
                var mnuItemActOnCal = cm.Items.GetItemAt(0) as MenuItem;
                var mnuItemUpdateCall = cm.Items.GetItemAt(1) as MenuItem;
                var mnuItemCloseCall = cm.Items.GetItemAt(2) as MenuItem;
                var mnuItemAddByScripFile = cm.Items.GetItemAt(4) as MenuItem;
                var mnuItemAddByScripFileAdv = cm.Items.GetItemAt(5) as MenuItem;
                // With no rows nothing is changed, and unlike the main grid the event is not
                // marked handled, so the menu opens with its previous state.
                if (view.DataControl.VisibleRowCount > 0)
                {
                    Visibility actOnCalls = Visibility.Visible;
                    Visibility updateCalls = Visibility.Collapsed;
                    Visibility closeCalls = Visibility.Collapsed;

                    if (UserInfo.UserId == Constants.User.Reporting)
                    {
                        actOnCalls = Visibility.Collapsed;
                    }

                    // For simple products the state comes from the main grid's selection and rows,
                    // not the detail grid's.
                    if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                    {
                        int[] selectedRows = gridView.GetSelectedRowHandles();
                        if (selectedRows.Length == 1)
                        {
                            var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                            if (mnuItemActOnCal != null &&
                                string.Compare(simpleResearchCall.Instrument.ToUpper().Trim(), Constants.CASH, true) == 0)
                            {
                                mnuItemActOnCal.Header = "Cash Only";
                            }
                            else if (mnuItemActOnCal != null &&
                                     string.Compare(simpleResearchCall.Instrument.ToUpper().Trim(), Constants.FNO, true) == 0)
                            {
                                mnuItemActOnCal.Header = "F&&O Only";
                            }
                            else
                            {
                                actOnCalls = Visibility.Collapsed;
                            }
                            if (simpleResearchCall.RecommendedBy.Trim().ToUpper() == UserInfo.LoginID.Trim().ToUpper())
                            {
                                updateCalls = Visibility.Visible;
                                closeCalls = Visibility.Visible;
                            }

                            if (simpleResearchCall.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCalls = Visibility.Collapsed;
                                closeCalls = Visibility.Collapsed;
                            }
                        }
                    }


                    else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                    {
                        // Advanced products use the detail grid's own selection.
                        int[] selectedRows = view.GetSelectedRowHandles();
                        if (selectedRows.Length == 1)
                        {
                            if (mnuItemActOnCal != null)
                                mnuItemActOnCal.Header = "Act On Call";

                            var researchCall = (ResearchCallBaseData)grid.GetRow(selectedRows[0]);
                            if (mnuItemActOnCal != null)
                            {
                                if (string.Compare(researchCall.Instrument.ToUpper().Trim(), Constants.CASH, true) == 0)
                                {
                                    // Only the icon changes with the instrument here; the label
                                    // stays "Act On Call".
                                    var image = mnuItemActOnCal.Icon as Image;
                                    if (image != null)
                                    {
                                        image.Source = new BitmapImage(new Uri("/Images/iconCash.png", UriKind.Relative));
                                    }
                                }
                                else if (string.Compare(researchCall.Instrument.ToUpper().Trim(), Constants.FNO, true) == 0)
                                {
                                    var image = mnuItemActOnCal.Icon as Image;
                                    if (image != null)
                                    {
                                        image.Source = new BitmapImage(new Uri("/Images/iconFnO.png", UriKind.Relative));
                                    }
                                }
                            }
                            string uid = researchCall.ResearchUniqueID;
                            // Same parent-id rule as the close and update handlers: the part
                            // before the first "F".
                            uid = uid.Substring(0, uid.IndexOf("F")).ToUpper().Trim();
                            IEnumerable<AdvancedResearchCall> subCalls = null;
                            if (currentProductType == Constants.FUTCOMM)
                            {
                                subCalls = ResearchMaster.OBJResearchMasterHolder.objResInterCommSpread.LstResearchCalls.Where(x => x.MasterResearchID.ToUpper().Trim() == uid);
                            }
                            AdvancedResearchCall ar = null;
                            if (subCalls.Count() > 0)
                            {
                                ar = subCalls.ElementAt(0);
                            }
                            if (ar == null)
                            {
                                // Without a parent match the method returns before applying any
                                // visibility, so the menu keeps its state from the previous open.
                                return;
                            }

                            // In detail grids Close Call stays hidden even for the call's own
                            // recommender.
                            if (ar.RecommendedBy.Trim().ToUpper() == UserInfo.LoginID.Trim().ToUpper())
                            {
                                updateCalls = Visibility.Visible;
                                closeCalls = Visibility.Collapsed;
                            }
                            if (ar.Status.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                updateCalls = Visibility.Collapsed;
                                closeCalls = Visibility.Collapsed;
                            }
                        }
                    }
                    // Each item is set only if it was found at its expected position, and once
                    // rows exist both Add items are always shown.
                    if (mnuItemActOnCal != null) mnuItemActOnCal.Visibility = actOnCalls;
                    if (mnuItemUpdateCall != null) mnuItemUpdateCall.Visibility = updateCalls;
                    if (mnuItemCloseCall != null) mnuItemCloseCall.Visibility = closeCalls;
                    if (mnuItemAddByScripFile != null) mnuItemAddByScripFile.Visibility = Visibility.Visible;
                    if (mnuItemAddByScripFileAdv != null) mnuItemAddByScripFileAdv.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|detail_ContextMenuOpening|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        private void detail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }
                var view = grid.View as TableView;
                if (view == null)
                {
                    return;
                }
                TableViewHitInfo hitInfo = view.CalcHitInfo(e.OriginalSource as DependencyObject);

                if (hitInfo.RowHandle >= 0)
                {
                    view.FocusedRowHandle = hitInfo.RowHandle;
                    view.SelectRow(hitInfo.RowHandle);

                    // Declared outside the try so the detail step below can reuse the row found
                    // for the graph.
                    ResearchCallBaseData researchRecommendationCall = null;
                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            // For simple products the clicked handle is read from the main grid.
                            var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(hitInfo.RowHandle);
                            researchRecommendationCall = new ResearchCallBaseData();
                            researchRecommendationCall.ScripName = simpleResearchCall.ScripName;
                            researchRecommendationCall.ScripCode = simpleResearchCall.ScripCode;
                            researchRecommendationCall.Exchange = simpleResearchCall.Exchange;
                        }
                        else if (grid.Name == "gridControlDetail")
                        {
                            // Read after SelectRow above, so the first selected handle is normally
                            // the clicked row.
                            int[] selectedRows = ((TableView)grid.View).GetSelectedRowHandles();
                            researchRecommendationCall = grid.GetRow(selectedRows[0]) as ResearchCallBaseData;
                        }

                        if (researchRecommendationCall != null)
                        {
                            string symbol = researchRecommendationCall.ScripName.Trim();
                            OnAddGraphView(symbol, researchRecommendationCall.ScripCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnWriteToFile(this, "|gridControl_MouseDoubleClick|" + ex.StackTrace + "|" + ex.Message);
                    }


                    try
                    {
                        // Skipped when the graph step found no row, so no details open for it.
                        if (researchRecommendationCall != null)
                        {
                            // Opens the parent call's details using the same id prefix rule before
                            // the first "F".
                            string uid = researchRecommendationCall.ResearchUniqueID;
                            uid = uid.Substring(0, uid.IndexOf("F")).ToUpper().Trim();
                            IEnumerable<AdvancedResearchCall> subCalls = null;
                            if (currentProductType == Constants.FUTCOMM)
                            {
                                subCalls = ResearchMaster.OBJResearchMasterHolder.objResInterCommSpread.LstResearchCalls.Where(x => x.MasterResearchID.ToUpper().Trim() == uid);
                            }
                            AdvancedResearchCall parentCall = null;
                            if (subCalls.Count() > 0)
                            {
                                parentCall = subCalls.ElementAt(0);
                            }
                            // Without a parent match nothing opens.
                            if (parentCall == null)
                            {
                                return;
                            }
                            DisplayCallDetail(parentCall);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnWriteToFile(this, "|detail_MouseDoubleClick|" + ex.StackTrace + "|" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|detail_MouseDoubleClick|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        #endregion

        #region " Layout Logic "

        /// <summary>
        /// Saves to disk the layout of the grid that opened the menu. The file is named
        /// LoginID_product plus a suffix. Detail and main grids use different suffixes, so they do
        /// not overwrite each other.
        /// </summary>
        private void mnuSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menuItem = sender as MenuItem;
                ContextMenu cm = null;
                GridControl grid = null;
                // Unlike the other handlers it does not return when the menu or grid is missing;
                // it then saves the main grid's layout.
                if (menuItem != null)
                {
                    cm = menuItem.Parent as ContextMenu;
                }
                if (cm != null)
                {
                    grid = cm.PlacementTarget as GridControl;
                }
                // The folder path is concatenated here, and Path.Combine adds the file name below.
                string lauYOutPath = Constants.DAL.AppPath + FoldersPath.Reference.LayoutsFolder;
                var dir = new DirectoryInfo(lauYOutPath);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                string savedLayOutName = null;
                if (grid != null && grid.Name == "gridControlDetail")
                {
                    savedLayOutName = Constants.LoginID + Constants.UNDERSCORE + currentProductType + Constants.SaveResCommLayoutPath;
                    grid.SaveLayoutToXml(Path.Combine(lauYOutPath, savedLayOutName));
                }
                else
                {
                    // These per-user files are separate from the ones SaveCommWatchLayout writes,
                    // whose names carry no LoginID prefix.
                    savedLayOutName = Constants.LoginID + Constants.UNDERSCORE + currentProductType + Constants.SaveResAdvCommLayoutPath;
                    gridControl.SaveLayoutToXml(Path.Combine(lauYOutPath, savedLayOutName));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|mnuSaveLayout_Click|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the file mnuSaveLayout_Click would write for the same grid and product. The
        /// in-memory entry in _layoutStreamlist is left alone, so the current session keeps its
        /// layout.
        /// </summary>
        private void mnuRemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menuItem = sender as MenuItem;
                if (menuItem == null)
                {
                    return;
                }

                ContextMenu cm = menuItem.Parent as ContextMenu;
                if (cm == null)
                {
                    return;
                }

                GridControl grid = cm.PlacementTarget as GridControl;
                if (grid == null)
                {
                    return;
                }

                // A missing layouts folder means there is nothing to delete, and the method ends
                // without logging.
                if (new DirectoryInfo(Constants.DAL.AppPath + FoldersPath.Reference.LayoutsFolder).Exists)
                {
                    string savedLayOutName = null;
                    if (grid.Name == "gridControlDetail")
                    {
                        savedLayOutName = Constants.LoginID + Constants.UNDERSCORE +
                            currentProductType + Constants.SaveResCommLayoutPath;
                    }
                    else
                    {
                        savedLayOutName = Constants.LoginID + Constants.UNDERSCORE +
                            currentProductType + Constants.SaveResAdvCommLayoutPath;
                    }

                    // The path here is concatenated directly, while the save uses Path.Combine, so
                    // the two match only when LayoutsFolder ends with a separator.
                    if (File.Exists(Constants.DAL.AppPath + FoldersPath.Reference.LayoutsFolder + savedLayOutName))
                    {
                        File.Delete(Constants.DAL.AppPath + FoldersPath.Reference.LayoutsFolder + savedLayOutName);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|mnuRemoveLayout_Click|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Reapplies the in-memory layout cached for the current product, if any, to the main grid.
        /// It rewinds the stream first because the last save or restore left its position at the
        /// end, and RestoreLayoutFromStream reads from the current position.
        /// </summary>
        private void RestoreColumnLayout()
        {
            try
            {
                if (!string.IsNullOrEmpty(currentProductType))
                {
                    if (_layoutStreamlist.Keys.Contains(currentProductType))
                    {
                        // The cached stream is reused, not copied, so each later restore must
                        // rewind it again, as the next line does.
                        oMemoryStream = _layoutStreamlist[currentProductType];
                        oMemoryStream.Seek(0, SeekOrigin.Begin);
                        gridControl.RestoreLayoutFromStream(oMemoryStream);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex.ToString());
            }
        }

        /// <summary>
        /// Snapshots the main grid's column layout into the per-product cache. A new stream
        /// replaces any earlier entry for that product, so only the latest snapshot is kept. Empty
        /// or null product types are ignored, so nothing is cached under an empty key.
        /// </summary>
        private void ColumnLayoutAutoSave(string productType)
        {
            try
            {
                if (!string.IsNullOrEmpty(productType))
                {
                    oMemoryStream = new MemoryStream();
                    // The stream is left at its end. RestoreColumnLayout seeks before reading, and
                    // SaveCommWatchLayout uses WriteTo, so neither depends on the position.
                    gridControl.SaveLayoutToStream(oMemoryStream);
                    _layoutStreamlist[productType] = oMemoryStream;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex.ToString());
            }
        }

        /// <summary>
        /// Subscribes View_AutoSaveColumn to width and visibility changes of every column present
        /// at this moment. Columns generated later are not watched by this loop.
        /// </summary>
        private void AttachColumnAutoSave()
        {
            try
            {
                for (int index = 0; index < gridControl.Columns.Count; index++)
                {
                    // ActualWidth also changes when the grid resizes columns itself, so automatic
                    // sizing can set the dirty flag as well as user drags.
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn))
                        .AddValueChanged(gridControl.Columns[index], View_AutoSaveColumn);
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn))
                        .AddValueChanged(gridControl.Columns[index], View_AutoSaveColumn);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex);
            }
        }

        /// <summary>
        /// Writes every cached product layout to layoutFolder. Each file is named product key plus
        /// SaveResAdvCommLayoutPath. The current layout is captured first when it is dirty, so the
        /// active tab's latest edits are included. A failure on one product is logged and the loop
        /// continues with the rest.
        /// </summary>
        public void SaveCommWatchLayout(string layoutFolder)
        {
            FileStream fileStream = null;
            MemoryStream layoutStream = null;
            try
            {
                if (layoutAutoSave)
                {
                    ColumnLayoutAutoSave(currentProductType);
                }
                foreach (KeyValuePair<string, MemoryStream> layout in _layoutStreamlist)
                {
                    try
                    {
                        // Folder and key are concatenated, so layoutFolder must end with a
                        // separator; for folder "L\" and key "DTC" the path is "L\DTC" followed by
                        // the suffix.
                        string layoutPath = layoutFolder + layout.Key + Constants.SaveResAdvCommLayoutPath;
                        layoutStream = layout.Value;
                        // FileMode.Create replaces any existing file on each save.
                        fileStream = new FileStream(layoutPath, FileMode.Create, FileAccess.Write);
                        // MemoryStream.WriteTo copies the whole buffer whatever the stream
                        // position, so no rewind is needed.
                        layoutStream.WriteTo(fileStream);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnWriteToFile(this, ex);
                    }
                    finally
                    {
                        // The file is closed after every product, whether or not it failed, so one
                        // failure does not leave a handle open for the next.
                        if (fileStream != null)
                        {
                            fileStream.Close();
                            fileStream = null;
                        }
                        if (layoutStream != null)
                        {
                            // Only the local reference is cleared; the cached stream stays in
                            // _layoutStreamlist for later restores.
                            layoutStream = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex);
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
        /// Runs once after each items-source reset. It then unsubscribes itself. Clearing the flag
        /// here means the layout changes caused by loading data and restoring layouts do not count
        /// as user edits. Only width or visibility changes made after this pass mark the layout
        /// dirty.
        /// </summary>
        private void gridControl_LayoutUpdated(object sender, EventArgs e)
        {
            try
            {
                layoutAutoSave = false;
                gridControl.LayoutUpdated -= gridControl_LayoutUpdated;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex.ToString());
            }
        }

        /// <summary>
        /// Caches the current layout when it has changed since the last load. With no argument it
        /// uses the current product. If both are empty, ColumnLayoutAutoSave ignores the call.
        /// </summary>
        public void FlushLayout(string productType = null)
        {
            try
            {
                if (layoutAutoSave)
                {
                    if (string.IsNullOrEmpty(productType))
                    {
                        if (!string.IsNullOrEmpty(currentProductType))
                        {
                            productType = currentProductType;
                        }
                    }
                    ColumnLayoutAutoSave(productType);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex.ToString());
            }
        }

        /// <summary>
        /// Only marks the layout as dirty. The actual snapshot is taken later, on a product switch,
        /// on FlushLayout or on SaveCommWatchLayout, so dragging a column does not serialize the
        /// grid on every pixel.
        /// </summary>
        private void View_AutoSaveColumn(object sender, EventArgs e)
        {
            try
            {
                layoutAutoSave = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Stores the chosen filter for the current tab, then applies it. It returns early until a
        /// product is known, because the reset in Loaded can fire first.
        /// </summary>
        private void cboStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(currentProductType))
                {
                    return;
                }
                // The item is read by index, so a SelectedIndex of -1 throws, is logged, and
                // nothing is stored.
                string selectedStatus = cboStatus.Items.GetItemAt(cboStatus.SelectedIndex).ToString();
                if (_cboStausValue.ContainsKey(currentProductType))
                {
                    _cboStausValue[currentProductType] = selectedStatus;
                }
                else
                {
                    _cboStausValue.Add(currentProductType, selectedStatus);
                }
                // An exact, case-sensitive match here, while SwitchProductType compares
                // upper-cased text. An item that matches none of the three branches changes no
                // filter but is still remembered for the tab.
                if (selectedStatus.Equals("Open Calls"))
                {
                    gridControl.FilterCriteria = null;
                }
                else if (selectedStatus.ToUpper().Equals(Constants.EXEC_STATUS_R))
                {
                    gridControl.FilterCriteria = null;
                    // The filter literal is built from the trimmed combo text.
                    gridControl.FilterCriteria = CriteriaOperator.Parse("[CallStatus] = '" + selectedStatus.Trim() + "'");
                }
                else if (selectedStatus.ToUpper().Equals(Constants.EXEC_STATUS_N))
                {
                    gridControl.FilterCriteria = null;
                    gridControl.FilterCriteria = CriteriaOperator.Parse("[CallStatus] = 'ACTEDON'");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|cboStatus_SelectionChanged|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Forwards the report name to the selector's HighlightCall.
        /// </summary>
        public void HightlightCall(string reportName)
        {
            cmnControlSelector.HighlightCall(reportName);
        }

        private void gridControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }
                var view = grid.View as TableView;
                if (view == null)
                {
                    return;
                }
                //-1 when user click on non row surfaces i.e. columnheader filterheader area of grid,to 
                //determine whether user active row is header or content row of grid.
                TableViewHitInfo hitInfo = view.CalcHitInfo(e.OriginalSource as DependencyObject);
                // Single click on a simple call row raises market depth. Other row types are
                // ignored here.
                if (hitInfo.RowHandle >= 0)
                {
                    var simpleResearchCall = grid.GetRow(hitInfo.RowHandle) as SimpleResearchCall;
                    if (simpleResearchCall != null)
                    {
                        string symbol = simpleResearchCall.ScripName.Trim();
                        OnAddMarketDepth(symbol, simpleResearchCall.ScripCode);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|gridControl_MouseLeftButtonDown|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Raises market depth for the clicked row only when the grid is named gridControlDetail.
        /// The main-grid handler accepts simple-call rows instead.
        /// </summary>
        private void detail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }
                var view = grid.View as TableView;
                if (view == null)
                {
                    return;
                }
                //-1 when user click on non row surfaces i.e. columnheader filterheader area of grid,to 
                //determine whether user active row is header or content row of grid.
                TableViewHitInfo hitInfo = view.CalcHitInfo(e.OriginalSource as DependencyObject);

                if (hitInfo.RowHandle >= 0)
                {
                    ResearchCallBaseData researchCallBase = null;
                    if (grid.Name == "gridControlDetail")
                    {
                        researchCallBase = grid.GetRow(hitInfo.RowHandle) as ResearchCallBaseData;
                        if (researchCallBase != null)
                        {
                            string symbol = researchCallBase.ScripName.Trim();
                            OnAddMarketDepth(symbol, researchCallBase.ScripCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|detail_MouseLeftButtonDown|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        private void detail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            GetCurrentSelectedRow(sender);
        }

        /// <summary>
        /// Caches the selected detail row for PlaceOrder. The cache is kept until another detail
        /// click or key press replaces it.
        /// </summary>
        private void GetCurrentSelectedRow(object e)
        {
            try
            {
                int[] selectedRows;
                GridControl grid = e as GridControl;
                if (grid != null)
                {
                    if (((TableView)grid.View).DataControl.VisibleRowCount > 0)
                    {
                        // Only advanced products cache a row. With zero or several selected rows
                        // the earlier cached row is kept.
                        if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            selectedRows = ((TableView)grid.View).GetSelectedRowHandles();
                            if (selectedRows.Length == 1)
                            {
                                _currentResearchRowObj = (ResearchCallBaseData)grid.GetRow(selectedRows[0]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|GetCurrentSelectedRow|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        private void detail_KeyDown(object sender, KeyEventArgs e)
        {
            GetCurrentSelectedRow(sender);
        }

        /// <summary>
        /// Sorting and grouping are turned off on every master column each time the grid menu
        /// opens (master or detail view), as the research watches' grid menus do.
        /// </summary>
        private void gridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                foreach (var column in gridView.Grid.Columns)
                {
                    column.AllowSorting = DevExpress.Utils.DefaultBoolean.False;
                    column.AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|gridView_ShowGridMenu|" + ex.StackTrace + "|" + ex.Message);
            }
        }
    }
}
