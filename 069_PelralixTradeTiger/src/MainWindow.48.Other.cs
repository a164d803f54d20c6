using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : System.Windows.Window
    {
        public void InitializeContextMenuEvents()
        {
            contextMenu.cmMarketWatch.IsVisibleChanged += new DependencyPropertyChangedEventHandler(cmMarketWatch_IsVisibleChanged);
            contextMenu.mnuItemAddToMW.Click += new System.Windows.RoutedEventHandler(mnuItemAddToMW_Click);
            contextMenu.mnuItemRenameGMW.Click += new System.Windows.RoutedEventHandler(mnuItemRenameGMW_Click);
            contextMenu.mnuItemAddToChartBook.Click += new System.Windows.RoutedEventHandler(mnuItemAddToChartBook_Click);
            contextMenu.mnuItemMFHideUnHide.Click += new System.Windows.RoutedEventHandler(mnuItemMFHideUnHide_Click);
            mktCMenu.mnuItemAddToChartBook.Click += new System.Windows.RoutedEventHandler(mnuItemAddToChartBook_Click);
        }

        /// <summary>
        /// The Tag carries the chart-book label and name, separated by '$'. The code then looks for
        /// an open chart that is tied to the last focused market watch. If it finds one, that chart
        /// becomes the last focused chart and the book opens on it; otherwise the book opens with a
        /// blank graph.
        /// </summary>
        private void mnuItemAddToChartBook_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem TheMenuItem = sender as MenuItem;
                if (TheMenuItem != null)
                {
                    // If Tag is null, ToString throws here; the outer catch logs that and nothing
                    // opens.
                    if (!string.IsNullOrEmpty(TheMenuItem.Tag.ToString()))
                    {
                        // Tags without an underscore are ignored. A Tag that passes this check
                        // must also contain '$', or the [1] index below throws and the error is
                        // logged.
                        if (TheMenuItem.Tag.ToString().Contains("_"))
                        {
                            // For a Tag such as "A_x$Book1", the label is "A_x" and the name is
                            // "Book1".
                            string chartBookLabel = TheMenuItem.Tag.ToString().Split('$')[0];
                            string chartBookName = TheMenuItem.Tag.ToString().Split('$')[1];
                            bool blankgraph = true;
                            string markerWatch_Key = MainWindow.DataContext.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].ToolWindowKey;
                            string markerWatch_Caption = MainWindow.DataContext.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].Caption;
                            // The caption taken from the collection is replaced by the caption of
                            // the docked window, because the match below compares against the
                            // graph container's dock-site caption.
                            markerWatch_Caption = dockSiteMain.FindDockSiteChild(Constants.LastFocusedMarketWatch).Caption.ToString();
                            int counter = 0;
                            // Only the first matching chart is used; the loop stops once it has
                            // been found.
                            foreach (var chartView in MainWindow.DataContext.DicGraphCollection.Values)
                            {

                                Pelralix.TradeTiger.Chart.GraphBaseContainer contgraph = null;
                                // The chart views are Windows Forms controls, so their parent
                                // chain is read on the thread that owns the control. Invoke runs
                                // synchronously, so contgraph is set before it is checked below.
                                if (chartView.InvokeRequired)
                                {                                   
                                    chartView.Invoke(new System.Windows.Forms.MethodInvoker(delegate()
                                    {
                                        // The GraphBaseContainer sits three parents above the
                                        // chart view. If the nesting is different, the cast gives
                                        // null and the chart is skipped.
                                        contgraph = chartView.Parent.Parent.Parent as Pelralix.TradeTiger.Chart.GraphBaseContainer;
                                    }));
                                }
                                else
                                {
                                    contgraph = chartView.Parent.Parent.Parent as Pelralix.TradeTiger.Chart.GraphBaseContainer;
                                }
                               
                                // A chart matches only when its tool window key equals the watch
                                // key and its container's caption equals the watch's dock caption.
                                if ((chartView as Pelralix.TradeTiger.Chart.IChartContracts).ToolWindow_Key == markerWatch_Key && contgraph != null)
                                {
                                    if (contgraph.DockSite.Caption.ToString() == markerWatch_Caption)
                                    {

                                        // The recently opened graph is recorded before the lookup,
                                        // so it stays set even if that lookup fails.
                                        Constants.RecentlyOpenedGraph = ((ActiproSoftware.Windows.Controls.Docking.ToolWindow)chartView.ToolWindow).Key;
                                        try
                                        {
                                            // A failed lookup is logged here but still counts as a
                                            // match, so a blank graph is not requested.
                                            MainWindow.DataContext.LastFocusChart = MainWindow.DataContext.DicGraphCollection[Constants.RecentlyOpenedGraph];
                                        }
                                        catch (Exception ex)
                                        {
                                            _log.Info("Exception while Getting LastFocusChart:" + ex?.ToString());
                                        }
                                        counter++;
                                        break;
                                    }
                                }
                            }
                            // A blank graph is asked for when no charts exist or none matched. It
                            // is turned off only when a match was found.
                            if (MainWindow.DataContext.DicGraphCollection.Count == 0)
                            {
                                blankgraph = true;
                            }
                            else if (counter == 0)
                            {
                                blankgraph = true;
                            }
                            else
                            {
                                blankgraph = false;
                            }
                            if (MainWindow.DataContext.DicGraphCollection.Count == 0)
                            {
                                blankgraph = true;
                            }
                            // The three false flags and the trailing null are passed unchanged;
                            // the string names the caller in the run-project call.
                            RunProject.SwitchToRunProjectNew(MainWindow.DataContext, chartBookLabel, chartBookName, blankgraph, false, false, false, "Menu Item Add to ChartBook Clicked",null);


                        }

                    }
                }
            }
            catch (Exception ex)
            {
                _log.Info("mnuItemAddToChartBook_Click() Exception in getting MarketData : " + ex.Message);
            }
        }

        private void mnuItemRenameGMW_Click(object sender, RoutedEventArgs e)
        {
            CommonMethods.RenameMW(this);
        }

        /// <summary>
        /// Opens the add-scrip window and restores the last focused watch's scrips into it. An
        /// empty watch returns before any window is docked.
        /// </summary>
        private void mnuItemAddToMW_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainWindow.DataContext.DicMarketWatchCollection.Keys.Contains(Constants.LastFocusedMarketWatch))
                {
                    var marketWatchItems = MainWindow.DataContext.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].marketWatchItems.Select(tick => CommonUtilities.Instance.Get<Pelralix.TradeTiger.Global.MarketWatchItem>(tick)).ToList();
                    
                    if (marketWatchItems != null)
                    {
                        if (marketWatchItems.Count <= 0)
                        {
                            return;
                        }

                        // The add-scrip window is docked before the restore so that the scrips
                        // have a target.
                        CommonMethods.DockAddScripWindow(this);

                        RunProject.RestoreScrip(MainWindow.DataContext, marketWatchItems, true, Constants.TTModules.MarketWatch);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while docking or restoring is logged, not shown to the user.
                _log.Error(ex);
            }
        }
    }
}
