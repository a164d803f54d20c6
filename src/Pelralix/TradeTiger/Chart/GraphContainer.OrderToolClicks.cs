/*
 * Turns chart toolbar order clicks into prefilled order entries and forwards option-call requests
 * to subscribers. Each of the six click handlers first checks IsOrderEntryAllowed("OrderEntry"),
 * then clears the static Constants.IsOrdTypeRb flag, then calls UpdateValuesFrmToolTab. The
 * handlers differ only in the order type, side and product they pass. RaiseGenerateXltOptCall
 * bundles an XltOptCall and a transaction code into one Tuple for the onXltOptGenerateCall event.
 * GetActualExName reduces an exchange-submitted side string to "buy" or "sell".
 */
using System;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Bundles both arguments into a single Tuple so subscribers get one value. Any exception
        /// thrown by a subscriber is caught here and only its stack trace is logged, so the caller
        /// never sees the failure.
        /// </summary>
        public void RaiseGenerateXltOptCall(XltOption.XltOptCall xltoptc, Constants.TradeRequestTranCode transCode)
        {
            try
            {
                // An event with no subscribers is null, and invoking it would throw, so the event
                // is raised only when a handler is attached.
                if (this.onXltOptGenerateCall != null)
                {
                    this.onXltOptGenerateCall(Tuple.Create<XltOption.XltOptCall, Constants.TradeRequestTranCode>(xltoptc, transCode));

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, "ERROR: erro  in LaunchWatchWindowByIndex => " + ex.StackTrace);
            }
        }

        #region All Events Method
        /// <summary>
        /// Returns "buy" or "sell" for a side string, using only the text before the first '('. For
        /// example, "Sell_Short(2)" becomes "Sell_Short" and then "sell". Matching is exact and
        /// case-sensitive, so "BUY" or a value with a trailing space is not matched. There is no
        /// try/catch, so a null argument throws from IndexOf straight to the caller.
        /// </summary>
        private string GetActualExName(string submitted)
        {
            string temp = string.Empty;
            string result = string.Empty;
            // A string that starts with '(' leaves nothing to match, and it falls through to the
            // default branch.
            if (submitted.IndexOf('(') >= 0)
            {
                temp = submitted.Substring(0, submitted.IndexOf('('));
            }
            else
            {
                temp = submitted;
            }

            // Each recognized spelling belongs to either the buy family or the sell family.
            // Qualifiers such as open, close, cover, replace and short are dropped, and only the
            // direction is kept, e.g. "Sell_To_Cover" and "sell_to_close" both give "sell" and
            // "Buy_To_Cover" gives "buy".
            switch (temp)
            {
                case "buy":
                    {
                        result = "buy";
                        break;
                    }
                case "Buy":
                    {
                        result = "buy";
                        break;
                    }
                case "buy_to_open":
                    {
                        result = "buy";
                        break;
                    }
                case "Buy_To_Open":
                    {
                        result = "buy";
                        break;
                    }
                case "sell":
                    {
                        result = "sell";
                        break;
                    }
                case "Sell":
                    {
                        result = "sell";
                        break;
                    }
                case "sell_to_open":
                    {
                        result = "sell";
                        break;
                    }
                case "Sell_To_Open":
                    {
                        result = "sell";
                        break;
                    }
                case "Sell_Short":
                    {
                        result = "sell";
                        break;
                    }
                case "Sell_To_Cover":
                    {
                        result = "sell";
                        break;
                    }
                case "Sell_To_Close":
                    {
                        result = "sell";
                        break;
                    }
                case "sell_to_close":
                    {
                        result = "sell";
                        break;
                    }
                case "Sell_To_Open_Sell_Short":
                    {
                        result = "sell";
                        break;
                    }
                case "buy_to_replace":
                    {
                        result = "buy";
                        break;
                    }
                case "Buy_To_Replace":
                    {
                        result = "buy";
                        break;
                    }
                case "Buy_To_Close":
                    {
                        result = "buy";
                        break;
                    }
                case "sell_to_replace":
                    {
                        result = "sell";
                        break;
                    }
                case "Sell_To_Replace":
                    {
                        result = "sell";
                        break;
                    }
                case "sell_to_cover":
                    {
                        result = "sell";
                        break;
                    }
                case "Buy_To_Cover":
                    {
                        result = "buy";
                        break;
                    }
                case "buy_to_close":
                    {
                        result = "buy";
                        break;
                    }
                // An unrecognized value is only logged, and result stays string.Empty, so callers
                // get an empty string rather than an exception and must check for it.
                default:
                    {
                        GeneralEvents.Reference.WriteToLogFile(this, "ERROR: No valid order side was found based on the exchange's submitted order side value " + temp);
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Toolbar buy at market with an Intraday product. The permission check returns before any
        /// shared state is changed.
        /// </summary>
        private void Order_ToolClicked(object sender, System.EventArgs e)
        {
            try
            {
                if (!IsOrderEntryAllowed("OrderEntry"))
                {
                    return;
                }
                // This flag is cleared before UpdateValuesFrmToolTab runs, so that call and
                // anything it triggers see it as false. Because the flag is static, the change
                // applies to every GraphContainer, not just this one.
                Constants.IsOrdTypeRb = false;
                // Arguments are order type, side, product, two false flags, RecommendedSource.NA
                // and true. All six handlers pass the same last four values, so only the first
                // three need changing to add a variant.
                UpdateValuesFrmToolTab(AdvOrderType.MarketOrder, BuySellType.Buy, ProductType.Intraday, false, false, RecommendedSource.NA, true);
            }
            catch (Exception ex)
            {
                // This catch logs full details through Logger.GetExceptionDetails.
                // RaiseGenerateXltOptCall logs only the stack trace.
                GeneralEvents.Reference.WriteToLogFile(this, "ERROR: Error in MouseLeftButtonDown => " + Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Sell counterpart of Order_ToolClicked: a market order with an Intraday product.
        /// </summary>
        private void PlaceSell_ToolClicked(object sender, System.EventArgs e)
        {
            try
            {
                if (!IsOrderEntryAllowed("OrderEntry"))
                {
                    return;
                }
                Constants.IsOrdTypeRb = false;
                UpdateValuesFrmToolTab(AdvOrderType.MarketOrder, BuySellType.Sell, ProductType.Intraday, false, false, RecommendedSource.NA, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, "ERROR: Error in MouseLeftButtonDown => " + Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Buy as a limit order with the Normal product instead of Intraday.
        /// </summary>
        private void Order_Product_ToolClicked(object sender, System.EventArgs e)
        {
            try
            {
                if (!IsOrderEntryAllowed("OrderEntry"))
                {
                    return;
                }
                Constants.IsOrdTypeRb = false;
                UpdateValuesFrmToolTab(AdvOrderType.LimitOrder, BuySellType.Buy, ProductType.Normal, false, false, RecommendedSource.NA, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, "ERROR: Error in MouseLeftButtonDown => " + Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Sell as a limit order with the Normal product, mirroring Order_Product_ToolClicked.
        /// </summary>
        private void Sell_Product_ToolClicked(object sender, System.EventArgs e)
        {
            try
            {
                if (!IsOrderEntryAllowed("OrderEntry"))
                {
                    return;
                }
                Constants.IsOrdTypeRb = false;
                UpdateValuesFrmToolTab(AdvOrderType.LimitOrder, BuySellType.Sell, ProductType.Normal, false, false, RecommendedSource.NA, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, "ERROR: Error in MouseLeftButtonDown => " + Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Buy as a cover order with an Intraday product.
        /// </summary>
        private void Order_Product_Cover_ToolClicked(object sender, System.EventArgs e)
        {
            try
            {
                if (!IsOrderEntryAllowed("OrderEntry"))
                {
                    return;
                }
                Constants.IsOrdTypeRb = false;
                UpdateValuesFrmToolTab(AdvOrderType.CoverOrder, BuySellType.Buy, ProductType.Intraday, false, false, RecommendedSource.NA, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, "ERROR: Error in MouseLeftButtonDown => " + Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Sell as a cover order with an Intraday product, mirroring
        /// Order_Product_Cover_ToolClicked.
        /// </summary>
        private void Sell_Product_Cover_ToolClicked(object sender, System.EventArgs e)
        {
            try
            {
                if (!IsOrderEntryAllowed("OrderEntry"))
                {
                    return;
                }
                Constants.IsOrdTypeRb = false;
                UpdateValuesFrmToolTab(AdvOrderType.CoverOrder, BuySellType.Sell, ProductType.Intraday, false, false, RecommendedSource.NA, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, "ERROR: Error in MouseLeftButtonDown => " + Logger.Logger.GetExceptionDetails(ex));
            }
        }
        #endregion
    }
}
