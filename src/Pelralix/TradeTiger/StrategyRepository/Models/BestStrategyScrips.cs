/*
 * Holds a serializable list of BestStrategyScrip entries, together with a product ID, a version
 * string and the date the list was last requested.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.StrategyRepository.Models
{
    [Serializable]
    public class BestStrategyScrips : List<BestStrategyScrip>
    {
        public int ProductID
        {
            get;
            set;
        }

        public string Vesrion
        {
            get;
            set;
        }

        public System.DateTime LastRequestedDate
        {
            get;
            set;
        }
    }
}
