namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RequestUtility
    {
        /// <summary>
        /// The report utility's name for the program's string table: ReportText(offset) is StringTable.Get(offset)
        /// (the offsets are Constants.MsgConst's: 20 the exchange column, 2004 the scrip code column).
        /// </summary>
        private static string ReportText(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
