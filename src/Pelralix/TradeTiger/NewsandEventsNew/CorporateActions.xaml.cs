/*
 * Shows corporate-action rows in a DevExpress grid, lets the user narrow them by interval, scrip
 * and action type, and keeps live prices on those rows. The constructor makes sure the shared
 * CorporateActionController exists and then has it load data; the controller calls back into
 * UpdateInSummary, which copies its filtered rows into PagedCAController and subscribes their
 * feeds. The grid's default view over the controller's CAistBase (icv) is what the filter builders
 * and UpdateFeed read. Sorting on the two date columns is sent out as request strings, and
 * UpdateCAWSortedColumnFeeds applies the replies; the sortRequestState handshake in
 * ApplyPendingSort then re-sorts once the replies have arrived. Context-menu actions and double
 * clicks are turned into events carrying the exchange and scrip code.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    #region NameSpaceReferences
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;
    using MenuContainer;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderServices;

    #endregion
    /// <summary>
    /// Interaction logic for CorporateActions.xaml
    /// </summary>
    public partial class CorporateActions : UserControl
    {
        #region Variables
        /// <summary>
        /// Handler shape for OnAddScripAdvMktSummary: a source name and the list of watch items.
        /// SelectedRowInNewsAndEvent raises that event with "CorporateActions" as the source when
        /// its message equals Constants.WLAddScrip.
        /// </summary>
        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);
        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary;
        /// <summary>
        /// Every constructor call overwrites this static field, so it points at the most recently
        /// built control. UpdateInSummary reaches the grid through it rather than through the
        /// instance that registered the callback.
        /// </summary>
        public static CorporateActions refernce;

        /// <summary>
        /// Default view over CorporateActionController.Reference.CAistBase, sorted by CAAdDtStr
        /// descending. BindDataCA assigns it, and UpdateFeed, the filter builders and
        /// RefreshCAScripts/RefreshCATypes enumerate it. They therefore see the rows in the view's
        /// order, and only after BindDataCA has run.
        /// </summary>
        public ICollectionView icv;
        public List<MarketWatchItem> DpCorpaction;
        public bool IsCAReconnect;
        /// <summary>
        /// Gate for all feed traffic: SubscribeFeed, UnSubscribeFeed and RemoveSubscribedFeed raise
        /// OnFeedRequest only while this is true.
        /// </summary>
        public bool IsSubscribeCA;
        /// <summary>
        /// Items source of the scrip combo, with ALL at index 0. Being an ObservableCollection, it
        /// updates the combo by itself. Its edits are queued on the dispatcher (AddDefaultScrips,
        /// AddSymbol, RefreshCAScripts), so they run on the UI thread in the order they were
        /// queued.
        /// </summary>
        private ObservableCollection<string> caScrips = new ObservableCollection<string> { CConstants.ALL };
        /// <summary>
        /// Items source of the type combo, with ALL at index 0. A plain List does not notify the
        /// combo, which is why RefreshFilterItems and RefreshCATypes call cbxCATypes.Items.Refresh
        /// after changing it.
        /// </summary>
        private List<string> caTypes = new List<string> { CConstants.ALL };
        /// <summary>
        /// Field name and direction of the current sort, as toggled by SortingDiverter.
        /// </summary>
        private GridSortInfo gsNewsnEvents;
        private NewsNEventsContextMenu cmNewsNEvents;
        /// <summary>
        /// Date column (CAExDt or CARecDt) most recently clicked for a server sort.
        /// ApplyPendingSort passes it back to SortingDiverter once the sort replies are in.
        /// </summary>
        private GridColumn dtColumn;
        /// <summary>
        /// Two-step handshake for date-column sorts, 0 = idle. SendSortRequestForColumn normally
        /// sends two requests (CA and INW), and each reply carrying sort code 1 queues
        /// ApplyPendingSort. The first call moves 0 to 1 and the second sees 1, sorts and goes back
        /// to 0. When there are no INW scrips only one request goes out, so BuildINWSortRequest
        /// sets the state to 1 itself and the single reply sorts at once.
        /// </summary>
        private int sortRequestState;
        private int anTextFont;
        /// <summary>
        /// Row style rebuilt from the user settings on every call to
        /// SetCorporateactionGridAppearanceSettings.
        /// </summary>
        private Style eventsStyle;
        private double scriptBatchCARow;
        public DateTime ResponseDt;
        /// <summary>
        /// Rows whose feeds RemoveSubscribedFeed unsubscribes; that method sets this field to null
        /// afterwards.
        /// </summary>
        public IList<CorporateActionsModel> icalist;
        /// <summary>
        /// Hit info from the latest preview mouse-up, used to tell header sort clicks from right
        /// clicks on empty space.
        /// </summary>
        private TableViewHitInfo mouseEventRowInfo;

        /// <summary>
        /// Group name stamped on every row that UpdateInSummary pushes into the paged collection.
        /// </summary>
        private const string CorporateActionGroup = "CorporateAction";
        /// <summary>
        /// Key under which this view is removed from SourcesBehavior in RemoveSubscribedFeed.
        /// </summary>
        private const string CorporateActionSource = "CorporateActions";

        #endregion

        #region PropertyDeclare

        public CorporateActionsModel canews
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only access to the most recently constructed instance.
        /// </summary>
        public static CorporateActions Refernce
        {
            get
            {
                return CorporateActions.refernce;
            }

        }

        #endregion
        #region Constructor

        /// <summary>
        /// Order matters here. The controller must exist before BindDataCA calls
        /// Reference.LoadData, and DataContext is set before InitializeComponent so that XAML
        /// bindings resolve against the paged controller. Appearance settings need
        /// tvFrmNewsnEvents, which exists only after InitializeComponent. The context-menu handlers
        /// are wired last, on a menu instance owned by this control.
        /// </summary>
        public CorporateActions()
        {
            refernce = this;
            // A controller is created only when none exists. DisposeCAObject sets Reference to
            // null, so a control built after a dispose gets a fresh controller.
            if (CorporateActionController.Reference == null)
                CorporateActionController.CreateCorporateActionController();
            canews = new CorporateActionsModel();
            DataContext = PagedCAController.Reference;
            this.InitializeComponent();
            this.SetCorporateactionGridAppearanceSettings();
            this.BindDataCA();
            // Matches the default view sort. Because SortingDiverter only reverses a field that is
            // ascending, the first click on the CAAdDtStr header moves it to ascending (sort_order
            // 1), not to descending.
            gsNewsnEvents = new GridSortInfo("CAAdDtStr", ListSortDirection.Descending);
            cmNewsNEvents = new Pelralix.TradeTiger.MenuContainer.NewsNEventsContextMenu();
            cmNewsNEvents.mnuAddScrip.Click += new RoutedEventHandler(mnuAddScrip_Click);
            cmNewsNEvents.mnuItemBuy.Click += new RoutedEventHandler(mnuItemBuy_Click);
            cmNewsNEvents.mnuItemSell.Click += new RoutedEventHandler(mnuItemSell_Click);
            cmNewsNEvents.mnuMktDepth.Click += new RoutedEventHandler(mnuMktDepth_Click);
            gridControlCA.ContextMenu = cmNewsNEvents.cmNewsNEvents;

        }
        #endregion

        /// <summary>
        /// Bind data to the grid and set the default sorting.
        /// </summary>
        private void BindDataCA()
        {
            // The callback is registered before LoadData, so paged results produced by the load
            // reach this grid. It is a static slot, so the last control constructed receives every
            // update.
            CorporateActionController.OnAddPagedCollection = new Action(this.UpdateInSummary);

            CorporateActionController.Reference.LoadData();
            // GetDefaultView returns the view that WPF shares for this collection, so the sort
            // added below applies to every binding that uses the default view of CAistBase.
            icv = CollectionViewSource.GetDefaultView(CorporateActionController.Reference.CAistBase);

            // Sorting Default
            icv.SortDescriptions.Add(new SortDescription("CAAdDtStr", ListSortDirection.Descending));

            this.gridControlCA.MouseDoubleClick += new MouseButtonEventHandler(gridControlCA_MouseDoubleClick);
            this.cbxCAScrips.ItemsSource = caScrips;
            this.cbxCATypes.ItemsSource = caTypes;
            // Index 0 is ALL in both lists, so the filters start unrestricted.
            cbxCAScrips.SelectedIndex = 0;
            cbxCATypes.SelectedIndex = 0;
            // The sort handshake starts idle, and ResponseDt starts at the default date.
            sortRequestState = 0;
            IsCAReconnect = false;
            ResponseDt = CConstants.DefaultDate;
            this.cbxCAScrips.ItemsSource = caScrips;
        }

        /// <summary>
        /// Empties the shared base list and drops the controller. Later calls that read
        /// CorporateActionController.Reference need a new controller, which the constructor creates
        /// when it finds none. Most handlers here catch and log what they hit.
        /// </summary>
        public void DisposeCAObject()
        {
            try
            {
                CorporateActionController.Reference.CAistBase.Clear();
                CorporateActionController.Reference = null;
            }
            catch (Exception exe)
            {

                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }
        /// <summary>
        /// Builds a fresh row style from UserSettings: the AN* colours, font size and family,
        /// weight, style and text decorations, plus a white background and foreground for the
        /// focused row. The style is assigned to the table view at the end, so calling this again
        /// replaces the previous look. A failure anywhere is logged and the old row style stays in
        /// place.
        /// </summary>
        public void SetCorporateactionGridAppearanceSettings()
        {
            try
            {
                /// font
                anTextFont = (int)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size;
                eventsStyle = new Style(typeof(RowControl));

                // While a row has focus, this trigger sets both its background and its foreground
                // to white.
                Trigger toogle1 = new Trigger();
                toogle1.Property = DataViewBase.IsFocusedRowProperty;
                toogle1.Value = true;
                toogle1.Setters.Add(new Setter(Border.BackgroundProperty, new SolidColorBrush(Colors.White)));
                toogle1.Setters.Add(new Setter(TextBlock.ForegroundProperty, new SolidColorBrush(Colors.White)));
                eventsStyle.Triggers.Add(toogle1);

                // Background and foreground colours are copied channel by channel (A, R, G, B)
                // from the saved settings into new brushes.
                eventsStyle.Setters.Add(new Setter(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.A, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.R, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.G, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.B))));
                eventsStyle.Setters.Add(new Setter(TextBlock.ForegroundProperty, new SolidColorBrush(Color.FromArgb(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.A, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.R, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.G, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.B))));
                eventsStyle.Setters.Add(new Setter(TextElement.FontSizeProperty, (double)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size));
                eventsStyle.Setters.Add(new Setter(TextElement.FontFamilyProperty, new System.Windows.Media.FontFamily(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Name)));
                // Weight and style are chosen as follows. Bold gives weight Bold, with Italic or
                // Normal style. Italic without bold gives Italic style and weight UltraLight,
                // because the inner Bold check cannot be true on that branch. Neither flag with
                // Style equal to 0 gives UltraLight and Normal. Neither flag with any other Style
                // adds no weight or style setter, so the view's own values remain.
                if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                {
                    eventsStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Bold));
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                        eventsStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, System.Windows.FontStyles.Italic));
                    else eventsStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, System.Windows.FontStyles.Normal));
                }
                else if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                {
                    eventsStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, System.Windows.FontStyles.Italic));
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                        eventsStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Bold));
                    else
                        eventsStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.UltraLight));
                }
                else if ((int)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Style == 0)
                {
                    eventsStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.UltraLight));
                    eventsStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, System.Windows.FontStyles.Normal));
                }
                //.............Underline
                if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                {
                    eventsStyle.Setters.Add(
                new Setter(TextBlock.TextDecorationsProperty,
                new TextDecorationCollection(System.Windows.TextDecorations.Underline)));
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                    {
                        eventsStyle.Setters.Add(
                        new Setter(TextBlock.TextDecorationsProperty,
                        new TextDecorationCollection(System.Windows.TextDecorations.Strikethrough)));
                    }
                }
                else if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                {
                    eventsStyle.Setters.Add(
                new Setter(TextBlock.TextDecorationsProperty,
                new TextDecorationCollection(System.Windows.TextDecorations.Strikethrough)));
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                    {
                        eventsStyle.Setters.Add(
                        new Setter(TextBlock.TextDecorationsProperty,
                        new TextDecorationCollection(System.Windows.TextDecorations.Underline)));
                    }
                }
                else
                {
                    // With neither flag set, decorations are set explicitly to null so that rows
                    // show plain text.
                    eventsStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, null));
                }
                this.tvFrmNewsnEvents.RowStyle = null;
                this.tvFrmNewsnEvents.RowStyle = eventsStyle;

            }
            catch (Exception exe)
            {

                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }


        /// <summary>
        /// Public entry point that rebuilds the row style from the current user settings.
        /// </summary>
        public void ApplyCorporateactionSettings()
        {
            try
            {
                SetCorporateactionGridAppearanceSettings();
            }
            catch (Exception exe)
            {

                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }


        }

        #region GridControlCA EventFunctions
        /// <summary>
        /// Corp Actions double click
        /// Raises the OnViewChart event with the exchange and scrip code of the focused row.
        /// </summary>  
        private void gridControlCA_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TableViewHitInfo hitInfo = this.tvFrmNewsnEvents.CalcHitInfo(e.OriginalSource as DependencyObject);
                // A negative row handle means the double click was not on a data row, for example
                // on a header or on empty space, and nothing is raised.
                int rIndex = this.tvFrmNewsnEvents.GetRowHandleByMouseEventArgs(e);
                if (rIndex < 0)
                    return;
                // The exchange and scrip come from the focused row handle rather than from rIndex.
                // OnViewChart receives EntityName as the exchange, followed by ScripCode.
                CorporateActionsModel caModel = this.gridControlCA.GetRow(this.gridControlCA.View.FocusedRowHandle) as CorporateActionsModel;
                if (caModel != null && OnViewChart != null)
                {
                    this.OnViewChart(caModel.EntityName, caModel.ScripCode);
                }
            }
            catch (Exception exe)
            {

                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        #endregion
        /// <summary>
        /// Right Click Menu
        /// </summary>
        #region CorporateAction Right Click Menu
        /// <summary>
        /// Add Scrip to Watch List
        /// </summary>
        private void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            // An empty grid is ignored. Otherwise only the selected rows are collected (false),
            // and the WLAddScrip message routes them to OnAddScripAdvMktSummary instead of
            // OnAddScrip.
            if (this.gridControlCA.VisibleRowCount == 0)
                return;

            SelectedRowInNewsAndEvent(false, Constants.WLAddScrip);
        }

        /// <summary>
        /// Buy and sell handlers share the empty-grid guard and differ only in the side and order
        /// type passed to PlaceOrder.
        /// </summary>
        private void mnuItemBuy_Click(object sender, RoutedEventArgs e)
        {
            if (this.gridControlCA.VisibleRowCount == 0)
                return;

            this.PlaceOrder(BuySellType.Buy, Constants.IgOrderType.NormalBuy, false);
        }

        private void mnuItemSell_Click(object sender, RoutedEventArgs e)
        {
            if (this.gridControlCA.VisibleRowCount == 0)
                return;
            this.PlaceOrder(BuySellType.Sell, Constants.IgOrderType.NormalSell, false);
        }

        /// <summary>
        /// Raises OnCAMarketDepth for the focused row, but only when both its EntityName and its
        /// ScripCode are non-null and non-empty. A row missing either one raises nothing.
        /// </summary>
        private void mnuMktDepth_Click(object sender, RoutedEventArgs e)
        {
            if (this.gridControlCA.VisibleRowCount == 0)
                return;
            string exchnage = null;
            string scripcode = null;
            CorporateActionsModel caModel = this.gridControlCA.GetRow(this.gridControlCA.View.FocusedRowHandle) as CorporateActionsModel;
            if (caModel != null)
            {
                exchnage = caModel.EntityName;
                scripcode = caModel.ScripCode;
            }

            if (exchnage != null)
            {
                if (exchnage.Length > 0 && scripcode != null)
                {
                    if (scripcode.Length > 0)
                    {
                        // The third event-args value is an empty string.
                        CAOrderEventArgs _CAOrderEventArgs = new CAOrderEventArgs(exchnage, scripcode, string.Empty);
                        if (OnCAMarketDepth != null)
                        {
                            this.OnCAMarketDepth(this, _CAOrderEventArgs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the visible or the selected rows and raises the add scrip events.
        /// </summary>
        /// <param name="isFlag">true for all visible rows, false for the selected rows</param>
        /// <param name="strMsg"></param>
        private void SelectedRowInNewsAndEvent(bool isFlag, string strMsg)
        {
            // Turns grid rows into watch items and raises one event with all of them. With isFlag
            // true, every row handle from 0 to VisibleRowCount-1 is taken without removing
            // duplicates. With isFlag false, only selected rows are taken, and rows with the same
            // ScripCode and EntityName collapse into one item. Example: three selected rows, two
            // for the same scrip on one exchange, give two items. A failure partway through is
            // logged, and the items gathered before it are still sent.
            try
            {
                List<MarketWatchItem> lstScrp = new List<MarketWatchItem>();
                MarketWatchItem _Item = null;


                if (isFlag)
                {
                    try
                    {
                        for (int intIteratoe = 0; intIteratoe < this.gridControlCA.VisibleRowCount; intIteratoe++)
                        {
                            CorporateActionsModel caModel = (CorporateActionsModel)this.gridControlCA.GetRow(intIteratoe);
                            _Item = new MarketWatchItem();
                            // ExchangeCode is derived through Utility.GetExchangeCode here. The
                            // feed methods instead copy EntityName straight into ExchangeCode.
                            _Item.ExchangeCode = Global.Utility.GetExchangeCode(caModel.EntityName).ToString();
                            _Item.Exchange = caModel.EntityName;
                            _Item.Symbol = caModel.CACompanyName;
                            _Item.ScripCode = caModel.ScripCode;
                            lstScrp.Add(_Item);
                        }
                    }
                    catch (Exception exe)
                    {
                        GeneralEvents.Reference.ExceptionLog(this, exe.Message);
                    }
                }
                else
                {
                    try
                    {
                        foreach (int i in this.tvFrmNewsnEvents.GetSelectedRowHandles())
                        {
                            CorporateActionsModel caModel = (CorporateActionsModel)this.gridControlCA.GetRow(i);
                            // The duplicate check searches the list built so far, so the first
                            // selected row of each scrip and exchange pair supplies the company
                            // name.
                            _Item = lstScrp.FirstOrDefault(item => item.ScripCode == caModel.ScripCode && item.Exchange == caModel.EntityName);
                            if (_Item == null)
                            {
                                _Item = new MarketWatchItem();
                                _Item.ExchangeCode = Global.Utility.GetExchangeCode(caModel.EntityName).ToString();
                                _Item.Exchange = caModel.EntityName;
                                _Item.Symbol = caModel.CACompanyName;
                                _Item.ScripCode = caModel.ScripCode;
                                lstScrp.Add(_Item);
                            }
                        }
                    }
                    catch (Exception exe)
                    {
                        GeneralEvents.Reference.ExceptionLog(this, exe.Message);
                    }
                }
                // An empty list raises nothing. Otherwise WLAddScrip chooses
                // OnAddScripAdvMktSummary and any other message chooses OnAddScrip, both with
                // "CorporateActions" as the source.
                if (lstScrp.Count > 0)
                {
                    if (strMsg != Constants.WLAddScrip)
                    {
                        if (this.OnAddScrip != null)
                        {
                            this.OnAddScrip("CorporateActions", lstScrp);
                        }
                    }
                    else
                    {
                        if (OnAddScripAdvMktSummary != null)
                            this.OnAddScripAdvMktSummary("CorporateActions", lstScrp);
                    }
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(GeneralExtensions.GetLineNumber(), exe);
            }

        }
        #endregion

        /// <summary>
        /// Controller callback that refills the paged collection from the controller's current
        /// filtered view and then subscribes feeds for the grid's rows. The work is queued on the
        /// grid's dispatcher, so it runs on the UI thread even when the callback arrives from
        /// another thread. The try block covers only the queuing; the delegate itself runs later,
        /// outside it.
        /// </summary>
        private void UpdateInSummary()
        {
            try
            {
                this.gridControlCA.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    PagedCAController.Reference.PagedCollection.Clear();
                    // A snapshot taken with ToList, so the loop is not affected if CAViewData
                    // changes while rows are being added.
                    List<CorporateActionsModel> caItems = CorporateActionController.Reference.CAFilterNews.CAViewData.ToList();
                    foreach (CorporateActionsModel caItem in caItems)
                    {
                        // Each row is put in the CorporateAction group before it is added, so all
                        // rows from this path share one group.
                        if (caItem.GroupName != CorporateActionGroup)
                        {
                            caItem.GroupName = CorporateActionGroup;
                        }
                        PagedCAController.Reference.Add(caItem);
                    }
                    // Feeds are requested only when rows arrived. The grid's ItemsSource is cast
                    // to IList<CorporateActionsModel>, and SubscribeFeed then skips rows without a
                    // scrip code.
                    if (caItems.Count > 0)
                    {
                        if (CorporateActions.Refernce.gridControlCA.ItemsSource != null)
                        {
                            CorporateActions.refernce.SubscribeFeed((IList<CorporateActionsModel>)CorporateActions.Refernce.gridControlCA.ItemsSource);
                        }
                    }
                    // Clears only the local snapshot; the controller's data is left untouched.
                    caItems.Clear();
                }));
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        #region Date Calculation
        /// <summary>
        /// Date calculation according to the timelines.
        /// </summary>
        /// <param name="interval">CAControl.Interval</param>
        /// <returns></returns>
        private DateTime GetDateCorpAction(CAInterval interval)
        {
            DateTime nsedate = new DateTime();
            switch (interval)
            {
                case CAInterval.today:
                    nsedate = DateTime.Now.AddMinutes(-5);
                    break;
                case CAInterval.lastWeek:
                    nsedate = DateTime.Now.AddDays(-7);
                    break;
                case CAInterval.nextWeek:
                    nsedate = DateTime.Now.AddDays(7);
                    break;
                case CAInterval.lastOneMonth:
                    nsedate = DateTime.Now.AddDays(-30);
                    break;
                case CAInterval.lastOneQTR:
                    nsedate = DateTime.Now.AddDays(-90);
                    break;
            }
            return nsedate;
        }

        #endregion
        #region send feed request



        #endregion

        #region FEEDS
        /// <summary>
        /// Applies a price tick to every row in the view whose ScripCode equals the tick's
        /// ScripCode and whose CACompanyName equals the tick's ScripName. A tick whose name differs
        /// from the company name updates nothing. CaMktPrice takes the last traded price, CaPer
        /// takes PerChange, and CaPerChange takes NetChange.
        /// </summary>
        public void UpdateFeed(Tick tk)
        {
            IEnumerable<CorporateActionsModel> lstCAWSFeeds = icv.OfType<CorporateActionsModel>().Where(modelclass => modelclass.ScripCode == tk.ScripCode && modelclass.CACompanyName == tk.ScripName);
            if (lstCAWSFeeds != null)
            {
                // The Where query is lazy and is enumerated inside this lock on CAistBase, which
                // is the same object that other code uses to coordinate access to the base list.
                lock (CorporateActionController.Reference.CAistBase)
                {
                    foreach (CorporateActionsModel caWSFeed in lstCAWSFeeds)
                    {
                        caWSFeed.CaMktPrice = tk.LastTradePrice;
                        caWSFeed.CaPer = tk.PerChange;
                        caWSFeed.CaPerChange = tk.NetChange;
                    }
                }
            }
        }
        #endregion
        #region UnSucscribe..

        /// <summary>
        /// Unsubscribe the feed of the given items.
        /// </summary>
        /// <param name="items"></param>
        public void UnSubscribeFeed(IList<CorporateActionsModel> items)
        {
            // Nothing is sent for an empty list or while IsSubscribeCA is false. The false
            // argument to OnFeedRequest marks an unsubscribe, and SubscribeFeed passes true. The
            // request is raised even if every row was dropped for lacking a scrip code.
            if (items.Count() > 0)
            {
                if (IsSubscribeCA)
                {
                    // Rows without a scrip code are dropped, since no feed can be requested for
                    // them. Exchange code and exchange both take the entity name.
                    List<MarketWatchItem> UnSubscribeSymbols = items.Select(item => new MarketWatchItem
                    {
                        ScripCode = item.ScripCode,
                        ExchangeCode = item.EntityName,
                        Exchange = item.EntityName
                    }).Where(item => !string.IsNullOrEmpty(item.ScripCode)).ToList();
                    if (OnFeedRequest != null)
                        this.OnFeedRequest(UnSubscribeSymbols, false);
                }
            }
        }


        #endregion

        #region Subscribe..
        /// <summary>
        /// Subscribes one watch item per row that has a scrip code, with EntityName used as both
        /// the exchange and the exchange code. Rows that share a scrip are sent once per row.
        /// Example: three rows, one with an empty ScripCode, produce a request for two items.
        /// Nothing is raised when no row remains.
        /// </summary>
        public void SubscribeFeed(IList<CorporateActionsModel> newsItems)
        {
            if (IsSubscribeCA)
            {
                List<MarketWatchItem> SubscribeSymbols = newsItems.Select(item => new MarketWatchItem
                {
                    ScripCode = item.ScripCode,
                    ExchangeCode = item.EntityName,
                    Exchange = item.EntityName
                }).Where(item => !string.IsNullOrEmpty(item.ScripCode)).ToList();

                if (SubscribeSymbols.Count() > 0)
                {
                    if (OnFeedRequest != null)
                        this.OnFeedRequest(SubscribeSymbols, true);
                }
            }
        }

        /// <summary>
        /// Unsubscribes the rows held in icalist when there are any and IsSubscribeCA is set, then
        /// sets icalist to null and removes the CorporateActions source. The last two steps run
        /// even when nothing was unsubscribed, so a second call only repeats the source removal.
        /// </summary>
        public void RemoveSubscribedFeed()
        {
            if (icalist != null)
            {
                if (icalist.Count() > 0 && IsSubscribeCA)
                {
                    List<MarketWatchItem> UnSubscribeSymbols = icalist.Select(item => new MarketWatchItem
                    {
                        ScripCode = item.ScripCode,
                        ExchangeCode = item.EntityName,
                        Exchange = item.EntityName
                    }).Where(item => !string.IsNullOrEmpty(item.ScripCode)).ToList();
                    if (OnFeedRequest != null)
                        this.OnFeedRequest(UnSubscribeSymbols, false);
                }
            }
            icalist = null;
            SourcesBehavior.Reference.RemoveSource(CorporateActionSource);
        }
        #endregion


        #region UpdateData...



        /// <summary>
        /// Stores resp as the controller's MaxVersion only while MaxVersion is null or still equals
        /// Constants.CorpactionExchangeCode. Any other stored value is kept.
        /// </summary>
        private void updateCAlastupdatedate(string resp)
        {
            try
            {
                if (CorporateActionController.Reference.getCorpactionData.MaxVersion == null
                    || CorporateActionController.Reference.getCorpactionData.MaxVersion == Constants.CorpactionExchangeCode)
                {
                    CorporateActionController.Reference.getCorpactionData.MaxVersion = resp;
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        #endregion


        #region CAtype Filter Functionality
        /// <summary>
        /// On a new interval: build the filter (which also rebuilds the scrip and type lists),
        /// reset the controller's news with sort code 0 and no column, store the interval date as
        /// caNewsdate, refresh the grid, and then show or hide the no-information message. The cast
        /// requires the combo's items to be CAInterval values.
        /// </summary>
        private void cbxCAInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                try
                {
                    CAInterval val = (CAInterval)e.AddedItems[0];
                    DateTime time = GetDateCorpAction(val);
                    CANewsFilter filterCaNewsFilter = CAFilter();
                    CorporateActionController.Reference.ResetSetCANews(filterCaNewsFilter, 0, null);
                    CorporateActionController.Reference.caNewsdate = time;
                    this.gridControlCA.RefreshData();
                    UpdateNoInfoMessage();
                }
                catch (Exception exe)
                {
                    GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
                }
            }
        }

        #region Get Start Time and End time for selcted interval
        /// <summary>
        /// Gives a start and an end for an interval, which the filter builders later widen to whole
        /// days. today uses now minus five minutes for both ends. nextWeek runs from that time to 7
        /// days ahead. The past intervals run from 7, 30 or 90 days back up to now minus five
        /// minutes. Any other value, or a failure, leaves both at default(DateTime). The catch
        /// assigns them again because C# requires out parameters to be set on every exit.
        /// </summary>
        private static void GetCAStartEndTimes(CAInterval interval, out DateTime startTime, out DateTime endTime)
        {
            try
            {
                startTime = new DateTime();
                endTime = new DateTime();
                switch (interval)
                {
                    case CAInterval.today:
                        startTime = DateTime.Now.AddMinutes(-5);
                        endTime = DateTime.Now.AddMinutes(-5);
                        break;
                    case CAInterval.lastWeek:
                        startTime = DateTime.Now.AddDays(-7);
                        endTime = DateTime.Now.AddMinutes(-5);
                        break;
                    case CAInterval.nextWeek:
                        startTime = DateTime.Now.AddMinutes(-5);
                        endTime = DateTime.Now.AddDays(7);
                        break;
                    case CAInterval.lastOneMonth:
                        startTime = DateTime.Now.AddDays(-30);
                        endTime = DateTime.Now.AddMinutes(-5);
                        break;
                    case CAInterval.lastOneQTR:
                        startTime = DateTime.Now.AddDays(-90);
                        endTime = DateTime.Now.AddMinutes(-5);
                        break;
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(null, Constants.CAzone + Constants.GetNseCAStartEndsTimes + exe.Message + Constants.Readmethodfailed + exe.StackTrace);
                startTime = new DateTime();
                endTime = new DateTime();
            }
        }
        #endregion

        #region Filter Functionality

        /// <summary>
        /// Reads the interval, scrip and type combos and returns them as a CANewsFilter. It also
        /// has side effects: it rebuilds the type list for the chosen scrip and the scrip list for
        /// the chosen type, then refreshes the combos. Every caller therefore reshapes the filter
        /// lists as well.
        /// </summary>
        private CANewsFilter CAFilter()
        {
            DateTime startTime = new DateTime();

            DateTime startTimeFilter;
            DateTime endTimeFilter;
            startTimeFilter = endTimeFilter = startTime;

            string caScrip = string.Empty;
            string caType = string.Empty;


            // Convert.ToString returns an empty string for a null selection, so an unselected
            // combo leaves the default value in place instead of throwing.
            if (Convert.ToString(cbxCAInterval.SelectedItem).Length > 0)
                startTime = GetDateCorpAction((CAInterval)cbxCAInterval.SelectedItem);


            if (Convert.ToString(cbxCAScrips.SelectedItem).Length > 0)
                caScrip = Convert.ToString(cbxCAScrips.SelectedItem);


            if (Convert.ToString(cbxCATypes.SelectedItem).Length > 0)
                caType = Convert.ToString(cbxCATypes.SelectedItem);


            // Start and end filters are computed only when an interval is selected; otherwise both
            // keep default(DateTime).
            if (cbxCAInterval.SelectedIndex != -1)
            {
                GetCAStartEndTimes((CAInterval)cbxCAInterval.SelectedItem, out startTimeFilter, out endTimeFilter);
            }

            #region filter symbol
            FilterScripChanged(caScrip, startTimeFilter, endTimeFilter);
            #endregion

            #region filter event type
            FilterCATypeChanged(caType, startTimeFilter, endTimeFilter);
            #endregion
            this.RefreshFilterItems();

            CANewsFilter CorpactionFilter = new CANewsFilter();
            CorpactionFilter.CANewsDate = startTime;
            CorpactionFilter.CASymbol = caScrip;
            CorpactionFilter.CAType = caType;
            CorpactionFilter.CAStartDate = startTimeFilter;
            CorpactionFilter.CAEndDate = endTimeFilter;
            return CorpactionFilter;

        }

        /// <summary>
        /// Only the interval and type combos are refreshed, because caTypes is a plain List. The
        /// scrip combo's ObservableCollection notifies on its own.
        /// </summary>
        private void RefreshFilterItems()
        {
            cbxCAInterval.Items.Refresh();
            cbxCATypes.Items.Refresh();
        }

        #region FilterRange..
        /// <summary>
        /// Fills the type filter with the types available for the selected scrip.
        /// </summary>
        /// <param name="strCAScrip"></param>
        /// <param name="startTimeFilter"></param>
        /// <param name="endTimeFilter"></param>
        private void FilterScripChanged(string strCAScrip, DateTime startTimeFilter, DateTime endTimeFilter)
        {
            // Rebuilds the type list from the rows in the view that match the chosen scrip and
            // date range, in CAActtype order, with AddCATypes skipping repeats. The range is
            // widened to whole days. Example: a lastWeek start of seven days ago at 14:30 becomes
            // that day at 00:00:00, and an end of now minus five minutes becomes today at
            // 23:59:59. When no row matches, the list falls back to ALL alone, with index 0
            // selected.
            try
            {
                IEnumerable<CorporateActionsModel> tmpNews = icv.Cast<CorporateActionsModel>();
                DateTime fromDate = new DateTime(startTimeFilter.Year, startTimeFilter.Month, startTimeFilter.Day, 0, 0, 0);
                DateTime toDate = new DateTime(endTimeFilter.Year, endTimeFilter.Month, endTimeFilter.Day, 23, 59, 59);
                IEnumerable<CorporateActionsModel> rslt;

                // Four cases: a specific scrip with a date range, a specific scrip with no range,
                // ALL with a range, and ALL with no range. The date test applies only when the
                // start differs from CConstants.DefaultDate.
                if (strCAScrip != CConstants.ALL)
                {
                    if (startTimeFilter != CConstants.DefaultDate)
                    {
                        rslt = tmpNews.Where(cAction => cAction.CACompanyName == strCAScrip && cAction.CAAdDtStr >= fromDate && cAction.CAAdDtStr <= toDate).OrderBy(cAction => cAction.CAActtype);
                    }
                    else
                    {
                        rslt = tmpNews.Where(cAction => cAction.CACompanyName == strCAScrip).OrderBy(cAction => cAction.CAActtype);
                    }
                }
                else if (startTimeFilter != CConstants.DefaultDate)
                {
                    rslt = tmpNews.Where(cAction => cAction.CAAdDtStr >= fromDate && cAction.CAAdDtStr <= toDate).OrderBy(cAction => cAction.CAActtype);
                }
                else
                {
                    rslt = tmpNews.OrderBy(cAction => cAction.CAActtype);
                }

                if (rslt != null && rslt.Count() > 0)
                {
                    this.ResetTypeFilter();
                    foreach (CorporateActionsModel rslt_record in rslt)
                    {
                        this.AddCATypes(rslt_record.CAActtype);
                    }
                }
                else
                {
                    this.ResetTypeFilter();
                    this.cbxCATypes.SelectedIndex = 0;
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// Fills the scrip filter with the scrips available for the selected type.
        /// </summary>
        private void FilterCATypeChanged(string strCAType, DateTime startTimeFilter, DateTime endTimeFilter)
        {

            // Rebuilds the scrip list from the rows in the view that have a company name and match
            // the chosen type and date range, in company-name order. An empty type string matches
            // neither branch below, so it applies no type or date test.
            try
            {
                IEnumerable<CorporateActionsModel> tmpNews = icv.Cast<CorporateActionsModel>();
                DateTime fromDate = new DateTime(startTimeFilter.Year, startTimeFilter.Month, startTimeFilter.Day, 0, 0, 0);
                DateTime toDate = new DateTime(endTimeFilter.Year, endTimeFilter.Month, endTimeFilter.Day, 23, 59, 59);

                IEnumerable<CorporateActionsModel> rslt = tmpNews.Where(cAction => (cAction.CACompanyName ?? string.Empty) != string.Empty);

                if (strCAType != CConstants.ALL && strCAType.Length > 0)
                {
                    if (startTimeFilter != CConstants.DefaultDate)
                        rslt = rslt.Where(cAction => cAction.CAActtype == strCAType && cAction.CAAdDtStr >= fromDate && cAction.CAAdDtStr <= toDate);
                    else
                        rslt = rslt.Where(cAction => cAction.CAActtype == strCAType);
                }
                else if (strCAType == CConstants.ALL && startTimeFilter != CConstants.DefaultDate)
                {
                    rslt = rslt.Where(cAction => cAction.CAAdDtStr >= fromDate && cAction.CAAdDtStr <= toDate);
                }

                rslt = rslt.OrderBy(cAction => cAction.CACompanyName);
                if (rslt != null && rslt.Count() > 0)
                {
                    // ResetScripFilter and each AddSymbol call are queued on the same dispatcher
                    // at Normal priority, so they run in order: the list is first reset to ALL and
                    // General, and the symbols are appended after that.
                    this.ResetScripFilter();
                    foreach (CorporateActionsModel rslt_record in rslt)
                    {
                        this.AddSymbol(rslt_record.CACompanyName);
                    }
                }
                else
                {
                    this.ResetScripFilter();
                    this.cbxCAScrips.SelectedIndex = 0;
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// Queues the reset instead of running it, so code that reads caScrips straight after this
        /// call still sees the old entries.
        /// </summary>
        private void ResetScripFilter()
        {
            DispatcherOperation dsoDpCA = this.Dispatcher.BeginInvoke(new Action(this.AddDefaultScrips), new object[] { });
        }

        /// <summary>
        /// Runs immediately and leaves caTypes holding just ALL. Unlike the scrip list, it has no
        /// General entry.
        /// </summary>
        private void ResetTypeFilter()
        {
            this.caTypes.Clear();
            this.caTypes.Insert(0, CConstants.ALL);
        }

        /// <summary>
        /// Leaves the scrip list with its two fixed entries, ALL at index 0 and General at index 1.
        /// </summary>
        private void AddDefaultScrips()
        {
            this.caScrips.Clear();
            this.caScrips.Insert(0, CConstants.ALL);
            this.caScrips.Insert(1, "General");
        }

        /// <summary>
        /// Refills the scrip list with the distinct company names of rows dated dt or later, sorted
        /// by name. The query is lazy: Count runs it now, and the queued delegate runs it again
        /// later on the UI thread, reading the view as it is at that time.
        /// </summary>
        public void RefreshCAScripts(DateTime dt)
        {
            try
            {
                IEnumerable<CorporateActionsModel> tmpNews = icv.Cast<CorporateActionsModel>();
                IOrderedEnumerable<string> scrips = tmpNews.Where(cAction => cAction.CAAdDtStr >= dt).Select(cAction => cAction.CACompanyName).Distinct().OrderBy(scrip => scrip);
                if (scrips != null && scrips.Count() > 0)
                {
                    this.ResetScripFilter();
                    // Queued after the reset queued just above, so the names are appended after
                    // ALL and General.
                    DispatcherOperation dsoDpCA = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        foreach (string scrip in scrips)
                        {
                            this.caScrips.Add(scrip);
                        }
                    }));
                }
                else
                {
                    this.ResetScripFilter();
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// Like RefreshCAScripts, but for action types, and it runs immediately. Items.Refresh is
        /// needed because caTypes does not notify the combo.
        /// </summary>
        public void RefreshCATypes(DateTime dt)
        {
            try
            {
                IOrderedEnumerable<string> types = icv.Cast<CorporateActionsModel>().Where(cAction => cAction.CAAdDtStr >= dt).Select(cAction => cAction.CAActtype).Distinct().OrderBy(type => type);
                if (types != null && types.Count() > 0)
                {
                    this.ResetTypeFilter();
                    foreach (string type in types)
                    {
                        this.caTypes.Add(type);
                    }
                    this.cbxCATypes.Items.Refresh();
                }
                else
                {
                    this.ResetTypeFilter();
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// Adds a non-empty, not-yet-listed symbol on the UI thread. The duplicate check runs when
        /// the delegate executes, so it also sees symbols added by delegates queued earlier. The
        /// try block covers only the queuing.
        /// </summary>
        public void AddSymbol(string symbol)
        {
            try
            {
                DispatcherOperation dsoDpCA = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    if (symbol.Length > 0)
                    {
                        if (!this.caScrips.Contains(symbol))
                            this.caScrips.Add(symbol);
                    }
                }));
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// Adds a non-empty, not-yet-listed type at once. The combo shows it only after
        /// Items.Refresh, which CAFilter triggers through RefreshFilterItems.
        /// </summary>
        public void AddCATypes(string type)
        {
            try
            {
                if (type.Length > 0)
                {
                    if (!this.caTypes.Contains(type))
                        this.caTypes.Add(type);
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        #endregion
        #endregion
        #endregion

        /// <summary>
        /// The message is hidden when the grid shows any row or the paged collection holds any
        /// page, and shown only when both are empty. Example: a filter that leaves no visible rows
        /// while pages still exist keeps the message hidden.
        /// </summary>
        private void UpdateNoInfoMessage()
        {
            if (this.gridControlCA.VisibleRowCount > 0)
            {
                this.noInfoAvaiable.Visibility = Visibility.Collapsed;
                return;
            }
            if (PagedCAController.Reference.PagedCollection.Count > 0)
            {
                this.noInfoAvaiable.Visibility = Visibility.Collapsed;
                return;
            }
            this.noInfoAvaiable.Visibility = Visibility.Visible;
        }

        #region CorporateActions Event
        /// <summary>
        /// Any change of type or scrip rebuilds the filter, with its side effects on both lists,
        /// and resets the controller's news unsorted (sort code 0, no column).
        /// </summary>
        private void cbxCATypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CorporateActionController.Reference.ResetSetCANews(CAFilter(), 0, null);
            this.UpdateNoInfoMessage();
        }

        private void cbxCAScrips_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            CorporateActionController.Reference.ResetSetCANews(CAFilter(), 0, null);
            this.UpdateNoInfoMessage();
        }
        #endregion

        /// <summary>
        /// Toggles the sort for a column and asks the controller for sorted news. The same field
        /// while ascending becomes descending (sort_order 2). A new field, or the same field while
        /// descending, becomes ascending (sort_order 1). Example: three clicks on CAExDt give 1, 2
        /// and 1. Nothing happens while the grid has an enabled filter string. The handshake state
        /// is cleared in every case where sorting goes ahead.
        /// </summary>
        private void SortingDiverter(GridColumn col)
        {
            try
            {

                if (col != null)
                {
                    int sort_order = 0;
                    if (!string.IsNullOrEmpty(gridControlCA.FilterString) && gridControlCA.IsFilterEnabled)
                        return;

                    if (gsNewsnEvents.FieldName == col.FieldName && gsNewsnEvents.SortOrder == ListSortDirection.Ascending)
                    {
                        gsNewsnEvents.SortOrder = ListSortDirection.Descending;
                        sort_order = 2;
                    }
                    else
                    {
                        gsNewsnEvents.FieldName = col.FieldName;
                        gsNewsnEvents.SortOrder = ListSortDirection.Ascending;
                        sort_order = 1;
                    }
                    sortRequestState = 0;

                    CorporateActionController.Reference.ResetSetCANews(CAFilter(), sort_order, col.FieldName.ToString());
                    this.gridControlCA.RefreshData();
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// Applies the sorted column feeds (percentage change or last traded price) to the list.
        /// </summary>
        public void UpdateCAWSortedColumnFeeds(string[] sData)
        {
            try
            {

                int totalRecords = Convert.ToInt32(sData[8]);
                int sortCode;
                int noOfRowsReturned = Convert.ToInt32(sData[9]);

                if (sData[10] == Constants.ERROR)
                {
                    sortCode = 1;
                }
                else
                {
                    sortCode = Convert.ToInt32(sData[10]);
                    int updateCAType = Convert.ToInt32(sData[11]);

                    string response;
                    int iterator;
                    string[] corpaObj;
                    float CaPerChange = 0.0f;
                    bool isFirst = false;
                    switch (updateCAType)
                    {
                        // For the percentage kind, a value of the form "x,y" becomes (x - y) / y *
                        // 100, computed once per reply row and given to every matching model row.
                        // Example: "110,100" gives 10. A value without a comma is used as it
                        // stands. When y is 0 no new percentage is computed, and the rows take
                        // whatever CaPerChange already holds from earlier rows, starting at 0.
                        case (int)Constants.CABin.Tenper:
                            iterator = 12;
                            for (int x = 0; x < noOfRowsReturned; x++)
                            {
                                response = sData[iterator++];
                                corpaObj = response.Split(new char[] { '$' });
                                isFirst = false;
                                string[] tenperObj = corpaObj;
                                var query = CorporateActionController.Reference.CAistBase.Where(modelClass => modelClass.ScripCode == tenperObj[1] && modelClass.EntityName == tenperObj[0]);
                                if (query != null)
                                {
                                    foreach (CorporateActionsModel resultRec in query)
                                    {
                                        if (!isFirst)
                                        {
                                            if (corpaObj[2].Contains(','))
                                            {
                                                float x1 = Convert.ToSingle(corpaObj[2].Split(new char[] { ',' })[0]);
                                                float y2 = Convert.ToSingle(corpaObj[2].Split(new char[] { ',' })[1]);
                                                if (y2 != 0f)
                                                    CaPerChange = (x1 - y2) / y2 * 100.0f;
                                                isFirst = true;
                                            }
                                        }
                                        if (corpaObj[2].Contains(','))
                                            resultRec.CaPer = CaPerChange;
                                        else
                                            resultRec.CaPer = Convert.ToSingle(corpaObj[2]);

                                    }
                                }
                            }
                            break;
                        // For the last-traded-price kind, the value is written to CaMktPrice on
                        // every model row with the same exchange and scrip code.
                        case (int)Constants.CABin.LTP:
                            iterator = 12;
                            for (int x = 0; x < noOfRowsReturned; x++)
                            {
                                response = sData[iterator++];
                                corpaObj = response.Split(new char[] { '$' });
                                string[] ltpObj = corpaObj;
                                var corpActionquery = CorporateActionController.Reference.CAistBase.Where(modelClass => modelClass.ScripCode == ltpObj[1] && modelClass.EntityName == ltpObj[0]);
                                if (corpActionquery != null)
                                {
                                    foreach (CorporateActionsModel resultRec in corpActionquery)
                                    {
                                        resultRec.CaMktPrice = Convert.ToSingle(corpaObj[2]);
                                    }
                                }
                            }
                            break;
                    }
                }

                // Only sort code 1 advances the handshake. ApplyPendingSort is queued so that it
                // runs on the UI thread.
                if (sortCode == 1)
                {
                    DispatcherOperation dsoDpCA = this.Dispatcher.BeginInvoke(new Action(this.ApplyPendingSort), new object[] { });
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// The first reply moves the state from 0 to 1. The next reply, with a date column
        /// remembered, re-sorts that column and returns the state to 0. If no column is remembered,
        /// the state stays at 1.
        /// </summary>
        private void ApplyPendingSort()
        {
            if (sortRequestState == 1)
            {
                if (dtColumn != null)
                {
                    this.SortingDiverter(dtColumn);
                    sortRequestState = 0;
                }
            }
            else
            {
                sortRequestState = 1;
            }
        }

        #region MouseUp,DoubleClick...
        /// <summary>
        /// A single left click on a Button inside the grid's hit area triggers sorting. The two
        /// date columns, CAExDt and CARecDt, send server sort requests and are remembered for
        /// ApplyPendingSort; other columns go straight to SortingDiverter. A right click on neither
        /// a column nor a data row is marked handled, so later mouse-up handling of the grid skips
        /// it.
        /// </summary>
        private void gridControlCA_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                mouseEventRowInfo = this.tvFrmNewsnEvents.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (e.ChangedButton == MouseButton.Left && e.ClickCount == 1)
                {
                    if (this.gridControlCA.VisibleRowCount <= 0)
                        return;
                    if (e.OriginalSource is Button && mouseEventRowInfo.InRow)
                    {
                        if (mouseEventRowInfo.Column.FieldName == "CAExDt" || mouseEventRowInfo.Column.FieldName == "CARecDt")
                        {
                            dtColumn = mouseEventRowInfo.Column;
                            SendSortRequestForColumn(mouseEventRowInfo.Column);
                        }
                        else
                        {
                            SortingDiverter(mouseEventRowInfo.Column);
                        }
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    if (e.ClickCount == 1)
                    {
                        if (mouseEventRowInfo.Column == null && mouseEventRowInfo.RowHandle < 0)
                        {
                            e.Handled = true;
                        }
                    }

                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// The field name is mapped to a column number, and nothing is sent when there is none.
        /// Otherwise the CA request for non-INW scrips is always sent, and the INW request only
        /// when it is not empty. Both go out through OnScripAddedAfterSortingCA, and each reply
        /// drives the sortRequestState handshake.
        /// </summary>
        private void SendSortRequestForColumn(GridColumn col)
        {
            try
            {
                if (col != null)
                {
                    string columnNumber = GeneralExtensions.GetCASortColumn(col.FieldName);
                    if (columnNumber != null && columnNumber != "")
                    {
                        string qry = this.CARequestBuilderForScripAfterSorting(columnNumber);
                        this.RaiseOnSingleScripAddedAfterAllNewsSorting(qry);
                        qry = this.BuildINWSortRequest(columnNumber);
                        if (!string.IsNullOrEmpty(qry))
                            this.RaiseOnSingleScripAddedAfterINWSorting(qry);
                    }
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        /// <summary>
        /// Walks every page of the paged collection and keeps the first row of each ScripCode that
        /// IsINWScrip reports as true; false or null excludes the row. The check compares ScripCode
        /// alone, so the same code on two exchanges is kept once. A failure is logged and the rows
        /// collected so far are returned.
        /// </summary>
        private ObservableCollection<CorporateActionsModel> GetPagedINWScrips()
        {
            ObservableCollection<CorporateActionsModel> newsItem = new ObservableCollection<CorporateActionsModel>();
            try
            {
                if (PagedCAController.Reference.PagedCollection.Count > 0)
                {
                    int pageCount = PagedCAController.Reference.PagedCollection.Count;
                    for (int i = 0; i < pageCount; i++)
                    {
                        foreach (CorporateActionsModel modelItem in PagedCAController.Reference.PagedCollection[i])
                        {
                            if (!string.IsNullOrEmpty(modelItem.ScripCode))
                            {
                                bool? isINWScrip = GeneralExtensions.IsINWScrip(modelItem.EntityName, modelItem.ScripCode);
                                if (isINWScrip == true)
                                {
                                    if (newsItem.Where(rec => rec.ScripCode == modelItem.ScripCode).Count() == 0)
                                        newsItem.Add(modelItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
            return newsItem;
        }

        /// <summary>
        /// Builds the INW sort request: girdRequest, SessionID, the transaction code 3055, the code
        /// joined with CorpactionRequestMessage and the INW module code, CorpactionGrid, then
        /// "column:list", and CorpactionAction, separated by reqObjDelim. List entries are
        /// EntityName, InValidId, ScripCode, joined by CommaSeperatedVariable with no trailing
        /// separator. With no INW scrips it returns an empty string and sets the handshake to 1, so
        /// the single CA reply triggers the sort.
        /// </summary>
        private string BuildINWSortRequest(string columnNumber)
        {
            StringBuilder objRequest = new StringBuilder();
            ObservableCollection<CorporateActionsModel> newsItem = this.GetPagedINWScrips();
            try
            {
                StringBuilder parameterVal = new StringBuilder();
                if (newsItem.Count > 0)
                {
                    for (int i = 0; i < newsItem.Count; i++)
                    {
                        if (i == newsItem.Count - 1)
                            parameterVal.Append(newsItem[i].EntityName).Append(Constants.InValidId).Append(newsItem[i].ScripCode);
                        else
                            parameterVal.Append(newsItem[i].EntityName).Append(Constants.InValidId).Append(newsItem[i].ScripCode).Append(Constants.CommaSeperatedVariable);
                    }

                    int transCode = 3055;
                    objRequest.Append(Constants.girdRequest).Append(Constants.reqObjDelim);
                    objRequest.Append(Constants.SessionID).Append(Constants.reqObjDelim);
                    objRequest.Append(transCode).Append(Constants.reqObjDelim);
                    objRequest.Append(transCode.ToString() + Constants.CorpactionRequestMessage).Append(Constants.CorpactionINWColumnModuleCode).Append(Constants.reqObjDelim);
                    objRequest.Append(Constants.CorpactionGrid).Append(Constants.reqObjDelim);
                    objRequest.Append(columnNumber).Append(Constants.colon);
                    objRequest.Append(parameterVal.ToString()).Append(Constants.reqObjDelim);
                    objRequest.Append(Constants.CorpactionAction);
                }
                else
                {
                    sortRequestState = 1;
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, "phase1.." + exe.Message);
            }
            return objRequest.ToString();
        }

        /// <summary>
        /// Same request layout as BuildINWSortRequest, but with transaction code 3054, the CA
        /// module code and the rows that IsINWScrip does not report as true (false or null).
        /// Duplicates are removed by ScripCode. The request is built even when no row qualifies, in
        /// which case the list part is empty.
        /// </summary>
        public string CARequestBuilderForScripAfterSorting(string columnNumber)
        {
            StringBuilder objRequest = new StringBuilder();
            ObservableCollection<CorporateActionsModel> newsItem = new ObservableCollection<CorporateActionsModel>();
            if (PagedCAController.Reference.PagedCollection.Count > 0)
            {
                int pageCount = PagedCAController.Reference.PagedCollection.Count;
                for (int i = 0; i < pageCount; i++)
                {
                    foreach (CorporateActionsModel modelItem in PagedCAController.Reference.PagedCollection[i])
                    {
                        if (!string.IsNullOrEmpty(modelItem.ScripCode))
                        {
                            bool? isINWScrip = GeneralExtensions.IsINWScrip(modelItem.EntityName, modelItem.ScripCode);
                            if (isINWScrip == true)
                                continue;
                            if (newsItem.Where(rec => rec.ScripCode == modelItem.ScripCode).Count() == 0)
                                newsItem.Add(modelItem);
                        }
                    }
                }
            }
            try
            {
                StringBuilder parameterVal = new StringBuilder();
                for (int i = 0; i < newsItem.Count; i++)
                {
                    if (i == newsItem.Count - 1 && !string.IsNullOrEmpty(newsItem[i].ScripCode))
                        parameterVal.Append(newsItem[i].EntityName).Append(Constants.InValidId).Append(newsItem[i].ScripCode);
                    else
                        parameterVal.Append(newsItem[i].EntityName).Append(Constants.InValidId).Append(newsItem[i].ScripCode).Append(Constants.CommaSeperatedVariable);
                }

                int transCode = 3054;
                objRequest.Append(Constants.girdRequest).Append(Constants.reqObjDelim);
                objRequest.Append(Constants.SessionID).Append(Constants.reqObjDelim);
                objRequest.Append(transCode).Append(Constants.reqObjDelim);
                objRequest.Append(transCode.ToString() + Constants.CorpactionRequestMessage).Append(Constants.CorpactionCAColumnModuleCode).Append(Constants.reqObjDelim);
                objRequest.Append(Constants.CorpactionGrid).Append(Constants.reqObjDelim);
                objRequest.Append(columnNumber).Append(Constants.colon);
                objRequest.Append(parameterVal.ToString()).Append(Constants.reqObjDelim);
                objRequest.Append(Constants.CorpactionAction);
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, "phase1.." + exe.Message);
            }
            return objRequest.ToString();
        }
        /// <summary>
        /// Both raise the same OnScripAddedAfterSortingCA event: this method carries the CA request
        /// and RaiseOnSingleScripAddedAfterINWSorting carries the INW request.
        /// </summary>
        public void RaiseOnSingleScripAddedAfterAllNewsSorting(string qry)
        {
            if (OnScripAddedAfterSortingCA != null)
                this.OnScripAddedAfterSortingCA(qry);
        }
        public void RaiseOnSingleScripAddedAfterINWSorting(string qry)
        {
            if (OnScripAddedAfterSortingCA != null)
                this.OnScripAddedAfterSortingCA(qry);
        }
        /// <summary>
        /// Only column menus are changed: an item whose Content text exactly matches one of the
        /// listed Constants entries is hidden. Other menu types, and non-matching items, are left
        /// as they are.
        /// </summary>
        private void gcControlCA_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType != GridMenuType.Column)
                    return; // only the column context menu is customised

                for (int i = 0; i < e.Items.Count; i++)
                {
                    BarItem menuItem = (BarItem)e.Items[i];
                    if (String.Compare((String)menuItem.Content, (String)Constants.ShowIndicator) == 0 ||
                        String.Compare((String)menuItem.Content, (String)Constants.AutoFilter) == 0 ||
                        String.Compare((String)menuItem.Content, (String)Constants.ColumnChooser) == 0 ||
                        String.Compare((String)menuItem.Content, (String)Constants.CustomiseGrid) == 0 ||
                        String.Compare((String)menuItem.Content, (String)Constants.ExportTo) == 0 ||
                        String.Compare((String)menuItem.Content, (String)Constants.Excel) == 0 ||
                        String.Compare((String)menuItem.Content, (String)Constants.PDF) == 0)
                    {
                        menuItem.IsVisible = false;
                    }
                }


            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }
        #endregion

        #region DPSR
        public void DisplayDPSRCorpAction(MarketWatchItem mktitem)
        {
            try
            {
                // When the symbol is not among the scrip entries, the interval combo is moved to
                // its first entry before the scrip text is set. The exception log uses the method
                // name as its source.
                if (this.caScrips.IndexOf(mktitem.Symbol) < 0)
                {
                    this.cbxCAInterval.SelectedIndex = 0;
                }
                this.cbxCAScrips.Text = mktitem.Symbol;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("DisplayDPSRCorpAction", ex.Message + Constants.Readmethodfailed + ex.StackTrace);
            }
        }
        #endregion

        #region Search


        #endregion

        #region ToPopulateData...
        #endregion
        #region UpdateInSummary..


        #endregion
    }
}
