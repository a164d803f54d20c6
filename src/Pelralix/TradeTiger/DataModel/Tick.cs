using System;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Threading;


namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Represents a Tick object. All Objects that Represent actual security tick data (Ex: Stock, Index etc.,) will derive from this class.
    /// </summary>
    public abstract partial class Tick : INotifyPropertyChanged
    {
        #region Private Variables
        private string exchCode;
        private ExCode exchange;
        private string exchangeName;
        private string exchangeShort;

        private int bookType;
        private int tradeStatus;
        private string changeIndicator;
        private string instrumentType;
        private HeckylInMW heckylInMW_NEC;
        private bool isParsed;

        private string scripCode;
        private string sector;
        private string indexGroup;
        private string scripName;
        private string companyName;

        private long totalTradedQty;
        private float lastTradedPrice;
        private float settlementPrice;
        private string lastUpdatedTime;
        private float priceChange;
        private long lastTradedQty;
        private string lastTradedTime;
        private float avgTradedPrice;

        private long bidQty1;
        private float bidPrice1;
        private long offerQty1;
        private float offerPrice1;

        private float close;
        private float open;
        private float high;
        private float low;
        private float yearlyHigh;
        private float yearlyLow;

        private float upperCkt;
        private float lowerCkt;
        private float cktPercentage;
        private DateTime ltDate;
        private float perChange;
        private decimal tradedValue;

        private string prevTradedTime;
        private long tradedQuantity;
        private float prevPrice;
        private float prevBid;
        private float prevOffer;
        private float prevHigh;
        private float prevLow;
        private float difference;

        private float prevDayHigh;
        private float prevDayLow;
        private float prevDayOpen;
        private float prevDayClose;
        private long prevDayQuantity;

        private float costOfCarry1;
        private float costOfCarry2;
        private float spotPrice;

        private string oiTime;
        private decimal oI;
        private decimal oIHigh;
        private decimal oILow;
        private long totalTrades;
        private string tradeValueFlag;
        private string trend;
        private string sunFlag;
        private string allnoneFlag;
        private string callPut;
        private float strikePrice;
        private string lotSize;
        private string underLying;
        private string ptSize;
        private string ptSize2;
        private float tender;
        private string priceQuotation;
        private float openInterest;
        private string expiryDate;

        private long totalBuyQty;
        private long totalSellQty;
        public bool IsFeed;
        private string segmentId;
        private long OIDiff;
        private float oiDiffPercentage;
        private long prevOI;
        private float pvtResistance3;
        private float pvtResistance2;
        private float pvtResistance1;
        private float pivot;
        private float pvtSupport1;
        private float pvtSupport2;
        private float pvtSupport3;
        private float dATR;

        private PropertyChangedEventHandler mPropertyChangedHandler;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for initializing a Tick.
        /// </summary>
        protected Tick()
        {
            // IsFeed starts true and is cleared by UpdateBidOffer. The string fields set here
            // start empty rather than null, but every other string field starts null.
            IsFeed = true;
            scripCode = string.Empty;
            sector = string.Empty;
            underLying = string.Empty;
            mPropertyChangedHandler = delegate { };
        }
        #endregion

        #region Abstract Functions
        /// <summary>
        /// Parses the given feed data into the Security.
        /// </summary>
        public abstract void ParseFeed(string[] data);

        /// <summary>
        /// Parses the given binary feed data into the Security.
        /// </summary>
        public abstract void ParseFeedByte(byte[] bdata);
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or Sets ExchCode of the Security.
        /// </summary>
        public string ExchCode
        {
            get { return exchCode; }
            set { exchCode = value; }
        }

        /// <summary>
        /// Gets or Sets Exchange of the Security. (Using ExchCode enumerator)
        /// </summary>
        public ExCode Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }

        /// <summary>
        /// Gets or Sets ExchangeName of the Security.
        /// </summary>
        public string ExchangeName
        {
            get { return exchangeName; }
            set { exchangeName = value; }
        }

        /// <summary>
        /// Gets or Sets Exchange Short Name of the Security.
        /// </summary>
        public string ExchangeShort
        {
            get { return exchangeShort; }
            set { exchangeShort = value; }
        }

        /// <summary>
        /// Gets or Sets BookType of the Security.
        /// </summary>
        public int BookType
        {
            get { return bookType; }
            set { bookType = value; }
        }

        /// <summary>
        /// Gets or Sets TradeStatus of the Security.
        /// </summary>
        public int TradeStatus
        {
            get { return tradeStatus; }
            set { tradeStatus = value; }
        }

        /// <summary>
        /// Gets or Sets ChangeIndicator of the Security.
        /// </summary>
        public string ChangeIndicator
        {
            get { return changeIndicator; }
            set { changeIndicator = value; }
        }

        /// <summary>
        /// Gets or Sets InstrumentType of the Security.
        /// </summary>
        public string InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; }
        }
        public HeckylInMW NEC
        {
            get { return heckylInMW_NEC; }
            set
            {
                heckylInMW_NEC = value;
                // Raised through the dispatcher, so assigning NEC from a feed thread blocks until
                // UI handlers finish.
                RaisePropertyChanged("NEC");
            }
        }

        /// <summary>
        /// Gets or Sets IsParsed for Security.
        /// </summary>
        public bool IsParsed
        {
            get { return isParsed; }
            set { isParsed = value; }
        }

        /// <summary>
        /// Gets or Sets ScripCode of the Security.
        /// </summary>
        public string ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        /// <summary>
        /// Gets or Sets Sector of the Security.
        /// </summary>
        public string Sector
        {
            get { return sector; }
            set { sector = value; }
        }

        /// <summary>
        /// Gets or Sets IndexGroup of the Security.
        /// </summary>
        public string IndexGroup
        {
            get { return indexGroup; }
            set { indexGroup = value; }
        }

        /// <summary>
        /// Gets or Sets ScripName of the Security.
        /// </summary>
        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }

        /// <summary>
        /// Gets or Sets CompanyName of the Security.
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        /// <summary>
        /// Gets or Sets TotalTradedQty of the Security.
        /// </summary>
        public long TotalTradedQty
        {
            get { return totalTradedQty; }
            set { totalTradedQty = value; }
        }

        /// <summary>
        /// Gets or Sets LTPrice of the Security.
        /// </summary>
        public float LTPrice
        {
            // Setting LTPrice does not update Open. It only re-announces Open, so views that style
            // Open against the last price can refresh.
            get { return lastTradedPrice; }
            set
            {
                lastTradedPrice = value;

                // Exact float equality: the Open notification fires only when the new last price
                // exactly equals the stored Open. LTPrice itself raises no change notification.
                if (lastTradedPrice == Open)
                {
                    RaisePropertyChanged("Open");
                }
            }
        }

        public float LTP { get { return LTPrice; } set { LTPrice = value; } }
        public float LastTradedPrice { get { return LTPrice; } set { LTPrice = value; } }
        public float LastTradePrice { get { return LTPrice; } set { LTPrice = value; } }
        public float ClosePrice { get { return Close; } set { Close = value; } }
        public string Token { get { return ScripCode; } set { ScripCode = value; } }

        /// <summary>
        /// Gets or Sets SettlementPrice of the Security.
        /// </summary>
        public float SettlementPrice
        {
            get { return settlementPrice; }
            set { settlementPrice = value; }
        }

        /// <summary>
        /// Gets or Sets LUTime of the Security.
        /// </summary>
        public string LUTime
        {
            get { return lastUpdatedTime; }
            set { lastUpdatedTime = value; }
        }

        /// <summary>
        /// Gets or Sets PriceChange of the Security.
        /// </summary>
        public float PriceChange
        {
            get { return priceChange; }
            set { priceChange = value; }
        }

        /// <summary>
        /// Gets or Sets LTQty of the Security.
        /// </summary>
        public long LTQty
        {
            get { return lastTradedQty; }
            set { lastTradedQty = value; }
        }

        /// <summary>
        /// Gets or Sets LTTime of the Security.
        /// </summary>
        public string LTTime
        {
            get { return lastTradedTime; }
            set { lastTradedTime = value; }
        }

        /// <summary>
        /// Gets or Sets AvgTrdPrice of the Security.
        /// </summary>
        public float AvgTrdPrice
        {
            get { return avgTradedPrice; }
            set { avgTradedPrice = value; }
        }

        /// <summary>
        /// Gets or Sets BidQty1 of the Security.
        /// </summary>
        public long BidQty1
        {
            get { return bidQty1; }
            set { bidQty1 = value; }
        }

        /// <summary>
        /// Gets or Sets BidPrice1 of the Security.
        /// </summary>
        public float BidPrice1
        {
            get { return bidPrice1; }
            set { bidPrice1 = value; }
        }

        /// <summary>
        /// Gets or Sets OfferQty1 of the Security.
        /// </summary>
        public long OfferQty1
        {
            get { return offerQty1; }
            set { offerQty1 = value; }
        }

        /// <summary>
        /// Gets or Sets OfferPrice1 of the Security.
        /// </summary>
        public float OfferPrice1
        {
            get { return offerPrice1; }
            set { offerPrice1 = value; }
        }

        /// <summary>
        /// Gets or Sets Close of the Security.
        /// </summary>
        public float Close
        {
            get { return close; }
            set { close = value; }
        }

        /// <summary>
        /// Gets or Sets Open of the Security.
        /// </summary>
        public float Open
        {
            get { return open; }
            set { open = value; }
        }

        /// <summary>
        /// Gets or Sets High of the Security.
        /// </summary>
        public float High
        {
            get { return high; }
            set
            {
                high = value;
                // High and Low notify on every assignment, even when the value is unchanged, and
                // each notification is a synchronous UI-thread call.
                RaisePropertyChanged("High");
            }
        }

        /// <summary>
        /// Gets or Sets Low of the Security.
        /// </summary>
        public float Low
        {
            get { return low; }
            set
            {
                low = value;
                RaisePropertyChanged("Low");
            }
        }

        /// <summary>
        /// Gets or Sets YearlyHigh of the Security.
        /// </summary>
        public float YearlyHigh
        {
            get { return yearlyHigh; }
            set { yearlyHigh = value; }
        }

        /// <summary>
        /// Gets or Sets YearlyLow of the Security.
        /// </summary>
        public float YearlyLow
        {
            get { return yearlyLow; }
            set { yearlyLow = value; }
        }

        /// <summary>
        /// Gets or Sets UpperCkt of the Security.
        /// </summary>
        public float UpperCkt
        {
            get { return upperCkt; }
            set { upperCkt = value; }
        }

        /// <summary>
        /// Gets or Sets LowerCkt of the Security.
        /// </summary>
        public float LowerCkt
        {
            get { return lowerCkt; }
            set { lowerCkt = value; }
        }

        /// <summary>
        /// Gets or Sets CktPercentage of the Security.
        /// </summary>
        public float CktPercentage
        {
            get { return cktPercentage; }
            set { cktPercentage = value; }
        }

        /// <summary>
        /// Gets or Sets LTDate of the Security.
        /// </summary>
        public DateTime LTDate
        {
            get { return ltDate; }
            set { ltDate = value; }
        }

        /// <summary>
        /// Gets or Sets PerChange of the Security.
        /// </summary>
        public float PerChange
        {
            get { return perChange; }
            set { perChange = value; }
        }

        /// <summary>
        /// Gets or Sets TurnOver of the Security.
        /// </summary>
        public decimal TurnOver
        {
            get { return tradedValue; }
            set { tradedValue = value; }
        }

        /// <summary>
        /// Gets or Sets PrevTrdTime of the Security.
        /// </summary>
        public string PrevTrdTime
        {
            get { return prevTradedTime; }
            set { prevTradedTime = value; }
        }

        /// <summary>
        /// Gets or Sets TradedQuantity of the Security.
        /// </summary>
        public long TradedQuantity
        {
            get { return tradedQuantity; }
            set { tradedQuantity = value; }
        }

        /// <summary>
        /// Gets or Sets PrevPrice of the Security.
        /// </summary>
        public float PrevPrice
        {
            get { return prevPrice; }
            set { prevPrice = value; }
        }

        /// <summary>
        /// Gets or Sets PrevBid of the Security.
        /// </summary>
        public float PrevBid
        {
            get { return prevBid; }
            set { prevBid = value; }
        }

        /// <summary>
        /// Gets or Sets PrevOffer of the Security.
        /// </summary>
        public float PrevOffer
        {
            get { return prevOffer; }
            set { prevOffer = value; }
        }

        /// <summary>
        /// Gets or Sets PrevHigh of the Security.
        /// </summary>
        public float PrevHigh
        {
            get { return prevHigh; }
            set { prevHigh = value; }
        }

        /// <summary>
        /// Gets or Sets PrevLow of the Security.
        /// </summary>
        public float PrevLow
        {
            get { return prevLow; }
            set { prevLow = value; }
        }

        /// <summary>
        /// Gets or Sets Difference of the Security.
        /// </summary>
        public float Difference
        {
            get { return difference; }
            set { difference = value; }
        }

        /// <summary>
        /// Gets or Sets PrevDayHigh of the Security.
        /// </summary>
        public float PrevDayHigh
        {
            get { return prevDayHigh; }
            set { prevDayHigh = value; }
        }

        /// <summary>
        /// Gets or Sets PrevDayLow of the Security.
        /// </summary>
        public float PrevDayLow
        {
            get { return prevDayLow; }
            set { prevDayLow = value; }
        }

        /// <summary>
        /// Gets or Sets PrevDayOpen of the Security.
        /// </summary>
        public float PrevDayOpen
        {
            get { return prevDayOpen; }
            set { prevDayOpen = value; }
        }

        /// <summary>
        /// Gets or Sets PrevDayClose of the Security.
        /// </summary>
        public float PrevDayClose
        {
            get { return prevDayClose; }
            set { prevDayClose = value; }
        }

        /// <summary>
        /// Gets or Sets PrevDayQuantity of the Security.
        /// </summary>
        public long PrevDayQuantity
        {
            get { return prevDayQuantity; }
            set { prevDayQuantity = value; }
        }

        /// <summary>
        /// Gets or Sets CostOfCarry1 of the Security.
        /// </summary>
        public float CostOfCarry1
        {
            get { return costOfCarry1; }
            set { costOfCarry1 = value; }
        }

        /// <summary>
        /// Gets or Sets CostOfCarry2 of the Security.
        /// </summary>
        public float CostOfCarry2
        {
            get { return costOfCarry2; }
            set { costOfCarry2 = value; }
        }

        /// <summary>
        /// Gets or Sets SpotPrice of the Security.
        /// </summary>
        public float SpotPrice
        {
            get { return spotPrice; }
            set { spotPrice = value; }
        }

        /// <summary>
        /// Gets or Sets OITime of the Security.
        /// </summary>
        public string OITime
        {
            get { return oiTime; }
            set { oiTime = value; }
        }

        /// <summary>
        /// Gets or Sets OI of the Security.
        /// </summary>
        public decimal OI
        {
            get { return oI; }
            set { oI = value; }
        }

        /// <summary>
        /// Gets or Sets OIHigh of the Security.
        /// </summary>
        public decimal OIHigh
        {
            get { return oIHigh; }
            set { oIHigh = value; }
        }

        /// <summary>
        /// Gets or Sets OILow of the Security.
        /// </summary>
        public decimal OILow
        {
            get { return oILow; }
            set { oILow = value; }
        }

        /// <summary>
        /// Gets or Sets TotalTrades of the Security.
        /// </summary>
        public long TotalTrades
        {
            get { return totalTrades; }
            set { totalTrades = value; }
        }

        /// <summary>
        /// Gets or Sets TradeValueFlag of the Security.
        /// </summary>
        public string TradeValueFlag
        {
            get { return tradeValueFlag; }
            set { tradeValueFlag = value; }
        }

        /// <summary>
        /// Gets or Sets Trend of the Security.
        /// </summary>
        public string Trend
        {
            get { return trend; }
            set { trend = value; }
        }

        /// <summary>
        /// Gets or Sets SunFlag of the Security.
        /// </summary>
        public string SunFlag
        {
            get { return sunFlag; }
            set { sunFlag = value; }
        }

        /// <summary>
        /// Gets or Sets AllnoneFlag of the Security.
        /// </summary>
        public string AllnoneFlag
        {
            get { return allnoneFlag; }
            set { allnoneFlag = value; }
        }

        /// <summary>
        /// Gets or Sets CallPut of the Security.
        /// </summary>
        public string CallPut
        {
            get { return callPut; }
            set { callPut = value; }
        }

        /// <summary>
        /// Gets or Sets StrikePrice of the Security.
        /// </summary>
        public float StrikePrice
        {
            get { return strikePrice; }
            set
            {
                strikePrice = value;

                try
                {
                    // Turnover is recomputed only for NCFO, and only when StrikePrice is assigned.
                    // TotalTradedQty and AvgTrdPrice must already be set before StrikePrice, or
                    // the value uses stale inputs.
                    if (Exchange == ExCode.NCFO)
                    {
                        // The long quantity is promoted to float before multiplying, so large
                        // quantities lose precision. Example: qty 2,000, avg 150.5, strike 50
                        // gives 2,000 × 200.5 / 10,000,000 = 0.0401.
                        TurnOver = Convert.ToDecimal(TotalTradedQty * (AvgTrdPrice + strikePrice) / 10000000.0f);
                    }
                }
                catch (Exception ex)
                {
                    // Convert.ToDecimal throws OverflowException on a non-finite float result.
                    // This catch keeps the setter from throwing, and strikePrice is already stored
                    // by then.
                    GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "DCKBINV" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Gets or Sets LotSize of the Security.
        /// </summary>
        public string LotSize
        {
            get { return lotSize; }
            set { lotSize = value; }
        }

        /// <summary>
        /// Gets or Sets UnderLying of the Security.
        /// </summary>
        public string UnderLying
        {
            get { return underLying; }
            set { underLying = value; }
        }

        /// <summary>
        /// Gets or Sets PriceTickSize(ptSize) of the Security.
        /// </summary>
        public string PriceTickSize
        {
            get { return ptSize; }
            set { ptSize = value; }
        }

        /// <summary>
        /// Gets or Sets PriceTickSize2(ptSize2) of the Security.
        /// </summary>
        public string PriceTickSize2
        {
            get { return ptSize2; }
            set { ptSize2 = value; }
        }

        /// <summary>
        /// Gets or Sets Tender of the Security.
        /// </summary>
        public float Tender
        {
            get { return tender; }
            set { tender = value; }
        }

        /// <summary>
        /// Gets or Sets PriceQuotation of the Security.
        /// </summary>
        public string PriceQuotation
        {
            get { return priceQuotation; }
            set { priceQuotation = value; }
        }

        /// <summary>
        /// Gets or Sets OpenInterest of the Security.
        /// </summary>
        public float OpenInterest
        {
            get { return openInterest; }
            set { openInterest = value; }
        }

        /// <summary>
        /// Gets or Sets ExpiryDate of the Security.
        /// </summary>
        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }

        /// <summary>
        /// Gets or Sets TotalBuyQty of the Security.
        /// </summary>
        public long TotalBuyQty
        {
            get { return totalBuyQty; }
            set { totalBuyQty = value; }
        }

        /// <summary>
        /// Gets or Sets TotalSellQty of the Security.
        /// </summary>
        public long TotalSellQty
        {
            get { return totalSellQty; }
            set { totalSellQty = value; }
        }

        /// <summary>
        /// Gets or Sets SegmentId of the Security.
        /// </summary>
        public string SegmentId
        {
            get { return segmentId; }
            set { segmentId = value; }
        }

        /// <summary>
        /// Gets or Sets OIDifference of the Security.
        /// </summary>
        public long OIDifference
        {
            get { return OIDiff; }
            set { OIDiff = value; }
        }

        /// <summary>
        /// Gets or Sets OIDiffPercentage of the Security.
        /// </summary>
        public float OIDiffPercentage
        {
            get { return oiDiffPercentage; }
            set { oiDiffPercentage = value; }
        }

        /// <summary>
        /// Gets or Sets PrevOI of the Security.
        /// </summary>
        public long PrevOI
        {
            get { return prevOI; }
            set { prevOI = value; }
        }

        /// <summary>
        /// Gets or Sets PvtResistance3 of the Security.
        /// </summary>
        public float PvtResistance3
        {
            get { return pvtResistance3; }
            set { pvtResistance3 = value; }
        }

        /// <summary>
        /// Gets or Sets PvtResistance2 of the Security.
        /// </summary>
        public float PvtResistance2
        {
            get { return pvtResistance2; }
            set { pvtResistance2 = value; }
        }

        /// <summary>
        /// Gets or Sets PvtResistance1 of the Security.
        /// </summary>
        public float PvtResistance1
        {
            get { return pvtResistance1; }
            set { pvtResistance1 = value; }
        }

        /// <summary>
        /// Gets or Sets Pivot of the Security.
        /// </summary>
        public float Pivot
        {
            get { return pivot; }
            set { pivot = value; }
        }

        /// <summary>
        /// Gets or Sets PvtSupport1 of the Security.
        /// </summary>
        public float PvtSupport1
        {
            get { return pvtSupport1; }
            set { pvtSupport1 = value; }
        }

        /// <summary>
        /// Gets or Sets PvtSupport2 of the Security.
        /// </summary>
        public float PvtSupport2
        {
            get { return pvtSupport2; }
            set { pvtSupport2 = value; }
        }

        /// <summary>
        /// Gets or Sets PvtSupport3 of the Security.
        /// </summary>
        public float PvtSupport3
        {
            get { return pvtSupport3; }
            set { pvtSupport3 = value; }
        }

        /// <summary>
        /// Gets or Sets DATR of the Security.
        /// </summary>
        public float DATR
        {
            get { return dATR; }
            set { dATR = value; }
        }

        /// <summary>
        /// Gets or Sets Modules of the Security.
        /// </summary>
        private string modules;
        public string Modules
        {
            get { return modules; }
            set { this.modules = value; }
        }

        private string MarketWatchNewsHeadline;
        public string MARKETWATCHNEWS
        {
            get { return this.MarketWatchNewsHeadline; }
            set
            {
                this.MarketWatchNewsHeadline = value;
                // The event name raised here is this property's name "MARKETWATCHNEWS".
                RaisePropertyChanged("MARKETWATCHNEWS");
            }
        }
        #endregion

        #region Public Functions.
        /// <summary>
        /// Picks one price to plot for the tick. The day's high is used when a previous-day high
        /// exists and today's high is above it. Otherwise a positive low below the previous-day low
        /// is used. Otherwise the last price is used.
        /// </summary>
        public float GetGraphData(float pHigh, float pLow, float ltp, float high, float low)
        {
            // When pHigh is zero or negative, the high breakout test is skipped entirely, so no
            // high is ever returned without previous-day data.
            if (pHigh > 0)
            {
                if (high > pHigh)
                {
                    return high;
                }
            }
            // The low test does not check pLow > 0. With pLow of zero, no positive low can be
            // below it, so the last price is returned. Example: pHigh 0, pLow 0, ltp 101, high
            // 105, low 98 gives 101.
            if (low > 0 && low < pLow)
            {
                return low;
            }
            return ltp;
        }

        /// <summary>
        /// Updates BID and OFFER on Security with the given parameters data.
        /// </summary>
        /// <param name="data">Input Array of Bid and Offer. {Eg:String like "BIDQTY$FF$EQ$3500$7$BIDPRICE$FF$EQ$14750$ACTIVE$BIDRATE$FF$EQ$959750$0$1$NONE||OFFQTY$FF$EQ$16000$7$OFFRATE$FF$EQ$14750$SELLERAVGRATE$FF$EQ$0$0$1$NONE"}</param>
        public void UpdateBidOffer(string[] data)
        {
            try
            {
                // Marks the object as updated by a bid/offer message rather than a full feed
                // parse.
                IsFeed = false;
                // The previous best bid and offer are captured before they are overwritten, so
                // both Prev fields must be assigned first.
                PrevBid = BidPrice1;
                // Fields are written one by one. A conversion failure part-way leaves earlier
                // fields updated and later ones stale, and the exception is only logged. The array
                // must have at least 15 elements.
                BidPrice1 = Convert.ToSingle(data[10]);
                BidQty1 = Convert.ToInt64(data[9]);
                PrevOffer = OfferPrice1;
                OfferPrice1 = Convert.ToSingle(data[12]);
                OfferQty1 = Convert.ToInt64(data[11]);
                TotalBuyQty = Convert.ToInt64(data[13]);
                TotalSellQty = Convert.ToInt64(data[14]);
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Updates OHLC on Security with the given parameters data.
        /// </summary>
        /// <param name="data">Input Array of OHLC. {Eg:String like "520|$|OHLC|$|NSE|$|TATAMOTORS|$|C|$|I|$|N|$|S|$|EQ|$|NONE|$|374|$|60|$|342|$|424|$|503|$|242|$|30/01/2013|$|15:59:30|$|NONE|$|$NAT.TATAMOTORS.FEED.EQCIN|$|NONE|$|||$|NONE"}</param>
        public void UpdateOHLC(string[] data)
        {
            try
            {
                // This guard admits a length of 13. The quantity in data[13] is read only when
                // present, so a 13-element message still recomputes the pivot levels.
                if (data.Length >= 13)
                {
                    PrevDayOpen = Convert.ToSingle(data[9]);
                    PrevDayHigh = Convert.ToSingle(data[10]);
                    PrevDayLow = Convert.ToSingle(data[11]);
                    PrevDayClose = Convert.ToSingle(data[12]);
                    // A zero or negative previous close leaves the current Close untouched, so an
                    // empty close in the feed cannot wipe a known value.
                    if (PrevDayClose > 0)
                    {
                        Close = PrevDayClose;
                    }
                    PrevDayQuantity = data.Length > 13 ? Convert.ToInt64(data[13]) : PrevDayQuantity;
                    //Calculate Pivot, resistance and support levels
                    Pivot = (PrevDayHigh + PrevDayClose + PrevDayLow) / 3.0f;
                    PvtResistance3 = PrevDayHigh + 2 * (Pivot - PrevDayLow);
                    this.PvtSupport1 = 2 * Pivot - PrevDayHigh;
                    PvtResistance1 = 2 * Pivot - PrevDayLow;
                    PvtResistance2 = Pivot + (PrevDayHigh - PrevDayLow);
                    this.PvtSupport2 = Pivot - (PrevDayHigh - PrevDayLow);
                    this.PvtSupport3 = PrevDayLow - 2 * (PrevDayHigh - Pivot);
                    //Calculate DATR
                    if (data.Length > 14)
                    {
                        if (data[14] != string.Empty)
                        {
                            this.DATR = Convert.ToSingle(data[14].Split(new char[] { '$' })[2]);
                        }
                    }
                    // News text is in field 15 in this overload but field 14 in the ischeck
                    // overload, so callers must pick the overload that matches the message layout.
                    if (data.Length > 15)
                    {
                        if (data[15] != string.Empty)
                        {
                            this.MARKETWATCHNEWS = data[15];
                        }
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// The ischeck argument is never read. This overload differs from the other only in that it
        /// leaves Close alone, reads no DATR, and takes news from field 14.
        /// </summary>
        public void UpdateOHLC(string[] data, bool ischeck)
        {
            try
            {
                // As in the other overload, a 13-element array passes this check and data[13] is
                // read only when present, so the pivots are still computed.
                if (data.Length >= 13)
                {
                    PrevDayOpen = Convert.ToSingle(data[9]);
                    PrevDayHigh = Convert.ToSingle(data[10]);
                    PrevDayLow = Convert.ToSingle(data[11]);
                    PrevDayClose = Convert.ToSingle(data[12]);
                    PrevDayQuantity = data.Length > 13 ? Convert.ToInt64(data[13]) : PrevDayQuantity;
                    //Calculate Pivot, resistance and support levels
                    Pivot = (PrevDayHigh + PrevDayClose + PrevDayLow) / 3.0f;
                    PvtResistance3 = PrevDayHigh + 2 * (Pivot - PrevDayLow);
                    this.PvtSupport1 = 2 * Pivot - PrevDayHigh;
                    PvtResistance1 = 2 * Pivot - PrevDayLow;
                    PvtResistance2 = Pivot + (PrevDayHigh - PrevDayLow);
                    this.PvtSupport2 = Pivot - (PrevDayHigh - PrevDayLow);
                    this.PvtSupport3 = PrevDayLow - 2 * (PrevDayHigh - Pivot);
                    if (data.Length > 14)
                    {
                        if (data[14] != string.Empty)
                        {
                            this.MARKETWATCHNEWS = data[14];
                        }
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Recalculates the pivots from values already supplied, so no parsing can throw here.
        /// PrevDayQuantity is not changed.
        /// </summary>
        public void UpdateOHLCAndCalCulatePivot(float prevDayOpen, float prevDayHigh, float prevDayLow, float prevDayClose)
        {
            try
            {
                PrevDayOpen = prevDayOpen;
                PrevDayHigh = prevDayHigh;
                PrevDayLow = prevDayLow;
                PrevDayClose = prevDayClose;
                //Calculate Pivot, resistance and support levels
                Pivot = (PrevDayHigh + PrevDayClose + PrevDayLow) / 3.0f;
                PvtResistance3 = PrevDayHigh + 2 * (Pivot - PrevDayLow);
                this.PvtSupport1 = 2 * Pivot - PrevDayHigh;
                PvtResistance1 = 2 * Pivot - PrevDayLow;
                PvtResistance2 = Pivot + (PrevDayHigh - PrevDayLow);
                this.PvtSupport2 = Pivot - (PrevDayHigh - PrevDayLow);
                this.PvtSupport3 = PrevDayLow - 2 * (PrevDayHigh - Pivot);
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Stores the previous-day values only. Pivot and support/resistance levels keep their old
        /// values until one of the pivot-calculating methods runs.
        /// </summary>
        public void UpdateOHLC(float PrevOpen, float PrevHigh, float PrevLow, float PrevClose, long PrevQty)
        {
            this.PrevDayOpen = PrevOpen;
            this.PrevDayHigh = PrevHigh;
            this.PrevDayLow = PrevLow;
            this.PrevDayClose = PrevClose;
            this.PrevDayQuantity = PrevQty;
        }

        /// <summary>
        /// Updates Upper and Lower Circuit on Security with the given parameters data.
        /// </summary>
        /// <param name="dprData">Input Array of DPR. {Eg: "520|$|DPR|$|NSE|$|TATAMOTORS|$|EQ|$|320.00-272.00|$|374|$|30/01/2013|$|15:59:30|$|NONE|$|$NAT.TATAMOTORS.FEED.EQCIN|$|NONE|$|||$|NONE"}</param>
        public void UpdateDPR(string[] dprData)
        {
            // Expects the band as "upper-lower" in field 9. If there is no '-', index is -1 and
            // Substring(0, -1) throws. This method has no catch, so the exception reaches the
            // caller.
            int index = dprData[9].IndexOf('-');

            // The date is read from field 6, and LUTime takes it with its time of day.
            DateTime updatedDate = Utility.GetDateFromCimInt(dprData[6]);
            this.LUTime = updatedDate.ToString(Constants.DateTimeFormat);

            // LUTime is assigned before the band is parsed, so a malformed band still leaves
            // LUTime changed while the circuit limits keep their old values.
            this.UpperCkt = Convert.ToSingle(dprData[9].Substring(0, index));
            // A negative lower bound such as "10--5" would split at the first '-' and yield a
            // lower limit of -5, so the format assumes non-negative prices.
            this.LowerCkt = Convert.ToSingle(dprData[9].Substring(index + 1));
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Raises PropertyChanged for the given property on the UI dispatcher.
        /// </summary>
        private void RaisePropertyChanged(string propName)
        {
            // The constructor sets the handler to an empty delegate, and the add/remove accessors
            // only combine with it. So this null test does not stop the dispatcher hop when nobody
            // listens: every notifying setter still goes through the UI thread.
            if (mPropertyChangedHandler != null)
            {
                // Dispatcher.Invoke is synchronous, so a feed thread setting High, Low, NEC or
                // MARKETWATCHNEWS blocks until the UI thread has run every handler. Do not call
                // these setters from the UI thread while it waits on the feed thread, or both will
                // deadlock.
                Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate()
                {
                    try
                    {
                        // Handler exceptions are caught inside the dispatched delegate and logged.
                        // A failing subscriber therefore never reaches the feed thread, but it
                        // also stops later handlers in the same invocation list from running.
                        mPropertyChangedHandler(this, new PropertyChangedEventArgs(propName));
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
                    }
                });
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // This is a lock-free add. It builds the combined delegate from the value last
                // read and publishes it only if no other thread replaced the field meanwhile.
                // Otherwise it retries with the value CompareExchange returned, so concurrent
                // subscribers are never lost.
                PropertyChangedEventHandler originalHandler;
                PropertyChangedEventHandler localHandler = this.mPropertyChangedHandler;
                do
                {
                    originalHandler = localHandler;
                    PropertyChangedEventHandler combinedHandler = (PropertyChangedEventHandler)Delegate.Combine(originalHandler, value);
                    localHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.mPropertyChangedHandler, combinedHandler, originalHandler);
                } while (localHandler != originalHandler);
            }
            remove
            {
                // Same compare-and-swap retry as add. Delegate.Remove returns the original list
                // unchanged when value was never subscribed, so a duplicate or unknown remove is a
                // harmless no-op.
                PropertyChangedEventHandler originalHandler;
                PropertyChangedEventHandler localHandler = this.mPropertyChangedHandler;
                do
                {
                    originalHandler = localHandler;
                    PropertyChangedEventHandler combinedHandler = (PropertyChangedEventHandler)Delegate.Remove(originalHandler, value);
                    localHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.mPropertyChangedHandler, combinedHandler, originalHandler);
                } while (localHandler != originalHandler);
            }
        }

        /// <summary>
        /// The public field and the property share one backing value. Writing the field directly
        /// skips the NotifyRowstateChange notification.
        /// </summary>
        public bool notifyRowstateChange;
        public bool NotifyRowstateChange
        {
            get { return notifyRowstateChange; }
            // Unlike the other notifying setters, this one raises the event directly on the
            // calling thread with no dispatcher hop. Handlers bound to WPF elements must tolerate
            // being called off the UI thread when this is set from the feed.
            set
            {
                this.notifyRowstateChange = value;
                if (mPropertyChangedHandler != null)
                {
                    try
                    {
                        if (mPropertyChangedHandler != null)
                        {
                            mPropertyChangedHandler(this, new PropertyChangedEventArgs("NotifyRowstateChange"));
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
                    }
                }
            }
        }
    }
}
