namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Client state that the client's members read.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The element the client holds until it is closed (TradeTigerClient.OnTrackedElementClosed hands it to
        /// ElementHelper.Release and then clears it).
        /// </summary>
        private object trackedElement;
    }
}
