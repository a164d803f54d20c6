using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
  /// <summary>
  /// The handler of the research order items (research_order~) and the user settings
  /// (user_settings~) that Distributor routes to. It has only the queue Distributor fills: the
  /// feed's formats are unknown, so nothing reads it.
  /// </summary>
  public class CResearchOrderEntry
  {
    public CQueue<object> queue = new CQueue<object>("ResearchOrderEntry");
  }
}
