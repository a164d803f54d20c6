using System.Collections.Generic;

namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// Helpers for FundamentalData.SaveData, their one caller.
    /// </summary>
    public static class GraphUtil
    {
        /// <summary>
        /// Keeps one entry per 5-minute slot, the last one received. Keys are "date-time" (time
        /// with its colons stripped, HHmm or HHmmss, as the PCR keys are read); a key with no
        /// such time part is kept as it is. Null raw data gives null.
        /// </summary>
        public static Dictionary<string, string> Get5MinSegregatedData(Dictionary<string, string> dicRaw)
        {
            if (dicRaw == null) return null;
            Dictionary<string, string> lastInSlot = new Dictionary<string, string>();
            foreach (string key in dicRaw.Keys)
                lastInSlot[Slot(key)] = key;
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in dicRaw)
                if (lastInSlot[Slot(pair.Key)] == pair.Key) result.Add(pair.Key, pair.Value);
            return result;
        }

        private static string Slot(string key)
        {
            string[] parts = key.Split('-');
            int time;
            if (parts.Length == 2 && parts[1].Length >= 4 && int.TryParse(parts[1].Substring(0, 4), out time))
                return parts[0] + "-" + (time / 100 * 60 + time % 100) / 5;
            return key;
        }
    }
}
