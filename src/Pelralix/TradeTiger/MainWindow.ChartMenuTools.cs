/*
 * Sends chart menu and ribbon clicks for zoom, drawing tools, scrip change, data listing and the
 * data window to the chart in TradeTigerClient.Reference.LastFocusChart. Each handler with a body
 * does one of two things: it passes a Constants.ActionName value to that chart's PerformAction, or
 * it calls PerformClick on one of the chart's own menu items so the chart's handler for that item
 * runs. Nothing is stored here between clicks. The target chart is looked up again on every click,
 * so each command goes to whichever chart held that property at that moment.
 */
using Microsoft.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using FeedStructures;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using static System.Windows.Forms.AxHost;
using DevExpress.Xpf.Core.Native;
using Timer = System.Timers.Timer;
using Point = System.Windows.Point;
using Application = System.Windows.Application;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
	{
		private const string SelectedMenuItemMark = "";


        private void mnuFormatCandleStickPattern_Click(object sender, RoutedEventArgs e)
        {

        }


		private void InvokeMenuItemClickHandlerForChart(string senderMsg)
		{

		}
        /// <summary>
        /// Every zoom and drawing handler below acts on the chart that had the focus last
        /// (TradeTigerClient.LastFocusChart) when the click happens. Any exception is logged and
        /// swallowed, so a failed action shows the user nothing.
        /// </summary>
        private void mnuWPFChartZoomReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reset is one of the named actions the chart interprets through PerformAction. If
                // Reference or LastFocusChart is null, the member access throws
                // NullReferenceException, and the catch below handles it, so the click only
                // produces a log entry.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.ResetZoom);
            }
            catch (Exception ex)
            {
                // The catch does not rethrow, so the routed event returns normally to WPF whether
                // or not the chart acted.
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Box zoom takes a different route from reset, in and out. It replays a click on the
        /// chart's mnuGraph_ZoomBox item, so any change to that item's handler in the chart also
        /// changes what this ribbon command does.
        /// </summary>
        private void mnuWPFChartZoomBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // PerformClick raises the item's Click as if the user had chosen it from the
                // chart's own menu, with no ActionName involved.
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_ZoomBox.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartZoomOut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ZoomOut and ZoomIn below are separate action values. A single click steps the
                // chart once in one direction.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.ZoomOut);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartZoomIn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.ZoomIn);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        public void mnuWPFChartFullScreen_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartRemoveAllTools_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The RemoveAllTrendLine action is aimed only at the chart in LastFocusChart. From
                // here, no other open chart receives it.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.RemoveAllTrendLine);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartHorizontalLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Horizontal and vertical lines are requested as actions. The general trend line
                // further down goes through a chart menu item instead.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.HorizontalTrendLine);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartVerticalLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same route as the horizontal line, using the VerticalTrendLine value.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.VerticalTrendLine);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartFibonacciExtension_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Fibonacci extension is triggered through the chart's
                // fibonacciExtensionToolStripMenuItem, while the retracement below is a
                // PerformAction value. The two Fibonacci-style tools therefore depend on different
                // parts of the chart code.
                TradeTigerClient.Reference.LastFocusChart.fibonacciExtensionToolStripMenuItem.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartRetracementLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // RetracementTrendline is passed as an action, not as a menu click.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.RetracementTrendline);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartFreeLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The free line ribbon command maps to the FreeDrawing action.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.FreeDrawing);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartTrendLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The trend line uses the chart's mnuGraph_TrendLine item. Renaming or removing
                // that chart item breaks this handler at compile time, not at run time.
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_TrendLine.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartFormatTool_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartSymbol_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Symbol placement is requested through PerformAction with the Symbol value.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.Symbol);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartText_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Text placement replays the chart's mnuGraph_Text item, like the zoom box and
                // trend line handlers.
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_Text.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }


        /// <summary>
        /// The chart that had the focus last asks for its new scrip (its ChangeSymbol shortcut).
        /// </summary>
        private void mnuWPFChartChangeScrip_Click(object sender, RoutedEventArgs e)
        {
           try
           {
               // ChangeSymbol goes through PerformAction, so its handling and any failure stay
               // inside the chart. A failure here is only logged.
               TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.ChangeSymbol);

           }
           catch (Exception ex)
           {
               Logger.Logger.Instance.LogException(ex);
           }
		}

        private void mnuWPFChartScripSummary_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartVolumePlus_Click(object sender, RoutedEventArgs e)
        {
        }


        private void mnuWPFChartDataListing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The data listing command is wired to the chart's mnuGraph_TickListing item.
                // Whatever that chart item shows is what this ribbon entry shows.
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_TickListing.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Flips the data window on the chart that had the focus last; its data window item keeps
        /// the checked state.
        /// </summary>
        private void mnuWPFChartDataWindow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ShowDataValue is the action value behind the data window command. The same value
                // is sent on every click, and the chart decides whether that shows or hides the
                // window.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.ShowDataValue);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartATR_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartMovingAvgDouble_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartCCI_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartADX_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartKST_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartMACDHistogram_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartMACD_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartBolBand_Click(object sender, RoutedEventArgs e)
        {
        }

	}
}
