using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The database configuration window of the TTIgniteNext application, which FeedServerExchanges.MFEXLog asks for when
    /// the program runs as that application (Constants.AppID TTIgniteNext, which nothing sets): the window is not part of
    /// this program, so nothing is opened.
    /// </summary>
    internal static class ConfigureDBWindow
    {
        internal static void GetConfigureDBWindow(Constants.TradeStatus status)
        {
        }
    }
}
