namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        // Set by TradeTigerClient.InitFeedServerExchanges so that each exchange's first feed response is
        // treated as its initial one; one flag an exchange.
        public bool NCFSInitialCheck;
        public bool NFFSInitialCheck;
        public bool BCFSInitialCheck;
        public bool BFFSInitialCheck;
        public bool MXFSInitialCheck;
        public bool NXFSInitialCheck;
        public bool RNFSInitialCheck;
        public bool RMFSInitialCheck;
        public bool CDFSInitialCheck;
    }
}
