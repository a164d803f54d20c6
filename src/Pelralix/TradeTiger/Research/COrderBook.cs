using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
  /// <summary>
  /// The handler of the order book and equity portfolio items (order_book~, equity_portfolio~)
  /// that Distributor routes to; the single and bulk orders it raises are re-raised by
  /// Distributor. It has only the members Distributor uses: the feed's formats are unknown,
  /// so nothing reads the queue and it holds no research order to remove.
  /// </summary>
  public class COrderBook
  {
    public CQueue<object> queue = new CQueue<object>("ResearchOrderBook");

    public event Distributor.OnOrderHandler OnOrder;

    public event Distributor.OnBulkOrderHandler OnBulkOrder;

    /// <summary>
    /// Called by Distributor when the user settings arrive, between the call feed and the order
    /// entry handlers taking them.
    /// </summary>
    public void RemoveResearchOrders()
    {
    }
  }
}
