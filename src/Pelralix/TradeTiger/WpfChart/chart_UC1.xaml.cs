/*
 * Keeps a chart control's header texts, interval menus, drawing-tool labels and crosshair readout
 * in step with its current data type (Day, Days or Minute) and interval. The click handlers and
 * SetInterval overloads build a GraphKey, set oIntervalType, refresh menu checks, then call
 * BindChartAndIntervalMenu and SelectDefaultToolType in that order. oGrapDataType, oIntervalType,
 * ChartInterval and chartData are the shared state most methods read. The ReferTo helpers clamp an
 * index into chartData and copy that bar's time and date into a symbol, text block, tool or
 * crosshair entry. Every method except SetIntervalType logs exceptions through ExceptionHandler
 * instead of rethrowing them.
 */
using System;

namespace Pelralix.TradeTiger.WpfChart
{
    using Factory;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.WpfChart.Tools;
    using Pelralix.TradeTiger.WpfChart.PolyLine;
    using Pelralix.TradeTiger.WpfChart.line;
    using Pelralix.TradeTiger.WpfChart.CandleStick;
    using Pelralix.TradeTiger.WpfChart.StockBar;
    using Pelralix.TradeTiger.WpfChart.Bar;
    using Pelralix.TradeTiger.WpfChart.PatternFinder;

