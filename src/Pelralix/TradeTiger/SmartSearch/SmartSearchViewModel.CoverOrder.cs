/*
 * Builds a cover-order child order from an order-book row by finding its child row through
 * SSUtility.GetFNOChildOrder, using the parent's request ID as the key. Status is checked first: a
 * child whose status is outside the accepted set yields null, with a message box for non-bulk
 * calls. Otherwise a market order is created and filled mostly from the child row, with some
 * fields taken from the parent row. It gets bracket-order values when it implements IBracketOrder
 * and contract details that depend on the exchange. Any exception is logged, and whatever item
 * exists at that point is returned.
 */
using System;
using System.ComponentModel;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null when no child row exists or its status is rejected; isExitPlaced zeroes the
        /// remaining quantity and isBulkOrder suppresses the message box.
        /// </summary>
        private IOrder GetCoverChildOrder(OrderType action, bool isExitPlaced, DataRow row, bool isBulkOrder = false)
        {
            IOrder item = null;
            try
            {
                DataRow[] childRows = null;
                // When the lookup source is null, the lookup is skipped and the method takes the
                // same null-return path as an empty match.
                if (SSUtility.GetFNOChildOrder != null)
                {
                    childRows = SSUtility.GetFNOChildOrder.Select(Convert.ToString(row[OrderBookColumnsConstants.COL_REQUEST_ID]));
                }
                if (childRows == null || childRows.Length <= 0)
                {
                    return null;
                }
                else
                {
                    // Only the first matching child row is used; any further matches are ignored.
                    DataRow childRow = childRows[0];
                    // The status code is read as text and then parsed, so a missing or non-numeric
                    // value throws and ends in the catch block.
                    OrderCurrentStatus currentStatus = (OrderCurrentStatus)Convert.ToInt32(Convert.ToString(childRow[OrderBookColumnsConstants.COL_ORD_CURR_STATUS_CODE]));
                    // Awaited, Pending, PartialExecution, Executed and Executed_Closed pass; any
                    // other status rejects the order.
                    if (currentStatus != OrderCurrentStatus.Awaited && currentStatus != OrderCurrentStatus.Pending && (currentStatus != OrderCurrentStatus.PartialExecution && currentStatus != OrderCurrentStatus.Executed) && currentStatus != OrderCurrentStatus.Executed_Closed)
                    {
                        if (!isBulkOrder)
                        {
                            string message = "";
                            if (action == OrderType.Sell)
                            {
                                message = Resource.COVER_ORDER_SAME_SIDE_ADD_MSG;
                            }
                            CustomMessageBox.CustomMessageBox.Show(message, Resource.INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        }
                        return null;
                    }
                    else
                    {
                        // The side comes from the parent row and decides which price column of the
                        // child row is read.
                        BuySellType buySellType = (BuySellType)Convert.ToInt32(Convert.ToString(row[OrderBookColumnsConstants.COL_BUY_SELL_FLAG]));
                        decimal orderPrice;
                        if (buySellType == BuySellType.Buy)
                        {
                            orderPrice = Convert.ToDecimal(Convert.ToString(childRow[OrderBookColumnsConstants.COL_BUY_ORD_PRICE]));
                        }
                        else
                        {
                            orderPrice = Convert.ToDecimal(Convert.ToString(childRow[OrderBookColumnsConstants.COL_SELL_ORD_PRICE]));
                        }
                        AdvOrderType advOrderType = AdvOrderType.CoverOrder;
                        // A market-type value equal to Constants.SubscribeAll creates the order
                        // for NCDX; every other value creates it for BSE.
                        if (Convert.ToString(childRow[OrderBookColumnsConstants.COL_MKT_TYPE]).Equals(Constants.SubscribeAll))
                            item = OrderBookHelper.CreateMarketOrder(Exchange.NCDX, advOrderType, null, ProductType.Intraday);
                        else
                            item = OrderBookHelper.CreateMarketOrder(Exchange.BSE, advOrderType, null, ProductType.Intraday);
                        item.OrderType = buySellType;
                        // Status, account, reason and market price come from the parent row, while
                        // the fields set after this point come from the child row.
                        item.CurrentStatus = (OrderCurrentStatus)Convert.ToInt32(Convert.ToString(row[OrderBookColumnsConstants.COL_ORD_CURR_STATUS_CODE]));
                        item.AccountID = Convert.ToString(row[OrderBookColumnsConstants.COL_CLIENT_ID]);
                        item.ActionReasonID = Convert.ToString(row[OrderBookColumnsConstants.COL_USER_REASON_ID]);
                        item.AtMarketPrice = Convert.ToDecimal(Convert.ToString(row[OrderBookColumnsConstants.COL_LAST_TRADE_PRICE]));
                        item.BrokerClientType = Convert.ToString(childRow[OrderBookColumnsConstants.COL_INVESTOR_TYPE]);
                        item.BSApplicationID = null;
                        item.ClientInstrumentType = Convert.ToString(childRow[OrderBookColumnsConstants.COL_PRODUCT_TYPE]);
                        item.CreditClosingApprovalReqFlag = OrderType.Sell;
                        item.IntradayCreditClosingOrderFlag = ProductType.Margin;
                        item.CurDateTimeMilli = Convert.ToDouble(Convert.ToString(childRow[OrderBookColumnsConstants.COL_LAST_TRADED_TIME]));
                        item.CurrOpenOrderEventSource = RecommendedSource.None;
                        // The exchange is read back from the created item and drives both the
                        // scrip master lookup and the switch below.
                        Exchange exchange = item.Exchange;
                        ScripMaster scripMaster = (ScripMaster)OrderBookHelper.GetScripMasterForSelectedExchange(exchange.ToString(), Convert.ToString(childRow[OrderBookColumnsConstants.COL_SCRIP_CODE]));
                        item.CompanyName = Helper.GetStockName(scripMaster);
                        item.CompanySymbol = Helper.GetStockSymbol(scripMaster);
                        item.RequestID = Convert.ToString(childRow[OrderBookColumnsConstants.COL_REQUEST_ID]);
                        item.ValidityType = OrderValidity.Day;
                        item.CurrMarketPrice = Convert.ToString(childRow[OrderBookColumnsConstants.COL_LAST_TRADE_PRICE]);
                        item.StopLossTriggerPrice = Convert.ToDouble(Convert.ToString(childRow[OrderBookColumnsConstants.COL_STOP_LOSS_TRIGGER_PRICE]));
                        // Bracket fields are set only when the created order implements
                        // IBracketOrder, so the remaining quantity is also left unset otherwise.
                        IBracketOrder bracketOrder = item as IBracketOrder;
                        if (bracketOrder != null)
                        {
                            bracketOrder.BOParentOrdNo = Convert.ToDecimal(Convert.ToString(childRow[OrderBookColumnsConstants.COL_REQUEST_ID]));
                            bracketOrder.BOParentOrderType = OrderType.Sell;
                            bracketOrder.BOLeg = (BracketOrderLegType)Convert.ToInt32(Convert.ToString(childRow[OrderBookColumnsConstants.COL_BRACKET_ORDER_LEG]));
                            if (isExitPlaced)
                                item.RemainingQuantity = 0;
                            else
                                item.RemainingQuantity = Convert.ToDecimal(Convert.ToString(row[OrderBookColumnsConstants.COL_REMAINING_QTY]));
                            // The price is multiplied by 100 into just one tick field, chosen by
                            // side: a Buy at 12.5 sets BOTargetProfitTickPts to 1250, while a Sell
                            // sets BOStopLossTickPts instead.
                            if (buySellType == BuySellType.Buy)
                                bracketOrder.BOTargetProfitTickPts = orderPrice * 100;
                            else
                                bracketOrder.BOStopLossTickPts = orderPrice * 100;
                            // Disclosed quantity is multiplied by 100 the same way, so 5 becomes
                            // 500.
                            bracketOrder.BODisclosedQty = Convert.ToDecimal(Convert.ToString(childRow[OrderBookColumnsConstants.COL_DISCLOSED_QTY])) * 100;
                        }
                        // Each case casts scripMaster to the type for its exchange; a lookup
                        // returning another type throws InvalidCastException, which the catch
                        // block handles. Exchanges not listed leave expiry, option type and strike
                        // price unset.
                        switch (exchange)
                        {
                            case Exchange.BSE:
                            case Exchange.NSE:
                                item.ExpiryDate = OrderBookHelper.GetDerExpiryDate((DerScripMaster)scripMaster);
                                item.OptionType = OrderBookHelper.GetDerOptionType((DerScripMaster)scripMaster);
                                item.StrikePrice = OrderBookHelper.GetDerStrikePrice((DerScripMaster)scripMaster);
                                break;
                            case Exchange.NCDX:
                            case Exchange.MCX:
                                // NCDX and MCX take only the strike price, leaving expiry and
                                // option type as created.
                                item.StrikePrice = ((CommScripMaster)scripMaster).StrikePrice;
                                break;
                            case Exchange.CDSL:
                            case Exchange.NSX:
                                item.ExpiryDate = OrderBookHelper.GetDerExpiryDate((CurrencyScripMaster)scripMaster);
                                item.OptionType = OrderBookHelper.GetDerOptionType((CurrencyScripMaster)scripMaster);
                                item.StrikePrice = OrderBookHelper.GetDerStrikePrice((CurrencyScripMaster)scripMaster);
                                break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged and not rethrown; if it occurs after the order was
                // created, the partly filled item is still returned.
                GeneralEvents.Reference.ApplicationEvent(Resource.AUDIT_COVER_GENERATOR_INITIALIZE, ex);
            }
            return item;
        }
    }
}
