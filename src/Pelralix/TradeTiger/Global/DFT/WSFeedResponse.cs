/*
 * Keeps one market-feed update in raw integer form and turns it into delimited text records. Each
 * lowercase setter stores the raw value, and only when it differs from the stored one it derives a
 * companion value: a float through Exchange.ToFloat, a float from a fixed division by 100, a time
 * string from an epoch, or a time of day. ToString first checks Type, then Exchange, to pick one
 * of five private builders. Each builder writes its fields in a fixed order that consumers read by
 * position. Exchange has to be set before the prices, and Type before ToString, because the first
 * drives conversion and the second drives the layout.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Holds one feed update. Each raw integer price setter also updates a matching decimal
    /// property marked SkipProperty, and this conversion runs through Exchange.ToFloat.
    /// </summary>
    public class WSFeedResponse
    {
        #region Private Properties

        /// <summary>
        /// Every price setter reads this at the moment of assignment. It is also the first field of
        /// each record, where StringBuilder.Append writes the enum member's name.
        /// </summary>
        private ExchangeCode _exchange;
        /// <summary>
        /// Written as the second field of every quote record and of the first index record. The
        /// extra index records put the constant 1096 in that position instead.
        /// </summary>
        private int _scripcode;
        /// <summary>
        /// Raw last-trade epoch value. _ltt1 holds its formatted text and is rebuilt only when this
        /// value changes.
        /// </summary>
        private long _ltt;
        private string _ltt1;
        /// <summary>
        /// From here on most prices come in pairs. The int field holds the feed's raw value, and
        /// the field with the same name plus a trailing 1 holds the float the setter derives from
        /// it. The records built by ToString use the raw int side of each pair.
        /// </summary>
        private int _ltp;
        private float _ltp1;
        /// <summary>
        /// Quantities are held as long and copied as they are, with no conversion and no change
        /// check.
        /// </summary>
        private long _qty;
        private int _avgPrice;
        private float _avgPrice1;
        private int _bidPrice;
        private float _bidPrice1;
        private long _bidQty;
        private int _offPrice;
        private float _offPrice1;
        private long _offQty;
        private int _open;
        private float _open1;
        private int _close;
        private float _close1;
        private int _high;
        private float _high1;
        private int _low;
        private float _low1;
        private int _yrHigh;
        private float _yrHigh1;
        private int _yrLow;
        private float _yrLow1;
        private int _rsChange;
        private float _rsChange1;
        private int _oiChangePer;
        private float _oiChangePer1;
        /// <summary>
        /// The open-interest values (difference, current, high, low and, further down, previous)
        /// are whole counts held as long and never scaled.
        /// </summary>
        private long _oIDiff;
        private long _currentOI;
        private long _totalBuyQty;
        private long _totalSellQty;
        private long _OIHigh;
        private long _OILow;
        /// <summary>
        /// Epoch value for the open-interest time. _oiTime1 keeps only its time-of-day part as a
        /// TimeSpan.
        /// </summary>
        private long _oiTime;
        private TimeSpan _oiTime1;
        private int _bidCOC;
        private float _bidCOC1;
        private int _offCOC;
        private float _offCOC1;
        private int _upperCircuit;
        private float _upperCircuit1;
        private int _lowerCircuit;
        private float _lowerCircuit1;
        /// <summary>
        /// Cash-market advance, decline and unchanged counts used by the first index record.
        /// fOAdvance, fODecline and fOSame at the end of this list feed the extra records.
        /// </summary>
        private int _advance;
        private int _decline;
        private int _same;
        private string _lastUpdatedTime;
        private long _lTQ;
        private int _settlementPrice;
        private float _settlementPrice1;
        /// <summary>
        /// Both turnovers are long raw values with float companions, but they are scaled
        /// differently: cash turnover through Exchange.ToFloat, derivatives turnover by a fixed
        /// 100.
        /// </summary>
        private long _cashTurnOver;
        private float _cashTurnOver1;
        private long _fOTurnOver;
        private float _fOTurnOver1;
        private int _priceband;
        private int _ticksize;
        private string _InsType;
        private string _indicesADS;
        private int _spotPrice;
        private float _spotPrice1;
        private int _bookType;
        private int _tradeStatus;
        private string _tradeFlag;
        private string _changeIndicator;
        private string _sunFlag;
        private string _isAllNone;
        private int _changeDifference;
        private float _changeDifference1;
        private long _preLTQ;
        /// <summary>
        /// _prelTT holds the raw epoch and _preLTT its 24-hour text. The names differ only in
        /// letter case, so check which one a change touches.
        /// </summary>
        private long _prelTT;
        private string _preLTT;
        private int _noOfTrade;
        private int _segmentID;
        private long _previousOI;
        private string _dailyPriceRange;
        private int _changePercentage;
        private float _changePercentage1;
        /// <summary>
        /// No access modifier, so it is private by default like the rest. It holds the feed type
        /// that ToString switches on first.
        /// </summary>
        DFTFeedType _type;
        /// <summary>
        /// Named without the underscore used by the other backing fields. Only the FO properties
        /// below read or write them.
        /// </summary>
        private int fOAdvance;
        private int fODecline;
        private int fOSame;
        #endregion

        #region Public Properties
        /// <summary>
        /// Exchange must be set before any raw price. Each price setter converts using the exchange
        /// that is current at that moment, and changing Exchange later does not rescale decimal
        /// values already stored.
        /// </summary>
        public ExchangeCode Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        public int ScripCode
        {
            get { return _scripcode; }
            set { _scripcode = value; }
        }

        public long ltt
        {
            get
            {
                return _ltt;
            }
            set
            {
                // The formatted string is rebuilt only when the epoch value changes. If the first
                // value assigned is 0, it equals the default, so Ltt stays null.
                if (_ltt != value)
                {
                    _ltt = value;
                    this.Ltt = _ltt.DateFromEpoch("hh:mm:ss tt");
                }
            }
        }

        /// <summary>
        /// Ltt can be changed only through the ltt setter. Once ltt has been given any value other
        /// than 0, Ltt always matches the current ltt.
        /// </summary>
        [SkipProperty]
		public string Ltt
        {
            get { return _ltt1; }
            private set { _ltt1 = value; }
        }

        public int ltp
        {
            get
            {
                return _ltp;
            }
            set
            {
                // Setting a value equal to the stored one skips the conversion. If a price of 0 is
                // the first value assigned, the decimal property keeps its default of 0.
                if (_ltp != value)
                {
                    _ltp = value;
                    // Reassigning the same raw value after changing Exchange does not refresh Ltp
                    // either, because the equality check skips the conversion. Only a different
                    // raw value recomputes it.
                    this.Ltp = this.Exchange.ToFloat(_ltp);
                }
            }
        }

        /// <summary>
        /// Ltp and the other float companions have private setters, so the only way to change one
        /// is to assign the matching lowercase property.
        /// </summary>
        [SkipProperty]
        public float Ltp
        {
            get { return _ltp1; }
            private set { _ltp1 = value; }
        }

        public long Qty
        {
            // Qty is written by every quote layout, at a different position in each: eighth in NC,
            // tenth in BC, eighteenth in RN/NF and nineteenth in BF. It is not part of any index
            // record.
            get { return _qty; }
            set { _qty = value; }
        }

        public int avgPrice
        {
            get
            {
                return _avgPrice;
            }
            set
            {
                if (_avgPrice != value)
                {
                    _avgPrice = value;
                    this.AvgPrice = this.Exchange.ToFloat(_avgPrice);
                }
            }
        }

        [SkipProperty]
        public float AvgPrice
        {
            get { return _avgPrice1; }
            private set { _avgPrice1 = value; }
        }

        public int bidPrice
        {
            get
            {
                return _bidPrice;
            }
            set
            {
                if (_bidPrice != value)
                {
                    _bidPrice = value;
                    // bidPrice is written only by the RN/NF and BF builders. The NC and BC layouts
                    // carry offPrice but no bidPrice.
                    this.BidPrice = this.Exchange.ToFloat(_bidPrice);
                }
            }
        }

        [SkipProperty]
        public float BidPrice
        {
            get { return _bidPrice1; }
            private set { _bidPrice1 = value; }
        }

        public long BidQty
        {
            get { return _bidQty; }
            set { _bidQty = value; }
        }

        public int offPrice
        {
            get
            {
                return _offPrice;
            }
            set
            {
                if (_offPrice != value)
                {
                    _offPrice = value;
                    // offPrice appears in all four quote layouts, for example seventh in NC and
                    // ninth in BC.
                    this.OffPrice = this.Exchange.ToFloat(_offPrice);
                }
            }
        }

        [SkipProperty]
        public float OffPrice
        {
            get { return _offPrice1; }
            private set { _offPrice1 = value; }
        }

        public long OffQty
        {
            get { return _offQty; }
            set { _offQty = value; }
        }

        public int open
        {
            get
            {
                return _open;
            }
            set
            {
                if (_open != value)
                {
                    _open = value;
                    this.Open = this.Exchange.ToFloat(_open);
                }
            }
        }

        [SkipProperty]
        public float Open
        {
            get { return _open1; }
            private set { _open1 = value; }
        }

        public int close
        {
            get
            {
                return _close;
            }
            set
            {
                if (_close != value)
                {
                    _close = value;
                    // close appears in every layout at a different position: fifth in NC, seventh
                    // in BC, tenth in RN/NF, eighth in BF and ninth in each index record.
                    this.Close = this.Exchange.ToFloat(_close);
                }
            }
        }

        [SkipProperty]
        public float Close
        {
            get { return _close1; }
            private set { _close1 = value; }
        }

        public int high
        {
            get
            {
                return _high;
            }
            set
            {
                if (_high != value)
                {
                    _high = value;
                    this.High = this.Exchange.ToFloat(_high);
                }
            }
        }

        [SkipProperty]
        public float High
        {
            get { return _high1; }
            private set { _high1 = value; }
        }

        public int low
        {
            get
            {
                return _low;
            }
            set
            {
                if (_low != value)
                {
                    _low = value;
                    this.Low = this.Exchange.ToFloat(_low);
                }
            }
        }

        [SkipProperty]
        public float Low
        {
            get { return _low1; }
            private set { _low1 = value; }
        }

        public int yrHigh
        {
            get
            {
                return _yrHigh;
            }
            set
            {
                if (_yrHigh != value)
                {
                    _yrHigh = value;
                    // The yearly high and low are written only by the index records, as raw
                    // integers.
                    this.YrHigh = this.Exchange.ToFloat(_yrHigh);
                }
            }
        }

        [SkipProperty]
        public float YrHigh
        {
            get { return _yrHigh1; }
            private set { _yrHigh1 = value; }
        }

        public int yrLow
        {
            get
            {
                return _yrLow;
            }
            set
            {
                if (_yrLow != value)
                {
                    _yrLow = value;
                    this.YrLow = this.Exchange.ToFloat(_yrLow);
                }
            }
        }

        [SkipProperty]
        public float YrLow
        {
            get { return _yrLow1; }
            private set { _yrLow1 = value; }
        }

        public int rsChange
        {
            get
            {
                return _rsChange;
            }
            set
            {
                if (_rsChange != value)
                {
                    _rsChange = value;
                    // rsChange is the last field of both the RN/NF and BF records, and the tenth
                    // field of each index record.
                    this.RsChange = this.Exchange.ToFloat(_rsChange);
                }
            }
        }

        [SkipProperty]
        public float RsChange
        {
            get { return _rsChange1; }
            private set { _rsChange1 = value; }
        }

        public int oIChangePer
        {
            get
            {
                return _oiChangePer;
            }
            set
            {
                if (_oiChangePer != value)
                {
                    _oiChangePer = value;
                    // Treated like a price: the raw value goes through Exchange.ToFloat, so its
                    // float follows whatever scale ToFloat applies for the current exchange.
                    this.OIChangePer = this.Exchange.ToFloat(_oiChangePer);
                }
            }
        }

        [SkipProperty]
        public float OIChangePer
        {
            get { return _oiChangePer1; }
            private set { _oiChangePer1 = value; }
        }

        /// <summary>
        /// A count, not a price, so it has no float companion. It is written by the NC, BC and BF
        /// layouts.
        /// </summary>
        public long OIDiff
        {
            get { return _oIDiff; }
            private set { _oIDiff = value; }
        }

        /// <summary>
        /// Written by the NC, RN/NF and BF layouts but not by BC.
        /// </summary>
        public long CurrentOI
        {
            get { return _currentOI; }
            private set { _currentOI = value; }
        }

        public long totalBuyQty
        {
            get { return _totalBuyQty; }
            set { _totalBuyQty = value; }
        }

        public long totalSellQty 
        {
            get { return _totalSellQty; }
            set { _totalSellQty = value; }
        }

        /// <summary>
        /// OIHigh and OILow are publicly settable and appear only in the NC layout, right before
        /// CurrentOI.
        /// </summary>
        public long OIHigh
        {
            get { return _OIHigh; }
            set { _OIHigh = value; }
        }

        public long OILow
        {
            get { return _OILow; }
            set { _OILow = value; }
        }

        public long oITime
        {
            get
            {
                return _oiTime;
            }
            set
            {
                if (_oiTime != value)
                {
                    _oiTime = value;
                    // Only the time of day is kept, so the date part of the epoch value is
                    // dropped. If the first value assigned is 0, OITime stays TimeSpan.Zero.
                    this.OITime = Utility.ConvertEpochTimeToDateTime(_oiTime).TimeOfDay;
                }
            }
        }

        /// <summary>
        /// Unlike the other derived properties, OITime has a public setter and can be assigned
        /// directly. Doing so does not touch oITime, so the two then disagree until oITime is given
        /// a new value.
        /// </summary>
        [SkipProperty]
        public TimeSpan OITime
        {
            get { return _oiTime1; }
            set { _oiTime1 = value; }
        }

        public int bidCOC
        {
            get
            {
                return _bidCOC;
            }
            set
            {
                if (_bidCOC != value)
                {
                    _bidCOC = value;
                    // bidCOC and offCOC are converted like prices. As raw integers, they appear
                    // only in the RN/NF and BF layouts, always in that order and next to each
                    // other.
                    this.BidCOC = this.Exchange.ToFloat(_bidCOC);
                }
            }
        }

        [SkipProperty]
        public float BidCOC
        {
            get { return _bidCOC1; }
            private set { _bidCOC1 = value; }
        }

        public int offCOC
        {
            get
            {
                return _offCOC;
            }
            set
            {
                if (_offCOC != value)
                {
                    _offCOC = value;
                    this.OffCOC = this.Exchange.ToFloat(_offCOC);
                }
            }
        }

        [SkipProperty]
        public float OffCOC
        {
            get { return _offCOC1; }
            private set { _offCOC1 = value; }
        }

        public int upperCircuit
        {
            get
            {
                return _upperCircuit;
            }
            set
            {
                if (_upperCircuit != value)
                {
                    _upperCircuit= value;
                    // The circuit limits are written only by the RN/NF and BF builders. In RN/NF
                    // they sit right after close, and in BF right after Ltt.
                    this.UpperCircuit = this.Exchange.ToFloat(_upperCircuit);
                }
            }
        }

        [SkipProperty]
        public float UpperCircuit
        {
            get { return _upperCircuit1; }
            private set { _upperCircuit1 = value; }
        }

        public int lowerCircuit
        {
            get
            {
                return _lowerCircuit;
            }
            set
            {
                if (_lowerCircuit != value)
                {
                    _lowerCircuit = value;
                    this.LowerCircuit = this.Exchange.ToFloat(_lowerCircuit);
                }
            }
        }

        [SkipProperty]
        public float LowerCircuit
        {
            get { return _lowerCircuit1; }
            private set { _lowerCircuit1 = value; }
        }

        /// <summary>
        /// Advance, Decline and Same fill fields 13 to 15 of the first index record.
        /// </summary>
        public int Advance
        {
            get { return _advance; }
            private set { _advance = value; }
        }

        public int Decline
        {
            get { return _decline; }
            private set { _decline = value; }
        }

        public int Same
        {
            get { return _same; }
            private set { _same = value; }
        }

        /// <summary>
        /// Stored as text and written unchanged as the next-to-last field of the final index
        /// record.
        /// </summary>
        public string LastUpdatedTime
        {
            get { return _lastUpdatedTime; }
            private set { _lastUpdatedTime = value; }
        }

        public long LTQ
        {
            get { return _lTQ; }
            private set { _lTQ = value; }
        }

        public int settlementPrice
        {
            get
            {
                return _settlementPrice;
            }
            set
            {
                if (_settlementPrice != value)
                {
                    _settlementPrice = value;
                    this.SettlementPrice = this.Exchange.ToFloat(_settlementPrice);
                }
            }
        }

        [SkipProperty]
        public float SettlementPrice
        {
            get { return _settlementPrice1; }
            private set { _settlementPrice1 = value; }
        }

        public long cashTurnOver
        {
            get { return _cashTurnOver; }
            set
            {
                if (_cashTurnOver != value)
                {
                    _cashTurnOver = value;
                    // The long turnover is passed to Exchange.ToFloat. The foTurnOver setter just
                    // below divides by a fixed 100 instead.
                    this.CashTurnOver = this.Exchange.ToFloat(_cashTurnOver);
                }
            }
        }

        [SkipProperty]
        public float CashTurnOver
        {
            get { return _cashTurnOver1; }
            private set { _cashTurnOver1 = value; }
        }

        public long foTurnOver
        {
            get { return _fOTurnOver; }
            set
            {
                if (_fOTurnOver != value)
                {
                    _fOTurnOver = value;
                    // The division is done in double before narrowing to float, so a value of
                    // 12345 becomes 123.45. Dividing a long by an integer 100 would have truncated
                    // the result to 123.
                    double temp = _fOTurnOver / 100d;
                    // float holds about seven significant digits. For example, 123456789012
                    // becomes 1234567890.12 as a double, and the narrowing here rounds it to the
                    // nearest float, about 1234567936.
                    this.FOTurnOver = Convert.ToSingle(temp);
                }
            }
        }

        [SkipProperty]
        public float FOTurnOver
        {
            get { return _fOTurnOver1; }
            private set { _fOTurnOver1 = value; }
        }

        public int Priceband
        {
            get { return _priceband; }
            private set { _priceband = value; }
        }

        public int Ticksize
        {
            get { return _ticksize; }
            private set { _ticksize = value; }
        }

        public string InsType
        {
            get { return _InsType; }
            private set { _InsType = value; }
        }

        public string IndicesADS
        {
            get { return _indicesADS; }
            private set { _indicesADS = value; }
        }

        public int spotPrice
        {
            get
            {
                return _spotPrice;
            }
            set
            {
                if (_spotPrice != value)
                {
                    _spotPrice = value;
                    this.SpotPrice = this.Exchange.ToFloat(_spotPrice);
                }
            }
        }

        [SkipProperty]
        public float SpotPrice
        {
            get { return _spotPrice1; }
            private set { _spotPrice1 = value; }
        }

        public int BookType
        {
            get { return _bookType; }
            private set { _bookType = value; }
        }

        public int TradeStatus
        {
            get { return _tradeStatus; }
            private set { _tradeStatus = value; }
        }

        public string TradeFlag
        {
            get { return _tradeFlag; }
            private set { _tradeFlag = value; }
        }

        public string ChangeIndicator
        {
            get { return _changeIndicator; }
            private set { _changeIndicator = value; }
        }

        public string SunFlag
        {
            get { return _sunFlag; }
            private set { _sunFlag = value; }
        }

        public string IsAllNone
        {
            get { return _isAllNone; }
            private set { _isAllNone = value; }
        }

        public int changeDifference
        {
            get
            {
                return _changeDifference;
            }
            set
            {
                if (_changeDifference != value)
                {
                    _changeDifference = value;
                    this.ChangeDifference = this.Exchange.ToFloat(_changeDifference);
                }
            }
        }

        [SkipProperty]
        public float ChangeDifference
        {
            get { return _changeDifference1; }
            private set { _changeDifference1 = value; }
        }

        public long PreLTQ
        {
            get { return _preLTQ; }
            private set { _preLTQ = value; }
        }

        public long preLTT
        {
            get
            {
                return _prelTT;
            }
            set
            {
                if (_prelTT != value)
                {
                    _prelTT = value;
                    // This uses a 24-hour format, while Ltt uses a 12-hour format with AM/PM, so
                    // the two time strings are not directly comparable.
                    this.PreLTT = _prelTT.DateFromEpoch("HH:mm:ss");
                }
            }
        }

        [SkipProperty]
        public string PreLTT
        {
            get { return _preLTT; }
            private set { _preLTT = value; }
        }

        public int NoOfTrade
        {
            get { return _noOfTrade; }
            private set { _noOfTrade = value; }
        }

        public int SegmentID
        {
            get { return _segmentID; }
            private set { _segmentID = value; }
        }

        public long PreviousOI
        {
            get { return _previousOI; }
            private set { _previousOI = value; }
        }

        public string DailyPriceRange
        {
            get { return _dailyPriceRange; }
            private set { _dailyPriceRange = value; }
        }

        public int changePercentage
        {
            get
            {
                return _changePercentage;
            }
            set
            {
                if (_changePercentage != value)
                {
                    _changePercentage = value;
                    // A percentage goes through the same Exchange.ToFloat conversion as the
                    // prices, so its float follows the price scale of the current exchange.
                    this.ChangePercentage = this.Exchange.ToFloat(_changePercentage);
                }
            }
        }

        [SkipProperty]
        public float ChangePercentage
        {
            get { return _changePercentage1; }
            private set { _changePercentage1 = value; }
        }

        /// <summary>
        /// ToString reads Type on every call, so changing it between calls changes the layout of
        /// the next record.
        /// </summary>
        public DFTFeedType Type
        {
            get { return _type; }
            set { _type=value; }
        }

        /// <summary>
        /// FOAdvance, FODecline and FOSame take the place of Advance, Decline and Same in the extra
        /// derivatives records that ToStringIndex appends.
        /// </summary>
        public int FOAdvance
        {
            get
            {
                return fOAdvance;
            }
            private set
            {
                fOAdvance = value;
            }
        }

        public int FODecline
        {
            get
            {
                return fODecline;
            }
            private set
            {
                fODecline = value;
            }
        }

        public int FOSame
        {
            get
            {
                return fOSame;
            }
            private set
            {
                fOSame = value;
            }
        }

        #endregion
        /// <summary>
        /// Produces the delimited text record used by the rest of the application. If the layout
        /// cannot be built, or the exchange is not handled, the result is an empty string.
        /// </summary>
        public override string ToString()
        {
            // Starting from string.Empty means any path that assigns nothing returns an empty
            // string rather than null.
            string str=string.Empty;
            try
            {
                // Index updates take one layout whatever their exchange. Every other update picks
                // a layout by exchange, and MX, RM, NX and any exchange not listed leave the
                // result empty.
                switch (Type)
                {
                   
                    // Type is checked before Exchange, so an Index update never reaches the
                    // exchange switch. For index updates, the exchange only decides which extra
                    // records are appended.
                    case DFTFeedType.Index:

                        str = ToStringIndex();
                        break;
                    default:
                        switch (this.Exchange)
                        {
                            case ExchangeCode.NC:
                                str = IndexStrNC();
                                break;
                            case ExchangeCode.BC:
                                str = IndexStrBC();
                                break;
                            case ExchangeCode.BF:
                                str = IndexStrIntF3();
                                break;
                            case ExchangeCode.RN:
                            // RN and NF share one layout with the same 19 fields. Only the first
                            // field, the exchange name, tells them apart.
                            case ExchangeCode.NF:

                                str =IndexStrIntF2();
                                break;
                            // These exchanges are listed with no statement, so they end the same
                            // way as an unlisted exchange: the result stays empty.
                            case ExchangeCode.MX:
                            case ExchangeCode.RM:
                            case ExchangeCode.NX:
                                break;
                        }
                        // The exchange switch has no default, so any exchange not matched above
                        // falls through here with str unchanged.
                        break;
                }                
            }
            catch (Exception ex)
            {
                // Failures are logged rather than rethrown, so a caller receives either a full
                // record or an empty string, never an exception.
                Logger.Logger.LogError(GeneralEvents.Reference, "DFT Exception:WSFeedResponse.ToString()", ex);
            }

            return str;
        }
        /// <summary>
        /// Builds the quote record for NC. Prices are written as raw integers, not as decimal
        /// values, so the consumer has to do its own scaling.
        /// </summary>
        private  string IndexStrNC()
        {
            // The builder is created outside the try. If an append throws, the catch logs it and
            // the text built up to that point is returned, so the result can be a partial record.
            StringBuilder index = new StringBuilder();
            try
            {
                string Delimiter = StringConstants.Delimiter;

                // Counted from 1, and taking the IntialConstants.Delimiter boundary as one field
                // break, the record runs: Exchange, ScripCode, an empty field, ltp, close, high,
                // offPrice, Qty, open, low, avgPrice, OIHigh, OILow, CurrentOI, OIDiff and
                // PreviousOI. That is 16 fields in all.
                index.Append(Exchange);
                // The double delimiter after ScripCode leaves an empty third field, and the field
                // after high is separated by IntialConstants.Delimiter instead of the local
                // delimiter. Consumers read fields by position, so any insert or reorder here
                // shifts every later field.
                index
                    .Append(Delimiter)
                    .Append(ScripCode)
                    .Append(Delimiter)
                    .Append(Delimiter)
                    .Append(ltp)
                    .Append(Delimiter)
                    .Append(close)
                    .Append(Delimiter)
                    .Append(high)
                    .Append(IntialConstants.Delimiter)
                    .Append(offPrice)
                    .Append(Delimiter)
                    .Append(Qty)
                    .Append(Delimiter)
                    .Append(open)
                    .Append(Delimiter)
                    .Append(low)
                    .Append(Delimiter)
                    .Append(avgPrice)
                    .Append(Delimiter)
                    .Append(OIHigh)
                    .Append(Delimiter)
                    .Append(OILow)
                    .Append(Delimiter)
                    .Append(CurrentOI)
                    .Append(Delimiter)
                    .Append(OIDiff)
                    .Append(Delimiter)
                    .Append(PreviousOI)
                    ;

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "DFT Exception:WSFeedResponse.IndexStrNC()", ex);
            }
            return index.ToString();

        }
        /// <summary>
        /// Builds the quote record for BC. It carries only OIDiff and PreviousOI from the
        /// open-interest fields, whereas NC also carries OIHigh, OILow and CurrentOI.
        /// </summary>
        private string IndexStrBC()
        {
            // A new builder is made on each call, so repeated ToString calls rebuild the record
            // from the current field values.
            StringBuilder index = new StringBuilder();
            try
            {
                string Delimiter = StringConstants.Delimiter;

                // Counted from 1: Exchange, ScripCode, empty, ltp, empty, empty, close, high,
                // offPrice, Qty, open, low, avgPrice, OIDiff, PreviousOI. That is 15 fields, and
                // PreviousOI comes last here just as it does in NC.
                index.Append(Exchange);
                // After ltp there are three delimiters in a row, leaving two empty fields before
                // close. This keeps close at the position consumers expect in a BC record, so the
                // count of empty fields matters.
                index
                     .Append(Delimiter)
                     .Append(ScripCode)
                     .Append(Delimiter)
                     .Append(Delimiter)
                     .Append(ltp)
                    .Append(Delimiter)
                    .Append(Delimiter)
                    .Append(Delimiter)
                    .Append(close)
                    .Append(Delimiter)
                    .Append(high)
                    .Append(Delimiter)
                    .Append(offPrice)
                    .Append(Delimiter)
                    .Append(Qty)
                    .Append(Delimiter)
                    .Append(open)
                    .Append(Delimiter)
                    .Append(low)
                    .Append(Delimiter)
                    .Append(avgPrice)
                    .Append(Delimiter)
                    .Append(OIDiff)
                    .Append(Delimiter)
                    .Append(PreviousOI)
                    ;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "DFT Exception:WSFeedResponse.IndexStrBC", ex);
            }
            return index.ToString();
        }
        /// <summary>
        /// Builds the quote record for RN and NF. It ends with Ltt, the formatted time string,
        /// followed by Qty and rsChange.
        /// </summary>
        private string IndexStrIntF2()
        {
            // As in the other builders, a failure partway through leaves the appended prefix in
            // the builder, and that prefix is what gets returned.
            StringBuilder index = new StringBuilder();
            try
            {
                string Delimiter = StringConstants.Delimiter;

                // Of the 19 fields, Ltt at position 17 is the only text one. Until ltt has been
                // given a nonzero value Ltt is null, and StringBuilder.Append writes nothing for a
                // null string, so the field is empty but still counted.
                index.Append(Exchange);
                // In this layout ltp comes straight after ScripCode with no empty field between
                // them. This differs from the NC and BC layouts, so field positions are not
                // interchangeable across exchanges.
                index.Append(Delimiter)
                    .Append(ScripCode)
                    .Append(Delimiter)

                    .Append(ltp)
                    .Append(Delimiter)
                    .Append(bidPrice)
                    .Append(Delimiter)
                    .Append(offPrice)
                    .Append(Delimiter)
                    .Append(open)
                    .Append(Delimiter)
                    .Append(high)
                    .Append(Delimiter)
                    .Append(low)
                    .Append(Delimiter)
                    .Append(avgPrice)
                    .Append(Delimiter)
                    .Append(close)
                    .Append(Delimiter)
                    .Append(upperCircuit)
                    .Append(Delimiter)
                    .Append(lowerCircuit)
                    .Append(Delimiter)
                    .Append(oIChangePer)
                    .Append(Delimiter)
                    .Append(CurrentOI)
                    .Append(Delimiter)
                    .Append(bidCOC)
                    .Append(Delimiter)
                    .Append(offCOC)
                    .Append(Delimiter)
                    .Append(Ltt)
                    .Append(Delimiter)
                    .Append(Qty)
                    .Append(Delimiter)
                    .Append(rsChange)
                    ;
            }
            catch (Exception ex)
            {
                // The logged tag reads IndexStrCM rather than this method's name, so search the
                // logs for that text.
                Logger.Logger.LogError(GeneralEvents.Reference, "DFT Exception:WSFeedResponse.IndexStrCM", ex);
            }
            return index.ToString();
        }
        /// <summary>
        /// Builds the BF quote record of 21 fields: Exchange, ScripCode, ltp, open, high, low,
        /// avgPrice, close, bidPrice, offPrice, bidCOC, offCOC, OIDiff, CurrentOI, oIChangePer,
        /// Ltt, upperCircuit, lowerCircuit, Qty, PreviousOI and rsChange. If an append throws, the
        /// exception is logged and the text built so far is returned.
        /// </summary>
        private string IndexStrIntF3()
        {
            StringBuilder index = new StringBuilder();
            try
            {
                string Delimiter = StringConstants.Delimiter;
                
                index.Append(Exchange);
                // This layout is used for BF. It has the same leading fields as the RN/NF layout,
                // but everything after close is in a different order, and it adds OIDiff and
                // PreviousOI.
                index.Append(Delimiter)
                    .Append(ScripCode)
                    .Append(Delimiter)
                    .Append(ltp)
                    .Append(Delimiter)
                    .Append(open)
                    .Append(Delimiter)
                    .Append(high)
                    .Append(Delimiter)
                    .Append(low)
                    .Append(Delimiter)
                    .Append(avgPrice)
                    .Append(Delimiter)
                    .Append(close)
                    .Append(Delimiter)
                    .Append(bidPrice)
                    .Append(Delimiter)
                    .Append(offPrice)
                    .Append(Delimiter)
                    .Append(bidCOC)
                    .Append(Delimiter)
                    .Append(offCOC)
                    .Append(Delimiter)
                    .Append(OIDiff)
                    .Append(Delimiter)
                    .Append(CurrentOI)
                    .Append(Delimiter)
                    .Append(oIChangePer)
                    .Append(Delimiter)
                    .Append(Ltt)
                    .Append(Delimiter)
                    .Append(upperCircuit)
                    .Append(Delimiter)
                    .Append(lowerCircuit)
                    .Append(Delimiter)
                    .Append(Qty)
                    .Append(Delimiter)
                    .Append(PreviousOI)
                    .Append(Delimiter)
                    .Append(rsChange)
                    ;
            }
            catch (Exception ex)
            {
                // The logged message is identical to the one in the BC builder, so a log entry
                // carrying it can come from either method.
                Logger.Logger.LogError(GeneralEvents.Reference, "DFT Exception:WSFeedResponse.IndexStrBC", ex);
            }
            return index.ToString();
        }
        /// <summary>
        /// Builds the index record, followed by one extra derivatives record when the exchange
        /// calls for it.
        /// </summary>
        private string ToStringIndex()
        {
            // The builder is returned even after a logged failure, so a caller can receive a
            // partial index text rather than an empty string.
            StringBuilder index = new StringBuilder();
            try
            {
                string Delimiter = StringConstants.Delimiter;

                // First record, counted from 1: Exchange, ScripCode, the constant 1, an empty
                // field, ltp, open, high, low, close, rsChange, yrHigh, yrLow, Advance, Decline,
                // Same. The shared tail later adds LastUpdatedTime and Ltt as fields 16 and 17 of
                // whichever record comes last.
                index.Append(Exchange);
                // The index record places a constant 1 and then an empty field after the scrip
                // code, so prices begin at the fifth field. Both yearly fields are raw integers,
                // on the same scale as the other prices.
                index.Append(Delimiter)
                    .Append(ScripCode)
                    .Append(Delimiter)
                    .Append(1)
                    .Append(Delimiter)
                    .Append(string.Empty)
                    .Append(Delimiter)
                    .Append(ltp)
                    .Append(Delimiter)
                    .Append(open)
                    .Append(Delimiter)
                    .Append(high)
                    .Append(Delimiter)
                    .Append(low)
                    .Append(Delimiter)
                    .Append(close)
                    .Append(Delimiter)
                    .Append(rsChange)
                    .Append(Delimiter)
                    .Append(yrHigh)
                    .Append(Delimiter)
                    .Append(yrLow)
                    .Append(Delimiter)                   
                    .Append(Advance)
                    .Append(Delimiter)
                    .Append(Decline)
                    .Append(Delimiter)
                    .Append(Same)
                    ;
                // Exchanges outside IntialConstants.BCNC get a second record appended after a '|'
                // separator, built from the same index values but with the fixed code 1096 in the
                // scrip position and the FO advance, decline and same counts in place of the
                // cash-market ones.
                if (!IntialConstants.BCNC.Contains(Exchange))
                {
                    // Records are separated by a literal '|' rather than
                    // StringConstants.Delimiter. Record breaks therefore stay distinct from field
                    // breaks as long as that delimiter is not '|' itself.
                    index.Append('|')
                        .Append(Exchange)
                        .Append(Delimiter)
                        .Append(1096)
                        .Append(Delimiter)
                        .Append(1)
                        .Append(Delimiter)
                        .Append("")
                        .Append(Delimiter)
                        .Append(ltp)
                        .Append(Delimiter)
                        .Append(open)
                        .Append(Delimiter)
                        .Append(high)
                        .Append(Delimiter)
                        .Append(low)
                        .Append(Delimiter)
                        .Append(close)
                        .Append(Delimiter)
                        .Append(rsChange)
                        .Append(Delimiter)
                        .Append(yrHigh)
                        .Append(Delimiter)
                        .Append(yrLow)
                        .Append(Delimiter)
                        .Append(FOAdvance)
                        .Append(Delimiter)
                        .Append(FODecline)
                        .Append(Delimiter)
                        .Append(FOSame);

                }

                // NC and BC updates get their own second record instead, labelled NF for NC and BF
                // for BC, so a cash index update also produces a matching derivatives-segment
                // record. Every branch starts with '|', so a consumer can split the result on that
                // character to get the records back.
                if (Exchange == ExchangeCode.NC || Exchange == ExchangeCode.BC)
                {
                    // For an NC index update, the text is the NC record followed by a '|NF' record
                    // with 1096 in the scrip position. If IntialConstants.BCNC does not list NC,
                    // the block above also runs first, and the result holds three records.
                    index.Append('|')
                     .Append(Exchange == ExchangeCode.NC ? ExchangeCode.NF.ToString() : ExchangeCode.BF.ToString())
                     .Append(Delimiter)
                     .Append(1096)
                     .Append(Delimiter)
                     .Append(1)
                     .Append(Delimiter)
                     .Append("")
                     .Append(Delimiter)
                     .Append(ltp)
                     .Append(Delimiter)
                     .Append(open)
                     .Append(Delimiter)
                     .Append(high)
                     .Append(Delimiter)
                     .Append(low)
                     .Append(Delimiter)
                     .Append(close)
                     .Append(Delimiter)
                     .Append(rsChange)
                     .Append(Delimiter)
                     .Append(yrHigh)
                     .Append(Delimiter)
                     .Append(yrLow)
                     .Append(Delimiter)
                     .Append(FOAdvance)
                     .Append(Delimiter)
                     .Append(FODecline)
                     .Append(Delimiter)
                     .Append(FOSame);
                }
                // This tail is appended only once, after the last record, so only the final record
                // carries LastUpdatedTime and Ltt. Any consumer that splits on '|' must look for
                // these two fields on the last record alone.
                index
                    .Append(Delimiter)
                    .Append(LastUpdatedTime)
                    .Append(Delimiter)
                    .Append(Ltt)
                    ;


            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "DFT Exception:WSFeedResponse.ToStringIndex()", ex);
            }
            // Each record body has 15 fields and the tail adds 2 to the last one. A single-record
            // result therefore has 17 fields, and a two-record result has 15 and then 17.
            return index.ToString();
        }
    }
}
