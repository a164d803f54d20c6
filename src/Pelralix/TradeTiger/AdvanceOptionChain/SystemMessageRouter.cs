namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// The saved custom strategy request that the chain sends to the strategy server (SA) before it
    /// places the strategy's legs. The program holds no link to that server, so the request goes
    /// nowhere; the legs are still placed by the caller.
    /// </summary>
    public static class SystemMessageRouter
    {
        public static void SendSavedCustomStgyOrderToSA_Requested(CCOmmon comobj, int callPutPairId, int priceTypeFlag, string customStgyKey, string segment)
        {
        }
    }
}
