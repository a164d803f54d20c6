namespace Pelralix.TradeTiger.IgniteScanner
{
    public static partial class ScannerConstant
    {
        /// <summary>The task status of a scan rule whose cover order's stop-loss was placed (FeedServerExchanges.UpdateCoverOrderStatus, action "1"); valued by its name.</summary>
        public const string SLPlacedStatus = "SLPlacedStatus";
        /// <summary>The task status of a scan rule whose cover order was rolled back (FeedServerExchanges.UpdateCoverOrderStatus, action "2"); valued by its name.</summary>
        public const string RolledBackStatus = "RolledBackStatus";
    }
}
