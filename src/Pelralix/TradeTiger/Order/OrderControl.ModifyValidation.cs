using System;
using System.ComponentModel;
using System.Media;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Global = Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        private bool OrderValidation(decimal orderValue)
        {
            try
            {
                // Each of these six fields is overwritten with ErrMsg_Check before its text is
                // converted below, so the result of Convert.ToDecimal on them depends on that
                // constant.
                if (Global.Common.Validation.IsNotNull(kn.Text))
                {
                    kn.Text = Global.Constants.ErrMsg_Check;
                }
                if (Global.Common.Validation.IsNotNull(kp.Text))
                {
                    kp.Text = Global.Constants.ErrMsg_Check;
                }
                if (Global.Common.Validation.IsNotNull(ko.Text))
                {
                    ko.Text = Global.Constants.ErrMsg_Check;
                }
                if (Global.Common.Validation.IsNotNull(ke.Text))
                {
                    ke.Text = Global.Constants.ErrMsg_Check;
                }
                if (Global.Common.Validation.IsNotNull(kf.Text))
                {
                    kf.Text = Global.Constants.ErrMsg_Check;
                }
                if (Global.Common.Validation.IsNotNull(ks.Text))
                {
                    ks.Text = Global.Constants.ErrMsg_Check;
                }

                // The checks run in a fixed order and the first field whose value is at or below
                // orderValue takes focus. That field is the only one reported, even when later
                // fields would also fail.
                if (jg.Value <= orderValue)
                {
                    jg.Focus();
                    return false;
                }
                else if (jj.Value <= orderValue)
                {
                    jj.Focus();
                    return false;
                }
                else if (Convert.ToDecimal(kn.Text) <= orderValue)
                {
                    kn.Focus();
                    return false;
                }
                else if (Convert.ToDecimal(kp.Text) <= orderValue)
                {
                    kp.Focus();
                    return false;
                }
                else if (Convert.ToDecimal(ko.Text) <= orderValue)
                {
                    ko.Focus();
                    return false;
                }
                else if (Convert.ToDecimal(ke.Text) <= orderValue)
                {
                    ke.Focus();
                    return false;
                }
                else if (Convert.ToDecimal(kf.Text) <= orderValue)
                {
                    kf.Focus();
                    return false;
                }
                else if (Convert.ToDecimal(ks.Text) <= orderValue)
                {
                    ks.Focus();
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog("Pelralix.TradeTiger.Order.OrderControl.OrderValidation", ex);
                // Any conversion or other failure counts as a failed validation.
                return false;
            }
        }

        private bool Checksquaredoff()
        {
            try
            {
                // With nothing on hold, no remaining-quantity check is made and the square-off
                // goes ahead.
                if (gw.HoldQuantity > 0)
                {
                    // A confirmation is needed only when allowed minus held minus the entered
                    // quantity is non-zero. For example, allowed 100, on hold 30 and je 70 gives 0
                    // and no dialog, while je 50 leaves 20 and the dialog opens. Text in je that
                    // is not an integer throws, and the catch returns false.
                    if ((gw.AllowedQuantity - gw.HoldQuantity - Convert.ToInt32(je.Text)) != 0)
                    {
                        FillSquaredOffInfo();
                        oSqaureMsg.lblAllowedQty.Text = gw.AllowedQuantity.ToString();
                        oSqaureMsg.lblHoldQty.Text = je.Text;
                        oSqaureMsg.lblOnHoldQty.Text = gw.HoldQuantity.ToString();
                        oSqaureMsg.txtSqOffRemainingQty.Text = (gw.AllowedQuantity - gw.HoldQuantity - Convert.ToInt32(je.Text)).ToString();
                        // Only an explicit true result from the dialog accepts it. A false or null
                        // result blocks the order.
                        if (oSqaureMsg.ShowDialog() == true)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                       
                    }
                }
                
                return true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.OnErrorOccurred(this, string.Concat("Pelralix.TradeTiger.Order.OrderControl.CheckValidation", ex.Message, " ", ex.StackTrace));
                return false;
            }
        }

        private bool CheckOrderValidation()
        {
            try
            {

                // When the factory returns no order object for the segment, nothing is sent and
                // the user sees a not-sent warning.
                IOrderOld objOrder = OrderFactoryOld.GetOrderObject(Global.Common.Utility.GetExchangeSegment(gw.ExchangeSegment));
                
                if (objOrder != null)
                {
                    switch (gw.ExchangeSegment)
                    {
                        case "Buy Special":
                        case "Sell Cover":
                            // A Buy Special order in the FME session while the NSE market is in
                            // normal status is always sent as a fast order, so hk is cleared here.
                            if (gw.ExchangeSegment == "Buy Special"
                                && Global.MarketData.TradingSessionType == Global.Constants.User.FME
                                && Global.MarketData.MarketStatus[Global.Constants.ExCode.NSE] == Global.Constants.Status.NormalMarket)
                            {
                                hk = false;
                            }
                            else
                            {
                                // Advance mode needs an app user who either is a Worker login with
                                // advance orders enabled in the CpToFnO session, or is in the FME
                                // session. The cases below repeat this rule, each with its own
                                // user check.
                                hk = (Global.Common.Validation.IsAppUser() && ContextInfo.GetContext().IsAdvanceOrderEnabled
                                        && Global.Common.User.GetLogInType() == Global.Constants.UserType.Worker
                                        && Global.MarketData.TradingSessionType == Global.Constants.User.CpToFnO)
                                    || (Global.Common.Validation.IsAppUser() && Global.MarketData.TradingSessionType == Global.Constants.User.FME);
                            }

                            // hk is cleared here after the validity date and time are set, so an
                            // order whose FromDate matches the default start date goes out as a
                            // fast order.
                            if (gw.FromDate != null && Convert.ToString(gw.FromDate) == Convert.ToString(Global.Constants.OrderFromDate) && hk == true)
                            {
                                gw.ValidityDate = Global.Constants.ValidityDaiFormat;
                                gw.ValidityTime = Global.Constants.ValidityDaiFormat;
                                hk = false;
                            }
                            break;
                        case "Buy Cover":
                            hk = (Global.Common.Validation.IsBuyCoverUser() && ContextInfo.GetContext().IsAdvanceOrderEnabled
                                    && Global.Common.User.GetLogInType() == Global.Constants.UserType.Worker
                                    && Global.MarketData.TradingSessionType == Global.Constants.User.CpToFnO)
                                || (Global.Common.Validation.IsBuyCoverUser() && Global.MarketData.TradingSessionType == Global.Constants.User.FME);
                            break;
                        case "Buy":
                            hk = (Global.Common.Validation.IsBuyUser() && ContextInfo.GetContext().IsAdvanceOrderEnabled
                                    && Global.Common.User.GetLogInType() == Global.Constants.UserType.Worker
                                    && Global.MarketData.TradingSessionType == Global.Constants.User.CpToFnO)
                                || (Global.Common.Validation.IsBuyUser() && Global.MarketData.TradingSessionType == Global.Constants.User.FME);
                            break;
                        case "Sell Special":
                        case "Buy(MF)":
                        case "Sell":
                        case "Sell(MF)":
                            hk = (Global.Common.Validation.IsSellUser() && ContextInfo.GetContext().IsAdvanceOrderEnabled
                                    && Global.Common.User.GetLogInType() == Global.Constants.UserType.Worker
                                    && Global.MarketData.TradingSessionType == Global.Constants.User.CpToFnO)
                                || (Global.Common.Validation.IsSellUser() && Global.MarketData.TradingSessionType == Global.Constants.User.FME);
                            break;
                        case "Buy Special(MF)":
                            hk = (Global.Common.Validation.IsBuySpecialMFUser() && ContextInfo.GetContext().IsAdvanceOrderEnabled
                                    && Global.Common.User.GetLogInType() == Global.Constants.UserType.Worker
                                    && Global.MarketData.TradingSessionType == Global.Constants.User.CpToFnO)
                                || (Global.Common.Validation.IsBuySpecialMFUser() && Global.MarketData.TradingSessionType == Global.Constants.User.FME);
                            break;
                        case "Sell Special(MF)":
                            hk = (Global.Common.Validation.IsSellSpecialMFUser() && ContextInfo.GetContext().IsAdvanceOrderEnabled
                                    && Global.Common.User.GetLogInType() == Global.Constants.UserType.Worker
                                    && Global.MarketData.TradingSessionType == Global.Constants.User.CpToFnO)
                                || (Global.Common.Validation.IsSellSpecialMFUser() && Global.MarketData.TradingSessionType == Global.Constants.User.FME);
                            break;
                    }

                    // New and cancelled orders are always sent fast, whatever hk says. Other
                    // statuses go through the advance path only when hk is set and hl is clear.
                    if (gw.OrderStatus == Global.Constants.NewOrderStatus.NEW || gw.OrderStatus == Global.Constants.NewOrderStatus.CANCELLED)
                    {
                        gt = objOrder.PopulateNormalOrder(gw);
                    }
                    else if (hk && !hl)
                    {
                        gt = objOrder.PopulateAdvanceOrder(gw);
                    }
                    else
                    {
                        gt = objOrder.PopulateNormalOrder(gw);
                    }

                    // True means only that a send was attempted. The send result is kept in gt and
                    // is not checked here.
                    return true;
                }
                // A segment with no matching order object ends here without any send.
                CustomMessageBox.CustomMessageBox.Show(Global.Constants.msgTAO_OrderNotSend, Global.Constants.msgTitle_TransactionFailed, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                return false;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.OnErrorOccurred(this, string.Concat("Pelralix.TradeTiger.Order.OrderControl.CheckOrderValidation", ex.Message, " ", ex.StackTrace));
                return false;
            }
        }

        private bool ModifyOrder()
        {
            try
            {
                // Each segment maps to the exchange code stored on gw. Segments not listed here,
                // such as Buy Special and Sell Cover, leave gw.Exchange unchanged.
                switch (gw.ExchangeSegment)
                {
                    case "Buy Cover":
                    case "Buy":
                        gw.Exchange = "B";
                        break;
                    case "Buy(MF)":
                    case "Sell(MF)":
                    case "Sell":
                    case "Sell Special":
                        gw.Exchange = "S";
                        break;
                    case "Buy Special(MF)":
                    case "Sell Special(MF)":
                        gw.Exchange = "M";
                        break;
                }

                // A scrip that fails CheckString for the segment is rejected. Buy Special and Sell
                // Cover get the "not allowed" wording, while every other segment gets the "does
                // not match" wording.
                if (OMSConstants.CheckString(gw.ScripCode, gw.ExchangeSegment) == false)
                {
                    if (gw.ExchangeSegment == "Buy Special" || gw.ExchangeSegment == "Sell Cover")
                    {
                        CustomMessageBox.CustomMessageBox.Show(string.Concat(Global.Constants.msgERMI_ScriptMismatch, gw.ExchangeSegment, " is not allowed for this scrip."), Global.Constants.msgTitle_ScriptMismatch, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                    CustomMessageBox.CustomMessageBox.Show(string.Concat(Global.Constants.msgERMI_ScriptMismatch, gw.ExchangeSegment, " does not match the selected scrip."), Global.Constants.msgTitle_ScriptMismatch, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.OnErrorOccurred(this, string.Concat("Pelralix.TradeTiger.Order.OrderControl.ModifyOrder", ex.Message, " ", ex.StackTrace));
                return false;
            }
        }

        private void FillFastOrderFields(Global.Constants.OrderTradeType Tradestatus)
        {
            try
            {
                // Each trade type presets the side in iz, the jn index, the jo and jk check boxes
                // and the jl index. Where a branch does not touch a control, that control keeps
                // its current state.
                switch (Tradestatus)
                {
                    case Global.Constants.OrderTradeType.BuySquareOff:
                        iz.SelectedIndex = 0;
                        jn.SelectedIndex = 0;
                        jo.IsChecked = false;

                        // New, rejected and cancelled orders leave jl and jk as they were. Open
                        // and pending orders fix jl at index 2 and disable it.
                        switch (gw.OrderStatus)
                        {
                            case Global.Constants.NewOrderStatus.NEW:
                                break;
                            case Global.Constants.NewOrderStatus.REJECTED:
                                break;
                            case Global.Constants.NewOrderStatus.CANCELLED:
                                break;
                            // A normal trigger selects jl index 1 and a CBO trigger selects index
                            // 3. Both clear jo and jk.
                            case Global.Constants.NewOrderStatus.TriggerReceived:
                                jl.SelectedIndex = 1;
                                jo.IsChecked = false;
                                jk.IsChecked = false;
                                break;
                            case Global.Constants.NewOrderStatus.CboTriggerReceived:
                                jl.SelectedIndex = 3;
                                jo.IsChecked = false;
                                jk.IsChecked = false;
                                break;
                            case Global.Constants.NewOrderStatus.TRADE:
                                jl.SelectedIndex = 0;
                                break;
                            case Global.Constants.NewOrderStatus.OPEN:
                            case Global.Constants.NewOrderStatus.PENDING:
                                jk.IsChecked = true;
                                jl.SelectedIndex = 2;
                                jl.IsEnabled = false;
                                break;
                        }

                        break;
                    case Global.Constants.OrderTradeType.PerProSquareOff:
                        // A triggered order gets jn index 1 when the login is not a Worker or the
                        // order is a stop loss, and index 0 otherwise. Other statuses always use
                        // index 1 without changing jl or jk.
                        if (gw.OrderStatus == Global.Constants.NewOrderStatus.TriggerReceived || gw.OrderStatus == Global.Constants.NewOrderStatus.CboTriggerReceived)
                        {
                            iz.SelectedIndex = 0;
                            if (Global.Common.User.GetLogInType() != Global.Constants.UserType.Worker || gw.OrderType == Global.Constants.OrderType.StopLoss)
                            {
                                jn.SelectedIndex = 1;
                            }
                            else
                            {
                                jn.SelectedIndex = 0;
                            }
                            if (gw.OrderStatus == Global.Constants.NewOrderStatus.CboTriggerReceived)
                            { jl.SelectedIndex = 3; }
                            else
                            {
                                jl.SelectedIndex = 1;
                            }
                            jo.IsChecked = false;
                            jk.IsChecked = false;
                            // This break leaves the switch, so the untriggered defaults below are
                            // skipped.
                            break;
                        }
                        iz.SelectedIndex = 0;
                        jn.SelectedIndex = 1;
                        jo.IsChecked = false;
                        break;
                    // This mirrors the buy square-off with the side index set to 1.
                    case Global.Constants.OrderTradeType.SellSquareOff:
                        iz.SelectedIndex = 1;
                        jn.SelectedIndex = 0;
                        jo.IsChecked = false;

                        switch (gw.OrderStatus)
                        {
                            case Global.Constants.NewOrderStatus.NEW:
                                break;
                            case Global.Constants.NewOrderStatus.REJECTED:
                                break;
                            case Global.Constants.NewOrderStatus.CANCELLED:
                                break;
                            case Global.Constants.NewOrderStatus.TriggerReceived:
                                jl.SelectedIndex = 1;
                                jo.IsChecked = false;
                                jk.IsChecked = false;
                                break;
                            case Global.Constants.NewOrderStatus.CboTriggerReceived:
                                jl.SelectedIndex = 3;
                                jo.IsChecked = false;
                                jk.IsChecked = false;
                                break;
                            case Global.Constants.NewOrderStatus.TRADE:
                                jl.SelectedIndex = 0;
                                break;
                            case Global.Constants.NewOrderStatus.OPEN:
                            case Global.Constants.NewOrderStatus.PENDING:

                                jk.IsChecked = true;
                                jl.SelectedIndex = 2;
                                jl.IsEnabled = false;

                                break;
                        }

                        break;
                    // This mirrors the buy per-pro square-off with the side index set to 1.
                    case Global.Constants.OrderTradeType.SellPerProSquareOff:
                        if (gw.OrderStatus == Global.Constants.NewOrderStatus.TriggerReceived || gw.OrderStatus == Global.Constants.NewOrderStatus.CboTriggerReceived)
                        {
                            iz.SelectedIndex = 1;
                            if (Global.Common.User.GetLogInType() != Global.Constants.UserType.Worker || gw.OrderType == Global.Constants.OrderType.StopLoss)
                            {
                                jn.SelectedIndex = 1;
                            }
                            else
                            {
                                jn.SelectedIndex = 0;
                            }
                            if (gw.OrderStatus == Global.Constants.NewOrderStatus.CboTriggerReceived)
                            { jl.SelectedIndex = 3; }
                            else
                            {
                                jl.SelectedIndex = 1;
                            }
                            jo.IsChecked = false;
                            jk.IsChecked = false;
                            break;
                        }
                        iz.SelectedIndex = 1;
                        jn.SelectedIndex = 1;
                        jo.IsChecked = false;
                        break;
                    case Global.Constants.OrderTradeType.StopLoss:
                        iz.SelectedIndex = 1;
                        jn.SelectedIndex = 0;
                        jo.IsChecked = true;
                        break;
                    // Modify locks jl at index 2, the same as an open or pending square-off.
                    case Global.Constants.OrderTradeType.Modify:
                        iz.SelectedIndex = 0;
                        jn.SelectedIndex = 0;
                        jo.IsChecked = false;
                        jk.IsChecked = true;
                        jl.SelectedIndex = 2;
                        jl.IsEnabled = false;
                        break;
                    case Global.Constants.OrderTradeType.BuyBack:
                        iz.SelectedIndex = 0;
                        // Buy-back uses the same jn rule as a triggered per-pro square-off and
                        // then locks jl at index 1.
                        if (Global.Common.User.GetLogInType() != Global.Constants.UserType.Worker || gw.OrderType == Global.Constants.OrderType.StopLoss)
                        {
                            jn.SelectedIndex = 1;
                        }
                        else
                        {
                            jn.SelectedIndex = 0;
                        }
                        jo.IsChecked = false;
                        jl.SelectedIndex = 1;
                        jl.IsEnabled = false;
                        jk.IsChecked = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are only reported, so the form can be left partly preset.
                Global.GeneralEvents.Reference.OnErrorOccurred(this, string.Concat("Pelralix.TradeTiger.Order.OrderControl.FillFastOrderFields", ex.Message, " ", ex.StackTrace));
            }
        }
    }
}
