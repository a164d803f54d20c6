/*
 * Serializable record tying a float strike price to a scrip code and a FutOption string.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class StrikePriceDetails
    {
        public float StrikePrice { get; set; }
        public string ScripCode { get; set; } 
        public string FutOption { get; set; }
    }
}
