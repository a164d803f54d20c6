/*
 * Holds the settings of a market-condition search as independent get/set properties with no checks
 * between them. The booleans default to false and the floats to 0, so an object left as built asks
 * for no condition at all. Values are stored exactly as set, and nothing stops two opposite flags
 * such as At_High_Of_Day and At_Low_Of_Day from both being true.
 */
namespace A
{
    internal class MarketConditionParameters
    {
        public MarketConditionParameters()
        {
        }

        private string exchange;
        public string Exchange
        {
            get { return this.exchange; }
            set { exchange = value; }
        }

        /// <summary>
        /// Each flag has its own field; setting one never clears another.
        /// </summary>
        private bool atHighOfDay;
        public bool At_High_Of_Day
        {
            get { return atHighOfDay; }
            set { atHighOfDay = value; }
        }

        private bool atLowOfDay;
        public bool At_Low_Of_Day
        {
            get { return atLowOfDay; }
            set { atLowOfDay = value; }
        }

        /// <summary>
        /// LTQ is a float, unlike the long quantities of the order search parameters, so large
        /// counts lose exactness.
        /// </summary>
        private float ltq;
        public float LTQ
        {
            get { return ltq; }
            set { ltq = value; }
        }

        /// <summary>
        /// Condition is free text with no check against Value.
        /// </summary>
        private string condition;
        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        /// <summary>
        /// The field shares the name of the setter's implicit parameter, so both accessors must use
        /// this.value to reach the field; without it the setter would assign the parameter to
        /// itself.
        /// </summary>
        private float value;
        public float Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        private float priceGainer;
        public float PriceGainer
        {
            get { return priceGainer; }
            set { priceGainer = value; }
        }

        /// <summary>
        /// PriceGainer and PriceLooser are separate floats with no sign or range check.
        /// </summary>
        private float priceLooser;
        public float PriceLooser
        {
            get { return priceLooser; }
            set { priceLooser = value; }
        }

        private bool stockMakingNewHigh;
        public bool StockMakingNewHigh
        {
            get { return stockMakingNewHigh; }
            set { stockMakingNewHigh = value; }
        }

        private bool stockMakingNewLow;
        public bool StockMakingNewLow
        {
            get { return stockMakingNewLow; }
            set { stockMakingNewLow = value; }
        }

        /// <summary>
        /// The one-week and two-week volume flags are independent and may both be set.
        /// </summary>
        private bool volAboveLast1WeekAvgVolume;
        public bool Vol_Above_Last_1_Week_Avg_Volume
        {
            get { return volAboveLast1WeekAvgVolume; }
            set { volAboveLast1WeekAvgVolume = value; }
        }

        private bool volAboveLast2WeekAvgVolume;
        public bool Vol_Above_Last_2_Week_Avg_Volume
        {
            get { return volAboveLast2WeekAvgVolume; }
            set { volAboveLast2WeekAvgVolume = value; }
        }

        /// <summary>
        /// The 52-week high and low flags sit apart from StockMakingNewHigh and StockMakingNewLow,
        /// each with its own field.
        /// </summary>
        private bool stockMaking52WeekHigh;
        public bool Stock_Making_52_Week_High
        {
            get { return stockMaking52WeekHigh; }
            set { stockMaking52WeekHigh = value; }
        }

        private bool stockMaking52WeekLow;
        public bool Stock_Making_52_Week_Low
        {
            get { return stockMaking52WeekLow; }
            set { stockMaking52WeekLow = value; }
        }

        private bool stockOnUpperCircuit;
        public bool Stock_on_Upper_Circuit
        {
            get { return stockOnUpperCircuit; }
            set { stockOnUpperCircuit = value; }
        }

        private bool stockOnLowerCircuit;
        public bool Stock_on_Lower_Circuit
        {
            get { return stockOnLowerCircuit; }
            set { stockOnLowerCircuit = value; }
        }

        /// <summary>
        /// Trending is a plain flag with no link to the other settings.
        /// </summary>
        private bool trending;
        public bool Trending
        {
            get { return trending; }
            set { trending = value; }
        }
    }
}
