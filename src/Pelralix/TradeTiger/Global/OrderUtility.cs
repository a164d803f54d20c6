/*
 * Maps recommendation text to an order side and looks up a scrip's symbol on a given exchange. The
 * two recommendation methods compare the upper-cased, trimmed input against the BUY and SELL
 * constants and differ only in their return type and in what they give for anything else. Symbol
 * lookup calls MarketData.FetchScrip with the matched exchange constant and casts the result to
 * the scrip-master type that exchange uses, returning null on any miss or logged exception.
 */
using System;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public class OrderUtility
    {
        /// <summary>
        /// Only Buy and Sell are compared against below; HOLD and REDUCE fall into the else branch
        /// of both recommendation methods.
        /// </summary>
        public const string Buy = "BUY";
        public const string Sell = "SELL";
        public const string Hold = "HOLD";
        public const string Reduce = "REDUCE";

        public OrderUtility()
        {

        }

        /// <summary>
        /// Returns B for "buy" or " Buy ", S for sell in any case or padding, and None for anything
        /// else, such as HOLD or an empty string. A null argument throws, since ToUpper is called
        /// on it directly and there is no catch.
        /// </summary>
        public static Constants.OrderTradeType GetOrderTypeForRecom(string recommendationType)
        {
            Constants.OrderTradeType orderTradeType;
            // Both sides are upper-cased and trimmed, so " sell" matches but "SELLING" does not;
            // ToUpper uses the current culture.
            if (recommendationType.ToUpper().Trim().Equals(OrderUtility.Buy.ToUpper().Trim()))
            {
                orderTradeType = Constants.OrderTradeType.B;
            }
            else if (recommendationType.ToUpper().Trim().Equals(OrderUtility.Sell.ToUpper().Trim()))
            {
                orderTradeType = Constants.OrderTradeType.S;
            }
                //For Exit 
            else
            {
                // None marks a recommendation that is neither a buy nor a sell, for example
                // REDUCE.
                orderTradeType = Constants.OrderTradeType.None;
            }
            return orderTradeType;
        }

        /// <summary>
        /// Same comparison as GetOrderTypeForRecom, but returns a BuySellType and has no neutral
        /// result: anything other than SELL yields Buy.
        /// </summary>
        public static BuySellType GetOrderTypeForRecomNew(string recommendationType)
        {
            BuySellType buySellType;
            if (recommendationType.ToUpper().Trim().Equals(OrderUtility.Buy.ToUpper().Trim()))
            {
                buySellType = BuySellType.Buy;
            }
            else if (recommendationType.ToUpper().Trim().Equals(OrderUtility.Sell.ToUpper().Trim()))
            {
                buySellType = BuySellType.Sell;
            }                
            else
            {
                // Traced with "HOLD", this gives Buy, so callers cannot tell it apart from an
                // actual BUY recommendation.
                buySellType = BuySellType.Buy;
            }
            return buySellType;
        }
    

        /// <summary>
        /// Returns the symbol for scripCode on the given exchange, or null when the exchange is not
        /// one of the eight handled, the scrip is not found, or the scrip is not of the expected
        /// master type.
        /// </summary>
        public static string FetchScripNameFromScripCode(string exchange, string scripCode)
        {
            try
            {
                // Each exchange matches either its literal code or the value of its Constants
                // field. A null exchange matches no case, since a type pattern never matches null,
                // and so falls through to the final null.
                switch (exchange)
                {
                    case "NSE":
                    case string c when c == Constants.NSE:
                        {
                            // The as cast yields null rather than throwing when FetchScrip returns
                            // a different master type, so the case breaks and the method returns
                            // null.
                            CashScripMaster nse = MarketData.FetchScrip(Constants.NSE, scripCode) as CashScripMaster;
                            if (nse != null) return nse.Symbol;
                            break;
                        }

                    case "NFO":
                    case string c when c == Constants.NFO:
                        {
                            DerScripMaster nfo = MarketData.FetchScrip(Constants.NFO, scripCode) as DerScripMaster;
                            if (nfo != null) return nfo.Symbol;
                            break;
                        }

                    case "BSE":
                    case string c when c == Constants.BSE:
                        {
                            CashScripMaster bse = MarketData.FetchScrip(Constants.BSE, scripCode) as CashScripMaster;
                            if (bse != null) return bse.Symbol;
                            break;
                        }

                    case "BFO":
                    case string c when c == Constants.BFO:
                        {
                            DerScripMaster bfo = MarketData.FetchScrip(Constants.BFO, scripCode) as DerScripMaster;
                            if (bfo != null) return bfo.Symbol;
                            break;
                        }

                    // Commodity exchanges use CommScripMaster, and the currency exchanges below
                    // use CurrencyScripMaster.
                    case "MCX":
                    case string c when c == Constants.MCX:
                        {
                            CommScripMaster mcx = MarketData.FetchScrip(Constants.MCX, scripCode) as CommScripMaster;
                            if (mcx != null) return mcx.Symbol;
                            break;
                        }

                    case "NCX":
                    case string c when c == Constants.NCX:
                        {
                            CommScripMaster ncx = MarketData.FetchScrip(Constants.NCX, scripCode) as CommScripMaster;
                            if (ncx != null) return ncx.Symbol;
                            break;
                        }

                    case "NCE":
                    case string c when c == Constants.NCE:
                        {
                            CurrencyScripMaster nce = MarketData.FetchScrip(Constants.NCE, scripCode) as CurrencyScripMaster;
                            if (nce != null) return nce.Symbol;
                            break;
                        }

                    case "BCE":
                    case string c when c == Constants.BCE:
                        {
                            CurrencyScripMaster bce = MarketData.FetchScrip(Constants.BCE, scripCode) as CurrencyScripMaster;
                            if (bce != null) return bce.Symbol;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup are logged and swallowed, so the caller sees the same
                // null as for a missing scrip.
                GeneralEvents.Reference.WriteToLog(null, ex.ToString());
            }
            return null;
        }
    }
}
