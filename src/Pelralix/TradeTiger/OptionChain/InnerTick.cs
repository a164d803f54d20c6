/*
 * Snapshot of a Tick1's scrip name, bid price, bid quantity, LTP difference and net change, copied
 * once in the constructor. Later edits to that Tick1 don't reach it, and its Calls and Puts aren't
 * copied.
 */
namespace Pelralix.TradeTiger.OptionChain
{
    public class InnerTick
    {
        public InnerTick(Tick1 tck)
        {
            Scripname = tck.Scripname;
            BidPrice = tck.BidPrice;
            BidQty = tck.BidQty;
            LTPDifference = tck.LTPDifference;
            NetChange = tck.NetChange;
        }
        public string Scripname { get; set; }

        public float BidPrice { get; set; }
        public long BidQty { get; set; }
        public float LTPDifference { get; set; }
        public float NetChange { get; set; }

    }
}
