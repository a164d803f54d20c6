/*
 * Part of the MainWindow partial class that passes chart commands from the ribbon and the chart
 * context menu to the chart objects themselves. Most handlers read one of two shared references
 * when they run: TradeTigerClient.Reference.LastFocusChart, the chart that had focus last, or the
 * entry in DicGraphCollection keyed by Constants.RecentlyOpenedGraph. They then call that chart's
 * own handler with null arguments, or PerformClick on one of its menu items. After a chart-type
 * change, and whenever the chart-type drop-down opens, SyncChartTypeIconForRibbonMenu marks the
 * active type's icon. In the period gallery, rsbChart_DropDownOpened clears the selection,
 * rgChart_SelectionChanged turns the picked item's Tag into a period change, and UD then deselects
 * every item. Most handlers catch and log exceptions, so a failed command does nothing beyond
 * writing to the log.
 */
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
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region Menu

        #region Chart Interface


        /// <summary>
        /// Registers a study in three context submenus: modify, remove and hide/unhide. The
        /// caller's item goes into the modify submenu as it is, and the other two submenus get new
        /// items. A null argument adds nothing.
        /// </summary>
        public void AddStudyToMenuItems(MenuItem mnuItem)
        {
            try
            {
                if (mnuItem != null)
                {
                    contextMenu.mnuWPFChartStudyModify.Items.Add(mnuItem);

                    // A WPF element can have only one logical parent, so the remove and
                    // hide/unhide entries must be separate MenuItem objects. Nothing links the
                    // three entries except the shared Tag and DataContext values copied onto them.
                    MenuItem _studyRemoveMenuItem = new MenuItem();
                    _studyRemoveMenuItem.Header = mnuItem.Name;
                    _studyRemoveMenuItem.Tag = mnuItem.Tag;
                    _studyRemoveMenuItem.DataContext = mnuItem.DataContext;
                    contextMenu.mnuWPFChartStudyRemove.Items.Add(_studyRemoveMenuItem);

                    MenuItem _studyHideUnhideMenuItem = new MenuItem();
                    // Name is already a string, so ?.ToString() yields the same text or null. With
                    // a null Name, the concatenation leaves just the prefix as the header.
                    _studyHideUnhideMenuItem.Header = Constants.STUDY_HIDE_UNHIDE_PREFIX + mnuItem.Name?.ToString();
                    _studyHideUnhideMenuItem.Tag = mnuItem.Tag;
                    _studyHideUnhideMenuItem.DataContext = mnuItem.DataContext;
                    // A checkable MenuItem flips its IsChecked on each click. This entry therefore
                    // holds a hidden/shown state that nothing in this method sets up front.
                    _studyHideUnhideMenuItem.IsCheckable = true;
                    contextMenu.mnuWPFChartStudyHideUnhide.Items.Add(_studyHideUnhideMenuItem);

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        #region Template

        /// <summary>
        /// The template, chart load and save commands act only when the recently opened graph name
        /// is non-empty and equals DEFAULT_GRAPH_NAME. For any other name the click does nothing.
        /// </summary>
        private void mnuWPFChartTemplateSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.RecentlyOpenedGraph != "")
                {
                    // The name is used as the key into DicGraphCollection. The graph's own
                    // save-template handler then runs with null sender and args. If the lookup or
                    // that handler throws, the catch below only logs the error.
                    if (Constants.RecentlyOpenedGraph == Constants.DEFAULT_GRAPH_NAME)
                        TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].mnuGraph_SaveTemplate_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Same gate and lookup as the template save, but it runs the graph's load-template
        /// handler.
        /// </summary>
        private void mnuWPFChartTemplateLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.RecentlyOpenedGraph != "")

                {
                    if (Constants.RecentlyOpenedGraph == Constants.DEFAULT_GRAPH_NAME)
                        TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].mnuGraph_LoadTemplate_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        #endregion

        #region OpenChart
        /// <summary>
        /// Same gate and lookup, opening a saved chart through the graph's load-chart handler.
        /// </summary>
        private void mnuWPFChartLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.RecentlyOpenedGraph != "")
                {
                    if (Constants.RecentlyOpenedGraph == Constants.DEFAULT_GRAPH_NAME)
                        TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].mnuGraph_LoadChart_Click(null, null);
                }
               
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }
        #endregion ME

        /// <summary>
        /// Unlike the other handlers in this group, this one has no catch. An exception from the
        /// lookup or from the graph's save-chart handler leaves this click handler.
        /// </summary>
        private void mnuWPFChartSave_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.RecentlyOpenedGraph != "")
            {
                if (Constants.RecentlyOpenedGraph == Constants.DEFAULT_GRAPH_NAME)
                    TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].mnuGraph_SaveChart_Click(null, null);
            }
        }

        /// <summary>
        /// This handler skips the empty-name and DEFAULT_GRAPH_NAME checks. Whatever
        /// RecentlyOpenedGraph holds is used as the key directly, and a failed lookup is only
        /// logged.
        /// </summary>
        private void mnuWPFChartSaveImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].mnuGraph_SChtToJPEG_Click(null, null);



            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Gated like the template handlers; it runs the graph's save-data-to-file handler.
        /// </summary>
        private void mnuWPFChartSaveFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.RecentlyOpenedGraph != "")
                {
                    if (Constants.RecentlyOpenedGraph == Constants.DEFAULT_GRAPH_NAME)
                        TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].mnuGraph_SaveData2File_Click(null, null);
                }
              

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Acts on the last focused chart rather than on the recently opened graph. A null
        /// LastFocusChart throws inside the try and is logged.
        /// </summary>
        private void mnuWPFChartCandleStick_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.mnuDGr_Candlestick_Click(null, null);
                // The sync runs after the chart handler, so ChartType already holds the type the
                // click just set. The matching ribbon icon becomes the selected one.
                SyncChartTypeIconForRibbonMenu(TradeTigerClient.Reference.LastFocusChart.ChartType.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        private void mnuWPFChartBar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This handler passes the real sender on, unlike the candlestick and line
                // handlers. It does not sync the ribbon icons here; they catch up when
                // btnChartType_DropDownOpened next runs.
                TradeTigerClient.Reference.LastFocusChart.mnuDGr_Bar_Click(sender, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        private void mnuWPFChartLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.mnuDGr_Line_Click(null, null);
                SyncChartTypeIconForRibbonMenu(TradeTigerClient.Reference.LastFocusChart.ChartType.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        #region SubFunctions

        /// <summary>
        /// Marks one of six chart-type menu icons as selected. Each case sets all six icons, so an
        /// icon picked earlier is always reset to its plain form. For example, CHART_TYPE_OHAC
        /// gives VL PositionChartSelectedIcon and gives the other five their plain resources.
        /// </summary>
        public void SyncChartTypeIconForRibbonMenu(string chartType)
        {
            try
            {
                if (chartType == null)
                    return;
                // Callers pass ChartType.ToString(). A case matches only when that text equals the
                // constant exactly, since string switch comparison is ordinal and case-sensitive.
                switch (chartType)
                {
                    case WinFormChartConstant.CHART_TYPE_CANDLESTICK:
                        mniChartCandleStick.Icon = this.FindResource("CandleStickChartSelectedIcon");
                        mniChartLine.Icon = this.FindResource("LineChartIcon");
                        mniChartBar.Icon = this.FindResource("BarChartIcon");
                        VL.Icon = this.FindResource("PositionChartIcon");
                        UL.Icon = this.FindResource("ConfluenceChartIcon");
                        WL.Icon = this.FindResource("FootPrintChartIcon");
                        break;
                    case WinFormChartConstant.CHART_TYPE_LINE_CHART:
                        mniChartCandleStick.Icon = this.FindResource("CandleStickChartIcon");
                        mniChartLine.Icon = this.FindResource("LineChartSelectedIcon");
                        mniChartBar.Icon = this.FindResource("BarChartIcon");
                        VL.Icon = this.FindResource("PositionChartIcon");
                        UL.Icon = this.FindResource("ConfluenceChartIcon");
                        WL.Icon = this.FindResource("FootPrintChartIcon");
                        break;
                    case WinFormChartConstant.CHART_TYPE_BAR_GRAPH:
                        mniChartCandleStick.Icon = this.FindResource("CandleStickChartIcon");
                        mniChartLine.Icon = this.FindResource("LineChartIcon");
                        mniChartBar.Icon = this.FindResource("BarChartSelectedIcon");
                        VL.Icon = this.FindResource("PositionChartIcon");
                        UL.Icon = this.FindResource("ConfluenceChartIcon");
                        WL.Icon = this.FindResource("FootPrintChartIcon");
                        break;
                    case WinFormChartConstant.CHART_TYPE_CONFLUENCE:
                        mniChartCandleStick.Icon = this.FindResource("CandleStickChartIcon");
                        mniChartLine.Icon = this.FindResource("LineChartIcon");
                        mniChartBar.Icon = this.FindResource("BarChartIcon");
                        VL.Icon = this.FindResource("PositionChartIcon");
                        UL.Icon = this.FindResource("ConfluenceChartSelectedIcon");
                        WL.Icon = this.FindResource("FootPrintChartIcon");
                        break;
                    case WinFormChartConstant.CHART_TYPE_OHAC:
                        mniChartCandleStick.Icon = this.FindResource("CandleStickChartIcon");
                        mniChartLine.Icon = this.FindResource("LineChartIcon");
                        mniChartBar.Icon = this.FindResource("BarChartIcon");
                        VL.Icon = this.FindResource("PositionChartSelectedIcon");
                        UL.Icon = this.FindResource("ConfluenceChartIcon");
                        WL.Icon = this.FindResource("FootPrintChartIcon");
                        break;
                    case WinFormChartConstant.CHART_TYPE_FOOTPRINT:
                        mniChartCandleStick.Icon = this.FindResource("CandleStickChartIcon");
                        mniChartLine.Icon = this.FindResource("LineChartIcon");
                        mniChartBar.Icon = this.FindResource("BarChartIcon");
                        VL.Icon = this.FindResource("PositionChartIcon");
                        UL.Icon = this.FindResource("ConfluenceChartIcon");
                        WL.Icon = this.FindResource("FootPrintChartSelectedIcon");
                        break;
                    // An unknown chart type leaves all six icons as they were.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // FindResource throws when a key is missing from the resource lookup. The error is
                // logged with the main-window module name prepended to the exception text.
                Logger.Logger.Instance.F(WinFormChartConstant.MODUNAME_MAINWINDOW + e);
            }
        }
        #endregion
        #endregion
        #endregion
        #region openperiod
        #endregion
        #region OppositeDrop down

        private void rsbChart_DropDownOpened(object sender, EventArgs e)
        {
            // This assigns the current period and then clears both SelectedItem and SelectedValue.
            // The gallery opens with no selection, so picking any item, the current period
            // included, is a change that raises SelectionChanged. A SelectionChanged raised by the
            // null assignments reaches rgChart_SelectionChanged, which returns at once because
            // SelectedItem is null.
            galleryChartPeriod.SelectedItem = RibbonGalleryManager.GetCurrentPeriod();
            galleryChartPeriod.SelectedItem = null;
            galleryChartPeriod.SelectedValue = null;
        }

        private void rgChart_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (sender == null)
                    return;
                // The handler reads the gallery's own SelectedItem rather than the event
                // arguments. Clearing the selection, as the drop-down handler and UD do, therefore
                // makes it return here.
                RibbonGalleryItem rgiSelected = galleryChartPeriod.SelectedItem as RibbonGalleryItem;
                if (rgiSelected == null)
                    return;
                // A null Tag makes ToString throw inside the try. The error is logged, no period
                // changes, and UD is not reached.
                switch (rgiSelected.Tag.ToString())
                {
                    // Numeric tags become a float period for ChartingModeContainers on the focused
                    // chart. For example, tag "15" gives 15f. The false and null arguments are the
                    // same in every case.
                    case "0":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 0f, false, null);
                        break;
                    case "1":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 1f, false, null);
                        break;
                    case "3":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 3f, false, null);
                        break;
                    case "5":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 5f, false, null);
                        break;
                    case "10":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 10f, false, null);
                        break;
                    case "15":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 15f, false, null);
                        break;
                    case "30":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 30f, false, null);
                        break;
                    case "60":
                        ContextMenuControl.ChartingModeContainers(TradeTigerClient.Reference.LastFocusChart, 60f, false, null);
                        break;
                    // Both seconds tags lead to the same call with 0, and the five-seconds tag
                    // passes 5. These go through the seconds-specific path instead of
                    // ChartingModeContainers.
                    case Constants.PERIOD_TAG_SECONDS:
                    case Constants.PERIOD_TAG_SECONDS_ALT:
                        ContextMenuControl.ChangeSecondsPeriodFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, 0, false, null);
                        break;
                    case Constants.PERIOD_TAG_FIVE_SECONDS:
                        ContextMenuControl.ChangeSecondsPeriodFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, 5, false, null);
                        break;
                    // A custom timeframe is passed to the chart as a named action, with no period
                    // value given here.
                    case Constants.PERIOD_TAG_CUSTOM:
                        TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.CustomTimeframe);
                        break;
                    // The day-range tags switch the interval only when the chart is not already on
                    // it. Reselecting the current range, say "intraday" on an INTRADAY chart,
                    // therefore calls nothing.
                    case "intraday":
                        if (TradeTigerClient.Reference.LastFocusChart.DrawIntervalType != WinFormChartConstant.GraphIntervalType.INTRADAY)
                            ContextMenuControl.ChangeIntradayDaysFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, WinFormChartConstant.GraphIntervalType.INTRADAY, false, null);
                        break;
                    case "3days":
                        if (TradeTigerClient.Reference.LastFocusChart.DrawIntervalType != WinFormChartConstant.GraphIntervalType.ThreeDay)
                            ContextMenuControl.ChangeIntradayDaysFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, WinFormChartConstant.GraphIntervalType.ThreeDay, false, null);
                        break;
                    case "5days":
                        if (TradeTigerClient.Reference.LastFocusChart.DrawIntervalType != WinFormChartConstant.GraphIntervalType.FiveDay)
                            ContextMenuControl.ChangeIntradayDaysFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, WinFormChartConstant.GraphIntervalType.FiveDay, false, null);
                        break;
                    case "10Days":
                        if (TradeTigerClient.Reference.LastFocusChart.DrawIntervalType != WinFormChartConstant.GraphIntervalType.TenDay)
                            ContextMenuControl.ChangeIntradayDaysFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, WinFormChartConstant.GraphIntervalType.TenDay, false, null);
                        break;
                    case "Daily":
                        if (TradeTigerClient.Reference.LastFocusChart.DrawIntervalType != WinFormChartConstant.GraphIntervalType.DAILY)
                            ContextMenuControl.ChangeIntradayDaysFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, WinFormChartConstant.GraphIntervalType.DAILY, false, null);
                        break;
                    case "Live Tick":
                        if (TradeTigerClient.Reference.LastFocusChart.DrawIntervalType != WinFormChartConstant.GraphIntervalType.LiveTick)
                            ContextMenuControl.ChangeIntradayDaysFromToolbarMenu(TradeTigerClient.Reference.LastFocusChart, WinFormChartConstant.GraphIntervalType.LiveTick, false, null);
                        break;
                    // An unmatched tag changes nothing on the chart, but UD still runs after the
                    // switch.
                    default:
                        break;
                }
                // Once the chart has been told, every period item is deselected. No gallery item
                // stays highlighted, and the next pick registers as a new selection.
                UD();
            }
            catch (Exception e1)
            {
                Logger.Logger.Instance.Error(e1);
            }
        }

        /// <summary>
        /// This refreshes the chart-type icons from the focused chart when the drop-down opens.
        /// That corrects them after a type change made through a path that did not sync, such as
        /// the bar handler. With no focused chart the icons stay as they are.
        /// </summary>
        private void btnChartType_DropDownOpened(object sender, EventArgs e)
        {
            GraphContainer _selGraphContainer = TradeTigerClient.Reference.LastFocusChart;
            if (_selGraphContainer != null)
                SyncChartTypeIconForRibbonMenu(_selGraphContainer.ChartType.ToString());
        }
        #endregion
        /// <summary>
        /// Sets IsSelected to false on all seventeen period gallery items. rgChart_SelectionChanged
        /// calls it after each handled pick.
        /// </summary>
        private void UD()
        {
            try
            {
                rgiChartPeriod09.IsSelected = false;
                rgiChartPeriod10.IsSelected = false;
                rgiChartPeriod17.IsSelected = false;
                rgiChartPeriod11.IsSelected = false;
                rgiChartPeriod12.IsSelected = false;
                rgiChartPeriod13.IsSelected = false;
                rgiChartPeriod14.IsSelected = false;
                rgiChartPeriod15.IsSelected = false;
                rgiChartPeriod16.IsSelected = false;
                rgiChartPeriod01.IsSelected = false;
                rgiChartPeriod02.IsSelected = false;
                rgiChartPeriod03.IsSelected = false;
                rgiChartPeriod04.IsSelected = false;
                rgiChartPeriod05.IsSelected = false;
                rgiChartPeriod06.IsSelected = false;
                rgiChartPeriod07.IsSelected = false;
                rgiChartPeriod08.IsSelected = false;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        #region Menu Event handlers
        #region Common                
        /// <summary>
        /// These handlers run the matching item on the focused chart's own menu through
        /// PerformClick. The ribbon and the chart's menu thus share one handler. A null focused
        /// chart throws inside the try and is only logged.
        /// </summary>
        private void mnuVolumePlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The focused chart's own volume plus item draws its volume as volume plus.
                TradeTigerClient.Reference.LastFocusChart.mnuVolumePlus.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        private void mnuWeightedAverage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               // The focused chart's own advanced option item adds the market statistic:
               // weighted average here. The handlers below follow the same pattern for delivery
               // percent, open interest, volatility and put/call ratio.
               TradeTigerClient.Reference.LastFocusChart.mnuGraph_WeightedAverage.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        private void mnuDeliveryPercentage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_DeliveryPercentage.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        private void mnuOpenInterest_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_OI.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        private void mnuVolatility_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_Volatility.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }
     
        private void mnuPutCallRatio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_PutCallRatio.PerformClick();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }        
        #endregion
        #endregion

    }
}
