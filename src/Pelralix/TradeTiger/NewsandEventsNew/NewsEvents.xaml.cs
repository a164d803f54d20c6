/*
 * Drives a news grid control: it filters, pages and shows news rows, and answers the server
 * messages that fill and update those rows. The rows live in NewsController.Reference.NewsListBase
 * and are paged through PagedController.Reference. The interval combo, scrip combo and search box
 * are read into a NewsFilter and passed to NewsController.Reference.ResetNews. Server packets
 * reach UpdateData, which adds rows and reloads the view once the expected row count has arrived;
 * UpdateNWSortedColumnFeeds and UpdateFeed then refresh prices on rows already loaded. A single
 * click on a row opens an article pane, and its up and down images step through rows across page
 * boundaries. Context menu and chart actions are passed to other modules as events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MenuContainer;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// Interaction logic for NewsEvents.xaml
    /// </summary>
    public partial class NewsEvents : UserControl
    {
        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler MWSettings;
        public event EventHandler UCEventsReport;





        /// <summary>
        /// Filled from the OnDPSRInNewsNevents callback when the controls are cleared or when the
        /// client news entry is picked in the scrip combo. It stays null until one of those runs
        /// with a subscriber attached.
        /// </summary>
        public List<MarketWatchItem> dpitems;





        /// <summary>
        /// Raised by AddNewScripToMarketWatch only when its addScripType equals
        /// Constants.MenuAddScrip. Every other add request goes to OnAddScrip instead, with the
        /// same Constants.AddToMarketWatch tag and item list.
        /// </summary>
        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);
        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary;

        #endregion Public Events

        #region Properties

        private NewsModel mSelectedRecord;
        public NewsModel SelectedRecord
        {
            get { return mSelectedRecord; }
            set { mSelectedRecord = value; }
        }

        /// <summary>
        /// Holds the one model instance that the article pane (gdNewsArticles) is bound to.
        /// textData and lnkClick_Click copy fields into this object, so the instance must not be
        /// swapped for another while the pane is in use.
        /// </summary>
        private NewsModel mNews;
        public NewsModel news
        {
            get
            {
                return mNews;
            }
            set
            {
                mNews = value;
            }
        }

        /// <summary>
        /// Set in the constructor, so it refers to the most recently constructed NewsEvents. An
        /// older instance is no longer reachable through Refernce once a newer one exists.
        /// </summary>
        private static NewsEvents _Refernce;
        public static NewsEvents Refernce
        {
            get { return _Refernce; }
        }

        /// <summary>
        /// Default collection view over NewsListBase, sorted by NewsDate descending in
        /// FillControls. UpdateFeed reads the rows it must update through this view, so only rows
        /// that pass the view's current state are touched.
        /// </summary>
        public ICollectionView icv;
        public ICollectionView icvDescibe;
        public IEnumerable<NewsModel> inm;
        public ObservableCollection<NewsModel> List;

        public ObservableCollection<NewsModel> newsModelList = new ObservableCollection<NewsModel>();

        ObservableCollection<StockBoard.NewsView> _NewsView;
        public ObservableCollection<StockBoard.NewsView> NewsView { get { return _NewsView; } set { _NewsView = value; } }

        /// <summary>
        /// Items source of the scrip combo. It always starts with Constants.AllScrip, and
        /// addNewsSymbols rebuilds it in place. Because it is a plain List, the combo shows changes
        /// only after RefreshSymbol.
        /// </summary>
        List<string> _scripname = new List<string> { Constants.AllScrip };
        public int visiblerowcount;
        public bool isnewsSortRequestRequired = true;
        /// <summary>
        /// Tracks the field and direction of the most recent local sort request. It starts as
        /// NewsDate descending to match the default order of icv, so the first click on NewsDate
        /// asks for ascending.
        /// </summary>
        private GridSortInfo sortinfo;
        public bool Flashnews;
        public bool Dynamicnews;
        /// <summary>
        /// Total news count last passed to getNewsHeaderCount. textData and SubscribeFeed reuse it
        /// to rebuild the header without a fresh count.
        /// </summary>
        private int _pagecnt;

        public bool isallnewsSortFeedResponseCompleted = true;
        NewsNEventsContextMenu _context;
        public ContextMenuControl contextMenu = new ContextMenuControl();

        /// <summary>
        /// Buy or Sell column last clicked in the grid. RetryPendingSort sorts it locally once the
        /// server-side sort has finished.
        /// </summary>
        private GridColumn hitcolumn;
        /// <summary>
        /// Two-step flag that joins the server-side Buy/Sell sort to the local sort. A final
        /// sorted-column response sets it to 1 when it is 0. If it is already 1, RetryPendingSort
        /// runs SortByColumn on hitcolumn and sets it back to 0. sortColumn also sets it to 1 when
        /// the all-news query comes back empty.
        /// </summary>
        private int sortState;
        private int fontsize;
        private Style rowStyle;
        /// <summary>
        /// Running count of news rows received in the current load. It feeds the progress bar and
        /// is set back to zero when a load completes.
        /// </summary>
        private double scrollActualGridSize;
        /// <summary>
        /// Count of rows received in the current batch. UpdateData finishes the load when this
        /// equals the final constructed row count that the server sends.
        /// </summary>
        private double scrollLastGridSize;
        /// <summary>
        /// Server date of the first response, parsed only while it still equals
        /// CConstants.DefaultDate. After a reconnect it is compared with Constants.ExchangeTime by
        /// calendar day to decide whether the symbol list and filter must be rebuilt.
        /// </summary>
        public DateTime ResponseDt;
        public bool IsANReconnect;
        /// <summary>
        /// Set when DisplayDPSRStockInNews has chosen a scrip. While set, a completed full load
        /// does not reset the news filter, and an incremental load rebuilds the symbol list for
        /// today.
        /// </summary>
        private bool isDpsrStockShown;
        public IList<NewsModel> istockslist;
        private TableViewHitInfo hitInfo;
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Order matters here. The controller must exist before FillControls reads
        /// NewsController.Reference. news must exist before InitializeComponent, because
        /// FillControls binds the article pane to it. The context menu handlers are attached last,
        /// after the grid exists.
        /// </summary>
        public NewsEvents()
        {
            _Refernce = this;

            // Creates a controller only when none exists, for example after DisposeAllNewsObject
            // has set Reference to null. The result is not stored here, so FillControls depends on
            // NewsController.Reference being set by the time it runs.
            if (NewsController.Reference == null)
            {
                new NewsController();
            }
            news = new NewsModel();
            InitializeComponent();
            DataContext = PagedController.Reference;
            FillControls();

            sortinfo = new GridSortInfo("NewsDate", ListSortDirection.Descending);

            // The gcIsin editor takes a mask of two uppercase letters followed by ten digits. The
            // gcRefNum editor below accepts digits only. Both editors show null text for empty
            // values.
            gcIsin.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
            {
                Mask = "[A-Z][A-Z][0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9]",
                MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
                ShowNullTextForEmptyValue = true
            };

            gcRefNum.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
            {
                Mask = "[0-9]*",
                MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
                ShowNullTextForEmptyValue = true
            };

            _context = new NewsNEventsContextMenu();
            _context.mnuAddScrip.Click += new RoutedEventHandler(mnuAddScrip_Click);
            _context.mnuItemBuy.Click += new RoutedEventHandler(mnuItemBuy_Click);
            _context.mnuItemSell.Click += new RoutedEventHandler(mnuItemSell_Click);
            _context.mnuMktDepth.Click += new RoutedEventHandler(mnuMktDepth_Click);

            grdView.ContextMenu = _context.cmNewsNEvents;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Connects the control to the controller. It initialises and resets the controller filter,
        /// subscribes to description changes, and builds the sorted view. It then sets the interval
        /// and scrip combos to their first entries and applies the row style. Counters and flags
        /// are reset so that the first server response is treated as a new load.
        /// </summary>
        private void FillControls()
        {
            NewsController.Reference.InitializeController();
            NewsController.Reference.ResetNewsFilter();
            NewsController.Reference.onDescription += new NewsController.onDescriptionHandler(Reference_onDescription);
            icv = CollectionViewSource.GetDefaultView(NewsController.Reference.NewsListBase);
            icv.SortDescriptions.Add(new SortDescription("NewsDate", ListSortDirection.Descending));
            cbxNewsInterval.SelectedIndex = 0;
            SetAllNewsGridAppearanceSettings();
            cmbScrip.ItemsSource = _scripname;
            cmbScrip.SelectedIndex = 0;
            RefreshSymbol();

            icLastFiveNews.ItemsSource = newsModelList;
            gdNewsArticles.DataContext = news;

            visiblerowcount = 0;
            Flashnews = false;
            Dynamicnews = false;
            gcNews.MouseDoubleClick += gcNews_MouseDoubleClick;
            sortState = 0;
            IsANReconnect = false;
            ResponseDt = CConstants.DefaultDate;
        }

        /// <summary>
        /// Drops every loaded news row and detaches the shared controller. Any later call on
        /// NewsController.Reference fails until a new controller is created, as the constructor
        /// does when Reference is null. A failure is logged and not rethrown.
        /// </summary>
        public void DisposeAllNewsObject()
        {
            try
            {
                NewsController.Reference.NewsListBase.Clear();
                NewsController.Reference = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the grid's row style from the user's font and colour settings. A trigger paints
        /// the focused row ForestGreen with white text. The base setters apply the chosen
        /// background, text colour, size and family, and the branches below map the font's bold,
        /// italic, underline and strikeout flags onto WPF setters.
        /// </summary>
        public void SetAllNewsGridAppearanceSettings()
        {
            try
            {
                fontsize = (int)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size;
                rowStyle = new Style(typeof(DevExpress.Xpf.Grid.RowControl));

                Trigger trigger = new Trigger();
                trigger.Property = DataViewBase.IsFocusedRowProperty;
                trigger.Value = true;

                trigger.Setters.Add(
                    new Setter()
                    {
                        Property = Border.BackgroundProperty,
                        Value = System.Windows.Media.Brushes.ForestGreen,
                    });

                trigger.Setters.Add(
                   new Setter()
                   {
                       Property = TextBlock.ForegroundProperty,
                       Value = System.Windows.Media.Brushes.White,
                   });

                rowStyle.Triggers.Add(trigger);

                rowStyle.Setters.Add(new Setter { Property = Border.BackgroundProperty, Value = new SolidColorBrush(Color.FromArgb(Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.A, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.R, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.G, Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.B)) });
                rowStyle.Setters.Add(new Setter { Property = TextBlock.ForegroundProperty, Value = new SolidColorBrush(Color.FromArgb(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.A, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.R, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.G, Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.B)) });
                rowStyle.Setters.Add(new Setter { Property = TextElement.FontSizeProperty, Value = (double)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size });
                rowStyle.Setters.Add(new Setter
                {
                    Property = TextElement.FontFamilyProperty,
                    Value = new FontFamily(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Name)
                });

                // Bold is checked before italic. When both are set, the first branch adds both
                // setters, so the nested Bold check in the italic branch is reached only when Bold
                // is false. With neither flag set, normal weight and style are added only when
                // Style is 0.
                if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                {
                    rowStyle.Setters.Add(new Setter { Property = TextElement.FontWeightProperty, Value = FontWeights.Bold });
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                    {
                        rowStyle.Setters.Add(new Setter { Property = TextElement.FontStyleProperty, Value = FontStyles.Italic });
                    }
                    else
                    {
                        rowStyle.Setters.Add(new Setter { Property = TextElement.FontStyleProperty, Value = FontStyles.Normal });
                    }
                }
                else if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                {
                    rowStyle.Setters.Add(new Setter { Property = TextElement.FontStyleProperty, Value = FontStyles.Italic });
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                    {
                        rowStyle.Setters.Add(new Setter { Property = TextElement.FontWeightProperty, Value = FontWeights.Bold });
                    }
                    else
                    {
                        rowStyle.Setters.Add(new Setter { Property = TextElement.FontWeightProperty, Value = FontWeights.Normal });
                    }
                }
                else if ((int)Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Style == 0)
                {
                    rowStyle.Setters.Add(new Setter { Property = TextElement.FontWeightProperty, Value = FontWeights.Normal });
                    rowStyle.Setters.Add(new Setter { Property = TextElement.FontStyleProperty, Value = FontStyles.Normal });
                }
                // Underline and strikeout follow the same pattern. If both are set, the first
                // branch adds a second TextDecorations setter after the underline one. If neither
                // is set, decorations are set to null so an earlier decoration does not carry
                // over.
                if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                {
                    rowStyle.Setters.Add(new Setter { Property = TextBlock.TextDecorationsProperty, Value = TextDecorations.Underline.Clone() });
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                    {
                        rowStyle.Setters.Add(new Setter { Property = TextBlock.TextDecorationsProperty, Value = TextDecorations.Strikethrough.Clone() });
                    }
                }
                else if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                {
                    rowStyle.Setters.Add(new Setter { Property = TextBlock.TextDecorationsProperty, Value = TextDecorations.Strikethrough.Clone() });
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                    {
                        rowStyle.Setters.Add(new Setter { Property = TextBlock.TextDecorationsProperty, Value = TextDecorations.Underline.Clone() });
                    }
                }
                else
                {
                    rowStyle.Setters.Add(new Setter { Property = TextBlock.TextDecorationsProperty, Value = null });
                }

                grdView.RowStyle = null;
                grdView.RowStyle = rowStyle;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Opens the chart of the focused news row on double click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void gcNews_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                var hitInfo = grdView.CalcHitInfo(e.OriginalSource as DependencyObject);
                // A negative row handle means the click landed off a data row, for example on a
                // header, so no chart opens.
                if (grdView.GetRowHandleByMouseEventArgs(e) < 0)
                {
                    return;
                }

                NewsModel news = gcNews.GetRow(gcNews.View.FocusedRowHandle) as NewsModel;
                if (news != null && OnViewChart != null)
                {
                    // Chart target rules. A row with a scrip code charts that code on its
                    // exchange. A scripidNSE row marked as index news charts Excode plus
                    // Constants.IndexChartSuffix. Any other row falls back to the default NSE
                    // chart symbol.
                    if (!string.IsNullOrEmpty(news.ScripCode))
                    {
                        OnViewChart(news.Excode, news.ScripCode);
                    }
                    else
                    {
                        if (news.ScripName.Trim().ToUpper() == Constants.scripidNSE && news.Exchange.Trim().ToUpper() == Constants.IndexNews)
                        {
                            OnViewChart(news.Excode, news.Excode + Constants.IndexChartSuffix);
                        }
                        else
                        {
                            OnViewChart(Constants.NseExchangeCode, Constants.NseExchangeCode + Constants.DefaultChartSymbol);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// The three menu handlers below return when the grid shows no rows and otherwise act on
        /// the focused row. Buy and Sell differ only in the side and order type they pass to
        /// PlaceOrder.
        /// </summary>
        void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gcNews.VisibleRowCount == 0)
                return;
            AddNewScripToMarketWatch(false, Constants.FromNewsAndEvents);
        }

        void mnuItemBuy_Click(object sender, RoutedEventArgs e)
        {
            if (gcNews.VisibleRowCount == 0)
                return;
            PlaceOrder(BuySellType.Buy, Constants.IgOrderType.BuyNews, false);
        }

        void mnuItemSell_Click(object sender, RoutedEventArgs e)
        {
            if (gcNews.VisibleRowCount == 0)
                return;
            PlaceOrder(BuySellType.Sell, Constants.IgOrderType.SellNews, false);
        }


        /// <summary>
        /// Requests market depth for the focused row only when its exchange code and scrip code
        /// both parse as positive integers. The parsing has no try block here, unlike
        /// SendRequestForMarketDepth, so a parse error leaves this handler.
        /// </summary>
        void mnuMktDepth_Click(object sender, RoutedEventArgs e)
        {
            if (gcNews.VisibleRowCount == 0)
                return;
            string exchangeCode = null;
            string scripcode = null;
            NewsModel mm = gcNews.GetRow(gcNews.View.FocusedRowHandle) as NewsModel;
            if (mm != null)
            {
                exchangeCode = mm.Excode;
                scripcode = mm.ScripCode;
            }
            if (exchangeCode != null)
            {
                if (int.Parse(exchangeCode) > 0 && scripcode != null)
                {
                    if (int.Parse(scripcode) > 0)
                    {
                        NewsOrderEventArgs obj = new NewsOrderEventArgs(exchangeCode, scripcode, Constants.DepthBackColor);
                        if (OnNewsMarketDepth != null)
                            OnNewsMarketDepth(this, obj);
                    }
                }
            }
        }
        #endregion Public Methods

        #region private Methods

        /// <summary>
        /// Builds market watch items from the grid and passes them on as an event. With
        /// SelectedAdvMktSummary true, it takes each visible row by index. Otherwise it takes the
        /// selected rows, skipping one whose scrip code and exchange code pair is already in the
        /// list. For example, three selected news items on the same NSE scrip give one item. An
        /// empty list raises no event.
        /// </summary>
        private void AddNewScripToMarketWatch(bool SelectedAdvMktSummary, string addScripType)
        {
            try
            {
                List<MarketWatchItem> items = new List<MarketWatchItem>();
                MarketWatchItem mktItem = null;
                if (SelectedAdvMktSummary)
                {
                    try
                    {
                        for (int i = 0; i < gcNews.VisibleRowCount; i++)
                        {
                            NewsModel news = (NewsModel)gcNews.GetRow(i);
                            mktItem = new MarketWatchItem();
                            mktItem.Exchange = Utility.GetExchangeShortName(news.Excode);
                            mktItem.ExchangeCode = news.Excode;
                            mktItem.ScripName = news.ScripName;
                            mktItem.ScripCode = news.ScripCode;
                            items.Add(mktItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.CapturesException(this, ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        foreach (int rowHandle in grdView.GetSelectedRowHandles())
                        {
                            NewsModel news = (NewsModel)gcNews.GetRow(rowHandle);
                            mktItem = items.FirstOrDefault(x => x.ScripCode == news.ScripCode && x.ExchangeCode == news.Excode);
                            if (mktItem == null)
                            {
                                mktItem = new MarketWatchItem();
                                mktItem.Exchange = Utility.GetExchangeShortName(news.Excode);
                                mktItem.ExchangeCode = news.Excode;
                                mktItem.ScripName = news.ScripName;
                                mktItem.ScripCode = news.ScripCode;
                                items.Add(mktItem);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.CapturesException(this, ex.Message);
                    }
                }
                if (items.Count > 0)
                {
                    // Only Constants.MenuAddScrip goes to the summary event. The context menu
                    // passes Constants.FromNewsAndEvents, so it always reaches OnAddScrip.
                    if (addScripType != Constants.MenuAddScrip)
                    {
                        if (OnAddScrip != null)
                            OnAddScrip(Constants.AddToMarketWatch, items);

                    }
                    else
                    {
                        if (OnAddScripAdvMktSummary != null)
                            OnAddScripAdvMktSummary(Constants.AddToMarketWatch, items);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Returns the filters to their first entries, moves to page 0, closes the article pane and
        /// drops live feed subscriptions. Unlike ClearNEControls, it does not reset the progress
        /// counters or reload the client list.
        /// </summary>
        public void ResetNEControls()
        {
            try
            {
                cbxNewsInterval.SelectedIndex = 0;
                cmbScrip.SelectedIndex = 0;
                txtSearch.Text = null;
                scrollLastGridSize = 0;
                PagedController.Reference.PageIndex = 0;
                HideControls();
                gdNewsArticles.Visibility = Visibility.Collapsed;
                IsSubscribestockinNews = false;
                isDpsrStockShown = false;
                RemoveSubscribedFeed();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Resets the filters and the paging, and both row counters, so that the next UpdateData
        /// packet starts a fresh load. The progress panel is hidden and the pager shown. When a
        /// subscriber is attached, the client list is fetched again into dpitems.
        /// </summary>
        public void ClearNEControls()
        {
            try
            {
                cbxNewsInterval.SelectedIndex = 0;
                cmbScrip.SelectedIndex = 0;
                txtSearch.Text = null;
                scrollLastGridSize = 0;
                scrollActualGridSize = 0;
                txtMessage.Text = Constants.NoValue;
                this.gdMsg.Visibility = Visibility.Collapsed;
                pgrNews.Visibility = Visibility.Visible;
                PagedController.Reference.PageIndex = 0;
                isDpsrStockShown = false;
                if (gdNewsArticles.IsVisible)
                {
                    HideControls();
                }
                if (OnDPSRInNewsNevents != null)
                {
                    dpitems = OnDPSRInNewsNevents();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Adds a name only if it is not already listed. The combo shows the new entry only after
        /// RefreshSymbol.
        /// </summary>
        public void AddSymbol(string symbol)
        {
            try
            {
                if (!_scripname.Contains(symbol))
                {
                    _scripname.Add(symbol);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Same positive-code check as the market depth menu item, but a non-numeric code throws
        /// inside the try block and is logged.
        /// </summary>
        private void SendRequestForMarketDepth(string exchange, string scripCode)
        {
            try
            {
                if (int.Parse(exchange) > 0)
                {
                    if (scripCode != null)
                    {
                        if (int.Parse(scripCode) > 0)
                        {
                            NewsOrderEventArgs obj = new NewsOrderEventArgs(exchange, scripCode, Constants.DepthBackColor);
                            if (OnNewsMarketDepth != null)
                                OnNewsMarketDepth(this, obj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(MethodBase.GetCurrentMethod(), ex);
            }
        }




        /// <summary>
        /// Rebuilds the scrip combo list from the loaded news. When dt is not the default date,
        /// only news dated within dt's calendar day are used, from 00:00:00 to 23:59:59, and the
        /// scripidNSE name is excluded. For example, dt at 00:35 today lists today's scrips.
        /// Otherwise every distinct scrip name is used, in sorted order.
        /// </summary>
        public void addNewsSymbols(DateTime dt = default(DateTime))
        {
            IEnumerable<NewsModel> newsModel = NewsController.Reference.NewsListBase;
            IEnumerable<string> scripscollection = null;
            DateTime rd = dt, rt = dt;
            if (dt != CConstants.DefaultDate)
            {
                rd = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
                rt = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);
                scripscollection = newsModel.Where(x => x.NewsDate >= rd && x.NewsDate <= rt && x.ScripName.ToUpper().Trim() != Constants.scripidNSE).Select(x => x.ScripName).Distinct().OrderBy(x => x);
            }
            else
            {
                scripscollection = newsModel.Select(x => x.ScripName).Distinct().OrderBy(x => x);
            }

            // Fixed entries come first. Advisors get AllScrip, ClientNews and scripidNSE at
            // positions 0 to 2, and other users get AllScrip and scripidNSE. Scrip names are
            // appended after these, so index 0 always means all scrips.
            _scripname.Clear();
            _scripname.Insert(0, Constants.AllScrip);
            if (Constants.CurrentUserType == Constants.UserType.Advisor)
            {
                _scripname.Insert(1, Constants.ClientNews);
                _scripname.Insert(2, Constants.scripidNSE);
            }
            else
                _scripname.Insert(1, Constants.scripidNSE);

            if (scripscollection != null)
            {
                if (scripscollection.Count() > 0)
                {
                    foreach (string s in scripscollection)
                    {
                        _scripname.Add(s);
                    }
                }
            }
        }

        public void RefreshSymbol()
        {
            try
            {
                cmbScrip.Items.Refresh();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Passes the controller's description notification on as this control's PropertyChanged,
        /// using the same property name.
        /// </summary>
        private void Reference_onDescription(string a)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(a));
        }

        #endregion Private Methods

        #region Event Raising Methods

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Event Raising Methods

        /// <summary>
        /// A null event argument lets code call this handler directly with the interval as the
        /// sender. Otherwise the newly selected combo item is the interval.
        /// </summary>
        private void cbxNewsInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e != null)
                UserOperation((NewsInterval)e.AddedItems[0]);
            else
                UserOperation((NewsInterval)sender);

        }
        /// <summary>
        /// Start time for each interval. today subtracts the current hour, which keeps the minutes,
        /// so 14:35:20 gives 00:35:20 today. twoDay and sevenDay subtract one hour and then 2 or 7
        /// days, so 10:00 on the 9th gives 09:00 on the 7th for twoDay. Any other value returns
        /// default(DateTime).
        /// </summary>
        DateTime GetFromDate(NewsInterval newsINterval)
        {
            DateTime fromDate = default(DateTime);
            switch (newsINterval)
            {
                case NewsInterval.today:
                    DateTime dt = DateTime.Now;
                    fromDate = dt.AddHours(-DateTime.Now.Hour);
                    break;
                case NewsInterval.twoDay:
                    DateTime dt2Days = DateTime.Now;
                    dt2Days = dt2Days.AddHours(-1);
                    fromDate = dt2Days.AddDays(-2);
                    break;
                case NewsInterval.sevenDay:
                    DateTime dt7Days = DateTime.Now;
                    dt7Days = dt7Days.AddHours(-1);
                    fromDate = dt7Days.AddDays(-7);
                    break;
            }

            return fromDate;

        }
        /// <summary>
        /// Rebuilds the symbol list for the new interval. If the rebuild has cleared the scrip
        /// selection, it selects all scrips and turns off client-specific news. It then reloads
        /// with no sort column (direction 0) and clears the grid selection.
        /// </summary>
        void UserOperation(NewsInterval nInterval)
        {
            NewsInterval newsINterval = nInterval;
            DateTime fromDate;
            fromDate = GetFromDate(newsINterval);
            addNewsSymbols(fromDate);
            RefreshSymbol();
            if (cmbScrip.SelectedIndex == -1)
            {
                cmbScrip.SelectedIndex = 0;
                NewsController.Reference.getclientNews = false;
            }
            NewsFilter filterparams = GetFilter();
            NewsController.Reference.ResetNews(filterparams, 0, null);
            gcNews.UnselectAll();
        }
        /// <summary>
        /// When rows are visible, it focuses the first one and hides the empty message. If pages
        /// exist but none are visible, it only hides the message. With no data at all, it closes
        /// the article pane and shows the message.
        /// </summary>
        public void HideShowMsg()
        {
            try
            {
                if (gcNews.VisibleRowCount > 0)
                {
                    gcNews.View.FocusedRowHandle = 0;
                    txtMessage.Visibility = Visibility.Collapsed;
                }
                else if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    txtMessage.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (gdNewsArticles.IsVisible)
                    {
                        HideControls();
                    }
                    txtMessage.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Reads all three filter controls. It also stores the start date on the controller as
        /// getAllNewsfromDate, so every call updates that shared value. The keyword is passed as
        /// typed, without upper-casing.
        /// </summary>
        private NewsFilter GetFilter()
        {

            DateTime fromDate;

            fromDate = GetFromDate((NewsInterval)cbxNewsInterval.SelectedValue);
            string scripname = Convert.ToString(cmbScrip.SelectedValue);
            string searchStr = txtSearch.Text;

            NewsFilter filterParams = new NewsFilter();
            filterParams.SetDateTimeAsFilter(fromDate);
            filterParams.ScripName = scripname;
            filterParams.KeywordSearch = searchStr;
            NewsController.Reference.getAllNewsfromDate = fromDate;
            return filterParams;
        }

        #region grid paging support

        /// <summary>
        /// Builds the grid header text from the total count p and the current page. The page size
        /// is 15 when there are no pages. Otherwise it is the row count of the current page, or of
        /// page 0 when on page 1. On the last page the range shows "p - p". Otherwise it shows
        /// (page + 1) × size against p, so page 0 of 15 rows with p = 40 gives "15 - 40".
        /// </summary>
        public void getNewsHeaderCount(int p)
        {
            try
            {
                _pagecnt = p;
                int currentpage;
                if (PagedController.Reference.PageIndex >= 0)
                {
                    currentpage = PagedController.Reference.PageIndex;
                }
                else
                {
                    currentpage = 0;
                }
                int PageSize;
                if (PagedController.Reference.PagedCollection.Count == 0)
                {
                    PageSize = 15;
                }
                else if (currentpage == 1)
                {
                    PageSize = PagedController.Reference.PagedCollection[currentpage - 1].Count;
                }
                else
                {
                    PageSize = PagedController.Reference.PagedCollection[currentpage].Count;
                }
                if (_pagecnt > 0 && currentpage >= 0)
                {
                    if (currentpage + 1 == PagedController.Reference.PagedCollection.Count)
                    {
                        colrownum.Header = Constants.News + " : " + (p.ToString() + " - " + p.ToString()) + "   Credit: " + Constants.TickerSenseSite;
                    }
                    else if (PagedController.Reference.PagedCollection.Count == 0)
                    {
                        colrownum.Header = Constants.News + " : " + (p.ToString() + " - " + p.ToString()) + "   Credit: " + Constants.TickerSenseSite;
                    }
                    else
                    {
                        int lastRow = (currentpage + 1) * PageSize;
                        colrownum.Header = Constants.News + " : " + (lastRow.ToString() + " - " + p.ToString()) + "   Credit: " + Constants.TickerSenseSite;
                    }
                }
                else
                {
                    colrownum.Header = Constants.News + " : " + p + "   Credit: " + Constants.TickerSenseSite;
                }

            }
            catch (ArgumentOutOfRangeException argex)
            {
                GeneralEvents.Reference.CapturesException(this, argex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }
        #endregion grid paging support

        /// <summary>
        /// Closes the article pane. It shows the row number column again, gives the grid column all
        /// the width and collapses the article column. colrownum.Visible is also what
        /// grdView_FocusedRowChanged checks to decide whether the pane is open.
        /// </summary>
        private void HideControls()
        {
            colms2.Width = new GridLength(0);
            colrownum.Visible = true;
            colms1.Width = new GridLength(1, GridUnitType.Star);
            gdNewsArticles.Visibility = Visibility.Collapsed;

        }


        #region Article detail
        /// <summary>
        /// A single left click on the editor opens the article pane. It hides the row number
        /// column, splits the width between grid and article, and loads the focused row.
        /// </summary>
        private void PART_Editor_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (e.ClickCount == 1)
                    {
                        colrownum.Visible = false;
                        colms1.Width = GridLength.Auto;
                        colms2.Width = new GridLength(1, GridUnitType.Star);
                        compindicator.Visibility = Visibility.Visible;
                        textData();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }


        /// <summary>
        /// Shows the focused news in the article pane.
        /// </summary>
        void textData()
        {
            try
            {
                double totalInitialSizeOfColumn = 0;
                foreach (GridColumn columns1 in gcNews.Columns)
                {
                    if (columns1.FieldName != Constants.NewsHeader)
                    {
                        totalInitialSizeOfColumn = totalInitialSizeOfColumn + columns1.ActualWidth;
                    }
                }

                // Fields are copied into the existing news object rather than replacing it,
                // because the pane's DataContext is bound to that instance. Description holds a
                // placeholder until GetDescription fills it.
                NewsModel selectedNews = gcNews.GetRow(grdView.FocusedRowHandle) as NewsModel;

                if (selectedNews != null)
                {
                    news.ScripHeaders = selectedNews.ScripHeaders;
                    news.ShortHeader = selectedNews.ShortHeader;
                    news.Intro = selectedNews.Intro;
                    news.NewsDate = selectedNews.NewsDate;
                    news.Time = selectedNews.Time;
                    news.Exchange = selectedNews.Exchange;
                    news.Description = CConstants.Description;
                    news.ScripName = selectedNews.ScripName;
                }
                // The paging controller and the description request get selectedNews even when it
                // is null. Those calls receive the null as it is.
                PagedController.Reference.SetCurrentSelectedNews(selectedNews);
                NewsController.Reference.GetDescription("", selectedNews);
                getNewsHeaderCount(_pagecnt);
                lblNewsCount.Text = colrownum.Header.ToString().Replace(Constants.NewsHeader, Constants.NewsHeaderCaption);
                newsModelList.Clear();
                spLink.Visibility = Visibility.Collapsed;
                spNewsLastFive.Visibility = Visibility.Collapsed;
                // The image is reset to the up arrow with the collapse tooltip. imgClick_MouseDown
                // compares against that tooltip to tell which way to toggle.
                imgClick.Source = new BitmapImage(new Uri("/Images/uparrow.png", UriKind.Relative));
                imgClick.Visibility = Visibility.Collapsed;
                imgClick.ToolTip = Constants.CollapseNewsArticles;
                gdNewsArticles.Visibility = Visibility.Visible;
                gdNewsArticles.UpdateLayout();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, Constants.LoadingPreviousNewsExceptionCaught + ex.Message + " - " + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// Builds order details from the focused row and hands them to the order service. The
        /// exchange name comes from the row's exchange code, and the market price comes from the
        /// row's Current value converted to decimal.
        /// </summary>
        public void PlaceOrder(BuySellType buySell, Constants.IgOrderType igOrderType, bool isSam)
        {
            try
            {
                NewsModel news = gcNews.GetRow(gcNews.View.FocusedRowHandle) as NewsModel;
                if (news != null)
                {
                    PriceDetails pdetails = new PriceDetails();
                    pdetails.Exchange = Utility.GetExchangeNameForOrder(news.Excode);
                    pdetails.ScripCode = news.ScripCode;
                    pdetails.MarketPrice = Convert.ToDecimal(news.Current);
                    pdetails.BuySell = buySell;
                    OrderServices.OrderTypeRights.PlaceOrder(pdetails, buySell, igOrderType, isSam);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// The list is bound to icLastFiveNews, so clearing it first means the controller's results
        /// replace the old ones instead of being appended.
        /// </summary>
        private void LoadLastFiveNews(NewsModel selectedNews)
        {
            newsModelList.Clear();
            NewsController.Reference.GetLastFiveNews(newsModelList, selectedNews.ScripName, selectedNews.NewsDate);
        }

        /// <summary>
        /// Uses the first selected row, not the focused row handle. When nothing is selected it
        /// returns null, and the caller then does not load anything.
        /// </summary>
        private NewsModel GetFocusedRowObject()
        {
            NewsModel selectedNews = null;
            if (grdView.SelectedRows.Count > 0)
            {
                selectedNews = grdView.SelectedRows[0] as NewsModel;
            }
            return selectedNews;
        }

        /// <summary>
        /// Toggles the last-five panel first. When a row is selected, the list is loaded and the
        /// result decides what shows: the panel when there are items, or the link when the list is
        /// empty.
        /// </summary>
        private void hyperLinkLastFive_Click(object sender, RoutedEventArgs e)
        {
            if (spNewsLastFive.Visibility == Visibility.Visible)
            {
                spNewsLastFive.Visibility = Visibility.Collapsed;
                spLink.Visibility = Visibility.Collapsed;
            }
            else
            {
                spNewsLastFive.Visibility = Visibility.Visible;
            }
            NewsModel news = GetFocusedRowObject();

            if (news != null)
            {
                LoadLastFiveNews(news);

                if (newsModelList.Count > 0)
                {
                    spNewsLastFive.Visibility = Visibility.Visible;
                    spLink.Visibility = Visibility.Collapsed;
                }
                else
                {
                    spLink.Visibility = Visibility.Visible;
                    spNewsLastFive.Visibility = Visibility.Collapsed;
                }

                imgClick.Visibility = Visibility.Visible;
                imgClick.Source = new BitmapImage(new Uri("/Images/uparrow.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// Runs only when an item was added and the combo text is not empty. Picking the client
        /// news entry refetches the client list. getclientNews is true only for a specific scrip
        /// and false for all scrips or client news. The keyword is upper-cased before the reload.
        /// </summary>
        private void cmbScrip_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                if (!string.IsNullOrEmpty(cmbScrip.Text))
                {
                    string sval = e.AddedItems[0].ToString();
                    NewsFilter filterparams = new NewsFilter();
                    filterparams.ScripName = sval;
                    filterparams.SetDateTimeAsFilter(GetFromDate((NewsInterval)this.cbxNewsInterval.SelectedValue));
                    filterparams.KeywordSearch = txtSearch.Text.ToUpper();
                    NewsFilter filter = filterparams;
                    if (sval == Constants.ClientNews)
                    {
                        NewsController.Reference.getclientNews = false;
                        if (OnDPSRInNewsNevents != null)
                        {
                            dpitems = OnDPSRInNewsNevents();
                        }
                    }
                    if (sval != Constants.AllScrip && sval != Constants.ClientNews)
                    {
                        NewsController.Reference.getclientNews = true;
                    }
                    else
                    {
                        NewsController.Reference.getclientNews = false;
                    }
                    NewsController.Reference.ResetNews(filter, 0, null);
                    HideShowMsg();
                }
            }
        }



        /// <summary>
        /// Reloads for the selected scrip and interval with no keyword, using the controller's
        /// shorter ResetNews overload, and turns off client-specific news.
        /// </summary>
        private void tblScripCount_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                TextBlock tb = (TextBlock)sender;
                string sval = Convert.ToString(cmbScrip.SelectedItem);
                NewsFilter filterparams = new NewsFilter();
                filterparams.ScripName = sval;
                filterparams.SetDateTimeAsFilter(GetFromDate((NewsInterval)this.cbxNewsInterval.SelectedValue));
                NewsFilter filter = filterparams;
                NewsController.Reference.getclientNews = false;
                NewsController.Reference.ResetNews(filter);
            }
        }

        /// <summary>
        /// Updates the up and down arrows for the new row. While the article pane is open,
        /// indicated by the row number column being hidden, it also shows the newly focused row.
        /// </summary>
        private void grdView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ChangeButtobColour();
            if (!colrownum.Visible)
            {
                textData();
            }
        }

        /// <summary>
        /// Sets the state of the up and down arrows for the current page and row. Up is disabled
        /// only on row 0 of page 0. Down is disabled when no rows are visible, when there is one
        /// row in total, or on the last row of the last page. For example, with 3 pages and 4 rows
        /// on the last one, Down turns off at page 2, row 3.
        /// </summary>
        private void ChangeButtobColour()
        {
            try
            {
                int pagecnt;
                if (PagedController.Reference.PageIndex >= 0)
                {
                    pagecnt = PagedController.Reference.PageIndex;
                }
                else
                {
                    pagecnt = 0;
                }

                int focusedrowHandle = gcNews.View.FocusedRowHandle;
                if (pagecnt == 0 && focusedrowHandle == 0)
                {
                    upImage.IsEnabled = false;
                }
                else
                {
                    upImage.IsEnabled = true;
                }
                if (gcNews.VisibleRowCount == 0)
                {
                    DownImage.IsEnabled = false;
                }
                else
                {
                    DownImage.IsEnabled = true;
                }
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    int lastRowIndex = PagedController.Reference.PagedCollection[PagedController.Reference.PagedCollection.Count - 1].Count - 1;
                    int pageTotal = PagedController.Reference.PagedCollection.Count;
                    if (PagedController.Reference.PagedCollection.Count == 1 && PagedController.Reference.PagedCollection[0].Count == 1)
                    {
                        DownImage.IsEnabled = false;
                    }
                    else if (pagecnt == pageTotal - 1 && focusedrowHandle == lastRowIndex && lastRowIndex != 0)
                    {
                        DownImage.IsEnabled = false;
                    }
                    else
                    {
                        DownImage.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Moves the article view up one row. Inside a page it uses MovePrevRow. From row 0 it
        /// first decrements PageIndex, then focuses the last row of the new page, using that page's
        /// count minus one. For example, row 0 of page 2 goes to row 14 of page 1 when that page
        /// holds 15 rows.
        /// </summary>
        private void imgUpgrade_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    if (PagedController.Reference.PageIndex < 0)
                    {
                        PagedController.Reference.PageIndex = 0;
                    }
                    if ((PagedController.Reference.PageIndex) < PagedController.Reference.PagedCollection.Count)
                    {
                        int focusedrowhande = grdView.FocusedRowHandle;
                        if (focusedrowhande < 0)
                        {
                            return;
                        }
                        if ((focusedrowhande < PagedController.Reference.PagedCollection[PagedController.Reference.PageIndex].Count && focusedrowhande != 0))
                        {
                            grdView.MovePrevRow();
                        }
                        else
                        {
                            int pgcont, count;
                            PagedController.Reference.PageIndex = PagedController.Reference.PageIndex - 1;
                            grdView.MovePrevRow();
                            pgcont = PagedController.Reference.PageIndex;
                            count = PagedController.Reference.PagedCollection[pgcont].Count;
                            grdView.FocusedRowHandle = count - 1;
                            focusedrowhande = grdView.FocusedRowHandle;
                        }
                        textData();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Moves the article view down one row. Before the last row of a page it uses MoveNextRow.
        /// From the last row it moves to row 0 of the next page, unless this is the last page; in
        /// that case nothing moves, but the pane still reloads the same row.
        /// </summary>
        private void imgDowngrade_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    if (PagedController.Reference.PageIndex < 0)
                    {
                        PagedController.Reference.PageIndex = 0;
                    }
                    if (PagedController.Reference.PageIndex < PagedController.Reference.PagedCollection.Count)
                    {
                        int focusedrowhande = grdView.FocusedRowHandle;
                        if (focusedrowhande < 0)
                        {
                            return;
                        }
                        int pageRowCount = PagedController.Reference.PagedCollection[PagedController.Reference.PageIndex].Count;
                        if (focusedrowhande < pageRowCount && focusedrowhande != pageRowCount - 1)
                        {
                            grdView.MoveNextRow();
                        }
                        else if (PagedController.Reference.PageIndex < PagedController.Reference.PagedCollection.Count - 1)
                        {
                            PagedController.Reference.PageIndex = PagedController.Reference.PageIndex + 1;
                            grdView.MoveNextPage();
                            grdView.FocusedRowHandle = 0;
                        }
                        textData();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles a single left click on a button cell of the news grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (e.ClickCount == 1)
                {
                    if (gcNews.VisibleRowCount <= 0)
                        return;
                    if (e.OriginalSource is Button)
                    {
                        hitInfo = grdView.CalcHitInfo(e.OriginalSource as DependencyObject);
                        if (hitInfo.InRowCell)
                        {
                            // Buy and Sell columns are sorted on the server, because their values
                            // come from live feeds. sortColumn sends the request, and hitcolumn is
                            // kept for the local sort that RetryPendingSort performs afterwards.
                            // Other columns are sorted at once through the controller.
                            if ((hitInfo.Column.FieldName == Constants.Buy) || (hitInfo.Column.FieldName == Constants.Sell))
                            {
                                hitcolumn = hitInfo.Column;
                                sortColumn(hitInfo.Column);
                                return;
                            }
                            SortByColumn(hitInfo.Column);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Sends two server sort requests for the same column. The first covers scrips already in
        /// the market watch and the second covers the rest. Only Buy and Sell map to a column
        /// number, so any other column sends nothing. When the all-news query is empty, sortState
        /// is set so the next final response triggers the local sort.
        /// </summary>
        private void sortColumn(GridColumn column)
        {
            try
            {
                if (column != null)
                {
                    string columnNumber = GetSortColumnNumber(column.FieldName);

                    if (columnNumber != null)
                    {
                        if (columnNumber != "")
                        {
                            string query = RequestBuilderForIndexAfterSorting(columnNumber);
                            RaiseOnSingleScripAddedAfterINWSorting(query);
                            query = AllnewsRequestBuilderForScripAfterSorting(columnNumber);
                            if (!string.IsNullOrEmpty(query))
                            {
                                RaiseOnSingleScripAddedAfterAllNewsSorting(query);
                            }
                            else
                            {
                                sortState = 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        #region Sorting Logic
        /// <summary>
        /// Asks the controller to reload sorted by the column. Sorting is skipped while a grid
        /// filter string is active. A second click on a field already ascending gives descending
        /// (2). Any other click gives ascending (1) and records the field. For example, from the
        /// initial NewsDate descending, clicking NewsDate gives 1, and clicking it again gives 2.
        /// </summary>
        private void SortByColumn(GridColumn column)
        {
            try
            {
                int sortDirection = 0;
                if (column != null)
                {
                    if (!string.IsNullOrEmpty(gcNews.FilterString) && gcNews.IsFilterEnabled)
                    {
                        return;
                    }
                    if (sortinfo.FieldName == column.FieldName && sortinfo.SortOrder == ListSortDirection.Ascending)
                    {
                        sortinfo.SortOrder = ListSortDirection.Descending;
                        sortDirection = 2;
                    }
                    else
                    {
                        sortinfo.SortOrder = ListSortDirection.Ascending;
                        sortinfo.FieldName = column.FieldName;
                        sortDirection = 1;
                    }
                    // A local sort clears any pending server-sort state, so a later final response
                    // starts the two-step handshake again from 0.
                    sortState = 0;
                    NewsController.Reference.ResetNews(GetFilter(), sortDirection, Convert.ToString(column.FieldName));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Scrips of all pages that are in the market watch.
        /// </summary>
        ObservableCollection<NewsModel> GetScrips()
        {
            ObservableCollection<NewsModel> scrips = new ObservableCollection<NewsModel>();

            try
            {
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    for (int pageCount = PagedController.Reference.PagedCollection.Count, j = 0; j < pageCount; j++)
                    {
                        IEnumerator<NewsModel> news = PagedController.Reference.PagedCollection[j].GetEnumerator();
                        while (news.MoveNext())
                        {
                            NewsModel newsobj = news.Current;
                            if (!string.IsNullOrEmpty(newsobj.ScripCode))
                            {
                                bool? isInWatchlist = DataManager.MarketWatchItems(newsobj.Excode, newsobj.ScripCode);
                                if (isInWatchlist == true &&
                                    (scrips.Where(x => x.ScripCode == newsobj.ScripCode)).Count() == 0)
                                {
                                    scrips.Add(newsobj);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
            return scrips;
        }

        /// <summary>
        /// Scrips of all pages that are not in the market watch.
        /// </summary>
        ObservableCollection<NewsModel> GetscripsALLnEWS()
        {
            ObservableCollection<NewsModel> scrips = new ObservableCollection<NewsModel>();

            try
            {
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    for (int pageCount = PagedController.Reference.PagedCollection.Count, j = 0; j < pageCount; j++)
                    {
                        IEnumerator<NewsModel> news = PagedController.Reference.PagedCollection[j].GetEnumerator();
                        while (news.MoveNext())
                        {
                            NewsModel newsobj = news.Current;
                            if (!string.IsNullOrEmpty(newsobj.ScripCode))
                            {
                                bool? isInWatchlist = DataManager.MarketWatchItems(newsobj.Excode, newsobj.ScripCode);
                                if (isInWatchlist == true)
                                {
                                    continue;
                                }
                                if ((scrips.Where(x => x.ScripCode == newsobj.ScripCode)).Count() == 0)
                                {
                                    scrips.Add(newsobj);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
            return scrips;
        }

        /// <summary>
        /// Builds the all-news sort request. Each scrip becomes "Excode" + rs + "ScripCode", and
        /// entries are joined with Constants.Rows, with none after the last one. The header fields
        /// follow, separated by Tilde, and the column number plus ColumnSortSuffix comes right
        /// before the scrip list. The header is appended even when no scrips remain.
        /// </summary>
        public string AllnewsRequestBuilderForScripAfterSorting(string columnNumber)
        {
            StringBuilder builder = new StringBuilder();
            ObservableCollection<NewsModel> scrips = new ObservableCollection<NewsModel>();

            scrips = GetscripsALLnEWS();
            try
            {
                StringBuilder qryBuilder = new StringBuilder();
                for (int i = 0; i < scrips.Count; i++)
                {
                    if (i == scrips.Count - 1 && !string.IsNullOrEmpty(scrips[i].ScripCode))
                    {
                        qryBuilder.Append(scrips[i].Excode).Append(Constants.rs).Append(scrips[i].ScripCode);
                    }
                    else
                    {
                        qryBuilder.Append(scrips[i].Excode).Append(Constants.rs).Append(scrips[i].ScripCode).Append(Constants.Rows);
                    }
                }

                StringBuilder builder0 = builder.Append(Constants.DataKey).Append(Constants.Tilde);
                StringBuilder builder1 = builder.Append(Constants.SessionID).Append(Constants.Tilde);
                StringBuilder builder2 = builder.Append((int)Constants.RequestCode.AllNewsID).Append(Constants.Tilde);
                StringBuilder builder3 = builder.Append(((int)Constants.RequestCode.AllNewsID).ToString() + Constants.ANRcvrClient).Append(Constants.AllNewsOperation).Append(Constants.Tilde);
                StringBuilder builder4 = builder.Append(Constants.ClientID).Append(Constants.Tilde);
                StringBuilder builder5 = builder.Append(columnNumber).Append(Constants.ColumnSortSuffix);
                StringBuilder builder6 = builder.Append(qryBuilder.ToString()).Append(Constants.Tilde);
                StringBuilder builder7 = builder.Append(Constants.MessageDelimiter);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, Constants.AllnewsRequestbuilder + ex.Message);
            }
            return builder.ToString();

        }

        /// <summary>
        /// Same layout as the all-news request, but for watch scrips and with the index request
        /// code and operation. With no watch scrips, nothing is appended and an empty string is
        /// returned, and sortColumn still raises that empty query.
        /// </summary>
        public string RequestBuilderForIndexAfterSorting(string columnNumber)
        {
            StringBuilder builder = new StringBuilder();
            ObservableCollection<NewsModel> scrips = new ObservableCollection<NewsModel>();
            scrips = GetScrips();
            try
            {
                StringBuilder qryBuilder = new StringBuilder();
                if (scrips.Count > 0)
                {
                    for (int i = 0; i < scrips.Count; i++)
                    {
                        if (i == scrips.Count - 1)
                        {
                            qryBuilder.Append(scrips[i].Excode).Append(Constants.rs).Append(scrips[i].ScripCode);
                        }
                        else
                        {
                            qryBuilder.Append(scrips[i].Excode).Append(Constants.rs).Append(scrips[i].ScripCode).Append(Constants.Rows);
                        }
                    }

                    StringBuilder builder0 = builder.Append(Constants.DataKey).Append(Constants.Tilde);
                    StringBuilder builder1 = builder.Append(Constants.SessionID).Append(Constants.Tilde);
                    StringBuilder builder2 = builder.Append((int)Constants.RequestCode.AllNewsIndexID).Append(Constants.Tilde);
                    StringBuilder builder3 = builder.Append(((int)Constants.RequestCode.AllNewsIndexID).ToString() + Constants.ANRcvrClient).Append(Constants.IndexNewsOperation).Append(Constants.Tilde);
                    StringBuilder builder4 = builder.Append(Constants.ClientID).Append(Constants.Tilde);
                    StringBuilder builder5 = builder.Append(columnNumber).Append(Constants.ColumnSortSuffix);
                    StringBuilder builder6 = builder.Append(qryBuilder.ToString()).Append(Constants.Tilde);
                    StringBuilder builder7 = builder.Append(Constants.MessageDelimiter);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, Constants.AllnewsRequestbuilder + ex.Message);
            }
            return builder.ToString();

        }

        /// <summary>
        /// Maps Sell to "4" and Buy to "9". These are the same numbers UpdateNWSortedColumnFeeds
        /// switches on when the sorted values come back. Any other header, or null, gives an empty
        /// string, never null.
        /// </summary>
        private string GetSortColumnNumber(string columnHeader)
        {
            string colNum = string.Empty;

            try
            {
                if (columnHeader != null)
                {
                    if (columnHeader == Constants.Sell)
                    {
                        colNum = 4.ToString();
                    }
                    else if (columnHeader == Constants.Buy)
                    {
                        colNum = 9.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
            return colNum;
        }
        #endregion

        #region Notification to other modules
        /// <summary>
        /// Both notifiers raise OnScripAddedAfterSortingAllNews, so the index and all-news queries
        /// reach the same subscribers.
        /// </summary>
        public void RaiseOnSingleScripAddedAfterAllNewsSorting(string qry)
        {
            if (OnScripAddedAfterSortingAllNews != null)
            {
                OnScripAddedAfterSortingAllNews(qry);
            }
        }
        public void RaiseOnSingleScripAddedAfterINWSorting(string qry)
        {
            if (OnScripAddedAfterSortingAllNews != null)
            {
                OnScripAddedAfterSortingAllNews(qry);
            }
        }
        #endregion

        #region Update Responses come from Server



        /// <summary>
        /// Runs on the UI thread through a synchronous Invoke. Percent is received/total × 100, so
        /// 30 of 120 gives 25. When both counts match, the progress panel closes, the pager returns
        /// and the running count resets for the next load. A zero total gives a non-finite percent
        /// rather than an exception.
        /// </summary>
        private void UpdateProgress(double receivedRows, double totalRows, int currentRow)
        {
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    double percent = receivedRows / totalRows * 100;
                    if (receivedRows == totalRows)
                    {
                        gdMsg.Visibility = Visibility.Collapsed;
                        scrollActualGridSize = 0;
                        pgrNews.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        gdMsg.Visibility = Visibility.Visible;
                        pgrNews.Visibility = Visibility.Collapsed;
                    }
                    pbNews.Value = percent;
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Applies the sorted column values received from the server to the news rows.
        /// </summary>
        /// <param name="sData"></param>
        public void UpdateNWSortedColumnFeeds(string[] sData)
        {
            try
            {
                // Message layout: index 9 is the row count, and index 10 is the final-response
                // flag or Constants.NoValue. NoValue counts as final and carries no rows. Index 11
                // is the sorted column number (4 or 9), and rows begin at index 12 as
                // "exchange$scrip$value".
                int totalCols = Convert.ToInt32(sData[8]);
                int isFinalResponse;
                int noOfRows = Convert.ToInt32(sData[9]);

                if (sData[10] == Constants.NoValue)
                {
                    isFinalResponse = 1;
                }
                else
                {
                    isFinalResponse = Convert.ToInt32(sData[10]);
                    int sortedColumn = Convert.ToInt32(sData[11]);
                    float percentChange = 0f;
                    bool isPercentCalculated = false;
                    int cursorPos;
                    switch (sortedColumn)
                    {
                        // Column 4 updates PerChange. A value of "current,previous" is turned into
                        // a percentage once per data row and given to every matching news item.
                        // For example, "110,100" gives 10; a previous of 0 keeps the last computed
                        // percent. A single number is stored as it is.
                        case 4:
                            cursorPos = 12;
                            for (int j = 0; j < noOfRows; j++)
                            {
                                string scripRow = sData[cursorPos++];
                                string[] dataRow = scripRow.Split(new char[] { '$' });
                                isPercentCalculated = false;
                                IEnumerable<NewsModel> matches = NewsController.Reference.NewsListBase.Where(x => x.ScripCode == dataRow[1] && x.Excode == dataRow[0]);
                                if (matches != null)
                                {
                                    foreach (NewsModel newsItem in matches)
                                    {
                                        if (!isPercentCalculated)
                                        {
                                            if (dataRow[2].Contains(','))
                                            {
                                                float current = Convert.ToSingle(dataRow[2].Split(new char[] { ',' })[0]);
                                                float previous = Convert.ToSingle(dataRow[2].Split(new char[] { ',' })[1]);
                                                if (previous != 0f)
                                                {
                                                    percentChange = (current - previous) / previous * 100f;
                                                }
                                                isPercentCalculated = true;
                                            }
                                        }
                                        if (dataRow[2].Contains(','))
                                        {
                                            newsItem.PerChange = percentChange;
                                        }
                                        else
                                        {
                                            newsItem.PerChange = Convert.ToSingle(dataRow[2]);
                                        }
                                    }
                                }
                            }
                            break;
                        // Column 9 copies the received value into Current for every news item with
                        // that exchange and scrip code.
                        case 9:
                            cursorPos = 12;
                            for (int j = 0; j < noOfRows; j++)
                            {
                                string scripRow = sData[cursorPos++];
                                string[] dataRow = scripRow.Split(new char[] { '$' });
                                IEnumerable<NewsModel> matches = NewsController.Reference.NewsListBase.Where(x => x.ScripCode == dataRow[1] && x.Excode == dataRow[0]);
                                if (matches != null)
                                {
                                    foreach (NewsModel newsItem in matches)
                                    {
                                        newsItem.Current = Convert.ToSingle(dataRow[2]);
                                    }
                                }
                            }
                            break;
                    }
                }
                // Only the final response moves the sort handshake forward. RetryPendingSort is
                // queued on the UI thread because it starts a grid sort.
                if (isFinalResponse == 1)
                {
                    DispatcherOperation operation = Dispatcher.BeginInvoke(new Action(RetryPendingSort), new object[0]);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Records lastRow as the resume marker only when none is set yet or it is Constants.Zero,
        /// so later loads keep the first marker. SendRequest sends this marker as Parameter3.
        /// </summary>
        private void UpdateAllNewsMarker(string lastRow)
        {
            try
            {
                if (NewsController.Reference.getAllNews.MaxVersion == null || NewsController.Reference.getAllNews.MaxVersion == Constants.Zero)
                {
                    NewsController.Reference.getAllNews.MaxVersion = lastRow;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }


        /// <summary>
        /// Maps rows to feed items, with Exchange and ExchangeCode both set to Excode, and drops
        /// rows without a scrip code. It asks subscribers to unsubscribe (false) only when stock
        /// subscription in news is on.
        /// </summary>
        public void UnSubscribeFeed(IList<NewsModel> items)
        {
            if (items.Count() > 0)
            {
                if (IsSubscribestockinNews)
                {
                    List<MarketWatchItem> lstMktItm = items.Select(x => new MarketWatchItem() { ScripCode = x.ScripCode, Exchange = x.Excode, ExchangeCode = x.Excode }).Where(r => !string.IsNullOrEmpty(r.ScripCode)).ToList();
                    if (OnFeedRequest != null)
                        OnFeedRequest(lstMktItm, false);
                }
            }
        }

        /// <summary>
        /// Subscribes (true) only when stock subscription is on and at least one row has a scrip
        /// code. The header is refreshed from the stored count first.
        /// </summary>
        public void SubscribeFeed(IList<NewsModel> newsItems)
        {
            if (IsSubscribestockinNews)
            {
                List<MarketWatchItem> lstMktItm = newsItems.Select(x => new MarketWatchItem() { ScripCode = x.ScripCode, Exchange = x.Excode, ExchangeCode = x.Excode }).Where(r => !String.IsNullOrEmpty(r.ScripCode)).ToList();
                if (lstMktItm.Count() > 0)
                {
                    getNewsHeaderCount(_pagecnt);
                    if (OnFeedRequest != null)
                        OnFeedRequest(lstMktItm, true);
                }
            }
        }

        /// <summary>
        /// Unsubscribes every stock in istockslist, then forgets the list. It also removes the
        /// "ucnewsmodule" source, whether or not there was anything to unsubscribe.
        /// </summary>
        public void RemoveSubscribedFeed()
        {
            if (istockslist != null)
            {
                if (istockslist.Count > 0)
                {
                    List<MarketWatchItem> lstMktItm = istockslist.Select(x => new MarketWatchItem() { ScripCode = x.ScripCode, Exchange = x.Excode, ExchangeCode = x.Excode }).Where(r => !String.IsNullOrEmpty(r.ScripCode)).ToList();
                    if (OnFeedRequest != null)
                        OnFeedRequest(lstMktItm, false);
                }
            }
            istockslist = null;
            SourcesBehavior.Reference.RemoveSource("ucnewsmodule");

        }

        #endregion Update Responses come from Server

        #region Event After TextChanged

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each keystroke reloads with the current filter and no sort, then focuses the first
            // row.
            string searchchar = txtSearch.Text.ToUpper();
            NewsController.Reference.ResetNews(GetFilter(), 0, null);
            gcNews.View.FocusedRowHandle = 0;
        }

        #endregion Event After TextChanged

        #region Miscellaneous Events

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            if (MWSettings != null)
                MWSettings(sender, e);

        }

        /// <summary>
        /// Applies only to column header menus. It hides the built-in expression, formatting,
        /// filter, sort, reset and column chooser items, so these actions stay with the control's
        /// own filtering and sorting.
        /// </summary>
        private void grdView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType != GridMenuType.Column)
                {
                    return;
                }
                for (int index = 0; index < e.Customizations.Count; index++)
                {
                    if (e.Customizations[index].Id == Constants.MenuColExp || e.Customizations[index].Id == Constants.MenuColForm
                        || e.Customizations[index].Id == Constants.MenuColFilter || e.Customizations[index].Id == Constants.MenuColSortASC
                        || e.Customizations[index].Id == Constants.MenuColSortDESC || e.Customizations[index].Id == Constants.MenuClearFilter
                        || e.Customizations[index].Id == Constants.MenuColReset || e.Customizations[index].Id == Constants.MenuColChooser)
                    {
                        e.Customizations[index].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }
        #endregion Miscellaneous Events

        private void lnkClick_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var link = (Hyperlink)e.OriginalSource;
                string hyerlinkUID = (string)link.Tag;
                // The link is resolved by NewsID plus the first selected row's scrip name. A null
                // result is still passed on to the controller. An empty selection throws here, and
                // the exception is logged below.
                string scrip = Convert.ToString(((NewsModel)grdView.SelectedRows[0]).ScripName);
                NewsModel selctSaved = NewsController.Reference.NewsListBase.FirstOrDefault(p => p.NewsID == hyerlinkUID && p.ScripName == scrip);
                PagedController.Reference.SetCurrentSelectedNews(selctSaved);
                if (selctSaved != null)
                {
                    news.ScripHeaders = selctSaved.ScripHeaders;
                    news.ShortHeader = selctSaved.ShortHeader;
                    news.Intro = selctSaved.Intro;
                    news.NewsDate = selctSaved.NewsDate;
                    news.Time = selctSaved.Time;
                    news.Exchange = selctSaved.Exchange;
                    news.Description = CConstants.Description;
                }
                NewsController.Reference.GetDescription("", selctSaved);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Returns the interval, scrip and search box to their defaults, moves to page 0 when pages
        /// exist, and closes the article pane if it is open.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                cbxNewsInterval.SelectedIndex = 0;
                cmbScrip.SelectedIndex = 0;
                txtSearch.Text = "";
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    PagedController.Reference.PageIndex = 0;
                }
                if (gdNewsArticles.IsVisible)
                {
                    HideControls();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        private void imgClick_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // The check compares object references, so it matches when ToolTip holds the same
            // Constants.CollapseNewsArticles instance that textData and this handler assign.
            // Collapsing hides both the list and the link and shows the down arrow. Expanding
            // shows the list when it has items, and the link otherwise.
            if (imgClick.ToolTip == (object)Constants.CollapseNewsArticles)
            {
                if (newsModelList.Count > 0)
                {
                    spNewsLastFive.Visibility = Visibility.Collapsed;
                    spLink.Visibility = Visibility.Collapsed;
                }
                else
                {
                    spLink.Visibility = Visibility.Collapsed;
                    spNewsLastFive.Visibility = Visibility.Collapsed;
                }
                imgClick.ToolTip = Constants.ExpandNewsArticles;
                imgClick.Source = new BitmapImage(new Uri("/Images/downarrow.PNG", UriKind.Relative));
                return;
            }
            if (newsModelList.Count > 0)
            {
                spNewsLastFive.Visibility = Visibility.Visible;
                spLink.Visibility = Visibility.Collapsed;
            }
            else
            {
                spLink.Visibility = Visibility.Visible;
                spNewsLastFive.Visibility = Visibility.Collapsed;
            }
            imgClick.ToolTip = Constants.CollapseNewsArticles;
            imgClick.Source = new BitmapImage(new Uri("/Images/uparrow.png", UriKind.Relative));
        }

        #region
        /// <summary>
        /// Makes sure the scrip appears in the combo before selecting it, matching by the
        /// upper-cased name. A missing name triggers a rebuild of the symbol list from today's
        /// news. The flag set afterwards changes how UpdateData finishes later loads.
        /// </summary>
        public void DisplayDPSRStockInNews(MarketWatchItem mktitem)
        {
            try
            {
                if (cmbScrip.Items.IndexOf(mktitem.ScripName.ToUpper()) < 0)
                {
                    DateTime dt = DateTime.Now;
                    addNewsSymbols(dt.AddHours(-DateTime.Now.Hour));
                    RefreshSymbol();
                }
                cmbScrip.SelectedIndex = cmbScrip.Items.IndexOf(mktitem.ScripName.ToUpper());
                isDpsrStockShown = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(Constants.DisplayDPSRStockInNews, ex.Message + " - " + ex.StackTrace);
            }
        }

        #endregion

        #region Smart Search Methods


        /// <summary>
        /// Opens the article pane for an overall row index, using 15 rows per page. For example,
        /// index 37 moves the pager to page 2 and focuses row 7 there. Indices below 15 stay on the
        /// current page.
        /// </summary>
        public void OpenNewsDetailFromSmartSearch(int selectedRowIndx)
        {
            try
            {
                this.colrownum.Visible = false;
                this.colms1.Width = GridLength.Auto;
                this.colms2.Width = new GridLength(1, GridUnitType.Star);
                this.compindicator.Visibility = Visibility.Visible;
                if (selectedRowIndx / 15 > 0)
                {
                    int quotient = selectedRowIndx / 15;
                    selectedRowIndx %= 15;
                    this.pgrNews.PageIndex = quotient;
                }
                this.grdView.FocusedRowHandle = selectedRowIndx;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, Constants.OpenNewsModFromSS + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// NewsType and NewsPeriod pass a combo index as text. ScripName is looked up by name in
        /// the scrip combo, and an unknown name gives index -1.
        /// </summary>
        public void FiletrNewsFromSmartSearch(NewsFilterType filterType, string parameter)
        {
            try
            {
                switch (filterType)
                {
                    case NewsFilterType.NewsType:
                        this.cmbScrip.SelectedIndex = Convert.ToInt32(parameter);
                        break;
                    case NewsFilterType.NewsPeriod:
                        this.cbxNewsInterval.SelectedIndex = Convert.ToInt32(parameter);
                        break;
                    case NewsFilterType.ScripName:
                        cmbScrip.SelectedIndex = cmbScrip.Items.IndexOf(parameter);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(Constants.NewsFilterFromSS, ex.Message + " - " + ex.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the scrip list for the selected interval and refreshes the interval combo's
        /// items. UpdateData queues it on the UI thread after a reconnect that crossed a day
        /// boundary.
        /// </summary>
        private void RefreshSelectedInterval()
        {
            addNewsSymbols(GetFromDate((NewsInterval)cbxNewsInterval.SelectedValue));
            cbxNewsInterval.Items.Refresh();
        }


        /// <summary>
        /// Second half of the server-sort handshake. The first final response sets sortState to 1.
        /// The next one, or the first one after sortColumn has set 1, sorts hitcolumn locally and
        /// clears the state. Without a remembered column, the state stays at 1.
        /// </summary>
        private void RetryPendingSort()
        {
            if (sortState == 1)
            {
                if (hitcolumn != null)
                {
                    SortByColumn(hitcolumn);
                    sortState = 0;
                }
            }
            else
            {
                sortState = 1;
            }
        }

        /// <summary>
        /// Subscribes to news updates. Parameter3 carries the resume marker when one is set, so the
        /// server can send only newer rows, and Constants.Zero otherwise. The message text shows
        /// that fetching is in progress until UpdateData completes a load.
        /// </summary>
        public void SendRequest()
        {
            NewEvents ObjRqst = new NewEvents();
            ObjRqst.Operation = Convert.ToChar(Constants.add);
            ObjRqst.UCD = Constants.ANRcvrClient;
            ObjRqst.ID = Convert.ToString(1);
            ObjRqst.RequestCode = Constants.Zero;
            if (NewsController.Reference.getAllNews.MaxVersion != Constants.Zero && !string.IsNullOrEmpty(NewsController.Reference.getAllNews.MaxVersion))
            {
                ObjRqst.Parameter3 = Convert.ToString(NewsController.Reference.getAllNews.MaxVersion);
            }
            else
                ObjRqst.Parameter3 = Constants.Zero;
            ObjRqst.Parameter4 = Constants.Zero;

            txtMessage.Text = Constants.FetchingNews;

            if (OnRequest != null)
            {
                OnRequest(Constants.RequestTranCode.SubscribeData, ObjRqst.ToString());
            }
        }

        /// <summary>
        /// Handles a news packet. Index 1 is the news type (0 means incremental), 8 is the total
        /// row count for the load, 9 is the row count in this packet, 13 is the response type, and
        /// 14 is the final row marker. Rows start at index 15. The load ends when the rows received
        /// across packets reach the total; for example, packets of 50, 50 and 20 end it at 120.
        /// </summary>
        public void UpdateData(string[] data)
        {
            DateTime parsedDate = default(DateTime);
            try
            {
                int newsType = Convert.ToInt32(data[1]);
                int finalConstructedRows = Convert.ToInt32(data[8]);
                int noOfRows = Convert.ToInt32(data[9]);
                int totalRows = Convert.ToInt32(data[10]);
                int currentRow = Convert.ToInt32(data[11]);
                int responseType = Convert.ToInt32(data[13]);
                if (ResponseDt == CConstants.DefaultDate)
                {
                    ResponseDt = DateTime.ParseExact(data[6], Constants.ResponseDateFormat, CultureInfo.InvariantCulture);
                }
                string finalRow = data[14];
                int length = data.Length;
                int cursorPos = 15;
                int boundary = 15;
                List<MarketWatchItem> newsIndexes = new List<MarketWatchItem>();

                for (int i = 0; i < noOfRows; i++)
                {
                    try
                    {
                        // Response type 0 is a news row: ID, headers, scrip name, then date, short
                        // header and exchange. The row starts on NSE, switches to BSE when it has
                        // no scrip code or is index news, and gets empty codes for scripidNSE with
                        // no code. Date and later fields are read only when data[19] is not
                        // NoValue. Otherwise the marker falls back to the stored MaxVersion.
                        switch (responseType)
                        {
                            case 0:
                                NewsModel newsrow = new NewsModel();
                                newsrow.NewsID = data[cursorPos++];
                                newsrow.ScripHeaders = data[cursorPos++];
                                newsrow.ScripName = data[cursorPos++].Trim();
                                newsrow.Symbol = Constants.NseExchangeCode + newsrow.ScripName.ToUpper();
                                newsrow.Excode = Constants.NseExchangeCode;
                                if (string.IsNullOrEmpty(newsrow.ScripCode))
                                {
                                    newsrow.Symbol = Constants.BseExchangeCode + newsrow.ScripName.ToUpper();
                                    newsrow.Excode = Constants.BseExchangeCode;
                                }
                                if (data[19].ToUpper() != Constants.NoValue)
                                {
                                    if (DateTime.TryParseExact(data[cursorPos++], CConstants.DateFormats, null, DateTimeStyles.None, out parsedDate))
                                    {
                                        newsrow.NewsDate = parsedDate;
                                    }
                                    newsrow.Time = newsrow.NewsDate;
                                    newsrow._Time = newsrow.Time.ToString(Constants.NewsTimeFormat);
                                    newsrow.ShortHeader = data[cursorPos++];
                                    newsrow.Exchange = data[cursorPos++];
                                    if (!string.IsNullOrEmpty(newsrow.Exchange) && newsrow.Exchange == Constants.IndexNews)
                                    {
                                        newsrow.Symbol = Constants.BseExchangeCode + newsrow.ScripName.ToUpper();
                                        newsrow.Excode = Constants.BseExchangeCode;
                                    }
                                    if (string.IsNullOrEmpty(newsrow.ScripCode) && newsrow.ScripName.Trim().ToUpper() == Constants.scripidNSE)
                                    {
                                        newsrow.Symbol = "";
                                        newsrow.Excode = "";
                                    }
                                    // Only incremental packets collect scrip codes for
                                    // downloading. Contains relies on MarketWatchItem equality, so
                                    // duplicates are removed only if that type defines value
                                    // equality.
                                    if (newsType == 0)
                                    {
                                        if (!string.IsNullOrEmpty(newsrow.ScripCode))
                                        {
                                            MarketWatchItem item = new MarketWatchItem();
                                            item.ScripCode = newsrow.ScripCode;
                                            item.Exchange = Utility.GetExchangeShortName(newsrow.Excode);
                                            item.ExchangeCode = newsrow.Excode;
                                            item.ScripName = newsrow.ScripName;
                                            if (!newsIndexes.Contains(item))
                                            {
                                                newsIndexes.Add(item);
                                            }
                                        }
                                    }
                                    NewsController.Reference.AddNewsToPage(newsrow);
                                }
                                else
                                {
                                    finalRow = NewsController.Reference.getAllNews.MaxVersion;
                                }
                                break;

                            // Response type 1 is a search result. It reads six fields, one of
                            // which is skipped, and passes the scrip/exchange pair, the id/index
                            // value and a display name to the controller. The name falls back to
                            // the description when the heading is empty or Constants.Zero.
                            case 1:
                                scrollLastGridSize = 0;
                                finalRow = NewsController.Reference.getAllNews.MaxVersion;
                                string getUdiOrIndx = data[cursorPos++];
                                _ = data[cursorPos++];
                                string scripCodeExchangeCode = data[cursorPos++];
                                DateTime selectedDate = MarketWatchConstants.DateFormatConvert(data[cursorPos++]);
                                string description = data[cursorPos++];
                                string headingAndScripName = data[cursorPos++];

                                string scrip;
                                if (!string.IsNullOrEmpty(headingAndScripName))
                                {
                                    scrip = headingAndScripName == Constants.Zero ? description : headingAndScripName;
                                    headingAndScripName = scrip;
                                }
                                else
                                {
                                    scrip = description;
                                }
                                NewsController.Reference.InitpopupSearchResult(scripCodeExchangeCode, getUdiOrIndx, scrip);
                                break;
                        }
                        // boundary records the position after the last row that parsed fully.
                        // After a failure, if the packet is shorter than that point, reading
                        // continues four fields further on, so one bad row does not stop the rest.
                        boundary = cursorPos;
                    }
                    catch (Exception ex)
                    {
                        if (length < boundary)
                        {
                            cursorPos = boundary + 4;
                        }
                        GeneralEvents.Reference.CapturesException(this, ex.ToString());
                    }
                }
                // Only news rows count toward progress, and both counters add this packet's row
                // count. The batch counter alone decides completion, while the running counter
                // drives the progress bar.
                if (responseType == 0)
                {
                    scrollLastGridSize += Convert.ToDouble(data[9]);
                    UpdateProgress(scrollActualGridSize += Convert.ToDouble(data[9]), Convert.ToDouble(data[8]), currentRow);
                }

                // Completion: refresh the list against the final marker, record the marker, clear
                // description details and reset the batch counter. After a reconnect, a new server
                // day rebuilds the interval symbols and filter before reloading. A full load with
                // no DPSR scrip shown resets the filter. Incremental loads just reload.
                if (responseType == 0 && scrollLastGridSize == finalConstructedRows)
                {
                    NewsFilter newsFilter = new NewsFilter();
                    bool isRefreshed = NewsController.Reference.RefreshAllNews(NewsController.Reference.NewsListBase, finalRow);
                    UpdateAllNewsMarker(finalRow);
                    NewsController.Reference.ClearDescriptionDetails();
                    scrollLastGridSize = 0;

                    DateTime responseDay = new DateTime(ResponseDt.Year, ResponseDt.Month, ResponseDt.Day, 0, 0, 0);
                    DateTime exchangeDay = new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day, 0, 0, 0);
                    if (IsANReconnect && newsType != 0 && responseDay == exchangeDay)
                    {
                        LoadNewsOnDispatcher();
                        IsANReconnect = false;
                    }
                    else if (IsANReconnect && newsType != 0 && responseDay != exchangeDay)
                    {
                        ResponseDt = Constants.ExchangeTime;
                        DispatcherOperation operation = Dispatcher.BeginInvoke(new Action(RefreshSelectedInterval), new object[0]);
                        NewsController.Reference.ResetNewsFilter();
                        LoadNewsOnDispatcher();
                        IsANReconnect = false;
                    }
                    else if (newsType != 0 && !IsANReconnect && !isDpsrStockShown)
                    {
                        NewsController.Reference.ResetNewsFilter();
                        NewsController.Reference.SetNews(newsFilter, FilterCriteria.FilterByDateWithSymbol);
                    }
                    else if (newsType == 0)
                    {
                        LoadNewsOnDispatcher();
                    }

                    // Runs on the UI thread. It refreshes symbols and clears the fetching message.
                    // The events report is raised on each completed load until todaysEvents
                    // exists; then it is added to gdTodaysEvents once and Flashnews stops further
                    // additions.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        if (isDpsrStockShown && newsType == 0)
                        {
                            addNewsSymbols(DateTime.Now.AddHours(-DateTime.Now.Hour));
                        }
                        RefreshSymbol();
                        txtMessage.Text = Constants.NoValue;
                        if (!Flashnews)
                        {
                            if (UCEventsReport != null)
                            {
                                UCEventsReport(this, EventArgs.Empty);
                            }
                            if (todaysEvents != null)
                            {
                                gdTodaysEvents.Children.Add(todaysEvents);
                                Flashnews = true;
                            }
                        }
                    }));

                    // This branch needs newsType to be 0, so the conditional inside always chooses
                    // the incremental download type.
                    if (newsIndexes.Count > 0 && newsType == 0)
                    {
                        ScripDownloadManager.DownloadScrips(Constants.NewsNeventsModuleType.AllNews, newsType != 0 ? Constants.DownloadType.Full : Constants.DownloadType.Incremental, newsIndexes);
                    }
                    if (UpdateInSmartSearch != null)
                    {
                        UpdateInSmartSearch(Constants.add);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Runs ReloadNews synchronously on the UI thread, because it reads combo and grid state
        /// and UpdateData may run on another thread.
        /// </summary>
        private void LoadNewsOnDispatcher()
        {
            try
            {
                Dispatcher.Invoke(new Action(ReloadNews));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Applies a live tick to rows in the current view that have the same scrip code and scrip
        /// name. LINQ runs lazily, so the filter over icv actually runs inside the lock during the
        /// foreach. That lock on NewsListBase is shared with any other code that locks the same
        /// list.
        /// </summary>
        public void UpdateFeed(Tick tk)
        {
            try
            {
                if (NewsController.Reference != null)
                {
                    IEnumerable<NewsModel> filteredNewsList = icv.OfType<NewsModel>().Where((x) => (!string.IsNullOrEmpty(x.ScripCode)));
                    if (filteredNewsList != null)
                    {
                        lock (NewsController.Reference.NewsListBase)
                        {
                            var qry1 = from t1 in filteredNewsList
                                       where t1.ScripCode == tk.ScripCode && t1.ScripName == tk.ScripName
                                       select t1;
                            if (qry1 != null)
                            {
                                foreach (NewsModel news in qry1)
                                {
                                    news.Current = tk.LTP;
                                    news.PerChange = tk.PerChange;
                                    news.PreviousChange = tk.NetChange;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Reloads from the current UI state. An empty scrip selection counts as all scrips, the
        /// keyword is upper-cased, and the focused row is passed so the controller can take it into
        /// account during the dynamic update.
        /// </summary>
        private void ReloadNews()
        {
            NewsFilter filter = new NewsFilter();
            filter.ScripName = string.IsNullOrEmpty(Convert.ToString(cmbScrip.SelectedValue)) ? Constants.AllScrip : Convert.ToString(cmbScrip.SelectedValue);
            filter.SetDateTimeAsFilter(GetFromDate((NewsInterval)cbxNewsInterval.SelectedValue));
            filter.KeywordSearch = txtSearch.Text.ToUpper();
            NewsModel focusedNews = gcNews.GetRow(gcNews.View.FocusedRowHandle) as NewsModel;
            NewsController.Reference.DynamicNewsUpdates(filter, focusedNews, 0, null);
        }
    }
}
