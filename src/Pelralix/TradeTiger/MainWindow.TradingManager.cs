namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The trading data layer, read by the general trading exchange (GETExchange.ParseData).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The one trading data layer of the application; GETExchange.ParseData hands it the parsed replies.
        /// </summary>
        public static TradingManager TradingManager { get; } = new TradingManager();
    }
}