    public partial class ChartContainer : UserControl
    {
        /// <summary>
        /// to show and hide chart details at left and right corner of grid
        /// </summary>
        public void SetTopBarVisibility()
        {
            // Visibility is decided in three passes that overwrite one another: first by
            // exchange-broker name, then by the Minute data type for three names, then by data
            // type for the time and date texts. The later passes must stay after the earlier ones.
            try
            {
                if (this.ChartSymbol.ExNameBrokerName.Equals("IND_IDX"))
                {
                    // For the "IND_IDX" name, the day high/low, the up/down triangles and the
                    // percent-change texts are all collapsed.
                    this.txtBDayLow.Visibility = upTriangle.Visibility = downTriangle.Visibility = this.txtBDayHigh.Visibility = txtBPerChangeValue.Visibility = txtBPerChange.Visibility = Visibility.Collapsed;

                    // This runs when either the previous or the current chart type is Line, so a
                    // chart that is leaving Line mode still gets its fill direction set.
                    if ((this.oChartTypePrev == WPFChartConstants.ChartTypes.Line || this.oChartType == WPFChartConstants.ChartTypes.Line))
                    {
                        // Compares the last close with the one before it. For example, closes
                        // 100.8 then 101.2 give FillBelow = 1, and equal closes give -1. This
                        // needs at least two bars; with fewer, ElementAt throws and the catch
                        // below logs it. DicICharts[oTemplateKey] must hold a cPolyLine here.
                        if (this.chartData.Last().dClose > this.chartData.ElementAt(this.chartData.Count() - 2).dClose)
                            (DicICharts[oTemplateKey] as PolyLine.cPolyLine).FillBelow = 1;
                        else
                            (DicICharts[oTemplateKey] as PolyLine.cPolyLine).FillBelow = -1;
                    }
                }
                else
                {
                    // The triangles are not part of this list, so they keep whatever visibility
                    // they already had.
                    this.txtBDayLow.Visibility = this.txtBDayHigh.Visibility = txtBPerChange.Visibility = txtBPerChangeValue.Visibility = Visibility.Visible;
                }

                // This pass runs after the name-based pass, so for these names it hides high/low
                // even though the else branch above has just shown them.
                if (this.oGrapDataType == Constants.GraphDataType.Minute)
                {
                    // The three names are compared without regard to case, unlike the "IND_IDX"
                    // comparison above, which uses the default ordinal comparison.
                    if (this.ChartSymbol.ExNameBrokerName.Equals("BSE_COM", StringComparison.OrdinalIgnoreCase) || this.ChartSymbol.ExNameBrokerName.Equals("NSE_COM", StringComparison.OrdinalIgnoreCase) || this.ChartSymbol.ExNameBrokerName.Equals("MCX_COM", StringComparison.OrdinalIgnoreCase))
                    {
                        this.txtBDayHigh.Visibility = this.txtBDayLow.Visibility = Visibility.Collapsed;
                    }
                }

                // Both texts are reset to visible first so that the switch only needs to hide one.
                // Day hides the date, Minute hides the time, and Days leaves both visible.
                this.txtBTime.Visibility = Visibility.Visible;
                this.txtBDate.Visibility = Visibility.Visible;

                switch (this.oGrapDataType)
                {
                    case Constants.GraphDataType.Day:
                        this.txtBDate.Visibility = Visibility.Collapsed;
                        break;
                    case Constants.GraphDataType.Minute:
                        this.txtBTime.Visibility = Visibility.Collapsed;
                        break;
                    case Constants.GraphDataType.Days:
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }

        /// <summary>
        /// Shows the bar at the given position on a chart symbol. The Tooltip gets the bar time in
        /// the current culture. Value stays empty for Minute data and gets the bar date for any
        /// other data type.
        /// </summary>
        private void ReferToSymbols(Symbols symbol, int index)
        {
            try
            {
                // The index is clamped at both ends. With 50 bars, -3 becomes 0 and 80 becomes 49.
                // The lower clamp is done before the empty check, which returns early because no
                // bar exists.
                index = index < 0 ? 0 : index;

                if (this.chartData.Count() == 0)
                    return;

                index = index >= this.chartData.Count() ? this.chartData.Count() - 1 : index;

                // Value is cleared first so that a Minute chart never keeps a date left over from
                // an earlier call.
                symbol.Value = string.Empty;
                symbol.Tooltip = this.chartData.ElementAt(index).itemTime.ToString(CultureInfo.CurrentCulture);

                if (this.oGrapDataType != Constants.GraphDataType.Minute)
                {
                    symbol.Value = this.chartData.ElementAt(index).itemDate.ToString();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }
        /// <summary>
        /// Same clamping and formatting as the Symbols overload, applied to a TextBlocks target.
        /// </summary>
        private void ReferToSymbols(TextBlocks symbol, int index)
        {
            try
            {
                // With 50 bars, -3 is clamped to 0 here and 80 is clamped to 49 below.
                index = index < 0 ? 0 : index;

                if (this.chartData.Count() == 0)
                    return;

                index = index >= this.chartData.Count() ? this.chartData.Count() - 1 : index;

                symbol.Value = string.Empty;
                symbol.Tooltip = this.chartData.ElementAt(index).itemTime.ToString(CultureInfo.CurrentCulture);

                if (this.oGrapDataType != Constants.GraphDataType.Minute)
                {
                    symbol.Value = this.chartData.ElementAt(index).itemDate.ToString();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }

        /// <summary>
        /// Writes the time and date of the clamped bar onto a drawing tool. A vertical line is
        /// recognised by its toolType. Other tools are picked by the toolTypes argument: 1 for
        /// HorizontalLine, 2 for TrendLine, 3 for FibonacciExtension. Any other number leaves the
        /// tool unchanged.
        /// </summary>
        private void ReferToTools(Tools.ITools referITool, int index, int toolTypes)
        {
            Tools.ITools currentTool = referITool;

            try
            {
                index = index < 0 ? 0 : index;

                if (this.chartData.Count() == 0)
                    return;

                // With an empty chartData the method has already returned, so Count() - 1 is at
                // least 0 here.
                index = index >= this.chartData.Count() ? this.chartData.Count() - 1 : index;

                var dataItem = this.chartData.ElementAt(index);

                // VerticalLine is chosen from the tool's own toolType, and the toolTypes argument
                // is ignored for it.
                if (referITool.toolType == WPFChartConstants.ToolTypes.VerticalLine)
                {
                    VerticalLine vline = (VerticalLine)currentTool;
                    // Both Tooltip and Value are cleared before being set, so a Minute chart ends
                    // up with only a tooltip.
                    vline.Tooltip = vline.Value = string.Empty;
                    vline.Tooltip = dataItem.itemTime.ToString(CultureInfo.CurrentCulture);

                    if (this.oGrapDataType != Constants.GraphDataType.Minute)
                    {
                        vline.Value = dataItem.itemDate.ToString();
                    }
                }
                else
                {
                    // If toolTypes does not match the tool's real class, the cast throws
                    // InvalidCastException, and the catch below logs it.
                    switch (toolTypes)
                    {
                        case 1:
                            ((HorizontalLine)currentTool).Value = string.Empty;
                            ((HorizontalLine)currentTool).Tooltip = dataItem.itemTime.ToString(CultureInfo.CurrentCulture);
                            if (this.oGrapDataType != Constants.GraphDataType.Minute)
                            {
                                ((HorizontalLine)currentTool).Value = dataItem.itemDate.ToString();
                            }

                            break;
                        case 2:
                            ((TrendLine)currentTool).Value = string.Empty;
                            ((TrendLine)currentTool).Tooltip = dataItem.itemTime.ToString(CultureInfo.CurrentCulture);
                            if (this.oGrapDataType != Constants.GraphDataType.Minute)
                            {
                                ((TrendLine)currentTool).Value = dataItem.itemDate.ToString();
                            }
                            break;
                        case 3:
                            ((FibonacciExtension)currentTool).Value = string.Empty;
                            ((FibonacciExtension)currentTool).Tooltip = dataItem.itemTime.ToString(CultureInfo.CurrentCulture);
                            if (this.oGrapDataType != Constants.GraphDataType.Minute)
                            {
                                ((FibonacciExtension)currentTool).Value = dataItem.itemDate.ToString();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }       

        /// <summary>
        /// Fills the crosshair readout from one bar. The dictionary must already contain "Open",
        /// "High", "Low", "Close" and "Volume", plus "Time" and/or "Date" for the current data
        /// type. A missing key throws KeyNotFoundException, which is logged, and any fields after
        /// it are left as they were.
        /// </summary>
        private void ReferToCrossHair(ref Dictionary<string, CrossHairData> gCrossHairData, GraphDataItem dataItem)
        {
            try
            {
                // Minute fills only Time, Day fills only Date, and Days fills both. The other
                // entry keeps its previous text.
                if (this.oGrapDataType == Constants.GraphDataType.Minute)
                {
                    gCrossHairData["Time"].strSymbolValue = string.Concat(dataItem.itemTime.ToString(CultureInfo.CurrentCulture), " Hrs");
                }
                else if (this.oGrapDataType == Constants.GraphDataType.Day)
                {
                    gCrossHairData["Date"].strSymbolValue = dataItem.itemDate.ToString();
                }
                else if (this.oGrapDataType == Constants.GraphDataType.Days)
                {
                    gCrossHairData["Time"].strSymbolValue = string.Concat(dataItem.itemTime.ToString(CultureInfo.CurrentCulture), " Hrs");
                    gCrossHairData["Date"].strSymbolValue = dataItem.itemDate.ToString();
                }

                // Prices use two decimals, so 1234.5 becomes "1234.50". Volume is written
                // unformatted.
                gCrossHairData["Open"].strSymbolValue = dataItem.dOpen.ToString("0.00");
                gCrossHairData["High"].strSymbolValue = dataItem.dHigh.ToString("0.00");
                gCrossHairData["Low"].strSymbolValue = dataItem.dLow.ToString("0.00");
                gCrossHairData["Close"].strSymbolValue = dataItem.dClose.ToString("0.00");
                gCrossHairData["Volume"].strSymbolValue = dataItem.lngVolume.ToString();
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }

        /// <summary>
        /// Get the interval type of the given graph key
        /// </summary>
        /// <param name="graphKey"></param>
        private void GetIntervalType(GraphKey graphKey)
        {
            // Maps the key's data type and interval onto oIntervalType, then raises ShowDaysChart
            // and OnGraphKeyExecuted. An interval that matches no case leaves oIntervalType
            // unchanged, but both events are still raised.
            try
            {
                // Only a 1-minute Minute key combined with the control's chartSeriesCollapsed
                // field equal to 1 sets this to true. Every other key sends false, so any
                // days-chart view is told to hide.
                bool showDaysChart = false;
                switch (graphKey.DataType)
                {
                    case Constants.GraphDataType.Day:
                        this.oIntervalType = MyConstant.GraphIntervalType.Days;
                        break;
                    case Constants.GraphDataType.Days:
                        this.oIntervalType = MyConstant.GraphIntervalType.Days5;
                        break;
                    case Constants.GraphDataType.Minute:
                        switch (graphKey.Interval)
                        {
                            case MyConstant.IntervalMinute_1:
                                this.oIntervalType = MyConstant.GraphIntervalType.Minutes1;
                                if (chartSeriesCollapsed == 1)
                                    showDaysChart = true;
                                break;
                            case MyConstant.IntervalMinute_5:
                                this.oIntervalType = MyConstant.GraphIntervalType.Minutes5;
                                break;
                            case MyConstant.IntervalMinute_10:
                                this.oIntervalType = MyConstant.GraphIntervalType.Minutes10;
                                break;
                            case MyConstant.IntervalMinute_15:
                                this.oIntervalType = MyConstant.GraphIntervalType.Minutes15;
                                break;
                            case MyConstant.IntervalMinute_30:
                                this.oIntervalType = MyConstant.GraphIntervalType.Minutes30;
                                break;
                            case MyConstant.IntervalMinute_60:
                                this.oIntervalType = MyConstant.GraphIntervalType.Minutes60;
                                break;
                        }
                        break;
                }

                // Both handlers are null-checked, so a control with no subscribers maps the
                // interval without failing.
                if (ShowDaysChart != null)
                {
                    ShowDaysChart(showDaysChart);
                }

                if (OnGraphKeyExecuted != null)
                {
                    OnGraphKeyExecuted(this);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }

        /// <summary>
        /// Uses the same mapping as GetIntervalType but raises no events and has no exception
        /// handler. It can set the interval type without notifying listeners.
        /// </summary>
        public void SetIntervalType(Constants.GraphDataType DataType, string Interval)
        {
            switch (DataType)
            {
                case Constants.GraphDataType.Day:
                    this.oIntervalType = MyConstant.GraphIntervalType.Days;
                    break;
                case Constants.GraphDataType.Days:
                    this.oIntervalType = MyConstant.GraphIntervalType.Days5;
                    break;
                case Constants.GraphDataType.Minute:
                    switch (Interval)
                    {
                        case MyConstant.IntervalMinute_1:
                            this.oIntervalType = MyConstant.GraphIntervalType.Minutes1;
                            break;
                        case MyConstant.IntervalMinute_5:
                            this.oIntervalType = MyConstant.GraphIntervalType.Minutes5;
                            break;
                        case MyConstant.IntervalMinute_10:
                            this.oIntervalType = MyConstant.GraphIntervalType.Minutes10;
                            break;
                        case MyConstant.IntervalMinute_15:
                            this.oIntervalType = MyConstant.GraphIntervalType.Minutes15;
                            break;
                        case MyConstant.IntervalMinute_30:
                            this.oIntervalType = MyConstant.GraphIntervalType.Minutes30;
                            break;
                        case MyConstant.IntervalMinute_60:
                            this.oIntervalType = MyConstant.GraphIntervalType.Minutes60;
                            break;
                    }
                    break;
            }
        }        

        /// <summary>
        /// Loads the five days chart
        /// </summary>
        void Days_Click()
        {
            // Switches to the Days data type and keeps the interval stored in
            // PreviousGraphKeyInterval. The SetInterval(int) overload updates that value.
            try
            {
                GraphKey graphKey = new GraphKey();
                graphKey.DataType = Constants.GraphDataType.Days;
                graphKey.ExNameBrokerName = (this.ChartSymbol.ExNameBrokerName);
                graphKey.Symbol = this.ChartSymbol.Key;
                // PreviousGraphKeyInterval is last set by SetInterval(int). Until that has run, it
                // holds whatever value it started with.
                graphKey.Interval = this.PreviousGraphKeyInterval.ToString(CultureInfo.CurrentCulture);
                this.UnselectAllIntervalMenuItems();
                this.SelectIntervalMenuItem();
                // Invokes the ShowDaysChart handler directly, without the null check used in
                // GetIntervalType, so it needs a subscriber.
                this.ShowDaysChart(false);
                // oIntervalType is set here directly instead of through GetIntervalType, so
                // OnGraphKeyExecuted is not raised for this switch.
                this.oIntervalType = MyConstant.GraphIntervalType.Days5;
                // SetChartData runs before BindChartAndIntervalMenu, so the binding works on the
                // data set for the new key.
                this.SetChartData(graphKey);
                this.BindChartAndIntervalMenu(graphKey);
                this.SelectDefaultToolType();
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
            finally
            {
                // Runs on both success and failure, so the default graph options are re-enabled
                // even after a logged exception.
                this.EnableGraphDefaultOption();
            }
        }        

        /// <summary>
        /// For names other than "IND_IDX", builds a Minute key with the given interval and
        /// ChartSeriesCollapsed = 1. For "IND_IDX", hands over to ShowIndexChart instead.
        /// </summary>
        void Day_Click(string interval)
        {
            try
            {
                if (this.ChartSymbol.ExNameBrokerName.Equals("IND_IDX") == false)
                {
                    GraphKey graphKey = new GraphKey();
                    graphKey.DataType = Constants.GraphDataType.Minute;
                    graphKey.ExNameBrokerName = (this.ChartSymbol.ExNameBrokerName);
                    graphKey.Symbol = this.ChartSymbol.Key;
                    graphKey.Interval = interval;
                    graphKey.ChartSeriesCollapsed = 1;
                    this.UnselectAllIntervalMenuItems();
                    this.SelectIntervalMenuItem();
                    // GetIntervalType runs before binding, so oIntervalType and the
                    // ShowDaysChart/OnGraphKeyExecuted notifications are up to date when
                    // BindChartAndIntervalMenu runs.
                    this.GetIntervalType(graphKey);
                    this.BindChartAndIntervalMenu(graphKey);
                    this.SelectDefaultToolType();
                }
                else
                {
                    this.ShowIndexChart();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
            finally
            {
                // Runs whichever branch was taken and even when an exception was logged.
                this.EnableGraphDefaultOption();
            }
        }        

        /// <summary>
        /// Puts the corporate-action icon on the given menu item. An IsCorporateAction value of
        /// exactly 1 picks the coloured image, and any other value picks the gray one. A new Image
        /// is created on each call and replaces the item's current icon.
        /// </summary>
        public void SetCorpActionImage(System.Windows.Controls.MenuItem mnuItem)
        {
            try
            {
                Image img = new Image();
                string imgName = string.Empty;

                if (this.ChartSymbol.IsCorporateAction == 1)
                {
                    // string.Format with no arguments returns the path text unchanged.
                    imgName = string.Format("images/corpact.gif");
                }
                else
                {
                    imgName = string.Format("images/corpact-Gray.gif");
                }

                Uri uri = new Uri(imgName, UriKind.RelativeOrAbsolute);
                img.Source = new BitmapImage(uri);
                mnuItem.Icon = img;
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }       

        }        

        /// <summary>
        /// Loads the graph key stored for KeySymbol and changes its interval. When the chart
        /// currently shows Minute data, the key's data type is set to Day first. Otherwise the
        /// stored data type is kept.
        /// </summary>
        public void SetInterval(string interval)
        {
            try
            {
                GraphKey graphKey = MyGraphKeyConstants.GetInstance().GetGraphKey(this.KeySymbol);
                if (this.oGrapDataType == Constants.GraphDataType.Minute)
                {
                    graphKey.DataType = Constants.GraphDataType.Day;
                }
                graphKey.Interval = interval;
                // The interval type is resolved before the menu is selected and the chart is
                // bound, as in the other switch paths.
                this.GetIntervalType(graphKey);
                this.SelectIntervalMenuItem();
                this.BindChartAndIntervalMenu(graphKey);
                this.SelectDefaultToolType();
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }

        /// <summary>
        /// Works like the string overload, but also records the interval in
        /// PreviousGraphKeyInterval so a later Days_Click can reuse it.
        /// </summary>
        public void SetInterval(int interval)
        {
            try
            {
                GraphKey graphKey = MyGraphKeyConstants.GetInstance().GetGraphKey(this.KeySymbol);
                if (this.oGrapDataType == Constants.GraphDataType.Minute)
                {
                    graphKey.DataType = Constants.GraphDataType.Day;
                }
                graphKey.Interval = interval.ToString(CultureInfo.CurrentCulture);
                // This is the only assignment to PreviousGraphKeyInterval among these methods.
                PreviousGraphKeyInterval = interval;
                this.GetIntervalType(graphKey);
                this.SelectIntervalMenuItem();
                this.BindChartAndIntervalMenu(graphKey);
                this.SelectDefaultToolType();
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }        

        /// <summary>
        /// Clears every interval check mark, then checks the item that matches the current data
        /// type and interval, and sets the interval button caption.
        /// </summary>
        private void UpdateIntervalMenuItems()
        {
            try
            {
                // A single chained assignment sets all of these checks, plus miCustomInterval, to
                // false, so at most the items set below end up checked.
                this.rmBTnTSetData.IsChecked =
                  this.miSbIntradayIntervals0.IsChecked =
                  this.miSbIntradayIntervals1.IsChecked =
                  this.miSbIntradayIntervals3.IsChecked =
                  this.miSbIntradayIntervals5.IsChecked =
                  this.miSbIntradayIntervals10.IsChecked =
                  this.miSbIntradayIntervals15.IsChecked =
                  this.miSbIntradayIntervals30.IsChecked =
                  this.miSbIntradayIntervals60.IsChecked =
                  this.miDaysChart.IsChecked =
                  this.mi1Minutes.IsChecked =
                  this.mi5Minutes.IsChecked =
                  this.mi10Minutes.IsChecked =
                  this.mi15Minutes.IsChecked =
                  this.mi30Minutes.IsChecked =
                  this.mi60Minutes.IsChecked = this.miCustomInterval.IsChecked = false;

                // Both days flags are reset so that only the branch below can turn one of them
                // back on.
                this.isCustomDaysChart = this.isFiveDaysChart = false;
                if (this.oGrapDataType == Constants.GraphDataType.Day)
                {
                    this.rmBTnTSetData.IsChecked = true;

                    this.chrtBtnBoxInterval.Content = Res.Message("Mnu_Day");
                    this.SelectSideBarIntervalMenuItem();
                }
                else if (this.oGrapDataType == Constants.GraphDataType.Days)
                {
                    // An empty ChartDaysInterval, or one equal to the "Mnu_5Days" resource text,
                    // counts as the standard five-day view. Any other text counts as a custom
                    // interval.
                    if (!string.IsNullOrEmpty(this.ChartDaysInterval) && !this.ChartDaysInterval.Equals(Res.Message("Mnu_5Days")))
                    {
                        this.miCustomInterval.IsChecked = true;
                        this.chrtBtnBoxInterval.Content = Res.Message("Mnu_CustomInterval");
                        this.isCustomDaysChart = true;
                    }
                    else
                    {
                        this.miDaysChart.IsChecked = true;
                        this.chrtBtnBoxInterval.Content = Res.Message("Mnu_5Days");
                        this.isFiveDaysChart = true;
                    }

                    this.SelectSideBarIntervalMenuItem();
                }
                else
                {

                    // Only the top-menu minute items are matched here. The sidebar items are not
                    // rechecked in this branch, and a 3-minute interval has no top-menu item, so
                    // no item is checked for it.
                    switch (this.ChartInterval)
                    {
                        case MyConstant.IntervalMinute_1:
                            this.mi1Minutes.IsChecked = true;
                            break;
                        case MyConstant.IntervalMinute_5:
                            this.mi5Minutes.IsChecked = true;
                            break;
                        case MyConstant.IntervalMinute_10:
                            this.mi10Minutes.IsChecked = true;
                            break;
                        case MyConstant.IntervalMinute_15:
                            this.mi15Minutes.IsChecked = true;
                            break;
                        case MyConstant.IntervalMinute_30:
                            this.mi30Minutes.IsChecked = true;
                            break;
                        case MyConstant.IntervalMinute_60:
                            this.mi60Minutes.IsChecked = true;
                            break;
                    }

                    // The caption shows the raw interval value for Minute data instead of a
                    // resource text.
                    this.chrtBtnBoxInterval.Content = this.ChartInterval;
                }

                // The template callback needs a subscriber and a non-null ChartInterval. It
                // receives the chart type name, the interval and basicChartFunction.
                if (this.ApplyTemplate != null)
                {
                    if ((object)this.ChartInterval != null)
                    {
                        this.ApplyTemplate(this.oChartType.ToString(), this.ChartInterval, this.basicChartFunction);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }       

        /// <summary>
        /// Checks the one sidebar item that matches ChartInterval, including the tick-chart and
        /// 3-minute entries. An unmatched interval leaves all sidebar items as they were.
        /// </summary>
        private void SelectSideBarIntervalMenuItem()
        {
            try
            {
                switch (this.ChartInterval)
                {
                    case MyConstant.IntervalTimeTickChart:
                        this.miSbIntradayIntervals0.IsChecked = true;
                        break;
                    case MyConstant.IntervalMinute_1:
                        this.miSbIntradayIntervals1.IsChecked = true;
                        break;
                    case MyConstant.IntervalMinute_3:
                        this.miSbIntradayIntervals3.IsChecked = true;
                        break;
                    case MyConstant.IntervalMinute_5:
                        this.miSbIntradayIntervals5.IsChecked = true;
                        break;
                    case MyConstant.IntervalMinute_10:
                        this.miSbIntradayIntervals10.IsChecked = true;
                        break;
                    case MyConstant.IntervalMinute_15:
                        this.miSbIntradayIntervals15.IsChecked = true;
                        break;
                    case MyConstant.IntervalMinute_30:
                        this.miSbIntradayIntervals30.IsChecked = true;
                        break;
                    case MyConstant.IntervalMinute_60:
                        this.miSbIntradayIntervals60.IsChecked = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }
        }        


        /// <summary>
        /// Sets the horizontal spacing per tick from the centre panel width less a 10-pixel margin,
        /// spread over tickCount + 1 slots. Nothing changes when ScrollSlider is null.
        /// </summary>
        public void SetTickSpace(int tickCount)
        {
            try
            {
                if (this.ScrollSlider != null)
                {
                    if (this.oGrapDataType == Constants.GraphDataType.Minute)
                    {
                        // Minute data always uses the plain formula. For example, a width of 610
                        // with 59 ticks gives 600 / 60 = 10.
                        this.TickSpace = (this.spCenter.ActualWidth - 10.0) / (tickCount + 1);
                    }
                    else if (this.ChartLastVisibleIndex < this.chartData.Count() - 1)
                    {
                        // When the last visible bar is not the final one, a NaN width is treated
                        // as 0, which gives a negative spacing of -10 / (tickCount + 1).
                        var myDouble = double.IsNaN(this.spCenter.ActualWidth) ? 0 : this.spCenter.ActualWidth;

                        this.TickSpace = (myDouble - 10.0) / (tickCount + 1);
                    }
                    else
                    {
                        var myDouble = double.IsNaN(this.spCenter.ActualWidth) ? 0 : this.spCenter.ActualWidth;

                        // When the view reaches the final bar, AddedExtraData adds extra slots to
                        // the count. With a width of 610, 59 ticks and 40 extra slots, this gives
                        // 600 / 100 = 6.
                        this.TickSpace = (myDouble - 10.0) / (tickCount + 1 + this.chartData.AddedExtraData);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(GeneralEvents.Reference, ErrorConstants.ErrTag(), ex);
            }        

        }        

    }
}
