
namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// A scrip's best five bids and offers as the strategy depth handlers receive them (members as its callers use them).
    /// </summary>
    public class BestFiveVO
    {
    }
}
