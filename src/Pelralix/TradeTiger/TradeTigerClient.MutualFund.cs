using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The MF scheme master of a DFT download (the MF exchange's OnAllDFTServerResponseCompleted,
        /// in FeedServerExchanges), handed to the MF exchange's DFT parser.
        /// </summary>
        public void UpdateMFMasterResponse(DFTMFMasterResponse[] response)
        {
            FeedServerExchanges.MFExchange.ParseDFTScripMasterDataNew(response, MasterDownloaderWindow);
        }
    }
}
