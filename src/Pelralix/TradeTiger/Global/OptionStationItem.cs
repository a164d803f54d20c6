/*
 * Plain serializable holder of two matching sets of exchange and scrip strings, one prefixed Cl
 * and one Pt, with no logic or checks, so any property may be null.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class OptionStationItem
    {
        public string ClExchange { get; set; }
        public string ClScripCode { get; set; }
        public string ClScripName { get; set; }
        public string ClxchangeShortName { get; set; }

        public string PtExchange { get; set; }
        public string PtScripCode { get; set; }
        public string PtScripName { get; set; }
        public string PtexchangeShortName { get; set; }
    }
}
