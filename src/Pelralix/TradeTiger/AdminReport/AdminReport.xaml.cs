/*
 * Declares the state behind an admin report view: events and public delegate fields through which
 * it passes order, report, chart and market-watch requests to its host, data tables and filter,
 * setting and caption dictionaries for report data, and the constructor that builds them. The
 * constructor first loads the XAML, then creates the ignore-column lists, the data set and its
 * table, and only then calls InitializeReportView, so those objects already exist when that method
 * runs. Some data tables are static and so are shared by every instance.
 */
#region Namespaces

using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;

#endregion 

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReport.xaml
    /// </summary>
    public partial class AdminReportRep
    {
        /// <summary>
        /// These events can be raised only from inside this class; the host subscribes to them to
        /// carry out the requests the view makes.
        /// </summary>
        public event OnRequestHandle OnRequest;
        public event OnOrderDetailRequestHandler OnOrderDetailRequest;
        public event OnLoggerHandler OnLogger;
        public event OnModifyOrderHandler OnModifyOrder;
        public event OnCancelAllOrderHandler OnCancelAllOrder;
        public event OnBuySellHandler OnBuySell;
        public event OnShtRepReqHandler OnShtRepReq;
        public event OnSqaureOffAllOrderHandler OnSqaureOffAllOrder;
        public event OnAddToMarketWatchHandler OnAddToMarketWatch;
        public event OnLoadScripForAdminReportHandler OnLoadScripForAdminReport;
        public event OnTickReqForOrderHandler OnTickReqForOrder;
        public event OnGraphRequestMarketPriceHanlder OnGraphMarketPriceRequest;
        public event OnOpenEODHandler OnOpenEODReport;
        public event OnInvokeGraphHandler OnInvokeGraph;
        public event OnPopUpOrderHandler OnPopUpOrder;
        private OnProcessAllOrderHandler onProcessAllOrder;


        /// <summary>
        /// Unlike the events above, these public Action fields can be assigned, replaced or invoked
        /// by any caller, and an unassigned one is null, so it must be checked before it is
        /// invoked.
        /// </summary>
        public Action<IOrder, OrderInvoke> OnModifyCancelOrder;

        public Action<List<IOrder>, OrderType, OrderInvoke> OnProcessAllOrderNew;

        public Dictionary<string, List<BulkorderItemComm>> pushedOrders = new Dictionary<string, List<BulkorderItemComm>>();

        private OnTransferHandler onTransferHandler;
        private OnPopUpAdminOrdHandler onPopUpAdminOrder;
        private DpTransfer objDpTransfer;
        public static DataTable dtNFAdminChildReport;
        public static DataTable dtNFOrderReportChild_Single;
        private DataTable dtAdmin;
        private DataTable dtReportGroupBy;
        private DataTable dtReportGroupOrder;
        private DataTable dtReportChild1;
        private DataTable dtReportLevel;
        private DataTable dtReportClientLevel;
        private DataTable dtLedgerBalance;
        
        public Action<ReportsName, DataRow, Boolean> OnDetailsReport;
        public Action<string> OnShowKYCMsg;
        /// <summary>
        /// Static fields are created once, when the class is first used, and are shared by all
        /// instances rather than rebuilt by each constructor call.
        /// </summary>
        public static DataTable dtReportChild = Pelralix.TradeTiger.Global.Utility.CreateDataTable("dtReportChild");
        public static DataTable dtReportChildTemp = Pelralix.TradeTiger.Global.Utility.CreateDataTable("dtReportChildTemp");

        private Dictionary<String, HoldAdminReportInfo> dHoldRptInfo;
        private HoldAdminReportInfo AdminReportInfo;

        List<MarketWatchItem> streamDetailList = new List<MarketWatchItem>();
        string streamReportName = string.Empty;

        private Dictionary<string, string> dctReportFilters = new Dictionary<string, string>();
        private Dictionary<string, string> dctReportSettings = new Dictionary<string, string>();
        private Dictionary<string, string> dctReportCaptions = new Dictionary<string, string>();
        private AdminTradeModification atm;
        private GridControl AdminOrderGrid;
        public bool ReportHandlingProcessStart = false;
        string requestID;
        public string ReportTransactionCode;
        public string ReportRequestID;
        public string PreviousRequestedID;
        private string viewTitle;
        private bool IsReportLoaded = false;
        private string reportISIN;
        private string reportClientLevel;
        private string reportRchedulId;
        private string strReportTypeDisplayName;
        string rptHoldingISIN;
        string reportSegment;
        string reportScripGroup;
        string reportScripSeries;
        string loadStartStr;
        string loadEndStr;
        public bool bDoNotSelCust = false;
        public bool bDoNotSelScrip = false;
        private int iSelectReport;
        private bool enableRuleView;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
        /// set, so handlers that touch WPF controls must go through the Dispatcher.
        /// </summary>
        public System.Timers.Timer tmReport;
        private DateTime tmInterval;

        List<string> ignoreColumns;
        List<string> ignoreAdminColumns;
        List<string> ignoreNFAdminColumns;
        List<string> ignoreClientOrderColumns;
        List<string> ignoreClientHoldingColumns;
        List<string> ignoreClientNetHoldingColumns;
        List<string> ignoreClientExposureColumns;
        List<string> ignoreClientLedgerBalanceColumns;
        List<string> ignoreClientCollateralColumns;
        Dictionary<String, String> dctstreamrpttype;
        private string ForRevenueStr;
        public Func<string, string, bool> IsMsgBoxReturnYes;
        private bool refreshProgressBarCount;


        #region Retina changes

        private bool isRetina;
        #endregion


        public AdminReportRep()
        {
            try
            {
                // Builds the XAML-declared controls; it runs first so that named elements exist
                // before any later step refers to them.
                InitializeComponent();

                // Set through the type, so it applies to every DevExpress grid view in the
                // process, not only to this one.
                DevExpress.Xpf.Grid.DataViewBase.DisableOptimizedModeVerification = true;
                ignoreColumns = new List<string>();

                ignoreAdminColumns = new List<string>();

                ignoreNFAdminColumns = new List<string>();

                ignoreClientOrderColumns = new List<string>();

                ignoreClientHoldingColumns = new List<string>();

                ignoreClientNetHoldingColumns = new List<string>();

                ignoreClientExposureColumns = new List<string>();

                ignoreClientLedgerBalanceColumns = new List<string>();

                ignoreClientCollateralColumns = new List<string>();
                dctstreamrpttype = new Dictionary<string, string>();
                z = new DataSet("AdminReport");
                aa = new DataTable("dtReport");
                // The handler is attached before the table joins the set and before
                // InitializeReportView, so any column value change from this point on raises it.
                aa.ColumnChanged += new DataColumnChangeEventHandler(dtAdminReport_ColumnChanged);
                dtReportGroupOrder = new DataTable();
                dtReportChild1 = new DataTable();
                dtReportLevel = new DataTable();

                // aa must be in z before InitializeReportView runs; a
                // DataTable can belong to only one DataSet, so adding it to another set would
                // throw.
                z.Tables.Add(aa);
                dHoldRptInfo = new Dictionary<string, HoldAdminReportInfo>();
                dctReportSettings = new Dictionary<string, string>();

                InitializeReportView();
                // The dispatcher is shared by all UI on this thread, so each new instance adds one
                // more handler to it.
                Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
                // Static like the setting above, so it affects every GridControl in the process.
                GridControl.AllowInfiniteGridSize = true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from InitializeComponent, is logged and swallowed;
                // the steps after the failing one are skipped, so the fields they would set stay
                // null.
                GeneralEvents.Reference.WriteLog(null, "AdminReportRep() : " + ex.Message + ex.StackTrace);
            }
        }
    }
}
