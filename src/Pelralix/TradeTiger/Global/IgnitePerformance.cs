/*
 * Holds one closed or open trade row for a performance report and works out display values from
 * the stored fields each time they are read. AssetType maps the exchange and segment text to an
 * asset class. ProfitLoss uses the entry and square-off prices with the quantity and side, and
 * Returns divides that profit or loss by a traded value. The date properties turn yyyyMMdd
 * integers into day/month/year text. Nothing is cached, so every read reflects the current field
 * values.
 */
using Pelralix.TradeTiger.Global.Common;
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class IgnitePerformance
    {
        private int serialNo;
        private string igomOrderStatus;
        private string igomExchange;
        private string igomSegment;
        private int igomSKOrderDate;
        private string igomScripName;
        private decimal igomExecPrice;
        private string igomBuySell;
        private int igomExecQty;
        private decimal igomSqOffPrice;
        private string igtTradeType;
        private int igomFinalStatus;
        private int igomSqOffOrderDate;
        private string igomCustomerId;
        private DateTime igomSqOffDateTime;

        public IgnitePerformance()
        {

        }

        public int SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        public string IgomOrderStatus
        {
            get { return igomOrderStatus; }
            set { igomOrderStatus = value; }
        }

        public string IgomExchange
        {
            get { return igomExchange; }
            set { igomExchange = value; }
        }

        public string IgomSegment
        {
            get { return igomSegment; }
            set { igomSegment = value; }
        }

        public int IgomSKOrderDate
        {
            get { return igomSKOrderDate; }
            set { igomSKOrderDate = value; }
        }

        public string IgomScripName
        {
            get { return igomScripName; }
            set { igomScripName = value; }
        }

        public decimal IgomExecPrice
        {
            get { return igomExecPrice; }
            set { igomExecPrice = value; }
        }

        public string IgomBuySell
        {
            get { return igomBuySell; }
            set { igomBuySell = value; }
        }

        public int IgomExecQty
        {
            get { return igomExecQty; }
            set { igomExecQty = value; }
        }

        public decimal IgomSqOffPrice
        {
            get { return igomSqOffPrice; }
            set { igomSqOffPrice = value; }
        }

        public string IgtTradeType
        {
            get { return igtTradeType; }
            set { igtTradeType = value; }
        }

        public int IgomFinalStatus
        {
            get { return igomFinalStatus; }
            set { igomFinalStatus = value; }
        }

        public int IgomSqOffOrderDate
        {
            get { return igomSqOffOrderDate; }
            set { igomSqOffOrderDate = value; }
        }

        public string IgomCustomerId
        {
            get { return igomCustomerId; }
            set { igomCustomerId = value; }
        }

        public DateTime IgomSqOffDateTime
        {
            get { return igomSqOffDateTime; }
            set { igomSqOffDateTime = value; }
        }

        // The trade performance report's export columns (TradePerformanceRpt) that no other
        // member gives: open position, N/1 reward to risk, bought and sold quantities and the
        // charting link.
        public int openPosition { get; set; }

        public decimal pnlThroughRR { get; set; }

        public int TotalBuyQty { get; set; }

        public int TotalSellQty { get; set; }

        public string chartlink { get; set; }

        public string AssetType
        {
            get
            {
                // The exchange and segment are compared exactly against the application constants,
                // and any exchange not listed gives AssetUnknown.
                switch (igomExchange)
                {
                    case ApplicationConstants.ExchangeNSECurrency:
                    case ApplicationConstants.ExchangeBSECurrency:
                    case ApplicationConstants.ExchangeMCXCurrency:
                        return ApplicationConstants.AssetCurrency;
                    case ApplicationConstants.ExchangeNSE:
                        // On the NSE exchange, only the cash equity and futures-and-options
                        // segments count as equity. Every other NSE segment is reported as
                        // commodity.
                        if (igomSegment == ApplicationConstants.SegmentCashEquity
                            || igomSegment == ApplicationConstants.SegmentFuture_and_Options)
                            return ApplicationConstants.AssetEquity;
                        else
                            return ApplicationConstants.AssetCommodity;
                    case ApplicationConstants.ExchangeBSE:
                        return ApplicationConstants.AssetEquity;
                    case ApplicationConstants.ExchangeNCDEX:
                    case ApplicationConstants.ExchangeMCX:
                        return ApplicationConstants.AssetCommodity;
                }

                return ApplicationConstants.AssetUnknown;
            }
        }

        public decimal ProfitLoss
        {
            get
            {
                // A zero entry price, a zero square-off price or a quantity of zero or less gives
                // zero instead of a partial result.
                if (igomExecPrice != decimal.Zero && igomSqOffPrice != decimal.Zero && igomExecQty > 0)
                {
                    // The side text must match exactly, so "b" or "Buy" fall to the default and
                    // give zero. For example, a buy of 10 at 100 squared off at 110 gives (110 −
                    // 100) × 10 = 100.
                    switch (igomBuySell)
                    {
                        case "B":
                        case "BUY":
                            return (igomSqOffPrice - igomExecPrice) * Convert.ToDecimal(igomExecQty);
                        case "S":
                        case "SELL":
                            return (igomExecPrice - igomSqOffPrice) * Convert.ToDecimal(igomExecQty);
                        default:
                            return decimal.Zero;
                    }
                }
                return decimal.Zero;
            }
        }

        public decimal Returns
        {
            get
            {
                // ProfitLoss is nonzero only when the side matched one of its four strings, so
                // igomBuySell is never null when the switch below runs.
                if (ProfitLoss != decimal.Zero && igomExecQty > 0)
                {
                    switch (igomBuySell.ToString())
                    {
                        case "B":
                        case "BUY":
                            // The result is a fraction, not a percentage. Buying 10 at 100 with a
                            // profit or loss of 100 gives 100 / (100 × 10) = 0.1.
                            return  (ProfitLoss / (igomExecPrice * Convert.ToDecimal(igomExecQty)));
                        case "S":
                        case "SELL":
                            // For sells, the divisor is the square-off price times the quantity.
                            // Selling 10 at 110 and squaring off at 100 gives 100 / (100 × 10) =
                            // 0.1.
                            return (ProfitLoss / (igomSqOffPrice * Convert.ToDecimal(igomExecQty)));
                        default:
                            return decimal.Zero;
                    }
                }
                return decimal.Zero;
            }
        }

        public string DisplayOrderDate
        {
            get
            {
                // A zero or negative date gives empty text. A positive value with fewer than eight
                // digits makes Substring throw ArgumentOutOfRangeException.
                if (igomSKOrderDate > 0)
                {
                    string skDate = Convert.ToString(igomSKOrderDate);
                    // The eight digits yyyyMMdd are rearranged as dd/MM/yyyy by taking characters
                    // 6–7, then 4–5, then 0–3.
                    return skDate.Substring(6, 2) + "/" + skDate.Substring(4, 2) + "/" + skDate.Substring(0, 4);
                }
                else
                    return string.Empty;
            }
        }

        public string DisplaySqOffDate
        {
            get
            {
                if (igomSqOffOrderDate > 0)
                {
                    string skDate = Convert.ToString(igomSqOffOrderDate);
                    return skDate.Substring(6, 2) + "/" + skDate.Substring(4, 2) + "/" + skDate.Substring(0, 4);
                }
                else
                    return string.Empty;
            }
        }

        public string DisplaySqOffDateTime
        {
            get
            {
                // The time is shown on a 12-hour clock with the current culture's AM/PM text. An
                // unset value is DateTime.MinValue, which shows as midnight.
                return igomSqOffDateTime.ToString("hh:mm tt");
            }
        }
    }
}
