namespace Pelralix.TradeTiger.Global
{
    public partial class MarketWatchItem
    {
        /// <summary>
        /// The scrip as the top bar names it (MainWindow.SetAsTopBar): its name, else its code.
        /// </summary>
        public static string getScrip(MarketWatchItem item)
        {
            return string.IsNullOrEmpty(item.ScripName) ? item.ScripCode : item.ScripName;
        }
    }
}
