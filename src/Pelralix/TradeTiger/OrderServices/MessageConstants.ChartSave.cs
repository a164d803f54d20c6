namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Texts of the chart's save errors (GraphContainer.mnuGraph_SaveChart_Click reports a failed save as
    /// SAVE_CHART_FILE + message + DETAILS + stack trace).
    /// </summary>
    public static partial class MessageConstants
    {
        /// <summary>Head of the message raised when a chart cannot be saved to its file.</summary>
        public const string SAVE_CHART_FILE = "Save chart file: ";
        /// <summary>Separator between the message and the stack trace of a failed chart save.</summary>
        public const string DETAILS = " Details: ";
    }
}
