using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The hit list's books, one tab each in the hit list selector and update screens: the hit
    /// lists' trade types (intraday and daily).
    /// </summary>
    public static class IgniteVM
    {
        public static readonly IEnumerable<TradeType> IgHlBooks = Enum.GetValues(typeof(TradeType)).Cast<TradeType>().ToList();
    }
}
