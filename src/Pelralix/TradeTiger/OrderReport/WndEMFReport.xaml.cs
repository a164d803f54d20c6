/*
 * Displays an EMF holding or collateral report in a grid: the constructor builds one column per
 * public property of the matching response type and sends the report request, and a later
 * published completion event fills the grid. Both completion handlers are attached in every
 * window, so each checks the stored report name and ignores results meant for the other kind. The
 * handlers are detached when the window closes, after which results no longer reach it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for WndEMFReport.xaml
    /// </summary>
    public partial class WndEMFReport
    {
        /// <summary>
        /// Set once in the constructor; it becomes the window title and the completion handlers
        /// compare against it.
        /// </summary>
        ReportsName _reportsName;

        /// <summary>
        /// Long-lived lists, so each completed report replaces their contents rather than creating
        /// a new source.
        /// </summary>
        BindingList<EMFHoldingResponseStructure> _listHolding = new BindingList<EMFHoldingResponseStructure>();

        BindingList<EMFColateralResponseStructure> _listColateral = new BindingList<EMFColateralResponseStructure>();

        /// <summary>
        /// Chained from the public constructor so components exist and handlers are attached before
        /// any column setup or request.
        /// </summary>
        private WndEMFReport()
        {
            InitializeComponent();

            PublishReports.OnEMFHoldingRptCompleted += BindHoldingReports;

            PublishReports.OnEMFColateralRptCompleted += BindColateralReports;
        }

        public WndEMFReport(ReportsName reportsName, string s2KId) : this()
        {
            try
            {
                _reportsName = reportsName;
                Title = _reportsName.ToString();

                gridEMFReportData.ItemsSource = null;
                gridEMFReportData.Columns.Clear();

                if (reportsName == ReportsName.EMFHoldingReport)
                {
                    // Each reflected property becomes a 120-wide column; the lookup supplies the
                    // header, whether filtering is allowed and whether the column can be hidden.
                    foreach (PropertyInfo p in typeof(EMFHoldingResponseStructure).GetProperties())
                    {
                        var dataColumn = GetHoldingColumns(p.Name);
                        var filterColumn = new DevExpress.Xpf.Grid.GridColumn { FieldName = p.Name, Width = 120, Header = dataColumn.Item1, AllowHide = dataColumn.Item3, AllowColumnFiltering = dataColumn.Item2 ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False };
                        gridEMFReportData.Columns.Add(filterColumn);
                    }
                }
                else if (reportsName == ReportsName.EMFColateralReport)
                {
                    foreach (PropertyInfo p in typeof(EMFColateralResponseStructure).GetProperties())
                    {
                        var dataColumn = GetColateralColumns(p.Name);
                        var filterColumn = new DevExpress.Xpf.Grid.GridColumn { FieldName = p.Name, Width = 120, Header = dataColumn.Item1, AllowHide = dataColumn.Item3, AllowColumnFiltering = dataColumn.Item2 ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False };
                        gridEMFReportData.Columns.Add(filterColumn);
                    }
                }

                // The request carries only the given ID; for Invalid nothing is requested, and for
                // a name with neither branch above the request is still sent but no columns are
                // added here.
                if (reportsName != ReportsName.Invalid) CustomMiscPresenter.RequestReport(reportsName, new[] { s2KId });
            }
            catch (Exception ex)
            {
                // Any failure during setup is raised through GeneralEvents with its message and
                // stack trace, and the window is still created.
                GeneralEvents.Reference.Raise("WndEMFReport", ex.Message + ": " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps a holding property name to (header, allow filtering, allow hide); e.g. FACE_VALUE
        /// gives ("Face Value", true, true), the four names grouped with Error give an empty header
        /// that cannot be filtered or hidden, and unlisted names keep the property name as header.
        /// </summary>
        private static Tuple<string, bool, bool> GetHoldingColumns(string strColumnName)
        {
            switch (strColumnName)
            {
                case "RMS_CODE":
                    return Tuple.Create("RMS Code", true, true);
                case "CLIENT_CODE":
                    return Tuple.Create("Client Code", true, true);
                case "EXG":
                    return Tuple.Create("EXG", true, true);
                case "SCRIP_CODE":
                    return Tuple.Create("Scrip Code", true, true);
                case "SYMBOL":
                    return Tuple.Create("Symbol", true, true);
                case "FACE_VALUE":
                    return Tuple.Create("Face Value", true, true);
                case "ISIN_CODE":
                    return Tuple.Create("ISIN Code", true, true);
                case "BSE_CODE":
                    return Tuple.Create("BSE Code", true, true);
                case "Error":
                case "NSE_CODE":
                case "ISETL_CODE":
                case "Status":
                    return Tuple.Create("", false, false);
                default:
                    return Tuple.Create(strColumnName, true, true);
            }
        }

        /// <summary>
        /// Same mapping for collateral properties; e.g. EXPIRYDATE becomes "Expiry Date", while
        /// PLEDGE_STATUS, ERROR, SEQNO and STATUS get an empty header with filtering and hiding
        /// off.
        /// </summary>
        private static Tuple<string, bool, bool> GetColateralColumns(string strColumnName)
        {
            switch (strColumnName)
            {
                case "RMS_CODE":
                    return Tuple.Create("RMS Code", true, true);
                case "CLIENT_CODE":
                    return Tuple.Create("Client Code", true, true);
                case "SYMBOL":
                    return Tuple.Create("Symbol", true, true);
                case "ISIN":
                    return Tuple.Create("ISIN", true, true);
                case "EXPIRYDATE":
                    return Tuple.Create("Expiry Date", true, true);
                case "QTY":
                    return Tuple.Create("Qty", true, true);
                case "PLEDGE_STATUS":
                case "ERROR":
                case "SEQNO":
                case "STATUS":
                    return Tuple.Create("", false, false);
                default:
                    return Tuple.Create(strColumnName, true, true);
            }
        }

        void BindColateralReports(EMFColateralResponseStructure[] data)
        {
            // Accepts results for either collateral report name; any other window returns without
            // touching the grid.
            if (_reportsName != ReportsName.EMFColateralReport && _reportsName != ReportsName.EMFCollateral) return;
            _listColateral.Clear();
            for (int i = 0; i < data.Length; i++) // run for multple records
            {
                _listColateral.Add(data[i]);
            }
            // Resetting ItemsSource to null first makes the grid rebind to the same list and
            // reread its rows.
            gridEMFReportData.ItemsSource = null;
            gridEMFReportData.ItemsSource = _listColateral;
        }

        void BindHoldingReports(EMFHoldingResponseStructure[] data)
        {
            if (_reportsName != ReportsName.EMFHoldingReport && _reportsName != ReportsName.EMFDetails) return;
            _listHolding.Clear();
            for (int i = 0; i < data.Length; i++) // run for multple records
            {
                _listHolding.Add(data[i]);
            }
            gridEMFReportData.ItemsSource = null;
            gridEMFReportData.ItemsSource = _listHolding;

        }

        public Action<IOrder> OnSell;

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The publisher's events hold references to this window's handlers; left attached, a
            // closed window would stay reachable and keep binding results.
            PublishReports.OnEMFHoldingRptCompleted -= BindHoldingReports;

            PublishReports.OnEMFColateralRptCompleted -= BindColateralReports;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
