using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain.CustomMessage
{
    /// <summary>
    /// The advance option chain's texts by key (its file names, file filter, messages and the
    /// names it compares picker items with: its exchange picker's items are the feed exchanges the host lists,
    /// Constants.kExchangeNF and kExchangeRN); a key it does not hold is its own text.
    /// </summary>
    public static class CustomMessage
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "ColumnsFileName", "AdvanceOptionChainColumns.xml" },
            { "CustomStrategiesCapital", @"Strategies\" },
            { "CustomStrategiesFilter", "Custom Strategy (*.stgy)|*.stgy" },
            { "CustomStrategyUpper", "CUSTOM STRATEGY" },
            { "CustomStrategyFound", "A column of this name is already shown." },
            { "StandardStrategyMsg", "Only a custom strategy column can be modified." },
            { "LimitMsg", "At most three custom strategies can be shown." },
            { "Info", "Information" },
            { "CloseStatus", "Close" },
            { "Futidx", "FUTIDX" },
            { "NFO", "NF" },
            { "Currency", "RN" },
        };

        public static string GetStringFromResource(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
