/*
 * Validates and dispatches admin-report actions taken on a report grid: quantity transfers between
 * margin and investment, client, scrip and exchange checks, and bulk market orders built from
 * position rows. The validators read the selected DataRow and the entry box ff. On the first rule
 * that fails they show a warning box and return false, and they log exceptions instead of
 * throwing. Transfer builds a transfer request and hands it to SendDataToAP.ExecutionReport.
 * ProcessAllOpenTrade turns rows into market orders through GetOrderAfterValidation, which skips
 * cover-order rows, and passes the result to the OnProcessAllOrderNew or OnModifyCancelOrder
 * handlers. Login data from LoginDataProcess.loginReturn supplies the client filter, the sender id
 * and the ASP-only order fields.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        #region  Private Function

        /// <summary>
        /// Returns true when the codes pass the client check or when no code is available at all.
        /// If no codes are passed, it falls back to the selected item of bx. A failure is marked
        /// only by the warning and false, and any exception is logged and also yields false.
        /// </summary>
        private bool ShowDebitInterestCalculator(string scripCodes = null)
        {
            try
            {
                if (scripCodes.Empty())
                {
                    scripCodes = bx.SelectedItem != null ? bx.SelectedItem.ToStringExt() : null;
                }

                if (!scripCodes.Empty())
                {
                    // When the text contains the login's client filter value, it is treated as a
                    // comma-separated list and every part must pass IsClient. For example, "A,B"
                    // fails as soon as one part does not, showing a single warning.
                    if (scripCodes.Contains(LoginDataProcess.loginReturn.ClientFilters))
                    {
                        string[] strSplitter = scripCodes.Split(',');
                        if (strSplitter != null)
                        {
                            foreach (string scripCode in strSplitter)
                            {
                                if (!scripCode.IsClient())
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select only client's scrip code(s)", "Clear filter", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                    return false;
                                }
                            }
                        }
                    }
                    else if (!scripCodes.IsClient())
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select only client's scrip code(s)", "Clear filter", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                {
                    // There is nothing to check, so an empty selection counts as valid.
                    return true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog(this, ex.ToStringExt());
                return false;
            }
            return true;
        }

        private void Transfer(string[] arrParams, string sClientCode)
        {
            try
            {
                // The UID is the fixed key with "0.0" appended as text, while UniqKey holds the
                // key alone.
                var sUniqueKEY = 1147 + "0.0";
                OrderReportHeader order = new OrderReportHeader { SessionId = Constants.SessionID.ToString(), UniqKey = 1147.ToString() };
                order.UID = sUniqueKEY;
                order.Remarks = "";
                order.ClosedTrade = @"0.0";
                order.OpenTrade = @"0.0";
                order.Trigger = "";
                order.LastTradedPrice = "0.0";
                var transferObj = new MargintoInvestment();
                transferObj.ObjReport_Header = order;
                transferObj.ToClientCode = sClientCode;
                transferObj.Sub_BrokerCode = "0";
                transferObj.TransferType = Constants.TransferType.GroupTrasfer;
                transferObj.TranfeBy = LoginDataProcess.loginReturn.UserID;
                transferObj.FromScripCode = Convert.ToDouble(arrParams[0]);
                transferObj.ToScripCode = Convert.ToDouble(arrParams[1]);
                transferObj.InventoryFrom = Convert.ToDouble(arrParams[3]);
                order.ReportHeader.ReportName = ReportsName.TransferToClient;
                // A value that converts to a positive integer means Transfer From, and zero or a
                // negative value means Transfer To.
                if (Convert.ToDouble(arrParams[2]).ConvertToInt() > 0)
                {
                    transferObj.TransferAction = "Transfer From";
                }
                else
                {
                    transferObj.TransferAction = "Transfer To";
                }
                // The request is serialized with ToStringExt and sent through w, and no outcome is
                // returned to the caller.
                SendDataToAP.ExecutionReport(w, transferObj.ToStringExt());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog(this, ex.ToStringExt());
            }
        }

        #endregion

        #region  Validation Function

        /// <summary>
        /// Checks run in order and the first failure shows its own warning. InvestmentToMargin
        /// compares against INVQTY, MarginToInvestment against the row's absolute QTY, and every
        /// other option against AVLQTY. A missing column or a DBNull cell makes Convert throw,
        /// which is logged and returns false with no message.
        /// </summary>
        private bool ValidateTransferQuantity(DataRow dr, ReportOptions enmReportOptions)
        {
            try
            {
                double availableQty, enteredQty;
                if (enmReportOptions == ReportOptions.InvestmentToMargin)
                {
                    availableQty = Convert.ToDouble(dr[Constants.INVQTY]);
                    if (ff.Text.Empty())
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please enter quantity.", "Investment to margin", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    enteredQty = ff.Text.ConvertFromString<double>();
                    // Fractional entries of at least one pass here. For example, 1.5 against an
                    // investment of 2 is accepted, while 0.5 is rejected.
                    if (enteredQty < 1d)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Quantity should be at least 1.", "Investment to margin", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    if (enteredQty > availableQty)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Entered quantity is more than investment quantity.", "Investment to margin", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    return true;
                }

                if (enmReportOptions == ReportOptions.MarginToInvestment)
                {
                    // The product is resolved from the row's product text and exchange, and
                    // anything other than Margin stops the transfer.
                    if (HelperReport.ConvertProductName(dr[Constants.PRODUCT].ToStringExt(), ConvertHelper.ConvertExchange(dr[Constants.EQ].ToStringExt())) != ProductType.Margin)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Only margin product can be transferred.", "Margin to investment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    // The position sign is dropped, so long and short rows both give a size. For
                    // example, -30 gives 30, so an entry of 30 is accepted below and 40 is
                    // rejected.
                    long positionQty = Math.Abs(Convert.ToInt64(dr[Constants.QTY]));
                    if (positionQty == 0L)
                    {
                        CustomMessageBox.CustomMessageBox.Show("No quantity available to transfer.", "Margin to investment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    // The entry is parsed as int for this zero test and as long for the limit test
                    // further down.
                    if (ff.Text.Empty() || ff.Text.ConvertFromString<int>() == 0)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Please enter valid quantity.", "Margin to investment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    // Any positive volatility value blocks the transfer, while an empty or zero
                    // value passes.
                    if (dr[Constants.VOLATILITY].ToStringExt().ConvertFromString<long>() > 0L)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Order with volatility cannot be transferred.", "Margin to investment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    if (ff.Text.ConvertFromString<long>() > positionQty)
                    {
                        CustomMessageBox.CustomMessageBox.Show("Entered quantity is more than position quantity.", "Margin to investment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return false;
                    }
                    return true;
                }

                // Every option other than the two above is validated against the available
                // quantity. For example, with 100 available, 100 passes while 101 or 0.5 is
                // rejected.
                availableQty = Convert.ToDouble(dr[Constants.AVLQTY]);
                if (ff.Text.Empty())
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter quantity.", "Transfer", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return false;
                }
                enteredQty = ff.Text.ConvertFromString<double>();
                if (enteredQty < 1d)
                {
                    CustomMessageBox.CustomMessageBox.Show("Quantity should be at least 1.", "Transfer", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return false;
                }
                if (enteredQty > availableQty)
                {
                    CustomMessageBox.CustomMessageBox.Show("Entered quantity is more than available quantity.", "Transfer", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog("ValidateTransferQuantity-->", ex.ToStringExt());
                return false;
            }
        }

        /// <summary>
        /// When bv is at index 2 the lookup uses the SYMBOL column instead of SCRIP. A blank
        /// exchange or scrip returns false without a message, while a name that
        /// MarketData.GetScripCode cannot resolve shows a warning first.
        /// </summary>
        private bool IsScripAvailable(DataRow dr)
        {
            try
            {
                string scrip = bv.SelectedIndex != 2 ? Convert.ToString(dr[Constants.SCRIP]) : Convert.ToString(dr[Constants.SYMBOL]);
                if (Convert.ToString(dr[Constants.EQ]).Empty() || scrip.Empty())
                {
                    return false;
                }
                if (MarketData.GetScripCode(dr[Constants.EQ].ToStringExt(), scrip).Empty())
                {
                    CustomMessageBox.CustomMessageBox.Show("Scrip not found.", "Clear filter", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog("", "Error: " + ex.StackTrace + " Message: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Static, so it can be called without an instance. Only the listed options can succeed:
        /// the first group accepts NSE or a scrip found in ReverseNCScripMaster, and the second
        /// accepts BSE or a scrip in ReverseBCScripMaster. Any other option leaves the result false
        /// and shows the warning.
        /// </summary>
        public static bool ValidateExchange(string scripName, string exchange, ReportOptions act)
        {
            bool Result = false;
            try
            {
                switch (act)
                {
                    case ReportOptions.CancelNormal:
                    case ReportOptions.CancelMulti:
                    case ReportOptions.PendingOrder:
                    case ReportOptions.HistoricalOrderBook:
                    case ReportOptions.CancelAllModifyByClient:
                    case ReportOptions.Rejection:
                        // The exchange name is compared without regard to case, so "nse" also
                        // passes.
                        if (exchange.EqualsIgnoreCase("NSE"))
                            Result = true;
                        else if (MarketData.ReverseNCScripMaster.Contains(scripName))
                            Result = true;
                        break;
                    case ReportOptions.CancelNormalBSE:
                    case ReportOptions.CancelMultiBSE:
                    case ReportOptions.Squreup:
                    case ReportOptions.NetPositionBSE:
                    case ReportOptions.SquareUpBSE:
                    case ReportOptions.OpenTradeBSE:
                        if (exchange.EqualsIgnoreCase("BSE"))
                            Result = true;
                        else if (MarketData.ReverseBCScripMaster.Contains(scripName))
                            Result = true;
                        break;
                }
                // If an exception is raised earlier, control jumps to the catch and this warning
                // is not shown, though false is still returned.
                if (Result == false)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult MBR = CustomMessageBox.CustomMessageBox.Show("Please select proper exchange.", "Clear filter", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog("", "Error: " + ex.StackTrace + " Message: " + ex.Message);
            }
            return Result;
        }

        #endregion


        #region  Void Process All Order
        /// <summary>
        /// Orders are sent only when OnProcessAllOrderNew has a subscriber and at least one order
        /// survived validation. Otherwise only an information message is shown, even if rows were
        /// given.
        /// </summary>
        private void ProcessAllOpenTrade(List<DataRow> lstArrParams, bool isMOOClosed, ReportOptions enmReportOptions)
        {
            try
            {
                // Item1 reports whether any cover-order row was skipped, and Item2 holds the
                // market orders built from the other rows.
                var orders = GetOrderAfterValidation(lstArrParams, enmReportOptions);
                bool isSliceExist = orders.Item1;
                var lstOrders = orders.Item2;

                if (OnProcessAllOrderNew != null && lstOrders.Count() > 0)
                {
                    //Message to show that slices has executed.
                    if (isSliceExist)
                    {
                        var result = Tuple.Create(true, "Iceberg or Dynamic Iceberg order cannot process all. You need to click on each order to process.", (IOrder)null);
                        ShowSliceResult(result);
                    }


                    // With isMOOClosed only the first order goes to OnModifyCancelOrder, and
                    // nothing is sent when that handler has no subscriber.
                    if (isMOOClosed)
                    {
                        if (OnModifyCancelOrder != null)
                        {
                            OnModifyCancelOrder(lstOrders.FirstOrDefault(), OrderInvoke.ProcessAllSequence);
                        }
                    }
                    else
                    {
                        // If GetOrdersIncludeModify returns as many orders as were built, all of
                        // them go straight out as market orders. A smaller count means some were
                        // left out, and the user is asked whether to send only the remainder.
                        var selectedOrders = GetOrdersIncludeModify(lstOrders);
                        if (lstOrders.Count() == selectedOrders.Count())
                        {
                            OnProcessAllOrderNew(lstOrders, OrderType.Market, OrderInvoke.ProcessAllSequence);
                        }
                        else
                        {
                            // The YesNo prompt is treated as confirmed only when the result
                            // compares equal to Yes.
                            bool result = CustomMessageBox.CustomMessageBox.Show("You have selected some modify outstanding orders. All Modify order will not process including OR volatility order. Please click on each order from excel and modify it before process. Do you want to process clicked order only?", "", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes;
                            if (result)
                            {
                                OnProcessAllOrderNew(selectedOrders, OrderType.Market, OrderInvoke.ProcessAllSequence);
                            }
                        }
                    }
                }
                else
                {
                    //Message to show that slices has executed.
                    if (isSliceExist)
                    {
                        var result = Tuple.Create(true, "Iceberg or Dynamic Iceberg order cannot process all. You need to click on each order to process.", (IOrder)null);
                        ShowSliceResult(result);
                    }
                    else
                    {
                        // Reached when no cover-order row was skipped and either no order was
                        // built or OnProcessAllOrderNew has no subscriber.
                        var result = Tuple.Create(true, "All are Market order", (IOrder)null);
                        ShowSliceResult(result);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog("MainWindow-->ProcessAllOpenTrade", ex.StackTrace + " Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds one market order from a row, with the side taken from the sign of QTY: zero or
        /// positive gives Sell and negative gives Buy. Unlike GetOrderAfterValidation, it sets the
        /// quantity to 0 and keeps cover orders, marking them with AdvOrderType.CoverOrder. An
        /// exception before construction returns null, and one after construction returns a partly
        /// filled order.
        /// </summary>
        private IOrder CreateOrder(DataRow dr, ReportOptions enmReportOptions)
        {
            IOrder o = null;
            try
            {
                var exchange = ConvertHelper.ConvertExchange(dr[Constants.EQ].ToStringExt());
                // OpenTradeBSE forces BSE and CancelNormal forces NSE regardless of the row, while
                // other options keep the row's exchange.
                if (enmReportOptions == ReportOptions.OpenTradeBSE)
                    exchange = Exchange.BSE;
                else if (enmReportOptions == ReportOptions.CancelNormal)
                    exchange = Exchange.NSE;

                ProductType productType = HelperReport.ConvertProductName(dr[Constants.PRODUCT].ToStringExt(), exchange);

                //Adv Order Type
                AdvOrderType advOrderType = AdvOrderType.None;
                if (productType == ProductType.CO)
                    advOrderType = AdvOrderType.CoverOrder;


                o = new Pelralix.TradeTiger.Global.Order(exchange, advOrderType, null, productType);

                o.ScripName = dr[Constants.SCRIP].ToStringExt();
                o.ClientCode = dr[Constants.CLIENT].ToStringExt();
                o.userId = dr[Constants.USERID].ToStringExt();
                o.ClientName = dr[Constants.CLIENTNAME].ToStringExt();

                o.OrderType = OrderType.Market;

                if (dr[Constants.QTY].ToStringExt().ConvertToInt() >= 0)
                    o.BSType = BuySellType.Sell;
                else
                    o.BSType = BuySellType.Buy;
                o.OrderTotalQty = 0;
                o.Tag = "SQUP";
                o.Validity = OrderValidity.DAY;

                // Volatility is copied only when the cell has text, and otherwise the order's
                // value is left untouched.
                if (!dr[Constants.VOLATILITY].ToStringExt().Empty())
                    o.Volatility = dr[Constants.VOLATILITY].ToStringExt().ConvertToInt();

                //Only ASP
                if (LoginDataProcess.loginReturn.userType == (int)Constants.User.ASP)
                {
                    o.L4_IP = L4LoginInfo.IPAddresses;
                    o.L4_MAC = L4LoginInfo.MACAddress;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog("CreateOrder-->", ex.ToStringExt());
            }
            return o;
        }

        /// <summary>
        /// Returns a flag telling whether any cover-order row was skipped, plus one market order
        /// for each other row in input order. An exception stops the loop and returns the orders
        /// built so far with the flag as it stood, so a null list gives an empty list.
        /// </summary>
        private Tuple<bool, List<IOrder>> GetOrderAfterValidation(List<DataRow> lstArrParams, ReportOptions enmReportOptions)
        {
            List<IOrder> lstObjOrd = new List<IOrder>();
            IOrder objOrd = null;

            bool isSlice = false;
            try
            {
                for (int i = 0; i < lstArrParams.Count(); i++)
                {
                    DataRow dr = lstArrParams[i];
                    var exchange = ConvertHelper.ConvertExchange(dr[Constants.EQ].ToStringExt());

                    // These exchange overrides differ from CreateOrder's: CancelAllModifyByClient
                    // and Rejection force NSE, and CancelMultiBSE and Squreup force BSE.
                    if (enmReportOptions == ReportOptions.CancelAllModifyByClient || enmReportOptions == ReportOptions.Rejection)
                        exchange = Exchange.NSE;

                    else if (enmReportOptions == ReportOptions.CancelMultiBSE || enmReportOptions == ReportOptions.Squreup)
                        exchange = Exchange.BSE;

                    ProductType prdType = HelperReport.ConvertProductName(dr[Constants.PRODUCT].ToStringExt(), exchange);

                    // Cover-order rows are never built here and only raise the flag that
                    // ProcessAllOpenTrade reads.
                    if (prdType == ProductType.CO)
                    {
                        isSlice = true;
                        continue;
                    }

                    objOrd = new Global.Order(exchange, AdvOrderType.None, null, prdType);

                    objOrd.ScripName = dr[Constants.SCRIP].ToStringExt();
                    objOrd.ClientCode = dr[Constants.CLIENT].ToStringExt();
                    objOrd.userId = dr[Constants.USERID].ToStringExt();
                    objOrd.ClientName = dr[Constants.CLIENTNAME].ToStringExt();

                    objOrd.OrderType = OrderType.Market;

                    // The sign of the row quantity sets the side and its absolute value sets the
                    // size. For example, -25 gives a Buy of 25 and 40 gives a Sell of 40. A zero
                    // or unparsable quantity gives a Sell of 0.
                    int qty = dr[Constants.QTY].ToStringExt().ConvertToInt();
                    if (qty < 0)
                        objOrd.BSType = BuySellType.Buy;
                    else
                        objOrd.BSType = BuySellType.Sell;
                    objOrd.OrderTotalQty = Math.Abs(qty);
                    objOrd.Tag = "SQUP";
                    objOrd.Validity = OrderValidity.DAY;

                    if (!dr[Constants.VOLATILITY].ToStringExt().Empty())
                        objOrd.Volatility = dr[Constants.VOLATILITY].ToStringExt().ConvertToInt();


                    // For ASP users, the L4 IP and MAC from L4LoginInfo are attached to each
                    // order, as CreateOrder does.
                    if (LoginDataProcess.loginReturn.userType == (int)Constants.User.ASP)
                    {
                        objOrd.L4_IP = L4LoginInfo.IPAddresses;
                        objOrd.L4_MAC = L4LoginInfo.MACAddress;
                    }
                    lstObjOrd.Add(objOrd);

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireErrorLog("GetOrderAfterValidation-->", ex.ToStringExt());
            }
            // The flag is true only when at least one cover-order row was met before the loop
            // ended.
            return Tuple.Create(isSlice, lstObjOrd);
        }
        #endregion
    }
}
