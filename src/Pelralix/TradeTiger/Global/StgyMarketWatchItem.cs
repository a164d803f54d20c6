/*
 * Serializable settings for one strategy watch row that pairs two scrips. Fields numbered 1 and 2
 * hold each leg's exchange, scrip code, name, short exchange name, price ratio, depth and lot
 * size. The remaining fields hold a price-difference flag, an active flag, order and maximum
 * quantities and each leg's instrument type.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class StgyMarketWatchItem
    {

        /// <summary>
        /// The parameterless constructor leaves every string null, every number zero and every flag
        /// false until the properties are set.
        /// </summary>
        public StgyMarketWatchItem()
        {
        }


        public string Exchange1 { get; set; }

        public string ScripCode1 { get; set; }

        public string ScripName1 { get; set; }

        public string ExchangeShortName1 { get; set; }

        public int Price1ratio { get; set; }

        public int Scrip1Depth { get; set; }

        public int Lotsize1 { get; set; }

        public string Exchange2 { get; set; }

        public string ScripCode2 { get; set; }

        public string ScripName2 { get; set; }

        public string ExchangeShortName2 { get; set; }

        public int Price2ratio { get; set; }

        public int Scrip2Depth { get; set; }

        public int Lotsize2 { get; set; }

        public bool ApplyPr2diff { get; set; }

        public bool isActive { get; set; }

        /// <summary>The order and largest quantity of a one-scrip (AmiBroker) watch item.</summary>
        public int OrderQuantity { get; set; }

        public int MaxQuantity { get; set; }

        /// <summary>The instrument type of each leg.</summary>
        public string Instrument1 { get; set; }

        public string Instrument2 { get; set; }

    }

}
