/*
 * Edits one strategy record, a CAmiStrategyMaster held in objMaster, through a WPF form that is
 * used to add a new record or to change an existing one. The host fills the customer list with
 * SetCustomerList. For a new record it calls LoadScrip to create a fresh master, then getvalue to
 * fill in the scrip, exchange, lot size, combo options and default values. For an existing record
 * it calls EditStrategy, which loads the record and sets modifyMode so that EnableDisable locks
 * its identity fields. On save, Validtion checks the form, the values are copied into objMaster,
 * the record is added or updated through CAmiStgyHolder, and the add and close events are raised
 * before the form resets to add mode. Most handlers catch their own exceptions and log them
 * through Utilities.ExceptionLog.
 */
namespace Pelralix.TradeTiger.SheruAmibroker
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    /// <summary>
    /// Interaction logic for SheruAmiSetting.xaml
    /// </summary>
    public partial class SheruAmiSetting : UserControl
    {
        /// <summary>
        /// Backing field for open from.
        /// </summary>
        private string openFrom;

        /// <summary>
        /// Gets or sets open from.
        /// </summary>
        public string OpenFrom
        {
            get { return this.openFrom; }
            // The save handler passes this value unchanged as the first argument of
            // OnAddStgySetting, together with the saved master.
            set { this.openFrom = value; }
        }

        /// <summary>
        /// Events for closehandle.
        /// </summary>
        public event OnCloseStgySettingHandler OnCloseStgySetting;

        /// <summary>
        /// Events for onloadscrip.
        /// </summary>
        public event onLoadAddScripHandler OnLoadAddScrip;

        /// <summary>
        /// Events for Added strategy.
        /// </summary>
        public event OnAddStgySettingHandler OnAddStgySetting;

        /// <summary>
        /// Events for on add stgy.
        /// </summary>
        public event OnAddHandlerFromStgyMktwt OnAddFromStgyMktwt;

        /// <summary>
        /// Events for add scrip.
        /// </summary>
        public event OnAddScriptControlHandler onAddScriptControl;

        /// <summary>
        /// Declare and intialize local variables.
        /// </summary>
        private readonly ArrayList stgyMasterID = new ArrayList();

        /// <summary>
        /// Declare and intialize local variables.
        /// </summary>
        private readonly Dictionary<string, string> dicClientNm = new Dictionary<string, string>();

        /// <summary>
        /// Declare and intialize local variable.
        /// </summary>
        public CAmiStrategyMaster objMaster;

        /// <summary>
        /// Declare and intialize local variables.
        /// </summary>
        private bool modifyMode;

        /// <summary>
        /// Declare and intialize local variables.
        /// </summary>
        public Dictionary<string, MarketWatchItem> StgyAddItems;

        /// <summary>
        /// Declare and intialize local variables.
        /// </summary>
        public int txt11txt22;

        /// <summary>
        /// Initializes a new instance of the <see cref="SheruAmiSetting"/> class.
        /// </summary>
        public SheruAmiSetting()
        {
            // This must run first, because the named controls that the following lines fill are
            // created by it.
            this.InitializeComponent();

            // The strategy types are listed as enum name strings. Later code compares
            // SelectedItem.ToString() with the enum's ToString(), and the save handler turns the
            // text back into an enum value with ParseEnum, so the item text must stay equal to the
            // enum names.
            this.cmbStrategyType.ItemsSource = Enum.GetNames(typeof(AmiBrokerConstants.StrategyType)).ToList();
            // Depth choices are the strings 1 to 5. The save handler and btnstgywatch_Click read
            // them back with int.Parse on the combo text.
            this.cmbdepth.Items.Add("1");
            this.cmbdepth.Items.Add("2");
            this.cmbdepth.Items.Add("3");
            this.cmbdepth.Items.Add("4");
            this.cmbdepth.Items.Add("5");
            // Square-off and stop-loss each have the single method "Diff-Value". The save handler
            // writes that same constant whatever is selected.
            this.cmbsqoffby.Items.Add("Diff-Value");
            this.cmbstpby.Items.Add("Diff-Value");
            // XAML bindings resolve against the UserSettings singleton. UserControl_Loaded assigns
            // it again each time the control is loaded.
            this.DataContext = UserSettings.GetInstance();
            // modifyMode is still false here, so this call enables every identity field for a new
            // entry.
            this.EnableDisable();
            // This puts the editable fields into their blank add-mode state before any scrip has
            // been chosen.
            this.loadInitialdata();
        }

        /// <summary>
        /// Declaration delegate for closing the setting.
        /// </summary>
        public delegate void OnCloseStgySettingHandler();

        /// <summary>
        /// Declaration delegate.
        /// </summary>
        /// <param name="sender">sender</param>
        public delegate void onLoadAddScripHandler(object sender);

        /// <summary>
        /// Declaration for delegate.
        /// </summary>
        /// <param name="sender">string value</param>
        /// <param name="e">CAmiStrategyMaster instance</param>
        public delegate void OnAddStgySettingHandler(string sender, CAmiStrategyMaster e);

        /// <summary>
        /// Declaration for addhandler.
        /// </summary>
        /// <param name="e">store values</param>
        public delegate void OnAddHandlerFromStgyMktwt(StgyMarketWatchItem e);

        /// <summary>
        /// Declaration for add scrip.
        /// </summary>
        public delegate void OnAddScriptControlHandler();
        
        /// <summary>
        /// Method SetCustomerList, load impplemented.
        /// </summary>
        public void SetCustomerList()
        {
            // Fills the customer combo and dicClientNm, which maps each login ID to a user ID
            // string. The save handler later looks up the chosen customer text in this map and
            // parses the value with int.Parse into customerid.
            try
            {
                List<AdminUserInfo> objCustomerInfoList = UserInfo.ClientList;
                // The lock is taken on the list instance read from UserInfo.ClientList. Other code
                // that locks the same list cannot change it while the loop runs.
                lock (objCustomerInfoList)
                {
                    // Only the combo is cleared, not dicClientNm. On a second call every Add below
                    // throws for a key that is already present; the inner catch logs it, the combo
                    // is still refilled, and the map keeps the values from the first call.
                    this.cmbCustomer.Items.Clear();
                    foreach (AdminUserInfo info in UserInfo.ClientList)
                    {
                        try
                        {
                            // The combo item is added before the map entry. A login ID that
                            // appears twice in the list therefore shows twice in the combo, while
                            // the map keeps only the first user ID for it.
                            this.cmbCustomer.Items.Add(info.LoginID);
                            this.dicClientNm.Add(info.LoginID, info.UserId);
                        }
                        catch (Exception ex)
                        {
                            Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
                        }
                    }

                    // With no clients at all, the user's own login becomes the only choice, so the
                    // customer lookup on save still finds a key.
                    if (UserInfo.ClientList.Count <= 0)
                    {
                        this.cmbCustomer.Items.Add(UserInfo.LoginId);
                        this.dicClientNm.Add(UserInfo.LoginId, UserInfo.LoginID);
                    }
                }

                // Selects the first entry so the form starts with a customer chosen.
                this.cmbCustomer.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method GetStgyID get strategy ID.
        /// </summary>
        /// <returns>stategy id .</returns>
        public long GetStgyID()
        {
            try
            {
                // Interlocked.Read gives an atomic read of the shared 64-bit counter even on
                // 32-bit processes. It only reads and does not advance the value, so the ID is
                // whatever AmiStgyProcess holds when the save happens.
                return Interlocked.Read(ref AmiStgyProcess.StgyID);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }

            // Reached only when the read throws; the new record would then get ID 0.
            return 0;
        }

        /// <summary>
        /// Method UserControl_Loaded implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Re-assigned on every Loaded event, so a control that is removed and added again
            // binds to the singleton's current instance.
            this.DataContext = UserSettings.GetInstance();
        }

        /// <summary>
        /// Method btnSaveStgy_Click implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void btnSaveStgy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validtion shows its own message before returning false, so a failed check ends
                // the click with nothing changed in objMaster.
                if (this.Validtion() != false)
                {
                    // objMaster is created by LoadScrip or replaced by EditStrategy. If neither
                    // has run, the click does nothing.
                    if (this.objMaster != null)
                    {
                        this.objMaster.customer = this.cmbCustomer.Text;
                        // The customer text must be a key of dicClientNm. An unknown text throws
                        // KeyNotFoundException, which the outer catch logs; the save stops before
                        // any record is written.
                        this.objMaster.customerid = int.Parse(this.dicClientNm[this.objMaster.customer]);
                        this.objMaster.StgyName = this.txtstgyname.Text.Trim();
                        // Only a new record gets an ID from the shared counter, a neutral buy/sell
                        // direction and an inactive state. In modify mode these keep the values
                        // loaded by EditStrategy.
                        if (this.modifyMode == false)
                        {
                            string scripcode = string.Concat(string.Concat(this.objMaster.ScripName, "_"), this.objMaster.Exchange);
                            this.objMaster.StgyMasterId = this.GetStgyID();
                            this.objMaster.BSIndicator = Constants.OrderTradeType.None;
                            this.objMaster.isActive = false;
                        }

                        this.objMaster.ScripName = this.txtScripNm.Text;
                        // Quantities are typed in lots and stored in units. For example, 3 lots
                        // with LotSize 50 is stored as 150, and EditStrategy divides by LotSize
                        // again to show 3. LotSize comes from getvalue or EditStrategy.
                        this.objMaster.OrderQuantity = int.Parse(this.txtOrderQty.Text) * this.objMaster.LotSize;
                        this.objMaster.MaxQuantity = int.Parse(this.txtmaxqty.Text) * this.objMaster.LotSize;
                        this.objMaster.Depth = int.Parse(this.cmbdepth.Text);
                        this.objMaster.AmiBrokerModel = this.cmbModel.Text;
                        // ParseEnum turns the combo text back into the StrategyType value. This
                        // relies on the items being the enum names added in the constructor.
                        this.objMaster.StrategyType = AmiBrokerConstants.ParseEnum<AmiBrokerConstants.StrategyType>(this.cmbStrategyType.Text);
                        this.objMaster.ExecutionType = this.cmbexecutiontype.Text;
                        // IsChecked is a nullable bool. Both the == true test and
                        // Convert.ToBoolean turn an undetermined state into false.
                        this.objMaster.TakeNewOrderOnSquareoff = this.checkboxTakeNewOrderOnSquareoff.IsChecked == true;
                        this.objMaster.isNewOrderAllowed = Convert.ToBoolean(this.chkbxNewOrder.IsChecked);
                        this.objMaster.Depth = Convert.ToInt32(this.cmbdepth.Text.ToString());
                        this.objMaster.isSqOffAllowed = Convert.ToBoolean(this.chkbxSqoffallow.IsChecked);
                        this.objMaster.Sqoffby = "Diff-Value";
                        this.objMaster.isStoplossAllowed = Convert.ToBoolean(this.chkbxstoplossallow.IsChecked);
                        this.objMaster.Stoplossby = "Diff-Value";
                        // Both values are parsed even when their checkbox is off, and Validtion
                        // checks these texts only when the box is checked. An empty box throws
                        // here and the outer catch ends the save. The form's defaults put 0 in
                        // both boxes.
                        this.objMaster.SqOffValue = Convert.ToDecimal(this.txtsqoffdiffvalue.Text);
                        this.objMaster.StoplossValue = Convert.ToDecimal(this.txtstploss.Text);
                        // An empty tolerance is stored as 0 instead of being parsed.
                        this.objMaster.OrderTol = this.txtOrdTol.Text == string.Empty ? 0m : Convert.ToDecimal(this.txtOrdTol.Text);
                        this.objMaster.Remarks = string.Empty;
                        this.objMaster.ExistingQty = int.Parse(this.txtExistqty.Text);
                        // Intraday is set only when the product text, trimmed and lower-cased,
                        // equals "intraday". Every other text, and an empty one, gives false.
                        if (string.IsNullOrEmpty(this.cmbinvestype.Text) == false)
                        {
                            if (this.cmbinvestype.Text.Trim().ToLower() == "intraday")
                            {
                                this.objMaster.IsIntraday = true;
                            }
                            else
                            {
                                this.objMaster.IsIntraday = false;
                            }
                        }
                        else
                        {
                            this.objMaster.IsIntraday = false;
                        }

                        // Stamped with local time in day-first order with a 24-hour clock.
                        this.objMaster.IntraUpDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                        // The sign of the existing quantity sets the direction: 10 gives Buy and
                        // -10 gives Sell. A value of 0 leaves BSIndicator unchanged, which is None
                        // for a new record (set above) and the stored value for an edit.
                        if (int.Parse(this.txtExistqty.Text) > 0)
                        {
                            this.objMaster.BSIndicator = Constants.OrderTradeType.Buy;
                        }
                        else if (int.Parse(this.txtExistqty.Text) < 0)
                        {
                            this.objMaster.BSIndicator = Constants.OrderTradeType.Sell;
                        }

                        // The average price is stored exactly as typed.
                        this.objMaster.AvgPrice = Convert.ToDecimal(this.txtavg.Text);
                        // Pending and blocked quantities are stored as magnitudes, so an entry of
                        // -20 is saved as 20.
                        this.objMaster.PendingQty = Math.Abs(int.Parse(this.txtPendingQty.Text));
                        this.objMaster.BlockedQty = Math.Abs(int.Parse(this.txtblockqty.Text));
                        // The radio buttons choose the trade type: live when the live button is
                        // checked, paper otherwise.
                        if (this.RdioBtnLiveTrade.IsChecked == true)
                        {
                            this.objMaster.TradeType = AmiBrokerConstants.TradeType.LiveTrade;
                        }
                        else
                        {
                            this.objMaster.TradeType = AmiBrokerConstants.TradeType.PaperTrade;
                        }

                        int checkStgyExist = this.stgyMasterID.IndexOf(this.objMaster.StgyMasterId);

                        // A new record has its stop-loss-hit flag cleared and is added through
                        // AddStgyXml. In modify mode the stored record is updated first, and the
                        // running process is then given the changed master.
                        if (this.modifyMode == false)
                        {
                            this.objMaster.IsStoplossHit = false;
                            CAmiStgyHolder.Reference.AddStgyXml(this.objMaster);
                        }
                        else
                        {
                            CAmiStgyHolder.Reference.UpdateXMLRecord(this.objMaster);
                            AmiStgyProcess.GetInstance().ModifyStrategy(this.objMaster);
                        }

                        // Subscribers receive the record after it has been written, together with
                        // the OpenFrom value.
                        this.OnAddStgySetting(this.OpenFrom, this.objMaster);

                        // The close event is raised only if someone has subscribed to it.
                        if (this.OnCloseStgySetting != null)
                        {
                            this.OnCloseStgySetting();
                        }

                        // User-action history and the log entry are written after the events have
                        // been raised.
                        AmiStgyProcess.GetInstance().SetUserActionHistory(this.objMaster);
                        StrategyMasterLogger.StrategyMasterLogInfo(AmiBrokerConstants.ModuleName + " : " + this.objMaster.ToString());
                        // Returns to add mode and default field values, ready for the next entry.
                        // EnableDisable is not called here; the locked state changes when
                        // LoadScrip or EditStrategy next calls it.
                        this.modifyMode = false;
                        this.loadInitialdata();
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method Validtion implemented.
        /// </summary>
        /// <returns> Validtion.</returns>
        public bool Validtion()
        {
            try
            {
                // The checks run in a fixed order, and the first one that fails shows a single
                // message and returns false, so the user sees one problem at a time.
                if (string.IsNullOrEmpty(this.cmbCustomer.Text))
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult = CustomMessageBox.Show("Please select customer.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                if (string.IsNullOrEmpty(this.txtstgyname.Text))
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult1 = CustomMessageBox.Show("Please enter strategy name.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                if (string.IsNullOrEmpty(this.txtScripNm.Text))
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult2 = CustomMessageBox.Show("Please select scrip.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                // Only an empty text or the exact text "0" is caught here. The numeric comparison
                // of the quantities follows below.
                if (string.IsNullOrEmpty(this.txtOrderQty.Text) || this.txtOrderQty.Text == "0")
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult3 = CustomMessageBox.Show("Please enter valid order quantity.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                if (string.IsNullOrEmpty(this.txtmaxqty.Text) || this.txtmaxqty.Text == "0")
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult4 = CustomMessageBox.Show("Please enter valid max quantity.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                // Compared as integers. For example, max 2 with order 3 is rejected, and max 3
                // with order 3 is accepted.
                if (int.Parse(this.txtmaxqty.Text) < int.Parse(this.txtOrderQty.Text))
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult5 = CustomMessageBox.Show("Max quantity should be greater than or equal to order quantity.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }
                
                // A depth text of "0" is rejected. The constructor adds only the choices 1 to 5.
                if (this.cmbdepth.Text == "0")
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult6 = CustomMessageBox.Show("Please select valid depth.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                if (string.IsNullOrEmpty(this.cmbStrategyType.Text))
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult7 = CustomMessageBox.Show("Please select strategy type.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                if (string.IsNullOrEmpty(this.cmbinvestype.Text))
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult8 = CustomMessageBox.Show("Please select product type.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                if (string.IsNullOrEmpty(this.cmbexecutiontype.Text))
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult9 = CustomMessageBox.Show("Please select execution type.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                // The square-off method and value are required only when square-off is enabled.
                // The stop-loss block below follows the same rule.
                if (this.chkbxSqoffallow.IsChecked == true)
                {
                    if (this.cmbsqoffby.Text == string.Empty)
                    {
                        global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult11 = CustomMessageBox.Show("Please select square off by.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                        return false;
                    }
                    else
                    {
                        if (this.txtsqoffdiffvalue.Text == string.Empty)
                        {
                            global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult12 = CustomMessageBox.Show("Please enter square off value.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                            return false;
                        }
                    }
                }

                if (this.chkbxstoplossallow.IsChecked == true)
                {
                    if (this.cmbstpby.Text == string.Empty)
                    {
                        global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult13 = CustomMessageBox.Show("Please select stoploss by.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                        return false;
                    }
                    else
                    {
                        if (this.txtstploss.Text == string.Empty)
                        {
                            global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult14 = CustomMessageBox.Show("Please enter stoploss value.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                            return false;
                        }
                    }
                }

                // The tolerance is multiplied by 100 and taken modulo 5, and the remainder is
                // rounded by Convert.ToInt32. For example, 0.15 gives 15 with remainder 0 and is
                // accepted. 0.12 gives 12 with remainder 2 and is rejected. 0.052 gives 5.2 with
                // remainder 0.2, which rounds to 0 and is accepted.
                if (this.txtOrdTol.Text != string.Empty && Convert.ToInt32(Convert.ToSingle(this.txtOrdTol.Text) * 100 % 5) != 0)
                {
                    global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult15 = CustomMessageBox.Show("Order tolerance should be in multiples of 0.05.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                // The unique-name check runs only when adding, since the name box is read-only in
                // modify mode. It is an exact, case-sensitive match of the untrimmed box text
                // against every stored name.
                foreach (KeyValuePair<long, CAmiStrategyMaster> obj in CAmiStgyHolder.Reference.kStgyidvStrategyMaster)
                {
                    if (this.modifyMode == false)
                    {
                        if (obj.Value.StgyName == this.txtstgyname.Text)
                        {
                            global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult16 = CustomMessageBox.Show("Strategy Name Already Exists, Please change the name and Save.", AmiBrokerConstants.MessageCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }

            // Every check has passed.
            return true;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public void getvalue(StgyMarketWatchItem obj)
        {
            // oldQty keeps its value of 0 and is later shown as the lot-size label for one
            // exchange.
            int oldQty = 0;
            try
            {
                // The exchange comes from the chosen item. Two short names then override it with
                // fixed exchange strings, which the label choice near the end of this method
                // depends on.
                this.objMaster.Exchange = obj.Exchange1;
                this.objMaster.ExchangeShortName = obj.ExchangeShortName1;
                if (obj.ExchangeShortName1 == "BCD")
                {
                    this.objMaster.Exchange = "BSECurrency";
                }
                else if (obj.ExchangeShortName1 == "NCD")
                {
                    this.objMaster.Exchange = "NSECurrency";
                }

                // When the item has no exchange, two other short names supply one. Any other short
                // name leaves the exchange null, and none of the branches below match it.
                if (obj.Exchange1 == null)
                {
                    if (obj.ExchangeShortName1 == "MX")
                    {
                        this.objMaster.Exchange = "MCX";
                    }
                    else if (obj.ExchangeShortName1 == "NX")
                    {
                        this.objMaster.Exchange = "NCDEX";
                    }
                }

                this.objMaster.ScripName = obj.ScripName1;
                // The scrip code must be numeric. Otherwise int.Parse throws, the catch logs it,
                // and the form fields are left as they were.
                this.objMaster.Token = int.Parse(obj.ScripCode1);
                this.objMaster.Depth = obj.Scrip1Depth;
                // Both option lists are cleared so that they reflect only this scrip.
                this.cmbexecutiontype.Items.Clear();
                this.cmbinvestype.Items.Clear();
                // Each branch reads LotSize from the scrip master of the type it casts to.
                // Execution types are Market and Limit, except that a nonzero StrikePrice allows
                // Limit only. The product type is Delivery only, except in the final branch, which
                // also offers Intraday and uses a lot size of 1.
                if (this.objMaster.Exchange == "MCX" || this.objMaster.Exchange == "NCDEX")
                {
                    global::Pelralix.TradeTiger.Global.CommScripMaster commScripMaster = (CommScripMaster)Utility.GetScripMasterBySecurity(this.objMaster.Exchange, this.objMaster.Token.ToString());
                    this.objMaster.LotSize = Convert.ToInt32(commScripMaster.LotSize);
                    int delOrder = this.cmbexecutiontype.Items.Add("Market");
                    int intradayOrder = this.cmbexecutiontype.Items.Add("Limit");
                    int intraday = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                    // These labels show the lot size followed by the trading unit. The label block
                    // further down skips these exchanges, so this text stays.
                    this.lblStgyLotSizeInOrderQty.Content = string.Concat(this.objMaster.LotSize.ToString(), " ", commScripMaster.TradingUnit);
                    this.lblStgyLotSizeInValue.Content = string.Concat(this.objMaster.LotSize.ToString(), " ", commScripMaster.TradingUnit);
                }
                else if (this.objMaster.Exchange == "NSEFO" || this.objMaster.Exchange == "BSEFO")
                {
                    global::Pelralix.TradeTiger.Global.DerScripMaster derScripMaster = (DerScripMaster)Utility.GetScripMasterBySecurity(this.objMaster.Exchange, this.objMaster.Token.ToString());
                    this.objMaster.LotSize = Convert.ToInt32(derScripMaster.LotSize);
                    // A zero StrikePrice offers Market and Limit; any other strike offers Limit
                    // alone.
                    if (derScripMaster.StrikePrice == 0)
                    {
                        int delOrder = this.cmbexecutiontype.Items.Add("Market");
                        int delOrder_Expiry = this.cmbexecutiontype.Items.Add("Limit");
                    }
                    else
                    {
                        int delOrder_Expiry = this.cmbexecutiontype.Items.Add("Limit");
                    }

                    int intraday = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                }
                else if (this.objMaster.Exchange == "MCXSX" || this.objMaster.Exchange == "USE")
                {
                    global::Pelralix.TradeTiger.Global.CurrencyScripMaster currencyScripmaster = (CurrencyScripMaster)Utility.GetScripMasterBySecurity(this.objMaster.Exchange, this.objMaster.Token.ToString());
                    this.objMaster.LotSize = Convert.ToInt32(currencyScripmaster.LotSize);
                    if (currencyScripmaster.StrikePrice == 0)
                    {
                        int delOrder = this.cmbexecutiontype.Items.Add("Market");
                        int delOrder_Expiry = this.cmbexecutiontype.Items.Add("Limit");
                    }
                    else
                    {
                        int delOrder_Expiry = this.cmbexecutiontype.Items.Add("Limit");
                    }

                    int intraday = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                }
                else
                {
                    // Exchanges not named in the branches above use a lot size of 1 and offer both
                    // product types.
                    this.objMaster.LotSize = 1;
                    int delOrder = this.cmbexecutiontype.Items.Add("Market");
                    int delOrder_Expiry = this.cmbexecutiontype.Items.Add("Limit");
                    int delOrder2 = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                    int intraday = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Intraday);
                }

                // The first execution type becomes the default, which is Market whenever that
                // option was added.
                this.cmbexecutiontype.SelectedIndex = 0;
                this.txtScripNm.Text = obj.ScripName1;
                // Values are reset for the new scrip. The quantities start at 1 lot, so the
                // quantity checks in Validtion pass without any edit.
                this.txtsqoffdiffvalue.Text = "0";
                this.txtstploss.Text = "0";
                this.txtOrdTol.Text = "0";
                this.txtmaxqty.Text = "1";
                this.txtOrderQty.Text = "1";
                // The exchanges that set unit labels above are skipped. The one exchange tested
                // next shows oldQty, which is 0, and every other exchange shows LotSize.
                if (this.objMaster.Exchange != "MCX")
                {
                    if (this.objMaster.Exchange != "NCDEX")
                    {
                        if (this.objMaster.Exchange == "MCXSX")
                        {
                            this.lblStgyLotSizeInOrderQty.Content = oldQty;
                            this.lblStgyLotSizeInValue.Content = oldQty;
                        }
                        else
                        {
                            this.lblStgyLotSizeInOrderQty.Content = this.objMaster.LotSize;
                            this.lblStgyLotSizeInValue.Content = this.objMaster.LotSize;
                        }
                    }
                }

                // The texts are blanked first; the SelectedIndex assignments below then re-select
                // the first item in most of these combos.
                this.cmbStrategyType.Text = string.Empty;
                this.cmbinvestype.Text = string.Empty;
                this.cmbCustomer.Text = string.Empty;
                this.cmbsqoffby.Text = string.Empty;
                this.cmbstpby.Text = string.Empty;
                this.txtstgyname.Text = string.Empty;
                this.chkbxSqoffallow.IsChecked = false;
                this.chkbxstoplossallow.IsChecked = false;
                // The label wording switches for the two exchange strings assigned from the
                // short-name mapping at the top of this method.
                if (this.objMaster.Exchange == "BSECurrency" || this.objMaster.Exchange == "NSECurrency")
                {
                    this.lblExitOrderQty.Content = "Lotsize";
                    this.lblStpQty.Content = "Lotsize";
                }
                else
                {
                    this.lblExitOrderQty.Content = "Order Quantity";
                    this.lblStpQty.Content = "Order Quantity";
                }

                // A customer is chosen automatically only when the client list is empty, where the
                // own-login entry is the only item. Otherwise the box stays blank, and Validtion
                // makes the user pick one.
                List<AdminUserInfo> clientList = UserInfo.ClientList;
                lock (clientList)
                {
                    if (UserInfo.ClientList.Count == 0)
                    {
                        this.cmbCustomer.SelectedIndex = 0;
                    }
                }

                this.cmbdepth.SelectedIndex = 0;
                this.cmbStrategyType.SelectedIndex = 0;
                this.cmbinvestype.SelectedIndex = 0;
                this.cmbsqoffby.SelectedIndex = 0;
                this.cmbstpby.SelectedIndex = 0;
                // Focus goes to the strategy name, which is the next field Validtion requires.
                bool focusControl = this.txtstgyname.Focus();
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Edit strategy.
        /// </summary>
        /// <param name="objstratgy">The objstratgy.</param>
        public void EditStrategy(CAmiStrategyMaster objstratgy)
        {
            try
            {
                // Sets how many decimals are shown for the square-off and stop-loss values. For
                // example, 1.5 is shown as "1.50" normally, and as "1.5000" for the exchange
                // tested here or when NewOrderby is 2.
                string stepvalue = string.Empty;
                // From here on the form edits the passed-in object, and the save handler writes
                // its changes into that same object.
                this.objMaster = objstratgy;
                if (objstratgy.Exchange != "MCXSX")
                {
                    if (objstratgy.NewOrderby != 2)
                    {
                        stepvalue = "0.00";
                    }
                    else
                    {
                        stepvalue = "0.0000";
                    }
                }
                else
                {
                    stepvalue = "0.0000";
                }

                // The options are built only when the combo is empty, so options left by an
                // earlier getvalue call are kept. LotSize is also set only on this path.
                if (this.cmbexecutiontype.Items.Count == 0)
                {
                    if (this.objMaster.Exchange == "MCX" || this.objMaster.Exchange == "NCDEX")
                    {
                        CommScripMaster commScripMaster = (CommScripMaster)Utility.GetScripMasterBySecurity(this.objMaster.Exchange, this.objMaster.Token.ToString());
                        this.objMaster.LotSize = Convert.ToInt32(commScripMaster.LotSize);
                        int delIndex = this.cmbexecutiontype.Items.Add("Market");
                        int intraday = this.cmbexecutiontype.Items.Add("Limit");
                    }
                    else if (this.objMaster.Exchange == "NSEFO" || this.objMaster.Exchange == "BSEFO")
                    {
                        DerScripMaster derScripmaster = (DerScripMaster)Utility.GetScripMasterBySecurity(this.objMaster.Exchange, this.objMaster.Token.ToString());
                        this.objMaster.LotSize = Convert.ToInt32(derScripmaster.LotSize);
                        // As in getvalue, a zero strike offers Market and Limit, and a nonzero
                        // strike offers Limit alone.
                        if (derScripmaster.StrikePrice == 0)
                        {
                            int delIndex = this.cmbexecutiontype.Items.Add("Market");
                            int intraday = this.cmbexecutiontype.Items.Add("Limit");
                        }
                        else
                        {
                            int intraday = this.cmbexecutiontype.Items.Add("Limit");
                        }
                    }
                    else if (this.objMaster.Exchange == "MCXSX" || this.objMaster.Exchange == "USE")
                    {
                        // This branch reads the lot size and strike price through a DerScripMaster
                        // cast.
                        DerScripMaster derScripmaster = (DerScripMaster)Utility.GetScripMasterBySecurity(this.objMaster.Exchange, this.objMaster.Token.ToString());
                        this.objMaster.LotSize = Convert.ToInt32(derScripmaster.LotSize);
                        if (derScripmaster.StrikePrice == 0)
                        {
                            int delIndex = this.cmbexecutiontype.Items.Add("Market");
                            int intraday = this.cmbexecutiontype.Items.Add("Limit");
                        }
                        else
                        {
                            int intraday = this.cmbexecutiontype.Items.Add("Limit");
                        }
                    }
                    else
                    {
                        // Exchanges not named in the branches above use a lot size of 1.
                        this.objMaster.LotSize = 1;
                        int delIndex = this.cmbexecutiontype.Items.Add("Market");
                        int intraday = this.cmbexecutiontype.Items.Add("Limit");
                    }
                }

                // The product options follow the same per-exchange rule as in getvalue: Delivery
                // only, with Intraday added only in the final branch.
                if (this.cmbinvestype.Items.Count == 0)
                {
                    if (this.objMaster.Exchange == "MCX" || this.objMaster.Exchange == "NCDEX")
                    {
                        int delOrder = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                    }
                    else if (this.objMaster.Exchange == "NSEFO" || this.objMaster.Exchange == "BSEFO")
                    {
                        int delOrder = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                    }
                    else if (this.objMaster.Exchange == "MCXSX" || this.objMaster.Exchange == "USE")
                    {
                        int delOrder = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                    }
                    else
                    {
                        int delOrder = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                        int intraday = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Intraday);
                    }
                }

                // modifyMode is set before EnableDisable runs so that the identity fields lock
                // while the rest stay editable.
                this.modifyMode = true;
                this.EnableDisable();
                this.txtScripNm.Text = objstratgy.ScripName;
                this.txtsqoffdiffvalue.Text = objstratgy.SqOffValue.ToString(stepvalue);
                this.txtstploss.Text = objstratgy.StoplossValue.ToString(stepvalue);
                this.txtOrdTol.Text = objstratgy.OrderTol.ToString();
                // Stored units are converted back to lots, for example 150 / 50 shows 3. Integer
                // division drops any remainder, so 160 / 50 also shows 3. A LotSize of 0 throws
                // DivideByZeroException; the catch logs it and the remaining fields are not
                // filled.
                this.txtmaxqty.Text = Convert.ToString(objstratgy.MaxQuantity / objstratgy.LotSize);
                this.txtOrderQty.Text = Convert.ToString(objstratgy.OrderQuantity / objstratgy.LotSize);
                this.cmbdepth.Text = objstratgy.Depth.ToString();
                this.txtstgyname.Text = objstratgy.StgyName;
                this.chkbxNewOrder.IsChecked = objstratgy.isNewOrderAllowed;
                this.chkbxSqoffallow.IsChecked = objstratgy.isSqOffAllowed;
                this.chkbxstoplossallow.IsChecked = objstratgy.isStoplossAllowed;
                this.cmbModel.SelectedItem = objstratgy.AmiBrokerModel.ToString();
                this.cmbStrategyType.Text = objstratgy.StrategyType.ToString();
                this.cmbCustomer.Text = objstratgy.customer;
                // The execution type is chosen by matching its text against the combo items.
                this.cmbexecutiontype.SelectedValue = objstratgy.ExecutionType.ToString();
                // An intraday record needs the Intraday option at index 1. If only one option is
                // present, the list is rebuilt with both options before index 1 is selected.
                // Records that are not intraday select index 0.
                if (objstratgy.IsIntraday == true)
                {
                    if (this.cmbinvestype.Items.Count == 1)
                    {
                        this.cmbinvestype.Items.Clear();
                        int delOrder = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Delivery_Order);
                        int intraday = this.cmbinvestype.Items.Add(AmiBrokerConstants.MDOrderType.Intraday);
                        this.cmbinvestype.SelectedIndex = 1;
                    }
                    else if (this.cmbinvestype.Items.Count == 2)
                    {
                        this.cmbinvestype.SelectedIndex = 1;
                    }
                }
                else
                {
                    this.cmbinvestype.SelectedIndex = 0;
                }

                this.checkboxTakeNewOrderOnSquareoff.IsChecked = objstratgy.TakeNewOrderOnSquareoff;
                this.cmbsqoffby.Text = objstratgy.Sqoffby;
                this.cmbstpby.Text = objstratgy.Stoplossby;
                this.txtExistqty.Text = objstratgy.ExistingQty.ToString();
                // The stored average is scaled for display. For example, 12345 is shown as 1.2345
                // with the 0.0001 factor, or as 123.45 with the 0.01 factor. A value of 0 is shown
                // as 0.
                if (objstratgy.Exchange == "MCXSX" || objstratgy.NewOrderby == 2)
                {
                    double expQty = 0;
                    if (objstratgy.AvgPrice != 0)
                    {
                        expQty = (double)objstratgy.AvgPrice * 0.0001;
                    }

                    this.txtavg.Text = expQty.ToString();
                }
                else
                {
                    double expQty = 0;
                    if (objstratgy.AvgPrice != 0)
                    {
                        expQty = (double)objstratgy.AvgPrice * 0.01;
                    }

                    this.txtavg.Text = expQty.ToString();
                }

                this.txtblockqty.Text = objstratgy.BlockedQty.ToString();
                this.txtPendingQty.Text = objstratgy.PendingQty.ToString();
                // The lot-size labels show the bare number here, without the trading unit that
                // getvalue adds for some exchanges.
                this.lblStgyLotSizeInOrderQty.Content = objstratgy.LotSize;
                this.lblStgyLotSizeInValue.Content = objstratgy.LotSize;
                // The radio buttons are set from the stored trade type.
                if (objstratgy.TradeType == AmiBrokerConstants.TradeType.LiveTrade)
                {
                    this.RdioBtnLiveTrade.IsChecked = true;
                }
                else
                {
                    this.RdioBtnPaperTrade.IsChecked = true;
                }

                // Uses the same label wording rule as getvalue.
                if (objstratgy.Exchange == "BSECurrency" || objstratgy.Exchange == "NSECurrency")
                {
                    this.lblExitOrderQty.Content = "Lotsize";
                    this.lblStpQty.Content = "Lotsize";
                }
                else
                {
                    this.lblExitOrderQty.Content = "Order Quantity";
                    this.lblStpQty.Content = "Order Quantity";
                }
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Methoid for enabledisable.
        /// </summary>
        public void EnableDisable()
        {
            // Modify mode locks the fields that identify the record: customer, name, scrip, model,
            // strategy type, execution type, scrip button, the buy/sell panel and the product
            // type. Quantities, limits and position fields stay editable in both modes.
            if (this.modifyMode == true)
            {
                this.cmbCustomer.IsEnabled = false;
                this.txtstgyname.IsReadOnly = true;
                this.txtScripNm.IsReadOnly = true;
                this.cmbModel.IsEnabled = false;
                this.cmbStrategyType.IsEnabled = false;
                this.cmbexecutiontype.IsEnabled = false;
                this.btnstgywatch.IsEnabled = false;
                this.stackpanelbstype.IsEnabled = false;
                this.cmbinvestype.IsEnabled = false;
            }
            else
            {
                this.cmbCustomer.IsEnabled = true;
                this.txtstgyname.IsReadOnly = false;
                this.txtScripNm.IsReadOnly = false;
                this.cmbModel.IsEnabled = true;
                this.cmbStrategyType.IsEnabled = true;
                this.cmbexecutiontype.IsEnabled = true;
                this.btnstgywatch.IsEnabled = true;
                this.stackpanelbstype.IsEnabled = true;
                this.cmbinvestype.IsEnabled = true;
            }
        }

        /// <summary>
        /// Method ApplyTheme implemented.
        /// </summary>
        /// <param name="themeData"> ApplyTheme.</param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing before adding keeps exactly one merged theme dictionary, so the
                // previous theme's resources are dropped.
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }
    
        /// <summary>
        /// Method btnClose_Click implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The close event is raised only if someone has subscribed to it.
                if (this.OnCloseStgySetting != null)
                {
                    this.OnCloseStgySetting();
                }

                // Leaves the form in add mode with default values. The enabled state of the fields
                // changes only when EnableDisable next runs.
                this.modifyMode = false;
                this.loadInitialdata();
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method loadInitialdata implemented.
        /// </summary>
        public void loadInitialdata()
        {
            // Sets the default values for every field. The quantities start at "0", which
            // Validtion rejects until getvalue sets them to 1 lot. New orders are allowed and live
            // trading is selected by default.
            this.txtstgyname.Text = string.Empty;
            this.cmbCustomer.SelectedIndex = 0;
            this.txtsqoffdiffvalue.Text = "0";
            this.txtstploss.Text = "0";
            this.txtstgyname.Text = string.Empty;
            this.txtScripNm.Text = string.Empty;
            this.txtmaxqty.Text = "0";
            this.txtOrderQty.Text = "0";
            this.chkbxNewOrder.IsChecked = true;
            this.chkbxSqoffallow.IsChecked = false;
            this.chkbxstoplossallow.IsChecked = false;
            this.cmbsqoffby.SelectedIndex = 0;
            this.cmbstpby.SelectedIndex = 0;
            this.cmbStrategyType.SelectedIndex = 0;
            this.cmbinvestype.SelectedIndex = 0;
            this.cmbexecutiontype.SelectedIndex = 0;
            this.txtOrdTol.Text = "0";
            this.cmbModel.SelectedIndex = 0;
            this.txtavg.Text = "0";
            this.txtExistqty.Text = "0";
            this.txtblockqty.Text = "0";
            this.txtPendingQty.Text = "0";
            this.RdioBtnLiveTrade.IsChecked = true;
            // The take-new-order checkbox is re-enabled, but its checked state is left as it was.
            this.checkboxTakeNewOrderOnSquareoff.IsEnabled = true;
        }

        /// <summary>
        /// Method NumericValidation implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void NumericValidation(object sender, KeyEventArgs e)
        {
            try
            {
                // This handler can be shared by any TextBox. A sender that is not a TextBox
                // returns without any check.
                var txtBox = sender as TextBox;
                if (txtBox == null)
                {
                    return;
                }

                bool IsnumericOnly = true;
                if (txtBox.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Utility.NumericCheck receives the box and the key event and decides whether to
                // accept the key.
                Utility.NumericCheck(txtBox, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtOrderQty_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtOrderQty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtOrderQty.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // The key check for the order quantity box is done by Utility.NumericCheck before
                // the key reaches the box.
                Utility.NumericCheck(this.txtOrderQty, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtmaxqty_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtmaxqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtmaxqty.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Max quantity keys are checked the same way by Utility.NumericCheck.
                Utility.NumericCheck(this.txtmaxqty, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtsqoffdiffvalue_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtsqoffdiffvalue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtsqoffdiffvalue.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Square-off value keys are checked by Utility.NumericCheck.
                Utility.NumericCheck(this.txtsqoffdiffvalue, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtstploss_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtstploss_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtstploss.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Stop-loss value keys are checked by Utility.NumericCheck.
                Utility.NumericCheck(this.txtstploss, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtavg_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtavg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtavg.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Average price keys are checked by Utility.NumericCheck.
                Utility.NumericCheck(this.txtavg, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtExistqty_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtExistqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtExistqty.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Existing quantity keys are checked by Utility.NumericCheck. The save handler
                // reads this value with int.Parse and uses its sign to set the direction.
                Utility.NumericCheck(this.txtExistqty, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtblockqty_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtblockqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtblockqty.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Blocked quantity keys are checked by Utility.NumericCheck. The save handler
                // stores the absolute value of this box.
                Utility.NumericCheck(this.txtblockqty, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtOrdTol_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtOrdTol_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtOrdTol.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Tolerance keys are checked by Utility.NumericCheck. Validtion separately
                // requires the value to be a multiple of 0.05.
                Utility.NumericCheck(this.txtOrdTol, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method btnstgywatch_Click implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void btnstgywatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                StgyMarketWatchItem objMktwtn = new StgyMarketWatchItem();
                // Finds the items whose scrip name matches the box text. Each match overwrites the
                // fields, so the last match wins, and with no match the fields stay unset. A null
                // StgyAddItems throws and is logged.
                using (IEnumerator<MarketWatchItem> enumarator = this.StgyAddItems.Values.Where(cate => cate.ScripName == this.txtScripNm.Text).GetEnumerator())
                {
                    while (enumarator.MoveNext())
                    {
                        MarketWatchItem item = enumarator.Current;
                        objMktwtn.Exchange1 = item.Exchange;
                        objMktwtn.ExchangeShortName1 = item.ExchangeShortName;
                        objMktwtn.ScripName1 = item.ScripName;
                        objMktwtn.ScripCode1 = item.ScripCode;
                    }
                }

                objMktwtn.OrderQuantity = 1;
                objMktwtn.isActive = false;
                // The depth is read from the combo text, so an empty depth throws and is logged.
                objMktwtn.Scrip1Depth = int.Parse(this.cmbdepth.Text);
                objMktwtn.MaxQuantity = 1;
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method LoadScrip implemented.
        /// </summary>
        /// <param name="exchange"> exchange.</param>
        /// <param name="dicScrip">dicScrip .</param>
        public void LoadScrip(string exchange, object dicScrip)
        {
            try
            {
                // Starts a fresh master for a new record. EnableDisable applies whatever
                // modifyMode currently holds, which is false after a save, a close or an unload.
                this.objMaster = new CAmiStrategyMaster();
                this.EnableDisable();
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method UserControl_Unloaded implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing the control from the tree drops any pending edit back to add mode.
            this.modifyMode = false;
        }

        /// <summary>
        /// Method cmbexecutiontype_SelectionChanged implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void cmbexecutiontype_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The cast makes this a reference comparison. It matches because the "Market"
                // items are added from the same string literal, which the runtime interns. When
                // Market is selected the depth combo is disabled; otherwise it is enabled.
                if (this.cmbexecutiontype.SelectedItem == (object)"Market")
                {
                    this.cmbdepth.IsEnabled = false;
                }
                else
                {
                    this.cmbdepth.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method btnAddScriptControl_Click implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void btnAddScriptControl_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The add-scrip event is raised only when someone has subscribed to it.
                if (this.onAddScriptControl != null)
                {
                    this.onAddScriptControl();
                }
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method EnableDisableTakeNewPositionOnSquareoff implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void EnableDisableTakeNewPositionOnSquareoff(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The take-new-order checkbox is enabled and ticked only for the Any or
                // Alternate_Only strategy types with the OpenNet model. Every other pairing
                // disables and unticks it. Nothing happens while either combo has no selection.
                if (this.cmbModel.SelectedItem != null)
                {
                    if (this.cmbStrategyType.SelectedItem != null)
                    {
                        if (this.cmbStrategyType.SelectedItem != null)
                        {
                            if ((this.cmbStrategyType.SelectedItem.ToString() == AmiBrokerConstants.StrategyType.Any.ToString() || this.cmbStrategyType.SelectedItem.ToString() == AmiBrokerConstants.StrategyType.Alternate_Only.ToString())
                                && this.cmbModel.SelectedItem.ToString() == "OpenNet")
                            {
                                this.checkboxTakeNewOrderOnSquareoff.IsEnabled = true;
                                this.checkboxTakeNewOrderOnSquareoff.IsChecked = true;
                            }
                            else
                            {
                                this.checkboxTakeNewOrderOnSquareoff.IsEnabled = false;
                                this.checkboxTakeNewOrderOnSquareoff.IsChecked = false;
                            }
                        }
                    }
                }

                // When the strategy type combo is the sender, the model choices are rebuilt. The
                // checkbox step above has already run using the model that was selected before
                // this rebuild.
                ComboBox cmb = sender as ComboBox;
                if (cmb != null)
                {
                    if (cmb.Name == "cmbStrategyType")
                    {
                        if (this.cmbStrategyType.SelectedItem != null)
                        {
                            this.cmbModel.Items.Clear();
                            // The two alternate buy-first and sell-first types offer only OpenNet.
                            // All other types offer OpenNet and Reverse.
                            if (this.cmbStrategyType.SelectedItem.ToString() == AmiBrokerConstants.StrategyType.Alternate_Buy_First.ToString() || this.cmbStrategyType.SelectedItem.ToString() == AmiBrokerConstants.StrategyType.Alternate_Sell_First.ToString())
                            {
                                int openNettxtIndex = this.cmbModel.Items.Add("OpenNet");
                            }
                            else
                            {
                                int openNettxtIndex = this.cmbModel.Items.Add("OpenNet");
                                int openNettxtIndexopennet = this.cmbModel.Items.Add("Reverse");
                            }

                            this.cmbModel.SelectedIndex = 0; // for open net
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method txtPendingQty_PreviewKeyDown implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void txtPendingQty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool IsnumericOnly = true;
                if (this.txtPendingQty.Text.Contains("."))
                {
                    IsnumericOnly = false;
                }

                // Pending quantity keys are checked by Utility.NumericCheck. The save handler
                // stores the absolute value of this box.
                Utility.NumericCheck(this.txtPendingQty, e);
            }
            catch (Exception ex)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().ToString(), AmiBrokerConstants.ModuleName, ex);
            }
        }

        /// <summary>
        /// Method btnClearAll_Click implemented.
        /// </summary>
        /// <param name="sender"> .</param>
        /// <param name="e">e</param>
        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            // Resets only the four position fields (average, blocked, existing and pending) to 0
            // and leaves the strategy settings untouched. An existing quantity of 0 keeps the
            // record's buy/sell direction on the next save.
            this.txtavg.Text = "0";
            this.txtblockqty.Text = "0";
            this.txtExistqty.Text = "0";
            this.txtPendingQty.Text = "0";
        }
    }
}
