namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Texts of the main window's log lines.
    /// </summary>
    internal static partial class LanguageConstant
    {
        /// <summary>The prefix of the log line of a failed market watch menu reset (EnableDisableMktWatchMenus).</summary>
        internal const string EnableDisableMarketWatchMenusExceptionMsg = "EnableDisableMktWatchMenus : ";
    }
}
