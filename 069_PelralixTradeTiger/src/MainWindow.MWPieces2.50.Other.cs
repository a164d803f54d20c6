using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Removes script in marketwatch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemRemoveScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Works on the market watch that last had focus, looked up by name, not on
                // whichever window is active now. The lookup result is used without a null check,
                // so a missing entry throws and is only logged below.
                MarketWatchControl uCMrktWatch = HelperMarketWatch.GetActiveControlfrmDockDic(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection, Constants.LastFocusedMarketWatch);
                // Rows marked as activated take priority. If any exist, only those are removed and
                // the plain grid selection is left alone. Otherwise the removal falls back to the
                // selected rows.
                if (uCMrktWatch.activatedItem != null && uCMrktWatch.activatedItem.getActiveMarketWatchItemCount() > 0)
                {
                    HelperMarketWatch.RemoveSelActivedItems(uCMrktWatch);
                }
                else
                {
                    HelperMarketWatch.RemoveSelItems(uCMrktWatch);
                }
                // The menu state is taken from the grid after removal. Reading it before would
                // leave the items enabled for rows that are already gone.
                if (uCMrktWatch.gridControl.GetSelectedRowHandles().Length == 0)
                { HelperMenuStatusUpdation.MenuEnableDisableInCaseOfAllExMktWatchframe(this, false); }
                else
                { HelperMenuStatusUpdation.MenuEnableDisableInCaseOfAllExMktWatchframe(this, true); }
                // Runs after the removal so the order window sees the selection that remains.
                HelperMinimizeMarketWatch.UpdateSelectionForOrderWin(uCMrktWatch, true);
            }
            catch (Exception ex)
            {
                _log.Log(ExceptionUtility.FormatExceptionMessage(ex));
            }
        }
    }
}
