/*
 * Handles the chart's menu and toolbar actions: switching time frames, chart type, cursor mode and
 * log scale, and applying candlestick-pattern settings. The intraday and daily handlers build a
 * new GraphKey that copies the instrument and series name from the current GraphKey. They then
 * pass it through the same sequence: rmKeyColour, rmUpDateSymbol, AdviseChartForClose,
 * DatabindReformation, RegisterChartForUpdate and RefreshIntervalMenu. The log-scale and pattern
 * paths change state on the main chart entry and then redraw through SetStudyLine and FillCanvas.
 * Most handlers catch any exception and pass it to GeneralEvents.Reference.ExceptionLog with the
 * current method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer
    {
        /// <summary>
        /// Chooses the interval by the clicked MenuItem's Name. Only "daily1" to "daily6" match;
        /// any other name does nothing. Each case calls the matching btnIntervalN_Click with null
        /// arguments and then focuses the ChartCanvas of the first ChartInformation entry. If
        /// sender is not a MenuItem, the `as` cast yields null, reading Name throws, and the catch
        /// logs it.
        /// </summary>
        public void miDailyIntervals_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                switch ((sender as MenuItem).Name)
                {
                    case "daily1":
                        btnInterval1_Click(null, null);
                        // First() throws when ChartInformation is empty; the catch below logs
                        // that, and the interval change made on the line above is kept.
                        var chartInfo1 = ChartInformation.First();
                        chartInfo1.Value.ChartCanvas.Focus();
                        break;
                    case "daily2":
                        btnInterval2_Click(null, null);
                        var chartInfo2 = ChartInformation.First();
                        chartInfo2.Value.ChartCanvas.Focus();
                        break;
                    case "daily3":
                        btnInterval3_Click(null, null);
                        var chartInfo3 = ChartInformation.First();
                        chartInfo3.Value.ChartCanvas.Focus();
                        break;
                    case "daily4":
                        btnInterval4_Click(null, null);
                        var chartInfo4 = ChartInformation.First();
                        chartInfo4.Value.ChartCanvas.Focus();
                        break;
                    case "daily5":
                        btnInterval5_Click(null, null);
                        var chartInfo5 = ChartInformation.First();
                        chartInfo5.Value.ChartCanvas.Focus();
                        break;
                    case "daily6":
                        btnInterval6_Click(null, null);
                        var chartInfo6 = ChartInformation.First();
                        chartInfo6.Value.ChartCanvas.Focus();
                        break;
                }
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);
            }
        }

        /// <summary>
        /// Switches to intraday data only when the current GraphKey's DataSeriesName differs from
        /// TimeFrame.Intraday; otherwise it only calls SelectIntraday.
        /// </summary>
        public void mnuIntraday_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (GraphKey.DataSeriesName != TimeFrame.Intraday)
                {

                    {
                        // Only the data type and the duration differ from the current key; the
                        // series name and instrument are copied, so the same instrument is
                        // reloaded.
                        var gKey = new GraphKey();
                        gKey.GraphDataType = Constants.GraphDataType.Intraday;
                        gKey.DataSeriesName = GraphKey.DataSeriesName;
                        gKey.InstrumentId = GraphKey.InstrumentId;
                        // The duration comes from PreviousGraphKeyInterval, not from a resource
                        // default as on the daily path.
                        gKey.TimeDuration = PreviousGraphKeyInterval.ToString();
                        // This is the same six-step sequence as in mnuDaily_Click. It runs on the
                        // old key's colour and update symbol before the chart is closed, rebound,
                        // re-registered and the menu refreshed, so keep both copies in the same
                        // order.
                        rmKeyColour();
                        rmUpDateSymbol();
                        AdviseChartForClose(gKey);
                        DatabindReformation(gKey);
                        RegisterChartForUpdate(gKey);
                        RefreshIntervalMenu();
                    }
                }
                else
                    SelectIntraday();
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }

        }

        /// <summary>
        /// Rebuilds daily data every time it is clicked, even when the chart already shows daily
        /// data. UnSelectIntraday runs first only when the current series is intraday.
        /// </summary>
        public void mnuDaily_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (GraphKey.DataSeriesName == TimeFrame.Intraday)
                    UnSelectIntraday();

                var gKey = new GraphKey();
                gKey.GraphDataType = Constants.GraphDataType.Day;
                gKey.DataSeriesName = GraphKey.DataSeriesName;
                gKey.InstrumentId = GraphKey.InstrumentId;
                // Unlike the intraday path, the duration is the fixed daily default from
                // Global.Resources rather than the previous interval.
                gKey.TimeDuration = Global.Resources.DefaultTimeDurationDaily;
                // NoofDays is set only for daily data; the intraday path leaves it unset.
                gKey.NoofDays = 1;

                // Same teardown and rebind order as mnuIntraday_Click.
                rmKeyColour();
                rmUpDateSymbol();
                AdviseChartForClose(gKey);
                DatabindReformation(gKey);
                RegisterChartForUpdate(gKey);
                RefreshIntervalMenu();
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);
            }
        }

        /// <summary>
        /// The weekly, monthly, quarterly, half-yearly and yearly handlers differ only in the
        /// resource duration they pass to DateDuration.
        /// </summary>
        public void mnuWeekly_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DateDuration(Global.Resources.DefaultTimeDurationWeekly);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }

        public void mnuMonthly_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DateDuration(Global.Resources.DefaultTimeDurationMonthly);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }

        public void mnuQuarterly_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DateDuration(Global.Resources.DefaultTimeDurationQuarterly);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }

        public void mnuHalfYearly_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DateDuration(Global.Resources.DefaultTimeDurationHalfYearly);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }

        public void mnuYearly_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DateDuration(Global.Resources.DefaultTimeDurationYearly);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }
        /// <summary>
        /// The four chart-type handlers each pass one WPFChartConstants.ChartTypes value to
        /// SelectLine.
        /// </summary>
        public void mnuLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectLine(WPFChartConstants.ChartTypes.Line);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }

        public void mnuPolyLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectLine(WPFChartConstants.ChartTypes.PolyLine);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }

        public void mnuBar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectLine(WPFChartConstants.ChartTypes.Bar);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);

            }
        }

        public void mnuJapaneseCandle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectLine(WPFChartConstants.ChartTypes.JapanCandleStick);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);
            }

        }



        public void mnuTrackerBall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tracker-ball and cross-hair handlers each set mnuSimulation and the paired toggle
                // buttons to opposite values. Keep the two handlers in step when either changes.
                mnuSimulation = false;
                QB.IsChecked = true;
                PB.IsChecked = false;

                // Tracker-ball mode uses the arrow cursor and collapses ConrolBar. Cross-hair mode
                // uses the cross cursor and shows it. Both modes first clear its children.
                Cursor = Cursors.Arrow;
                // oCursorType records the selected mode separately from the visible Cursor.
                oCursorType = WPFChartConstants.CursorTypes.TrackerBall;
                ConrolBar.Children.Clear();
                ConrolBar.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        public void mnuCrossHair_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mnuSimulation = true;
                PB.IsChecked = true;
                QB.IsChecked = false;

                Cursor = Cursors.Cross;
                oCursorType = WPFChartConstants.CursorTypes.CrossHair;
                ConrolBar.Children.Clear();
                // ConrolBar is left visible but empty after Children.Clear.
                ConrolBar.Visibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Reports the flag that DrawLogScale stores, so it reflects the last value passed there.
        /// </summary>
        public bool LogScaleStatus()
        {
            return mnuDataType;
        }

        /// <summary>
        /// Static, so it acts only on the MenuItem passed in. It sets IsChecked and replaces the
        /// item's Icon with a new Image whose source is the checked or unchecked log-scale
        /// resource.
        /// </summary>
        public static void ChangeLogScaleImage(MenuItem menuItem, bool IsChecked)
        {
            try
            {
                Image im = new Image();
                string strUri = string.Empty;
                if (IsChecked)
                {
                    menuItem.IsChecked = true;
                    strUri = GetUri(Global.Resources.LogScaleChecked);

                }
                else
                {
                    menuItem.IsChecked = false;
                    strUri = GetUri(Global.Resources.LogScaleUnChecked);
                }
                // RelativeOrAbsolute accepts either kind of string that GetUri returns; a
                // malformed string throws here and is logged.
                Uri uri = new Uri(strUri, UriKind.RelativeOrAbsolute);
                im.Source = new System.Windows.Media.Imaging.BitmapImage(uri);
                menuItem.Icon = im;
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);
            }

        }


        /// <summary>
        /// Stores the flag for LogScaleStatus and sets fc.Content to StrLS or StrLN. It then sets
        /// isLogScale on the main DicICharts entry before SetStudyLine and FillCanvas redraw the
        /// whole container.
        /// </summary>
        public void DrawLogScale(bool isLogScale)
        {
            try
            {
                mnuDataType = isLogScale;

                if (isLogScale)
                {
                    fc.Content = Global.Resources.StrLS;
                }
                else
                {
                    fc.Content = Global.Resources.StrLN;
                }
                // Both dictionary lookups use ChartKeyMain; if that key is absent, the indexer
                // throws and the catch logs it before any redraw.
                var study = DicICharts[Global.Resources.ChartKeyMain];
                study.isLogScale = isLogScale;
                var tempCanvasInfo = ChartInformation[Global.Resources.ChartKeyMain];
                SetStudyLine(this, tempCanvasInfo);
                FillCanvas(this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Logscale button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogScale_Click(object sender, RoutedEventArgs e)
        {
            // OnLogScaleEvent is read once and invoked only when a handler is attached; with no handler, the
            // click does nothing.
            if (OnLogScaleEvent != null)
            {
                // A handler that detaches between the null check and this call makes the call
                // throw; the method has no catch.
                OnLogScaleEvent();
            }
        }

        /// <summary>
        /// Opens FormatLine modally with a null first argument and this container.
        /// </summary>
        public void openCandleFormatting()
        {
            ChartContainer chartContainer = this;
            FormatLine candSet = new FormatLine(null, chartContainer);
            // mnuEqual is set before the dialog opens. ShowDialog blocks until the dialog closes, and
            // its result is not used.
            mnuEqual = true;
            bool? dlgResult = candSet.ShowDialog();

        }

        /// <summary>
        /// Stores the pattern flags and prunes DicPatternList to the keys still in
        /// lstCandleStickPattern. It passes the flags to the main chart's study and recomputes them
        /// with chartData.CandlePatterns, then redraws. Next it creates, colours and registers a
        /// pattern object for each true flag. It finishes by repositioning the candle canvas with
        /// LocateCandleCanvas.
        /// </summary>
        public void ApplyCandleSettings(bool[] Patterns)
        {
            try
            {
                CandlePatterns = Patterns;
                // The keys are copied to a list first because removing from DicPatternList while
                // enumerating its Keys would throw InvalidOperationException.
                List<string> lstPattern = new List<string>();
                foreach (string key in DicPatternList.Keys)
                {
                    lstPattern.Add(key);
                }
                for (int i = 0; i < lstPattern.Count; i++)
                {
                    // Each key comes from the copied list and dictionary keys are unique, so this
                    // check holds until that key is removed.
                    if (DicPatternList.ContainsKey(lstPattern[i]))
                    {
                        // A key survives only if lstCandleStickPattern also contains it. For
                        // example, keys {A, B} with list {B} leave only B.
                        if (lstCandleStickPattern.Contains(lstPattern[i]))
                            continue;
                        else
                            DicPatternList.Remove(lstPattern[i]);
                    }
                }
                var mainKey = ChartInformation[Global.Resources.ChartKeyMain];
                // The study is found through the main chart's ParenetCanvasKey, not through
                // ChartKeyMain directly.
                var candle = DicStudies[mainKey.ParenetCanvasKey];
                candle.CandlePattern = Patterns;
                chartData.CandlePatterns(mainKey);
                SetStudyLine(this, mainKey);
                FillCanvas(this);
                // The flag index selects the pattern type. For example, Patterns[1] true creates
                // BearEngulfing and Patterns[23] true creates Doji.
                for (int i = 0; i < Patterns.Count(); i++)
                {
                    if (Patterns[i])
                    {
                        Pelralix.TradeTiger.WpfChart.PatternFinder.IPattern p = null;
                        // Only indices 0 to 25 have a case; a true flag at any higher index leaves
                        // p null.
                        switch (i)
                        {
                            case 0:
                                p = new WpfChart.Patterns.AbandonedBaby();
                                // Each case takes ChartCanvasKEY from the CanvasParentKey of a
                                // specific field, so the field paired with an index decides which
                                // canvas the pattern is keyed to.
                                p.ChartCanvasKEY = tFirst.CanvasParentKey;
                                break;
                            case 1:
                                p = new WpfChart.Patterns.BearEngulfing();
                                p.ChartCanvasKEY = BEngulfing.CanvasParentKey;
                                break;
                            case 2:
                                p = new WpfChart.Patterns.BullEngulfing();
                                p.ChartCanvasKEY = BullEngulfing.CanvasParentKey;
                                break;
                            case 3:
                                p = new WpfChart.Patterns.BearKicker();
                                p.ChartCanvasKEY = Kickers.CanvasParentKey;
                                break;
                            case 4:
                                p = new WpfChart.Patterns.BullKicker();
                                p.ChartCanvasKEY = aBaby.CanvasParentKey;
                                break;
                            case 5:
                                p = new WpfChart.Patterns.BearHarami();
                                p.ChartCanvasKEY = Harami.CanvasParentKey;
                                break;
                            case 6:
                                p = new WpfChart.Patterns.BullHarami();
                                p.ChartCanvasKEY = BHarami.CanvasParentKey;
                                break;
                            case 7:
                                p = new WpfChart.Patterns.EveningStar();
                                p.ChartCanvasKEY = EveningStar.CanvasParentKey;
                                break;
                            case 8:
                                p = new WpfChart.Patterns.DarkCloud();
                                p.ChartCanvasKEY = DarkCloud.CanvasParentKey;
                                break;
                            case 9:
                                p = new WpfChart.Patterns.Piercing();
                                p.ChartCanvasKEY = Piercing.CanvasParentKey;
                                break;
                            case 10:
                                p = new WpfChart.Patterns.MorningStar();
                                p.ChartCanvasKEY = MStar.CanvasParentKey;
                                break;
                            case 11:
                                p = new WpfChart.Patterns.hammer();
                                p.ChartCanvasKEY = Hanging.CanvasParentKey;
                                break;
                            case 12:
                                p = new WpfChart.Patterns.ShootingStar();
                                p.ChartCanvasKEY = HShooting.CanvasParentKey;
                                break;
                            case 13:
                                p = new WpfChart.Patterns.BearMeet();
                                p.ChartCanvasKEY = Meet.CanvasParentKey;
                                break;
                            case 14:
                                p = new WpfChart.Patterns.BullMeet();
                                p.ChartCanvasKEY = BMeet.CanvasParentKey;
                                break;
                            case 15:
                                p = new WpfChart.Patterns.BearSenkou();
                                p.ChartCanvasKEY = Senkou.CanvasParentKey;
                                break;
                            case 16:
                                p = new WpfChart.Patterns.BullSenkou();
                                p.ChartCanvasKEY = BSenkou.CanvasParentKey;
                                break;
                            case 17:
                                p = new WpfChart.Patterns.BearSeparatingLine();
                                p.ChartCanvasKEY = SLine.CanvasParentKey;
                                break;
                            case 18:
                                p = new WpfChart.Patterns.BullSeparatingLine();
                                p.ChartCanvasKEY = BSLine.CanvasParentKey;
                                break;
                            case 19:
                                p = new WpfChart.Patterns.BearSideBy();
                                p.ChartCanvasKEY = SideBy.CanvasParentKey;
                                break;
                            case 20:
                                p = new WpfChart.Patterns.BullSideBy();
                                p.ChartCanvasKEY = BSBy.CanvasParentKey;
                                break;
                            case 21:
                                p = new WpfChart.Patterns.BearThrusting();
                                p.ChartCanvasKEY = Thrusting.CanvasParentKey;
                                break;
                            case 22:
                                p = new WpfChart.Patterns.BullThrusting();
                                p.ChartCanvasKEY = BThrusting.CanvasParentKey;
                                break;
                            case 23:
                                p = new WpfChart.Patterns.Doji();
                                p.ChartCanvasKEY = Doji.CanvasParentKey;
                                break;
                            case 24:
                                p = new WpfChart.Patterns.DragonFlyDoji();
                                p.ChartCanvasKEY = DragonFly.CanvasParentKey;
                                break;
                            case 25:
                                p = new WpfChart.Patterns.GranvestorDoji();
                                p.ChartCanvasKEY = Granvestor.CanvasParentKey;
                                break;
                        }
                        // Every pattern gets a black brush before RegisterPattern, whatever its
                        // type.
                        p.oBrushPattern = Brushes.Black;
                        RegisterPattern(p);
                        // A pattern with no points triggers no redraw.
                        if (p.Points.Count > 0)
                        {
                            // Scans every ChartInformation entry for the main key using a
                            // case-insensitive match. It redraws only a candlestick chart; Line,
                            // PolyLine, Bar and any other type fall through to break. This runs
                            // once for each registered pattern that has points.
                            foreach (var item in ChartInformation)
                            {
                                if (item.Key.Equals(Global.Resources.ChartKeyMain, StringComparison.OrdinalIgnoreCase))
                                {
                                    switch (item.Value.CanvasType)
                                    {
                                        case WPFChartConstants.ChartTypes.JapanCandleStick:
                                            SetCandleStick(item.Value);
                                            break;
                                        case WPFChartConstants.ChartTypes.Line:
                                        case WPFChartConstants.ChartTypes.PolyLine:
                                        case WPFChartConstants.ChartTypes.Bar:
                                        default:
                                            break;
                                    }
                                }
                            }

                        }

                    }

                }
                // Runs once, after all flags are processed, using the stored sWidth and sHeight.
                LocateCandleCanvas(this, sWidth, sHeight);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds lstCondlestickPattern only on the first press, while it is empty, from the union
        /// of the items of fm and fn. Union drops any MenuItem found in both. The cast in each
        /// query throws for an item that is not a MenuItem, and the catch logs it.
        /// </summary>
        private void miCandleStickPatterns_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (lstCondlestickPattern.Count == 0)
                {
                    lstCondlestickPattern.AddRange((from MenuItem item in fm.Items select item).Union(from MenuItem item in fn.Items select item));

                    lstCondlestickPattern.ForEach(delegate(MenuItem item)
                    {
                        // The Select All and UnSelect All items are found by their exact header
                        // text, so renaming a header stops it from being wired.
                        if (item.Header.ToString() == "Select All")
                        {
                            // Removing before adding leaves exactly one Click subscription, even
                            // if this block runs again.
                            item.Click -= SelectCandleAll_Click;
                            item.Click += SelectCandleAll_Click;
                        }
                        else if (item.Header.ToString() == "UnSelect All")
                        {
                            item.Click -= UnSelectCandleAll_Click;
                            item.Click += UnSelectCandleAll_Click;
                        }
                    });
                }
                // This runs on every preview mouse-down, not just the first, and attaches
                // CandleLostFocus to each collected item.
                lstCondlestickPattern.ForEach(pastelItem => pastelItem.LostFocus += CandleLostFocus);
            }
            catch (Exception _ex)
            {

                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), _ex);
            }

        }

        /// <summary>
        /// Clears both collections together. ApplyCandleSettings keeps only the DicPatternList keys
        /// found in lstCandleStickPattern, so clearing one without the other would change what the
        /// next apply keeps.
        /// </summary>
        public void ClearCandleStickPatterns()
        {
            try
            {
                DicPatternList.Clear();
                lstCandleStickPattern.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MethodInfo.GetCurrentMethod(), ex);
            }

        }

    }
}
