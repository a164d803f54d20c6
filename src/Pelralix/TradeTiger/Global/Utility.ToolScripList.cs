using System.Collections.Generic;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The hand-over of scrips to a tool that the main window's price alert tool (MainWindow.ToolsPriceAlert_Click)
    /// makes.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// Hands the scrips a tool is opened with to that tool: the price alert (Constants.STR_Exe_PriceAlert) is set on
        /// the first scrip (its exchange, token and symbol, PriceAlertControl.SetScrip); the client's alert view is made
        /// first when it is not yet. Other tools take no scrip list.
        /// </summary>
        public static void SetScripList(Application application, string toolKey, List<MarketWatchItem> scrips)
        {
            if (toolKey != Constants.STR_Exe_PriceAlert || scrips == null || scrips.Count == 0)
                return;
            if (TradeTigerClient.Reference.PriceAlertWindow == null)
                TradeTigerClient.Reference.InitPriceAlarm();
            MarketWatchItem scrip = scrips[0];
            TradeTigerClient.Reference.PriceAlertWindow.SetScrip(scrip.Exchange, scrip.Token, scrip.Symbol);
        }
    }
}
