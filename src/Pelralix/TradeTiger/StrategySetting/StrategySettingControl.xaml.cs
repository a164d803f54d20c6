/*
 * Provides a form for creating or editing a strategy that trades two scrips as a pair, and writes
 * its fields into a CStrategyMaster. For a new strategy, LoadScrip creates a fresh objMaster and
 * getvalue fills it from a StgyMarketWatchItem (exchanges, tokens, ratios, lot sizes) before
 * resetting the boxes to defaults. For an edit, EditStrategy points objMaster at the existing
 * strategy, copies it into the boxes and sets isForEdit, which EnableDisable and the save handler
 * both read. Saving runs Validtion, copies every box back into objMaster, stores it in the
 * CStgyHolder registry and its XML and in Allstrategies, then raises OnAddStgySetting and
 * OnCloseStgySetting. The instance state that all of these share is objMaster, isForEdit,
 * StgyAddItems and the static StgyID, and the PreviewKeyDown handlers filter keystrokes through
 * Utility.NumericCheck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.Resources;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// Interaction logic for StrategySettingControl.xaml
    /// </summary>
    public partial class StrategySettingControl : UserControl
    {
       #region Public variable
       
        public string OpenFrom { get; set; }
        /// <summary>
        /// The strategy record the form reads from and writes into. LoadScrip replaces it with a
        /// new instance and EditStrategy makes it the very object being edited, so saving writes
        /// into that object. The save handler checks it for null, but Validtion and getvalue use it
        /// directly and depend on their catch blocks if it is missing.
        /// </summary>
        public CStrategyMaster objMaster = null;
        /// <summary>
        /// Static, so every instance of the control shares it. It is built from the minutes,
        /// seconds and milliseconds of the current time with a trailing zero: at hh:07:05.123 the
        /// text is "07051230", giving 7051230. The largest value is 59599990. EditStrategy
        /// overwrites it with the edited strategy's id, and the save handler reuses it only in edit
        /// mode.
        /// </summary>
        public static long StgyID = Convert.ToInt64(DateTime.Now.ToString("mmssfff") + "0");
       #endregion
        #region Private variable

        private ArrayList alstPlNo = new System.Collections.ArrayList();
        /// <summary>
        /// Scrips the caller has added for this form, keyed by string. Both the save handler and
        /// the strategy-watch button look entries up by ScripName against the two scrip boxes, and
        /// Close clears the dictionary.
        /// </summary>
        public Dictionary<string, MarketWatchItem> StgyAddItems;
        private bool isStrategiesUpdated = false;
        /// <summary>
        /// True between EditStrategy and the next save, Close or Unloaded. It chooses between a new
        /// id and an XML insert, or the reused id and an update, and it also controls locking in
        /// EnableDisable and the duplicate-name check.
        /// </summary>
        private bool isForEdit = false;
        /// <summary>
        /// Active flag of the strategy being edited, kept so that an edit save does not reset it.
        /// New strategies are always saved inactive.
        /// </summary>
        private bool isStgyActive = false;

        /// <summary>
        /// Maps each LoginID shown in the customer box to the UserName (or to the LoginID itself
        /// when there is no client list). SetCustomerList fills it and the save handler reads it to
        /// set customerid.
        /// </summary>
        Dictionary<string, string> customers = new Dictionary<string, string>();
        public int txt11txt22 = 0;
        /// <summary>
        /// Matches one or more characters that are neither a digit nor a dot. NumericValidator
        /// tests the would-be text against it.
        /// </summary>
        private static Regex _regex = new Regex("[^0-9.]+");
        #endregion
        #region Delegate and event
        public delegate void OnCloseStgySettingHandler();
        /// <summary>
        /// Raised by the save handler after a successful save and by the Close button, in both
        /// cases only when a handler is attached.
        /// </summary>
        public event OnCloseStgySettingHandler OnCloseStgySetting;
        public delegate void onLoadAddScripHandler(object sender);
        public event onLoadAddScripHandler OnLoadAddScrip;
        public delegate void OnAddStgySettingHandler(string sender, List<CStrategyMaster> e);
        /// <summary>
        /// Carries this.ToString() as the sender and the list of strategies produced during a save.
        /// </summary>
        public event OnAddStgySettingHandler OnAddStgySetting;
        public delegate void OnAddHandlerFromStgyMktwt(StgyMarketWatchItem e);
        /// <summary>
        /// Raised by the strategy-watch button with a StgyMarketWatchItem built from the two chosen
        /// scrips.
        /// </summary>
        public event OnAddHandlerFromStgyMktwt OnAddFromStgyMktwt;
        private void FireOnAddFromStgyMktwt(StgyMarketWatchItem e)
        {
            // The null check lets the button work when no handler is attached.
            if (OnAddFromStgyMktwt != null)
            OnAddFromStgyMktwt(e);
        }

        #endregion

        /// <summary>
        /// Fills the fixed option lists. Later code relies on their positions: in the execution
        /// list index 1 is "Multiple", and in the sq-off and stop-loss lists index 0 is Amount,
        /// index 1 is Ticks and index 2 is Percentage.
        /// </summary>
        public StrategySettingControl()
        {
            InitializeComponent();
            StgyAddItems = new Dictionary<string, MarketWatchItem>();
            cmborderType.Items.Add("CNC");
            cmborderType.Items.Add("Intraday");
            cmborderType.Items.Add("MTF");
            cmborderType.Items.Add("NRML");
            cmborderType.SelectedIndex = 0;
            // Depth choices run from 1 to 5. Neither depth list gets a default here, and getvalue
            // later selects "1" for both.
            cmbDepth1.Items.Add("1");
            cmbDepth1.Items.Add("2");
            cmbDepth1.Items.Add("3");
            cmbDepth1.Items.Add("4");
            cmbDepth1.Items.Add("5");
            cmbDepth2.Items.Add("1");
            cmbDepth2.Items.Add("2");
            cmbDepth2.Items.Add("3");
            cmbDepth2.Items.Add("4");
            cmbDepth2.Items.Add("5");
            // The difference list is filled before the sq-off and stop-loss lists, and each of the
            // three then starts at its first item, Amount.
            cmbdiffby.Items.Add("Amount");
            cmbdiffby.Items.Add("Percentage");
            cmbdiffby.SelectedIndex = 0;
            cmbsqoffdiffby.Items.Add("Amount");
            cmbsqoffdiffby.Items.Add("Ticks");
            cmbsqoffdiffby.Items.Add("Percentage");
            cmbsqoffdiffby.SelectedIndex = 0;
            // No default execution type is set here. getvalue selects index 1, "Multiple", when a
            // new scrip pair is loaded.
            cmbexecutiontype.Items.Add("Sequential");
            cmbexecutiontype.Items.Add("Multiple");
            cmbstoploss.Items.Add("Amount");
            cmbstoploss.Items.Add("Ticks");
            cmbstoploss.Items.Add("Percentage");
            cmbstoploss.SelectedIndex = 0;
            Utility.UpdateObjBinding(this);
        }
        #region Public function

        /// <summary>
        /// load customer list
        /// </summary>
        public void SetCustomerList()
        {
            // Rebuilds the customer box from UserInfo.ClientList, adding each client's LoginID and
            // recording LoginID to UserName in customers. An exception is logged and the method
            // returns quietly.
            try
            {
                // Holds the client list's lock while it is enumerated, so that other code locking
                // the same list cannot change it mid-loop.
                lock (UserInfo.ClientList)
                {
                    cmbcustmer.Items.Clear();
                    
                        // An empty client list means the user trades only for themselves, so their
                        // own LoginID becomes the only entry and maps to itself.
                        if (UserInfo.ClientList.Count > 0)
                        {
                            foreach (AdminUserInfo _user in UserInfo.ClientList)
                            {
                                try
                                {
                                    // The item is added to the box before the dictionary. A
                                    // LoginID that is already a key makes customers.Add throw
                                    // after the box entry exists; the inner catch logs this and
                                    // the loop moves on to the next client.
                                    int iIndex_cust = cmbcustmer.Items.Add(_user.LoginID);
                                    customers.Add(_user.LoginID, _user.UserName);
                                }
                                catch (Exception ex)
                                {
                                    CLogger.LogError("Error..", ex);
                                }
                            }
                        }
                        else
                        {
                            int iIndex_cust = cmbcustmer.Items.Add(UserInfo.LoginID);
                            customers.Add(UserInfo.LoginID, UserInfo.LoginID);
                        }
                    // Preselects the first entry so that the customer box is not empty for
                    // validation.
                    cmbcustmer.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }

        
        
        #endregion

        #region Public Event

        /// <summary>
        /// Produces a new strategy id with the same minutes-seconds-milliseconds formula as StgyID,
        /// for example hh:41:09.007 gives 41090070. It returns 0 only if the conversion throws. Two
        /// calls in the same millisecond get the same id.
        /// </summary>
        public long GetStgyID()
        {
            long lStgyID = 0;
            try
            {
                lStgyID = Convert.ToInt64(DateTime.Now.ToString("mmssfff") + "0");
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
            return lStgyID;
        }
        #endregion
        #region EVENTS
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// save
        /// </summary>
        private void btnSaveStgy_Click(object sender, RoutedEventArgs e)
        {
            // Saves the form. If Validtion passes and objMaster exists, it copies every field into
            // objMaster, upserts it in the registry, inserts or updates its XML and the
            // Allstrategies view, raises the events and leaves edit mode. An exception anywhere is
            // logged, and any steps after it are skipped.
            try
            {
                // Validtion shows its own message for the first failing rule, so a false result
                // simply ends the save.
                if (Validtion() == true)
                {
                    // This list is sent with OnAddStgySetting after objMaster has been appended to
                    // it.
                    var alStDetls = CStrategyHelper.GetDatafromGrid();
                    if (objMaster != null)
                    {
                        objMaster.customer = cmbcustmer.Text;
                        // customers maps the selected LoginID to a name, and that name is parsed
                        // as an integer here. A customer text that is not a key throws
                        // KeyNotFoundException, and a non-numeric value throws FormatException.
                        // Either one ends the save in the catch with objMaster only partly
                        // written.
                        objMaster.customerid = Convert.ToInt32(customers[objMaster.customer]);

                        // The exchange and token come from the StgyAddItems entry whose name
                        // matches the scrip box. With no match, the values set earlier by getvalue
                        // or EditStrategy remain; with several matches, the last one enumerated
                        // wins.
                        var dt = StgyAddItems.Values.Where(x => x.ScripName == txt1.Text);

                        foreach (var ax in dt)
                        {
                            objMaster.Scrip1Exchange = ax.Exchange;
                            objMaster.Token1 = Convert.ToInt32(ax.Token);
                        }

                        var dt1 = StgyAddItems.Values.Where(x => x.ScripName == txt2.Text);

                        foreach (var ax in dt1)
                        {
                            objMaster.Scrip2Exchange = ax.Exchange;
                            objMaster.Token2 = Convert.ToInt32(ax.Token);
                        }

                        // The name is trimmed before it is stored, but the duplicate-name check in
                        // Validtion compares the untrimmed box text.
                        objMaster.StgyName = txtstgyname.Text.Trim();
                        // A new strategy gets a fresh id and starts inactive. An edit reuses the
                        // static StgyID and the active flag that EditStrategy captured, so the
                        // registry and XML update the same record.
                        if (!isForEdit)
                        {
                            objMaster.StgyMasterId = GetStgyID();
                            objMaster.isActive = false;
                        }
                        else
                        {
                            objMaster.StgyMasterId = StgyID;
                            objMaster.isActive = isStgyActive;
                        }
                        objMaster.ScripName1 = txt1.Text;
                        objMaster.ScripName2 = txt2.Text;
                        // Blank quantity boxes become 0, and any other text must parse as an
                        // integer or the save stops in the catch.
                        objMaster.Scrip1Maxqty = string.IsNullOrEmpty(txtscrip1maxqty.Text) ? 0 : Convert.ToInt32(txtscrip1maxqty.Text);
                        objMaster.Scrip2Maxqty = string.IsNullOrEmpty(txtscrip2maxqty.Text) ? 0 : Convert.ToInt32(txtscrip2maxqty.Text);
                        // The depth combo text must be numeric. Validtion only rejects the text
                        // "0", so an empty depth makes Convert.ToInt32 throw here.
                        objMaster.Scrip1Depth = Convert.ToInt32(cmbDepth1.Text);
                        objMaster.Scrip2Depth = Convert.ToInt32(cmbDepth2.Text);
                        objMaster.OrderType = cmborderType.Text;
                        // The minimum quantities are read only for "Multiple". For other execution
                        // types the min fields keep whatever objMaster held before, and a text
                        // matching none of the three leaves ExecutionType unchanged.
                        if (cmbexecutiontype.Text == "Regular")objMaster.ExecutionType=(int)ExecutionType.REGULAR; 
                        else if (cmbexecutiontype.Text == "Sequential")objMaster.ExecutionType = (int)ExecutionType.SEQUENTIAL;
                        else if (cmbexecutiontype.Text == "Multiple")
                        { objMaster.ExecutionType = (int)ExecutionType.MULTIPLE; objMaster.Scrip1MinQty = Convert.ToInt32(txtMinqty1.Text); objMaster.Scrip2MinQty = Convert.ToInt32(txtMinqty2.Text); }                        
                        // IsChecked is a nullable bool. Convert.ToBoolean turns an indeterminate
                        // (null) state into false.
                        objMaster.isNewOrderAllowed = Convert.ToBoolean((chknewOrder.IsChecked));
                        // A difference-by text that is neither Amount nor Percentage leaves
                        // NewOrderby at its previous value. The same holds for the sq-off and
                        // stop-loss mappings below.
                        if (cmbdiffby.Text == "Amount") objMaster.NewOrderby =(int) StgyValueBy.Amount;
                        else if (cmbdiffby.Text == "Percentage") objMaster.NewOrderby =(int) StgyValueBy.Percentage;
                        // No empty-text fallback here. Validtion requires this value only when new
                        // orders are enabled, so an empty box with the checkbox cleared throws,
                        // and the save stops in the catch.
                        objMaster.NewOrdervalue = Convert.ToDouble(txtdiffValue.Text);
                        objMaster.isSqOffAllowed = Convert.ToBoolean((chksqoffdiffvalue.IsChecked));
                        if (cmbsqoffdiffby.Text == "Amount") objMaster.Sqoffby = (int)StgyValueBy.Amount;
                        else if (cmbsqoffdiffby.Text == "Percentage") objMaster.Sqoffby =(int) StgyValueBy.Percentage;
                        else if (cmbsqoffdiffby.Text == "Ticks") objMaster.Sqoffby = (int)StgyValueBy.Ticks;
                        objMaster.SqOffValue = Convert.ToDouble(txtsqoffdiffvalue.Text);
                        
                        objMaster.isStoplossAllowed = Convert.ToBoolean((chkstoploss.IsChecked));
                        if (cmbstoploss.Text == "Amount") objMaster.Stoplossby =(int) StgyValueBy.Amount;
                        else if (cmbstoploss.Text == "Percentage") objMaster.Stoplossby =(int)StgyValueBy.Percentage;
                        else if (cmbstoploss.Text == "Ticks") objMaster.Stoplossby = (int)StgyValueBy.Ticks;
                        objMaster.StoplossValue = Convert.ToDouble(txtstploss.Text);
                        // Average prices use single precision, and a blank box stores 0.
                        objMaster.Scrip1AvgPrice = string.IsNullOrEmpty(txtscrip1avg.Text) ? 0 : Convert.ToSingle(txtscrip1avg.Text);
                        objMaster.Scrip1ExistingQty = string.IsNullOrEmpty(txtscrip1existqty.Text) ? 0 : Convert.ToInt32(txtscrip1existqty.Text);
                        objMaster.Scrip1BlockedQty = string.IsNullOrEmpty(txtscrip1blockqty.Text) ? 0 : Convert.ToInt32(txtscrip1blockqty.Text);
                        objMaster.Scrip1BlockedSqOffQty = string.IsNullOrEmpty(txtscrip1blocksqoffqty.Text) ? 0 : Convert.ToInt32(txtscrip1blocksqoffqty.Text); ;
                        objMaster.Scrip2AvgPrice = string.IsNullOrEmpty(txtscrip2avg.Text) ? 0 : Convert.ToSingle(txtscrip2avg.Text);
                        objMaster.Scrip2ExistingQty = string.IsNullOrEmpty(txtscrip2existqty.Text)  ? 0 : Convert.ToInt32(txtscrip2existqty.Text);
                        objMaster.Scrip2BlockedQty = string.IsNullOrEmpty(txtscrip2blockedqty.Text) ? 0 : Convert.ToInt32(txtscrip2blockedqty.Text);
                        objMaster.Scrip2BlockedSqOffQty = string.IsNullOrEmpty(txtscrip2blockedsqoffqty.Text) ? 0 : Convert.ToInt32(txtscrip2blockedsqoffqty.Text);
                        objMaster.Scrip1OrderTol = string.IsNullOrEmpty(txtOrdTolscrip1.Text) ? 0 : Convert.ToSingle(txtOrdTolscrip1.Text);
                        objMaster.Scrip2OrderTol = string.IsNullOrEmpty(txtordTolscrip2.Text) ? 0 : Convert.ToSingle(txtordTolscrip2.Text);
                        objMaster.Nooftries = string.IsNullOrEmpty(txtnotries.Text) ? 0 : Convert.ToInt32(txtnotries.Text);
                        // Both remarks are cleared on every save, including edits.
                        objMaster.Scrip1Remarks=String.Empty;
                        objMaster.Scrip2Remarks=String.Empty;

                        int RowCount = alstPlNo.IndexOf(objMaster.StgyMasterId);
                        // objMaster goes into the event payload here, before the registry and
                        // storage steps below run.
                        alStDetls.Add(objMaster);

                        // Upsert keyed by StgyMasterId: an edit replaces the entry that has the
                        // reused id, and a new id adds one.
                        if (CStgyHolder.Reference.kStgyidvStrategyMaster.ContainsKey(objMaster.StgyMasterId))
                            CStgyHolder.Reference.kStgyidvStrategyMaster[objMaster.StgyMasterId] = objMaster;
                        else
                            CStgyHolder.Reference.kStgyidvStrategyMaster.Add(objMaster.StgyMasterId, objMaster);
                        // Only a new strategy is appended to the XML and the Allstrategies view.
                        // An edit rewrites the existing record in both places instead.
                        if (!isForEdit)
                        {
                            CStgyHolder.Reference.AddStgyXml(objMaster);
                            Allstrategies.Reference.AddStrategy(objMaster);
                        }
                        else
                        {
                            CStgyHolder.Reference.UpdateXMLRecord(objMaster);
                            Allstrategies.Reference.UpdateStrategy(objMaster);
                        }
                        
                        // Unlike OnCloseStgySetting, this event is raised without a null check, so
                        // a subscriber is needed. With none, the exception lands in the catch and
                        // the close, summary, log and edit-mode reset below do not run.
                        if (alStDetls.Count > 0)
                            OnAddStgySetting(this.ToString(), alStDetls);

                        if (OnCloseStgySetting != null)
                            OnCloseStgySetting();

                        // Runs after the close event, using the objMaster that was just stored.
                        Allstrategies.Reference.GetOrderSummary(objMaster);
                        CLogger.Log(objMaster);
                      
                        // Returns the form to new-strategy mode so that the next save does not
                        // reuse StgyID.
                        isForEdit = false;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }
        /// <summary>
        /// Checks the form in a fixed order and stops at the first rule that fails, showing that
        /// rule's warning and returning false. It returns true only when every rule passes. Any
        /// exception, such as text that will not parse or a null objMaster, is logged and also
        /// gives false, with no message shown.
        /// </summary>
        public bool Validtion()
        {
            try
            {
                
                if (String.IsNullOrEmpty(cmbcustmer.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show("Customer cannot be empty", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (String.IsNullOrEmpty(txtstgyname.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show("Strategy name cannot be empty", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (String.IsNullOrEmpty(txt1.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show("Scrip1 cannot be empty", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (String.IsNullOrEmpty(txt2.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show("Scrip2 cannot be empty", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                // Only an empty box and the exact text "0" are rejected here. A value such as "00"
                // passes this check and is caught by the lot-size check that follows.
                if (String.IsNullOrEmpty(txtscrip1maxqty.Text) || txtscrip1maxqty.Text == "0")
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter scrip1 max qty for trade", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (String.IsNullOrEmpty(txtscrip2maxqty.Text) || txtscrip2maxqty.Text == "0")
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter scrip2 max qty for trade", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                // Only a lower bound is checked. Max quantities of 10 and 2000 give 0.005, which
                // is rejected, while 20 and 2000 give exactly 0.01, which passes. A scrip2 value
                // that does not parse throws into the catch.
                double dVolumeRatio = Convert.ToDouble(txtscrip1maxqty.Text) / Convert.ToDouble(txtscrip2maxqty.Text);
                if(dVolumeRatio < 0.01)
                {
                    CustomMessageBox.CustomMessageBox.Show("Entered Max qty ratio Lower than 1/100", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                // Each max quantity must be a whole number of lots: with a lot size of 25, 75
                // gives remainder 0 and passes, while 80 gives 5 and is rejected. The lot sizes
                // come from getvalue or from the edited strategy.
                if (Convert.ToInt32(txtscrip1maxqty.Text) % objMaster.Scrip1LotSize != 0)
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter scrip1 max qty multiple of lot size", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (Convert.ToInt32(txtscrip2maxqty.Text) % objMaster.Scrip2LotSize != 0)
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter scrip2 max qty multiple of lot size", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                // Only the literal "0" is rejected. The depth lists themselves offer 1 to 5.
                if (cmbDepth1.Text == "0")
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter depth for scrip1", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (cmbDepth2.Text == "0")
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter depth for scrip2", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (String.IsNullOrEmpty(cmborderType.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show("Please select order type for scrip1", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (String.IsNullOrEmpty(cmbexecutiontype.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show("Please select execution type for Strategy", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                // The difference-by type and value are required only when new orders are enabled.
                if (Convert.ToBoolean(chknewOrder.IsChecked))
                {
                    if (cmbdiffby.Text == String.Empty)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please select difference by for new order", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }

                    if (String.IsNullOrEmpty(txtdiffValue.Text))
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please enter difference value for new order", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
                // When sq-off is enabled, its type must be chosen and must fit the difference-by
                // type, and a value must be entered.
                if (Convert.ToBoolean(chksqoffdiffvalue.IsChecked))
                {
                    if (cmbsqoffdiffby.Text == String.Empty)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please select difference by for sq off", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                    else
                    {
                        // With Amount differences a Percentage sq-off is rejected, and with
                        // Percentage differences an Amount sq-off is rejected. Ticks passes in
                        // both cases, and any other difference text skips this pairing check.
                        switch (cmbdiffby.Text)
                        {
                            case "Amount":
                                if (cmbsqoffdiffby.Text == "Percentage")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Your sq off range is greater than difference range", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                break;
                            case "Percentage":
                                if (cmbsqoffdiffby.Text == "Amount")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("'Sqoff by' must be of similar type as 'Difference By'", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                break;
                        }
                    }

                    if (String.IsNullOrEmpty(txtsqoffdiffvalue.Text))
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please enter difference value for sqoff order", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
                // The stop-loss checks follow the same pattern as the sq-off checks, with the same
                // pairing rule against the difference-by type.
                if (Convert.ToBoolean(chkstoploss.IsChecked))
                {
                    if (cmbstoploss.Text == String.Empty)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please select difference by for stoploss order", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                    else
                    {
                        switch (cmbdiffby.Text)
                        {
                            case "Amount":
                                if (cmbstoploss.Text == "Percentage")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("'Stoploss by' must be of similar type as 'Difference By'", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                break;
                            case "Percentage":
                                if (cmbstoploss.Text == "Amount")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("'Stoploss by' must be of similar type as 'Difference By'", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                break;
                        }
                    }

                    if (String.IsNullOrEmpty(txtstploss.Text))
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please enter value for stoploss order", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
                // The tolerance times 100 must be a multiple of 5: "0.15" gives 15 % 5 = 0 and
                // passes, while "0.12" gives 2 and is rejected. Convert.ToInt32 rounds the float
                // remainder, which absorbs tiny float errors. Empty text throws into the catch and
                // returns false with no message.
                if (Convert.ToInt32(Convert.ToSingle(txtOrdTolscrip1.Text) * 100 % 5) != 0)
                {
                    CustomMessageBox.CustomMessageBox.Show("Order Tolerance should be multiple of .05", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (Convert.ToInt32(Convert.ToSingle(txtordTolscrip2.Text) * 100 % 5) != 0)
                {
                    CustomMessageBox.CustomMessageBox.Show("Order Tolerance should be multiple of .05", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (String.IsNullOrEmpty(txtnotries.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show("No of tries cannot be empty", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                
                // Applies to new strategies only. Any stored strategy with exactly the same name,
                // compared case-sensitively, blocks the save, while an edit keeps its own name.
                foreach (var item in CStgyHolder.Reference.kStgyidvStrategyMaster)
                {
                    if (!isForEdit)
                    {
                        if (item.Value.StgyName == txtstgyname.Text)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Strategy name already exist. Please choose different name", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                    }
                }

                // Both sides must hold the same number of ratio units. For example, a scrip1 max
                // of 50 with lot 25 and ratio 1 gives 2, and a scrip2 max of 100 with lot 50 and
                // ratio 1 also gives 2, so the check passes.
                if (Convert.ToInt32(txtscrip2maxqty.Text) / (objMaster.Scrip2LotSize * objMaster.Price2Ratio) != Convert.ToInt32(txtscrip1maxqty.Text) / (objMaster.Scrip1LotSize * objMaster.Price1Ratio))
                {
                    CustomMessageBox.CustomMessageBox.Show("Max qty for " + objMaster.Price1Ratio + ":" + objMaster.Price2Ratio + " ratio is satisfied", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                // For "Multiple" execution, both minimum quantities must be non-zero whole lots
                // and must be in the same lot ratio as the max quantities.
                if (Convert.ToString(cmbexecutiontype.SelectedValue) == "Multiple")
                {
                    if (String.IsNullOrEmpty(txtMinqty1.Text) || txtMinqty1.Text == "0")
                    { CustomMessageBox.CustomMessageBox.Show("Please Enter Minimum Qty ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                    }
                    if (String.IsNullOrEmpty(txtMinqty2.Text) || txtMinqty2.Text == "0")
                    { CustomMessageBox.CustomMessageBox.Show("Please Enter Minimum Qty ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                    }
                    if ( Convert.ToInt32(txtMinqty1.Text) % objMaster.Scrip1LotSize != 0)
                    { CustomMessageBox.CustomMessageBox.Show("Please Enter Min Qty Multiple of Lotsize ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                    if (Convert.ToInt32(txtMinqty2.Text) % objMaster.Scrip2LotSize != 0)
                    { CustomMessageBox.CustomMessageBox.Show("Please Enter Min Qty Multiple of Lotsize ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                    // This is the lot ratio of scrip1 to scrip2. Max 100 on lot 50 is 2 lots and
                    // max 25 on lot 25 is 1 lot, so dvolume1 is 2. Min 100 and 25 give the same 2,
                    // so the check passes.
                    Double dvolume1 = Convert.ToDouble(txtscrip1maxqty.Text) / objMaster.Scrip1LotSize / (Convert.ToDouble(txtscrip2maxqty.Text) / objMaster.Scrip2LotSize);
                    Double dMinvolume1 = Convert.ToDouble(txtMinqty1.Text) / objMaster.Scrip1LotSize / (Convert.ToDouble(txtMinqty2.Text) / objMaster.Scrip2LotSize);
                    // At or below 1 the reciprocals are compared instead, so 1:3 is checked as 3.
                    // Math.Round uses banker's rounding by default, so a ratio of 2.5 rounds to 2.
                    if (dvolume1 > 1)
                    {
                        if (Math.Round(dvolume1, 0) != Math.Round(dMinvolume1, 0))
                        {
                            CustomMessageBox.CustomMessageBox.Show("Please enter min Qty volume ratio " + Math.Round(dvolume1, 0) + ":1 as per max Qty volume ratio", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                    }
                    else
                    {
                        if (Math.Round(1 / dvolume1, 0) != Math.Round(1 / dMinvolume1, 0))
                        {
                            CustomMessageBox.CustomMessageBox.Show("Please enter min Qty volume ratio 1:" + Math.Round(1 / dvolume1, 0), "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                    }
                }
                // Rules on order type and exchange: Intraday is refused when scrip1 is on NSEFO,
                // CNC when scrip2 is on NSEFO, and NRML when either scrip is.
                if (Convert.ToString(cmborderType.SelectedItem) == "Intraday")
                {
                    if (objMaster.Scrip1Exchange == Exchange.NSEFO.ToString())
                    { CustomMessageBox.CustomMessageBox.Show("Order Type Intraday Not Applicable for NSEFO ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
                if (Convert.ToString(cmborderType.SelectedItem) == "CNC")                    
                {
                    if (objMaster.Scrip2Exchange == Exchange.NSEFO.ToString())
                    { CustomMessageBox.CustomMessageBox.Show("Order Type CNC Not Applicable for NSEFO ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
                if (Convert.ToString(cmborderType.SelectedItem) == "NRML")
                {
                    if (objMaster.Scrip1Exchange == Exchange.NSEFO.ToString())
                    { CustomMessageBox.CustomMessageBox.Show("Order Type NRML Not Applicable for NSEFO ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                    if (objMaster.Scrip2Exchange == Exchange.NSEFO.ToString())
                    { CustomMessageBox.CustomMessageBox.Show("Order Type NRML Not Applicable for NSEFO ", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The false return here covers failures such as unparsable numbers or a null
                // objMaster, which no rule above reports.
                CLogger.LogError("Error..", ex);
                return false;
            }
            return true;

        }
        /// <summary>
        /// Loads a newly chosen scrip pair into objMaster and resets the form for a new strategy.
        /// objMaster must already exist, and LoadScrip creates it. An exception is logged, and the
        /// box resets after the failing step are skipped.
        /// </summary>
        public void getvalue(StgyMarketWatchItem obj)
        {
            try
            {
                // Sets the form's isStrategiesUpdated flag.
                isStrategiesUpdated = true;
                objMaster.Scrip1Exchange = obj.Exchange1;
                objMaster.ScripName1 = obj.ScripName1;
                objMaster.Token1 = Convert.ToInt32(obj.ScripCode1);
                objMaster.Scrip1Depth = obj.Scrip1Depth;
                objMaster.Scrip2Exchange = obj.Exchange2;
                objMaster.ScripName2 = obj.ScripName2;
                objMaster.Token2 = Convert.ToInt32(obj.ScripCode2);
                objMaster.Scrip2Depth = obj.Scrip2Depth;
                objMaster.Price1Ratio = obj.Price1ratio;
                objMaster.Price2Ratio = obj.Price2ratio;
                objMaster.IsDiffByRatio = obj.ApplyPr2diff;
                // The lot size is read from the scrip master for the exchange, with each exchange
                // group cast to its own master type. An exchange outside these groups gets a lot
                // size of 1. Scrip2 goes through the same lookup below.
                if (objMaster.Scrip1Exchange == Exchange.NSE.ToString() || objMaster.Scrip1Exchange == Exchange.MCX.ToString())
                {
                    CommScripMaster _objCommScrip = (CommScripMaster)Utility.GetScripMasterBySecurity(objMaster.Scrip1Exchange, objMaster.Token1.ToString());
                    objMaster.Scrip1LotSize = Convert.ToInt32(_objCommScrip.LotSize);
                }
                else if (objMaster.Scrip1Exchange == Exchange.NSEFO.ToString() || objMaster.Scrip1Exchange == Exchange.MCXFO.ToString())
                {
                    DerScripMaster _objDerScrip = (DerScripMaster)Utility.GetScripMasterBySecurity(objMaster.Scrip1Exchange, objMaster.Token1.ToString());
                    objMaster.Scrip1LotSize = Convert.ToInt32(_objDerScrip.LotSize);
                }
                else if (objMaster.Scrip1Exchange == Exchange.NSECDS.ToString() || objMaster.Scrip1Exchange == Exchange.BSECURR.ToString())
                {
                    DerScripMaster _objCurrScrip = (DerScripMaster)Utility.GetScripMasterBySecurity(objMaster.Scrip1Exchange, objMaster.Token1.ToString());
                    objMaster.Scrip1LotSize = Convert.ToInt32(_objCurrScrip.LotSize);
                }
                else
                {
                    objMaster.Scrip1LotSize = 1;

                }
                if (objMaster.Scrip2Exchange == Exchange.NSE.ToString() || objMaster.Scrip2Exchange == Exchange.MCX.ToString())
                {
                    CommScripMaster _objCommScrip1 = (CommScripMaster)Utility.GetScripMasterBySecurity(objMaster.Scrip2Exchange, objMaster.Token2.ToString());
                    objMaster.Scrip2LotSize = Convert.ToInt32(_objCommScrip1.LotSize);
                }
                else if (objMaster.Scrip2Exchange == Exchange.NSEFO.ToString() || objMaster.Scrip2Exchange == Exchange.MCXFO.ToString())
                {
                    DerScripMaster _objDerScrip1 = (DerScripMaster)Utility.GetScripMasterBySecurity(objMaster.Scrip2Exchange, objMaster.Token2.ToString());
                    objMaster.Scrip2LotSize = Convert.ToInt32(_objDerScrip1.LotSize);
                }
                else if (objMaster.Scrip2Exchange == Exchange.NSECDS.ToString() || objMaster.Scrip2Exchange == Exchange.BSECURR.ToString())
                {
                    CurrencyScripMaster _objCurrScrip = (CurrencyScripMaster)Utility.GetScripMasterBySecurity(objMaster.Scrip2Exchange, objMaster.Token2.ToString());
                    objMaster.Scrip2LotSize = Convert.ToInt32(_objCurrScrip.LotSize);
                }
                else
                {
                    objMaster.Scrip2LotSize = 1;
                }


                // From here on, the boxes are reset for a new strategy: prices, tolerances and
                // existing or blocked quantities become "0", the choice lists are emptied and the
                // feature checkboxes are cleared.
                txt1.Text  = obj.ScripName1;
                txt2.Text = obj.ScripName2;
                txtdiffValue.Text = "0";
                txtsqoffdiffvalue.Text = "0";
                txtstploss.Text = "0";
                txtOrdTolscrip1.Text ="0";
                txtordTolscrip2.Text ="0";
                // Shows each scrip's lot size beside its quantity box, for example "Approx 50
                // Qty(Lot Size)".
                lblApproximate.Content = "Approx " + objMaster.Scrip1LotSize + " Qty(Lot Size)";
                lblApproximate1.Content = "Approx " + objMaster.Scrip2LotSize + " Qty(Lot Size)";
                // The default max quantity is one lot times the price ratio: a lot of 50 with
                // ratio 2 gives "100". This already satisfies the lot-multiple and ratio-unit
                // checks in Validtion.
                txtscrip1maxqty.Text = Convert.ToString(objMaster.Scrip1LotSize * obj.Price1ratio);
                txtscrip1existqty.Text = "0";
                txtscrip1avg.Text = "0";
                txtscrip1blockqty.Text = "0";
                txtscrip1blocksqoffqty.Text = "0";
                txtscrip2maxqty.Text = Convert.ToString(objMaster.Scrip2LotSize * obj.Price2ratio);
                txtscrip2existqty.Text = "0";
                txtscrip2avg.Text = "0";
                txtscrip2blockedqty.Text = "0";
                txtscrip2blockedsqoffqty.Text = "0";
                cmborderType.Text = "";
                cmbdiffby.Text = "";
                // With a client list the customer is left blank, so the user must pick one before
                // Validtion will pass.
                cmbcustmer.Text = "";
                cmbsqoffdiffby.Text = "";
                cmbstoploss.Text = "";
                txtstgyname.Text = "";
                chknewOrder.IsChecked = false;
                chksqoffdiffvalue.IsChecked = false;
                chkstoploss.IsChecked = false;
                // Index 1 is "Multiple". Changing the selection runs
                // cmbexecutiontype_SelectionChanged, which shows the minimum-quantity panels and
                // sets the tries to "0" and read-only.
                cmbexecutiontype.SelectedIndex = 1;
                // The minimum quantities start equal to the max quantities, so the min and max lot
                // ratios match from the outset.
                txtMinqty1.Text = Convert.ToString(objMaster.Scrip1LotSize * obj.Price1ratio);
                txtMinqty2.Text = Convert.ToString(objMaster.Scrip2LotSize * obj.Price2ratio);
                // For NSECDS scrip1 the price labels say "Strike price"; otherwise they say "Avg
                // Price". EditStrategy applies the same rule.
                if (objMaster.Scrip1Exchange == Exchange.NSECDS.ToString())
                {
                    lblScrip1Lbl.Content = "Strike price";
                    lblScrip1Lbl1.Content = "Strike price";
                }
                else
                {
                    lblScrip1Lbl.Content = "Avg Price";
                    lblScrip1Lbl1.Content = "Avg Price";
                }

                // Without a client list the only entry is the user's own LoginID, which is
                // selected here.
                lock (UserInfo.ClientList)
                {
                    if (UserInfo.ClientList.Count == 0)
                    {
                        cmbcustmer.SelectedIndex = 0;
                    }
                }
                // Index 0 is depth "1" for both scrips.
                cmbDepth1.SelectedIndex = 0;
                cmbDepth2.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }

        }
        /// <summary>
        /// Loads an existing strategy into the form and switches it to edit mode. The object passed
        /// in becomes objMaster itself, so a later save changes it in place. StgyID and
        /// isStgyActive are captured so that the save can keep the same id and active state. An
        /// exception is logged, and any remaining fields are left as they were.
        /// </summary>
        public void EditStrategy(CStrategyMaster objstratgy)
        {
            try
            {
                string sStrategySqOffBy = string.Empty;
                // The same format string is used for the difference, sq-off, stop-loss and
                // average-price boxes. It is Percentage when scrip1 is on NSECDS or when new
                // orders are priced by percentage, and Amount otherwise.
                if (objstratgy.Scrip1Exchange == Exchange.NSECDS.ToString() || objstratgy.NewOrderby == (int)StgyValueBy.Percentage)
                    sStrategySqOffBy = StgyValueBy.Percentage.ToString();
                else
                    sStrategySqOffBy = StgyValueBy.Amount.ToString();
                objMaster = objstratgy;

                // Setting this before EnableDisable runs makes EnableDisable lock the fields that
                // define the strategy.
                isForEdit = true;
                Utility.UpdateObjBinding(this);
                txt1.Text = objstratgy.ScripName1;
                txt2.Text = objstratgy.ScripName2;
                txtdiffValue.Text = Utility.Convert2Price(objstratgy.NewOrdervalue,sStrategySqOffBy) ;
                txtsqoffdiffvalue.Text = Utility.Convert2Price(objstratgy.SqOffValue, sStrategySqOffBy);
                txtstploss.Text = Utility.Convert2Price(objstratgy.StoplossValue, sStrategySqOffBy);
                txtOrdTolscrip1.Text = Utility.DoubleToString(objstratgy.Scrip1OrderTol);
                txtordTolscrip2.Text = Utility.DoubleToString(objstratgy.Scrip2OrderTol);
                txtscrip1maxqty.Text = Utility.IntToString(objstratgy.Scrip1Maxqty);
                txtscrip2maxqty.Text = Utility.IntToString(objstratgy.Scrip2Maxqty);
                txtscrip1existqty.Text = Utility.IntToString(objstratgy.Scrip1ExistingQty);
                txtscrip2existqty.Text = Utility.IntToString(objstratgy.Scrip2ExistingQty);
                txtscrip1blockqty.Text = Utility.IntToString(objstratgy.Scrip1BlockedQty);
                txtscrip1blocksqoffqty.Text = Utility.IntToString(objstratgy.Scrip1BlockedSqOffQty);
                txtscrip2blockedqty.Text = Utility.IntToString(objstratgy.Scrip2BlockedQty);
                txtscrip2blockedsqoffqty.Text = Utility.IntToString(objstratgy.Scrip2BlockedSqOffQty);
                txtscrip1avg.Text = Utility.Convert2Price(objstratgy.Scrip1AvgPrice, sStrategySqOffBy);
                txtscrip2avg.Text = Utility.Convert2Price(objstratgy.Scrip2AvgPrice, sStrategySqOffBy);
                txtnotries.Text = Utility.IntToString(objstratgy.Nooftries);
                // The combos are set by text, so a stored depth must match one of the listed
                // values "1" to "5" to be shown.
                cmbDepth1.Text = Utility.IntToString(objstratgy.Scrip1Depth);
                cmbDepth2.Text = Utility.IntToString(objstratgy.Scrip2Depth);
                txtstgyname.Text = objstratgy.StgyName;
                chknewOrder.IsChecked = objstratgy.isNewOrderAllowed;
                chksqoffdiffvalue.IsChecked = objstratgy.isSqOffAllowed;
                chkstoploss.IsChecked = objstratgy.isStoplossAllowed;
                cmborderType.Text = objstratgy.OrderType;
                // The customer is set by text, so it appears only if that LoginID is in the list
                // that SetCustomerList loaded.
                cmbcustmer.Text = objstratgy.customer;

                // Each stored enum value is mapped back to its display text, and a value matching
                // none of the branches leaves the combo as it was.
                if (objstratgy.ExecutionType == (int)ExecutionType.REGULAR) cmbexecutiontype.Text = "Regular";
                else if (objstratgy.ExecutionType == (int)ExecutionType.SEQUENTIAL) cmbexecutiontype.Text = "Sequential";
                else if (objstratgy.ExecutionType == (int)ExecutionType.MULTIPLE) cmbexecutiontype.Text = "Multiple";

                if (objstratgy.NewOrderby == (int)StgyValueBy.Amount) cmbdiffby.Text = "Amount";
                else if (objstratgy.NewOrderby == (int)StgyValueBy.Percentage) cmbdiffby.Text = "Percentage";
                
                if (objstratgy.Sqoffby == (int)StgyValueBy.Amount) cmbsqoffdiffby.Text = "Amount";
                else if (objstratgy.Sqoffby == (int)StgyValueBy.Percentage) cmbsqoffdiffby.Text = "Percentage";
                else if (objstratgy.Sqoffby == (int)StgyValueBy.Ticks) cmbsqoffdiffby.Text = "Ticks";

                if (objstratgy.Stoplossby == (int)StgyValueBy.Amount) cmbstoploss.Text = "Amount";
                else if (objstratgy.Stoplossby == (int)StgyValueBy.Percentage) cmbstoploss.Text = "Percentage";
                else if (objstratgy.Stoplossby == (int)StgyValueBy.Ticks) cmbstoploss.Text = "Ticks";

                if (objstratgy.Scrip1Exchange == Exchange.NSECDS.ToString())
                {
                    lblScrip1Lbl.Content = "Strike price";
                    lblScrip1Lbl1.Content = "Strike price";
                }
                else
                {
                    lblScrip1Lbl.Content = "Avg Price";
                    lblScrip1Lbl1.Content = "Avg Price";
                }
                // The static id is shared with every instance, and the save handler reads it when
                // isForEdit is true.
                StgyID = objstratgy.StgyMasterId;
                isStgyActive = objstratgy.isActive;
                txtMinqty1.Text = Utility.IntToString(objstratgy.Scrip1MinQty);
                txtMinqty2.Text = Utility.IntToString(objstratgy.Scrip2MinQty);
                // The lot sizes stored on the strategy are shown again, since getvalue is not run
                // during an edit.
                lblApproximate.Content = "Approx " + objstratgy.Scrip1LotSize + " Qty(Lot Size)";
                lblApproximate1.Content = "Approx " + objstratgy.Scrip2LotSize + " Qty(Lot Size)";
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }

        /// <summary>
        /// Sets which fields can be changed, based on isForEdit, so it should be called after
        /// EditStrategy or LoadScrip. In edit mode the customer, name, scrips, order type,
        /// execution type and difference type are locked. In new mode the average, existing and
        /// blocked quantity boxes are disabled.
        /// </summary>
        public void EnableDisable()
        {
            if (isForEdit)
            {
                // The customer, name and scrips are locked in edit mode because the save reuses
                // the existing id and record for them.
                cmbcustmer.IsEnabled = false;
                txtstgyname.IsReadOnly = true;
                txt1.IsReadOnly = true;
                txt2.IsReadOnly = true;
                // Max quantities and depths stay editable in both modes.
                txtscrip1maxqty.IsReadOnly = false;
                txtscrip2maxqty.IsReadOnly = false;
                cmbDepth1.IsEnabled = true;
                cmbDepth2.IsEnabled = true;
                cmborderType.IsEnabled = false;
                cmbexecutiontype.IsEnabled = false;
                chknewOrder.IsEnabled = true;
                cmbdiffby.IsEnabled = false;
                txtdiffValue.IsEnabled = true;
                chksqoffdiffvalue.IsEnabled = true;
                cmbsqoffdiffby.IsEnabled = true;
                txtsqoffdiffvalue.IsEnabled = true;
                chkstoploss.IsEnabled = true;
                cmbstoploss.IsEnabled = true;
                txtstploss.IsEnabled = true;
                txtOrdTolscrip1.IsEnabled = true;
                txtordTolscrip2.IsEnabled = true;
                txtnotries.IsEnabled = true;
                // The average, existing and blocked quantity boxes can be changed only when
                // editing. A new strategy saves them as the "0" that getvalue or loadInitialdata
                // put in.
                txtscrip1avg.IsEnabled = true;
                txtscrip1existqty.IsEnabled = true;
                txtscrip1blockqty.IsEnabled = true;
                txtscrip1blocksqoffqty.IsEnabled = true;
                txtscrip2avg.IsEnabled = true;
                txtscrip2existqty.IsEnabled = true;
                txtscrip2blockedqty.IsEnabled = true;
                txtscrip2blockedsqoffqty.IsEnabled = true;
                cmborderType.IsEnabled = false;
            }
            else
            {
                cmbcustmer.IsEnabled = true;
                txtstgyname.IsReadOnly = false;
                txt1.IsReadOnly = false;
                txt2.IsReadOnly = false;
                txtscrip1maxqty.IsReadOnly = false;
                txtscrip2maxqty.IsReadOnly = false;
                cmbDepth1.IsEnabled = true;
                cmbDepth2.IsEnabled = true;
                cmborderType.IsEnabled = true;
                cmbexecutiontype.IsEnabled = true;
                chknewOrder.IsEnabled = true;
                cmbdiffby.IsEnabled = true;
                txtdiffValue.IsEnabled = true;
                chksqoffdiffvalue.IsEnabled = true;
                cmbsqoffdiffby.IsEnabled = true;
                txtsqoffdiffvalue.IsEnabled = true;
                chkstoploss.IsEnabled = true;
                cmbstoploss.IsEnabled = true;
                txtstploss.IsEnabled = true;
                txtOrdTolscrip1.IsEnabled = true;
                txtordTolscrip2.IsEnabled = true;
                txtnotries.IsEnabled = true;
                txtscrip1avg.IsEnabled = false;
                txtscrip1existqty.IsEnabled = false ;
                txtscrip1blockqty.IsEnabled = false ;
                txtscrip1blocksqoffqty.IsEnabled = false ;
                txtscrip2avg.IsEnabled = false ;
                txtscrip2existqty.IsEnabled = false; 
                txtscrip2blockedqty.IsEnabled = false ;
                txtscrip2blockedsqoffqty.IsEnabled = false ;
                cmborderType.IsEnabled = true;
            }
        }

        /// <summary>
        /// load a Theme  on setting window items
        /// </summary>
        /// <param name="themeData"></param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing first means only the latest theme dictionary stays merged. A failure is
            // logged and leaves the resources as they were at that point.
            try
            {
                Resources.MergedDictionaries.Clear();
                Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }

        /// <summary>
        /// Raises the close event, leaves edit mode and empties StgyAddItems, so the next form
        /// starts with no added scrips.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (OnCloseStgySetting != null)
                    OnCloseStgySetting();
                isForEdit = false;
                StgyAddItems.Clear();
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }
        private void txtstgyname_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Keystroke filters, run before the character reaches the box. The quantity and tries
        /// boxes share Utility.NumericCheck (one dot, found in the box's own text).
        /// </summary>
        private void txtscrip1maxqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A sender that is not a TextBox is ignored, and any TextBox is passed to the shared
            // numeric filter.
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        /// <summary>
        /// Static keystroke check: it builds the text that the box would hold if the key were
        /// inserted at pos and tests that text against _regex. Return, Delete and Escape pass
        /// through without a check. Errors go to GeneralEvents instead of the log.
        /// </summary>
        public static void NumericValidator(string input, int pos, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return || e.Key == Key.Delete || e.Key == Key.Escape)
                    return;

                string pressedKey = string.Empty;
                // An empty result covers keys that add no character, and those are let through
                // without a check.
                CalculatePressedKey(e, out pressedKey);
                if (pressedKey.Length == 0) return;

                // In a blank box the insertion point moves back one place, unless it is already at
                // the start.
                if (input.Trim().Length == 0 && pos != 0) pos--;
                try
                {
                    // Example: input "12" with pos 1 and key "5" gives "152". A pos beyond the
                    // text's length makes Substring throw; the error is reported, and the check
                    // continues on the single key text alone.
                    pressedKey = input.Substring(0, pos) + pressedKey + input.Substring(pos);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FireOnError(null, Convert.ToString(ex));
                }


                if (!_regex.IsMatch(pressedKey))
                    e.Handled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireOnError(null, Convert.ToString(ex));
            }

        }

        /// <summary>
        /// Turns a key event into the character it would add. Shift+Tab and a fixed set of key
        /// values give an empty string. Two ranges of key values with no modifiers give digits, two
        /// key values give a dot, and any other key gives its Key name.
        /// </summary>
        public static void CalculatePressedKey(System.Windows.Input.KeyEventArgs e, out string pressedKey)
        {
            int keyValue = Convert.ToInt32(e.Key);
            // Because && binds tighter than ||, the Shift condition applies only to Tab. The other
            // listed values give an empty string whatever modifiers are held.
            if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Tab ||
                keyValue == 2 || keyValue == 3 || keyValue == 32 || keyValue == 22 ||
                keyValue == 21 || keyValue == 23 || keyValue == 25)
            {
                pressedKey = string.Empty;
            }
            else
            {
                if ((int)Keyboard.Modifiers == 0 && (keyValue > 73 && keyValue < 84))
                {
                    // Values 74 to 83 map to digits 0 to 9 by subtraction: a key value of 77 gives
                    // "3". When any modifier is held these keys skip both digit ranges and fall
                    // through to the Key name.
                    int val = keyValue - 74;
                    pressedKey = val.ToString();
                }
                else if ((int)Keyboard.Modifiers == 0 && (keyValue > 33 && keyValue < 44))
                {
                    // Values 34 to 43 map to digits 0 to 9 in the same way: a key value of 36
                    // gives "2".
                    int val = keyValue - 34;
                    pressedKey = val.ToString();
                }
                else if (keyValue == 88 || keyValue == 144)
                    pressedKey = ".";
                else pressedKey = e.Key.ToString();
            }
        }

        /// <summary>
        /// Uses the same shared filter as the scrip1 max quantity box.
        /// </summary>
        private void txtscrip2maxqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtscrip1existqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtscrip2existqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtscrip1blockqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtscrip2blockedqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtscrip1blocksqoffqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtscrip2blockedsqoffqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtnotries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        /// <summary>
        /// The order tolerances allow a fractional part, and Validtion later requires that it be a
        /// multiple of .05.
        /// </summary>
        private void txtordTolscrip2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean iAllowDot = true;
            if (txtordTolscrip2.Text.Contains(CConstants.DOT_STRING))
                iAllowDot = false;

            // The tolerance box is passed by name instead of taken from sender.
            Utility.NumericCheck(txtordTolscrip2, e);
        }

        private void txtOrdTolscrip1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean iAllowDot = true;
            if (txtOrdTolscrip1.Text.Contains(CConstants.DOT_STRING))
                iAllowDot = false;

            Utility.NumericCheck(txtOrdTolscrip1, e);
        }

        /// <summary>
        /// Min quantity boxes are visible only for "Multiple" execution, but they are filtered the
        /// same way whether shown or not.
        /// </summary>
        private void txtMinqty1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }

        private void txtMinqty2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                Utility.NumericCheck(tb, e);
        }
        /// <summary>
        /// Blanks the form for a new strategy, setting every numeric box to CConstants.ZERO, the
        /// tries to 3 and clearing the checkboxes, the choice lists and the scrip boxes. It does
        /// not touch objMaster or isForEdit.
        /// </summary>
        public void loadInitialdata()
        {
            txtstgyname.Text = "";
            // Selecting index 0 assumes SetCustomerList has already filled the box.
            cmbcustmer.SelectedIndex = 0;
            
            // "3" matches the tries value that cmbexecutiontype_SelectionChanged sets for
            // non-"Multiple" types.
            txtnotries.Text = "3";
            txtdiffValue.Text = CConstants.ZERO;
            txtsqoffdiffvalue.Text = CConstants.ZERO;
            txtstploss.Text = CConstants.ZERO;
            txtstgyname.Text = string.Empty;
            txt1.Text = string.Empty;
            txt2.Text = string.Empty;
            txtscrip1avg.Text = CConstants.ZERO;
            txtscrip1maxqty.Text = CConstants.ZERO;
            txtscrip2maxqty.Text = CConstants.ZERO;
            txtscrip2avg.Text = CConstants.ZERO;
            txtscrip1existqty.Text = CConstants.ZERO;
            txtscrip1blockqty.Text=CConstants.ZERO;
            txtscrip1blocksqoffqty.Text=CConstants.ZERO;
            txtscrip2avg.Text=CConstants.ZERO;
            txtscrip2existqty.Text=CConstants.ZERO;
            txtscrip2blockedqty.Text=CConstants.ZERO;
            txtscrip2blockedsqoffqty.Text=CConstants.ZERO;
            chknewOrder.IsChecked = false;
            chksqoffdiffvalue.IsChecked = false;
            chkstoploss.IsChecked = false;
            cmbdiffby.Text = "";
            cmbsqoffdiffby.Text = "";
            cmbstoploss.Text = "";
            cmborderType.Text = "";
            cmbexecutiontype.Text = "";
            txtdiffValue.Text = CConstants.ZERO;
            txtOrdTolscrip1.Text = CConstants.ZERO;
            txtordTolscrip2.Text = CConstants.ZERO;
            txtMinqty1.Text = CConstants.ZERO;
            txtMinqty2.Text = CConstants.ZERO;

        }
        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// The average price boxes are filtered with the same shared NumericCheck call, passing
        /// this box by name.
        /// </summary>
        private void txtscrip1avg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean iAllowDot = true;
            if (txtscrip1avg.Text.Contains(CConstants.DOT_STRING))
                iAllowDot = false;

            Utility.NumericCheck(txtscrip1avg, e);
        }
        private void txtscrip2avg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean iAllowDot = true;
            if (txtscrip2avg.Text.Contains(CConstants.DOT_STRING))
                iAllowDot = false;

            Utility.NumericCheck(txtscrip2avg, e);
        }

        /// <summary>
        /// The stop-loss, sq-off and difference filters: Utility.NumericCheck decides on the dot from
        /// the box's own text.
        /// </summary>
        private void txtstploss_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean iAllowDot = true;
            if (txtscrip1avg.Text.Contains(CConstants.DOT_STRING))
                iAllowDot = false;

            Utility.NumericCheck(txtstploss, e);
        }

        private void txtsqoffdiffvalue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean iAllowDot = true;
            if (txtscrip1avg.Text.Contains(CConstants.DOT_STRING))
                iAllowDot = false;

            Utility.NumericCheck(txtsqoffdiffvalue, e);
        }

        private void txtdiffvalue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean iAllowDot = true;
            if (txtscrip1avg.Text.Contains(CConstants.DOT_STRING))
                iAllowDot = false;

            Utility.NumericCheck(txtdiffValue, e);
        }
        /// <summary>
        /// Builds a StgyMarketWatchItem from the StgyAddItems entries whose names match the two
        /// scrip boxes, with both price ratios set to 1 and the depths read from the combos. It
        /// then raises OnAddFromStgyMktwt. An exception is logged and nothing is raised.
        /// </summary>
        private void btnstgywatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                {
                   StgyMarketWatchItem _objMarketWatchItem = new StgyMarketWatchItem();
                    // With no matching entry, that scrip's fields stay at their defaults; with
                    // several matches, the last one enumerated wins.
                    foreach (var ax in StgyAddItems.Values.Where(x => x.ScripName == txt1.Text))
                    {
                        _objMarketWatchItem.Exchange1 = ax.Exchange;
                        _objMarketWatchItem.ScripCode1 = ax.Token;
                        _objMarketWatchItem.ScripName1 = ax.ScripName;
                        _objMarketWatchItem.Instrument1= ax.InstrumentType;

                    }

                    foreach (var ax in StgyAddItems.Values.Where(x => x.ScripName == txt2.Text))
                    {
                        _objMarketWatchItem.Exchange2 = ax.Exchange;
                        _objMarketWatchItem.ScripCode2 = ax.Token;
                        _objMarketWatchItem.ScripName2 = ax.ScripName;
                        _objMarketWatchItem.Instrument2 = ax.InstrumentType;
                    }
                    // Every item built here starts with a 1:1 price ratio and the price-difference
                    // option turned off.
                    _objMarketWatchItem.Price1ratio = 1;
                    _objMarketWatchItem.ApplyPr2diff = false;
                    // An empty depth combo makes this conversion throw, so no item is raised.
                    _objMarketWatchItem.Scrip1Depth = Convert.ToInt32(cmbDepth1.Text);
                    _objMarketWatchItem.Price2ratio = 1;
                    _objMarketWatchItem.Scrip2Depth = Convert.ToInt32(cmbDepth2.Text);
                    
                    // The null check in FireOnAddFromStgyMktwt lets this work with no subscriber.
                    FireOnAddFromStgyMktwt(_objMarketWatchItem);
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }
        /// <summary>
        /// Starts a new strategy by replacing objMaster with a fresh CStrategyMaster and refreshing
        /// the control's binding. It has to run before getvalue, which writes into objMaster. The
        /// exchange and dicScrip arguments are not read here.
        /// </summary>
        public void LoadScrip(string exchange, object dicScrip)
        {
            try
            {
                objMaster = new CStrategyMaster();
                Utility.UpdateObjBinding(this);
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }

        /// <summary>
        /// Leaving the visual tree drops edit mode, so a reopened form saves as a new strategy
        /// unless EditStrategy runs again.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            isForEdit = false;
        }
        /// <summary>
        /// Shows or hides the minimum quantity panels and sets the number of tries for the chosen
        /// execution type. Setting SelectedIndex in getvalue also triggers this handler.
        /// </summary>
        private void cmbexecutiontype_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            try
            {
                // The list items are plain strings, so SelectedValue is the item text itself.
                if (Convert.ToString(cmbexecutiontype.SelectedValue) == "Multiple")
                {
                    spmin1.Visibility = Visibility.Visible;
                    spmin2.Visibility = Visibility.Visible;
                    // "Multiple" forces the tries to 0 and makes the box read-only. Validtion
                    // still needs the box to be non-empty, which "0" satisfies.
                    txtnotries.Text = "0";
                    txtnotries.IsReadOnly = true;
                }
                else
                {
                    // Any other type, or no selection, hides the minimum quantity panels and
                    // restores the default of 3 editable tries.
                    spmin1.Visibility = Visibility.Collapsed; 
                    spmin2.Visibility = Visibility.Collapsed; 
                    txtnotries.Text = "3";
                    txtnotries.IsReadOnly = false;
                }
            }
            catch(Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }

        /// <summary>
        /// Keeps the sq-off and stop-loss types in line with the difference type. Percentage (index
        /// 1) selects Percentage (index 2) in both lists, and Amount (index 0) selects Ticks (index
        /// 1). With no selection (index -1), nothing changes.
        /// </summary>
        private void cmbdiffby_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (Convert.ToString(cmbdiffby.SelectedIndex) == "1")
                {
                    cmbsqoffdiffby.SelectedIndex = 2;
                    cmbstoploss.SelectedIndex = 2;
                }
                else if (Convert.ToString(cmbdiffby.SelectedIndex) == "0")
                {
                    // Amount and Ticks is a pair that the sq-off and stop-loss handlers accept, so
                    // the selection they trigger shows no warning.
                    cmbsqoffdiffby.SelectedIndex = 1;
                    cmbstoploss.SelectedIndex = 1;
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }

        /// <summary>
        /// Runs only when both lists have a selection. A disallowed pairing shows a warning and
        /// forces an allowed sq-off type. Setting SelectedIndex runs this handler again, and the
        /// forced pair matches neither branch, so the loop ends after one pass.
        /// </summary>
        private void cmbsqoffdiffby_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbsqoffdiffby.SelectedIndex >-1 && cmbdiffby.SelectedIndex>-1)
                {
                    // Enum.GetName gives the member names, so these tests depend on the combo
                    // texts matching the StgyValueBy member names exactly.
                    if ((Convert.ToString(cmbdiffby.SelectedValue) == Enum.GetName(typeof(StgyValueBy), StgyValueBy.Amount))
                        && (Convert.ToString(cmbsqoffdiffby.SelectedValue) == Enum.GetName(typeof(StgyValueBy), StgyValueBy.Percentage)))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Your sq off range is greater than difference range", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        // With Amount differences a Percentage sq-off is replaced by Ticks (index
                        // 1).
                        cmbsqoffdiffby.SelectedIndex = 1;
                    }
                    else if ((Convert.ToString(cmbdiffby.SelectedValue) == Enum.GetName(typeof(StgyValueBy), StgyValueBy.Percentage))
                         && (Convert.ToString(cmbsqoffdiffby.SelectedValue) != Enum.GetName(typeof(StgyValueBy), StgyValueBy.Percentage)))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Your sq off range is greater than difference range", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        // With Percentage differences any other sq-off type is replaced by
                        // Percentage (index 2). For example, picking Ticks shows the warning and
                        // then switches to Percentage.
                        cmbsqoffdiffby.SelectedIndex = 2;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }

        /// <summary>
        /// Applies the same pairing rules to the stop-loss type as cmbsqoffdiffby_SelectionChanged
        /// does to the sq-off type, warning and then forcing an allowed index, which runs this
        /// handler once more.
        /// </summary>
        private void cmbstoploss_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbstoploss.SelectedIndex > -1 && cmbdiffby.SelectedIndex > -1)
                {
                    if ((Convert.ToString(cmbdiffby.SelectedValue) == Enum.GetName(typeof(StgyValueBy), StgyValueBy.Amount))
                        && (Convert.ToString(cmbstoploss.SelectedValue) == Enum.GetName(typeof(StgyValueBy), StgyValueBy.Percentage)))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Your loss range is greater than difference range", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        // With Amount differences a Percentage stop-loss is replaced by Ticks
                        // (index 1).
                        cmbstoploss.SelectedIndex = 1;
                    }   
                    else if ((Convert.ToString(cmbdiffby.SelectedValue) == Enum.GetName(typeof(StgyValueBy), StgyValueBy.Percentage))
                        && (Convert.ToString(cmbstoploss.SelectedValue) != Enum.GetName(typeof(StgyValueBy), StgyValueBy.Percentage)))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Your loss range is greater than difference range", "Strategy Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        // With Percentage differences any other stop-loss type is replaced by
                        // Percentage (index 2).
                        cmbstoploss.SelectedIndex = 2;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("Error..", ex);
            }
        }
        #endregion
       
    }
}
