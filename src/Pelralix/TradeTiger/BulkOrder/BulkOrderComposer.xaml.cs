/*
 * A WPF user control for composing bulk orders. Its constructor adds the columns of two DataTables
 * and binds them to the gcBulkOrder and gcData grids. It then fills the order-type choices, fixes
 * the expiry calendar's date format, and shows or hides trail and price-limit controls depending
 * on the application and the user kind. At run time, key presses are filtered so that Enter sends
 * the order and Escape asks the host to close the window. Errors are passed out through the
 * OnLogger event or GeneralEvents.GetIndication rather than thrown, and outgoing order text leaves
 * through the OnRequestSend event.
 */
namespace Pelralix.TradeTiger.BulkOrder
{
    using DevExpress.Utils;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    public partial class BulkOrderComposer : UserControl
    {
        private string _AppInstancePrefix;
        private object _BulkOrderLock;
        private CurrencyScripMaster _CurrencyScrip;
        private bool _DepthWindowSkip;
        private ArrayList _OrderNosBMD;
        private List<OrderInfo> _OrderInfoList;
        private string _RSSTimeUpdate;
        private string _Startstop;
        private bool _UserAdmin;
        private bool _UserSpcl;
        private bool _UserWaiting;
        private object _UserServicesLock;
        private bool _IsProcessing;
        private GridControl _ActiveGrid;
        public List<string> customerList;
        private List<int> selectedRowHandlesList;
        private bool _IsGridUpdating;
        /// <summary>
        /// Public, and created empty with the control; each key maps to a list of BulkorderItemComm
        /// entries.
        /// </summary>
        public Dictionary<string, List<BulkorderItemComm>> pushedOrdersComm = new Dictionary<string, List<BulkorderItemComm>>();
        private List<string> OrderProcBSE1 = new List<string>();
        private List<string> OrderProcBSE2 = new List<string>();
        private List<string> OrderProcBSE3 = new List<string>();
        private List<string> OrderProcBSE4 = new List<string>();
        private List<string> OrderProcBSE5 = new List<string>();
        private List<string> OrderProcBSE6 = new List<string>();
        private List<string> OrderProcBSE7 = new List<string>();
        private List<string> OrderProcBSE8 = new List<string>();
        /// <summary>
        /// Seven order-type names, the only set bound to cmbOrderType here; OType_NSEEQPS and
        /// OType_NSEEQP hold its first four and first two names.
        /// </summary>
        private string[] OType_NSEOPT = new string[] { "LIMIT", "MARKET", "mud", "ylr", "OrderType5", "OrderType6", "OrderType7" };
        private string[] OType_NSEEQPS = new string[] { "LIMIT", "MARKET", "mud", "ylr" };
        private string[] OType_NSEEQP = new string[] { "LIMIT", "MARKET" };
        private string[] Rtype = new string[] { "Rtype1", "Rtype2", "Rtype3" };
        /// <summary>
        /// Eight empty slots, created with the control and filled by no code here.
        /// </summary>
        public string[] GtdDates = new string[8];
        private string[] Trails = new string[] { "Trail1", "Trail2", "Trail3", "Trail4" };
        private OrderInfo OrderInfoScrip = new OrderInfo();
        private DataTable TargetOrderTable_NSEEQPS = new DataTable("mud");
        private int _FocusedRowHandle = -99998;

        public event OnUnlockProcessHandler OnUnlockProcess;

        /// <summary>
        /// The default is the culture current when the class is first initialised, not when each
        /// control is made, because PropertyMetadata keeps the value it was given.
        /// </summary>
        public static readonly DependencyProperty CInfoProperty = DependencyProperty.Register("CInfo", typeof(System.Globalization.CultureInfo), typeof(BulkOrderComposer), new PropertyMetadata(System.Globalization.CultureInfo.CurrentCulture));

        public BulkOrderComposer()
        {
            // A failure at any step reports the formatted exception and skips every later step, so
            // the control can end up partly set up, for example with no grid sources or default
            // visibilities.
            try
            {
                InitializeComponent();
                SetOrderTypeList();
                mBSELogic = new BSE_Logics();
                // Runs before the tables become the grids' ItemsSource, so both grids receive
                // tables whose columns are already in place.
                SetInstrumentsList();

                gcBulkOrder.ItemsSource = TargetOrderTable_NSEEQP;
                gcData.ItemsSource = TargetOrderTable_NSEEQPS;

                // The handler only logs and leaves Handled false, so the exception still follows
                // the dispatcher's normal unhandled path afterwards.
                Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
                KeyboardInputManager.SetKeyUpPreview(this, true, true);
                TR_tPinMEssage.Text = Constants.LoginIPAddress;
                SetInstruments_Price_Trigger();
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
                culture.DateTimeFormat.ShortDatePattern = "dd/MMM/yyyy";
                System.Globalization.DateTimeFormatInfo myDTFI = new System.Globalization.DateTimeFormatInfo
                {
                    ShortDatePattern = "dd/MMM/yyyy"
                };
                culture.DateTimeFormat = myDTFI;
                calExpiry.Culture = culture;
                calExpiry.ShowButtonHeader = true;

                // Under the TTRM application the second and third trail boxes are collapsed; every
                // other application shows them.
                if (Constants.AppID == Constants.AppIDs.TTRM)
                {
                    TbTrail02.Visibility = Visibility.Collapsed;
                    TbTrail03.Visibility = Visibility.Collapsed;
                }
                else
                {
                    TbTrail02.Visibility = Visibility.Visible;
                    TbTrail03.Visibility = Visibility.Visible;
                }

                // The price-limit box appears only for the BDMUsr user kind.
                tbPriceLimitBMD.Visibility = Constants.MyUser == Constants.User.BDMUsr ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.GetIndication(GeneralEvents.Reference, this, ExceptionUtility.FormatException(ex));
            }
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                GeneralEvents.GetIndication(GeneralEvents.Reference, this, ExceptionUtility.FormatException(ex));
            }
        }

        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LoggerHandling(ExceptionUtility.FormatException(e.Exception));
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter sends only when the customer list has entries and an account ID is typed.
                // It is left alone while the account popup is open or the skip button is enabled,
                // so that Enter can pick an account or drive the skip step.
                if (e.Key == Key.Return) /*Enter*/
                {
                    if (lstBoxCustomerList.Items.Count > 0 && !string.IsNullOrEmpty(cmbAccountID.Text))
                    {
                        if (cmbAccountID.IsPopupOpen == true || btnSkip.IsEnabled == true)
                        {
                            return;
                        }
                        else
                        {
                            // Marking the key handled keeps Enter from also reaching the focused
                            // child control, and btnSend_Click is then called with a null sender
                            // and null arguments.
                            e.Handled = true;
                            btnSend_Click(null, null);
                        }
                    }
                }
                else if (e.Key == Key.Escape) /*Esc*/
                {
                    // Escape does no closing itself; it raises ClosingAnWindow, passing false, for
                    // the host to act on.
                    GeneralEvents.GetIndication(GeneralEvents.Reference, this, Constants.GeneralEventType.ClosingAnWindow, false);
                }
                else if (e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.OemPlus || e.Key == Key.OemMinus) /*(+ or -)*/
                {
                    // Plus and minus keys are swallowed during the preview pass, so no child
                    // editor receives them.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the formatted exception used
                // elsewhere.
                LoggerHandling("Bulk Order Composer KeyUp Process Exception" + ex.Message);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The instruction button takes focus both on load and whenever the host calls
            // SetFocus.
            btnInstruction.Focus();
        }

