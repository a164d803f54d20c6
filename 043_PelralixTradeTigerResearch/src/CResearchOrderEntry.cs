using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
  /// <summary>
  /// The handler of the research order items (research_order~) and the user settings
  /// (user_settings~) that Distributor routes to. Only the queue Distributor fills is written: no
  /// file gives the feed's formats, so nothing reads it.
  /// </summary>
  public class CResearchOrderEntry
  {
    public CQueue<object> queue = new CQueue<object>("ResearchOrderEntry");
  }
}
