namespace Pelralix.TradeTiger.Global
{
    /// <summary>Parameters the order and calculator modules read: the message delimiter, the terminal's id, the title, and the span calculator's sides and streaming mode.</summary>
    public static class GeneralParameters
    {
        public static char cMsgDelimiter = Constants.MessageDelimiter[0];
        /// <summary>The CTCL id of this terminal, stamped on each order; set at start-up.</summary>
        public static string iTC64Id = string.Empty;
        public static string ApplicationTitle { get { return Constants.ApplicationTitle; } }
        /// <summary>The text source the span calculator takes as its DataContext; nothing sets it, and its .xaml binds nothing to it.</summary>
        public static object LanguageDictionary;
        /// <summary>The sides the span calculator's grid editor offers, as its Buy/Sell box shows them; the request sends their first letter.</summary>
        public static readonly string[] OrderSide_NF_MCX_CurrencyArray = { "Buy", "Sell" };
        /// <summary>The stock streaming mode; the span calculator sets it back to 0 when the mouse moves over it.</summary>
        public static int StreamingMethodology;
        public static void StockStreamingMethodology(int methodology) { StreamingMethodology = methodology; }
    }
}
