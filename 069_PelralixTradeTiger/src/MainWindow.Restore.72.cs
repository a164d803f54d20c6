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
                if (Constants.SelectedGraphContainer.SelectedChartMode == WinFormChartConstant.Mode.WatchGraphLinechart)
                    return;

                RibbonMenuItem mnuItem = (RibbonMenuItem)sender;
                // The title and panel are set up before Show. The combo boxes are filled after
                // Show, and SetValueInStudy runs last, so it reads the study name and average type
                // that were just set.
                Constants.SelectedGraphContainer.ofrmStudy.Text = Constants.MOVING_AVG_STUDY_TITLE;
                Constants.SelectedGraphContainer.ofrmStudy.InitializePanel();
                // Only the moving-average tag gets the "Live Index" index. Other studies keep
                // whatever InitializePanel left.
                if (mnuItem.Tag.ToString() == Constants.MOVING_AVG_STUDY)
                {
                    Constants.SelectedGraphContainer.ofrmStudy.cmbIndexList.Text = "Live Index";
                }
                // This compares the sender's Name, not its Tag, so the extra step runs only for
                // the menu item with exactly this name.
                if (mnuItem.Name.ToString() == "mnuWPFChartROC")
                {
                    ContextMenuControl.LoadRecentlyOpenedGraphAddon(Constants.SelectedGraphContainer, Constants.ActionName.RECENTLY_OPENED_GRAPH_RSI_SERVER_ON);
                }
                Constants.SelectedGraphContainer.ofrmStudy.Show(false);
                // The menu item's Tag doubles as the study name shown in the study combo.
                Constants.SelectedGraphContainer.ofrmStudy.cmbStudy.Text = mnuItem.Tag.ToString();
                Constants.SelectedGraphContainer.ofrmStudy.cmbAvgType.Text = "Simple";
                Constants.SelectedGraphContainer.ofrmStudy.SetValueInStudy(null, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }
}
}
