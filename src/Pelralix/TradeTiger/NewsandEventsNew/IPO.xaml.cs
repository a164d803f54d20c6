/*
 * Shows four IPO lists (upcoming, open now, new listings and to be listed) in tabs, each with a
 * grid built in code when its tab is selected and bound to a shared collection on
 * IPOController.Reference. Requests go out through initPrimary or OnRequest as NewEvents strings
 * that carry the last stored version of the module. UpdateData parses each positional response
 * into model rows, stores the new version and raises change and smart-search notifications. For
 * new listings, it also subscribes the rows to the price feed through OnFeedRequest. UpdateFeed
 * then refreshes current price and percent change on those rows, and header clicks re-sort the
 * backing list by reflection.
 */
using DevExpress.Data;
using DevExpress.XtraEditors.DXErrorProvider;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static Pelralix.TradeTiger.Global.Constants;
using System.Collections;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// Interaction logic for IPO.xaml
    /// </summary>
    public partial class IPO : UserControl
    {



        /// <summary>
        /// Holds the most recently constructed IPO. The constructor overwrites it and DisposeIPO
        /// sets it to null, so with several instances only the last one is reachable through
        /// Refernce.
        /// </summary>
        private static IPO _instance;
        /// <summary>
        /// Returns null before any IPO is built, and after DisposeIPO has run while a controller
        /// existed.
        /// </summary>
        public static IPO Refernce
        {
            get { return _instance; }
        }
        /// <summary>
        /// The collection view last bound to a grid. getIpoGrid reassigns it for the selected
        /// module, and GetDefaultView returns the same view object each time for the same
        /// collection.
        /// </summary>
        ICollectionView view;

        /// <summary>
        /// One sort state is shared by all four tabs, so a field sorted on one tab still counts as
        /// the current field after switching to another tab that has a column with the same
        /// FieldName.
        /// </summary>
        GridSortInfo _sortInfo;
        /// <summary>
        /// The grid built for the most recently selected tab. The no-data check, sorting, row focus
        /// and ApplyIPOSettings all act on this grid only.
        /// </summary>
        GridControl _grdIPO;
        #region Constructor
        /// <summary>
        /// Set from the user's font size cast to int, so a size of 9.75 is stored as 9.
        /// </summary>
        int _rowFontsize;
        /// <summary>
        /// Replaced with a new Style on every call to SetIPOGridAppearanceSettings; an earlier
        /// style is not reused.
        /// </summary>
        Style _ipoStyle;
        /// <summary>
        /// Time stamp of the first response, parsed from field 6 by UpdateData. It stays at
        /// CConstants.DefaultDate until that first response arrives.
        /// </summary>
        public DateTime IPOResponseDt;
        /// <summary>
        /// Builds the control, makes it the static instance and ensures a controller exists before
        /// any of its collections is read.
        /// </summary>
        public IPO()
        {
            // Must run first, because tabcontainer and the tab items used below and in the
            // handlers are created here.
            InitializeComponent();
            _instance = this;

            // Creating the controller is assumed to set IPOController.Reference, which every later
            // call reads.
            if (IPOController.Reference == null)
            {
                IPOController.UpdateIPOController();
            }

            // The default view of the upcoming list is taken first because the first tab shown is
            // Upcoming.
            view = CollectionViewSource.GetDefaultView(IPOController.Reference.IPOListupcoming);
            // Index 0 is the Upcoming tab; ClearIPOControls returns to it the same way.
            tabcontainer.SelectedIndex = 0;
            // The first click on any column sorts ascending, because this starts as descending on
            // ColumnName and a different field resets to ascending.
            _sortInfo = new GridSortInfo(ColumnName, ListSortDirection.Descending);
            // Resetting to the default date lets the first UpdateData call record the response
            // time.
            IPOResponseDt = CConstants.DefaultDate;

        }
        #endregion

        /// <summary>
        /// Shows the "No data available" text when the current grid has no top-level rows.
        /// </summary>
        private void SendNoDataAvailableMessage()
        {
            // Grouping is turned off in getIpoGrid, so the top-level count is the number of data
            // rows. Zero rows shows the message and any other count hides it.
            if (_grdIPO.GetTopLevelGroupCount() == 0)
                noData.Visibility = System.Windows.Visibility.Visible;
            else
                noData.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The action UpdateData queues on the dispatcher after each response. It only re-evaluates
        /// the no-data message for the current grid.
        /// </summary>
        private void Refresh()
        {
            SendNoDataAvailableMessage();
        }

        #region TAB SELECTION CHANGED
        /// <summary>
        /// Builds the grid of the newly selected tab. For every tab but Upcoming, it first raises
        /// initPrimary with that module's request, so the data may arrive after the grid is already
        /// shown with the list's current rows.
        /// </summary>
        private void ipoTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A sender that is not a TabControl, or a selected item that is not a TabItem, leaves
            // the tab content untouched.
            TabControl Tabipo = sender as TabControl;
            if (Tabipo != null)
            {


                TabItem SelectedTab = Tabipo.SelectedItem as TabItem;
                if (SelectedTab != null)
                {
                    // Tab names are upper-cased before matching, so the names only need to match
                    // ignoring case. A tab with any other name gets no grid.
                    switch (SelectedTab.Name.ToUpper())
                    {
                        // Upcoming sends no request here; its data comes from SendRequest, which
                        // is called separately.
                        case "TIUPCOMMINGIPO":
                            SelectedTab.Content = getIpoGrid("UPCOMINGIPO");
                            break;
                        case "TIOPENNOW":
                            // Each tab except Upcoming asks for its data when selected; the grid
                            // is rebuilt on every selection.
                            if (initPrimary != null)
                            {
                                // Request 1 is open now, sent as the string form of the NewEvents
                                // object. With no initPrimary handler, the grid is still built
                                // from whatever the list already holds.
                                initPrimary(getRequest(1).ToString());
                            }
                            SelectedTab.Content = getIpoGrid("OPENNOWIPO");
                            break;
                        case "TINEWLISTING":
                            if (initPrimary != null)
                            {
                                // Request 2 is new listings, whose rows UpdateData later
                                // subscribes to the price feed.
                                initPrimary(getRequest(2).ToString());
                            }
                            SelectedTab.Content = getIpoGrid("NEWLISTINGIPO");
                            break;
                        case "TITOBELISTED":
                            if (initPrimary != null)
                            {
                                // Request 3 is to be listed.
                                initPrimary(getRequest(3).ToString());
                            }
                            SelectedTab.Content = getIpoGrid("TOBELISTEDIPO");
                            break;
                    }
                }
            }
        }

        #endregion

        #region Send Request 
        #endregion


        #region Dispose IPO Data
        /// <summary>
        /// Empties every list and version, drops the controller and clears the static instance; a
        /// new IPO must be built before further use.
        /// </summary>
        public void DisposeIPO()
        {
            // Any exception while clearing is logged and swallowed, leaving whatever state had
            // been reached.
            try
            {

                // With no controller, nothing is cleared and _instance keeps its value.
                if (IPOController.Reference != null)
                {
                    // IPOList holds the new listing rows. Their feed subscriptions are not removed
                    // here; RemoveSubscribedFeed builds its list from IPOList, so it must run
                    // before this clears it.
                    IPOController.Reference.IPOList.Clear();
                    IPOController.Reference.IPOListOpennow.Clear();
                    IPOController.Reference.IPOListtobelisted.Clear();
                    IPOController.Reference.IPOListupcoming.Clear();

                    // getIPOData is dropped as well, so SetMaxVersion can no longer record a cache
                    // version through this controller.
                    IPOController.Reference.getIPOData = null;
                    // Clearing every stored version means the next request for each module starts
                    // from "0".
                    IPOController.Reference.Maxversionupcoming = null;
                    IPOController.Reference.MaxversionNewlisting = null;
                    IPOController.Reference.MaxversionOpennow = null;
                    IPOController.Reference.MaxversionTobelisted = null;
                    // After this, anything touching IPOController.Reference will fail until a new
                    // controller exists.
                    IPOController.Reference = null;

                    _instance = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged through GeneralEvents and not rethrown, so the caller does not
                // learn that the clear failed.
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        #endregion

        #region Update Data 
        #endregion

        #region Update Feed
        #endregion


        #region Unsubscribe
        #endregion

        #region Get Grid Columns data
        /// <summary>
        /// Only returns to the first tab; data, versions and the controller are left untouched.
        /// </summary>
        public void ClearIPOControls()
        {
            try
            {
                tabcontainer.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        /// <summary>
        /// Unlike DisposeIPO, this keeps the controller, its data source and this instance, so the
        /// next request starts from version "0".
        /// </summary>
        public void ClearIPO()
        {
            try
            {
                // Lists and versions are cleared, but getIPOData remains, so SetMaxVersion keeps
                // working after the next response.
                if (IPOController.Reference != null)
                {
                    IPOController.Reference.IPOList.Clear();
                    IPOController.Reference.IPOListOpennow.Clear();
                    IPOController.Reference.IPOListtobelisted.Clear();
                    IPOController.Reference.IPOListupcoming.Clear();
                    IPOController.Reference.Maxversionupcoming = null;
                    IPOController.Reference.MaxversionNewlisting = null;
                    IPOController.Reference.MaxversionOpennow = null;
                    IPOController.Reference.MaxversionTobelisted = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        /// <summary>
        /// Builds the request for open now (1), new listings (2) or to be listed (3), starting from
        /// the version last stored for that module.
        /// </summary>
        public NewEvents getRequest(int moduletype)
        {
            // TS_Index starts at "0" and TranCode comes from ModuleRequestCode, the same two
            // values SendRequest uses.
            NewEvents req = new NewEvents()
            {
                TS_Index = "0",
                TranCode = ModuleRequestCode.Value
            };
            switch (moduletype)
            {
                case 1:
                    // Module is the enum's integer value written as text.
                    req.Module = ((int)ModuleType.OPENNOWIPO).ToString();
                    // A missing version asks for everything from "0"; getRequest has no case for
                    // upcoming, which goes through SendRequest.
                    req.StartVersion = IPOController.Reference.MaxversionOpennow.IsNullOrEmpty() ? "0" : IPOController.Reference.MaxversionOpennow;
                    break;
                case 2:
                    req.Module = ((int)ModuleType.NEWLISTINGIPO).ToString();
                    // For example, a stored version of "57" is sent as StartVersion "57". Unlike
                    // in SendRequest, the value is not trimmed, and a stored "0" is passed on as
                    // it is.
                    req.StartVersion = IPOController.Reference.MaxversionNewlisting.IsNullOrEmpty() ? "0" : IPOController.Reference.MaxversionNewlisting;
                    break;
                case 3:
                    req.Module = ((int)ModuleType.TOBELISTEDIPO).ToString();
                    req.StartVersion = IPOController.Reference.MaxversionTobelisted.IsNullOrEmpty() ? "0" : IPOController.Reference.MaxversionTobelisted;
                    break;
                // Any other value leaves Module and StartVersion unset.
                default:
                    break;
            }
            // ExchangeTime and EndVersion are "0" for every module.
            req.ExchangeTime = "0";
            req.EndVersion = "0";
            return req;
        }

        #region Clear History
        /// <summary>
        /// Returns count new, unconfigured columns; a count of zero or less yields an empty list.
        /// getIpoGrid indexes into the result, so it needs at least six columns, or seven for new
        /// listings.
        /// </summary>
        public List<GridColumn> GetGridCouluns(int count)
        {
            List<GridColumn> lstCols = new List<GridColumn>();
            try
            {
                for (int i = 0; i < count; i++)
                {
                    GridColumn col = new GridColumn();
                    lstCols.Add(col);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
            return lstCols;
        }
        #endregion
        #endregion

        #region Get Grid
        /// <summary>
        /// Builds a fresh grid for each module; _grdIPO always points at the grid of the last
        /// selected tab, which sorting and focus rely on.
        /// </summary>
        private GridControl getIpoGrid(string ModuleName)
        {
            // This empty list is replaced straight away by the call below.
            List<GridColumn> lstColumns = new List<GridColumn>();
            // Most tabs use six columns; new listings rebuild the list with seven.
            lstColumns = GetGridCouluns(6);
            // With any other module name no case runs, and the code after the switch works on
            // whatever _grdIPO already held.
            switch (ModuleName)
            {
                case "UPCOMINGIPO":
                    // Each call creates a new grid; the previous grid stays as the content of the
                    // tab it was placed on.
                    _grdIPO = new GridControl();
                    // The grid binds to the default view of the list, so rows that UpdateData adds
                    // show up without rebinding, until a sort replaces the source.
                    view = CollectionViewSource.GetDefaultView(IPOController.Reference.IPOListupcoming);
                    _grdIPO.ItemsSource = view;

                    // Name, FieldName and Binding all use ColumnName, which is the field the
                    // initial _sortInfo names.
                    lstColumns[0].Name = ColumnName;
                    lstColumns[0].Header = Constants.CompanyName;
                    lstColumns[0].FieldName = ColumnName;
                    lstColumns[0].Binding = new Binding(ColumnName);

                    lstColumns[1].Name = "colPrice";
                    lstColumns[1].Header = Constants.Price;
                    // Binding decides what the cell shows. FieldName is what SortbyColumn compares
                    // and what SortCollection reads by reflection, so FieldName must name a
                    // property of the row objects.
                    lstColumns[1].Binding = new Binding("IPOPriceTo");
                    lstColumns[1].FieldName = "IPOPriceTo";
                    // The price, date, quantity and amount columns are right-aligned; the company
                    // name column keeps the default alignment.
                    lstColumns[1].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[2].Name = "colOpenDate";
                    lstColumns[2].Header = Constants.OpenDate;
                    lstColumns[2].Binding = new Binding("OpnDt");
                    lstColumns[2].FieldName = "OpnDt";
                    lstColumns[2].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[3].Name = "colCloseDate";
                    lstColumns[3].Header = Constants.CloseDate;
                    lstColumns[3].Binding = new Binding("CloseDt");
                    lstColumns[3].FieldName = "CloseDt";
                    lstColumns[3].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[4].Name = "MinOrdQty";
                    lstColumns[4].Header = Constants.Quantity;
                    lstColumns[4].Binding = new Binding("MinOrdQty");
                    lstColumns[4].FieldName = "MinOrdQty";
                    lstColumns[4].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[5].Name = "colMinAmount";
                    lstColumns[5].Header = Constants.MinimumAmount;
                    lstColumns[5].Binding = new Binding("MinAmt");
                    lstColumns[5].FieldName = "MinAmt";
                    lstColumns[5].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    foreach (var grd in lstColumns)
                    {
                        _grdIPO.Columns.Add(grd);
                    }
                    break;

                case "OPENNOWIPO":
                    _grdIPO = new GridControl();
                    // Open now binds to IPOListOpennow, which UpdateData fills with OpenNow rows.
                    view = CollectionViewSource.GetDefaultView(IPOController.Reference.IPOListOpennow);
                    _grdIPO.ItemsSource = view;

                    lstColumns[0].Name = ColumnName;
                    lstColumns[0].Header = Constants.CompanyName;
                    lstColumns[0].Binding = new Binding(ColumnName);
                    lstColumns[0].FieldName = ColumnName;
                    lstColumns[0].Binding = new Binding(ColumnName);

                    lstColumns[1].Name = "colOpenNowPrice";
                    lstColumns[1].Header = Constants.Price;
                    lstColumns[1].Binding = new Binding("IPOPriceTo");
                    lstColumns[1].FieldName = "IPOPriceTo";
                    lstColumns[1].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[2].Name = "colOpenDate";
                    lstColumns[2].Header = Constants.OpenDate;
                    lstColumns[2].Binding = new Binding("OpnDt");
                    // The cell shows OpnDt, but sorting uses FieldName, so this column orders by
                    // OpnDtText, the short date text that UpdateData fills in.
                    lstColumns[2].FieldName = "OpnDtText";
                    // UnboundType tells the grid to treat the OpnDtText values as DateTime.
                    lstColumns[2].UnboundType = UnboundColumnType.DateTime;
                    lstColumns[2].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[3].Name = "colCloseDate";
                    lstColumns[3].Header = Constants.CloseDate;
                    lstColumns[3].Binding = new Binding("CloseDt");
                    // As with the open date, the cell shows CloseDt while sorting reads
                    // CloseDtText.
                    lstColumns[3].FieldName = "CloseDtText";
                    lstColumns[3].UnboundType = UnboundColumnType.DateTime;
                    lstColumns[3].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[4].Name = "MinOrdQty";
                    lstColumns[4].Header = Constants.Quantity;
                    lstColumns[4].Binding = new Binding("MinOrdQty");
                    lstColumns[4].FieldName = "MinOrdQty";
                    lstColumns[4].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[5].Name = "colMinAmount";
                    lstColumns[5].Header = Constants.MinimumAmount;
                    lstColumns[5].Binding = new Binding("MinAmt");
                    lstColumns[5].FieldName = "MinAmt";
                    lstColumns[5].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    foreach (var grd in lstColumns)
                    {
                        _grdIPO.Columns.Add(grd);
                    }
                    break;

                case "NEWLISTINGIPO":
                    // New listings need seven columns, so the six made above are replaced by a
                    // fresh seven.
                    lstColumns = GetGridCouluns(7);
                    _grdIPO = new GridControl();
                    // New listings live in IPOList, the list that UpdateFeed updates from ticks.
                    view = CollectionViewSource.GetDefaultView(IPOController.Reference.IPOList);
                    _grdIPO.ItemsSource = view;

                    lstColumns[0].Name = ColumnName;
                    lstColumns[0].Header = Constants.CompanyName;
                    lstColumns[0].Binding = new Binding(ColumnName);
                    lstColumns[0].FieldName = ColumnName;

                    lstColumns[1].Name = "colListingOpen";
                    lstColumns[1].Header = Constants.OpenDate;
                    lstColumns[1].Binding = new Binding("OpnDt");
                    lstColumns[1].FieldName = "OpnDt";

                    lstColumns[2].Name = "colListingPrice";
                    lstColumns[2].Header = Constants.ListingPrice;
                    lstColumns[2].Binding = new Binding("IPOPriceTo");
                    lstColumns[2].FieldName = "IPOPriceTo";
                    // The n2 numeric mask also formats the display; for example, 123.456 shows as
                    // 123.46.
                    lstColumns[2].EditSettings = new TextEditSettings() { Mask = "n2", MaskType = MaskType.Numeric, MaskUseAsDisplayFormat = true };

                    lstColumns[3].Name = "colListingDate";
                    lstColumns[3].Header = Constants.ListingDate;
                    lstColumns[3].Binding = new Binding("ListingDt");
                    lstColumns[3].FieldName = "ListingDt";
                    // The d mask shows ListingDt as a short date.
                    lstColumns[3].EditSettings = new TextEditSettings() { Mask = "d", MaskType = MaskType.DateTime, MaskUseAsDisplayFormat = true };

                    lstColumns[4].Name = "colOpening";
                    lstColumns[4].Header = Constants.Opening;
                    // Eps holds the opening price parsed in UpdateData.
                    lstColumns[4].Binding = new Binding("Eps");
                    lstColumns[4].FieldName = "Eps";
                    lstColumns[4].EditSettings = new TextEditSettings() { Mask = "n2", MaskType = MaskType.Numeric, MaskUseAsDisplayFormat = true };

                    lstColumns[5].Name = "colCurrentPrice";
                    lstColumns[5].Header = Constants.CurrentPrice;
                    // Arpu holds the current price: UpdateData parses it, and each feed tick in
                    // UpdateFeed overwrites it.
                    lstColumns[5].Binding = new Binding("Arpu");
                    lstColumns[5].FieldName = "Arpu";
                    lstColumns[5].EditSettings = new TextEditSettings() { Mask = "n2", MaskType = MaskType.Numeric, MaskUseAsDisplayFormat = true };

                    lstColumns[6].Name = "MinOrdQty";
                    lstColumns[6].Header = Constants.Quantity;
                    // LTP holds the percent change of current over opening price, computed in both
                    // UpdateData and UpdateFeed.
                    lstColumns[6].Binding = new Binding("LTP");
                    lstColumns[6].FieldName = "LTP";
                    lstColumns[6].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    foreach (var grd in lstColumns)
                    {
                        _grdIPO.Columns.Add(grd);
                    }
                    break;
                case "TOBELISTEDIPO":
                    _grdIPO = new GridControl();
                    // To be listed binds to IPOListtobelisted. Its date columns, unlike those of
                    // open now, set no UnboundType.
                    view = CollectionViewSource.GetDefaultView(IPOController.Reference.IPOListtobelisted);
                    _grdIPO.ItemsSource = view;

                    lstColumns[0].Name = ColumnName;
                    lstColumns[0].Header = Constants.CompanyName;
                    lstColumns[0].FieldName = ColumnName;
                    lstColumns[0].Binding = new Binding(ColumnName);

                    lstColumns[1].Name = "colPrice";
                    lstColumns[1].Header = Constants.Price;
                    lstColumns[1].Binding = new Binding("IPOPriceTo");
                    lstColumns[1].FieldName = "IPOPriceTo";
                    lstColumns[1].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[2].Name = "colOpenDate";
                    lstColumns[2].Header = Constants.OpenDate;
                    lstColumns[2].Binding = new Binding("OpnDt");
                    lstColumns[2].FieldName = "OpnDtText";
                    lstColumns[2].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[3].Name = "colCloseDate";
                    lstColumns[3].Header = Constants.CloseDate;
                    lstColumns[3].Binding = new Binding("CloseDt");
                    lstColumns[3].FieldName = "CloseDtText";
                    lstColumns[3].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[4].Name = "MinOrdQty";
                    lstColumns[4].Header = Constants.Quantity;
                    lstColumns[4].Binding = new Binding("MinOrdQty");
                    lstColumns[4].FieldName = "MinOrdQty";
                    lstColumns[4].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    lstColumns[5].Name = "colMinAmount";
                    lstColumns[5].Header = Constants.MinimumAmount;
                    lstColumns[5].Binding = new Binding("MinAmt");
                    lstColumns[5].FieldName = "MinAmt";
                    lstColumns[5].EditSettings = new TextEditSettings() { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };

                    foreach (var grd in lstColumns)
                    {
                        _grdIPO.Columns.Add(grd);
                    }
                    break;
            }
            // The view must be a TableView, since the settings below and
            // SetIPOGridAppearanceSettings cast to it.
            _grdIPO.View = new TableView();

            TableView tableView = (TableView)_grdIPO.View;
            // Editing, filtering and grouping are all off. With grouping off, the top-level count
            // used by the no-data check and the click handler equals the row count.
            tableView.ShowGroupPanel = false;
            tableView.AllowEditing = false;
            tableView.AllowColumnFiltering = false;
            tableView.ShowIndicator = false;
            tableView.AllowGrouping = false;
            // Best fit measures only the rows currently visible.
            tableView.BestFitMode = BestFitMode.VisibleRows;
            // Column header clicks reach SortbyColumn through this handler, which is attached anew
            // to each view built here.
            tableView.PreviewMouseUp += IPO_PreviewMouseUp;
            // Lets IPO_ShowGridMenu hide entries in the column menu.
            tableView.ShowGridMenu += IPO_ShowGridMenu;

            // Applies the user's row colours and font before the grid is returned.
            SetIPOGridAppearanceSettings(_grdIPO);

            // Runs before the grid is shown, so the message reflects data already in the list.
            SendNoDataAvailableMessage();
            return _grdIPO;
        }
        #region Grid Settings
        /// <summary>
        /// Builds a RowControl style from the ANTextFont, ANBackgroundColor and ANTextColor user
        /// settings and sets it as the grid's row style. A focused row switches to a white
        /// background and black text through a trigger.
        /// </summary>
        public void SetIPOGridAppearanceSettings(GridControl grdIPO)
        {
            try
            {
                _rowFontsize = (int)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size;
                _ipoStyle = new Style(typeof(RowControl));
                Trigger ipoTrigger = new Trigger();
                // The trigger applies while the row is focused. Style trigger setters take
                // precedence over the style's plain setters, so the focus colours win over the
                // user colours.
                ipoTrigger.Property = DataViewBase.IsFocusedRowProperty; ipoTrigger.Value = true;

                ipoTrigger.Setters.Add(new Setter(Border.BackgroundProperty, Brushes.White));
                ipoTrigger.Setters.Add(new Setter(TextBlock.ForegroundProperty, Brushes.Black));

                _ipoStyle.Triggers.Add(ipoTrigger);

                // Each ARGB byte of the user colour is copied into a WPF Color, so an alpha below
                // 255 gives a partly transparent row.
                _ipoStyle.Setters.Add(new Setter(Border.BackgroundProperty,
                                      new SolidColorBrush(Color.FromArgb(Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.A, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.R, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.G, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.B))));
                _ipoStyle.Setters.Add(new Setter(TextBlock.ForegroundProperty,
                                       new SolidColorBrush(Color.FromArgb(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.A, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.R, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.G, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.B))));

                // The font size value is used directly as the WPF FontSize, with no conversion.
                _ipoStyle.Setters.Add(new Setter(TextElement.FontSizeProperty, (double)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size));
                // The font family is looked up by the font's name.
                _ipoStyle.Setters.Add(new Setter(TextElement.FontFamilyProperty, new FontFamily(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Name)));
                // Bold and italic are each set on the first two branches; a font with neither
                // falls through to the style check.
                if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                {
                    _ipoStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Bold));

                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                        _ipoStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Italic));
                    else
                        _ipoStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Normal));
                }
                else if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                {
                    _ipoStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Italic));

                    // This branch runs only when Bold is false, so the weight set here is Normal.
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                        _ipoStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Bold));
                    else
                        _ipoStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Normal));
                }
                else if ((int)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Style == 0)
                {
                    _ipoStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Normal));
                    _ipoStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Normal));
                }

                // With both underline and strikeout, two setters target the same property and the
                // later one, strikethrough, wins.
                if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                {
                    _ipoStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, TextDecorations.Underline));
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                        _ipoStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, TextDecorations.Strikethrough));
                }
                else if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                {
                    _ipoStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, TextDecorations.Strikethrough));
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                        _ipoStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, TextDecorations.Underline));
                }
                else
                {
                    _ipoStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, null));
                }

                ((TableView)(grdIPO).View).RowStyle = null;
                ((TableView)(grdIPO).View).RowStyle = _ipoStyle;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        /// <summary>
        /// Re-applies the current user settings to the grid of the selected tab only. Other tabs
        /// pick them up when their grid is rebuilt on selection.
        /// </summary>
        public void ApplyIPOSettings()
        {
            try
            {
                // Before any tab has been selected there is no grid, and nothing happens.
                if (_grdIPO != null)
                {
                    SetIPOGridAppearanceSettings(this._grdIPO);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        #endregion

        #region Others
        /// <summary>
        /// Hides column menu entries whose Name equals one of seven header texts. Entries with
        /// other names, including ListingPrice, Opening and CurrentPrice, stay visible, and other
        /// menu types are left alone.
        /// </summary>
        private void IPO_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType == GridMenuType.Column)
                {
                    // Items are hidden, not removed, so the index loop over e.Items stays valid.
                    for (int i = 0; i < e.Items.Count; i++)
                    {
                        if ((e.Items[i]).Name == Constants.CompanyName ||
                            (e.Items[i]).Name == Constants.Price ||
                            (e.Items[i]).Name == Constants.OpenDate ||
                            (e.Items[i]).Name == Constants.CloseDate ||
                            (e.Items[i]).Name == Constants.Quantity ||
                            (e.Items[i]).Name == Constants.MinimumAmount ||
                            (e.Items[i]).Name == Constants.ListingDate)
                        {
                            (e.Items[i]).IsVisible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        /// <summary>
        /// Turns a single left click on a column header into a sort through SortbyColumn. Right
        /// clicks, double clicks and clicks elsewhere do nothing here.
        /// </summary>
        private void IPO_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    if (e.ClickCount == 1)
                    {
                        // Sorting is skipped on an empty grid.
                        if (_grdIPO.GetTopLevelGroupCount() <= 0)
                            return;

                        // Only clicks on a column header button trigger sorting.
                        if (e.OriginalSource is System.Windows.Controls.Button)
                        {
                            // GetParentObject walks up from the clicked button to the enclosing
                            // GridColumn. A button outside any column gives null, and no sort
                            // happens.
                            GridColumn column = (e.OriginalSource as DependencyObject).GetParentObject<GridColumn>();
                            if (column != null)
                            {
                                SortbyColumn(column);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        /// <summary>
        /// Updates _sortInfo, then sorts the list behind the selected tab by the clicked column's
        /// FieldName.
        /// </summary>
        private void SortbyColumn(GridColumn col)
        {
            try
            {
                // 1 means ascending and 2 descending, as SortCollection reads them.
                int sorttype;
                if (col != null)
                {
                    TabItem selectedTab = tabcontainer.SelectedItem as TabItem;
                    // Sorting is skipped while a filter is active.
                    if (!string.IsNullOrEmpty(_grdIPO.FilterString) && _grdIPO.IsFilterEnabled)
                        return;

                    // A second click on the same ascending column switches to descending; any
                    // other click sorts ascending.
                    if (_sortInfo.FieldName == col.FieldName && _sortInfo.SortOrder == ListSortDirection.Ascending)
                    {
                        // Trace: starting from Descending on ColumnName, a first click on that
                        // column takes the else branch and sorts ascending. A second click gives
                        // descending, and a third goes back to ascending.
                        _sortInfo.SortOrder = ListSortDirection.Descending;
                        sorttype = 2;
                    }
                    else
                    {
                        _sortInfo.FieldName = col.FieldName;
                        _sortInfo.SortOrder = ListSortDirection.Ascending;
                        sorttype = 1;
                    }
                    if (selectedTab != null)
                    {
                        // The selected tab decides which list is sorted. Its grid is _grdIPO,
                        // because selecting the tab rebuilt it.
                        switch (selectedTab.Name.ToUpper())
                        {
                            case "TIOPENNOW":
                                SortCollection(IPOController.Reference.IPOListOpennow, col.FieldName, sorttype);
                                break;
                            case "TINEWLISTING":
                                SortCollection(IPOController.Reference.IPOList, col.FieldName, sorttype);
                                break;
                            case "TITOBELISTED":
                                SortCollection(IPOController.Reference.IPOListtobelisted, col.FieldName, sorttype);
                                break;
                            case "TIUPCOMMINGIPO":
                                SortCollection(IPOController.Reference.IPOListupcoming, col.FieldName, sorttype);
                                break;
                            default:
                                break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        /// <summary>
        /// Orders the rows by the property named keyName and makes that ordering the grid's source;
        /// the ObservableCollection itself keeps its order.
        /// </summary>
        private void SortCollection(System.Collections.ObjectModel.ObservableCollection<IPOModle> lstIpo, string keyName, int sorttype)
        {
            try
            {
                // Sorting reads the named property by reflection on each row; a field name that is
                // not a property on the row type throws and is logged.
                IEnumerable<IPOModle> lst = lstIpo;
                // Any sorttype other than 1 or 2 binds the rows in their current order.
                switch (sorttype)
                {
                    case 1:
                        // OrderBy compares the boxed property values with the default comparer, so
                        // the values must be comparable with each other, and a null value sorts
                        // first. The ordering is deferred and runs again each time the grid
                        // enumerates lst.
                        lst = lst.OrderBy(a => a.GetType().GetProperty(keyName).GetValue(a, null));
                        break;
                    case 2:
                        lst = lst.OrderByDescending(a => a.GetType().GetProperty(keyName).GetValue(a, null));
                        break;
                }
                // The sorted sequence replaces the collection view as the grid source.
                _grdIPO.ItemsSource = lst;
                // Because lst is a LINQ sequence and not the collection view, rows added to the
                // list later are not pushed to this grid. Selecting the tab again rebinds the grid
                // to the view.
                _grdIPO.RefreshData();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        #endregion
        #endregion

        #region Smart Search
        /// <summary>
        /// Returns the live collection for the named module, not a copy, so callers share later
        /// changes. IPOType.NONE, or any other value with no case, returns the new empty
        /// collection.
        /// </summary>
        public ObservableCollection<IPOModle> GetDataForSmartSearch(bool isNewsModule, string module)
        {
            try
            {
                ObservableCollection<IPOModle> ipoObj = new ObservableCollection<IPOModle>();

                // When not called from the news module, an empty collection is returned.
                if (isNewsModule)
                {
                    if (!String.IsNullOrEmpty(module))
                    {
                        // Enum.Parse ignores case but throws on an unknown name, which returns
                        // null through the catch.
                        IPOType type = ((IPOType)Enum.Parse(typeof(IPOType), module, true));
                        switch (type)
                        {
                            case IPOType.UPCOMINGIPO:
                                ipoObj = IPOController.Reference.IPOListupcoming;
                                break;
                            case IPOType.OPENNOWIPO:
                                ipoObj = IPOController.Reference.IPOListOpennow;
                                break;
                            case IPOType.NEWLISTINGIPO:
                                ipoObj = IPOController.Reference.IPOList;
                                break;
                            case IPOType.TOBELISTEDIPO:
                                ipoObj = IPOController.Reference.IPOListtobelisted;
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        // An empty module falls back to the upcoming list.
                        ipoObj = IPOController.Reference.IPOListupcoming;
                    }
                }
                return ipoObj;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("GetDataForSmartSearch", ex.Message + " - " + ex.StackTrace);
                return null;
            }


        }


        /// <summary>
        /// Selects the tab that matches the module type. Values without a case leave the selected
        /// tab as it is.
        /// </summary>
        public void SetIPOType(Constants.NewsNeventsModuleType ipoType)
        {
            try
            {
                switch (ipoType)
                {
                    case NewsNeventsModuleType.NEWLISTINGIPO:
                        tabcontainer.SelectedItem = tiNewListing;
                        break;
                    case NewsNeventsModuleType.OPENNOWIPO:
                        tabcontainer.SelectedItem = tiOpenNow;
                        break;
                    case NewsNeventsModuleType.UPCOMINGIPO:
                        tabcontainer.SelectedItem = tiUpCommingIPO;
                        break;
                    case NewsNeventsModuleType.TOBELISTEDIPO:
                        tabcontainer.SelectedItem = tiTobeListed;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("SetIPOType", ex.Message + " - " + ex.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// Asks for upcoming data through OnRequest with the Subscribe code, whereas the other
        /// three modules go through initPrimary and getRequest. Nothing is sent when no handler is
        /// attached.
        /// </summary>
        public void SendRequest()
        {
            NewEvents eventModal = new NewEvents();
            eventModal.TS_Index = "0";
            eventModal.TranCode = ModuleRequestCode.Value;
            eventModal.Module = ((int)ModuleType.UPCOMINGIPO).ToString();
            eventModal.ExchangeTime = "0";
            // The stored upcoming version is sent trimmed as the start version so only newer data
            // comes back; null, empty or "0" requests from "0".
            eventModal.StartVersion = (IPOController.Reference.Maxversionupcoming != "0" && !string.IsNullOrEmpty(IPOController.Reference.Maxversionupcoming)) ? IPOController.Reference.Maxversionupcoming.Trim() : "0";
            // EndVersion stays "0". Together with the trimmed start, a stored version " 42 " goes
            // out as StartVersion "42".
            eventModal.EndVersion = "0";

            if (OnRequest != null)
            {
                OnRequest(Constants.RequestTranCode.Subscribe, eventModal.ToString());
            }
        }

        /// <summary>
        /// Parses one response message, already split into fields, for any of the four modules and
        /// appends its records to the matching controller list. Only field 6 and the fields from 8
        /// onward are read. Version storage, the notifications and the refresh then run for every
        /// message that gets past the header, including messages with no records.
        /// </summary>
        public void UpdateData(string[] data)
        {
            try
            {
                // Header fields 8 to 13 carry data length, record count, more count, the validated
                // flag, the module type and the version; records start at 14.
                int Datalength = Convert.ToInt32(data[8]);
                // Convert.ToInt32 throws on a non-numeric header field; the outer catch then logs
                // it and the whole message is dropped.
                int totalRecords = Convert.ToInt32(data[9]);
                int moreCount = Convert.ToInt32(data[10]);
                string sType = "0";
                // A validatedRecords value of 1 is the only one that raises the per-module
                // notifications below.
                int validatedRecords = Convert.ToInt32(data[11]);
                int moduleType = Convert.ToInt32(data[12]);
                // Only the first response sets IPOResponseDt; later responses keep that time until
                // the default date is restored.
                if (IPOResponseDt == CConstants.DefaultDate)
                {
                    // ParseExact needs exactly fourteen digits, from year to second. Any other
                    // text throws into the outer catch, and nothing from the message is stored.
                    IPOResponseDt = DateTime.ParseExact(data[6], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }

                // An empty version field means no new records; the stored version for the module
                // is kept so SetMaxVersion writes the same value back.
                if ((data[13].Length) != (0))
                {
                    // lastindex is the total number of fields in the message.
                    int lastindex = data.Length;
                    sType = data[13];
                    // index advances by one for every field read; nextIndex remembers where the
                    // record after the last cleanly parsed one begins.
                    int index = 14;
                    int nextIndex = 14;

                    // totalRecords controls the loop even when fewer fields remain; an
                    // out-of-range read lands in the per-record catch.
                    for (int i = 0; i < totalRecords; i++)
                    {
                        try
                        {
                            // An unknown moduleType reads no fields and adds no rows, although the
                            // loop still runs totalRecords times.
                            switch (moduleType)
                            {
                                case (int)ModuleType.NEWLISTINGIPO:
                                    // New listing records have ten fields: CompanyId,
                                    // ExchangeSegment, IssueType, OnlyForInst, Duration, current
                                    // price, IPOPriceTo, IPOPriceFrom, listing date and opening
                                    // price.
                                    NewListings nlist = new NewListings();
                                    // Fields are read by position; each case must consume exactly
                                    // its record's field count, or every later record in the
                                    // message shifts.
                                    nlist.CompanyId = data[index++]; nlist.ExchangeSegment = data[index++]; nlist.IssueType = data[index++];
                                    // IssueTypeName is built as "10000" followed by the integer
                                    // parse of IssueType; e.g. IssueType "25" gives "1000025".
                                    // SGBold and the smart-search focus use this value as the feed
                                    // token.
                                    nlist.IssueTypeName = "10000" + Convert.ToString(Utilities.ParseInt(nlist.IssueType));
                                    // The ExchangeSegment read from the record is overwritten
                                    // here, so every new listing carries "10000" and passes the
                                    // non-empty filter in SGBold.
                                    nlist.ExchangeSegment = "10000";
                                    nlist.OnlyForInst = data[index++]; nlist.Duration = data[index++];
                                    // Arpu receives the current price, which later feeds LTP.
                                    nlist.Arpu = Global.Utility.ParseFloat(data[index++]);
                                    nlist.IPOPriceTo = data[index++];
                                    nlist.IPOPriceFrom = Global.Utility.ParseFloat(data[index++]);
                                    string dt = data[index++];
                                    // The date text is read as day-month-year with dashes; UpdTime
                                    // then holds it as short date text in the current culture.
                                    nlist.ListingDt = dt.ParseDate("dd-MM-yyyy");
                                    nlist.UpdTime = nlist.ListingDt.ToShortDateString();
                                    // Eps receives the opening price, the base of the percent
                                    // change below.
                                    nlist.Eps = Global.Utility.ParseFloat(data[index++]);
                                    float currentPrice = nlist.Arpu;
                                    float openingPrice = nlist.Eps;
                                    // Percent change of current price over opening price; e.g.
                                    // opening 100, current 112.5 gives 12.5. A zero opening price
                                    // leaves LTP at 0 rather than dividing by zero.
                                    nlist.LTP = openingPrice != 0f ? (currentPrice - openingPrice) / openingPrice * 100f : openingPrice;
                                    // Rows are appended; nothing here replaces an existing row
                                    // with the same CompanyId.
                                    IPOController.Reference.IPOList.Add(nlist);
                                    break;
                                case (int)ModuleType.TOBELISTEDIPO:
                                    // To be listed records have ten fields: CompanyId,
                                    // CompanyName, IssueType, OnlyForInst, both prices, open date,
                                    // close date, MinAmt and Instrument.
                                    TObeListed tbl = new TObeListed();
                                    tbl.CompanyId = data[index++]; tbl.CompanyName = data[index++]; tbl.IssueType = data[index++]; tbl.OnlyForInst = data[index++]; tbl.IPOPriceFrom = (data[index++]); tbl.IPOPriceTo = data[index++];
                                    string odt = data[index++];
                                    // Dates are kept both as parsed values and as short date text;
                                    // the text is what the OpnDtText and CloseDtText columns sort
                                    // on.
                                    tbl._DateOpen = (odt.ParseDate("dd-MM-yyyy"));
                                    tbl.OpnDtText = tbl._DateOpen.ToShortDateString();
                                    string cdt = data[index++];
                                    tbl._DateClose = (cdt.ParseDate("dd-MM-yyyy"));
                                    tbl.CloseDtText = tbl._DateClose.ToShortDateString();
                                    tbl.MinAmt = data[index++]; tbl.Instrument = data[index++];
                                    IPOController.Reference.IPOListtobelisted.Add(tbl);
                                    break;
                                case (int)ModuleType.OPENNOWIPO:
                                    // Open now records have eight fields: CompanyId, CompanyName,
                                    // both prices, open and close dates, MinOrdQty and MinAmt.
                                    // There is no IssueType or OnlyForInst, so two records occupy
                                    // fields 14 to 21 and 22 to 29.
                                    OpenNow opn = new OpenNow();
                                    opn.CompanyId = data[index++]; opn.CompanyName = data[index++];
                                    opn.IPOPriceFrom = (data[index++]); opn.IPOPriceTo = data[index++];
                                    string odt1 = data[index++];
                                    opn._DateOpen = (odt1.ParseDate("dd-MM-yyyy"));
                                    opn.OpnDtText = opn._DateOpen.ToShortDateString();
                                    string cdt1 = data[index++];
                                    opn._DateClose = (cdt1.ParseDate("dd-MM-yyyy"));
                                    opn.CloseDtText = opn._DateClose.ToShortDateString();
                                    opn.MinOrdQty = data[index++]; opn.MinAmt = data[index++];
                                    IPOController.Reference.IPOListOpennow.Add(opn);
                                    break;
                                case (int)ModuleType.UPCOMINGIPO:
                                    // Upcoming records have ten fields: CompanyId, CompanyName,
                                    // IssueType, OnlyForInst, both prices, both dates, MinOrdQty
                                    // and MinAmt.
                                    UPIPO ipo = new UPIPO();
                                    ipo.CompanyId = data[index++]; ipo.CompanyName = data[index++]; ipo.IssueType = data[index++]; ipo.OnlyForInst = data[index++];
                                    ipo.IPOPriceFrom = (data[index++]); ipo.IPOPriceTo = data[index++];
                                    string odt2 = data[index++];
                                    ipo._DateOpen = (odt2.ParseDate("dd-MM-yyyy"));
                                    ipo.OpnDtText = ipo._DateOpen.ToShortDateString();
                                    string cdt2 = data[index++];
                                    ipo._DateClose = (cdt2.ParseDate("dd-MM-yyyy"));
                                    ipo.CloseDtText = ipo._DateClose.ToShortDateString();
                                    ipo.MinOrdQty = data[index++]; ipo.MinAmt = data[index++];
                                    IPOController.Reference.IPOListupcoming.Add(ipo);
                                    break;

                            }
                            // nextIndex marks where the last fully parsed record ended.
                            nextIndex = index;
                        }
                        catch (Exception ex)
                        {
                            // A failed record is logged and skipped; index only jumps ahead by
                            // four when lastindex is below nextIndex, otherwise parsing resumes
                            // from wherever the failing record stopped.
                            if (lastindex < nextIndex)
                            {
                                index = nextIndex + 4;
                            }
                            GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
                        }
                    }
                }
                else
                {

                    // With no version in the message, the stored version of the module is reused;
                    // an unknown module leaves sType at "0".
                    switch (moduleType)
                    {
                        case (int)Constants.ModuleType.NEWLISTINGIPO:
                            sType = IPOController.Reference.MaxversionNewlisting;
                            break;
                        case (int)Constants.ModuleType.UPCOMINGIPO:
                            sType = IPOController.Reference.Maxversionupcoming;
                            break;
                        case (int)Constants.ModuleType.OPENNOWIPO:
                            sType = IPOController.Reference.MaxversionOpennow;
                            break;
                        case (int)Constants.ModuleType.TOBELISTEDIPO:
                            sType = IPOController.Reference.MaxversionTobelisted;
                            break;

                    }
                }

                // Notifications are raised only when the server marks the batch validated, except
                // new listings, which always notify; new listings are also subscribed to the feed
                // here.
                switch (moduleType)
                {
                    case (int)Constants.ModuleType.NEWLISTINGIPO:
                        if (validatedRecords == 1)
                        {
                            // The whole IPOList is passed, so rows from earlier batches are
                            // subscribed again with each validated batch.
                            SGBold(IPOController.Reference.IPOList.OfType<NewListings>().ToList());
                        }
                        // Raised for every new listings message, whether or not validatedRecords
                        // is 1.
                        IPOController.Reference.NotifyPropertyChanged();
                        break;
                    case (int)Constants.ModuleType.TOBELISTEDIPO:
                        if (validatedRecords == 1)
                        {
                            IPOController.Reference.NotifyPropertyChanged1();
                        }
                        break;
                    case (int)Constants.ModuleType.UPCOMINGIPO:
                        if (validatedRecords == 1)
                        {
                            IPOController.Reference.NotifyPropertyChanged2();
                        }
                        break;
                    case (int)Constants.ModuleType.OPENNOWIPO:
                        if (validatedRecords == 1)
                        {
                            IPOController.Reference.NotifyPropertyChanged3();
                        }
                        break;
                }
                // The comparison runs before SetMaxVersion, so it sees the previous version
                // against the incoming one.
                bool iscomapreVersion = IPOController.Reference.CompareversionNo(moduleType, sType);
                // Stores sType as the module's version for the next request and as the cache
                // version.
                SetMaxVersion(moduleType, sType);
                // Called after every message that reaches this point, whatever the module.
                LoginEvents.Reference.DetailRequest();
                // Refresh touches UI elements, so it is queued on the dispatcher; UpdateData may
                // run off the UI thread.
                Dispatcher.BeginInvoke(new Action(Refresh));
                #region Subscribe
                // Smart search is told only when the record count equals the data length field.
                if (totalRecords == Datalength)
                {
                    // For example, a message with totalRecords 5 and Datalength 5 notifies smart
                    // search; one with 5 and 12 does not.
                    switch (moduleType)
                    {
                        case (int)Constants.ModuleType.NEWLISTINGIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                // Handlers receive the IPOType name, the same text that
                                // GetDataForSmartSearch and SendSmartSearchIPOReq parse back.
                                UpdateInSmartSearch(IPOType.NEWLISTINGIPO.ToString());
                            }
                            break;
                        case (int)Constants.ModuleType.TOBELISTEDIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                UpdateInSmartSearch(IPOType.TOBELISTEDIPO.ToString());
                            }
                            break;
                        case (int)Constants.ModuleType.UPCOMINGIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                UpdateInSmartSearch(IPOType.UPCOMINGIPO.ToString());
                            }
                            break;
                        case (int)Constants.ModuleType.OPENNOWIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                UpdateInSmartSearch(IPOType.OPENNOWIPO.ToString());
                            }
                            break;
                    }
                }


                #endregion

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        /// <summary>
        /// Builds market watch items from the given new listings and asks for a feed subscription
        /// through OnFeedRequest with true.
        /// </summary>
        private void SGBold(List<NewListings> lstToken)
        {
            // Subscription happens only while IsSubscribeIPO is set.
            if (IsSubscribeIPO)
            {
                // Only new listings with a non-empty segment are subscribed; IssueTypeName serves
                // as both scrip code and token.
                List<MarketWatchItem> mwItems = lstToken.Select(c => new MarketWatchItem { MarketPicExchange = c.ExchangeSegment, ScripCode = c.IssueTypeName, Token = c.IssueTypeName })
                                                       .Where(m => !string.IsNullOrEmpty(m.MarketPicExchange)).ToList();
                // An empty item list raises nothing.
                if (mwItems.Count() > 0)
                {
                    if (OnFeedRequest != null)
                    {
                        // true asks OnFeedRequest to subscribe; RemoveSubscribedFeed passes false
                        // for the same items.
                        OnFeedRequest(mwItems, true);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a price tick to matching new listing rows and recomputes their percent change;
        /// rows in the other three lists are not touched.
        /// </summary>
        public void UpdateFeed(Tick tk)
        {
            try
            {
                // ScripCode is parsed as a float. Text that cannot be parsed throws and is logged,
                // and zero or negative prices are ignored.
                if (Convert.ToSingle(tk.ScripCode) > 0)
                {
                    // Rows match on ExchangeSegment and IssueType, while subscription keys use
                    // IssueTypeName; changing either side changes which rows receive ticks.
                    var tickData = IPOController.Reference.IPOList.OfType<NewListings>().Where(m => m.ExchangeSegment == tk.Exchange.ToString() && m.IssueType == tk.ScripName);
                    if (tickData != null)
                    {
                        // The lock only excludes other code that also locks IPOList itself.
                        lock (IPOController.Reference.IPOList)
                        {
                            foreach (var c in tickData)
                            {
                                // The tick's ScripCode is read as the current price and stored in
                                // Arpu; only values above zero reach here.
                                c.Arpu = Convert.ToSingle(tk.ScripCode);
                                // Same formula as in UpdateData, so a live tick and a fresh record
                                // give the same LTP; e.g. Eps 80 and a tick of 72 give -10. Zero
                                // Eps yields 0.
                                c.LTP = c.Eps != 0f ? ((c.Arpu - c.Eps) / c.Eps) * 100f : c.Eps;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }

        }

        /// <summary>
        /// Writes the version for the given module and passes it on as getIPOData's cache version;
        /// an unknown module only sets the cache version.
        /// </summary>
        private void SetMaxVersion(int moduleType, string sType)
        {
            try
            {
                switch (moduleType)
                {
                    case (int)Constants.ModuleType.NEWLISTINGIPO:
                        IPOController.Reference.MaxversionNewlisting = sType;
                        break;
                    case (int)Constants.ModuleType.UPCOMINGIPO:
                        IPOController.Reference.Maxversionupcoming = sType;
                        break;
                    case (int)Constants.ModuleType.OPENNOWIPO:
                        IPOController.Reference.MaxversionOpennow = sType;
                        break;
                    case (int)Constants.ModuleType.TOBELISTEDIPO:
                        IPOController.Reference.MaxversionTobelisted = sType;
                        break;
                }
                // The cache version is set from the last response's version whatever the module.
                IPOController.Reference.getIPOData.SetCacheVersion(sType);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        /// <summary>
        /// Unsubscribes the same items SGBold subscribed, built the same way, so the keys match.
        /// </summary>
        public void RemoveSubscribedFeed()
        {
            // Nothing is sent when IPOList is empty, so this must run before ClearIPO or
            // DisposeIPO empties it.
            if (IPOController.Reference.IPOList.Count > 0)
            {
                List<MarketWatchItem> mwItems = IPOController.Reference.IPOList.OfType<NewListings>().Select(c => new MarketWatchItem { MarketPicExchange = c.ExchangeSegment, ScripCode = c.IssueTypeName, Token = c.IssueTypeName })
                                                            .Where(m => !string.IsNullOrEmpty(m.MarketPicExchange)).ToList();
                if (OnFeedRequest != null)
                {
                    // false asks OnFeedRequest to drop the subscriptions that SGBold added with
                    // true.
                    OnFeedRequest(mwItems, false);
                }

            }
        }

        /// <summary>
        /// Shows the new listing tab and focuses the row for the given market watch item, matched
        /// the same way SGBold built its items.
        /// </summary>
        public void DisplayDPSRStockInIPONewListing(MarketWatchItem mktitem)
        {
            // Switching to the new listing tab rebuilds _grdIPO, so the search below uses the new
            // grid.
            tabcontainer.SelectedIndex = 2;

            // If the grid has no rows, or the item is not found, the tab is shown without moving
            // focus.
            if (_grdIPO.GetTopLevelGroupCount() > 0)
            {

                // Rows are matched by segment and IssueTypeName, the same key used for feed
                // subscription.
                NewListings newListings = IPOController.Reference.IPOList.OfType<NewListings>().FirstOrDefault(m => m.ExchangeSegment == mktitem.MarketPicExchange && m.IssueTypeName == mktitem.Token);
                if (newListings != null)
                {
                    // The index in IPOList is used as the grid row handle, which holds only while
                    // the grid is unsorted.
                    var rowIndex = IPOController.Reference.IPOList.IndexOf(newListings);
                    if (rowIndex >= 0)
                        _grdIPO.View.FocusedRow = _grdIPO.GetRow(rowIndex);
                }
            }

        }

        /// <summary>
        /// Sends the data request for the module named by ipoType, the same way the tab selection
        /// handler and SendRequest do, without changing the selected tab.
        /// </summary>
        public void SendSmartSearchIPOReq(string ipoType)
        {
            try
            {
                var type = IPOType.NONE;
                // A failed parse leaves type as NONE, so no request is sent.
                bool result = Enum.TryParse(ipoType, out type);
                switch (type)
                {
                    case IPOType.UPCOMINGIPO:
                        // Upcoming goes through OnRequest; the other three modules go through
                        // initPrimary.
                        SendRequest(); // UpcomingIPO
                        break;
                    case IPOType.OPENNOWIPO:
                        if (initPrimary != null)
                        {
                            initPrimary(getRequest(1).ToString());
                        }
                        break;
                    case IPOType.NEWLISTINGIPO:
                        if (initPrimary != null)
                        {
                            initPrimary(getRequest(2).ToString());
                        }
                        break;
                    case IPOType.TOBELISTEDIPO:
                        if (initPrimary != null)
                        {
                            initPrimary(getRequest(3).ToString());
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("SendSmartSearchIPOReq", ex.Message + " - " + ex.StackTrace);
            }
        }
    }
}
