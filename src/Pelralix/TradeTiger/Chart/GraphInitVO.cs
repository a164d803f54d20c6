/*
 * Carries a scrip code, an exchange name and a new-graph flag, plus twelve text fields of quote
 * values, in one struct. The constructor sets the three identifying values from its arguments and
 * every quote field to string.Empty, so the quote properties read as empty text, not null, until a
 * caller assigns one. Being a struct, it is copied when passed or assigned, so a property set on a
 * copy leaves the original unchanged. A default or parameterless instance skips this constructor
 * and leaves every string null.
 */
namespace Pelralix.TradeTiger.Chart
{
    public struct GraphInitVO
    {
        private string scripCode;
        private string exchangeName;
        /// <summary>
        /// A plain flag that is only stored and returned here and has no side effect on the other
        /// fields.
        /// </summary>
        private bool isNewGraph;
        /// <summary>
        /// The quote values that follow, prices, quantities, the percent change and the traded time
        /// alike, are held as unparsed text.
        /// </summary>
        private string tickavg;
        private string bidqty;
        private string bidprice;
        private string offerprice;
        private string offerqty;
        private string high;
        private string low;
        private string perchange;
        private string prevclose;
        private string tradedtime;
        private string tradeprice;
        private string tradeqty;

        /// <summary>
        /// The three arguments are stored unchecked, so a null scrip code or exchange name stays
        /// null, unlike the quote fields, which start as string.Empty.
        /// </summary>
        public GraphInitVO(string scripCode, string exchangeName, bool isNewGraph)
        {
            this.scripCode = scripCode;
            this.exchangeName = exchangeName;
            this.isNewGraph = isNewGraph;
            // Each quote field starts as string.Empty, so it can be compared or concatenated
            // before it is set without a null check.
            this.tickavg = string.Empty;
            this.bidqty = string.Empty;
            this.bidprice = string.Empty;
            this.offerprice = string.Empty;
            this.offerqty = string.Empty;
            this.high = string.Empty;
            this.low = string.Empty;
            this.perchange = string.Empty;
            this.prevclose = string.Empty;
            this.tradedtime = string.Empty;
            this.tradeprice = string.Empty;
            this.tradeqty = string.Empty;
        }

        /// <summary>
        /// The identifying values can be replaced after construction through these plain setters,
        /// and nothing here keeps them consistent with the quote fields.
        /// </summary>
        public string ScripCode
        {
            get
            {
                return this.scripCode;
            }
            set
            {
                this.scripCode = value;
            }
        }

        public string ExchangeName
        {
            get
            {
                return this.exchangeName;
            }
            set
            {
                this.exchangeName = value;
            }
        }

        /// <summary>
        /// Changing the flag does not clear or reset any quote field.
        /// </summary>
        public bool IsNewGraph
        {
            get
            {
                return this.isNewGraph;
            }
            set
            {
                this.isNewGraph = value;
            }
        }

        /// <summary>
        /// This setter, like every quote setter below, accepts any string, and assigning null
        /// undoes the string.Empty default that the constructor set.
        /// </summary>
        public string Tickavg
        {
            get
            {
                return this.tickavg;
            }
            set
            {
                this.tickavg = value;
            }
        }

        public string Bidqty
        {
            get
            {
                return this.bidqty;
            }
            set
            {
                this.bidqty = value;
            }
        }

        public string Bidprice
        {
            get
            {
                return this.bidprice;
            }
            set
            {
                this.bidprice = value;
            }
        }

        public string Offerprice
        {
            get
            {
                return this.offerprice;
            }
            set
            {
                this.offerprice = value;
            }
        }

        public string Offerqty
        {
            get
            {
                return this.offerqty;
            }
            set
            {
                this.offerqty = value;
            }
        }

        public string High
        {
            get
            {
                return this.high;
            }
            set
            {
                this.high = value;
            }
        }

        public string Low
        {
            get
            {
                return this.low;
            }
            set
            {
                this.low = value;
            }
        }

        public string Perchange
        {
            get
            {
                return this.perchange;
            }
            set
            {
                this.perchange = value;
            }
        }

        public string Prevclose
        {
            get
            {
                return this.prevclose;
            }
            set
            {
                this.prevclose = value;
            }
        }

        public string Tradedtime
        {
            get
            {
                return this.tradedtime;
            }
            set
            {
                this.tradedtime = value;
            }
        }

        public string Tradeprice
        {
            get
            {
                return this.tradeprice;
            }
            set
            {
                this.tradeprice = value;
            }
        }

        public string Tradeqty
        {
            get
            {
                return this.tradeqty;
            }
            set
            {
                this.tradeqty = value;
            }
        }
    }
}
