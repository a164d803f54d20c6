/*
 * Carries one market tick in settable properties and turns it into chart points. Each property is
 * a plain get/set pair over its own field with no checks, so values stay exactly as the caller
 * left them, including null strings and zero numbers. GetGraphData builds an intraday point keyed
 * by LTDate, with all four prices equal to LTPrice and a trade value priced from this tick's
 * quantity alone. GetDailyGraphData builds a session point from High, Low, Open, LTPrice,
 * TotalTradedQty and TurnOver. Both methods only read fields, so LTDate and the price and quantity
 * fields must be set before calling. Each call returns a new GraphDataItem whose IsParsed is true
 * only if every assignment succeeded; the item is returned even when an exception is caught.
 */
using System;
using C = A.VVD;
using A;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Holds one market price tick as received from the feed. It is a plain data container except
    /// for the two chart conversion methods.
    /// </summary>
    public class TickInfo
    {
        #region fields
        private string _exchCode;
        /// <summary>
        /// The enum and the string _exchCode are set through separate properties, and nothing here
        /// keeps the two in step.
        /// </summary>
        private Constants.ExCode _exchange;
        private string _exchangeName;
        private string _exchangeShort;
        private int _bookType;
        private int _tradeStatus;
        private string _changeIndicator;
        private string _instrumentType;
        /// <summary>
        /// Neither chart method reads or writes this flag. They set IsParsed on the GraphDataItem
        /// they return instead.
        /// </summary>
        private bool _isParsed;
        private string _scripCode;
        private string _scripName;
        /// <summary>
        /// Becomes the daily point's Quantity. The intraday point uses _ltQty instead.
        /// </summary>
        private long _totalTradedQty;
        /// <summary>
        /// Feeds all four intraday prices and the daily close, so it is the one price both chart
        /// methods depend on.
        /// </summary>
        private float _ltPrice;
        private float _priceChange;
        /// <summary>
        /// Intraday Quantity and the multiplier for the intraday trade value. A zero here gives a
        /// zero trade value.
        /// </summary>
        private long _ltQty;
        private string _ltTime;
        /// <summary>
        /// Copied unchanged into AvgPrice by both chart methods.
        /// </summary>
        private float _avgTrdPrice;
        private long _bidQty1;
        private float _bidPrice1;
        private long _offerQty1;
        private float _offerPrice1;
        /// <summary>
        /// Close, Open, High and Low are the session values used by the daily chart. The intraday
        /// chart uses only LTPrice.
        /// </summary>
        private float _close;
        private float _open;
        private float _high;
        private float _low;
        private float _yearlyHigh;
        private float _yearlyLow;
        private float _upperCkt;
        private float _lowerCkt;
        /// <summary>
        /// The only time source for both chart methods. If it is never set it stays at the DateTime
        /// default, whose time of day is midnight, so TimeInSec would be 0.
        /// </summary>
        private DateTime _ltDate;
        private float _perChange;
        /// <summary>
        /// Kept as decimal and passed straight into the daily TrdValue, unlike the intraday value,
        /// which is computed from floats.
        /// </summary>
        private decimal _turnover;
        private string _prevTrdTime;
        private long _tradedQuantity;
        private float _prevPrice;
        private float _prevBid;
        private float _prevOffer;
        private float _difference;
        private float _costOfCarry1;
        private float _costOfCarry2;
        private float _spotPrice;
        private string _oiTime;
        private decimal _oi;
        private decimal _oiHigh;
        private decimal _oiLow;
        private long _totalTrades;
        private string _tradeValueFlag;
        private string _trend;
        private string _sunFlag;
        private string _allnoneFlag;
        private string _callPut;
        private float _strikePrice;
        private long _lotSize;
        private string _underLying;
        private float _tender;
        private string _priceQuotation;
        private float _openInterest;
        private string _expiryDate;
        private long _totalBuyQty;
        private long _totalSellQty;
        private string _segmentId;
        #endregion

        #region properties
        public string ExchCode
        {
            get { return _exchCode; }
            set { _exchCode = value; }
        }

        public Constants.ExCode Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }

        public string ExchangeShort
        {
            get { return _exchangeShort; }
            set { _exchangeShort = value; }
        }

        public int BookType
        {
            get { return _bookType; }
            set { _bookType = value; }
        }

        public int TradeStatus
        {
            get { return _tradeStatus; }
            set { _tradeStatus = value; }
        }

        public string ChangeIndicator
        {
            get { return _changeIndicator; }
            set { _changeIndicator = value; }
        }

        public string InstrumentType
        {
            get { return _instrumentType; }
            set { _instrumentType = value; }
        }

        public bool IsParsed
        {
            get { return _isParsed; }
            set { _isParsed = value; }
        }

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        public long TotalTradedQty
        {
            get { return _totalTradedQty; }
            set { _totalTradedQty = value; }
        }

        public float LTPrice
        {
            get { return _ltPrice; }
            set { _ltPrice = value; }
        }

        public float PriceChange
        {
            get { return _priceChange; }
            set { _priceChange = value; }
        }

        public long LTQty
        {
            get { return _ltQty; }
            set { _ltQty = value; }
        }

        public string LTTime
        {
            get { return _ltTime; }
            set { _ltTime = value; }
        }

        public float AvgTrdPrice
        {
            get { return _avgTrdPrice; }
            set { _avgTrdPrice = value; }
        }

        public long BidQty1
        {
            get { return _bidQty1; }
            set { _bidQty1 = value; }
        }

        public float BidPrice1
        {
            get { return _bidPrice1; }
            set { _bidPrice1 = value; }
        }

        public long OfferQty1
        {
            get { return _offerQty1; }
            set { _offerQty1 = value; }
        }

        public float OfferPrice1
        {
            get { return _offerPrice1; }
            set { _offerPrice1 = value; }
        }

        public float Close
        {
            get { return _close; }
            set { _close = value; }
        }

        public float Open
        {
            get { return _open; }
            set { _open = value; }
        }

        public float High
        {
            get { return _high; }
            set { _high = value; }
        }

        public float Low
        {
            get { return _low; }
            set { _low = value; }
        }

        public float YearlyHigh
        {
            get { return _yearlyHigh; }
            set { _yearlyHigh = value; }
        }

        public float YearlyLow
        {
            get { return _yearlyLow; }
            set { _yearlyLow = value; }
        }

        public float UpperCkt
        {
            get { return _upperCkt; }
            set { _upperCkt = value; }
        }

        public float LowerCkt
        {
            get { return _lowerCkt; }
            set { _lowerCkt = value; }
        }

        /// <summary>
        /// The setter accepts any DateTime. TimeOfDay later reads the clock time as stored, with no
        /// time-zone conversion, so the caller decides which zone the seconds count is in.
        /// </summary>
        public DateTime LTDate
        {
            get { return _ltDate; }
            set { _ltDate = value; }
        }

        public float PerChange
        {
            get { return _perChange; }
            set { _perChange = value; }
        }

        public decimal TurnOver
        {
            get { return _turnover; }
            set { _turnover = value; }
        }

        public string PrevTrdTime
        {
            get { return _prevTrdTime; }
            set { _prevTrdTime = value; }
        }

        public long TradedQuantity
        {
            get { return _tradedQuantity; }
            set { _tradedQuantity = value; }
        }

        public float PrevPrice
        {
            get { return _prevPrice; }
            set { _prevPrice = value; }
        }

        public float PrevBid
        {
            get { return _prevBid; }
            set { _prevBid = value; }
        }

        public float PrevOffer
        {
            get { return _prevOffer; }
            set { _prevOffer = value; }
        }

        public float Difference
        {
            get { return _difference; }
            set { _difference = value; }
        }

        public float CostOfCarry1
        {
            get { return _costOfCarry1; }
            set { _costOfCarry1 = value; }
        }

        public float CostOfCarry2
        {
            get { return _costOfCarry2; }
            set { _costOfCarry2 = value; }
        }

        public float SpotPrice
        {
            get { return _spotPrice; }
            set { _spotPrice = value; }
        }

        public string OITime
        {
            get { return _oiTime; }
            set { _oiTime = value; }
        }

        public decimal OI
        {
            get { return _oi; }
            set { _oi = value; }
        }

        public decimal OIHigh
        {
            get { return _oiHigh; }
            set { _oiHigh = value; }
        }

        public decimal OILow
        {
            get { return _oiLow; }
            set { _oiLow = value; }
        }

        public long TotalTrades
        {
            get { return _totalTrades; }
            set { _totalTrades = value; }
        }

        public string TradeValueFlag
        {
            get { return _tradeValueFlag; }
            set { _tradeValueFlag = value; }
        }

        public string Trend
        {
            get { return _trend; }
            set { _trend = value; }
        }

        public string SunFlag
        {
            get { return _sunFlag; }
            set { _sunFlag = value; }
        }

        public string AllnoneFlag
        {
            get { return _allnoneFlag; }
            set { _allnoneFlag = value; }
        }

        public string CallPut
        {
            get { return _callPut; }
            set { _callPut = value; }
        }

        public float StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }

        public long LotSize
        {
            get { return _lotSize; }
            set { _lotSize = value; }
        }

        public string UnderLying
        {
            get { return _underLying; }
            set { _underLying = value; }
        }

        public float Tender
        {
            get { return _tender; }
            set { _tender = value; }
        }

        public string PriceQuotation
        {
            get { return _priceQuotation; }
            set { _priceQuotation = value; }
        }

        public float OpenInterest
        {
            get { return _openInterest; }
            set { _openInterest = value; }
        }

        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        public long TotalBuyQty
        {
            get { return _totalBuyQty; }
            set { _totalBuyQty = value; }
        }

        public long TotalSellQty
        {
            get { return _totalSellQty; }
            set { _totalSellQty = value; }
        }

        public string SegmentId
        {
            get { return _segmentId; }
            set { _segmentId = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Builds a single intraday chart point from this tick. Open, high, low and close all equal
        /// the last traded price, so each tick becomes a flat bar and the charting side merges
        /// ticks into candles.
        /// </summary>
        public GraphDataItem GetGraphData()
        {
            // A new item per call, so repeated calls never share or overwrite an earlier result.
            var graphDataItem = new GraphDataItem();
            // Set before the try so that any exception leaves the flag false. Only the last step
            // of the try turns it true.
            graphDataItem.IsParsed = false;
            try
            {
                // The date is formatted with a fixed pattern and parsed as a number. This lets
                // points be ordered and compared as plain doubles.
                graphDataItem.LastTradeTime = Constants.GetDouble(LTDate.ToString(C.A(20328)));
                // Must be assigned before the next statement, which reads TradingDate back.
                graphDataItem.TradingDate = LTDate.ToString(C.A(81129));
                // LastTradedPrice is filled from the trading-date string with one fixed substring
                // removed and then parsed, not from LTPrice. Its value depends on the date format
                // used on the line before.
                graphDataItem.LastTradedPrice = Constants.GetDouble(graphDataItem.TradingDate.Replace(C.A(7120), ""));
                // Seconds since midnight, for example 09:15:30 gives 33330. The cast to int cannot
                // overflow within a single day.
                graphDataItem.TimeInSec = (int) LTDate.TimeOfDay.TotalSeconds;
                // A single tick has no range of its own, so high, low, open and close collapse to
                // one value. For example, LTPrice 250.5 gives a bar with all four prices at 250.5.
                graphDataItem.HPrice = LTPrice;
                graphDataItem.LPrice = LTPrice;
                graphDataItem.OpenPrice = LTPrice;
                graphDataItem.CPrice = LTPrice;
                // Only the quantity of this trade, not the session total, so summing these
                // quantities over a period gives that period's volume.
                graphDataItem.Quantity = LTQty;
                graphDataItem.AvgPrice = AvgTrdPrice;
                // Turnover is the price times the quantity of this tick only. For example, 250.5
                // times 40 gives 10020. The float product is cast to decimal, so it keeps float
                // precision.
                graphDataItem.TrdValue = (decimal) (graphDataItem.CPrice * graphDataItem.Quantity);
                // Reached only when no assignment above threw.
                graphDataItem.IsParsed = true;
            }
            catch (Exception ex)
            {
                // The failure is logged with this tick as the sender. The partly filled item is
                // still returned, with IsValid set to false.
                GXD.A(GeneralEvents.Reference, this, ex.ToString());
            }
            // Returned on success and on failure, never null. Callers tell the cases apart by
            // IsParsed, and a failed item may hold values from the steps that ran before the
            // exception.
            return graphDataItem;
        }

        /// <summary>
        /// Return data to Daily chart.
        /// </summary>
        /// <returns></returns>
        public GraphDataItem GetDailyGraphData()
        {
            // Same pattern as the intraday method: a fresh item, marked unparsed until every step
            // has run.
            var graphDataItem = new GraphDataItem();
            graphDataItem.IsParsed = false;

            try
            {
                // The same numeric date key as the intraday point, so daily and intraday points
                // sort the same way. TradingDate and TimeSpan are not set here.
                graphDataItem.LastTradeTime = Constants.GetDouble(LTDate.ToString(C.A(20328)));
                // High, Low and Open come from session fields the caller must fill. If they were
                // never set they stay 0, while the close below can still be, for example, 250.5.
                graphDataItem.HPrice = High;
                graphDataItem.LPrice = Low;
                graphDataItem.OpenPrice = Open;
                // The close comes from LTPrice, not from the Close property, so the daily bar's
                // close follows each new tick during the session.
                graphDataItem.CPrice = LTPrice;
                // A session total, not this tick's quantity. For example, ticks of 40, 60 and 100
                // shares give 200 here only if the caller keeps TotalTradedQty cumulative.
                graphDataItem.Quantity = TotalTradedQty;
                graphDataItem.AvgPrice = AvgTrdPrice;
                // No price times quantity here, so the daily value is only as current as the last
                // TurnOver the caller set.
                graphDataItem.TrdValue = TurnOver;
                graphDataItem.IsParsed = true;
            }
            catch (Exception ex)
            {
                // Same handling as in GetGraphData. Fields assigned before the failing step keep
                // their values in the returned item.
                GXD.A(GeneralEvents.Reference, this, ex.ToString());
            }
            // Never null. IsParsed tells the caller whether every field was filled.
            return graphDataItem;
        }
        #endregion

    }

}
