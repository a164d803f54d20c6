/*
 * Adds, hides and removes chart studies and routes toolbar menu clicks to the matching indicator
 * or drawing-tool method. Each of the five Add methods returns at once when ChartBuffer has no
 * range, then turns a GraphType enum member into a string key and hands it to AddStudy. The two
 * menu handlers read the Header attached value through AttributesHelper and switch on it.
 * HideUnHideStudy and RemoveStudy work on the shared dicCanvasInfo dictionary, keep DicStudies and
 * the saved window state in step, then refresh the tooltip and invalidate chart data. Every public
 * method logs exceptions through GeneralEvents instead of rethrowing them.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.WpfChart.Bar;
using Pelralix.TradeTiger.WpfChart.CandleStick;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.line;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.WpfChart.PolyLine;
using Pelralix.TradeTiger.WpfChart.StockBar;
using Pelralix.TradeTiger.WpfChart.Tools;
using Colors = System.Windows.Media.Colors;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;
using Cursors = System.Windows.Input.Cursors;
using Point = System.Windows.Point;
using Label = System.Windows.Controls.Label;
#endregion

namespace Pelralix.TradeTiger.WpfChart
{
    #region PutCallRatio
    public partial class ChartContainer 
    {
        #region AddPutCallRatio
        /// <summary>
        /// Adds the put/call ratio study. With an empty buffer it returns without adding anything,
        /// and any exception from AddStudy is logged rather than passed to the caller.
        /// </summary>
        public void AddPutCallRatio()
        {
            try
            {
                if ((ChartBuffer.GetRangeCount()) < 1)//when chart have no data add study is fail
                {
                    return;
                }
                // The key is the enum member's name as text, such as "PUTCALLRATIOGRAPH", so
                // AddStudy must recognise that exact string.
                string key = MyConstant.GraphType.PUTCALLRATIOGRAPH.ToString();
              
                AddStudy(key);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GetCurrentMethod(), ex);
            }
        }
        #endregion

    }
    #endregion
    #region Volatility
    public partial class ChartContainer 
    {
        /// <summary>
        /// Same guard and flow as AddPutCallRatio, using the VOLATILITYGRAPH name as the study key.
        /// </summary>
        public void AddVolatility()
        {
            try
            {
                if ((ChartBuffer.GetRangeCount()) < 1)//when chart have no data add study is fail
                {
                    return;
                }
                string key = MyConstant.GraphType.VOLATILITYGRAPH.ToString();
                AddStudy(key);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GetCurrentMethod(), ex);
            }
        }
    }
    #endregion
    #region Open Interest
    public partial class ChartContainer 
    {
        /// <summary>
        /// Same guard and flow as AddPutCallRatio, using the OPENINTERESTGRAPH name as the study
        /// key.
        /// </summary>
        public void AddOpenInterest()
        {
            try
            {
                if ((ChartBuffer.GetRangeCount()) < 1)//when chart have no data add study is fail
                {
                    return;
                }
                string key = MyConstant.GraphType.OPENINTERESTGRAPH.ToString();
                AddStudy(key);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GetCurrentMethod(), ex);
            }
        }
    }
    #endregion
    #region DeliveryPercentage
    public partial class ChartContainer 
    {
        #region AddDeliveryPercentage 
        /// <summary>
        /// Same guard and flow as AddPutCallRatio, using the DELIVERYPERCENTAGEGRAPH name as the
        /// study key.
        /// </summary>
        public void AddDeliveryPercentage()
        {
            try
            {
                if ((ChartBuffer.GetRangeCount()) < 1)//when chart have no data add study is fail
                {
                    return;
                }
                string key = MyConstant.GraphType.DELIVERYPERCENTAGEGRAPH.ToString();
                AddStudy(key);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GetCurrentMethod(), ex);
            }
        }
        #endregion

    }
    #endregion
    #region WeightedAverage
    public partial class ChartContainer 
    {
        /// <summary>
        /// Same guard and flow as AddPutCallRatio, using the WEIGHTEDAVERAGEGRAPH name as the study
        /// key.
        /// </summary>
        public void AddWeightedAverage()
        {
            try
            {
                if ((ChartBuffer.GetRangeCount()) < 1)//when chart have no data add study is fail
                {
                    return;
                }
                string key = MyConstant.GraphType.WEIGHTEDAVERAGEGRAPH.ToString();
                AddStudy(key);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GetCurrentMethod(), ex);
            }
        }
    }
    #endregion

    public partial class ChartContainer 
    {
        /// <summary>
        /// Routed click handler for study menu entries. The sender must be a MenuItem carrying the
        /// AttributesHelper.Header attached value, which is read instead of MenuItem.Header. Paired
        /// constants such as Bar and BarItem fall through to one method, so both forms of an entry
        /// add the same indicator.
        /// </summary>
        private void AddStudyFromToolBar(object sender, RoutedEventArgs e)
        {
            // If the attached value is not a string, the as-cast yields null, and a null switch
            // value matches no case, so nothing is added.
            string btnContent = (sender as MenuItem).GetValue(AttributesHelper.Header) as string;

            switch (btnContent)
            {
                case Constants2.Candlestick:
                    AddCandleStickIndicator();
                    break;
                case Constants2.Document:
                    AddDocIndicator();
                    break;
                case Constants2.Stock_bar:
                    AddStockBarIndicator();
                    break;
                case Constants2.Three_line_break:
                    AddThreeLineBreakIndicator();
                    break;
                case Constants2.Bar:
                case Constants2.BarItem:
                    AddBarIndicator();
                    break;
                
                case Constants2.Region:
                    AddRegionIndicator();
                    break;
                case Constants2.Swing:
                case Constants2.SwingItem:
                    AddSwingIndicator();
                    break;
                case Constants2.High:
                case Constants2.HighItem:
                    AddHighIndicator();
                 break;
                case Constants2.Low:
                case Constants2.LowItem:
                    AddLowIndicator();
                break;
                case Constants2.Line:
                    AddLineIndicator();
                break;
            }
        }

        /// <summary>
        /// Routed click handler for drawing-tool menu entries, built the same way as
        /// AddStudyFromToolBar. Each tool has a plain and an Item constant that lead to the same
        /// Add method, and an unknown header does nothing.
        /// </summary>
        private void AddToolFromToolBar(object sender, RoutedEventArgs e)
        {
            string btnContent =
                (sender as MenuItem).GetValue(
                    AttributesHelper.Header) as
                string;

            switch (btnContent)
            {
                case Constants2.Note:
                case Constants2.NoteItem:
                    AddNoteTool();
                    break;
                case Constants2.Measurement:
                case Constants2.MeasurementItem:
                    AddMeasurementTool();
                    break;
                case Constants2.TintedCrossHair:
                case Constants2.TintedCrossHairItem:
                    AddTintedCrossHairTool();
                    break;
                case Constants2.Arrow:
                case Constants2.ArrowItem:
                    AddArrowTool();
                    break;
                case Constants2.TrendLine:
                case Constants2.TrendLineItem:
                    AddTrendLineTool();
                    break;
                case Constants2.RectangleTool:
                case Constants2.RectangleToolItem:
                    AddRectangleTool();
                    break;
                case Constants2.PriceLabel:
                case Constants2.PriceLabelItem:
                    AddPriceLabelTool();
                    break;
                case Constants2.Circle:
                case Constants2.CircleItem:
                    AddCircleTool();
                    break;
            }
        }
        #region AddStudy
        /// <summary>
        /// Shows or hides a study without deleting it. A hidden study stays in dicCanvasInfo with
        /// IsOn false, so it can be shown again later under the same key.
        /// </summary>
        public void HideUnHideStudy(string indicatorKey, bool show)
        {
            try
            {
                cCanvasInfo objCanvasInfo = null;

                if (!indicatorKey.IsNull())
                {
                    // The dictionary indexer throws for an unknown key, and the catch below logs
                    // it, so the call then changes nothing.
                    objCanvasInfo = dicCanvasInfo[indicatorKey];
                }
                else
                {
                    // With no key given, the first non-base study in dictionary enumeration order
                    // is the one toggled.
                    IEnumerable<string> enumsLst = from item in dicCanvasInfo where !item.Value.isBaseStudy select item.Key;

                    var lstKeys = enumsLst.ToList();
                    if (lstKeys!=null)
                   {
                       // When every entry is a base study, objCanvasInfo stays null, and the first
                       // member access below throws into the catch, leaving the chart unchanged.
                       if (lstKeys.Count > 0)
                        objCanvasInfo = dicCanvasInfo[lstKeys.First()];
                   }
                   
                }

                // Hiding clears IsOn first, collapses the line and hides both label sets. It then
                // detaches the study's children from the left and right canvases and records it as
                // Removed in the saved window state.
                if (show == false)
                {
                    objCanvasInfo.IsOn = false;
                    objCanvasInfo.LineInfo.Visibility = Visibility.Collapsed;
                    objCanvasInfo.VisibilityAB = Visibility.Hidden;
                    objCanvasInfo.VisibilityPLRLAB = Visibility.Hidden;
                    this.RemoveCanvasChild(cnvsLeft, objCanvasInfo, false);
                    this.RemoveCanvasChild(cnvsRight, objCanvasInfo, false);
                    SaveOpenWindow(objCanvasInfo, StudyAction.Removed);
                    UpdateToolTip();
                }
                else
                {
                    // Showing restores the three visibilities and records the study as Added
                    // before setting IsOn back to true.
                    objCanvasInfo.LineInfo.Visibility = Visibility.Visible;
                    objCanvasInfo.VisibilityAB = Visibility.Visible;
                    objCanvasInfo.VisibilityPLRLAB = Visibility.Visible;
                    SaveOpenWindow(objCanvasInfo, StudyAction.Added);
                    objCanvasInfo.IsOn = true;
                    UpdateToolTip();
                }
                // Runs for both branches, so the chart redraws with the new on/off state.
                ChartDataInvalidate(true, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Removes a Study from the chart.
        /// </summary>
        /// <param name="indicatorKey"></param>
        public void RemoveStudy(string indicatorKey)
        {
            try
            {
                // The base and volume studies can never be removed. The match ignores case, so
                // "base" and "BASE" are both turned away.
                if (string.Equals(indicatorKey, Constants.BarStudy.Base.ToString(), StringComparison.OrdinalIgnoreCase) || string.Equals(indicatorKey, Constants.BarStudy.Volume.ToString(), StringComparison.OrdinalIgnoreCase))
                {
               return;
                }
                // The lookup uses indicatorKey, but the removals below use cva.InstanceName. The
                // entry only leaves both dictionaries when it is stored under its own instance
                // name.
                var cva = dicCanvasInfo[indicatorKey];
                // The study's canvas children are deleted before its dictionary entry goes, while
                // cva is still fully populated.
                DeleteCanvasChild(cva);
                // Removing the entry and clearing LineInfo's children under the dictionary lock
                // keeps other code that locks dicCanvasInfo from seeing a half-removed study.
                lock(dicCanvasInfo)
                {
                    dicCanvasInfo.Remove(cva.InstanceName);
                    cva.LineInfo.Children.Clear();
                }
                 
                // DicStudies is updated outside the lock, and SaveOpenWindow then records the
                // removal so the saved layout no longer lists the study.
                DicStudies.Remove(cva.InstanceName);
                SaveOpenWindow(cva, StudyAction.Removed);
                UpdateToolTip();
                 ChartDataInvalidate(true, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GetCurrentMethod(), ex);
            }
        }
        #endregion
    }
}
