namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The log levels the research pop-up hosts pass first to GeneralEvents.Log; each holds its
    /// own name.
    /// </summary>
    internal static class GeneralConstants
    {
        internal const string LOG_ERROR = "LOG_ERROR";
        internal const string LOG_MEDIUM = "LOG_MEDIUM";
    }
}
