/*
 * Collects scrips of one exchange into a grid, turns them into a single delimited request string
 * and shows the margin figures that come back. Scrip names for the lookup come in through
 * LoadScrip and are cached in one list per exchange. FillScrip binds a cached list, or raises
 * OnLoadScripForSpanCalc when that list is empty so the host can supply it. Rows enter the shared
 * spancalcProp binding list from btnAdd_Click or from a market watch drag; both paths keep the
 * rows on the exchange of the first row and reject a scrip already listed. btnCalculate_Click
 * builds the request from the grid rows and raises OnReqForSpanCalc, and results are later pushed
 * in through the SetData overloads, which move to the UI thread when needed. Attached MinimumValue
 * and MaximumValue properties clamp the numeric text of a TextBox whenever either bound changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SpanCalculator
{
    /// <summary>
    /// Interaction logic for SpanCalculatorControl.xaml
    /// </summary>
    public partial class SpanCalculatorControl : UserControl
    {

        #region Variables
        /// <summary>
        /// Set from the caption of the selected combobox item in cmbExchange_SelectionChanged.
        /// btnAdd_Click uses it to choose which scrip master type to cast the fetched scrip to,
        /// while the row itself records cmbExchange.Text as its exchange.
        /// </summary>
        private string CurrSelectedExch;
        /// <summary>
        /// Lot size of the scrip in the lookup, computed by GetLotSizeForSelectedScrip. It is kept
        /// in a field so SetLotSizeValues, which may run later on the dispatcher, can read it; zero
        /// when the scrip could not be resolved.
        /// </summary>
        private long selectedLotSize = 0;
        /// <summary>
        /// Cached lookup lists, one per exchange, filled by LoadScrip and emptied by
        /// DeleteSpanScrips. FillScrip treats an empty list as not yet loaded and raises
        /// OnLoadScripForSpanCalc instead of binding it.
        /// </summary>
        private List<string> lstSpanNSE;
        private List<string> lstSpanBSE;
        private List<string> lstSpanMCX;
        private List<string> lstSpanCommodity;
        private List<string> lstSpanNSECurr;
        private List<string> lstSpanMCXCurr;
        /// <summary>
        /// Built by UpdateClientList from the user IDs of the given clients. It is held in a field
        /// so the deferred BindCustomerIDs call can reach the same list.
        /// </summary>
        private List<string> lstCustomerIDs;

        /// <summary>
        /// Exchange of the rows currently in the grid. It is restored to cmbExchange when the user
        /// declines to replace rows of another exchange, and it is emptied when the last row is
        /// deleted.
        /// </summary>
        private string selectedExch = "NSEFO";
        /// <summary>
        /// Source of grdSpanCalc, attached in the constructor, so adds, inserts and clears show in
        /// the grid at once. Rows added in this class all share the exchange of the first row,
        /// which lets btnCalculate_Click read the exchange from any one row.
        /// </summary>
        public BindingList<SpanCalcProp> spancalcProp;

        #endregion

        #region Dependency properties

        /// <summary>
        /// Attached properties any TextBox may carry. NaN, the default, means the bound is not set.
        /// Changing either bound calls ApplyValueRange, which rewrites the box text to the clamped
        /// number.
        /// </summary>
        public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.RegisterAttached("MinimumValue", typeof(double), typeof(SpanCalculatorControl), new PropertyMetadata(double.NaN, MinimumValueChangedCallback));
        public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.RegisterAttached("MaximumValue", typeof(double), typeof(SpanCalculatorControl), new PropertyMetadata(double.NaN, MaximumValueChangedCallback));

        #endregion

        #region Events

        /// <summary>
        /// OnLoadScripForSpanCalc carries the name or code of the exchange whose scrip list is
        /// wanted, and OnReqForSpanCalc carries the finished request string. OnAddScripOpen is
        /// raised with no arguments by the add scrip button.
        /// </summary>
        public event OnLoadScripForSpanCalcHandler OnLoadScripForSpanCalc;
        public event OnReqForSpanCalcHandler OnReqForSpanCalc;
        public event OnAddScripHandler OnAddScripOpen;

        #endregion

        #region Delegates

        public delegate void OnLoadScripForSpanCalcHandler(object sender, string e);
        public delegate void OnReqForSpanCalcHandler(object sender, string e);
        public delegate void OnAddScripHandler();
        /// <summary>
        /// Matches the static SetData(LookUpEdit, IEnumerable). That lets the method post itself
        /// back through BeginInvoke when it is called off the editor's thread.
        /// </summary>
        private delegate void SetDataHandler(DevExpress.XtraEditors.LookUpEdit cmb, IEnumerable itemSource);

        #endregion

        #region  constructor

        public SpanCalculatorControl()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against the language dictionary rather than against
            // this control.
            DataContext = Global.GeneralParameters.LanguageDictionary;


            // The lists must exist before any exchange is selected, because FillScrip reads their
            // Count. They start empty, so the first selection of each exchange raises a load
            // request.
            lstSpanNSE = new List<string>();
            lstSpanBSE = new List<string>();
            lstSpanMCX = new List<string>();
            lstSpanCommodity = new List<string>();
            lstSpanNSECurr = new List<string>();
            lstSpanMCXCurr = new List<string>();
            spancalcProp = new BindingList<SpanCalcProp>();
            grdSpanCalc.ItemsSource = spancalcProp;

            // SetButtonState(false) keeps Calculate, Delete and Delete All off until the first row
            // is added. ClearBtn stays off until a calculation has been sent.
            SetCustomerIDVisibility();
            // The dispatcher belongs to the UI thread, so this handler also sees unhandled
            // exceptions from other windows on that thread and logs them under the span
            // calculator's message.
            Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            SetButtonState(false);
            // Fills cmbCustomerID.Items from the current client list. UpdateClientList later
            // replaces the contents through ItemsSource.
            FillCustomerIDs();
            grdSpanCalc.RefreshData();
            indicatorGv.AutoWidth = true;
            ClearBtn.IsEnabled = false;

            // Both handlers are attached in code. Drag over only sets the effect; any checking of
            // the dragged data happens on drop.
            grdSpanCalc.DragOver += new DragEventHandler(grdSpanCalc_DragOver);
            grdSpanCalc.Drop += new DragEventHandler(grdSpanCalc_Drop);
        }

        #endregion

        #region drag And drop


        /// <summary>
        /// Drag over.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void grdSpanCalc_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            try
            {


                // Each drag over the grid is shown as a copy, whatever it carries. A payload the
                // drop handler cannot use is simply ignored there.
                e.Effects = DragDropEffects.Copy;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, "Span Calculator grdSpanCalc_DragOver Exception =" + ex.Message + ex.StackTrace);
            }
        }

        void grdSpanCalc_Drop(object sender, System.Windows.DragEventArgs e)
        {
            SpanCalcProp newProp = null;
            // The payload is expected as an object array whose second element is the list of
            // dragged market watch items. Any other shape leaves dragData null, and then the drop
            // adds nothing. Only the first dragged item is used.
            object[] dropData = e.Data.GetData(typeof(object[])) as object[];
            List<MarketWatchItem> dragData = (dropData != null && dropData.Length > 1) ? dropData[1] as List<MarketWatchItem> : null;
            MarketWatchItem mwItem = null;
            if (dragData != null && dragData.Count > 0)
                mwItem = dragData[0];

            if (mwItem != null)
            {
                // The exchange code decides which scrip master type the FetchScrip result is cast
                // to, and each pair of codes shares one type. A dropped row gets an empty order
                // side, the market lot as quantity and a rate of "0". The scrip name fills both
                // the name and the security column.
                switch (mwItem.Exchange)
                {
                    case "19":
                    case "24":
                        {
                            var NFObj = (DerScripMaster)MarketData.FetchScrip(mwItem.Exchange, mwItem.Token);
                            newProp = new SpanCalcProp(mwItem.Exchange.ToUpper(), NFObj.Scripname, NFObj.InstrumentType, NFObj.Scripname, NFObj.Expiry, string.Empty, NFObj.MarketLot.ToString(), "0", NFObj.PriceTick, NFObj.StrikePrice, NFObj.MarketLot, NFObj.OptionType);
                            break;
                        }
                    case "29":
                    case "34":
                        {
                            var CurrObj = (CurrencyScripMaster)MarketData.FetchScrip(mwItem.Exchange, mwItem.Token);
                            newProp = new SpanCalcProp(mwItem.Exchange.ToUpper(), CurrObj.Scripname, CurrObj.InstrumentType, CurrObj.Scripname, CurrObj.Expiry, string.Empty, CurrObj.MarketLot.ToString(), "0", CurrObj.PriceTick, CurrObj.StrikePrice, CurrObj.MarketLot, CurrObj.OptionType);
                            break;
                        }
                    case "39":
                    case "44":
                        {
                            // For commodities, instrument type "59" forces the strike to zero and
                            // option type "72" is replaced by an empty string. btnAdd_Click
                            // applies the same mapping in its first commodity branch.
                            var CommObj = (CommScripMaster)MarketData.FetchScrip(mwItem.Exchange, mwItem.Token);
                            newProp = new SpanCalcProp(mwItem.Exchange.ToUpper(), CommObj.ScripName, CommObj.InstrumentType, CommObj.ScripName, CommObj.ExpiryDate, string.Empty, CommObj.LotSize.ToString(), "0", CommObj.PriceTick,
                                CommObj.InstrumentType == "59" ? 0f : CommObj.StrikePrice, CommObj.LotSize, CommObj.OptionType == "72" ? string.Empty : CommObj.OptionType);
                            break;
                        }
                    default:
                        {
                            // Any other exchange code leaves newProp null, so after the message
                            // nothing is added.
                            CustomMessageBox.CustomMessageBox.Show("This scrip can not be added to the span calculator.", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            break;
                        }
                }

            }

            if (newProp != null)
            {
                // When rows of another exchange exist, the user chooses between keeping them,
                // which drops the new scrip, and clearing them before the new row is added.
                if (spancalcProp.Count > 0)
                {
                    if (spancalcProp[0].Exchange != newProp.Exchange)
                    {
                        if (CustomMessageBox.CustomMessageBox.Show("Scrips of another exchange are already added. Remove them and add " + cmbExchange.Text + " scrips?", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                            return;
                        else
                            spancalcProp.Clear();

                    }
                }


                // The duplicate test ignores case and compares only exchange and security. The
                // same scrip cannot appear twice, even with a different side or quantity.
                SpanCalcProp sp = spancalcProp.FirstOrDefault(s => s.Exchange.ToLower() == newProp.Exchange.ToLower() && s.Security.ToLower() == newProp.Security.ToLower());
                if (sp != null)
                {
                    CustomMessageBox.CustomMessageBox.Show("This scrip is already added.", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }


                // Dropped rows are appended at the end, while btnAdd_Click inserts at the top.
                spancalcProp.Add(newProp);

                // The buttons are switched on only if they are off. They go off again in
                // btnDelete_Click when the list empties, and in btnDeleteAll_Click.
                if (!CalculateBtn.IsEnabled)
                {
                    SetButtonState(true);
                }

            }
        }

        #endregion

        #region method

        /// <summary>
        /// Fills the customer ID combobox from the client list.
        /// </summary>
        private void FillCustomerIDs()
        {
            List<AdminUserInfo> clientList = UserInfo.ClientList;
            // The client list is locked while it is enumerated, so a thread that locks the same
            // list cannot change it mid-loop. A failure adding one ID is logged and the loop goes
            // on with the next.
            lock (clientList)
            {
                foreach (AdminUserInfo client in UserInfo.ClientList)
                {
                    try
                    {
                        cmbCustomerID.Items.Add(client.UserID);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteToEventLog(this, "FillCustomerIDs - " + ex.Message + " :" + ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the exchanges the user may trade on and hides the others.
        /// </summary>
        public void EnableDisableExchange()
        {
            try
            {
                // Customer visibility is refreshed first, since the user's rights may differ from
                // those seen at construction.
                SetCustomerIDVisibility();
                // Each item is collapsed first. An exchange the user may trade or view is made
                // visible again; otherwise the item is removed and index is stepped back, so the
                // item that slides into the freed slot is still visited. Example: with five items,
                // removing item 1 makes the old item 2 the new item 1, and index-- followed by
                // index++ visits it.
                for (int index = 0; index < cmbExchange.Items.Count; index++)
                {
                    ComboBoxItem item = cmbExchange.Items[index] as ComboBoxItem;
                    if (item == null)
                        continue;

                    item.Visibility = Visibility.Collapsed;
                    // A caption not named in the switch stays in the list but collapsed.
                    switch (item.Content.ToString())
                    {
                        case "NSEFO":
                            if (UserInfo.NFStatus == Constants.TradeStatus.Allowed || UserInfo.NFStatus == Constants.TradeStatus.ViewOnly)
                            {
                                CmbItmNSEFO.Tag = "NSEFO";
                                CmbItmNSEFO.Visibility = Visibility.Visible;
                                // Here only NSEFO loads its scrip list, from the reverse NF scrip
                                // master. Other exchanges load when they are selected, through
                                // FillScrip.
                                LoadScrip("NSEFO", MarketData.ReverseNFScripMaster);
                            }
                            else
                            {
                                cmbExchange.Items.Remove(item);
                                index--;
                            }
                            break;
                        case "MCX":
                            if (UserInfo.MXStatus == Constants.TradeStatus.Allowed || UserInfo.MXStatus == Constants.TradeStatus.ViewOnly)
                            {
                                CmbItmMCX.Tag = "MCX";
                                CmbItmMCX.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                cmbExchange.Items.Remove(item);
                                index--;
                            }
                            break;
                        case "BSEFO":
                            if (UserInfo.BFStatus == Constants.TradeStatus.Allowed || UserInfo.BFStatus == Constants.TradeStatus.ViewOnly)
                            {
                                CmbItmBSEFO.Tag = "BSEFO";
                                CmbItmBSEFO.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                cmbExchange.Items.Remove(item);
                                index--;
                            }
                            break;
                        case "NSECURR":
                            if (UserInfo.NCCurrStatus == Constants.TradeStatus.Allowed || UserInfo.NCCurrStatus == Constants.TradeStatus.ViewOnly)
                            {
                                CmbItmNSECURR.Tag = "NSECURR";
                                CmbItmNSECURR.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                cmbExchange.Items.Remove(item);
                                index--;
                            }
                            break;
                        case "MCXCURR":
                            if (UserInfo.MXCurrStatus == Constants.TradeStatus.Allowed || UserInfo.MXCurrStatus == Constants.TradeStatus.ViewOnly)
                            {
                                CmbItmMCXCURR.Tag = "MCXCURR";
                                CmbItmMCXCURR.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                cmbExchange.Items.Remove(item);
                                index--;
                            }
                            break;
                    }
                }
                // When this changes the selection, cmbExchange_SelectionChanged runs and fills the
                // scrip lookup for the first remaining exchange.
                cmbExchange.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// /Update cutomer list in Span cal ,Combobox
        /// </summary>

        public void UpdateClientList(List<AdminUserInfo> clientList)
        {
            try
            {
                // A null clientList makes Select throw. The catch logs it and the combobox keeps
                // its old contents.
                lstCustomerIDs = clientList.Select(e => e.UserID).ToList();
                // Off the UI thread, the binding is posted to the dispatcher as BindCustomerIDs,
                // which repeats the same three steps; on the UI thread it runs inline. Nulling
                // ItemsSource first detaches the old list, and SelectedIndex 0 picks the first ID,
                // or none if the list is empty.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(BindCustomerIDs));
                }
                else
                {
                    cmbCustomerID.ItemsSource = null;
                    cmbCustomerID.ItemsSource = lstCustomerIDs;
                    cmbCustomerID.SelectedIndex = 0;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, "UpdateClientList - " + ex.Message + " :" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Binds the customer ID list to the combobox.
        /// </summary>
        private void BindCustomerIDs()
        {
            try
            {
                // Runs on the dispatcher after UpdateClientList posted it. It reads lstCustomerIDs
                // at that later moment, so a newer UpdateClientList call in between is what gets
                // bound.
                cmbCustomerID.ItemsSource = null;
                cmbCustomerID.ItemsSource = lstCustomerIDs;
                cmbCustomerID.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, "UpdateClientList - " + ex.Message + " :" + ex.StackTrace);
            }
        }


        /// <summary>
        /// Dispatcher_UnhandledException.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Only logs. Handled is not set, so the exception still goes on through WPF's usual
            // handling.
            GeneralEvents.Reference.WriteToEventLog(this, "Span Calculator unhandled exception - " + e.Exception.Message + " :" + e.Exception.StackTrace);
        }

        /// <summary>
        /// Adds the selected scrip to the span calculator list.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // CheckCustomerValidation returns true on an error, while CheckPriceValidation
                // returns true on success, hence the opposite tests.
                if (CheckCustomerValidation())
                    return;
                if (!CheckPriceValidation())
                    return;

                // Rows are added directly only when the list is empty or its first row is on the
                // exchange shown in the combobox. Otherwise the user is asked whether to replace
                // the existing rows.
                if (spancalcProp.Count == 0 || spancalcProp[0].Exchange == cmbExchange.Text)
                {
                    // CurrSelectedExch picks the master type: commodity for MCX or "816", currency
                    // for the two currency exchanges, and derivative for any other value. The
                    // scrip is located by passing the exchange text and lookup text through
                    // GetSymbolDataIsinfromSymbol.
                    if (CurrSelectedExch == "MCX" || CurrSelectedExch == "816")
                    {
                        CommScripMaster commodityMaster = (CommScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));
                        if (commodityMaster != null)
                        {
                            // Quantity and price come from the editors as text. Inserting at index
                            // 0 puts the newest row at the top, which is where focus is moved
                            // afterwards.
                            SpanCalcProp newProp = new SpanCalcProp(cmbExchange.Text, commodityMaster.ScripName, commodityMaster.InstrumentType, cmbLookUpEditScrip.Text, commodityMaster.ExpiryDate, cmbBuySell.Text, UpDown2_UD.Value.ToString(), txtPrice.Text, commodityMaster.PriceTick,
                                commodityMaster.InstrumentType == "59" ? 0f : commodityMaster.StrikePrice, commodityMaster.LotSize, commodityMaster.OptionType == "72" ? string.Empty : commodityMaster.OptionType);
                            spancalcProp.Insert(0, newProp);
                        }
                        else
                        {
                            // When the scrip is not found, the method returns before the focus and
                            // button steps, so the list stays as it was.
                            CustomMessageBox.CustomMessageBox.Show("Scrip " + cmbLookUpEditScrip.Text + " is not available for span calculation.", "Span Calculator", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                    }
                    else if (CurrSelectedExch == "NSECURR" || CurrSelectedExch == "MCXCURR")
                    {
                        CurrencyScripMaster currencyMaster = (CurrencyScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));
                        if (currencyMaster != null)
                        {
                            // MCXCURR rows take the master's StrikePriceMultiplier as lot, the
                            // same value GetLotSizeForSelectedScrip uses for that exchange;
                            // NSECURR rows take MarketLot.
                            SpanCalcProp newProp = new SpanCalcProp(cmbExchange.Text, currencyMaster.Scripname, currencyMaster.InstrumentType, cmbLookUpEditScrip.Text, currencyMaster.Expiry, cmbBuySell.Text, UpDown2_UD.Value.ToString(), txtPrice.Text, currencyMaster.PriceTick,
                                currencyMaster.StrikePrice, CurrSelectedExch == "MCXCURR" ? currencyMaster.StrikePriceMultiplier : currencyMaster.MarketLot, currencyMaster.OptionType);
                            spancalcProp.Insert(0, newProp);
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.Show("Scrip " + cmbLookUpEditScrip.Text + " is not available for span calculation.", "Span Calculator", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                    }
                    else
                    {
                        // Every exchange other than the commodity and currency ones, such as NSEFO
                        // and BSEFO, is read as a derivative master.
                        DerScripMaster derivativeMaster = (DerScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));
                        if (derivativeMaster != null)
                        {
                            SpanCalcProp newProp = new SpanCalcProp(cmbExchange.Text, derivativeMaster.Scripname, derivativeMaster.InstrumentType, cmbLookUpEditScrip.Text, derivativeMaster.Expiry, cmbBuySell.Text, UpDown2_UD.Value.ToString(), txtPrice.Text, derivativeMaster.PriceTick,
                                derivativeMaster.StrikePrice, derivativeMaster.MarketLot, derivativeMaster.OptionType);
                            spancalcProp.Insert(0, newProp);
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.Show("Scrip " + cmbLookUpEditScrip.Text + " is not available for span calculation.", "Span Calculator", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                    }
                }
                else if (CustomMessageBox.CustomMessageBox.Show("Scrips of another exchange are already added. Remove them and add " + cmbExchange.Text + " scrips?", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    if (CurrSelectedExch == "MCX" || CurrSelectedExch == "816")
                    {
                        CommScripMaster commodityMaster = (CommScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));
                        spancalcProp.Clear();
                        // Unlike the first commodity branch, this one fixes the instrument type to
                        // "59" and the option type to empty rather than copying the master's
                        // values.
                        SpanCalcProp newProp = new SpanCalcProp(cmbExchange.Text, commodityMaster.ScripName, "59", cmbLookUpEditScrip.Text, commodityMaster.ExpiryDate, cmbBuySell.Text, UpDown2_UD.Value.ToString(), txtPrice.Text, commodityMaster.PriceTick,
                            commodityMaster.InstrumentType == "59" ? 0f : commodityMaster.StrikePrice, commodityMaster.LotSize, string.Empty);
                        spancalcProp.Add(newProp);
                        selectedExch = cmbExchange.Text;
                    }
                    else if (CurrSelectedExch == "NSECURR" || CurrSelectedExch == "MCXCURR")
                    {
                        CurrencyScripMaster currencyMaster = (CurrencyScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));
                        // The list is cleared before the null check. If the scrip is missing, the
                        // old rows are already gone when the message appears.
                        spancalcProp.Clear();
                        if (currencyMaster != null)
                        {
                            SpanCalcProp newProp = new SpanCalcProp(cmbExchange.Text, currencyMaster.Scripname, currencyMaster.InstrumentType, cmbLookUpEditScrip.Text, currencyMaster.Expiry, cmbBuySell.Text, UpDown2_UD.Value.ToString(), txtPrice.Text, currencyMaster.PriceTick,
                                currencyMaster.StrikePrice, CurrSelectedExch == "MCXCURR" ? currencyMaster.StrikePriceMultiplier : currencyMaster.MarketLot, currencyMaster.OptionType);
                            spancalcProp.Add(newProp);
                            selectedExch = cmbExchange.Text;
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.Show("Scrip " + cmbLookUpEditScrip.Text + " is not available for span calculation.", "Span Calculator", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                    }
                    else
                    {
                        DerScripMaster derivativeMaster = (DerScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));
                        spancalcProp.Clear();
                        SpanCalcProp newProp = new SpanCalcProp(cmbExchange.Text, derivativeMaster.Scripname, derivativeMaster.InstrumentType, cmbLookUpEditScrip.Text, derivativeMaster.Expiry, cmbBuySell.Text, UpDown2_UD.Value.ToString(), txtPrice.Text, derivativeMaster.PriceTick,
                            derivativeMaster.StrikePrice, derivativeMaster.MarketLot, derivativeMaster.OptionType);
                        spancalcProp.Add(newProp);
                        selectedExch = cmbExchange.Text;
                    }
                }
                else
                {
                    // Declining sets the combobox back to the exchange of the rows that stay, and
                    // no row is added.
                    cmbExchange.SelectedValue = selectedExch;
                }

                if (spancalcProp.Count > 0)
                {
                    // Focus moves to the top row, where btnAdd_Click inserts, and the grid takes
                    // keyboard focus.
                    indicatorGv.FocusedRowHandle = 0;
                    grdSpanCalc.View.MoveFocusedRow(0);
                    grdSpanCalc.View.Focus();
                }
                // The buttons are enabled even after a refusal, because the rows of the other
                // exchange are still there.
                SetButtonState(true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.Message + ex.StackTrace);
            }
        }


        /// <summary>
        /// Event for calculate margin button
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            try
            {


                StringBuilder sb = new StringBuilder();
                string lastScrip = string.Empty;
                string lastExch = string.Empty;
                // Nothing is sent for an empty list. lastScrip and lastExch stay empty for an
                // exchange not named in the switch below.
                if (spancalcProp.Count < 1)
                    return;

                // The exchange is read from the focused row, falling back to the first row. Since
                // rows share one exchange, either choice gives the same result.
                SpanCalcProp focusedRow = (SpanCalcProp)grdSpanCalc.GetFocusedRow();
                if (focusedRow == null)
                    focusedRow = (SpanCalcProp)grdSpanCalc.GetRow(0);

                // The request is a chain of fields, each closed by "_??". It opens with a fixed
                // header and the session ID.
                sb = sb.Append("1@NA@*@").Append("_??").Append("1060=").Append(Constants.SessionID).Append("_??");
                // Each exchange, under either of its names, appends its own fixed field and sets
                // lastExch and lastScrip. Both are written further down and decide how each row's
                // fields are written. An unlisted exchange leaves both empty, and its rows fall to
                // the final else branch.
                switch (focusedRow.Exchange)
                {
                    case "NSEFO":
                        {
                            sb = sb.Append("1225=").Append(1228).Append("_??");
                            lastExch = "NSEFO";
                            lastScrip = "19";
                            break;
                        }
                    case "975":
                    case "MCX":
                        {
                            sb = sb.Append("1225=").Append(1430).Append("_??");
                            lastExch = "975";
                            lastScrip = "39";
                            break;
                        }
                    case "986":
                    case "816":
                        {
                            sb = sb.Append("1225=").Append(1530).Append("_??");
                            lastExch = "986";
                            lastScrip = "44";
                            break;
                        }
                    case "BSEFO":
                        {
                            sb = sb.Append("1225=").Append(1728).Append("_??");
                            lastExch = "BSEFO";
                            lastScrip = "24";
                            break;
                        }
                    case "NSECURR":
                    case "29":
                        {
                            sb = sb.Append("1225=").Append(1270).Append("_??");
                            lastExch = "NSECURR";
                            lastScrip = "1020";
                            break;
                        }
                    case "MCXCURR":
                    case "34":
                        {
                            sb = sb.Append("1225=").Append(1284).Append("_??");
                            lastExch = "MCXCURR";
                            lastScrip = "1033";
                            break;
                        }
                }

                // Fixed fields follow. Some fields carry no "=", so lastScrip and lastExch are
                // joined straight onto their prefixes.
                sb = sb.Append("1046").Append("_??").Append("1067").Append("_??").Append("1100").Append("_??").Append("1119").Append("_??").Append("1148").Append("_??");
                sb = sb.Append("1161").Append(lastScrip).Append("_??");
                sb = sb.Append("1180").Append(lastExch).Append("_??");

                // Account fields depend on the user. An admin with advance orders sends the part
                // of the customer ID after its first '-'; the text must contain a '-', or the
                // index throws and the catch logs it. Example: "ABC-123" sends "123". Other
                // non-client users send the sub-broker IDs, and clients send their own.
                if (UserInfo.AdminLogiDetails.IsAdvanceOrderEnabled && UserInfo.UserType == Constants.UserType.Admin)
                {
                    sb = sb.Append("50=").Append(cmbCustomerID.Text.Split(new char[] { '-' })[1]).Append("_??").Append("1218").Append("_??").Append("1231").Append("_??");
                }
                else if (UserInfo.UserType != Constants.UserType.Client)
                {
                    sb = sb.Append("50=").Append(UserInfo.SubBrokerID).Append("_??");
                    sb = sb.Append("1500=").Append(UserInfo.SubBrokerAccountID).Append("_??");
                    sb = sb.Append("1267").Append(UserInfo.SubBrokerLoginID).Append("_??");
                }
                else
                {
                    sb = sb.Append("50=").Append(UserInfo.UserId).Append("_??");
                    sb = sb.Append("1500=").Append(UserInfo.AccountID).Append("_??");
                    sb = sb.Append("1267").Append(UserInfo.LoginID).Append("_??");
                }


                // Rows are read by index up to the visible row count. counter is 1-based and
                // joined onto each field prefix, so the first row writes its quantity under
                // "14701=" and the second under "14702=".
                for (int i = 0; i < grdSpanCalc.VisibleRowCount; i++)
                {
                    SpanCalcProp sptemp = (SpanCalcProp)grdSpanCalc.GetRow(i);
                    int counter = i + 1;
                    // Only the security text before the first space is sent, so a security without
                    // a space makes Substring throw. ScripCode must convert with
                    // Convert.ToDateTime and is sent in the pattern MMM-dd,yyyy.
                    sb = sb.Append("1290" + counter + "=").Append(sptemp.Security.Substring(0, sptemp.Security.IndexOf(' '))).Append("_??");
                    sb = sb.Append("1312" + counter + "=").Append(sptemp.Name).Append("_??");
                    sb = sb.Append("1323" + counter + "=").Append(Convert.ToDateTime(sptemp.ScripCode).ToString("MMM-dd,yyyy")).Append("_??");
                    sb = sb.Append("1365" + counter + "=");

                    // For these four exchanges, segment "1384" is written as "1389" with no option
                    // field. Segments "1389" and "1394" send a zero option field, and any other
                    // segment sends FutOption.
                    if (lastExch == "NSEFO" || lastExch == "BSEFO" || lastExch == "MCXCURR" || lastExch == "NSECURR")
                    {
                        if (sptemp.Segment == "1384")
                        {
                            sb = sb.Append("1389").Append("_??");
                        }
                        else if (sptemp.Segment == "1389" || sptemp.Segment == "1394" || sptemp.Segment == "1384")
                        {
                            sb = sb.Append(sptemp.Segment).Append("_??");
                            sb = sb.Append("1399" + counter + "=").Append("0").Append("_??");
                        }
                        else
                        {
                            sb = sb.Append(sptemp.Segment).Append("_??");
                            sb = sb.Append("1399" + counter + "=").Append(sptemp.FutOption).Append("_??");
                        }

                        // Segments "1389" and "1394" send a zero strike. Others send the strike
                        // scaled by Constants.CurrStrikePriceMultiplier for currency exchanges and
                        // by 100 otherwise; for example, a strike of 152.5 becomes 15250.
                        if (sptemp.Segment == "1389" || sptemp.Segment == "1394")
                        {
                            sb = sb.Append("1425" + counter + "=").Append("0").Append("_??");
                        }
                        else
                        {
                            sb = sb.Append("1425" + counter + "=");
                            if (lastExch == "MCXCURR" || lastExch == "NSECURR")
                            {
                                sb = sb.Append(sptemp.StrikePrice * Constants.CurrStrikePriceMultiplier).Append("_??");
                            }
                            else
                            {
                                sb = sb.Append(sptemp.StrikePrice * 100f).Append("_??");
                            }
                        }
                    }
                    else if (lastExch == "975" || lastExch == "986")
                    {
                        // For the two commodity codes, segment "59" (the instrument type that
                        // btnAdd_Click forces onto replacing commodity rows) and segments "1394"
                        // and "1389" send a fixed segment with zero option and strike. Other
                        // commodity rows send their own segment, FutOption and the strike times
                        // 100.
                        if (sptemp.Segment == "59" || sptemp.Segment == "1394" || sptemp.Segment == "1389")
                        {
                            sb = sb.Append("1389").Append("_??");
                            sb = sb.Append("1399" + counter + "=").Append("0").Append("_??");
                            sb = sb.Append("1425" + counter + "=").Append("0").Append("_??");
                        }
                        else
                        {
                            sb = sb.Append(sptemp.Segment).Append("_??");
                            sb = sb.Append("1399" + counter + "=").Append(sptemp.FutOption).Append("_??");
                            sb = sb.Append("1425" + counter + "=").Append(sptemp.StrikePrice * 100f).Append("_??");
                        }
                    }
                    else
                    {
                        // A row whose exchange matched neither group, including an empty lastExch,
                        // is sent with a fixed segment and zero option and strike.
                        sb = sb.Append("1389").Append("_??");
                        sb = sb.Append("1399" + counter + "=").Append("0").Append("_??");
                        sb = sb.Append("1425" + counter + "=").Append("0").Append("_??");
                    }

                    // OrderType must hold at least one character, because only its first character
                    // is sent; an empty side makes Substring throw and the whole request is
                    // dropped in the catch. Rate is parsed as a double and multiplied by 100, so
                    // 245.5 is sent as 24550.
                    sb = sb.Append("1453" + counter + "=").Append(sptemp.OrderType.Substring(0, 1)).Append("_??");
                    sb = sb.Append("1470" + counter + "=").Append(sptemp.Quantity).Append("_??");
                    sb = sb.Append("1487" + counter + "=").Append(Convert.ToDouble(sptemp.Rate) * 100d).Append("_??");
                }

                // A fixed closing field ends the request.
                sb = sb.Append("1508=1.00_??");

                // The string goes to the host, and the figures come back later through SetData.
                // ClearBtn is enabled so those figures can be wiped.
                if (OnReqForSpanCalc != null)
                {
                    OnReqForSpanCalc(this, sb.ToString());
                }
                ClearBtn.IsEnabled = true;

                #region UAT

                UATSpanCalc_Data objInput = new UATSpanCalc_Data();
                // string.Join uses each row's ToString, joined with the same "_??" separator, and
                // the result is sent as a user activity record.
                objInput.Records = string.Join("_??", spancalcProp);
                UserActivityTracking.SendToServer(objInput);


                #endregion
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, "btnCalculate_Click ERROR - " + ex.ToString());
            }
        }

        /// <summary>
        /// This event is for the clear button of span calculator
        /// </summary>
        public void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Only the result boxes are emptied; the rows stay. This also runs on every exchange
            // change and when the control is loaded.
            txtScanRisk.Text = string.Empty;
            txtSpread.Text = string.Empty;
            txtAvgNetPos.Text = string.Empty;
            txtShortOption.Text = string.Empty;
            txtExpMargin.Text = string.Empty;
            txtTotalMargin.Text = string.Empty;
            ClearBtn.IsEnabled = false;
        }

        /// <summary>
        /// This event is for the delete button of span calculator
        /// </summary>

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Deleting through the view removes the row from spancalcProp, the grid's source. When
            // none is left, selectedExch is emptied so any exchange may be added next, and the
            // buttons are switched off.
            if (indicatorGv.FocusedRowHandle >= 0)
            {
                indicatorGv.DeleteRow(indicatorGv.FocusedRowHandle);
            }
            if (spancalcProp.Count == 0)
            {
                selectedExch = string.Empty;
                SetButtonState(false);
            }
        }

        /// <summary>
        /// This event is for the del all button of span calculator
        /// </summary>

        private void btnDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            // Count is zero right after Clear, so selectedExch is emptied each time. The result
            // boxes are cleared together with the rows.
            spancalcProp.Clear();
            if (spancalcProp.Count == 0)
            {
                selectedExch = string.Empty;
            }
            SetButtonState(false);
            txtScanRisk.Text = string.Empty;
            txtSpread.Text = string.Empty;
            txtAvgNetPos.Text = string.Empty;
            txtShortOption.Text = string.Empty;
            txtExpMargin.Text = string.Empty;
            txtTotalMargin.Text = string.Empty;
        }

        /// <summary>
        /// Fill Scrip ,Expiry.
        /// </summary>

        private void cmbExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // With nothing selected, the handler does nothing.
                if (cmbExchange.SelectedItem != null)
                {

                    // The caption of the selected item, not its Tag, names the exchange. FillScrip
                    // either binds the cached list or asks the host for it.
                    string exch = ((ContentControl)cmbExchange.SelectedItem).Content.ToString();

                    if (exch.Length > 0)
                    {
                        if (exch.Length > 0)
                        {
                            FillScrip(exch);
                        }
                        // selectedExch follows the combobox only while there are no rows. Once
                        // rows exist, it keeps their exchange so a declined replacement can switch
                        // back to it.
                        if (spancalcProp != null)
                        {
                            if (spancalcProp.Count == 0)
                            {
                                if (exch.Length > 0)
                                    this.selectedExch = exch;
                            }
                        }
                        CurrSelectedExch = exch;


                        // The quantity editor and price are reset for the new exchange, and the
                        // old results are cleared. The null checks let this run before those
                        // controls exist.
                        if (UpDown2_UD != null)
                        {
                            UpDown2_UD.MinValue = 0m;
                            UpDown2_UD.Value = 0.0m;
                        }
                        if (txtPrice != null)
                        {
                            txtPrice.Text = string.Empty;
                            btnClear_Click(null, null);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.Message + ex.StackTrace);
            }
        }

        #region Scrip Char Search
        /// <summary>
        /// Resets the streaming mode when the mouse moves over the calculator.
        /// </summary>
        private void grdSpanCalculator_MouseMove(object sender, MouseEventArgs e)
        {
            GeneralParameters.StockStreamingMethodology(0);
        }

        /// <summary>
        /// This event is for the textbox for price
        /// </summary>
        private void txtPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Indexes 4 and 5 (the visible order after EnableDisableExchange removes items) were
            // to take 4 decimal places; the program's price-key filter sets no limit on places.
            if (cmbExchange.SelectedIndex == 4 || cmbExchange.SelectedIndex == 5)
                Utility.NumericCheck(txtPrice, e);
            else
                Utility.NumericCheck(txtPrice, e);
        }

        #endregion

        #region Scrip Search With LookUp

        /// <summary>
        /// This event is for the textbox of scrip search
        /// </summary>
        private void cmbLookUpEditScrip_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The lookup is a DevExpress XtraEditors control, so its key events use WinForms key
            // codes. Tab moves to the buy/sell box and Shift+Tab back to the exchange if it is
            // enabled.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Tab:
                    if (!e.Shift)
                        cmbBuySell.Focus();
                    else
                    {
                        if (cmbExchange.IsEnabled)
                        {
                            cmbExchange.Focus();
                        }
                    }
                    break;
                case System.Windows.Forms.Keys.Enter:
                    // Enter adds the scrip exactly as the Add button does; btnAdd_Click does not
                    // read its arguments.
                    btnAdd_Click(null, null);
                    break;
                case System.Windows.Forms.Keys.Escape:
                    // Escape is passed to LogoutFromApp with the "Scrip" tag.
                    GeneralEvents.Reference.LogoutFromApp(this, "Scrip", false);
                    break;

                case System.Windows.Forms.Keys.Add:
                case System.Windows.Forms.Keys.Subtract:
                case System.Windows.Forms.Keys.Oemplus:
                case System.Windows.Forms.Keys.OemMinus:
                    // Plus and minus keys are swallowed so they never reach the lookup's text.
                    e.SuppressKeyPress = true;
                    break;
                case System.Windows.Forms.Keys.F4:
                    e.SuppressKeyPress = true;
                    // F4 is swallowed and passed to LaunchLargeChart; every other key that is not
                    // handled above is also passed to LaunchLargeChart without being swallowed.
                    GeneralEvents.Reference.LaunchLargeChart(this, e.KeyCode);
                    break;
                default:
                    GeneralEvents.Reference.LaunchLargeChart(this, e.KeyCode);
                    break;
            }
        }

        /// <summary>
        /// Selects the scrip text when the lookup gets focus.
        /// </summary>
        private void cmbLookUpEditScrip_GotFocus(object sender, EventArgs e)
        {
            cmbLookUpEditScrip.SelectAll();
        }

        /// <summary>
        /// Raises the LostFocus event.
        /// </summary>
        /// <param name="e">The Event data.</param>
        private void cmbLookUpEditScrip_LostFocus(object sender, EventArgs e)
        {
            // Leaving the editor re-applies the lot size, but only when a scrip is chosen and the
            // text is not empty.
            if (cmbLookUpEditScrip.EditValue != null)
            {
                if (cmbLookUpEditScrip.Text.Length != 0)
                {
                    if (cmbLookUpEditScrip.Text.Length != 0)
                    {
                        DisplayLotSize();
                    }
                }

            }
        }

        /// <summary>
        /// Applies the lot size of the newly chosen scrip.
        /// </summary>
        private void cmbLookUpEditScrip_TextChanged(object sender, EventArgs e)
        {
            // Each change of text with a chosen value re-reads the lot size. The quantity editor
            // jumps to one lot of the new scrip and the price box is emptied.
            if (cmbLookUpEditScrip.EditValue != null)
            {
                if (cmbLookUpEditScrip.Text.Length != 0)
                {
                    if (cmbLookUpEditScrip.Text.Length != 0)
                    {
                        DisplayLotSize();
                    }
                }
            }
        }

        /// <summary>
        /// This method for to fill the scrip.
        /// </summary>
        /// <param name="exch">Exch.</param>
        private void FillScrip(string exch)
        {
            if (cmbLookUpEditScrip != null)
            {
                // The data source is detached first. If a load request is raised, the lookup stays
                // empty until LoadScrip binds the host's list.
                cmbLookUpEditScrip.Properties.DataSource = null;

                switch (exch)
                {
                    case "NSEFO":
                    case "1632":
                        // Most exchanges are accepted both by caption and by numeric code, while
                        // MCXCURR is accepted only by caption. The name raised to the host is the
                        // caption, except "816", which is raised as "816".
                        if (lstSpanNSE.Count < 1)
                            RaiseLoadScrip(null, "NSEFO");
                        else
                            SetData(cmbLookUpEditScrip, lstSpanNSE);
                        break;
                    case "975":
                    case "MCX":
                        if (lstSpanMCX.Count < 1)
                            RaiseLoadScrip(null, "MCX");
                        else
                            SetData(cmbLookUpEditScrip, lstSpanMCX);
                        break;
                    case "986":
                    case "816":
                        if (lstSpanCommodity.Count < 1)
                            RaiseLoadScrip(null, "816");
                        else
                            SetData(cmbLookUpEditScrip, lstSpanCommodity);
                        break;
                    case "NSECURR":
                    case "1639":
                    case "29":
                        if (lstSpanNSECurr.Count < 1)
                            RaiseLoadScrip(null, "NSECURR");
                        else
                            SetData(cmbLookUpEditScrip, lstSpanNSECurr);
                        break;
                    case "BSEFO":
                    case "1652":
                        if (lstSpanBSE.Count < 1)
                            RaiseLoadScrip(null, "BSEFO");
                        else
                            SetData(cmbLookUpEditScrip, lstSpanBSE);
                        break;
                    case "MCXCURR":
                        if (lstSpanMCXCurr.Count < 1)
                            RaiseLoadScrip(null, "MCXCURR");
                        else
                            SetData(cmbLookUpEditScrip, lstSpanMCXCurr);
                        break;
                }
            }
        }

        /// <summary>
        /// Requests the scrip list of an exchange from the host.
        /// </summary>
        public void RaiseLoadScrip(object sender, string e)
        {
            try
            {
                // Exceptions thrown by the host's handler are logged here, so they do not reach
                // FillScrip or LoadScrip.
                if (OnLoadScripForSpanCalc != null)
                {
                    OnLoadScripForSpanCalc(sender, e);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.ToString());
            }
        }


        /// <summary>
        /// This method set all the span autocomplete list
        /// </summary>
        public void LoadScrip(string exchange, Dictionary<string, string> dicScrip)
        {
            try
            {
                // For each exchange, a non-empty dictionary replaces the cached list and binds it.
                // A null or empty one raises OnLoadScripForSpanCalc instead, asking the host for
                // the list again. An exchange name not listed does nothing.
                switch (exchange)
                {
                    case "NSEFO":
                        {
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    // The dictionary is locked while its values are read, so
                                    // writers that lock the same dictionary wait. Binding happens
                                    // after the lock is released.
                                    lock (dicScrip)
                                    {
                                        // Entries are split on whitespace, and only those with at
                                        // least two words are kept. They are sorted by first word,
                                        // then by year and month of the second word read as a
                                        // date, then by last word. A second word that does not
                                        // convert makes the sort throw, the catch logs it, and the
                                        // old list stays.
                                        lstSpanNSE = dicScrip.Values.Where(s => s.Split().Length > 1).OrderBy(s => s.Split().First()).ThenBy(s => Convert.ToDateTime(s.Split()[1]).Year).ThenBy(s => Convert.ToDateTime(s.Split()[1]).Month).ThenBy(s => s.Split().Last()).ToList();
                                    }
                                    SetData(cmbLookUpEditScrip, lstSpanNSE);
                                    break;
                                }
                            }
                            RaiseLoadScrip(null, "NSEFO");
                            break;
                        }
                    case "MCX":
                        {
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        // MCX, "816", the currency exchanges and MCXCURR keep
                                        // every entry and sort only by first word. LINQ sorting is
                                        // stable, so entries with equal first words keep the
                                        // dictionary's order.
                                        lstSpanMCX = dicScrip.Values.OrderBy(s => s.Split().First()).ToList();
                                    }
                                    SetData(cmbLookUpEditScrip, lstSpanMCX);
                                    break;
                                }
                            }
                            RaiseLoadScrip(null, "MCX");
                            break;
                        }
                    case "816":
                        {
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        lstSpanCommodity = dicScrip.Values.OrderBy(s => s.Split().First()).ToList();
                                    }
                                    SetData(cmbLookUpEditScrip, lstSpanCommodity);
                                    break;
                                }
                            }
                            RaiseLoadScrip(null, "816");
                            break;
                        }
                    case "NSECURR":
                    case "1639":
                        {
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        lstSpanNSECurr = dicScrip.Values.OrderBy(s => s.Split().First()).ToList();
                                    }
                                    SetData(cmbLookUpEditScrip, lstSpanNSECurr);
                                    break;
                                }
                            }
                            RaiseLoadScrip(null, "NSECURR");
                            break;
                        }
                    case "MCXCURR":
                        {
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        lstSpanMCXCurr = dicScrip.Values.OrderBy(s => s.Split().First()).ToList();
                                    }
                                    SetData(cmbLookUpEditScrip, lstSpanMCXCurr);
                                    break;
                                }
                            }
                            RaiseLoadScrip(null, "MCXCURR");
                            break;
                        }
                    case "BSEFO":
                        {
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        // BSEFO keeps two-word entries and sorts by first word,
                                        // then by the month of the second word without its year.
                                        // Entries with the same month from different years fall
                                        // together in dictionary order.
                                        lstSpanBSE = dicScrip.Values.Where(s => s.Split().Length > 1).OrderBy(s => s.Split().First()).ThenBy(s => Convert.ToDateTime(s.Split()[1]).Month).ToList();
                                    }
                                    SetData(cmbLookUpEditScrip, lstSpanBSE);
                                    break;
                                }
                            }
                            RaiseLoadScrip(null, "BSEFO");
                            break;
                        }
                }
            }
            catch (StackOverflowException ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.Message + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.Message + ex.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// This method set span data
        /// </summary>

        public void SetData(string scanRisk, string spread, string avgNetPositionValue, string shortOptionMargin, string total, string geMargin)
        {
            // The six figures are wrapped and shown through the overload that moves to the UI
            // thread. total goes to txtTotalMargin and geMargin to txtExpMargin.
            SpanCalcResult spanCalcResult = new SpanCalcResult();
            spanCalcResult.ScanRisk = scanRisk;
            spanCalcResult.Spread = spread;
            spanCalcResult.AvgNetPositionValue = avgNetPositionValue;
            spanCalcResult.ShortOptionMargin = shortOptionMargin;
            spanCalcResult.Total = total;
            spanCalcResult.GEMargin = geMargin;
            SetData(spanCalcResult);



        }

        #region  Load the lookup data source with the proper data objects reference type..

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="cmb">Cmb.</param>
        /// <param name="itemSource">Item source.</param>
        public static void SetData(DevExpress.XtraEditors.LookUpEdit cmb, IEnumerable itemSource)
        {
            // The lookup is a WinForms control. A call from another thread is posted with
            // BeginInvoke and returns at once, and the work then runs on the control's thread.
            if (cmb.InvokeRequired)
            {
                cmb.BeginInvoke(new SetDataHandler(SetData), new object[] { cmb, itemSource });
                return;
            }

            // Detaching the old source before attaching the new one and clearing EditValue means
            // no scrip from the previous list stays selected. The header is hidden and Enter does
            // not validate, so Enter reaches the KeyDown handler that adds the scrip.
            cmb.Properties.DataSource = null;
            cmb.Properties.DataSource = itemSource;
            cmb.EditValue = null;
            cmb.Properties.NullText = string.Empty;
            cmb.Properties.ValidateOnEnterKey = false;
            cmb.Properties.ShowHeader = false;
        }

        #endregion

        #endregion

        #region private method

        /// <summary>
        /// set the controler enable disablle
        /// </summary>
        /// <param name="isEnabled"></param>
        private void SetButtonState(bool isEnabled)
        {
            // Calculate, Delete and Delete All are switched together. Add is not touched, and
            // ClearBtn is handled by the calculate and clear paths.
            CalculateBtn.IsEnabled = isEnabled;
            DeleteBtn.IsEnabled = isEnabled;
            DeleteAllBtn.IsEnabled = isEnabled;
        }

        /// <summary>
        /// This method for check the customer validation.
        /// </summary>
        /// <returns>true, if the customer details are missing.</returns>
        private bool CheckCustomerValidation()
        {
            bool error = false;
            // With advance orders on, an admin must have chosen a customer ID, and the other
            // checks are skipped for admins. Otherwise admins and brokers need a sub-broker ID,
            // and every other user a known user ID. Each failure shows a message and returns true.
            if (UserInfo.AdminLogiDetails.IsAdvanceOrderEnabled)
            {
                if (UserInfo.UserType == Constants.UserType.Admin)
                {
                    if (string.Compare(cmbCustomerID.Text, string.Empty) == 0)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please select a customer ID.", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        cmbCustomerID.Focus();
                        error = true;
                    }
                    return error;
                }

            }
            if (UserInfo.UserType == Constants.UserType.Admin || UserInfo.UserType == Constants.UserType.Broker)
            {
                if (string.IsNullOrEmpty(UserInfo.SubBrokerID))
                {
                    CustomMessageBox.CustomMessageBox.Show("Please select a customer ID.", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    error = true;
                }
            }
            else
            {
                if (UserInfo.UserId == Constants.User.Unknown)
                {
                    CustomMessageBox.CustomMessageBox.Show("Please select a customer ID.", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    error = true;
                }
            }
            return error;
        }

        /// <summary>
        /// Checks the scrip and the quantity before a scrip is added.
        /// </summary>

        private bool CheckPriceValidation()
        {
            bool result = true;
            decimal remainder = decimal.MinusOne;
            decimal lowerQuantity;
            decimal upperQuantity;
            decimal lotSize = 0m;

            // The checks run in order: a scrip is chosen, it is not already listed (IsSameScrip),
            // the quantity is non-zero, and the quantity is a whole number of lots. Each failing
            // check shows a message and returns false.
            if (cmbLookUpEditScrip.Text.Trim().Length <= 0)
            {
                CustomMessageBox.CustomMessageBox.Show("Please select a scrip.", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                cmbLookUpEditScrip.Focus();
                return result = false;
            }
            if (spancalcProp.FirstOrDefault(IsSameScrip) != null)
            {
                CustomMessageBox.CustomMessageBox.Show("This scrip is already added.", GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                cmbLookUpEditScrip.Focus();
                return result = false;
            }
            if (UpDown2_UD.Value == 0.0m)
            {
                CustomMessageBox.CustomMessageBox.Show("Invalid quantity " + UpDown2_UD.Value.ToString(), "Quantity", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                UpDown2_UD.Focus();
                return result = false;
            }

            try
            {
                // The lot is the editor's MinValue, which SetLotSizeValues sets to the scrip's lot
                // size. A zero lot makes % throw DivideByZeroException, which is logged; remainder
                // then stays -1, so the lot test below is passed over.
                lotSize = UpDown2_UD.MinValue.Value;
                remainder = UpDown2_UD.Value % lotSize;
            }
            catch (DivideByZeroException div)
            {
                GeneralEvents.Reference.WriteToEventLog(this, div.Message + div.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.Message + ex.StackTrace);
            }

            // Example: lot 50 and quantity 120 give remainder 20, lower 100 and upper 150, and the
            // editor is set to 100. Quantity 30 gives lower 0, so the editor is set to one lot,
            // 50, with a shorter message. Either way the add is stopped so the user can confirm.
            if (remainder > 0m)
            {
                lowerQuantity = UpDown2_UD.Value - remainder;
                upperQuantity = UpDown2_UD.Value + (lotSize - remainder);
                if (lowerQuantity == 0m)
                {
                    CustomMessageBox.CustomMessageBox.Show("Quantity should be in multiples of the lot size " + lotSize.ToString(), "Quantity", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    UpDown2_UD.Value = lotSize;
                    return result = false;
                }
                CustomMessageBox.CustomMessageBox.Show("Quantity should be in multiples of the lot size. Nearest valid quantities are " + lowerQuantity.ToString() + " and " + upperQuantity.ToString(), "Quantity", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                UpDown2_UD.Value = lowerQuantity;
                return result = false;
            }

            // An empty price is filled in as zero, so the row and the request carry "0".
            if (txtPrice.Text.Trim().Length <= 0)
            {
                txtPrice.Text = "0";
            }
            return result;
        }

        /// <summary>
        /// Checks whether a row holds the scrip selected in the editor.
        /// </summary>
        private bool IsSameScrip(SpanCalcProp prop)
        {
            // A case-insensitive match on exchange and security against the combobox and lookup
            // text, passed to FirstOrDefault as the predicate.
            if (prop.Exchange.ToLower() == cmbExchange.Text.ToLower())
            {
                return prop.Security.ToLower() == cmbLookUpEditScrip.Text.ToLower();
            }
            return false;
        }

        /// <summary>
        /// Shows the customer ID only for dealers with advance orders enabled.
        /// </summary>
        public void SetCustomerIDVisibility()
        {
            // The customer controls are shown only when advance orders are on and UserId equals
            // Constants.User.Dealer. The first grid column is then 80 wide; otherwise it is 70 and
            // the customer controls are collapsed.
            if (UserInfo.AdminLogiDetails.IsAdvanceOrderEnabled)
            {
                if (UserInfo.UserId == Constants.User.Dealer)
                {
                    lblCustomerID.Visibility = Visibility.Visible;
                    cmbCustomerID.Visibility = Visibility.Visible;
                    grdSpanCalculator.ColumnDefinitions[0].Width = new GridLength(80d);
                    return;
                }
            }
            lblCustomerID.Visibility = Visibility.Collapsed;
            cmbCustomerID.Visibility = Visibility.Collapsed;
            grdSpanCalculator.ColumnDefinitions[0].Width = new GridLength(70d);
        }

        /// <summary>
        /// Applies the lot size of the selected scrip to the quantity editor.
        /// </summary>
        private void DisplayLotSize()
        {
            // The lot is read on the calling thread and carried in selectedLotSize. The editor is
            // then updated on its own dispatcher, posted with BeginInvoke when the call comes from
            // another thread.
            selectedLotSize = GetLotSizeForSelectedScrip();
            if (UpDown2_UD.Dispatcher.Thread != Thread.CurrentThread)
            {
                UpDown2_UD.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(SetLotSizeValues));
                return;
            }
            SetLotSizeValues();
        }

        /// <summary>
        /// Sets the quantity editor to the selected lot size.
        /// </summary>
        private void SetLotSizeValues()
        {
            UpDown2_UD.SelectAll();
            // MinValue, Value and Increment all become one lot, so the spinner steps in whole lots
            // and CheckPriceValidation later reads the lot from MinValue. A lot of zero sets all
            // of them to zero. The price box is cleared because it belonged to the previous scrip.
            UpDown2_UD.MinValue = Convert.ToDecimal(selectedLotSize);
            UpDown2_UD.Value = Convert.ToDecimal(selectedLotSize);
            UpDown2_UD.Increment = Convert.ToDecimal(selectedLotSize);
            UpDown2_UD.EditValue = selectedLotSize;
            txtPrice.Clear();
        }


        /// <summary>
        /// Gets the lot size for selected scrip.
        /// </summary>
        /// <returns>The lot size for selected scrip.</returns>
        private long GetLotSizeForSelectedScrip()
        {
            long lotSize = 0;

            try
            {
                // The master type is picked by cmbExchange.Text: derivatives use MarketLot,
                // commodities LotSize, NSECURR MarketLot and MCXCURR StrikePriceMultiplier. These
                // match the lot stored on rows by btnAdd_Click. Any other text, a scrip not found,
                // or an exception gives zero.
                switch (cmbExchange.Text)
                {
                    case "NSEFO":
                    case "BSEFO":
                        {

                            var derivativeMaster = (DerScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));

                            if (derivativeMaster != null)
                            {
                                lotSize = derivativeMaster.MarketLot;
                            }

                            break;
                        }
                    case "MCX":
                    case "816":
                        {
                            var commodityMaster = (CommScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));
                            if (commodityMaster != null)
                            {
                                lotSize = commodityMaster.LotSize;
                            }
                            break;
                        }
                    case "NSECURR":
                        {
                            var currDerScripMaster = (CurrencyScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));

                            if (currDerScripMaster != null)
                            {
                                lotSize = currDerScripMaster.MarketLot;
                            }
                            break;
                        }
                    case "MCXCURR":
                        {
                            var currCommScripMaster = (CurrencyScripMaster)MarketData.FetchScrip(cmbExchange.Text, XMLSerializationHelper.GetSymbolDataIsinfromSymbol(cmbExchange.Text, cmbLookUpEditScrip.Text));

                            if (currCommScripMaster != null)
                            {
                                lotSize = currCommScripMaster.StrikePriceMultiplier;
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, "DisplayCMP exception -" + ex.Message + " :" + ex.StackTrace);
            }
            return lotSize;
        }


        /// <summary>
        /// Shows the span calculation result.
        /// </summary>
        /// <param name="spanCalcResult">Span calc result.</param>
        public void SetData(SpanCalcResult spanCalcResult)
        {
            try
            {
                // Results may arrive on a non-UI thread; the six boxes are then filled in a posted
                // delegate, otherwise inline. An exception inside the posted delegate happens
                // later on the UI thread, outside this catch.
                if (Dispatcher.CheckAccess() == false)
                {

                    Dispatcher.BeginInvoke((ThreadStart)delegate
                    {
                        txtScanRisk.Text = spanCalcResult.ScanRisk;
                        txtSpread.Text = spanCalcResult.Spread;
                        txtAvgNetPos.Text = spanCalcResult.AvgNetPositionValue;
                        txtShortOption.Text = spanCalcResult.ShortOptionMargin;
                        txtTotalMargin.Text = spanCalcResult.Total;
                        txtExpMargin.Text = spanCalcResult.GEMargin;
                    });

                }
                else
                {
                    txtScanRisk.Text = spanCalcResult.ScanRisk;
                    txtSpread.Text = spanCalcResult.Spread;
                    txtAvgNetPos.Text = spanCalcResult.AvgNetPositionValue;
                    txtShortOption.Text = spanCalcResult.ShortOptionMargin;
                    txtTotalMargin.Text = spanCalcResult.Total;
                    txtExpMargin.Text = spanCalcResult.GEMargin;

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, "Span Calc Margin Error = " + ex.Message + ex.StackTrace);
            }
        }
        #endregion
        #region Style

        /// <summary>
        /// /Apply the style on control
        /// </summary>

        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Every merged dictionary is replaced by the given theme, so resources of a previous
            // theme no longer apply to this control.
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(themeData);
        }
        #endregion

        #region State

        /// <summary>
        /// Tells whether the customer ID or the price box has focus.
        /// </summary>
        public bool IsControlFocused()
        {
            // Only the customer ID and price boxes are counted; the scrip lookup and the grid are
            // not.
            if (cmbCustomerID.IsFocused || txtPrice.IsFocused)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes all scrips from the list.
        /// </summary>
        public void ClearList()
        {
            try
            {
                // The grid is bound to spancalcProp, so clearing is moved to the dispatcher when
                // called from another thread. Buttons, results and selectedExch are left as they
                // were.
                if (Dispatcher.CheckAccess() == false)
                {
                    Dispatcher.BeginInvoke((ThreadStart)delegate
                    {
                        spancalcProp.Clear();
                    });
                }
                else
                {
                    spancalcProp.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, "ClearList - " + ex.ToString());
            }
        }

        /// <summary>
        /// Selects the first exchange with a caption.
        /// </summary>
        public void SelectVisibleExchange()
        {
            // The first item with a non-empty caption is selected; the cast expects every item to
            // be a ContentControl. If none qualifies, the selection is unchanged.
            foreach (object item in cmbExchange.Items)
            {
                if (((ContentControl)item).Content.ToString().Length > 0)
                {
                    cmbExchange.SelectedItem = item;
                    return;
                }
            }
        }

        #endregion

        #region Value range

        /// <summary>
        /// The Get and Set pair follows the attached-property pattern, so the bound can be set in
        /// XAML as SpanCalculatorControl.MinimumValue.
        /// </summary>
        public static double GetMinimumValue(DependencyObject obj)
        {
            return (double)obj.GetValue(MinimumValueProperty);
        }

        public static void SetMinimumValue(DependencyObject obj, double value)
        {
            obj.SetValue(MinimumValueProperty, value);
        }

        private static void MinimumValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A change of either bound re-clamps the box's current text right away.
            ApplyValueRange(d as TextBox);
        }

        public static double GetMaximumValue(DependencyObject obj)
        {
            return (double)obj.GetValue(MaximumValueProperty);
        }

        public static void SetMaximumValue(DependencyObject obj, double value)
        {
            obj.SetValue(MaximumValueProperty, value);
        }

        private static void MaximumValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ApplyValueRange(d as TextBox);
        }

        /// <summary>
        /// Keeps the text of the textbox within its minimum and maximum value.
        /// </summary>
        private static void ApplyValueRange(TextBox txt)
        {
            // Both bounds are read from the box itself, so setting one bound clamps with the
            // other's current value, NaN if it is unset.
            txt.Text = GetTextInRange(txt.Text, GetMinimumValue(txt), GetMaximumValue(txt));
        }

        /// <summary>
        /// Returns the text as a number within the given range.
        /// </summary>
        private static string GetTextInRange(string text, double minValue, double maxValue)
        {
            // Empty or non-numeric text becomes an empty string. A number is clamped and written
            // back with double.ToString, so "007" becomes "7", and with minimum 10 the text "5"
            // becomes "10".
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            text = text.Trim();
            double value;
            if (double.TryParse(text, out value))
            {
                value = SetValueInRange(minValue, maxValue, value);
                return value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Limits the value to the given range.
        /// </summary>
        private static double SetValueInRange(double minValue, double maxValue, double value)
        {
            // NaN marks a missing bound and is tested with Equals, because NaN == NaN is false.
            // The minimum is checked first, so with min 1 and max 100, 0 gives 1, 150 gives 100
            // and 42 stays 42.
            if (!minValue.Equals(double.NaN))
            {
                if (value < minValue)
                {
                    return minValue;
                }
            }
            if (!maxValue.Equals(double.NaN) && value > maxValue)
            {
                return maxValue;
            }
            return value;
        }

        #endregion

        #region For SelectAll
        private void txtPrice_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
        }
        #endregion

        #region Customer ID

        private void cmbCustomerID_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // PressedKey is emptied on mouse down and again on losing focus.
            cmbCustomerID.PressedKey = string.Empty;
        }

        private void cmbCustomerID_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            cmbCustomerID.PreviewKeyAccessibleBtn(e, false);
            if (e.IsDown)
            {
                // Enum.Parse matches the WPF key by its name in the WinForms Keys enum, so Key.A
                // maps to Keys.A. Only keys whose name exists in both enums convert.
                System.Windows.Forms.Keys EnumKey = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), e.Key.ToString());
                GeneralEvents.Reference.LaunchLargeChart(this, EnumKey);
            }

        }
        /// <summary>
        /// Raises the LostFocus event.
        /// </summary>
        /// <param name="e">The Event data.</param>
        private void cmbCustomerID_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbCustomerID.PressedKey = String.Empty;
        }
        #endregion

        #region Grid

        private void grdSpanCalc_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Fills the buy / sell editor when it is shown.
        /// </summary>
        private void TableView_ShownEditor(object sender, EditorEventArgs e)
        {
            TableView view = sender as TableView;
            if (view != null)
            {
                // When the Buy / Sell cell editor opens, its items are reset to the shared order
                // side array. Nulling ItemsSource first detaches any earlier list.
                if (view.FocusedColumn.FieldName == "OrderType")
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit editor = view.ActiveEditor as DevExpress.Xpf.Editors.ComboBoxEdit;
                    if (editor != null)
                    {
                        editor.ItemsSource = null;
                        editor.ItemsSource = GeneralParameters.OrderSide_NF_MCX_CurrencyArray;
                    }
                }
            }
        }

        private void SpinEdit_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the focused row on the Delete key outside the editable columns.
        /// </summary>
        private void indicatorGv_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Columns are matched by header caption, so renaming a header changes this test. In
            // the Price and Buy / Sell columns, Delete reaches the cell editor; elsewhere it
            // deletes the focused row and returns focus to the grid.
            if (indicatorGv.FocusedColumn.Header.ToString() != "Price")
            {
                if (indicatorGv.FocusedColumn.Header.ToString() != "Buy / Sell")
                {
                    if (e.Key == Key.Delete)
                    {
                        if (indicatorGv.FocusedRowHandle >= 0)
                        {
                            btnDelete_Click(null, null);
                            grdSpanCalc.Focus();
                        }
                    }
                }
            }
        }

        #endregion

        public void ClearValues()
        {
            try
            {
                // The editors are reset and the rows are emptied through ClearList. The cached
                // scrip lists are kept, but the lookup's source is detached until FillScrip binds
                // one again.
                cmbLookUpEditScrip.EditValue = null;
                cmbLookUpEditScrip.Properties.DataSource = null;
                UpDown2_UD.MinValue = 0m;
                UpDown2_UD.Value = 0.0m;
                txtPrice.Text = string.Empty;
                cmbBuySell.SelectedIndex = 0;
                ClearList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToEventLog(this, ex.ToString());
            }
        }


        /// <summary>
        /// Delete span scrips
        /// </summary>
        /// <param name="exchange"></param>
        public void DeleteSpanScrips(string exchange)
        {
            // Emptying a cached list makes the next FillScrip for that exchange raise
            // OnLoadScripForSpanCalc again. A null or unlisted exchange does nothing.
            if (exchange != null)
            {
                switch (exchange)
                {
                    case "MCX":
                        {
                            if (lstSpanMCX.Count > 0)
                            {
                                lstSpanMCX.Clear();
                            }
                            break;
                        }
                    case "816":
                        {
                            if (lstSpanCommodity.Count > 0)
                            {
                                lstSpanCommodity.Clear();
                            }
                            break;
                        }
                    case "2268":
                        {
                            if (lstSpanNSE.Count > 0)
                            {
                                lstSpanNSE.Clear();
                            }
                            break;
                        }
                    case "2281":
                        {
                            if (lstSpanBSE.Count > 0)
                            {
                                lstSpanBSE.Clear();
                            }
                            break;
                        }
                    case "1639":
                    case "NSECURR":
                        {
                            if (lstSpanNSECurr.Count > 0)
                            {
                                lstSpanNSECurr.Clear();
                            }
                            break;
                        }
                    case "MCXCURR":
                        {
                            if (lstSpanMCXCurr.Count > 0)
                            {
                                lstSpanMCXCurr.Clear();
                            }
                            break;
                        }
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The result boxes start empty, and ClearBtn is off, each time the control is loaded.
            btnClear_Click(null, null);
        }

        #region ADD SCRIP CODE BLOCK

        /// <summary>
        /// Add scrip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddScrip_Click(object sender, RoutedEventArgs e)
        {
            // The handler only notifies the host. UpdateScrip is the public method that moves a
            // chosen market watch item into the editors.
            if (OnAddScripOpen != null)
            {
                OnAddScripOpen();
            }
        }

        /// <summary>
        /// Update scrip
        /// </summary>
        /// <param name="e"></param>
        public void UpdateScrip(List<Pelralix.TradeTiger.Global.MarketWatchItem> e)
        {
            // Only the first item is used, and the list must hold at least one. The exchange is
            // set first because its selection change runs SetData, which clears EditValue; setting
            // the scrip afterwards keeps it. The scrip's text change then applies the lot size.
            cmbExchange.SelectedValue = e[0].Exchange.ToUpper();
            cmbLookUpEditScrip.EditValue = e[0].ScripName;
            txtPrice.Clear();
        }

        #endregion

        private void SelectOrderType_LostFocus(object sender, RoutedEventArgs e)
        {
        }
    }
}
