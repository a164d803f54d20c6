namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
public void CreateHotListToolWindow(string toolWndKey)
{

}

        public void CreateActionWatchToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false)
        {
        }
    }
}
