/*
 * A mutable record holding one option's scrip, option type, strike price, current open interest
 * and last update time.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class OISRStudyData
    {
        private ScripData scripData;

        public ScripData ScripData
        {
            get { return scripData; }
            set { scripData = value; }
        }
        private String optionType;

        public String OptionType
        {
            get { return optionType; }
            set { optionType = value; }
        }
        private float strikePrice;

        public float StrikePrice
        {
            get { return strikePrice; }
            set { strikePrice = value; }
        }
        private Decimal currentOI;

        public Decimal CurrentOI
        {
            get { return currentOI; }
            set { currentOI = value; }
        }
        private DateTime lastUpdatedTime;

        public DateTime LastUpdatedTime
        {
            get { return lastUpdatedTime; }
            set { lastUpdatedTime = value; }
        }

        /// <summary>
        /// Leaves ScripData and OptionType null, StrikePrice and CurrentOI at zero, and
        /// LastUpdatedTime at DateTime.MinValue until they are assigned.
        /// </summary>
        public OISRStudyData()
        {
        }

        /// <summary>
        /// Sets the identifying fields only. CurrentOI stays 0 and LastUpdatedTime stays
        /// DateTime.MinValue until the caller assigns them.
        /// </summary>
        public OISRStudyData(ScripData scripData, String optionType, float strikePrice)
        {
            this.scripData = scripData;
            this.optionType = optionType;
            this.strikePrice = strikePrice;
        }
    }
}
