/*
 * Builds a square-off order from the selected order-report row and hands it to the OnSqOffAtMarket
 * action. Execute passes Sell to SqOffAtMkt. SqOffAtMkt first rejects rows whose status does not
 * allow a square-off and reports this through a message tuple. It then asks for confirmation
 * through IsMsgBoxReturnYes and fills an IOrder from the row's columns. Finally it delivers the
 * order as (false, "", order) if OrderUtil.IsValidOrderType accepts its advanced and product
 * types. CurrRow must be set before Execute. Failures are logged by two nested catch blocks.
 */
using System;
using System.Data;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
namespace Pelralix.TradeTiger.OrderReport
{
    public partial class SqOffAtMarket : IExecute
    {
        #region Action
        /// <summary>
        /// When Item1 is true, Item2 is a message to show and Item3 is null. When Item1 is false
        /// with an empty message, Item3 is the order to submit.
        /// </summary>
        public Action<Tuple<bool, string, IOrder>> OnSqOffAtMarket;
        #endregion

        #region Func
        /// <summary>
        /// Takes the message text and the box title and returns whether the user confirmed. When it
        /// is unset, the square-off goes ahead without asking.
        /// </summary>
        public Func<string, string, bool> IsMsgBoxReturnYes;           
        #endregion

        #region private variable
        private DataRow _CurrRow;
        #endregion

        #region Properties

        /// <summary>
        /// Row from the order report whose columns supply the status checks and every order field.
        /// </summary>
        public DataRow CurrRow
        {
            get { return _CurrRow; }
            set { _CurrRow = value; }
        }

        public ReportOptions rptCommand
        {
            get { return ReportOptions.SqOffAtMarket; }
        }
        #endregion

        #region Execute 
        public void Execute()
        {
            // Only Sell is passed, so the Sell branches in SqOffAtMkt run and the unknown-type log
            // is not reached from here.
            SqOffAtMkt(OrderType.Sell);
        }
        #endregion

