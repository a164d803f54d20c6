/*
 * Data holder for a row's scrip name, bid price and quantity, LTP difference and net change, plus
 * nested call and put InnerTicks that are null until set.
 */
namespace Pelralix.TradeTiger.OptionChain
{
    public class Tick1
    {
        public string Scripname { get; set; }

        public float BidPrice { get; set; }
        public long BidQty { get; set; }
        public float LTPDifference { get; set; }
        public float NetChange { get; set; }
        public InnerTick Calls { get; set; }
        public InnerTick Puts { get; set; }
    }
}
