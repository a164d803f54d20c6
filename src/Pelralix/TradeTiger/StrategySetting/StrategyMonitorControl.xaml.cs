/*
 * Shows every strategy in CStgyHolder.Reference.kStgyidvStrategyMaster as one row of a DataTable
 * bound to a DevExpress grid, and turns button clicks and the Delete key into events that hand the
 * affected CStrategyMaster objects to subscribers. InsertRowInGrid refills the whole table.
 * onStgyUpdateHndler then overwrites single rows on the UI dispatcher whenever StgyProcess.StgyRef
 * reports a strategy update. Both build positional object arrays that must follow the column order
 * set up in the constructor. GetCurrRow maps the focused grid row back to the shared strategy
 * object, and the handlers change isActive on that object before raising their events, so
 * subscribers see the new flag. Deleting also removes the strategy from the StgyProcess lookups
 * and then rebuilds the grid.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Order;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StrategyMonitorControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Strategy picked by the last start, stop, edit or delete action. It is the object stored
        /// in the holder dictionary, returned by reference from GetCurrRow, so setting isActive on
        /// it changes the shared strategy itself.
        /// </summary>
        private CStrategyMaster m_CurrentSetting;
        /// <summary>
        /// Backing table of the grid, with one row per strategy keyed by the long Stgyid column.
        /// InsertRowInGrid refills it in full and onStgyUpdateHndler patches single rows.
        /// </summary>
        private System.Data.DataTable dtStgyMonitor;

        public delegate void OnSingleStgyRemoveHanlder(object sender, CStrategyMaster stgydetails);
        public delegate void OnAddHandler2StgyMktwt(List<StgyMarketWatchItem> lstgywatchitem);
        public event OnAddHandler2StgyMktwt OnAdd2StgyMktwt; 
        /// <summary>
        /// Raises OnAdd2StgyMktwt only when a subscriber is attached. Its one caller passes a list
        /// only when the list holds at least one item.
        /// </summary>
        private void OnAdd2StgyMKtwatch(List<StgyMarketWatchItem> lstgywatchitem)
        {
            if (OnAdd2StgyMktwt != null)
                OnAdd2StgyMktwt(lstgywatchitem);
        }
        public delegate void OnStartStgyHanlder(CStrategyMaster stgydetails);
        public event OnStartStgyHanlder OnStartStgy; 

        /// <summary>
        /// Same pattern as the other raise helpers: with no subscriber the call does nothing. The
        /// click handlers have already changed isActive on the strategy by then, so that change
        /// stays either way.
        /// </summary>
        private void onStartStgy(CStrategyMaster stgydetails)
        {
            if (OnStartStgy != null)
                OnStartStgy(stgydetails);

        }
        /// <summary>
        /// The start-all and stop-all events carry every strategy in the holder, not only selected
        /// rows, as collected by GetListRow.
        /// </summary>
        public delegate void OnStartAllStgyHanlder(List<CStrategyMaster> stgydetails);
        public event OnStartAllStgyHanlder OnStartAllStgy;
        public delegate void OnStopStgyHanlder(CStrategyMaster stgydetails);
        public event OnStopStgyHanlder OnStopStgy;

        private void onStopStgy(CStrategyMaster stgydetails)
        {
            if (OnStopStgy != null)
                OnStopStgy(stgydetails);
        }
        private void onStartAllStgy(List<CStrategyMaster> stgydetails)
        {
            if (OnStartAllStgy != null)
                OnStartAllStgy(stgydetails);
        }
        public delegate void OnStopAllStgyHanlder(List<CStrategyMaster> stgydetails);
        public event OnStopAllStgyHanlder OnStopAllStgy;
        private void onStopAllStgy(List<CStrategyMaster> stgydetails)
        {
            if (OnStopAllStgy != null)
                OnStopAllStgy(stgydetails);

        }
        public delegate void OnEditStgyHanlder(CStrategyMaster stgydetails);
        public event OnEditStgyHanlder OnEditStgy;
        private void onEditStgy(CStrategyMaster stgydetails)
        {
            if (OnEditStgy != null)
                OnEditStgy(stgydetails);

        }
        public delegate void OnDeleteStgyHanlder(CStrategyMaster stgydetails);
        public event OnDeleteStgyHanlder OnDeleteStgy;
        private void onDeleteStgy(CStrategyMaster stgydetails)
        {
            if (OnDeleteStgy != null)
            {
                OnDeleteStgy(stgydetails);
            }
        }

        public delegate void OnLoadStgyMonitor();

        /// <summary>
        /// Steps run in this order: build the columns, bind the grid, subscribe to strategy
        /// updates, fill the rows. Subscribing before InsertRowInGrid lets the update that
        /// InsertRowInGrid raises for each strategy reach onStgyUpdateHndler.
        /// </summary>
        public StrategyMonitorControl()
        {
            InitializeComponent();            

            dtStgyMonitor = new DataTable();
            DataColumn dcstgyid = new DataColumn("Stgyid", typeof(long));
            DataColumn dcScripname = new DataColumn("StgyName", typeof(string));
            DataColumn dcstgystatus = new DataColumn("Status", typeof(string));
            DataColumn dcscrip1name = new DataColumn("Scrip1", typeof(string));
            DataColumn dcscrip2name = new DataColumn("Scrip2", typeof(string));
            DataColumn dcisaswork = new DataColumn("NewOrderActive", typeof(string));
            DataColumn dcistscmplete = new DataColumn("SqOffActive", typeof(string));
            DataColumn dcisSlHit = new DataColumn("StoplossActive", typeof(string));
            DataColumn dcvolume = new DataColumn("NewOrderValue", typeof(string));
            DataColumn dcsqValue = new DataColumn("SqOffValue", typeof(string));
            DataColumn dcslValue = new DataColumn("StoplossValue", typeof(string));
            DataColumn dcordertype = new DataColumn("OrderType", typeof(string));
            DataColumn dcscrip1buyqty = new DataColumn("Scrip1Qty", typeof(string));
            DataColumn dcscrip2buyqty = new DataColumn("Scrip2Qty", typeof(string));
            DataColumn dcavgbuysellPLdiff = new DataColumn("AvgExistingDiff", typeof(string));
            DataColumn dcpl = new DataColumn("PL", typeof(string));
            DataColumn dccustomerid = new DataColumn("CustomerID", typeof(string));
            DataColumn dccustomer = new DataColumn("CustomerName", typeof(string));
            DataColumn dcscrip1exch = new DataColumn("Scrip1Exchange", typeof(string));
            DataColumn dcscrip2exch = new DataColumn("Scrip2Exchange", typeof(string));
            DataColumn dcToken1 = new DataColumn("Token1", typeof(string));
            DataColumn dcToken2 = new DataColumn("Token2", typeof(string));
            DataColumn dcScrip1Depth = new DataColumn("Scrip1Depth", typeof(string));
            DataColumn dcScrip2Depth = new DataColumn("Scrip2Depth", typeof(string));
            DataColumn dcScrip1Maxqty = new DataColumn("Scrip1Maxqty", typeof(string));
            DataColumn dcScrip2Maxqty = new DataColumn("Scrip2Maxqty", typeof(string));
            DataColumn dcScrip1BlockedQty = new DataColumn("Scrip1BlockedQty", typeof(string));
            DataColumn dcScrip1BlockedSqOffQty = new DataColumn("Scrip1BlockedSqOffQty", typeof(string));
            DataColumn dcScrip2BlockedQty = new DataColumn("Scrip2BlockedQty", typeof(string));
            DataColumn dcScrip2BlockedSqOffQty = new DataColumn("Scrip2BlockedSqOffQty", typeof(string));
            DataColumn dcScrip1OrderTol = new DataColumn("Scrip1OrderTol", typeof(string));
            DataColumn dcScrip2OrderTol = new DataColumn("Scrip2OrderTol", typeof(string));
            DataColumn dcScrip1AvgPrice = new DataColumn("Scrip1AvgPrice", typeof(string));
            DataColumn dcScrip2AvgPrice = new DataColumn("Scrip2AvgPrice", typeof(string));
            DataColumn dcScrip1LotSize = new DataColumn("Scrip1LotSize", typeof(string));
            DataColumn dcScrip2LotSize = new DataColumn("Scrip2LotSize", typeof(string));
            DataColumn dcExecutionType = new DataColumn("ExecutionType", typeof(string));
            DataColumn dcNewOrderby = new DataColumn("NewOrderby", typeof(string));
            DataColumn dcSqoffby = new DataColumn("Sqoffby", typeof(string));
            DataColumn dcStoplossby = new DataColumn("Stoplossby", typeof(string));
            DataColumn dcNooftries = new DataColumn("Nooftries", typeof(string));
            DataColumn dcCurrDiff = new DataColumn("CurrDiff", typeof(string));
            DataColumn dcM2M = new DataColumn("M2M", typeof(string));
            DataColumn dcScrip1Remarks = new DataColumn("Scrip1Remarks", typeof(string));
            DataColumn dcScrip2Remarks = new DataColumn("Scrip2Remarks", typeof(string));
            DataColumn dcIsRMSRejection = new DataColumn("IsRmsRejection", typeof(string));
            DataColumn dcIsStoplossHit = new DataColumn("IsStoplossHit", typeof(string));
            // This column order is a contract. onStgyUpdateHndler and InsertRowInGrid fill rows
            // from object arrays by position. Adding, removing or moving a column here needs the
            // same change in both arrays, or values land in the wrong columns. An array with more
            // items than columns throws.
            dtStgyMonitor.Columns.AddRange(new DataColumn[] { dcstgyid, dcScripname, dcstgystatus, dcscrip1name, dcscrip2name, dcisaswork, dcistscmplete, dcisSlHit, dcvolume, dcsqValue, dcslValue, dcordertype, dcscrip1buyqty, dcscrip2buyqty,dcavgbuysellPLdiff,dcpl,dccustomerid,dccustomer,
            dcscrip1exch,dcscrip2exch, dcToken1,dcToken2,dcScrip1Depth,dcScrip2Depth,dcScrip1Maxqty,dcScrip2Maxqty,dcScrip1BlockedQty,dcScrip1BlockedSqOffQty,dcScrip2BlockedQty,dcScrip2BlockedSqOffQty,dcScrip1OrderTol,dcScrip2OrderTol,
            dcScrip1AvgPrice,dcScrip2AvgPrice,dcScrip1LotSize,dcScrip2LotSize,dcExecutionType,dcNewOrderby,dcSqoffby,dcStoplossby,dcNooftries,dcCurrDiff,dcM2M,dcScrip1Remarks,dcScrip2Remarks,dcIsRMSRejection,dcIsStoplossHit});
            // Initial binding. InsertRowInGrid detaches the source and reattaches it around each
            // refill.
            gridControl.ItemsSource = dtStgyMonitor;
            
            StgyProcess.StgyRef.onStgyUpdate += new StgyProcess.onStgyUpdateHandler(onStgyUpdateHndler);
            InsertRowInGrid();
            // Price and blocked-quantity columns get a numeric mask that accepts decimals and the
            // standard fixed-point "F" display format.
            _prscolPrice1.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "F", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, IsFloatValue = true };
            _prscolPrice2.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "F", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, IsFloatValue = true };
            _IntscolScrip1BlockedQty.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "F", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, IsFloatValue = true };
            _IntscolScrip2BlockedQty.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "F", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, IsFloatValue = true };
            _IntscolScrip1BlockSqOff.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "F", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, IsFloatValue = true };
            _IntscolScrip2BlockSqOff.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "F", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, IsFloatValue = true };

            // This is the dispatcher of the thread that created the control. The handler therefore
            // sees unhandled exceptions from any code on that dispatcher, not only from this
            // control, and each new instance adds one more handler.
            Dispatcher.UnhandledException +=new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing before adding leaves only the passed theme merged, so resources from an
                // earlier theme do not stay behind.
                Resources.MergedDictionaries.Clear();
                Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), e.Exception);
            // Marking the exception handled keeps it from ending the application. It is only
            // logged, and the failing operation is abandoned without any message to the user.
            e.Handled = true;
        }

        /// <summary>
        /// Handler for StgyProcess.StgyRef.onStgyUpdate. It does not assume it runs on the UI
        /// thread. It queues the row change with BeginInvoke because the table is bound to the
        /// grid, so the method returns before the row is updated.
        /// </summary>
        private void onStgyUpdateHndler(CStrategyMaster stgydetails)
        {
            try
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    try
                    {
                        // Filter built from the id, e.g. id 42 gives "Stgyid = 42". Only the first
                        // match is used. A strategy that has no row yet is not added here, so only
                        // existing rows change.
                        DataRow[] row = dtStgyMonitor.Select("Stgyid = " + stgydetails.StgyMasterId + "");
                        // Replaces the whole row through ItemArray in column order. Quantity
                        // signs: Scrip1Qty is positive for BUY and ABSOLUTE and negated for SELL
                        // and anything else. Scrip2Qty is negated for BUY and anything else and
                        // positive for SELL and ABSOLUTE. With existing quantities 75 and 75: BUY
                        // gives 75 and -75, SELL gives -75 and 75, ABSOLUTE gives 75 and 75, and
                        // an unmatched type such as "buy" gives -75 and -75, since the comparison
                        // is case-sensitive.
                        if (row.Count() > 0)
                            row[0].ItemArray = new object[]{stgydetails.StgyMasterId
                                                ,stgydetails.StgyName
                                                ,stgydetails.isActive == true ? "Active" : "InActive"
                                                ,stgydetails.ScripName1
                                                ,stgydetails.ScripName2
                                                ,(stgydetails.isNewOrderAllowed == true)?"Yes" : "No"
                                                ,(stgydetails.isSqOffAllowed == true)? "Yes" : "No"
                                                ,(stgydetails.isStoplossAllowed == true)?"Yes" : "No"
                                                ,stgydetails.NewOrdervalue.ToString()
                                                ,stgydetails.SqOffValue
                                                ,stgydetails.StoplossValue
                                                ,stgydetails.OrderType
                                                ,(stgydetails.OrderType == "BUY")? stgydetails.Scrip1ExistingQty: (stgydetails.OrderType == "SELL")? -(stgydetails.Scrip1ExistingQty): (stgydetails.OrderType == "ABSOLUTE")? (stgydetails.Scrip1ExistingQty): -(stgydetails.Scrip1ExistingQty)
                                                ,(stgydetails.OrderType == "BUY")? -(stgydetails.Scrip2ExistingQty): (stgydetails.OrderType == "SELL")? (stgydetails.Scrip2ExistingQty): (stgydetails.OrderType == "ABSOLUTE")? (stgydetails.Scrip2ExistingQty): -(stgydetails.Scrip2ExistingQty)
                                                ,stgydetails.AvgExistingDiff
                                                ,stgydetails.PL
                                                ,stgydetails.customerid
                                                ,stgydetails.customer
                                                ,stgydetails.Scrip1Exchange
                                                ,stgydetails.Scrip2Exchange
                                                ,stgydetails.Token1
                                                ,stgydetails.Token2
                                                ,stgydetails.Scrip1Depth
                                                ,stgydetails.Scrip2Depth
                                                ,stgydetails.Scrip1Maxqty
                                                ,stgydetails.Scrip2Maxqty
                                                ,stgydetails.Scrip1BlockedQty
                                                ,stgydetails.Scrip1BlockedSqOffQty
                                                ,stgydetails.Scrip2BlockedQty
                                                ,stgydetails.Scrip2BlockedSqOffQty
                                                ,stgydetails.Scrip1OrderTol
                                                ,stgydetails.Scrip2OrderTol
                                                ,stgydetails.Scrip1AvgPrice
                                                ,stgydetails.Scrip2AvgPrice
                                                ,stgydetails.Scrip1LotSize
                                                ,stgydetails.Scrip2LotSize
                                                ,stgydetails.ExecutionType
                                                ,stgydetails.NewOrderby
                                                ,stgydetails.Sqoffby
                                                ,stgydetails.Stoplossby
                                                ,stgydetails.Nooftries
                                                ,stgydetails.CurrDiff
                                                ,stgydetails.M2M
                                                ,stgydetails.Scrip1Remarks
                                                ,stgydetails.Scrip2Remarks
                                                ,stgydetails.IsRMSRejection
                                                ,stgydetails.IsStoplossHit};
                    }
                    catch (Exception ex)
                    {
                        // Runs later on the dispatcher, so a failure while filling the row is
                        // logged here and not by the outer catch.
                        CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
                    }
                }));
            }
            catch (Exception ex)
            {
                // The outer catch only sees failures while queuing the work with BeginInvoke.
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }
        /// <summary>
        /// Rebuilds the table from the holder dictionary, then hands each strategy to
        /// StgyProcess.StgyRef.RaiseonStgyUpdate. This runs at construction and after every delete.
        /// </summary>
        public void InsertRowInGrid()
        {
            try
            {
                // Detaching the source before clearing and refilling keeps the grid from following
                // each row change. It gets the finished table back at the end.
                gridControl.ItemsSource = null;
                dtStgyMonitor.Rows.Clear();
                // Rows appear in the dictionary's enumeration order, one per entry.
                foreach (var item in CStgyHolder.Reference.kStgyidvStrategyMaster)
                {
                    // strPLCol stays empty. ToString with an empty format string gives the same
                    // text as plain ToString, so the three value columns below use default
                    // formatting.
                    string strPLCol = string.Empty;
                    CStrategyMaster stgydetail = item.Value;
                    // Same column order and quantity sign rule as onStgyUpdateHndler. The id goes
                    // in as text and is stored in the long Stgyid column.
                    dtStgyMonitor.Rows.Add(new object[]{stgydetail.StgyMasterId.ToString()
                                    ,stgydetail.StgyName
                                    ,(stgydetail.isActive == true) ? "Active":"InActive"
                                    ,stgydetail.ScripName1
                                    ,stgydetail.ScripName2
                                    ,(stgydetail.isNewOrderAllowed == true)?"Yes" : "No"
                                    ,(stgydetail.isSqOffAllowed == true)? "Yes" : "No"
                                    ,(stgydetail.isStoplossAllowed == true)?"Yes" : "No"
                                    ,stgydetail.NewOrdervalue.ToString(strPLCol)
                                    ,stgydetail.SqOffValue.ToString(strPLCol)
                                    ,stgydetail.StoplossValue.ToString(strPLCol)
                                    ,stgydetail.OrderType
                                    ,(stgydetail.OrderType == "BUY")?  stgydetail.Scrip1ExistingQty
                                    :(stgydetail.OrderType == "SELL")? -stgydetail.Scrip1ExistingQty
                                    :(stgydetail.OrderType == "ABSOLUTE")?  stgydetail.Scrip1ExistingQty
                                    : -(stgydetail.Scrip1ExistingQty)
                                    ,(stgydetail.OrderType == "BUY")? -stgydetail.Scrip2ExistingQty
                                    :(stgydetail.OrderType == "SELL")? stgydetail.Scrip2ExistingQty
                                    :(stgydetail.OrderType == "ABSOLUTE")?  stgydetail.Scrip2ExistingQty
                                    : -(stgydetail.Scrip2ExistingQty)
                                    ,stgydetail.AvgExistingDiff.ToString()
                                    ,stgydetail.PL.ToString()
                                    ,stgydetail.customerid.ToString()
                                    ,stgydetail.customer
                                    ,stgydetail.Scrip1Exchange
                                    ,stgydetail.Scrip2Exchange
                                    ,stgydetail.Token1.ToString()
                                    ,stgydetail.Token2.ToString()
                                    ,stgydetail.Scrip1Depth.ToString()
                                    ,stgydetail.Scrip2Depth.ToString()
                                    ,stgydetail.Scrip1Maxqty.ToString()
                                    ,stgydetail.Scrip2Maxqty.ToString()
                                    ,stgydetail.Scrip1BlockedQty.ToString()
                                    ,stgydetail.Scrip1BlockedSqOffQty.ToString()
                                    ,stgydetail.Scrip2BlockedQty.ToString()
                                    ,stgydetail.Scrip2BlockedSqOffQty.ToString()
                                    ,stgydetail.Scrip1OrderTol.ToString()
                                    ,stgydetail.Scrip2OrderTol.ToString()
                                    ,stgydetail.Scrip1AvgPrice.ToString()
                                    ,stgydetail.Scrip2AvgPrice.ToString()
                                    ,stgydetail.Scrip1LotSize.ToString()
                                    ,stgydetail.Scrip2LotSize.ToString()
                                    ,stgydetail.ExecutionType.ToString()
                                    ,stgydetail.NewOrderby.ToString()
                                    ,stgydetail.Sqoffby.ToString()
                                    ,stgydetail.Stoplossby.ToString()
                                    ,stgydetail.Nooftries.ToString()
                                    ,stgydetail.CurrDiff.ToString()
                                    ,stgydetail.M2M.ToString()
                                    ,Convert.ToString(stgydetail.Scrip1Remarks)
                                    ,Convert.ToString(stgydetail.Scrip2Remarks)
                                    ,stgydetail.IsRMSRejection.ToString()
                                    ,stgydetail.IsStoplossHit.ToString()});
                    // The constructor subscribes onStgyUpdateHndler before the first refill. Any
                    // update that reaches it is queued on the dispatcher, so it overwrites the row
                    // just added only after this method returns.
                    StgyProcess.StgyRef.RaiseonStgyUpdate(item.Value);
                }
                // Reattaching shows the complete table in one step.
                gridControl.ItemsSource = dtStgyMonitor;
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        //Deserialize for Strategy Monitoring Values
        public System.Data.DataTable Deseriallise(string FileName)
        {
            // The default result is the live grid table itself. A missing or zero-length file
            // therefore returns dtStgyMonitor, and a caller that changes the result changes the
            // grid's data.
            DataTable dtStgyMonitorFromFile = dtStgyMonitor;
            // The file name is joined to the strategy folder path with a forward slash.
            string FilesPath = Pelralix.TradeTiger.Tools.FoldersPath.Reference.StgyMasterFolderPath + "/" + FileName;
            FileStream fs = null;
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                // Only an existing file with a length above zero is read. Errors from opening,
                // deserializing or the DataTable cast are not caught here and reach the caller.
                if (File.Exists(FilesPath))
                {
                    fs = new FileStream(FilesPath, FileMode.Open);
                    if (fs.Length > 0)
                        dtStgyMonitorFromFile = (DataTable)bf.Deserialize(fs);
                }
            }
            finally
            {
                // The stream is closed in finally whether or not deserializing throws.
                if (fs != null)
                    fs.Close();
            }
            return dtStgyMonitorFromFile;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // On each load, XAML bindings without their own source resolve against the holder.
            this.DataContext = CStgyHolder.Reference;
            UATStatergyMarketWatch UATStg = new UATStatergyMarketWatch();
            UATStg.Status = "Open";
            UATStatergyMarketWatch variable = UATStg;
            // Records an "Open" entry in the UAT log, paired with the "Close" entry written when
            // the control unloads.
            UATLogger.Log(variable);
        }
        private void btnstartstgy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // When no row is focused, GetCurrRow returns null. The property set on the next
                // line then throws, the catch logs it, and no event is raised.
                m_CurrentSetting = GetCurrRow();
                // The flag is set on the shared strategy before subscribers run. The grid's Status
                // text changes only when an update later reaches onStgyUpdateHndler.
                m_CurrentSetting.isActive = true;
                onStartStgy(m_CurrentSetting);
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        private void btnstopstgy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                m_CurrentSetting = GetCurrRow();
                // Same flow as start, with isActive cleared before OnStopStgy is raised.
                m_CurrentSetting.isActive = false;
                onStopStgy(m_CurrentSetting);
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        private void btnstartall_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // GetListRow(true) marks every strategy active first. The event is raised even
                // when the list is empty.
                onStartAllStgy(GetListRow(true));
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        private void btnstopall_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // GetListRow(false) marks every strategy inactive first. The event is raised even
                // when the list is empty.
                onStopAllStgy(GetListRow(false));
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        private void btneditstgy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // An inactive strategy opens for editing at once. An active one needs confirmation
                // first.
                m_CurrentSetting = GetCurrRow();
                if (!m_CurrentSetting.isActive)
                {
                    onEditStgy(m_CurrentSetting);
                }
                else if(m_CurrentSetting.isActive)
                {
                    // Modal Yes/No warning with focus on the second button. Its answer decides
                    // whether the active strategy is stopped and edited.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Msgbx = CustomMessageBox.CustomMessageBox.Show("Strategy is Active.Do you want to edit?", "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    if (Msgbx == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        // The focused row is read again after the modal box closes. isActive is
                        // cleared and OnStopStgy is raised before OnEditStgy, so subscribers stop
                        // the strategy before it opens for editing.
                        m_CurrentSetting = GetCurrRow();
                        m_CurrentSetting.isActive = false;
                        onStopStgy(m_CurrentSetting);
                        onEditStgy(m_CurrentSetting);
                    }
                    else
                    {
                        // A No answer leaves the strategy active and raises nothing.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        /// <summary>
        /// Reads the focused row's cell in colStgyName, turns it into text and then a long, and
        /// uses that as the dictionary key. A cell value 1007 looks up key 1007. The result is null
        /// when the handle is negative, when the text is not a number, or when the key is missing;
        /// the last two are logged.
        /// </summary>
        public CStrategyMaster GetCurrRow()
        {
            CStrategyMaster objstg = null;
            try
            {
                if (grdView.FocusedRowHandle >= 0)
                {
                    // The lock is taken on the strategy object found for the key, and the same
                    // lookup is repeated inside. The caller gets that shared object, so changes it
                    // makes reach the holder.
                    lock (CStgyHolder.Reference.kStgyidvStrategyMaster[Convert.ToInt64(Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, colStgyName)))])
                    {
                        objstg = CStgyHolder.Reference.kStgyidvStrategyMaster[Convert.ToInt64(Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, colStgyName)))];
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
            return objstg;
        }

        /// <summary>
        /// While holding a lock on the holder dictionary, sets isActive to startstop on every
        /// strategy and collects them all in dictionary order. An empty dictionary gives an empty
        /// list. The flag change happens here, before any subscriber runs.
        /// </summary>
        public List<CStrategyMaster> GetListRow(bool startstop)
        {
            List<CStrategyMaster> m_sl1 = new List<CStrategyMaster>();
            try
            {
                lock (CStgyHolder.Reference.kStgyidvStrategyMaster)
                {
                    foreach (var item in CStgyHolder.Reference.kStgyidvStrategyMaster)
                    {
                        item.Value.isActive = startstop;
                        m_sl1.Add(item.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
            return m_sl1;
        }


        /// <summary>
        /// Builds one strategy market watch item per strategy in the holder, carrying both legs'
        /// exchange, token, name, price ratio and depth.
        /// </summary>
        private void btnadd2stgymktwatch_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                List<StgyMarketWatchItem> m_stgywatchitems = new List<StgyMarketWatchItem>();
                foreach (var item in CStgyHolder.Reference.kStgyidvStrategyMaster)
                {
                    CStrategyMaster stgydetail = item.Value;

                    StgyMarketWatchItem m_watchitem = new StgyMarketWatchItem();
                    m_watchitem.Exchange1 = stgydetail.Scrip1Exchange;
                    m_watchitem.ScripCode1 = stgydetail.Token1.ToString();
                    m_watchitem.ScripName1 = stgydetail.ScripName1;
                    m_watchitem.Price1ratio = stgydetail.Price1Ratio;
                    // ApplyPr2diff comes from IsDiffByRatio. For each leg, Exchange and
                    // ExchangeShortName get the same exchange value.
                    m_watchitem.ApplyPr2diff = stgydetail.IsDiffByRatio;
                    m_watchitem.Scrip1Depth = stgydetail.Scrip1Depth;
                    m_watchitem.ExchangeShortName1 = stgydetail.Scrip1Exchange;
                    m_watchitem.Exchange2 = stgydetail.Scrip2Exchange;
                    m_watchitem.ScripCode2 = stgydetail.Token2.ToString();
                    m_watchitem.ScripName2 = stgydetail.ScripName2;
                    m_watchitem.Price2ratio = stgydetail.Price2Ratio;
                    m_watchitem.Scrip2Depth = stgydetail.Scrip2Depth;
                    m_watchitem.ExchangeShortName2 = stgydetail.Scrip2Exchange;
                    m_stgywatchitems.Add(m_watchitem);
                }
                // Nothing is raised when the holder is empty.
                if (m_stgywatchitems.Count > 0)
                    OnAdd2StgyMKtwatch(m_stgywatchitems);
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        private void btndeletestgy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DeleteStgy();
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        /// <summary>
        /// Shared by the delete button and the Delete key. Only an inactive strategy is removed,
        /// and only after the user confirms.
        /// </summary>
        private void DeleteStgy()
        {
            try
            {
                // A null result from GetCurrRow throws on the isActive check, and the catch below
                // logs it.
                m_CurrentSetting = GetCurrRow();
                if (!m_CurrentSetting.isActive)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Msgbx = CustomMessageBox.CustomMessageBox.Show("Strategy : " + m_CurrentSetting.StgyName + " is going to be deleted. Do you want to continue? ", "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    if (Msgbx == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        #region "Delete Strategy ID"
                        // Removes the id from the holder, dic2LegStgys and dic2LegCustomEntr, then
                        // from the token index of each leg. The Remove results are not checked, so
                        // an id missing from any of them is passed over without error.
                        bool stgy = CStgyHolder.Reference.kStgyidvStrategyMaster.Remove(Convert.ToInt64(m_CurrentSetting.StgyMasterId));
                        bool stgy2leg = StgyProcess.StgyRef.dic2LegStgys.Remove(Convert.ToInt64(m_CurrentSetting.StgyMasterId));
                        bool stgycustom = StgyProcess.StgyRef.dic2LegCustomEntr.Remove(Convert.ToInt64(m_CurrentSetting.StgyMasterId));
                        // The key check avoids a lookup failure for a token with no entry. When
                        // both legs share a token, the second removal finds nothing left to
                        // remove.
                        if (StgyProcess.StgyRef.dicTokenVsStgys2Leg.ContainsKey(m_CurrentSetting.Token1))
                        {
                            StgyProcess.StgyRef.dicTokenVsStgys2Leg[m_CurrentSetting.Token1].Remove(m_CurrentSetting.StgyMasterId);
                        }
                        if (StgyProcess.StgyRef.dicTokenVsStgys2Leg.ContainsKey(m_CurrentSetting.Token2))
                        {
                            StgyProcess.StgyRef.dicTokenVsStgys2Leg[m_CurrentSetting.Token2].Remove(m_CurrentSetting.StgyMasterId);
                        }
                        // The grid is rebuilt after all removals so the deleted row disappears.
                        // Subscribers then get the removed strategy object itself through
                        // OnDeleteStgy.
                        this.InsertRowInGrid();
                        onDeleteStgy(m_CurrentSetting);
                        #endregion
                    }

                    else
                    {
                        return;
                    }
                }
                else if (m_CurrentSetting.isActive)
                {
                    // An active strategy is only reported in an OK-only box and stays in every
                    // dictionary.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Msgbx = CustomMessageBox.CustomMessageBox.Show("Strategy is Active.You cannot edit this Strategy.", "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return;
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        /// <summary>
        /// PreviewKeyDown reaches this control before the grid's own key handling. Handled is not
        /// set, so the grid still gets the Delete key afterwards.
        /// </summary>
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    DeleteStgy();
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(Convert.ToString(MethodInfo.GetCurrentMethod()), ex);
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Records a "Close" entry in the UAT log, matching the "Open" entry written on load.
            UATStatergyMarketWatch UATStg = new UATStatergyMarketWatch();
            UATStg.Status = "Close";
            UATStatergyMarketWatch variable = UATStg;
            UATLogger.Log(variable);
        }
    }
}
