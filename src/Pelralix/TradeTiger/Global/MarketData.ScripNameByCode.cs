using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public static partial class MarketData
    {
        /// <summary>
        /// The name of a scrip known only by its code: the first scrip master that holds the code
        /// gives its name, then the index masters; null when none does.
        /// </summary>
        public static string GetScripNameFromScripCode(string scripCode)
        {
            if (string.IsNullOrEmpty(scripCode))
            {
                return null;
            }
            foreach (string exchange in new[] { "NC", "NF", "BF", "NR", "MX", "NX" })
            {
                string name = GetScripName(exchange, scripCode);
                if (name != null)
                {
                    return name;
                }
            }
            CashScripMaster cash;
            if (BCScripmaster.TryGetValue(scripCode, out cash))
            {
                return cash.ScripName;
            }
            foreach (Dictionary<string, CashIndexMaster> master in new[] { NCIndexMaster, BCIndexMaster, FOIndexMaster })
            {
                CashIndexMaster index;
                if (master.TryGetValue(scripCode, out index))
                {
                    return index.IndexName;
                }
            }
            return null;
        }
    }
}
