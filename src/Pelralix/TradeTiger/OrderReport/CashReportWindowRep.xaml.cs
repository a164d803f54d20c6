/*
 * A WPF user control for a cash and order report: its constructor connects the markup, publishes
 * the instance through a static holder, sets shared popup flags and fills the filter combo boxes.
 * It also subscribes to column changes on a shared order-report table, fixes the date pattern on
 * two date editors, and forwards changes on five chosen columns to A.EOY.A. Setup order matters
 * because FillResources and the date editors use element fields that exist only after
 * InitializeComponent. Each shown method wraps its body in try/catch and passes the control and
 * the exception to A.PSY.A instead of rethrowing.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport {
    
    
    /// <summary>
    /// CashReportWindowRep
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class CashReportWindowRep : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// OnPopUpOrder event handle.
        /// </summary>
        public event OnPopUpOrderHandler OnPopUpOrder;

        /// <summary>
        /// OnProcessAllOrder event handle.
        /// </summary>
        public event OnProcessAllOrderHandler OnProcessAllOrder;

        /// <summary>
        /// OnUnlockProcess event handle.
        /// </summary>
        public event OnUnlockProcessHandler OnUnlockProcess;

        /// <summary>
        /// OnFundTrasfer event handle.
        /// </summary>
        public event OnFundTrasferHandler OnFundTrasfer;

        /// <summary>
        /// OnHeatMapClick event handle.
        /// </summary>
        public event OnHeatMapClickHandler OnHeatMapClick;

        /// <summary>
        /// Provides news and events
        /// </summary>
        public event Action<Global.Constants.NewsNeventsModuleType, Global.MarketWatchItem> OnPopupNewsWindow;

        /// <summary>
        /// Models the list of Market Watch items for OnPopupNewsWindow
        /// </summary>
        private List<Global.MarketWatchItem> items;

        /// <summary>
        /// Holds the main CashReportWindowRep object.
        /// </summary>
        private static CashReportWindowRep objRequestMastyerHolder = null;

        /// <summary>
        /// Holds the main CashReportWindowRep object.
        /// </summary>
        public static CashReportWindowRep OBJRequestMastyerHolder
        {
            // Returns the instance most recently constructed; it is null until the first
            // constructor runs, and each new construction replaces it, even one that later fails
            // inside its try block.
            get { return objRequestMastyerHolder; }
        }

        /// <summary>
        /// Holds the loaded flag.
        /// </summary>
        private bool IsLoaded = true;

        /// <summary>
        /// Holds the output dataset.
        /// </summary>
        private DataSet dsMainDate = new DataSet("dsOutputData");

        /// <summary>
        /// Holds the report data table.
        /// </summary>
        private DataTable dtReportData;

        /// <summary>
        /// Static, so one value is shared by every instance of this control rather than kept per
        /// report.
        /// </summary>
        private static string filterString = "";

        /// <summary>
        /// Holds the statuses.
        /// </summary>
        private List<string> lststatus = new List<string>();

        /// <summary>
        /// Holds list of script turnover
        /// </summary>
        private BindingList<Pelralix.TradeTiger.TS.Equity.ObligationReport> listOfObligationReports = new BindingList<Pelralix.TradeTiger.TS.Equity.ObligationReport>();

        /// <summary>
        /// Holds list of script share turnover
        /// </summary>
        private BindingList<Pelralix.TradeTiger.TS.Equity.ShareObligationReport> listOfShareObligationReports = new BindingList<Pelralix.TradeTiger.TS.Equity.ShareObligationReport>();

        /// <summary>
        /// Holds list of dp detail
        /// </summary>
        private BindingList<Pelralix.TradeTiger.TS.Equity.DPDetail> listOfDPDetails = new BindingList<Pelralix.TradeTiger.TS.Equity.DPDetail>();

        /// <summary>
        /// Holds list of sr detail
        /// </summary>
        private BindingList<Pelralix.TradeTiger.TS.Equity.SRDetail> listOfSRDetails = new BindingList<Pelralix.TradeTiger.TS.Equity.SRDetail>();

        /// <summary>
        /// Holds list of status detail
        /// </summary>
        private BindingList<Pelralix.TradeTiger.TS.Equity.StatusDetail> listOfSRorDPDetails = new BindingList<Pelralix.TradeTiger.TS.Equity.StatusDetail>();

        /// <summary>
        /// Models the list of Market Watch items for OnPopupNewsWindow
        /// </summary>
        private List<Global.MarketWatchItem> marketWatchItems = new List<Global.MarketWatchItem>();

        /// <summary>
        /// Holds the instrument type.
        /// </summary>
        private string strinstrumentType;

        /// <summary>
        /// Holds the symbol.
        /// </summary>
        private string strSymbol;

        /// <summary>
        /// Holds the exchange.
        /// </summary>
        private string strexchange;

        /// <summary>
        /// Holds the client Id.
        /// </summary>
        public string customerId;

        /// <summary>
        /// Holds the flag to check isfirst or isnot.
        /// </summary>
        private bool isFirst = false;

        /// <summary>
        /// Holds the current index.
        /// </summary>
        private int currentIndex = 0;

        /// <summary>
        /// Holds the row sheet details
        /// </summary>
        private DataRow[] shtRow;

        /// <summary>
        /// Holds the update dp details.
        /// </summary>
        private UpdateDPSR objUpdateDP;

        /// <summary>
        /// Holds the stack which is used in fund transfer
        /// </summary>
        private System.Collections.ArrayList stackv_Caller = null;

        /// <summary>
        /// Holds the flag to check isfnddistrb or isnot.
        /// </summary>
        private bool isFNDDistrib = false;

        /// <summary>
        /// Holds the dp transfer details.
        /// </summary>
        private DpTransfer objobjDPTransfer;

        /// <summary>
        /// Holds the flag to check isandle or isnot.
        /// </summary>
        private bool isLLandle = false;
        
        /// <summary>
        /// Collects turnover details of scripts
        /// </summary>
        private Dictionary<string, string> mtfDictionary = new Dictionary<string, string>();

        /// <summary>
        /// turnover scrips for which mtf data will be display
        /// </summary>
        private BindingList<string> lstmtfscript = new BindingList<string>();

        /// <summary>
        /// Element fields for named parts of the markup; they are assigned when InitializeComponent
        /// connects the component, so they are null before that call returns.
        /// </summary>
        internal System.Windows.Controls.StackPanel spColumnFilter;
        internal System.Windows.Controls.ComboBox cmbColumn;
        internal System.Windows.Controls.TextBox txtColumnFilter;
        internal System.Windows.Controls.Button btnApplyFilter;
        internal System.Windows.Controls.Button btnClearFilter;
        internal System.Windows.Controls.Button btnResetFilter;
        internal System.Windows.Controls.StackPanel spCommands;
        internal System.Windows.Controls.Button btnCommand1;
        internal System.Windows.Controls.Button btnCommand2;
        internal System.Windows.Controls.Button btnCommand3;
        internal System.Windows.Controls.Button btnCommand4;
        internal System.Windows.Controls.Button btnCommand5;
        internal System.Windows.Controls.Button btnCommand6;
        internal System.Windows.Controls.StackPanel spOtherActions;
        internal System.Windows.Controls.ComboBox cmbActionOther;
        internal System.Windows.Controls.Button btnActionOther1;
        internal System.Windows.Controls.Button btnActionOther2;
        internal System.Windows.Controls.Button btnActionOther3;
        internal System.Windows.Controls.StackPanel spLinks;
        internal System.Windows.Controls.Button btnLink1;
        internal System.Windows.Controls.Button btnLink2;
        internal System.Windows.Controls.Button btnLink3;
        internal System.Windows.Controls.Button btnLink4;
        internal System.Windows.Controls.Button btnLink5;
        internal System.Windows.Controls.Button btnLink6;
        internal System.Windows.Controls.Button btnLink7;
        /// <summary>
        /// Declared public, unlike most neighbouring element fields, so code outside this assembly
        /// can reach this separator directly.
        /// </summary>
        public System.Windows.Controls.Separator sepEOD;
        internal System.Windows.Controls.Button btnEOD1;
        internal System.Windows.Controls.Button btnEOD2;
        internal System.Windows.Controls.StackPanel spDateRange;
        internal DevExpress.Xpf.Editors.DateEdit fromDate;
        internal DevExpress.Xpf.Editors.DateEdit todate;
        internal System.Windows.Controls.StackPanel spReportFilters;
        internal System.Windows.Controls.StackPanel spMtfScript;
        internal Pelralix.TradeTiger.Global.XComboBox xcmbScrip;
        internal System.Windows.Controls.ComboBox cmbMtfScript;
        internal System.Windows.Controls.ComboBox cmbDateFilter;
        internal System.Windows.Controls.TextBlock txtbFilterCaption;
        internal System.Windows.Controls.ComboBox cmbAction;
        internal System.Windows.Controls.ComboBox cmbProductCode;
        internal System.Windows.Controls.ComboBox cmbStatus;
        internal System.Windows.Controls.Button btnShowReport;
        internal System.Windows.Controls.Button btnResetReport;
        internal System.Windows.Controls.RowDefinition rowReportGrid;
        internal System.Windows.Controls.RowDefinition rowDetailGrid;
        /// <summary>
        /// The main grid and its table view are public, so code outside this assembly can work on
        /// the report grid directly.
        /// </summary>
        public DevExpress.Xpf.Grid.GridControl gridControl;
        public DevExpress.Xpf.Grid.TableView gvCash;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem1;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem2;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem3;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem4;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem5;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem6;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem7;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem8;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem9;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem10;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem11;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem12;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem13;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem14;
        internal DevExpress.Xpf.Bars.BarButtonItem menuItem15;
        internal System.Windows.Controls.Grid gridDetails;
        internal System.Windows.Controls.Border borderDetails;
        internal DevExpress.Xpf.Grid.GridControl gridControlDetails;
        internal DevExpress.Xpf.Grid.TableView gvDetails;
        internal System.Windows.Controls.ToolBar tbrDetails;
        internal System.Windows.Controls.TextBox txtDetails;
        internal System.Windows.Controls.TextBlock txtbDetails;
        internal System.Windows.Controls.StackPanel spNavigation;
        internal System.Windows.Controls.Button btnNavigate1;
        internal System.Windows.Controls.Button btnNavigate2;
        internal System.Windows.Controls.StackPanel spMessage;
        internal System.Windows.Controls.TextBlock txtbMessage;

        /// <summary>
        /// Represents Cash Report common windows
        /// </summary>
        public CashReportWindowRep()
        {
            // One try block covers the whole setup, so a throw at any step skips every later step,
            // and the object is still created, only partly set up.
            try
            {
                // Must come first: the steps below read cmbColumn, cmbStatus, fromDate and todate,
                // which stay null until this runs; a failure here sends those steps into the catch
                // with a NullReferenceException.
                InitializeComponent();

                // Published before the rest of setup, so OBJRequestMastyerHolder points at this
                // instance even when a later step throws.
                objRequestMastyerHolder = this;
                SharedAccessInfo.OnPopup = true;
                SharedAccessInfo.SetPopupValue = true;
                // The UnhandledException event belongs to the thread's Dispatcher, not to this
                // control, so every instance built on the same thread adds one more subscription
                // to the same dispatcher.
                this.Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
                // Runs after InitializeComponent because it fills combo boxes that must already
                // exist.
                this.FillResources();
                A.VSY.A(this, A.HYX.A());

                // Set on the DevExpress type rather than on gridControl, so it applies to every
                // DevExpress data control in the process.
                DevExpress.Xpf.Grid.DataControlBase.AllowInfiniteGridSize = true;

                // The table is reached through A.YRX.A().oNCOrder, not owned by this control; each
                // instance adds its own handler, which then runs for every column change on any
                // row of that table.
                A.YRX.A().oNCOrder.dtOrderReport.ColumnChanged += new DataColumnChangeEventHandler(dtOrderReport_ColumnChanged);

                // A new CultureInfo built from the name gives a writable copy; setting
                // ShortDatePattern on the read-only CurrentCulture object would throw
                // InvalidOperationException.
                CultureInfo ninfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
                ninfo.DateTimeFormat.ShortDatePattern = A.JLX.A(33517);
                // Both editors share one culture object, so the from and to dates use the same
                // mask pattern.
                fromDate.MaskCulture = ninfo;
                todate.MaskCulture = ninfo;
            }
            catch (Exception ex)
            {
                // Construction still completes after this, so callers receive a control whose
                // later setup steps may not have run.
                A.PSY.A(this, A.DPX.A(A.JLX.A(49975), A.TOX.A(ex)));
            }
        }

        /// <summary>
        /// OnModifyOrder event handle.
        /// </summary>
        public event OnModifyOrderHandler OnModifyOrder;

        /// <summary>
        /// OnTransfer event handle.
        /// </summary>
        public event OnTransferHandler OnTransfer;

        /// <summary>
        /// OnAddInMarketWatch event handle.
        /// </summary>
        public event OnAddInMarketWatchHanlde OnAddInMarketWatch;

        /// <summary>
        /// OnSendMsg event handle.
        /// </summary>
        public event OnSendMsgHandler OnSendMsg;

        /// <summary>
        /// Each condition looks the column up by name on every event and compares by reference; a
        /// name missing from the table yields null from the indexer, so that branch never matches.
        /// The five checks are not chained with else, but an event carries a single column, so at
        /// most one branch runs per change.
        /// </summary>
        private void dtOrderReport_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // A failure in the lookup or in the forwarded call is caught here, so one bad change
            // cannot stop the table's other ColumnChanged handlers from seeing later edits.
            try
            {
                if (e.Column == A.YRX.A().oNCOrder.dtOrderReport.Columns[A.JLX.A(8548)])
                {
                    A.EOY.A(A.FOY.A(e));
                }

                if (e.Column == A.YRX.A().oNCOrder.dtOrderReport.Columns[A.JLX.A(18005)])
                {
                    A.EOY.A(A.FOY.A(e));
                }

                if (e.Column == A.YRX.A().oNCOrder.dtOrderReport.Columns[A.JLX.A(28505)])
                {
                    A.EOY.A(A.FOY.A(e));
                }

                if (e.Column == A.YRX.A().oNCOrder.dtOrderReport.Columns[A.JLX.A(28514)])
                {
                    A.EOY.A(A.FOY.A(e));
                }

                if (e.Column == A.YRX.A().oNCOrder.dtOrderReport.Columns[A.JLX.A(28523)])
                {
                    A.EOY.A(A.FOY.A(e));
                }
            }
            catch (Exception ex)
            {
                A.PSY.A(this, A.DPX.A(A.JLX.A(28532), A.TOX.A(ex)));
            }
        }

        /// <summary>
        /// Change UI color theme of the report.
        /// </summary>
        /// <param name="themeData">theme data</param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing first removes every merged dictionary on this control, whatever added
                // it, so only themeData stays merged; without the Clear, earlier themes would stay
                // merged alongside the new one.
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                A.PSY.A(this, A.DPX.A(A.JLX.A(28629), A.TOX.A(ex)));
            }
        }

        /// <summary>
        /// Fill all the styles.
        /// </summary>
        private void FillResources()
        {
            try
            {
                // Ten entries that become the choices of the column filter combo box.
                string[] status = {A.JLX.A(7621),A.JLX.A(5378),A.JLX.A(8898),A.JLX.A(5031),
                                      A.JLX.A(28692),A.JLX.A(28723),A.JLX.A(28756),A.JLX.A(28777),
                                      A.JLX.A(28798),A.JLX.A(28827)};

                // Appends to the field without clearing it, so a second call to this method would
                // list every entry twice.
                lststatus.AddRange(status);

                // A plain List gives no change notifications, so later edits to lststatus do not
                // show up in cmbColumn unless ItemsSource is set again.
                cmbColumn.ItemsSource = lststatus;

                // Cleared before filling, then given eleven entries with the first selected; that
                // first value, A.JLX.A(11019), also heads cmbProductCode, cmbAction, cmbDateFilter
                // and lstmtfscript.
                cmbStatus.Items.Clear();
                cmbStatus.Items.Add(A.JLX.A(11019));
                cmbStatus.Items.Add(A.JLX.A(8392));
                cmbStatus.Items.Add(A.JLX.A(7532));
                cmbStatus.Items.Add(A.JLX.A(7561));
                cmbStatus.Items.Add(A.JLX.A(11098));
                cmbStatus.Items.Add(A.JLX.A(11119));
                cmbStatus.Items.Add(A.JLX.A(11138));
                cmbStatus.Items.Add(A.JLX.A(11962));
                cmbStatus.Items.Add(A.JLX.A(11153));
                cmbStatus.Items.Add(A.JLX.A(8407));
                cmbStatus.Items.Add(A.JLX.A(14047));
                cmbStatus.SelectedIndex = 0;

                // Three entries, with the first selected as the default.
                cmbProductCode.Items.Add(A.JLX.A(11019));
                cmbProductCode.Items.Add(A.JLX.A(23363));
                cmbProductCode.Items.Add(A.JLX.A(23370));
                cmbProductCode.SelectedIndex = 0;

                // Four entries always come first, five more only for users with either operations
                // module, and one last entry; the list ends with 5 or 10 items.
                cmbAction.Items.Clear();
                cmbAction.Items.Add(A.JLX.A(11019));
                cmbAction.Items.Add(A.JLX.A(8650));
                cmbAction.Items.Add(A.JLX.A(8800));
                cmbAction.Items.Add(A.JLX.A(28864));

                // Either key is enough, and a user with both still gets the five extra entries
                // once, since this is a single check.
                if (UserInfo.DicModule.Keys.Contains(Global.Constants.eAccessModule.NOW_OPERATIONS) ||
                    UserInfo.DicModule.Keys.Contains(Global.Constants.eAccessModule.OPERATIONS))
                {
                    cmbAction.Items.Add(A.JLX.A(28879));
                    cmbAction.Items.Add(A.JLX.A(28902));
                    cmbAction.Items.Add(A.JLX.A(28929));
                    cmbAction.Items.Add(A.JLX.A(28954));
                    cmbAction.Items.Add(A.JLX.A(28981));
                }

                // Added after the conditional block so it is always last: index 9 when the five
                // extra entries were added, index 4 when they were not (fixed entries at 0–3,
                // extras at 4–8).
                cmbAction.Items.Add(A.JLX.A(8663));
                // Selection is set only after all entries exist, so index 0 is the shared first
                // value whichever branch ran.
                cmbAction.SelectedIndex = 0;

                // Six entries, with the first selected before DateFilter is called.
                cmbDateFilter.Items.Add(A.JLX.A(11019));
                cmbDateFilter.Items.Add(A.JLX.A(11026));
                cmbDateFilter.Items.Add(A.JLX.A(11033));
                cmbDateFilter.Items.Add(A.JLX.A(29010));
                cmbDateFilter.Items.Add(A.JLX.A(11042));
                cmbDateFilter.Items.Add(A.JLX.A(11069));
                cmbDateFilter.SelectedIndex = 0;

                // Called after SelectedIndex is set, so it runs with the first date-filter entry
                // already selected.
                DateFilter();

                // lstmtfscript is a BindingList, which raises ListChanged; unlike the plain List
                // behind cmbColumn, scrips added to it later can appear in cmbMtfScript without
                // setting ItemsSource again.
                lstmtfscript.Add(A.JLX.A(11019));
                cmbMtfScript.ItemsSource = lstmtfscript;
            }
            catch (Exception ex)
            {
                // One catch covers the whole method, so a throw partway through leaves every later
                // combo unfilled; a failure while filling cmbStatus, for example, means cmbAction,
                // cmbDateFilter and the DateFilter call never run.
                A.PSY.A(this, A.DPX.A(A.JLX.A(29031), A.TOX.A(ex)));
            }
        }
    }
}

#pragma warning restore 1591
