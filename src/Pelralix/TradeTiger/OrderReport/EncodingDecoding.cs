using StringTable = Pelralix.TradeTiger.Downloader.StringTable;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Field keys and delimiters of a bulk order message. They are the program's own encoded strings,
    /// the same ones Global's BulkOrderRequestCommodity builds its message with.
    /// </summary>
    internal static class EncodingDecoding
    {
        internal static string type { get { return StringTable.Get(27028); } }
        internal static string exch { get { return StringTable.Get(27047); } }
        internal static string chnlcode { get { return StringTable.Get(27064); } }
        internal static string chnluser { get { return StringTable.Get(27089); } }
        internal static string datetmie { get { return StringTable.Get(27114); } }
        internal static string ClientType { get { return StringTable.Get(27133); } }
        internal static string MsgrSeperator { get { return StringTable.Get(27156); } }
        internal static string MsgrData { get { return StringTable.Get(27183); } }
        internal static string ValueDelimiter { get { return StringTable.Get(27200); } }
        internal static string RecordDelimiter { get { return StringTable.Get(4209); } }
        internal static string IndexDelimiter { get { return StringTable.Get(4212); } }
        internal static string TerminatorChar { get { return StringTable.Get(4218); } }
    }
}
