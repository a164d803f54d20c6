using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TickQuery
{
    /// <summary>
    /// The texts, names and codes of the tick query screen.
    /// </summary>
    public static class CommonKi
    {
        public static class Messagebox
        {
            // Request criteria of the exchanges and segments
            public const string NC = "NC", BC = "BC", NFO = "NFO", BFO = "BFO", NRFO = "NRFO", MX = "MX", NX = "NX";
            // Exchange names the program enables and disables the boxes by
            public const string NSEC = "NSEC", BSEC = "BSEC", NSEF = "NSEF", BSEF = "BSEF", FCM = "FCM", FOE = "FOE";
            public const string NSE = "NSE", SPACE = " ", DOT = ".", ONE = "1", PRICE_VALUE = "0.01";
            // Row fields the list sorts on, column headers and the export's header
            public const string TxtDateTime = "DateTimeString", ITEM_NAME = "ItemName", TIME_INTERVAL = "TimeInterval";
            public const string EXCHANGE = "Exchange", SYMBOL = "Symbol", EXPIRY = "Expiry", LAST_PRICE = "LTP", NET_CHANGE = "Change", TIME = "Time", INTERVAL = "Interval", COL_SEPARATOR = "|";
            public const string COLUMN_ARROW = "HeaderTemplateArrow{0}", QNTY_PARENT_STACK = "chkQuantityFilter";
            public static readonly string BORDER = typeof(TickQueryData).ToString();
            public const string TICK_QUERY_THREAD = "TickQueryThread", TICKQUERY_QUEUE_NAME = "TickQueryQueue", PAGE = "TickQueryControl";
            public static string APPLICATION_NAME { get { return Constants.ApplicationTitle; } }
            public const string EXPORT_FILE_NAME = "Export Tick Query", FILE_EXPORT_SUCCESS = "File successfully saved.";
            public const string TICKQUERY_CHECKBOX_ATLEAST_ONE = "At least one of Quantity and Value must be checked.";
            public const string TICK_QUERY_BUTTON_APPLY_EXCEPTION1 = "Error on Apply", TICK_QUERY_RESORT_EXCEPTION = "Error on sorting";
            public const string TICK_QUERY_LIST_EVENTS_RIGHT_CLICK_EXCEPTION2 = "Error on opening the list menu", TICK_QUERY_LIST_EVENTS_RIGHT_CLICK_EXCEPTION3 = "Error on opening the option chain";
            public const string TICK_QUERY_THREAD_EXCEPTION = "Error on starting the tick listener", TICK_QUERY_THREAD_EXCEPTION1 = "Error in the tick listener";
            public const string THREAD_END_EXCEPTION1 = "Error on ending the tick listener", STOP_TICK_EXCETION = "Error on stopping the tick query", TICK_CLEAR_EXCEPTION1 = "Error on clearing the ticks";
        }
    }

    /// <summary>
    /// Frame and separators of a tick query request.
    /// </summary>
    public static class SERVICE
    {
        public const string SERVICE_START_TAG = "DOCF2", SERVICE_END_TAG = "DOCFE";
    }

    public static class Tags
    {
        public const string LEFTANGLE = "<", RIGHTANGLE = ">", FORWARDSLASH = "/";
    }

    public static class TagsTickQuery
    {
        public const string TICK_QUERY_ITEM_UNSUBSCRIBE_EVENT_TAG = "TICKQUERY";
    }

    /// <summary>
    /// The screen's code in the window tree and the activity log.
    /// </summary>
    public enum TabTotalTemplate
    {
        UAT_TICK_QUERY = TTUserTracking.TickQuery
    }
}
