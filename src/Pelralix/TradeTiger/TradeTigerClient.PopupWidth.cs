namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The width of the main window, that pop-up pages take their width and left edge from.
        /// </summary>
        private static double Yaxis(TradeTigerClient client)
        {
            return MainWindow.Reference.Width;
        }
    }
}
