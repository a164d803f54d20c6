namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Plain stand-in (held by no file): the saved custom strategy request that the chain sends to
    /// the strategy server (SA) before it places the strategy's legs. No file holds the link to
    /// that server, so the request goes nowhere; the legs are still placed by the caller.
    /// </summary>
    public static class SystemMessageRouter
    {
        public static void SendSavedCustomStgyOrderToSA_Requested(CCOmmon comobj, int callPutPairId, int priceTypeFlag, string customStgyKey, string segment)
        {
        }
    }
}
