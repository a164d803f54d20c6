namespace Pelralix.TradeTiger.ExchangeIndices.SharedEntityConverter
{
    /// <summary>
    /// The exchange indices' names for the program's string table (RS(offset)) and its text helpers.
    /// </summary>
    internal static class Utilities
    {
        internal static string RS(int offset) { return global::TradeTiger.StringTable.Get(offset); }

        internal static string RS(ref int value) { return value.ToString(); }

        internal static string LS(string value) { return value; }

        internal static string ConcatenateRequiredTag(string commandId, string tag) { return commandId + tag; }
    }
}