        #region private method
        #region SqOffAtMkt
        private void SqOffAtMkt(OrderType PassOrderType)
        {
            try
            {
                // Parses the row's text cells into the enum and numeric values used by the status
                // checks and by OrderFactory.
                Exchange Part_Exch = Utility.GetExchangeByCode(CurrRow[OrderColumn.Exchange].ToString());
                AdvOrderType Part_AdvOrdType = Utility.GetAdvOrderType(CurrRow[OrderColumn.AdvOrderType].ToString());
                ProductType Part_PrdtType = Utility.GetProductType(CurrRow[OrderColumn.ScripCode].ToString(), Part_Exch, false);
                long Part_TradedQty = CurrRow[OrderColumn.TradedQty].ToString().ToLong();
                OrderCurrentStatus Part_CurrStatus = Utility.GetOrdertatus(CurrRow[OrderColumn.OrderCurrentStatus].ToString().Trim());
                OrderTrackStatus Part_TracStatus = Utility.GetOrderTrackStatus(CurrRow[OrderColumn.OrderTrackingStatus].ToString().Trim());

                // A Modified order whose tracking status is neither PendingModify nor
                // PendingCancel skips the status check below and goes straight to confirmation.
                bool IsModifiedAndSettled = Part_CurrStatus == OrderCurrentStatus.Modified && Part_TracStatus != OrderTrackStatus.PendingModify && Part_TracStatus != OrderTrackStatus.PendingCancel;

                if (!IsModifiedAndSettled)
                {
                    // Currency-margin rows are also let through when they are executed with a
                    // traded quantity above zero, or when they are partially executed.
                    bool IsMarginTraded = Part_PrdtType == ProductType.CurrencyMargin && ((Part_CurrStatus == OrderCurrentStatus.Executed && Part_TradedQty > 0) || Part_CurrStatus == OrderCurrentStatus.PartiallyExecuted);

                    // Any other status outside PartiallyExecuted, Open, ModificationPending,
                    // CancellationPending and Confirmed ends the square-off here. For example, a
                    // non-margin Executed row gets the select-pending-order message.
                    if (!IsMarginTraded && Part_CurrStatus != OrderCurrentStatus.PartiallyExecuted && Part_CurrStatus != OrderCurrentStatus.Open && Part_CurrStatus != OrderCurrentStatus.ModificationPending &&
                        Part_CurrStatus != OrderCurrentStatus.CancellationPending && Part_CurrStatus != OrderCurrentStatus.Confirmed)
                    {
                        if (PassOrderType == OrderType.Sell)
                        {
                            var tuple = Tuple.Create(true, Constants.Msg_SelectPendingOrdertoSqOff, (IOrder)null);
                            if (OnSqOffAtMarket != null)
                                OnSqOffAtMarket(tuple);
                        }
                        return;
                    }
                }

                try
                {
                    string s = Constants.Msg_SquareOffOrderMKT;
                    if (IsMsgBoxReturnYes != null)
                    {
                        // A No answer stops before any order object is built.
                        if (!IsMsgBoxReturnYes(s, Constants.Msg_BoxTitle_SquareOffOrder))
                            return;
                    }
                        
                    // Create Order Object
                    IOrder OrderToSend = OrderFactory.GetOrderObject(Part_Exch, Part_AdvOrdType, null, Part_PrdtType);

                    OrderToSend.InstrumentIdentifier = CurrRow[OrderColumn.ScripCode].ToString().ToUpper();
                    OrderToSend.ScripName = CurrRow[OrderColumn.ScripName].ToString();
                    OrderToSend.SntTime = DateTimeUtils.GetCurrentDateTime();

                    // Rows from the TradingView channel are marked as ClientExe with RecommendedBy
                    // derived from the message type. All other rows are marked as Client.
                    if (CurrRow[OrderColumn.Channel].ToString().Equals(Constants.TRADINGVIEW))
                    {
                        OrderToSend.RecommendedSource = RecommendedSource.ClientExe;
                        OrderToSend.RecommendedBy = CurrRow[OrderColumn.MessageType].ToString().ConvertEnrichMessageRecommChannel(Constants.SEPRATOR, CurrRow[OrderColumn.Channel].ToString(), Constants.TRADING_VIEW);
                    }
                    else
                    {
                        OrderToSend.RecommendedSource = RecommendedSource.Client;
                    }

                    // Overwrites the current time set above with the row's own sent time.
                    OrderToSend.SntTime = CurrRow[OrderColumn.SntTime].ToString();
                    OrderToSend.OrderRecordedBy = CurrRow[OrderColumn.RecordedBy].ToString();                        


                    // The default quantity is the row's pending quantity.
                    int Qty = CurrRow[OrderColumn.PendingQty].ToString().ToInt();

                    decimal SetLimitPrice = CurrRow[OrderColumn.Price].ToString().ToDecimal();
                    // Currency-margin orders go at price 0. A partially executed one becomes a Buy
                    // for pending minus traded, so pending 100 and traded 40 gives 60. Any other
                    // currency-margin status becomes a Sell for the full pending quantity.
                    if (Part_PrdtType == ProductType.CurrencyMargin)
                    {
                        SetLimitPrice = 0;
                        if (Part_CurrStatus == OrderCurrentStatus.PartiallyExecuted)
                        {
                            OrderToSend.OrderType = OrderType.Buy;
                            Qty = CurrRow[OrderColumn.PendingQty].ToString().ToInt() - CurrRow[OrderColumn.TradedQty].ToString().ToInt();
                        }
                        else
                            OrderToSend.OrderType = OrderType.Sell;

                        OrderToSend.MessageType = CurrRow[OrderColumn.MessageType].ToString();

                        // With no message type on the row, a filter is built by joining the
                        // ScripCode column name, the row's InstIdentifier and the OrderNo column
                        // name with SEPRATOR. It selects from the shared order report, and the
                        // first match's PartnerOrderNo is used.
                        if (OrderToSend.MessageType == string.Empty)
                        {
                            DataRow[] desrowscripname = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select(OrderColumn.ScripCode + Constants.SEPRATOR
                                     + CurrRow[OrderColumn.InstIdentifier].ToString() + Constants.SEPRATOR + OrderColumn.OrderNo);

                            // No match or an empty PartnerOrderNo ends the square-off without a
                            // callback or a log entry.
                            if (desrowscripname.Length == 0 || desrowscripname[0][OrderColumn.PartnerOrderNo].ToString() == string.Empty)
                            {
                                return;
                            }
                            OrderToSend.MessageType = desrowscripname[0][OrderColumn.PartnerOrderNo].ToString();
                        }
                    }
                    else
                    {
                        OrderToSend.MessageType = CurrRow[OrderColumn.MessageType].ToString();
                        OrderToSend.OrderType = OrderType.Sell;
                    }

                    OrderToSend.MarketType = CurrRow[OrderColumn.MarketType].ToString();
                    OrderToSend.OrderPrice = SetLimitPrice;
                    // A direct cast, so a DisclosedQty cell that is not a boxed int, such as
                    // DBNull, throws and is logged by the inner catch.
                    OrderToSend.DisclosedQty = (int)CurrRow[OrderColumn.DisclosedQty];
                    OrderToSend.Strategy = CurrRow[OrderColumn.Strategy].ToString();
                    OrderToSend.ExecutedQty = CurrRow[OrderColumn.TradedQty].ToString();

                    // The trigger price is zeroed only for currency-margin orders whose
                    // factory-assigned product type counts as a market product. Otherwise it comes
                    // from the row.
                    if (Part_PrdtType == ProductType.CurrencyMargin && OrderUtil.IsMarketProduct(OrderToSend.ProductType))
                    {
                        OrderToSend.TriggerPrice = 0;
                    }
                    else
                    {
                        OrderToSend.TriggerPrice = CurrRow[OrderColumn.TrigPrice].ToString().ToDecimal();
                    }

                    OrderToSend.GroupName = CurrRow[OrderColumn.GroupName].ToString();
                    OrderToSend.Validity = Utility.GetOrderValidity(CurrRow[OrderColumn.Validity].ToString());

                    // A GTD bracket order is sent with Day validity and no GTD date. Every other
                    // order keeps the row's validity and validity date.
                    if (OrderToSend.Validity == OrderValidity.GTD && OrderToSend.AdvOrderType == AdvOrderType.Bracket)
                    {
                        OrderToSend.Validity = OrderValidity.Day;
                        OrderToSend.GTDDate = string.Empty;
                    }
                    else
                    {
                        OrderToSend.Validity = Utility.GetOrderValidity(CurrRow[OrderColumn.Validity].ToString());
                        OrderToSend.GTDDate = CurrRow[OrderColumn.ValidityDate].ToString();
                    }

                    // Turns a null date into an empty string, so later code sees one empty form.
                    if (string.IsNullOrEmpty(OrderToSend.GTDDate))
                    {
                        OrderToSend.GTDDate = string.Empty;
                    }

                    OrderToSend.Quantity = Qty;

                    // A partially executed bracket order being bought back goes out with trailing
                    // points, target and child stop-loss all at zero. The cast is checked, so an
                    // order object that is not an IBracketOrder is left unchanged.
                    if (OrderToSend.AdvOrderType == AdvOrderType.Bracket && Part_CurrStatus == OrderCurrentStatus.PartiallyExecuted && OrderToSend.OrderType == OrderType.Buy)
                    {
                        IBracketOrder BracketOrder = OrderToSend as IBracketOrder;
                        if (BracketOrder != null)
                        {
                            BracketOrder.TrailingPoints = 0;
                            BracketOrder.TargetPrice = 0;
                            BracketOrder.ChildSLPrice = 0;
                        }
                    }

                    // Clears this shared flag in Constants before the order is handed on.
                    Constants.IsParenetgotExe = false;

                    if (PassOrderType == OrderType.Sell)
                    {
                        // The channel code is copied from the row in every case except a
                        // non-TradeTiger user on the IGNITE channel, who gets IgniteChannelCode.
                        if (Constants.MyUser == Constants.User.TradeTiger)
                        {
                            OrderToSend.ChannelCode = CurrRow[OrderColumn.Channel].ToString();
                        }
                        else if (CurrRow[OrderColumn.Channel].ToString() == Constants.IGNITE)
                        {
                            OrderToSend.ChannelCode = Constants.IgniteChannelCode;
                        }
                        else if (CurrRow[OrderColumn.Channel].ToString().Equals(Constants.IGNITE) && CurrRow[OrderColumn.Channel].ToString().StartsWith(Constants.TRADINGVIEW + Constants.SEPRATOR))
                        {
                            OrderToSend.ChannelCode = CurrRow[OrderColumn.Channel].ToString();
                        }
                        else
                        {
                            OrderToSend.ChannelCode = CurrRow[OrderColumn.Channel].ToString();
                        }

                        // An order whose advanced type and product type fail this check is dropped
                        // without a callback.
                        if (OrderUtil.IsValidOrderType(OrderToSend.AdvOrderType, OrderToSend.ProductType))
                        {
                            var tuple1 = Tuple.Create(false, "", OrderToSend);
                            if (OnSqOffAtMarket != null)
                                OnSqOffAtMarket(tuple1);
                            else
                            {
                                var tuple = Tuple.Create(true, Constants.Msg_SelectTradedQtyToSqOff, (IOrder)null);
                                if (OnSqOffAtMarket != null)
                                    OnSqOffAtMarket(tuple);
                            }
                        }
                    }
                    else
                    {
                        GeneralEvents.Reference.DLoggerError(null, "UnKnown Order Type : " + PassOrderType.ToString());
                    }
                }
                catch (Exception ex1)
                {
                    // Covers failures from the confirmation prompt through building and delivering
                    // the order.
                    GeneralEvents.Reference.DLoggerError("SqOffAtMkt => Excep pass order", ex1.Message + " , StackTrace : " + ex1.StackTrace);
                }
            }
            catch (Exception ex)
            {
                // Covers failures while reading and parsing the row's status and type cells.
                GeneralEvents.Reference.DLoggerError("SqOffAtMkt - Error in Sqoff.", ex.Message + " , StackTrace : " + ex.StackTrace);
            }
        }
        #endregion
        #endregion
    }
}
