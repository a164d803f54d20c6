namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// General helpers of the research and order modules.
    /// </summary>
    public static partial class GeneralFunctions
    {
        public static void TTWriteLog(params object[] args) { GeneralEvents.Reference.Error(args); }
        /// <summary>The segment code of an exchange name (its exchange code's number), which the order report
        /// utility puts before a scrip code to make the token it subscribes a report's scrips under.</summary>
        public static string GetExchangeSegment(string exchange) { return ((int)ExCodeConvertor.GetExCode(exchange)).ToString(); }
        public static void SendMessageToSRM(GeneralEvents events, params object[] args) { events.InfoEvent(args); }
        /// <summary>Whether the tool windows hold one of the key (the stock view's company details window).</summary>
        public static bool ContainsToolWindow(ActiproSoftware.Windows.Controls.Docking.ToolWindowCollection toolWindows, string key) { return toolWindows.ContainsKey(key); }
    }
}
