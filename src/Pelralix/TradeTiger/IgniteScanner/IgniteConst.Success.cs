namespace Pelralix.TradeTiger.IgniteScanner
{
    public static partial class IgniteConst
    {
        /// <summary>
        /// The result field of a cover-order status message (FeedServerExchanges.UpdateCoverOrderStatus, data[9]) and the
        /// name of a scan reply (ConvertDatatoList) when the request went through; it holds its own name.
        /// </summary>
        public const string SUCCESS = "SUCCESS";
    }
}
