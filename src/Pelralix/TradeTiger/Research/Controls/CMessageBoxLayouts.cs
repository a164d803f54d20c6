namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Captions of the message boxes that the research call screens show.
    /// </summary>
    public static class CMessageBoxLayouts
    {
        /// <summary>
        /// Caption of UCTodaysCalls' boxes: a call that is closed, and the grid export.
        /// </summary>
        public const string CloseCall = "Close Call";
    }
}
