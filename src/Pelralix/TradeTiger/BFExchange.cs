using FeedStructures;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Feed link of the BSE derivatives segment (FeedServerExchanges.BFExchange). It parses no scrip
    /// master of its own, so the scrip-master overrides do nothing, as GEExchange's do.
    /// </summary>
    public partial class BFExchange : FeedExchange
    {
        public override void ThreadProcessReserved() { }

        public override void ParseScripMasterData(string[] data) { }

        public override void SerializeScripMasterData(string fileName) { }

        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName) { return null; }

        public override void ParseScripMasterDataNew(string[] data) { }

        public override void ParseScripMasterDataNewByte(ScripDetails scripDetail) { }
    }
}
