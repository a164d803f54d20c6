using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// Splits one report record, "key=value|key=value|", into its pairs the way the trading-server
    /// response classes do. Pieces without '=' are skipped; a repeated key keeps
    /// its last value. With keepPiece the whole trimmed "key=value" piece is stored, for the
    /// records whose readers split the value off themselves.
    /// </summary>
    internal static class ReportRecord
    {
        internal static bool Parse(string record, Dictionary<string, string> fields, bool keepPiece = false)
        {
            bool parsed = false;
            foreach (string piece in record.Split('|'))
            {
                if (!piece.Contains("=")) continue;
                string[] pair = piece.Split('=');
                fields[pair[0].Trim()] = keepPiece ? piece.Trim() : pair[1].Trim();
                parsed = true;
            }
            return parsed;
        }

        /// <summary>
        /// The stored value of the key, or an empty string when the record did not carry it.
        /// </summary>
        internal static string Get(Dictionary<string, string> fields, string key)
        {
            string value;
            return fields.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
