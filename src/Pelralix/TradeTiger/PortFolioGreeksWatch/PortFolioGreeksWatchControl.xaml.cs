/*
 * A WPF user control that shows two DevExpress grids, a portfolio and a hedge portfolio, each
 * bound to its own DataTable of price, size, MTM/TTM/CTM, quantity, net price and greek columns.
 * The constructor builds both tables, binds them and adds footer sums on the MTM, TTM, CTM, Qty
 * and Net Price fields of each grid. It also fills the index combo from the static NF and RN scrip
 * masters and sets the toolbar images. The static dictionaries are shared by every instance of the
 * control, while the token lists, quantity and net price maps, tables and summaries belong to one
 * instance. Callers can replace the token lists and maps through the public properties and set the
 * tick source through a write-only property.
 */
#region Using directives...

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Documents;
using System.Linq;

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Forms;
using Brush = System.Windows.Media.Brush;
using Pelralix.TradeTiger.Tools;

using DevExpress.Xpf.Charts;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
#endregion


namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public partial class PortFolioGreeksWatchControl : System.Windows.Controls.UserControl
    {

        #region Public Fields...

        public string Caption;
        public string ToolWindowKey;
        /// <summary>
        /// Static, so every instance reads the same master. Its Count at construction decides
        /// whether "NF" is offered in the index combo.
        /// </summary>
        public static Dictionary<string, DerScripMaster> nfScripMaster = new Dictionary<string, DerScripMaster>();

        public static Dictionary<string, CashScripMaster> nfCashScripMaster = new Dictionary<string, CashScripMaster>();
        private string selectedScripName;
        /// <summary>
        /// These static lookups are shared by all instances. Changing one from any control changes
        /// it for every other control.
        /// </summary>
        public static Dictionary<string, int> KCashSNameVSCode = new Dictionary<string, int>();
        public static Dictionary<int, double> KCashtokenvLTP = new Dictionary<int, double>();
        public static Dictionary<int, int> KFuttokenVCashtoken = new Dictionary<int, int>();

        public static Dictionary<int, string> KFutTokenVExpiry = new Dictionary<int, string>();

        public static Dictionary<int, string> KOptTokenVExpiry = new Dictionary<int, string>();
        /// <summary>
        /// Keyed by string, so a lookup only matches the exact same string form that is stored
        /// here.
        /// </summary>
        public static Dictionary<string, int> KExpiryVDaysRemaining = new Dictionary<string, int>();
        public static Dictionary<int, int> kOptvFut = new Dictionary<int, int>();
        public static Dictionary<int, int> ktokenvLotSize = new Dictionary<int, int>();

        public static Dictionary<int, int> kCurrOptvFut = new Dictionary<int, int>();
        public static Dictionary<int, int> kCurtokenvLotSize = new Dictionary<int, int>();
        /// <summary>
        /// Static like nfScripMaster. A non-empty master at construction adds "RN" to the index
        /// combo.
        /// </summary>
        public static Dictionary<string, Pelralix.TradeTiger.Global.CurrencyScripMaster> rnScripMaster = new Dictionary<string, Pelralix.TradeTiger.Global.CurrencyScripMaster>();
        /// <summary>
        /// Per instance, with float values, unlike the static KCashtokenvLTP, which holds doubles.
        /// </summary>
        public Dictionary<int, float> KFuttokenvLTP = new Dictionary<int, float>();
        /// <summary>
        /// Keyed by string, while most of the other token maps in this class use int keys.
        /// </summary>
        public Dictionary<string, greeks> kTokenvGreeks = new Dictionary<string, greeks>();
        /// <summary>
        /// These string-keyed maps are separate from kInst_vs_qty and kInst_vs_netprice. The public
        /// properties kGreeksTokenvQty and kTokenvNetprice expose only the int-keyed pair.
        /// </summary>
        private Dictionary<string, int> kInstVsqty = new Dictionary<string, int>();
        private Dictionary<string, double> kInstVsnetprice = new Dictionary<string, double>();
        Dictionary<string, ManualTradeReport> kOrdNovsOrdData = new Dictionary<string, ManualTradeReport>();
        Dictionary<int, ManualTradeReport> kTokenvsOrdData = new Dictionary<int, ManualTradeReport>();
        /// <summary>
        /// Both queues get the same name string, so that name alone does not tell them apart.
        /// </summary>
        private CQueue<MarketWatchVO> queue = new CQueue<MarketWatchVO>("Buffered Tick Queue");
        private CQueue<MarketWatchVO> queue_Stockroyaltiesfeed = new CQueue<MarketWatchVO>("Buffered Tick Queue");


        private DataTable dataTable = new DataTable();
        private List<int> selectedmarketWatchBottomLineIndexList = new List<int>();
        /// <summary>
        /// A BindingList raises list-change notifications, so cboIndex picks up items added after
        /// it is bound.
        /// </summary>
        private BindingList<string> indexComboboxListForPrtFlio = new BindingList<string>() { };
        static List<string> ExpiryList = new List<string>();
        public BindingList<Tick> PortfolioGreekWatchItems = new BindingList<Tick>();

        public string lastSortedType;
        private double hedgeMTM;
        private double hedgeTTM;
        private double hedgeCTM;
        private double portMTM;
        private double portTTM;
        /// <summary>
        /// Static but assigned from each new instance's gridPortfolio. With more than one control
        /// open, it refers to the grid of the control built last.
        /// </summary>
        public static GridControl gr;

        /// <summary>
        /// The constructor binds dt to gridPortfolio and dthedge to gridHedgePortfolio. The
        /// constructor does not set dtable.
        /// </summary>
        public DataTable dt;
        public DataTable dthedge;
        public DataTable dtable;

        private bool miCboTMap;
        public string undlying;
        public bool isQtySelected;
        private List<int> grdviewlstrowsrno;

        public string futExpiry;
        public double futPrice;
        public bool openfromreport;


        /// <summary>
        /// Returns the int-keyed kInst_vs_qty, not the string-keyed kInstVsqty. The setter swaps
        /// the reference, so the caller and the control then share one dictionary.
        /// </summary>
        public Dictionary<int, int> kGreeksTokenvQty
        {
            get { return this.kInst_vs_qty; }
            set { this.kInst_vs_qty = value; }
        }

        public Dictionary<int, double> kTokenvNetprice
        {
            get { return this.kInst_vs_netprice; }
            set { this.kInst_vs_netprice = value; }
        }

        /// <summary>
        /// The constructor assigns a new list, so this is non-null after construction unless a
        /// caller sets null.
        /// </summary>
        public List<string> GreeksToken
        {
            get { return this.lstGreeksTokens; }
            set { this.lstGreeksTokens = value; }
        }

        public List<int> HedgeToken
        {
            get { return this.hedge_tokens_list; }
            set { this.hedge_tokens_list = value; }
        }

        public List<int> PortfolioToken
        {
            get { return this.portfolio_watch_token_list; }
            set { this.portfolio_watch_token_list = value; }
        }

        #endregion Public Fields

        #region Private Fields...
        /// <summary>
        /// Backing fields for the public properties above. The constructor assigns them through
        /// those properties.
        /// </summary>
        private Dictionary<int, int> kInst_vs_qty;
        private Dictionary<int, double> kInst_vs_netprice;

        private List<string> lstGreeksTokens;

        private List<int> hedge_tokens_list;

        private List<int> portfolio_watch_token_list;
        private Thread hedgeGetScripData;
        private List<MarketWatchItem> hadgeTokenList;
        private Thread getScripData;

        private BindingList<string> cmbIndexList = new BindingList<string>();
        private MarketWatchVO tickSource;
        /// <summary>
        /// Static, so one value holds for all instances.
        /// </summary>
        public static string fnoOrCurrency;

        private OnSingleScripRemovedEventHanlder singleScripRemovedEvent;
        private OnMultipleScripRemovedEventHanlder multipleScripsRemovedEvent;
        private OnAddInPortfolioWatchEventHandler AddInPortfolioWatch;
        private OnLoadAddscripEventHandler LoadAddScrip;
        private OnSendOrderEventHandler SendOrder;
        private OnSendBulkOrderEventHandler SendBulkOrderEvent;
        private OnLoadPortfolioScripsEventHandler loadPortfolioScripsEventHandler;
        private bool IsupdateTyimer;


        /// <summary>
        /// These summary items are kept so the footer sums of each grid can be reached later
        /// without looking them up by field name.
        /// </summary>
        GridSummaryItem MTMSummary, TTMSummary, CTMSummary, qty, netprice;
        GridSummaryItem hedgemtmSummary, hedgettmSummary, hedgectmSummary, hedgeqtySummary, hedgenetpriceSummary;
        #endregion Private Fields
        public PortFolioGreeksWatchControl()
        {

            // Must run first. gridPortfolio, gridHedgePortfolio, cboIndex, fnButtonTimer and the
            // buttons come from the XAML and are null until it runs.
            this.InitializeComponent();

            // ApplicationThemeHelper is static, so this setting applies to DevExpress controls
            // process-wide, not just to this control.
            DevExpress.Xpf.Core.ApplicationThemeHelper.UseLegacyDefaultTheme = true;
            // Selects the first entry of fnButtonTimer as the starting choice.
            fnButtonTimer.SelectedIndex = 0;
            // These are created before any table or grid work, so the lists and maps exist before
            // any later step could touch them.
            this.HedgeToken = new List<int>();
            this.PortfolioToken = new List<int>();
            this.kGreeksTokenvQty = new Dictionary<int, int>();
            this.kTokenvNetprice = new Dictionary<int, double>();
            this.GreeksToken = new List<string>();
            this.dt = new DataTable();


            DataColumn columnindicatedPrice, columnindicatedSpread, columnindicatedSize, columnBidSize, columnBidPrice, columnAskSize, columnGreekSum, columnTTMUnitQty,
            columnMarketLot, columnAskPrice, columnQuotedLot, columnUnitQtyPerLot, columnMTM, columnTTM, columnCTM, columnunitqty, columnNetPrice,
            columnDelta, columnVega, columnGamma, columnTheta, columnLTP, columnRho, columnIV, columnLTT;


            // The column names are the field names that grid columns and the summaries bind to, so
            // renaming a column breaks any binding that uses the old name. Feed prices are float
            // and computed values such as MTM and greeks are double.
            columnindicatedPrice = new DataColumn("Indicated Price", typeof(float));
            columnindicatedSpread = new DataColumn("Indicated Spread", typeof(float));
            columnindicatedSize = new DataColumn("Indicated Size", typeof(int));
            columnBidSize = new DataColumn("Bid Size", typeof(int));
            columnBidPrice = new DataColumn("Bid Price", typeof(float));
            columnAskSize = new DataColumn("Ask Size", typeof(int));

            columnGreekSum = new DataColumn("GreekSum", typeof(double));
            columnTTMUnitQty = new DataColumn("TTMUnitQty", typeof(double));
            columnMarketLot = new DataColumn("Market Lot", typeof(int));
            columnAskPrice = new DataColumn("Ask Price", typeof(float));
            columnQuotedLot = new DataColumn("QuotedLot", typeof(int));
            columnUnitQtyPerLot = new DataColumn("Unit Qty/Lot", typeof(double));

            columnMTM = new DataColumn("MTM", typeof(double));
            columnTTM = new DataColumn("TTM", typeof(double));
            columnCTM = new DataColumn("CTM", typeof(double));
            columnunitqty = new DataColumn("Qty", typeof(double));
            columnNetPrice = new DataColumn("Net Price", typeof(double));

            columnDelta = new DataColumn("Delta", typeof(double));
            columnVega = new DataColumn("Vega", typeof(double));
            columnGamma = new DataColumn("Gamma", typeof(double));
            columnTheta = new DataColumn("Theta", typeof(double));
            columnLTP = new DataColumn("LTP", typeof(float));
            columnRho = new DataColumn("Rho", typeof(double));
            columnIV = new DataColumn("IV", typeof(double));
            columnLTT = new DataColumn("LTT", typeof(string));

            // The array order sets the column order in dt, so it is the default order when the
            // grid builds columns from the table.
            this.dt.Columns.AddRange(new DataColumn[] {
            columnindicatedPrice,columnindicatedSpread,columnindicatedSize,columnBidSize,
            columnBidPrice,columnAskSize,
            columnGreekSum,columnTTMUnitQty,
            columnMarketLot,columnAskPrice,columnQuotedLot,columnUnitQtyPerLot,
            columnMTM,columnTTM,columnCTM,columnunitqty,columnNetPrice,
            columnDelta,columnVega,columnGamma ,
            columnTheta,columnLTP,columnRho ,
            columnIV, columnLTT
            });
            // Runs for both tables after their base columns are added. Any name it adds must
            // differ from the names above, because DataColumnCollection throws
            // DuplicateNameException on a repeated column name.
            AddPositionColumns(this.dt);

            // Bound after every column exists, so the grid sees the full schema at binding time.
            this.gridPortfolio.ItemsSource = dt;
            this.dthedge = new System.Data.DataTable();


            DataColumn indicatedPrice, indicatedSpread, indicatedSize, bidSize, bidPrice, askSize, greekSum, hedgettmUnitQty, hedgemarketLot, askPrice, hedgeQuotedLot,
                      hedgeUnitQtyPerLot, mtm, hedgettm, hedgectm, hedgeunitQty, netPrice, del, vega, gamma, th, ltp, rho, iv, time;

            // contains last indicated price
            indicatedPrice = new DataColumn("IndPx", typeof(float));

            // contains last indicated spread price
            indicatedSpread = new DataColumn("IndSpd", typeof(float));

            // contains last indicated size.
            indicatedSize = new DataColumn("IndSize", typeof(int));

            bidSize = new DataColumn("Bid Size", typeof(int));

            // The variable is named bidPrice, but this column is captioned "TotalBidQnt". Code
            // should reach it by the caption, not by the variable name.
            bidPrice = new DataColumn("TotalBidQnt", typeof(float));

            askSize = new DataColumn("Off Size", typeof(int));

            greekSum = new DataColumn("GreekSum", typeof(double));
            hedgettmUnitQty = new DataColumn("TTMUnitQty", typeof(double));
            hedgemarketLot = new DataColumn("Market Lot", typeof(int));

            // The same mismatch: the variable askPrice holds the "TotalOffQty" column.
            askPrice = new DataColumn("TotalOffQty", typeof(float));

            hedgeQuotedLot = new DataColumn("QuotedLot", typeof(int));
            hedgeUnitQtyPerLot = new DataColumn("Unit Qty/Lot", typeof(double));

            mtm = new DataColumn("MTM", typeof(double));
            hedgettm = new DataColumn("TTM", typeof(double));
            hedgectm = new DataColumn("CTM", typeof(double));
            hedgeunitQty = new DataColumn("Qty", typeof(double));
            netPrice = new DataColumn("Net Price", typeof(double));

            del = new DataColumn("Delta", typeof(double));

            vega = new DataColumn("Vega", typeof(double));

            gamma = new DataColumn("Gamma", typeof(double));

            th = new DataColumn("Theta", typeof(double));

            // contains last traded price.
            ltp = new DataColumn("LTP", typeof(float));

            rho = new DataColumn("Rho", typeof(double));

            iv = new DataColumn("IV", typeof(double));

            time = new DataColumn("Time ", typeof(string));


            this.dthedge.Columns.AddRange(new DataColumn[] {
                indicatedPrice, indicatedSpread, indicatedSize, bidSize, bidPrice, askSize, greekSum, hedgettmUnitQty, hedgemarketLot, askPrice, hedgeQuotedLot,
                hedgeUnitQtyPerLot, mtm, hedgettm, hedgectm, hedgeunitQty, netPrice, del, vega, gamma, th, ltp, rho, iv, time
            });
            AddPositionColumns(this.dthedge);
            // The hedge table mirrors the portfolio layout but uses different captions for several
            // columns: "IndPx", "IndSpd", "IndSize", "Off Size", "TotalBidQnt", "TotalOffQty"
            // and "Time ". Code that reads columns by name must use the right table's names.
            this.gridHedgePortfolio.ItemsSource = dthedge;

            // Points the static field at this instance's portfolio grid.
            gr = gridPortfolio;
            // Each Sum item totals the named field over all visible rows. For example, MTM values
            // of 100 and -40 show a footer of 60. The field string must match a dt column exactly.
            MTMSummary = gridPortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "MTM");
            TTMSummary = gridPortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "TTM");
            CTMSummary = gridPortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "CTM");
            qty = gridPortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "Qty");
            netprice = gridPortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "Net Price");



            // Both tables name their quantity column "Qty". Renaming it means changing the matching
            // field name here.
            hedgemtmSummary = gridHedgePortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "MTM");
            hedgettmSummary = gridHedgePortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "TTM");
            hedgectmSummary = gridHedgePortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "CTM");
            hedgeqtySummary = gridHedgePortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "Qty");
            hedgenetpriceSummary = gridHedgePortfolio.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "Net Price");




            // Entries are decided only from the master counts at this moment. If nfScripMaster has
            // 5 entries and rnScripMaster is empty, the combo offers just "NF".
            this.indexComboboxListForPrtFlio.Clear();

            if (PortFolioGreeksWatchControl.nfScripMaster.Count > 0)
            {
                this.indexComboboxListForPrtFlio.Add("NF");
            }

            if (PortFolioGreeksWatchControl.rnScripMaster.Count > 0)
            {
                this.indexComboboxListForPrtFlio.Add("RN");
            }

            // The combo is bound after the list is filled, and later Add calls still reach it
            // because this is a BindingList.
            this.cboIndex.ItemsSource = this.indexComboboxListForPrtFlio;

            // Runs after both grids are bound and their summaries added.
            this.btnClearAll();
            // The image paths are built as "images/" plus a file name, for example
            // "images/Add.png". UriKind.RelativeOrAbsolute lets them stay relative, so they
            // resolve against the application's base location.
            string imgPath = "images/";

            // "Icon11.png" is used for the add-to-watch buttons and for btn_AddSummaryinLIst,
            // while the hedge summary button uses "Summary.png".
            btnMarketWatch_AddScripToPortfolioWatch.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Icon11.png", UriKind.RelativeOrAbsolute));

            btnLoadScip.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Add.png", UriKind.RelativeOrAbsolute));

            btnMarketWatch_AddScripToPortfolioWatch_1.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Add.png", UriKind.RelativeOrAbsolute));

            btn_AddSummaryinLIst.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Icon11.png", UriKind.RelativeOrAbsolute));

            btnHedge_AddSummaryinList.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Summary.png", UriKind.RelativeOrAbsolute));

            btnMarketWatch_AddScripToHedgePortfolioWatch.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Icon11.png", UriKind.RelativeOrAbsolute));

            btnLoadScip_Hedge.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Add.png", UriKind.RelativeOrAbsolute));

            btnMarketWatch_AddScripToHedgePortfolioWatch_1.Glyph = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgPath + "Add.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Sets ScripData value.
        /// </summary>
        public MarketWatchVO TickSource
        {
            // Write-only: there is no getter, so outside code can set the tick source but cannot
            // read it back through this property.
            set
            {
                this.tickSource = value;
            }
        }

        /// <summary>
        /// Field-like events can only be raised from inside this class. They are null while nothing
        /// is subscribed.
        /// </summary>
        public event OnGetScripFeedEventHandler OnGetScripFeed;

        public event OnSingleScripAddedEventHandler OnSingleScripAdded;

        public event OnMultipleScripsAddedEventHanlder OnMultipleScripsAdded;
    }
}
