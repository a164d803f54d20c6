/*
 * Handles the Greeks watch's context menu and buttons, and routes market ticks to its profit and
 * loss and greeks work. The menu items add scrips to the market or hedge watch, or clear the dt
 * table and rebuild the grid for the selected eu entry. The payoff button turns dt's rows for the
 * selected eu entry into CIndPayoff items keyed by token, builds a CPayoff through CCommon and
 * shows it in a PayOffWatch. UpdateInMarketWatch puts each tick on one or both queues, and
 * PortfolioGreekWatch_CalculatePNL loops, taking ticks off queue_Stockroyaltiesfeed and repricing
 * the matching dm entry under a lock on dm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.AdvanceOptionChain;
using DevExpress.Xpf.Grid.LookUp;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// Passes this control and two nulls to GreekPAGE.AddScriptToMarketWatch; any exception is
        /// logged and not shown to the user.
        /// </summary>
        private void mnuAddScrip_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                GreekPAGE.AddScriptToMarketWatch(this, null, null);
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT MenuitemMwaddscrip_Click   ::     ", ex);
            }
        }

        private void mnuDeleteScripAll_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The rows are cleared and the changes accepted before the grid is unbound, so dt
                // holds no pending deletions when the grid is rebuilt below.
                dt.Rows.Clear();
                dt.AcceptChanges();
                gridPortfolio.ItemsSource = null;


                // With no eu selection the table and grid stay empty; otherwise
                // UpdateGreekWatchGrid is called with the selected item's text.
                if (this.eu.SelectedItem != null)
                {
                    this.UpdateGreekWatchGrid(this.eu.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT mnuDeleteScripAll_ItemClick    ::     ", ex);
            }
        }

        /// <summary>
        /// Works like the add scrip item but goes to the hedge watch; the logged text still names
        /// the market watch handler.
        /// </summary>
        private void mnuhedgeAddScrip_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                GreekPAGE.AddScriptToHedgeWatch(this, null, null);
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT MenuitemMwaddscrip_Click   ::     ", ex);
            }
        }


        private void btnrecal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 0 counts as no group, so only a later entry triggers the recalculation;
                // otherwise a warning box is shown and nothing is recalculated.
                if (this.ga.SelectedIndex > 0)
                {
                    this.UpdateGreekWatchGrid(this.ga.SelectedItem.ToString(), "");
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult confirmationMessageInAllTrade = CustomMessageBox.CustomMessageBox.Show("Group Is Not Selected.", Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }

            }
            catch(Exception ex)
            {
                CLogger.LogError("EXCEPTION AT btnrecal_Click     ::     ", ex);
            }
            
        }

        private void btnpayoff_Click(object sender, RoutedEventArgs e)
        {
            DataRow[] row = null;
            int count = 0;
            double lastTradePrice = 0.0;
            int maxQty = 0;

            try
            {

                // Picks only the rows whose FPName equals the selected eu entry and whose Token is
                // greater than '0'; if none match, nothing is built or shown.
                row = dt.Select("[FPName] = '" + (this.eu.SelectedItem != null ? this.eu.SelectedItem.ToString() : null) + "' AND [Token] > '" + "0'");
                if (row.Count() > 0)
                {
                    Dictionary<int, CIndPayoff> IndPayoffItems = new Dictionary<int, CIndPayoff>();
                    greeks gn = new greeks();
                    foreach (var x in row)
                    {

                        CIndPayoff Items = new CIndPayoff();
                        // The strike is scaled by 100 and truncated like the prices, so a strike
                        // of 17500.5 becomes 1750050.
                        Items.strikeprice = Convert.ToInt32(Utility.StringToDouble(x["Strike Price"].ToString()) * 100);
                        Items.token = x["Token"].ToString().ToInt();
                        // Prices are scaled by 100 and truncated to an int for the payoff engine.
                        // For example, a spot of 123.45 becomes 12345. The premium is the row's LTP.
                        gn.spotprice = Convert.ToInt32(Utility.StringToDouble(x["Spot"].ToString()) * 100);
                        Items.Netpremium = Convert.ToInt32(Utility.StringToDouble(x["LTP"].ToString()) * 100);
                        Items.Netqty = x["Qty"].ToString().ToInt();
                        Items.OptionType = x["Call_Put"].ToString();
                        if (x["Qty"].ToString().ToInt() > maxQty)
                            maxQty = x["Qty"].ToString().ToInt();
                        // The row stores IV as a percentage and it is divided by 100 here, so an
                        // IV of 25 becomes 0.25.
                        gn.volatility = Utility.StringToDouble(x["IV"].ToString()) / 100.0;
                        gn.optiontype = Items.OptionType;
                        Items.greeks = gn;
                        // lastTradePrice here is a sum of IV values over count rows.
                        lastTradePrice = lastTradePrice + Utility.StringToDouble(x["IV"].ToString());
                        count++;

                        // A zero or positive Qty marks the leg as a buy (1), and a negative Qty
                        // marks it as a sell (2); Netqty keeps the signed value.
                        Items.buy1sell2 = x["Qty"].ToString().ToInt() >= 0 ? 1 : 2;
                        Items.lstrike = db;
                        // Tokens are the dictionary keys, so two selected rows with the same token
                        // make Add throw; the general catch then logs the error and no chart
                        // appears.
                        IndPayoffItems.Add(Items.token, Items);
                    }

                    // The CPayoff built from the items is passed to the PnF and greeks calls and
                    // given dt, all before it reaches OnShowPayoff, so the chart gets it only
                    // after those steps.
                    CPayoff CRefPayoff = CCommon.GetPayOffData(IndPayoffItems, db);
                    CCommon.GetPayOffPnFData(CRefPayoff);
                    CCommon.GetPayOffGreeksData(CRefPayoff);
                    CRefPayoff.dtPayoffqty = dt;

                    PayOffWatch payOffCharts = CCommon.Paycharts();
                    payOffCharts.OnShowPayoff(CRefPayoff);

                    // PreCalPayOff receives the chart object after the chart has shown the payoff.
                    CCommon.PreCalPayOff(payOffCharts);
                   
                }
                return;
            }

            catch (InvalidCastException ex)
            {
                // Both catch blocks log the current method's signature and return without telling
                // the user.
                CLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().ToString(), ex);
                return;
            }
            catch (Exception ex)
            {
                CLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().ToString(), ex);
                return;
            }
            finally
            {
                row = null;
            }
        }

        public void UpdateInMarketWatch(MarketWatchVO objMarketWatchVO)
        {
            try
            {
                // One feed message can go to both queues. queue_Stockroyaltiesfeed feeds the profit
                // and loss loop, and queue feeds the greeks display.
                if (dm.ContainsKey(objMarketWatchVO.Tick.Token.ToInt()))
                    queue_Stockroyaltiesfeed.Enqueue(objMarketWatchVO);
                
                // A tick goes on the greeks queue when GreeksToken contains its token in any of
                // three forms: with an "@" prefix, with a "HEDGE_" prefix, or bare.
                if (this.GreeksToken.Contains("@" + objMarketWatchVO.Tick.Token) || this.GreeksToken.Contains("HEDGE_" + objMarketWatchVO.Tick.Token) || this.GreeksToken.Contains(objMarketWatchVO.Tick.Token.ToString()))
                    queue.Enqueue(objMarketWatchVO);

            }
            catch (Exception ex)
            {
                CLogger.LogError("UpdateInMarketWatch EXCEPTION :", ex);
            }
        }


        public void PortfolioGreekWatch_CalculatePNL()
        {
            try
            {
                // PrepareCalculatePNL runs once before the loop; the loop has no exit, so the
                // method returns only when an exception reaches the catch, which logs it.
                PrepareCalculatePNL();
                while (true)
                {
                    // Items are taken off queue_Stockroyaltiesfeed, which UpdateInMarketWatch fills
                    // only for tokens that are already keys in dm.
                    MarketWatchVO objMarketWatchVO = queue_Stockroyaltiesfeed.Dequeue();
                    // The tick's token is converted to an int to look up its report in dm, which
                    // matches the key test in UpdateInMarketWatch.
                    ManualTradeReport objManualTradeReport1 = dm[Convert.ToInt32(objMarketWatchVO.Tick.Token)];
                    lock (dm)  /* THIS IS ADDED SO THAT SYCNHRONIZATION BETWEEN TWO THREADS WORKS */
                    {
                        if (objManualTradeReport1 != null)
                        {
                            // Realized profit is the average sell price minus the average buy
                            // price, times the matched quantity; any open remainder is valued at
                            // the touch, with longs at OfferPrice1 and shorts at BidPrice1. For
                            // example, buying 10 at 100 and selling 4 at 110 with an offer of 105
                            // gives (110-100)*4 + (105-100)*6 = 70.
                            if (objManualTradeReport1.PreTotalBuyQuantity == objManualTradeReport1.PreTotalSellQuantity)
                                objManualTradeReport1.PrePNLPrice = (objManualTradeReport1.PreAvgSellPrice - objManualTradeReport1.PreAvgBuyPrice) * objManualTradeReport1.PreTotalBuyQuantity;
                            else if (objManualTradeReport1.PreTotalBuyQuantity > objManualTradeReport1.PreTotalSellQuantity)
                                objManualTradeReport1.PrePNLPrice = (objManualTradeReport1.PreAvgSellPrice - objManualTradeReport1.PreAvgBuyPrice) * objManualTradeReport1.PreTotalSellQuantity + (objMarketWatchVO.Tick.OfferPrice1 - objManualTradeReport1.PreAvgBuyPrice) * (objManualTradeReport1.PreTotalBuyQuantity - objManualTradeReport1.PreTotalSellQuantity);
                            else if (objManualTradeReport1.PreTotalBuyQuantity < objManualTradeReport1.PreTotalSellQuantity)
                                objManualTradeReport1.PrePNLPrice = (objManualTradeReport1.PreAvgSellPrice - objManualTradeReport1.PreAvgBuyPrice) * objManualTradeReport1.PreTotalBuyQuantity + (objManualTradeReport1.PreAvgSellPrice - objMarketWatchVO.Tick.BidPrice1) * (objManualTradeReport1.PreTotalSellQuantity - objManualTradeReport1.PreTotalBuyQuantity);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("PortfolioGreekWatch_CalculatePNL EXCEPTION :", ex);
            }

        }

    }
}
