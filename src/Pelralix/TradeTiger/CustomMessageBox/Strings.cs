namespace Pelralix.TradeTiger.CustomMessageBox
{
    /// <summary>
    /// Captions the main window gives its message boxes.
    /// </summary>
    public static class Strings
    {
        public const string TT_MSG = "TradeTiger";
        public const string TT_TITLE = "TradeTiger";
    }

    /// <summary>
    /// Texts the main window shows in its message boxes.
    /// </summary>
    public static partial class Message
    {
        public const string MARKET_WATCH_EMPTY_MSG = "The market watch is empty. Add a scrip to it first.";
    }
}
