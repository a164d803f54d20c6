namespace Pelralix.TradeTiger.Tools
{
    public partial class SmartSearchWindow
    {
    }
}
