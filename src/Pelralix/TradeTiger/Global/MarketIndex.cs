/*
 * Turns raw string rows into two market snapshot objects: MarketADS holds an exchange's advance,
 * decline and unchanged counts with its turnover, and MarketIndex holds one index quote. Each
 * parsing constructor clears IsParsed, assigns fields in a fixed order inside a try, and sets
 * IsParsed true only at the end. On an exception it logs through QueuedLogger and leaves IsParsed
 * false, keeping whatever was assigned before the failure. MarketIndex also exposes many values
 * under alias properties that read and write the same backing fields.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;

    public class MarketADS
    {
        public bool IsParsed = false;
        /// <summary>
        /// Derived from the exchange text in the constructor. Its public setter can change it apart
        /// from Exchange, after which the two may disagree.
        /// </summary>
        Constants.ExCode _exCode;
    
        String _exchange;
        float _turnOver; 
        String _advance;
        String _decline;
        String _same;        
        /// <summary>
        /// Filled only through TotalADS; the constructor never sets it.
        /// </summary>
        String _totalAds;
        String _indexCode;

        /// <summary>
        /// Leaves IsParsed false and every field null or zero.
        /// </summary>
        public MarketADS()
        {
        }

        public MarketADS(String exchange, String turnover, String advance,
            String decline, String same, String indexCode)
        {
            IsParsed = false;
            try
            {
                // Exchange is stored before the switch derives the code from it, so both values
                // survive a later turnover failure.
                this._exchange = Convert.ToString(exchange);

                // Matches the exchange text exactly, case included. A null name, or one outside
                // the seven listed, maps to UnKnown without failing the parse.
                switch (_exchange)
                {
                    case Constants.EX_MARKET_NSECM:
                        {
                            this._exCode = Constants.ExCode.NseCash;
                            break;
                        }

                    case Constants.EX_MARKET_NSEFO:
                        {
                            this._exCode = Constants.ExCode.NseFNO;
                            break;
                        }

                    case Constants.EX_MARKET_BSECM:
                        {
                            this._exCode = Constants.ExCode.BseCash;
                            break;
                        }

                    case Constants.EX_MARKET_BSEFO:
                        {
                            this._exCode = Constants.ExCode.BseFNO;
                            break;
                        }

                    case Constants.EX_MARKET_MCX:
                        {
                            this._exCode = Constants.ExCode.MCX;
                            break;
                        }

                    case Constants.EX_MARKET_NCDEX:
                        {
                            this._exCode = Constants.ExCode.NCDEX;
                            break;
                        }

                    case Constants.EX_MARKET_NSECURR:
                        {
                            this._exCode = Constants.ExCode.NSECURR;
                            break;
                        }

                    default:
                        {
                            this._exCode = Constants.ExCode.UnKnown;
                            break;
                        }
                }

                // Turnover is the only numeric field, so a non-numeric turnover is what fails this
                // constructor. Advance, decline and same stay as unchecked text, and because they
                // are assigned after turnover, they remain null when it fails.
                this._turnOver = Convert.ToSingle(turnover);
                this._advance = Convert.ToString(advance);
                this._decline = Convert.ToString(decline);
                this._same = Convert.ToString(same);
                this._indexCode = indexCode;
                IsParsed = true;
            }
            catch (Exception ex)
            {
                QueuedLogger.logMessage(GeneralEvents.Reference, null, ex.ToString());
                IsParsed = false;
            }
        }

        public Constants.ExCode ExCode
        {
            get { return this._exCode; }
            set { this._exCode = value; }
        }

        public String Exchange
        {
            get { return this._exchange; }
            set { this._exchange = value; }
        }

        public float TurnOver
        {
            get { return this._turnOver; }
            set { this._turnOver = value; }
        }

        public String Advance
        {
            get { return this._advance; }
            set { this._advance = value; }
        }

        public String Decline
        {
            get { return this._decline; }
            set { this._decline = value; }
        }

        public String Same
        {
            get { return this._same; }
            set { this._same = value; }
        }

        public String TotalADS
        {
            get { return this._totalAds; }
            set { this._totalAds = value; }
        }

        public String IndexCode
        {
            get { return this._indexCode; }
            set { this._indexCode = value; }
        }
    }

    public class MarketIndex
    {
        public bool IsParsed = false;
        String _code;
        String _name;
        String _exchangeName;

        float _indexValue;
        float _highValue;
        float _lowValue;
        float _openValue;
        float _closeValue;
        float _perChange;
        float _yearHigh;
        float _yearLow;
        float _netChange;
        float _priceChange;
        long _noOfUpMove;
        long _noOfDownMove;
        /// <summary>
        /// Neither _noOfSameMove nor _status is set by the constructor; they change only through
        /// their properties.
        /// </summary>
        int _noOfSameMove;        
        String _luTime;
        float _turnOver;
        String _changeInd;
        String _status;

        /// <summary>
        /// Leaves IsParsed false and every value null or zero.
        /// </summary>
        public MarketIndex()
        {
        }

        public MarketIndex(String code,
            String name,
            String index,
            String high,
            String low,
            String open,
            String close,
            String perchange,
            String yearHigh,
            String yearLow,
            String noOfUpMove,
            String noOfDownMove,
            String turnOver, 
            String changeInd,
            String exchangeName, 
            String lastUpdatedTime,
            String perchangeNew,
            String priceChange
            )
        {
            IsParsed = false;
            try
            {
                // Fields are assigned in this order, so a failure leaves the earlier ones set. For
                // example, a non-numeric yearHigh keeps Code through PerChange, but leaves
                // YearLow, LUTime, NetChange and everything after at defaults.
                this.Code = code;
                this.Name = name;
                this.IndexValue = Convert.ToSingle(index);
                HighValue = Convert.ToSingle(high);
                LowValue = Convert.ToSingle(low);
                OpenValue = Convert.ToSingle(open);
                CloseValue = Convert.ToSingle(close);
                PerChange = Convert.ToSingle(perchangeNew);
                YearHigh = Convert.ToSingle(yearHigh);
                YearLow = Convert.ToSingle(yearLow);
                this.LUTime = lastUpdatedTime;
                // NetChange is derived, not parsed: close minus open, so close 100 and open 102
                // give -2. It uses CloseValue, the same field exposed as PreviousClosePrice.
                NetChange = CloseValue - OpenValue;
                this.PriceChange = Convert.ToSingle(priceChange);
                NoOfUpMove = Convert.ToInt64(noOfUpMove);
                NoOfDownMove = Convert.ToInt64(noOfDownMove);
                TurnOver = Convert.ToSingle(turnOver);
                ChangeInd = Convert.ToString(changeInd);
                ExchangeName = exchangeName;
                this.IsParsed = true;
            }
            catch (Exception ex)
            {
                QueuedLogger.logMessage(GeneralEvents.Reference, null, ex.ToString());
                this.IsParsed = false;
            }
        }

        public String Code
        {
            get { return this._code; }
            set { this._code = value; }
        }

        /// <summary>
        /// The exchange of ExchangeName (NSE when the name is none of Exchange's) and the code under
        /// the names the index lookups read.
        /// </summary>
        public Exchange Exchange { get { Exchange exchange; Enum.TryParse(ExchangeName, out exchange); return exchange; } }
        /// <summary>
        /// Read-only view of Code; writes go through Code or TTScripCode.
        /// </summary>
        public String ScripCode { get { return Code; } }
        /// <summary>The same values under the names the index screens read.</summary>
        public String TTScripCode { get { return Code; } set { Code = value; } }
        public String IndexName { get { return Name; } set { Name = value; } }
        public float LTP { get { return IndexValue; } set { IndexValue = value; } }
        /// <summary>
        /// ClosePrice, PreviousClosePrice and Close all read and write CloseValue, so setting one
        /// changes the others. ChangePoints and Points share PriceChange in the same way.
        /// </summary>
        public float ClosePrice { get { return CloseValue; } set { CloseValue = value; } }
        public float PreviousClosePrice { get { return CloseValue; } set { CloseValue = value; } }
        public float ChangePoints { get { return PriceChange; } set { PriceChange = value; } }
        public float Points { get { return PriceChange; } set { PriceChange = value; } }
        public float ChangePercent { get { return PerChange; } set { PerChange = value; } }
        public String ChgIndicator { get { return ChangeInd; } set { ChangeInd = value; } }
        /// <summary>
        /// PointPer, Last, Product and ExchangeToken each have their own storage and are filled
        /// only by callers, never by the constructor.
        /// </summary>
        public String PointPer { get; set; }
        // ExchIndices fills these with its placeholders ("-", 0) before the first index arrives.
        public String Open { get; set; }
        public String Last { get; set; }
        /// <summary>
        /// Unlike the string Open above, Close and Low are float aliases of CloseValue and
        /// LowValue.
        /// </summary>
        public float Close { get { return CloseValue; } set { CloseValue = value; } }
        public float Low { get { return LowValue; } set { LowValue = value; } }
        public String Product { get; set; }
        public String ExchangeToken { get; set; }
        public String ExchangeName
        {
            get { return this._exchangeName; }
            set { this._exchangeName = value; }
        }

        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public float IndexValue
        {
            get { return this._indexValue; }
            set { this._indexValue = value; }
        }

        public float HighValue
        {
            get { return this._highValue; }
            set { this._highValue = value; }
        }


        public float LowValue
        {
            get { return this._lowValue; }
            set { this._lowValue = value; }
        }

        public float OpenValue
        {
            get { return this._openValue; }
            set { this._openValue = value; }
        }

        public float CloseValue
        {
            get { return this._closeValue; }
            set { this._closeValue = value; }
        }

        public float PerChange
        {
            get { return this._perChange; }
            set { this._perChange = value; }
        }

        public float YearHigh
        {
            get { return this._yearHigh; }
            set { this._yearHigh = value; }
        }

        public float YearLow
        {
            get { return this._yearLow; }
            set { this._yearLow = value; }
        }

        public float NetChange
        {
            get { return this._netChange; }
            set { this._netChange = value; }
        }

        public float PriceChange
        {
            get { return this._priceChange; }
            set { this._priceChange = value; }
        }

        public long NoOfUpMove
        {
            get { return this._noOfUpMove; }
            set { this._noOfUpMove = value; }
        }

        public long NoOfDownMove
        {
            get { return this._noOfDownMove; }
            set { this._noOfDownMove = value; }
        }

        public int NoOfSameMove
        {
            get { return this._noOfSameMove; }
            set { this._noOfSameMove = value; }
        }

        /// <summary>
        /// Kept as the raw last-updated text with no parsing, so any format is accepted.
        /// </summary>
        public String LUTime
        {
            get { return this._luTime; }
            set { this._luTime = value; }
        }

        public float TurnOver
        {
            get { return this._turnOver; }
            set { this._turnOver = value; }
        }

        public String ChangeInd
        {
            get { return this._changeInd; }
            set { this._changeInd = value; }
        }

        public String Status
        {
            get { return this._status; }
            set { this._status = value; }
        }
    }
}
