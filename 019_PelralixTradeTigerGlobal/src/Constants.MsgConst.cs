namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The order report's name for the program's string table: MsgConst[offset] is StringTable.Get(offset).
        /// </summary>
        public static readonly StringTableReader MsgConst = new StringTableReader();

        public sealed class StringTableReader
        {
            public string this[int offset] { get { return global::TradeTiger.StringTable.Get(offset); } }
        }
    }
}
