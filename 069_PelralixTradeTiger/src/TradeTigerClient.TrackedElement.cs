namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Client state that the still-out pieces read and no file holds, written from its callers.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The element the client holds until it is closed (TradeTigerClient.59 OnTrackedElementClosed hands it to
        /// ElementHelper.Release and then clears it).
        /// </summary>
        private object trackedElement;
    }
}
