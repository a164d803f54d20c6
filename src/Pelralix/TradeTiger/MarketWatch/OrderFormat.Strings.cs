namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class OrderFormat
    {
        /// <summary>
        /// This class's name for the program's string table: Strings.ErrorMgg[offset] is
        /// StringTable.Get(offset).
        /// </summary>
        private static class Strings
        {
            internal static readonly StringTableOffsets ErrorMgg = new StringTableOffsets();

            internal sealed class StringTableOffsets
            {
                internal string this[int offset] { get { return global::TradeTiger.StringTable.Get(offset); } }
            }
        }
    }
}
