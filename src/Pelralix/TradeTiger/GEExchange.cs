/*
 * Supplies the FeedExchange overrides for this exchange with empty bodies: the thread hook and
 * every parse and serialize method do nothing, and deserialization returns null, so no scrip
 * master state is touched here.
 */
using FeedStructures;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public class GEExchange : FeedExchange
    {
        public GEExchange()
            : base()
        {
        }

        public override void ThreadProcessReserved()
        {
            
        }

        public override void ParseScripMasterData(string[] data)
        {
        }

        public override void SerializeScripMasterData(string fileName)
        {

        }

        /// <summary>
        /// Returns null, the value FeedExchange callers also get from MFExchange when a load fails.
        /// </summary>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            return null;
        }

        public override void ParseScripMasterDataNew(string[] data)
        {
            
        }

        public override void ParseScripMasterDataNewByte(ScripDetails scripDetail)
        {
            
        } 


       
    }
}