        public void SetFocus()
        {
            btnInstruction.Focus();
        }

        private void SetOrderTypeList()
        {
            try
            {
                // ToList gives the combo box its own list, so later changes to the array do not
                // show in the combo box.
                cmbOrderType.ItemsSource = OType_NSEOPT.ToList();
            }
            catch (Exception ex)
            {
                LoggerHandling(ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Columns added without a type hold strings, and only the named columns are typed as bool
        /// or DateTime. DataTable rejects a duplicate column name, so a second call would throw on
        /// its first Add; the exception would be logged and no further columns added.
        /// </summary>
        private void SetInstrumentsList()
        {
            try
            {
                TargetOrderTable_NSEEQP.Columns.Add("IsBuy", typeof(bool));
                TargetOrderTable_NSEEQP.Columns.Add("IsSatisfied", typeof(bool));
                TargetOrderTable_NSEEQP.Columns.Add("DT_UpdatedOn");
                TargetOrderTable_NSEEQP.Columns.Add("Source");
                TargetOrderTable_NSEEQP.Columns.Add("Instrument");
                TargetOrderTable_NSEEQP.Columns.Add("Distinct");
                TargetOrderTable_NSEEQP.Columns.Add("MultTimes");
                TargetOrderTable_NSEEQP.Columns.Add("Rss");
                TargetOrderTable_NSEEQP.Columns.Add("RSSmetod");
                TargetOrderTable_NSEEQP.Columns.Add("RSSTime");
                TargetOrderTable_NSEEQP.Columns.Add("Quantity");
                TargetOrderTable_NSEEQP.Columns.Add("MinFill");
                TargetOrderTable_NSEEQP.Columns.Add("Diclose");
                TargetOrderTable_NSEEQP.Columns.Add("PriceCondition");
                TargetOrderTable_NSEEQP.Columns.Add("Price1");
                TargetOrderTable_NSEEQP.Columns.Add("Price2");
                TargetOrderTable_NSEEQP.Columns.Add("Trigger1");
                TargetOrderTable_NSEEQP.Columns.Add("Trigger2");
                TargetOrderTable_NSEEQP.Columns.Add("Trigger3");
                TargetOrderTable_NSEEQP.Columns.Add("ClientName");
                TargetOrderTable_NSEEQP.Columns.Add("SqOffTime");
                TargetOrderTable_NSEEQP.Columns.Add("GTDActive");
                TargetOrderTable_NSEEQP.Columns.Add("DTStart", typeof(DateTime));
                TargetOrderTable_NSEEQP.Columns.Add("DTEnd", typeof(DateTime));
                TargetOrderTable_NSEEQP.Columns.Add("Hedging");

                TargetOrderTable_NSEEQPS.Columns.Add("IsBuy", typeof(bool));
                TargetOrderTable_NSEEQPS.Columns.Add("DT_UpdatedOn");
                TargetOrderTable_NSEEQPS.Columns.Add("Instrument");
                TargetOrderTable_NSEEQPS.Columns.Add("Quantity");
                TargetOrderTable_NSEEQPS.Columns.Add("RefreshValue");
                TargetOrderTable_NSEEQPS.Columns.Add("ScripToken");
                TargetOrderTable_NSEEQPS.Columns.Add("SqOffTime");
                TargetOrderTable_NSEEQPS.Columns.Add("GTDActive");
                TargetOrderTable_NSEEQPS.Columns.Add("DTStart", typeof(DateTime));
                TargetOrderTable_NSEEQPS.Columns.Add("DTEnd", typeof(DateTime));
                TargetOrderTable_NSEEQP.Columns.Add("OrderStatus", typeof(string));
                // The order grid's cells that its edit handler (gvBulkOrder_CellValueChanged) reads and writes: the row's
                // segment, scrip code, product, validity and GTD range, and the markers of a scrip not found.
                foreach (string column in new[] { UIConstants.Segment, UIConstants.Exchange, UIConstants.ProductType, UIConstants.OrderType, UIConstants.Days, UIConstants.SL_Price,
                    UIConstants.DisclosedQty, UIConstants.ExpirySchemaDate, UIConstants.BO_Quantity, UIConstants.LotSize, UIConstants.TickSize, UIConstants.SeriesInstrumentType })
                    TargetOrderTable_NSEEQP.Columns.Add(column);
                // The GTD limits are typed as DateTime, unlike the string cells in the loop above.
                TargetOrderTable_NSEEQP.Columns.Add(UIConstants.MinGTDDate, typeof(DateTime));
                TargetOrderTable_NSEEQP.Columns.Add(UIConstants.MaxGTDDate, typeof(DateTime));
                // A row's upload mark, set when the row is made: the order check (IsAllValidated) refuses a row that names a scrip once its mark is cleared.
                TargetOrderTable_NSEEQP.Columns.Add("chkUpload", typeof(bool)).DefaultValue = true;

            }
            catch (Exception ex)
            {
                LoggerHandling(ExceptionUtility.FormatException(ex));
            }
        }

        private void cmbCustomerList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return) /*Enter*/
                {
                    if (!lstBoxCustomerList.Items.Contains(cmbCustomerList.Text))
                    {
                        // Enter on the customer combo only looks up the typed text's position in
                        // the list; nothing else is changed.
                        int _CustomerIndex = lstBoxCustomerList.Items.IndexOf(cmbCustomerList.Text);
                    }
                }
                else
                {
                    // Keys other than Enter are handed to ComboSearch for searching within the
                    // combo box.
                    ComboSearch.ComboBoxKeyDown(cmbCustomerList, e, false);
                }
            }
            catch (Exception ex)
            {
                LoggerHandling(ExceptionUtility.FormatException(ex));
            }
        }

        private void LoggerHandling(string str)
        {
            // When nothing subscribes to OnLogger the message is dropped, because without this
            // check raising the event would throw NullReferenceException.
            if (OnLogger != null)
                OnLogger(this, str);
        }

        private void OrderRequestSend(string _OrderCon)
        {
            // Like LoggerHandling, the order text is silently discarded when OnRequestSend has no
            // subscriber.
            if (this.OnRequestSend != null)
                this.OnRequestSend(_OrderCon);
        }

    }
}
