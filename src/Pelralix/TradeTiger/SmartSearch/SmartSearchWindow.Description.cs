namespace Pelralix.TradeTiger.SmartSearch
{
  // SmartSearchWindow's static GetDescription: the research,
  // news, earnings, macro event and corporate action hunters read it and test their sender against this class.
  public partial class SmartSearchWindow : System.Windows.Window
  {
    /// <summary>
    /// The name a module's search looks the scrip up by.
    /// </summary>
    public static string GetDescription(ScripDetail scrip)
    {
      return scrip.ScripName;
    }
  }
}
