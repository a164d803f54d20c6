/*
 * Builds the separator-delimited text for a direct buy or sell order by appending fields in a
 * fixed order, with OrderConstants.QuotationMark between them. PrepareBuySellDirectSpecificString
 * picks a layout from the order's RecommendedSource: PelralixIgnite and CashTrader each build
 * their own field sequence, and every other source is handed to PrepareDirectOrderString. Both
 * builders read TTConstantFactory.CurrentLoggedInUser to choose the exchange and tag fields. Some
 * paths change CustomerId on the order passed in. Any exception is logged and turned into an empty
 * string, so callers get "" instead of an exception.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public static partial class OrderServiceUtility
    {
        /// <summary>
        /// To Prepare  String for Group Order
        /// </summary>
        /// <returns>
        /// String containing group orders
        /// </returns>
        private static string PrepareBuySellDirectSpecificString(IOrder orderToPrepare, string custId,
                                                                         OrderInvoke orderInvoke = OrderInvoke.MainApp)
        {
            // Bad input ends up here as well: an AssociatedUniqueId with fewer than four '|' parts
            // throws at the index reads below, and the catch returns an empty string.
            try
            {
                var preparedOrder = new StringBuilder();
                // The Ignite layout is: customer or client code, exchange, tag, source number,
                // script code, first app order id, order-type code, quantity, second app order id,
                // and a closing literal 43.
                if (orderToPrepare.RecommendedSource == RecommendedSource.PelralixIgnite)
                {
                    //  Changes for User Not Login

                    if (TTConstantFactory.CurrentLoggedInUser !=
                        Constants.User.WithStockAccount)
                    {
                        // Users other than WithStockAccount get the generic layout instead.
                        // CustomerId is cleared on orderToPrepare itself before the hand-off.
                        orderToPrepare.CustomerId = null;
                        return PrepareDirectOrderString(orderToPrepare);
                    }
                    // These defaults stay in place when AssociatedUniqueId is null: an empty
                    // client code and 43 for both order ids.
                    string IgClientCode = string.Empty;
                    var IgIclickAppOrderId = "43";
                    var IgAppOrderId = "43";
                    if (orderInvoke == OrderInvoke.Group)
                    {
                        // Group orders take the customer field from the order rather than from the
                        // parsed client code.
                        preparedOrder.Append(orderToPrepare.CustomerId).Append(OrderConstants.QuotationMark);
                    }
                    else
                    {
                        if (TTConstantFactory.CurrentLoggedInUser == Constants.User.WithStockAccount)
                        {
                            if (orderToPrepare.AssociatedUniqueId != null)
                            {
                                // Part 0 is the client code and parts 2 and 3 are the two order
                                // ids; part 1 is not read. For example, "C1|x|55|66" gives client
                                // C1, first id 55 and second id 66.
                                var cleintCode = orderToPrepare.AssociatedUniqueId.Split('|');
                                IgClientCode = cleintCode[0];
                                IgIclickAppOrderId = cleintCode[2];
                                IgAppOrderId = cleintCode[3];
                            }
                            preparedOrder.Append(IgClientCode).Append(OrderConstants.QuotationMark);
                        }
                        else
                        {
                            preparedOrder.Append(orderToPrepare.CustomerId).Append(OrderConstants.QuotationMark);
                        }
                    }

                    // Dealer and Franchisee users get StockExchange and all other user types get
                    // FutureExchange. All three layouts in this file apply the same rule.
                    if (TTConstantFactory.CurrentLoggedInUser == Constants.User.Dealer ||
                        TTConstantFactory.CurrentLoggedInUser == Constants.User.Franchisee)
                    {
                        preparedOrder.Append(MarketUtility.StockExchange).Append(OrderConstants.QuotationMark);
                    }
                    else
                    {
                        preparedOrder.Append(MarketUtility.FutureExchange).Append(OrderConstants.QuotationMark);
                    }
                    // For group orders the tag is IGOTR- for WithStockAccount users and MRO- for
                    // everyone else.
                    if (orderInvoke == OrderInvoke.Group)
                    {
                        if (TTConstantFactory.CurrentLoggedInUser == Constants.User.WithStockAccount)
                        {
                            preparedOrder.Append("IGOTR-").Append(OrderConstants.QuotationMark);
                        }
                        else
                        {
                            preparedOrder.Append("MRO-").Append(OrderConstants.QuotationMark);
                        }
                    }
                    else
                    {
                        if (TTConstantFactory.CurrentLoggedInUser == Constants.User.WithStockAccount)
                        {
                            // Outside group orders, MRO- is written only for a Limit order whose
                            // IGQuantity equals Constants.IgniteQty. Any other order gets IGOTJ-.
                            if (orderToPrepare.IGQuantity == Constants.IgniteQty && orderToPrepare.OrderType == OrderType.Limit)
                            {
                                preparedOrder.Append("MRO-").Append(OrderConstants.QuotationMark);
                            }
                            else
                            {
                                preparedOrder.Append("IGOTJ-").Append(OrderConstants.QuotationMark);
                            }
                        }
                        else
                        {
                            // Users other than WithStockAccount are tagged BICT-.
                            preparedOrder.Append("BICT-").Append(OrderConstants.QuotationMark);
                        }
                    }
                    // The enum's integer value is written, not its name.
                    preparedOrder.Append((int)RecommendedSource.PelralixIgnite);
                    preparedOrder.Append(OrderConstants.QuotationMark).Append(orderToPrepare.ScriptCode).Append(OrderConstants.QuotationMark);
                    // This is part 2 of AssociatedUniqueId, or the default 43.
                    preparedOrder.Append(IgIclickAppOrderId).Append(OrderConstants.QuotationMark);
                    // Order-type code: Limit writes the literal 43, StopLimit writes
                    // BaseOrders.StopLossOrder, and Normal or any other type writes
                    // BaseOrders.RegularOrder.
                    switch (orderToPrepare.OrderType)
                    {
                        case OrderType.Normal:
                            preparedOrder.Append(BaseOrders.RegularOrder);
                            break;
                        case OrderType.Limit:
                            preparedOrder.Append("43");
                            break;
                        case OrderType.StopLimit:
                            preparedOrder.Append(BaseOrders.StopLossOrder);
                            break;
                        default:
                            preparedOrder.Append(BaseOrders.RegularOrder);
                            break;
                    }
                    preparedOrder.Append(OrderConstants.QuotationMark).Append(orderToPrepare.OrderQuantity).Append(OrderConstants.QuotationMark);
                    // This is part 3 of AssociatedUniqueId, or the default. The literal 43 that
                    // follows ends the string with no trailing separator.
                    preparedOrder.Append(IgAppOrderId).Append(OrderConstants.QuotationMark);
                    preparedOrder.Append("43");
                }
                else if (orderToPrepare.RecommendedSource == RecommendedSource.CashTrader)
                {
                    // For CashTrader, group orders use the order's CustomerId. For a non-group
                    // order from a WithStockAccount user, the custId argument supplies the
                    // customer field instead.
                    if (orderInvoke == OrderInvoke.Group)
                    {
                        preparedOrder.Append(orderToPrepare.CustomerId).Append(OrderConstants.QuotationMark);
                    }
                    else
                    {
                        if (TTConstantFactory.CurrentLoggedInUser == Constants.User.WithStockAccount)
                        {
                            preparedOrder.Append(custId).Append(OrderConstants.QuotationMark);
                        }
                        else
                        {
                            preparedOrder.Append(orderToPrepare.CustomerId).Append(OrderConstants.QuotationMark);
                        }
                    }

                    if (TTConstantFactory.CurrentLoggedInUser == Constants.User.Dealer ||
                        TTConstantFactory.CurrentLoggedInUser == Constants.User.Franchisee)
                    {
                        preparedOrder.Append(MarketUtility.StockExchange).Append(OrderConstants.QuotationMark);
                    }
                    else
                    {
                        preparedOrder.Append(MarketUtility.FutureExchange).Append(OrderConstants.QuotationMark);
                    }
                    // The tag follows the same rules as in the Ignite layout.
                    if (orderToPrepare.RecommendedSource == RecommendedSource.CashTrader && orderInvoke == OrderInvoke.Group)
                    {
                        if (TTConstantFactory.CurrentLoggedInUser == Constants.User.WithStockAccount)
                        {
                            preparedOrder.Append("IGOTR-").Append(OrderConstants.QuotationMark);
                        }
                        else
                        {
                            preparedOrder.Append("MRO-").Append(OrderConstants.QuotationMark);
                        }
                    }
                    else
                    {
                        if (TTConstantFactory.CurrentLoggedInUser == Constants.User.WithStockAccount)
                        {
                            if (orderToPrepare.IGQuantity == Constants.IgniteQty && orderToPrepare.OrderType == OrderType.Limit)
                            {
                                preparedOrder.Append("MRO-").Append(OrderConstants.QuotationMark);
                            }
                            else
                            {
                                preparedOrder.Append("IGOTJ-").Append(OrderConstants.QuotationMark);
                            }
                        }
                        else
                        {
                            preparedOrder.Append("BICT-").Append(OrderConstants.QuotationMark);
                        }
                    }

                    // riskData stays null unless RMS is enabled and a position matches on
                    // SymbolSeriesExpiry; the limit and response fields below depend on it.
                    RiskData riskData = null;
                    if (orderToPrepare.IsIgniteRmsEnabled)
                    {
                        // The flag is Y when a risk position shares the order's
                        // SymbolSeriesExpiry, or when the text of CustIgniteSlideOutFlag contains
                        // Constants.IgniteChannelCode. In the second case FirstOrDefault can still
                        // return null, so the string gets Y together with the default limit and
                        // response.
                        if (CheckIgniteRmsRisk.Instance.IgniteRiskPosition.Any(risk => risk.SymbolSeriesExpiry == orderToPrepare.SymbolSeriesExpiry) ||
                            orderToPrepare.CustIgniteSlideOutFlag.ToString().Contains(Constants.IgniteChannelCode))
                        {
                            riskData = CheckIgniteRmsRisk.Instance.IgniteRiskPosition.Where(risk => risk.SymbolSeriesExpiry == orderToPrepare.SymbolSeriesExpiry).FirstOrDefault();
                            preparedOrder.Append("Y");
                        }
                        else
                        {
                            preparedOrder.Append("N");
                        }
                    }
                    else
                    {
                        preparedOrder.Append("N");
                    }
                    preparedOrder.Append(OrderConstants.QuotationMark).Append(orderToPrepare.ScriptCode).Append(OrderConstants.QuotationMark);
                    // The limit field is the matched position's LimitValue, or
                    // BaseOrders.RegularOrder when no position matched.
                    if (riskData != null)
                    {
                        preparedOrder.Append(riskData.LimitValue).Append(OrderConstants.QuotationMark);
                    }
                    else
                    {
                        preparedOrder.Append(BaseOrders.RegularOrder).Append(OrderConstants.QuotationMark);
                    }
                    // This switch has no Normal case, so Normal orders take the default and write
                    // RegularOrder.
                    switch (orderToPrepare.OrderType)
                    {
                        case OrderType.Limit:
                            preparedOrder.Append("43");
                            break;
                        case OrderType.StopLimit:
                            preparedOrder.Append(BaseOrders.StopLossOrder);
                            break;
                        default:
                            preparedOrder.Append(BaseOrders.RegularOrder);
                            break;
                    }
                    preparedOrder.Append(OrderConstants.QuotationMark).Append(orderToPrepare.OrderQuantity).Append(OrderConstants.QuotationMark);
                    // The response field is the matched position's Response, or the literal 43.
                    if (riskData != null)
                    {
                        preparedOrder.Append(riskData.Response);
                    }
                    else
                    {
                        preparedOrder.Append("43");
                    }
                    // SlideOutResponse becomes an extra trailing field only when it is non-empty,
                    // so the number of fields varies between orders.
                    if (!string.IsNullOrEmpty(orderToPrepare.SlideOutResponse))
                    {
                        preparedOrder.Append(OrderConstants.QuotationMark).Append(orderToPrepare.SlideOutResponse);
                    }
                }
                else
                {
                    // Every source other than PelralixIgnite and CashTrader, including None, uses
                    // the generic layout.
                    return PrepareDirectOrderString(orderToPrepare);
                }
                return preparedOrder.ToString();
            }
            catch (Exception ex)
            {
                // Only the exception's message and source are logged. The empty return tells
                // callers that no order string was built.
                Logger.Logger.Write(GeneralEvents.Reference, "Prepare Buy Sell Direct Specific String", ex.Message + " : " + ex.Source);
                return string.Empty;
            }
        }

        /// <summary>
        /// To Prepare  String
        /// </summary>
        /// <param name="orderToPrepare"> order to Prepare</param>
        /// <returns>
        /// String contining Direct Order
        /// </returns>
        private static string PrepareDirectOrderString(IOrder orderToPrepare)
        {
            try
            {
                var preparedOrder = new StringBuilder();

                // For PelralixAppSpecific orders where HelperUtility.IsUseStockServices is true
                // for the symbol and exchange, CustomerId on the passed order is set to an empty
                // string. This layout never writes CustomerId itself.
                if (orderToPrepare.RecommendedSource == RecommendedSource.PelralixAppSpecific)
                {
                    if (HelperUtility.IsUseStockServices(orderToPrepare.Symbol, orderToPrepare.ExchangeSource))
                    {
                        orderToPrepare.CustomerId = string.Empty;
                    }
                }
                // AssociatedUniqueId is written whole, not split on '|'. A null value appends
                // nothing, which leaves the first field empty.
                preparedOrder.Append(orderToPrepare.AssociatedUniqueId).Append(OrderConstants.QuotationMark);
                if (Constants.User.Dealer == TTConstantFactory.CurrentLoggedInUser || Constants.User.Franchisee == TTConstantFactory.CurrentLoggedInUser)
                {
                    preparedOrder.Append(MarketUtility.StockExchange).Append(OrderConstants.QuotationMark);
                }
                else
                {
                    preparedOrder.Append(MarketUtility.FutureExchange).Append(OrderConstants.QuotationMark);
                }

                // OrderTag is matched by substring. IGOTJ is checked first, so a tag containing
                // both IGOTJ and IGOTR yields IGOTJ-.
                var orderTag = orderToPrepare.OrderTag;
                if (orderTag != null && orderTag.Contains("IGOTJ"))
                {
                    preparedOrder.Append("IGOTJ-").Append(OrderConstants.QuotationMark);
                }
                else if (orderTag != null && orderTag.Contains("IGOTR"))
                {
                    preparedOrder.Append("IGOTR-").Append(OrderConstants.QuotationMark);
                }
                else
                {
                    // A null or unmatched tag still writes a separator, so the fields after it
                    // keep their positions.
                    preparedOrder.Append("").Append(OrderConstants.QuotationMark);
                }

                // RecommendedSource.None writes the literal 43; any other source writes its enum
                // integer, for example PelralixAppSpecific.
                if (orderToPrepare.RecommendedSource == RecommendedSource.None)
                {
                    preparedOrder.Append("43");
                }
                else
                {
                    preparedOrder.Append((int)orderToPrepare.RecommendedSource);
                }

                // As in the CashTrader layout, a non-empty SlideOutResponse is added as one more
                // trailing field.
                if (!string.IsNullOrEmpty(orderToPrepare.SlideOutResponse))
                {
                    preparedOrder.Append(OrderConstants.QuotationMark);
                    preparedOrder.Append(orderToPrepare.SlideOutResponse);
                }
                return preparedOrder.ToString();
            }
            catch (Exception ex)
            {
                // On any exception the failure is logged and an empty string is returned, the same
                // as in the specific builder.
                Logger.Logger.Write(GeneralEvents.Reference, "Prepare  String for direct Order", ex.Message + " : " + ex.Source);
                return string.Empty;
            }
        }
    }
}
