using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using System.Deployment.Application;
using Microsoft.Win32;
using System.Windows.Forms.Integration;
using System.ServiceModel;
using System.Windows.Input.StylusPlugIns;
using Microsoft.Windows.Controls.Ribbon;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {

        private void mnuWPFChartMovingAvg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // In watch-graph line chart mode, no study form is opened or changed.
                if (TradeTigerClient.Reference.LastFocusChart.ChartMode == WinFormChartConstant.Mode.WatchGraphLinechart)
                    return;

                RibbonMenuItem mnuItem = (RibbonMenuItem)sender;
                // The title and panel are set up before Show. The combo boxes are filled after
                // Show, and SetValueInStudy runs last, so it reads the study name and average type
                // that were just set.
                TradeTigerClient.Reference.LastFocusChart.ofrmStudy.SetGraph(TradeTigerClient.Reference.LastFocusChart);
                TradeTigerClient.Reference.LastFocusChart.ofrmStudy.Text = Constants.MOVING_AVG_STUDY_TITLE;
                TradeTigerClient.Reference.LastFocusChart.ofrmStudy.InitializePanel();
                // Only the moving-average tag gets the "Live Index" index. Other studies keep
                // whatever InitializePanel left.
                if (mnuItem.Tag.ToString() == Constants.MOVING_AVG_STUDY)
                {
                    TradeTigerClient.Reference.LastFocusChart.ofrmStudy.cmbIndexList.Text = "Live Index";
                }
                // This compares the sender's Name, not its Tag, so the extra step runs only for
                // the menu item with exactly this name.
                if (mnuItem.Name.ToString() == "mnuWPFChartROC")
                {
                    ContextMenuControl.LoadRecentlyOpenedGraphAddon(TradeTigerClient.Reference.LastFocusChart, Constants.ActionName.RECENTLY_OPENED_GRAPH_RSI_SERVER_ON);
                }
                TradeTigerClient.Reference.LastFocusChart.ofrmStudy.Show(false);
                // The menu item's Tag doubles as the study name shown in the study combo.
                TradeTigerClient.Reference.LastFocusChart.ofrmStudy.cmbStudy.Text = mnuItem.Tag.ToString();
                TradeTigerClient.Reference.LastFocusChart.ofrmStudy.cmbAvgType.Text = "Simple";
                TradeTigerClient.Reference.LastFocusChart.ofrmStudy.SetValueInStudy(null, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }
}
}
