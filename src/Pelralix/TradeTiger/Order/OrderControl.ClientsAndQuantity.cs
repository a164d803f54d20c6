using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
        /// <summary>
        /// Rebuilds the client combo from the current user's role. Off the UI thread it only hands
        /// off to Test on the dispatcher, so that call fills nothing itself, though hg has already
        /// been cleared.
        /// </summary>
        public void UpdateClientList()
        {
            string underlying = "";
            try
            {
                underlying = RefConstants.undeStr;
                hg.Clear();

                if (cmbPBCustID.Dispatcher.Thread != Thread.CurrentThread)
                {
                    cmbPBCustID.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(Test));
                }
                else
                {
                    switch (global::Global.UserResources.User)
                    {
                        case Constants.User.User:
                            User(hg);
                            break;
                        case Constants.User.Bdhead:
                            // A Bdhead opened from MTM with advance orders enabled gets no
                            // clients, so the combo is bound to the empty hg list.
                            if (global::Global.IsCalledFromMtm)
                            {
                                if (!Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                                {
                                    Manager(hg);
                                }
                            }
                            else
                            {
                                Manager(hg);
                            }
                            break;
                        case Constants.User.Manager:
                            Manager(hg);
                            break;
                    }

                    // Clearing ItemsSource first forces a rebind, because hg is the same list
                    // instance each time and assigning an identical reference would not refresh
                    // the items.
                    cmbPBCustID.ItemsSource = null;
                    cmbPBCustID.ItemsSource = hg;
                    cmbPBCustID.SelectedIndex = 0;
                    // With no items, SelectedIndex = 0 selects nothing and raises no
                    // SelectionChanged, so the handler is called directly. It must therefore
                    // accept a null sender and null args.
                    if (cmbPBCustID.Items.Count == 0)
                    {
                        cmbPBCustID_SelectionChanged(null, null);
                    }
                    txtBID.Text = underlying;
                }
            }
            catch (Exception exc)
            {
                RaiseOnLogger(this, Strings.AllMethods + Strings.Methodlevel + "UpdateClientList " + Strings.ExceptionFacedWhileExecuting + exc.Message + Strings.LogString + exc.StackTrace);
            }
        }

        /// <summary>
        /// Binds the combo to the sessions of the given clients, replacing gx. Callers on any
        /// thread are marshalled synchronously onto the UI thread.
        /// </summary>
        public void UpdateClientList(List<AdminUserInfo> clientList)
        {
            try
            {
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // The projection runs inside the dispatcher call, so the bound list is
                        // built on the UI thread. A null clientList throws here and is logged by
                        // the catch below.
                        gx = clientList.Select(i => i.UserSession).ToList();

                        cmbPBCustID.ItemsSource = null;
                        cmbPBCustID.ItemsSource = gx;
                        cmbPBCustID.SelectedIndex = 0;
                        if (cmbPBCustID.Items.Count == 0)
                        {
                            cmbPBCustID_SelectionChanged(null, null);
                        }
                        txtBID.Text = RefConstants.undeStr;
                    }));
                }
                else
                {
                    gx = clientList.Select(i => i.UserSession).ToList();
                    cmbPBCustID.ItemsSource = null;
                    cmbPBCustID.ItemsSource = gx;
                    cmbPBCustID.SelectedIndex = 0;
                    if (cmbPBCustID.Items.Count == 0)
                    {
                        cmbPBCustID_SelectionChanged(null, null);
                    }
                    txtBID.Text = RefConstants.undeStr;
                }
            }
            catch (Exception exc)
            {
                RaiseOnLogger(this, Strings.AllMethods + Strings.Methodlevel + "UpdateClientList " + Strings.ExceptionFacedWhileExecuting + exc.Message + Strings.LogString + exc.StackTrace);
            }
        }

        internal void UpdateOrderPad()
        {
            try
            {
                // Invoke blocks the calling thread until the enabling properties are applied on
                // the UI thread.
                if (Dispatcher.Thread != Thread.CurrentThread)
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => SetControlEnablingProperties()));
                else
                    SetControlEnablingProperties();
            }
            catch (Exception exc)
            {
                RaiseOnLogger(this, exc.ToString());
            }
        }

        /// <summary>
        /// Method to calculate the values for lot size, cash value and contract value.
        /// </summary>
        public void SetCurrentLotSize(string exchangeName, decimal price, object scripMaster = null, decimal multiplier = 0)
        {
            Tuple<long, long> tuple;
            // Orders other than TT orders step and start at gu with a floor of zero, and they skip
            // the exchange-specific calculation. This branch is outside the try, so exceptions
            // here are not logged.
            if (gw.OrderType != Constants.OrderType.TTOrder)
            {
                je.MinValue = DecimalValues.Zero;
                je.Increment = gu;
                Quantity = gu;
                return;
            }

            tuple = null;
            try
            {
                // OPO and OCO orders always reset to a placeholder total with step 1 and quantity
                // 1, whatever the exchange.
                if (gw.NewOrderStatus == Constants.NewOrderStatus.Opo || gw.NewOrderStatus == Constants.NewOrderStatus.Oco)
                {
                    je.Text = Strings.TotalQuantity;
                    je.Value = DecimalValues.Zero;
                    je.MinValue = DecimalValues.Zero;
                    je.Increment = DecimalValues.One;
                    Quantity = DecimalValues.lOne;
                    return;
                }

                // A null or unlisted exchange leaves tuple null, so the spinner is left unchanged.
                if (exchangeName!= null)
                switch (exchangeName)
                {


//Equity Market
                    case Constants.Exchanges.NSE:
                    case Constants.Exchanges.BSE:
                        // Cash segments step by the scrip's own lot size. Without a lot size the
                        // method returns silently and leaves the previous spinner settings in
                        // place.
                        if (CurrentScripMaster.LotSize == null) return;
                        tuple = Tuple.Create(Utilities.EquityCalculateValues(CurrentScripMaster, price, gw.BuySell), (long)Convert.ToInt32(CurrentScripMaster.LotSize));
                        break;

//Derivatives Market
                    case Constants.Exchanges.NFO:
                    case Constants.Exchanges.BFO:
                        var scrip = scripMaster as DerScripMaster;
                        // The derivative branch needs the scripMaster argument as a
                        // DerScripMaster; any other type returns without changes.
                        if (scrip == null) return;

                        if (scrip.OptionType.Trim() == Constants.OptionType.CE)
                        {
                            // Derivative step is gu times the lot size, e.g. gu 2 and lot size 50
                            // give 100. int.Parse throws on a non-numeric lot size, and the catch
                            // logs it.
                            tuple = Tuple.Create(Utilities.DrCallOptionValue(CurrentScripMaster, price, gu, gw.BuySell), gu * int.Parse(CurrentScripMaster.LotSize));
                        }
                        else
                        {
                            tuple = Tuple.Create(Utilities.DrRequiredCashMargin(CurrentScripMaster, price, gu, gw.BuySell), gu * int.Parse(CurrentScripMaster.LotSize));
                        }
                        break;

//Commodity Market
                    case Constants.Exchanges.MCX:
                    case Constants.Exchanges.NCDEX:
                        tuple = Tuple.Create(Utilities.CommodityCalculateValue(CurrentScripMaster, price, gu, gw.BuySell, multiplier), gu * int.Parse(CurrentScripMaster.LotSize));
                        break;

//Currency Market
                    case Constants.Exchanges.CDX:
                    case Constants.Exchanges.BCD:
                        // Currency contracts need a CurrencyScripMaster argument and return
                        // without changes otherwise.
                        var currencyScripMaster = scripMaster as CurrencyScripMaster;
                        if (currencyScripMaster == null) return;
                        if (currencyScripMaster.OptionType.Trim() == Constants.OptionType.CE)
                        {
                            tuple = Tuple.Create(Utilities.CurrencyCallOptionValue(CurrentScripMaster, price, currencyScripMaster, gw.BuySell), gu * int.Parse(CurrentScripMaster.LotSize));
                        }
                        else
                        {
                            tuple = Tuple.Create(Utilities.CurrencyCalculateValue(CurrentScripMaster, price, currencyScripMaster, gw.BuySell), gu * int.Parse(CurrentScripMaster.LotSize));
                        }
                        break;
                }
            
                // Item1 becomes both the displayed text and the value, and Item2 becomes the
                // spinner step.
                if (tuple != null)
                {
                    je.Text = tuple.Item1.ToString();
                    je.Value = tuple.Item1;
                    je.Increment = tuple.Item2;
                    // Quantity is only overwritten when gu is positive, so a zero or negative gu
                    // keeps the earlier quantity.
                    if (gu > 0) Quantity = gu;
                    je.MinValue = DecimalValues.Zero;
                }
              
            }
            catch (Exception exc)
            {
                RaiseOnLogger(this, Strings.Methodlevel + "SetCurrentLotSize" + Strings.message + exc.Message + exc.StackTrace);
            }
            return;
        }

        /// <summary>
        /// Marshals the keypad shortcut synchronously onto the UI thread before touching the
        /// quantity editor.
        /// </summary>
        private void FastKeyQuantityHandler(string sKeys)
        {
            try
            {
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => HandleFastKeyQuantity(sKeys)));
                }
                else
                {
                    HandleFastKeyQuantity(sKeys);
                }
            }
            catch (Exception exc)
            {
                RaiseOnLogger(this, exc.ToString());
            }
        }

        /// <summary>
        /// num selects the shortcut slot, and sKeys must equal the key configured for that slot or
        /// nothing changes. Parse failures are caught and logged, leaving the editor as it was.
        /// </summary>
        public void ProcessQuantityShortcuts(string sKeys, int num)
        {
            try
            {
                // An empty editor is first reset to the placeholder with step 1, so the additions
                // below start from a known text.
                if (string.IsNullOrEmpty(je.Text))
                {
                    je.Text = Strings.TotalQuantity;
                    je.MinValue = DecimalValues.Zero;
                    je.Increment = DecimalValues.One;
                    Quantity = DecimalValues.lOne;
                }

                switch (num)
                {
                    #region Total Qty

                    case 0:
                        // The configured reset key sets the value back to zero rather than adding
                        // to it.
                        if (RefConstants.KeyLing == sKeys && num == 0)
                        {
                            if (string.IsNullOrEmpty(je.Value.ToString()))
                            {
                                je.Text = Strings.TotalQuantity;
                            }
                            else
                            {
                                je.Value = DecimalValues.Zero;
                            }
                        }
                        break;
                    #endregion

                    #region Qty1
                    case 1:
                        if (Global.UserSettings.Reference.OrderKey1 == sKeys)
                        {
                            if (cmbExchange.Text == Constants.Exchanges.NSE || cmbExchange.Text == Constants.Exchanges.BSE)
                            {

                                // Cash exchanges add a fixed share count to the current text, e.g.
                                // 100 + 25 = 125. Convert.ToInt64 throws if the text is not a
                                // whole number.
                                je.Text = Convert.ToString(Convert.ToInt64(je.Text) + Convert.ToInt64(Global.UserSettings.Reference.OrderCashQty1.ToString()));
                            }
                            else 
                            {
                                // Other exchanges add lots scaled by gu, e.g. 2 lots with gu 50
                                // add 100 to the value.
                                je.Value = je.Value + Convert.ToDecimal(Global.UserSettings.Reference.OrderDerLot1.ToString()) * gu;
                            }                           
                        }
                        break;
                    #endregion
                    #region Qty2
                    case 2:
                        if (Global.UserSettings.Reference.OrderKey2 == sKeys)
                        {
                            if (cmbExchange.Text == Constants.Exchanges.NSE || cmbExchange.Text == Constants.Exchanges.BSE)
                            {

                                je.Text = Convert.ToString(Convert.ToInt64(je.Text) + Convert.ToInt64(Global.UserSettings.Reference.OrderCashQty2.ToString()));
                            }
                            else
                            {
                                je.Value = je.Value + Convert.ToDecimal(Global.UserSettings.Reference.OrderDerLot2.ToString()) * gu;
                            }       
                        }
                        break;
                    #endregion
                    #region Qty3
                    case 3:
                        if (Global.UserSettings.Reference.OrderKey3 == sKeys)
                        {
                            if (cmbExchange.Text == Constants.Exchanges.NSE || cmbExchange.Text == Constants.Exchanges.BSE)
                            {

                                je.Text = Convert.ToString(Convert.ToInt64(je.Text) + Convert.ToInt64(Global.UserSettings.Reference.OrderCashQty3.ToString()));
                            }
                            else
                            {
                                je.Value = je.Value + Convert.ToDecimal(Global.UserSettings.Reference.OrderDerLot3.ToString()) * gu;
                            }       
                        }
                        break;
                    #endregion  
                    #region Qty4
                    case 5:
                        if (Global.UserSettings.Reference.OrderKey3 == sKeys)
                        {
                            if (cmbExchange.Text == Constants.Exchanges.NSE || cmbExchange.Text == Constants.Exchanges.BSE)
                            {

                                je.Text = Convert.ToString(Convert.ToInt64(je.Text) + Convert.ToInt64(Global.UserSettings.Reference.OrderCashQty3.ToString()));
                            }
                            else
                            {
                                je.Value = je.Value + Convert.ToDecimal(Global.UserSettings.Reference.OrderDerLot3.ToString()) * gu;
                            }       
                        }
                        break;
                    #endregion                    
                }
            } 
            catch (Exception exc)
            {
                RaiseOnLogger(this, Strings.AllMethods + Strings.Methodlevel + "ProcessQuantityShortcuts " + Strings.ExceptionFacedWhileExecuting + exc.Message + Strings.LogString + exc.StackTrace);
            
            }
          
        }
    }
}
