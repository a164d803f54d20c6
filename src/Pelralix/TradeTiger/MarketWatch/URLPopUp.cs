using System.Windows;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The pop-up that the global watch load creates when the service answers with the URL error
    /// (MarketWatchControl.AsyncLoadScripListForCMW). It has no content; the caller only creates it.
    /// </summary>
    public class URLPopUp : Window
    {
    }
}
