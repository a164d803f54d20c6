using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
  /// <summary>
  /// The handler of the research call feed that Distributor routes to: the added, updated and
  /// closed calls (msg_resadd~, msg_resupd~, msg_resclose~) and the user settings (user_settings~)
  /// go into its queue, and the orders it raises are re-raised by Distributor. Only the members
  /// Distributor uses are there: the feed's formats are unknown, so nothing reads the queue.
  /// </summary>
  public class CResearchCallFeed
  {
    public CQueue<object> queue = new CQueue<object>("ResearchCallFeed");

    public event Distributor.OnOrderHandler OnOrder;
  }
}
