/*
 * Menu handlers on the main window that open the order window preset for bracket and
 * trailing-stop-loss (TSL) orders, check which exchanges allow Ignite orders, and remove scrips
 * from the last-focused market watch. Each order handler passes empty strings, false and a fixed
 * combination of side, Ignite order type, advanced order type and product to
 * OpenOrderWindowFromShortCutNew. The removal handler deletes rows in the market watch control and
 * then sets the menu state from how many grid rows stay selected.
 */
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
        private void mnuBracketOrder_Click(object sender, RoutedEventArgs e)
        {
            // The click does nothing unless Constants.IsNewOrderControl is set; the same guard
            // applies to all four order handlers.
            if (Constants.IsNewOrderControl)
            {
                // A plain bracket order always pairs AdvOrderType.Bracket with the MIS product, on
                // both the buy and the sell side.
                OpenOrderWindowFromShortCutNew(string.Empty, string.Empty, false, BuySellType.Buy, Constants.IgOrderType.BracketBuy, AdvOrderType.Bracket, ProductType.MIS);
            }
        }

        private void mnuBracketSellOrder_click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl)
            {
                OpenOrderWindowFromShortCutNew(string.Empty, string.Empty, false, BuySellType.Sell, Constants.IgOrderType.BracketSell, AdvOrderType.Bracket, ProductType.MIS);
            }
        }

        private void mnuBktTSLOrderSell_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl)
            {
                // The TSL variants pair AdvOrderType.TSL with the NRML product instead of MIS, so
                // the product differs between the two bracket families.
                OpenOrderWindowFromShortCutNew(string.Empty, string.Empty, false, BuySellType.Sell, Constants.IgOrderType.BracketTSLSell, AdvOrderType.TSL, ProductType.NRML);
            }
        }

        private void mnuBktTSLOrderBuy_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl)
            {
                OpenOrderWindowFromShortCutNew(string.Empty, string.Empty, false, BuySellType.Buy, Constants.IgOrderType.BracketTSLBuy, AdvOrderType.TSL, ProductType.NRML);
            }
        }

        /// <summary>
        /// Returns true if it is a Igniate Order Allowable Exchange
        /// </summary>
        /// <param name="exchangeName"></param>
        /// <returns></returns>
        public bool IsIgniteOrderAllowableExchange(string exchangeName)
        {
            try
            {
                if (exchangeName != null)
                {
                    // Only the two exchange constants listed below return true; null, any other
                    // name and any exception all fall through to the false at the end.
                    switch (exchangeName)
                    {
                        case Constants.CM_ExchangeName:
                        case Constants.NSECM:
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged rather than rethrown, so callers get false.
                _log.Log(ex);
            }
            return false;
        }
        

        /// <summary>
        /// Removes script in marketwatch (the names it reads are the watch's own: the focused watch of the collection, its
        /// checked rows (CheckedList) as the activated items and their delete (DeleteSelectedRowsFromGrid), the selected rows
        /// checked first as the ribbon's Remove does, the menu state IsControlUIEnabled as the Remove All item sets it, and
        /// the order actions' state UpdateMenuState)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemRemoveScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The watch is looked up by the last-focused key; a failure here or in any grid
                // call below is caught and logged by the handler's catch.
                MarketWatchControl uCMrktWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                // If any rows are checked, only those are deleted; otherwise
                // chkUnchkSelectAllMarketWatchItems(true) runs first and the delete follows it.
                if (uCMrktWatch.CheckedList != null && uCMrktWatch.CheckedList.Count > 0)
                {
                    uCMrktWatch.DeleteSelectedRowsFromGrid();
                }
                else
                {
                    chkUnchkSelectAllMarketWatchItems(true);
                    uCMrktWatch.DeleteSelectedRowsFromGrid();
                }
                // After the delete, the menu controls are enabled only if the grid still has at
                // least one selected row handle, and disabled when the count is zero.
                if (uCMrktWatch.gridControl.GetSelectedRowHandles().Length == 0)
                { IsControlUIEnabled(false); }
                else
                { IsControlUIEnabled(true); }
                // The order actions' menu state is refreshed last, after the rows and the control
                // state have changed.
                uCMrktWatch.UpdateMenuState(true);
            }
            catch (Exception ex)
            {
                _log.Log(ExceptionUtility.FormatExceptionMessage(ex));
            }
        }
    }
}
