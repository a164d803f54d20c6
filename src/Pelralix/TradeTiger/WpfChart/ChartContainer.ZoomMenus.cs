/*
 * Adds indicator studies to the chart, edits their styles and settings in a modal dialog, and
 * handles the zoom, reset, interval and window-size menu commands. AddStudy registers a new canvas
 * and its study under one key, and ModifyStudy later finds them again through that key.
 * ApplyChanges recomputes a study from chartData.Items. Each zoom, reset and interval handler
 * changes shared state, such as the visible serial-number range on chartData, ChartDataInfo dates
 * or the five-day and custom-day flags. It then calls ReDrawAll, which repaints using the new
 * state. Every handler catches its own exceptions and passes them to
 * GeneralEvents.Reference.LogException, so a failure is logged and is not raised to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Threading;


using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.CandleStick;
using Pelralix.TradeTiger.WpfChart.line;
using Pelralix.TradeTiger.WpfChart.Bar;
using Pelralix.TradeTiger.WpfChart.StockBar;
using Pelralix.TradeTiger.WpfChart.PolyLine;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Data;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer : UserControl
    {
        /// <summary>
        /// Opens the format dialog for the study drawn on the canvas keyed by indicatorKey. It
        /// seeds a fresh cStudyInfo from the curves already drawn, and binds the dialog panes to
        /// it. It also clones the cStudyInfo into objStudyInfo, so the property grids edit the
        /// copy. The dialog is shown modally, so this call returns only after the dialog closes.
        /// </summary>
        public void ModifyStudy(string indicatorKey)
        {
            try
            {
                // Keys for the main series and for volume are not studies with editable plots, so
                // nothing is opened for them. The comparison ignores case, so "volume" and
                // "Volume" both return here.
                if (((string.Compare(indicatorKey, MyConstant.GraphType.Volume.ToString(), StringComparison.OrdinalIgnoreCase) == 0)) || ((string.Compare(indicatorKey, MyConstant.GraphType.CandleStick.ToString(), StringComparison.OrdinalIgnoreCase) == 0)) || (string.Compare(indicatorKey, MyConstant.GraphType.Line.ToString(), StringComparison.OrdinalIgnoreCase) == 0) || (string.Compare(indicatorKey, MyConstant.GraphType.Area.ToString(), StringComparison.OrdinalIgnoreCase) == 0) || (string.Compare(indicatorKey, MyConstant.GraphType.Bar.ToString(), StringComparison.OrdinalIgnoreCase) == 0) || (string.Compare(indicatorKey, MyConstant.GraphType.PolyLine.ToString(), StringComparison.OrdinalIgnoreCase) == 0) || (string.Compare(indicatorKey, MyConstant.GraphType.BusinessClock.ToString(), StringComparison.OrdinalIgnoreCase) == 0)) return;
                customIndicator = new WpfChartFormatIndicatorWindow(this);
                // The handlers are wired before the list box is filled. Setting SelectedIndex
                // further down raises SelectionChanged, and lbPlots_SelectionChanged needs
                // objStudyInfo to be set by then.
                customIndicator.btnOK.Click += new RoutedEventHandler(btnModifyStudyOK_Click);
                customIndicator.btnCancel.Click += new RoutedEventHandler(btnModifyStudyCancel_Click);
                customIndicator.lbPlots.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(lbPlots_SelectionChanged);

                // The dictionary indexer throws KeyNotFoundException for a key with no canvas, and
                // the catch below logs it. The connected indicator name on the canvas is the key
                // used for every study dictionary that follows.
                cCanvasInfo objCanvasInfo = this.DicCanvasCollection[indicatorKey];
                // Any earlier edit state for this study is replaced, so the dialog always starts
                // from the current study object and its drawn colours.
                DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator] = new cStudyInfo() { };
                DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].IStudy = DicStudies[objCanvasInfo.ConnectedIndicator];
                DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].studyName = DicStudies[objCanvasInfo.ConnectedIndicator].StudyName;
                DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].Parameters = string.Empty;
                DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].Class = string.Empty;

                // Styles are read from the drawn polylines only while the cached DicStudyStyles is
                // empty; the cStudyInfo was just created above, so this depends on what its
                // constructor puts in DicStudyStyles.
                if (DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].DicStudyStyles.Count < 1)
                {
                    foreach (KeyValuePair<string, List<ResultData>> item in DicStudies[objCanvasInfo.ConnectedIndicator].ResultData)
                    {
                        // A Sar study has its colours read from Fill instead of Stroke. It reads
                        // two of them, from the first and last drawn item, and stores them as a
                        // MacdStudyStyles. All other studies store one Plot1Color taken from the
                        // first item's stroke.
                        if (objCanvasInfo.ConnectedIndicator.Equals(MyConstant.GraphType.Sar.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            MacdStudyStyles StudyStyles = new MacdStudyStyles();

                            // Each result key in ResultData is expected to have matching items in
                            // DicICharts for this indicator. The cast assumes those items are
                            // Polylines, and any other shape throws into the catch.
                            StudyStyles.SARColor = Convert.ToString(((System.Windows.Shapes.Polyline)DicICharts[objCanvasInfo.ConnectedIndicator].Items[item.Key].First<object>()).Fill);
                            StudyStyles.SARColor1 = Convert.ToString(((System.Windows.Shapes.Polyline)DicICharts[objCanvasInfo.ConnectedIndicator].Items[item.Key].Last<object>()).Fill);
                            DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].DicMacdStudyStyles[item.Key] = StudyStyles;
                        }
                        else
                        {
                            StudyStyles StudyStyles = new StudyStyles();
                            StudyStyles.Plot1Color = Convert.ToString(((System.Windows.Shapes.Polyline)DicICharts[objCanvasInfo.ConnectedIndicator].Items[item.Key].First<object>()).Stroke);
                            DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].DicStudyStyles[item.Key] = StudyStyles;
                        }
                    }
                }

                customIndicator.lhsPane.DataContext = DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].objCurveColourDlg;
                customIndicator.SelectedStyles = DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].objCurveColourDlg;
                customIndicator.rhsPane1.DataContext = DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].objMacdStyles;
                customIndicator.propLstBuilder.DataContext = DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].Builder;

                // The dialog edits a clone of the stored study info, while the panes bound above
                // use the stored instance.
                objStudyInfo = (cStudyInfo)DicModStudyInfoCollection[objCanvasInfo.ConnectedIndicator].Clone();
                customIndicator.propgrRelatedStudy.SelectedObject = objStudyInfo.IStudy;
                customIndicator.propgrRelatedStudy.Refresh();
                customIndicator.propgrRelatedStudy.PropertySort = System.Windows.Forms.PropertySort.NoSort;
                // ItemsSource is detached before the shared list is cleared, and it is assigned
                // again further down, so the list box reads the refilled list.
                customIndicator.lbPlots.ItemsSource = null;
                lstCommonPatternList.Clear();
                // Builds one entry per result series, named "StudyName.key". For example, study
                // "RSI" with result key "RSI" gives "RSI.RSI". A Sar study is listed under the
                // bare study name, with no suffix.
                foreach (KeyValuePair<string, List<ResultData>> item in DicStudies[objCanvasInfo.ConnectedIndicator].ResultData)
                {
                    if (objCanvasInfo.ConnectedIndicator.Equals(MyConstant.GraphType.Sar.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        lstCommonPatternList.Add(objStudyInfo.IStudy.StudyName);
                    }
                    else
                    {
                        lstCommonPatternList.Add(objStudyInfo.IStudy.StudyName + "." + item.Key);
                    }
                }
                int j = 0;
                // Walks every caption panel. Each child is a StackPanel whose Tag holds its
                // cCanvasInfo, and the cast fails on any other child.
                foreach (var item in DicCaptionStackPanel)
                {
                    StackPanel sp = DicCaptionStackPanel[item.Key];
                    for (int i = 0; i < sp.Children.Count; i++)
                    {
                        cCanvasInfo child = (cCanvasInfo)((StackPanel)sp.Children[i]).Tag;
                        if (child.isStudy)
                        {
                            IStudy objStudyChild = DicStudies[child.ConnectedIndicator];
                            if (customIndicator.StudyName == objStudyChild.StudyName)
                            {
                                // The position button for the canvas that holds the study named in
                                // the dialog is checked, so the dialog shows where that study
                                // currently sits.
                                customIndicator.lstPositionBtns[child.iCanvasNumber].IsChecked = true;
                            }
                            TextBlock lblChart = (TextBlock)(customIndicator.lstPositionBtns[child.iCanvasNumber].Content);
                            // The study name and a closing parenthesis are appended to whatever
                            // text the position button already shows. A canvas holding two studies
                            // therefore gets both names appended in turn.
                            lblChart.Text = lblChart.Text + objStudyChild.StudyName + ")";
                        }
                    }
                    j = j + 1;
                }
                for (int i = 0; i <= j; i++)
                {
                    int x = customIndicator.spPositionBtns.Children.IndexOf(customIndicator.lstPositionBtns[i]);
                }

                // Assigning the filled list and then selecting index 0 raises SelectionChanged.
                // That loads the first plot's style into the plot property grid before the dialog
                // opens.
                customIndicator.lbPlots.ItemsSource = lstCommonPatternList;
                customIndicator.lbPlots.SelectedIndex = 0;
                // The dialog's own ApplyChanges receives the canvas info before it is shown, and
                // ShowDialog then blocks until the user closes it.
                customIndicator.ApplyChanges(objCanvasInfo);

                customIndicator.ShowDialog();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }
        /// <summary>
        /// Creates a study for key and gives it its own canvas. Nothing happens when there is no
        /// chart data yet, or when a canvas with that key already exists, so a duplicate key is
        /// ignored. The ChartStudy factory creates the study from the key, which is passed as both
        /// of its arguments.
        /// </summary>
        private void AddStudy(string key)
        {
            try
            {
                if (this.chartData.Items.Count < 1) return;
                string ResultList = key;
                if (DicCanvasCollection.ContainsKey(ResultList)) return;
                cCanvasInfo objCanvasInfo = null;
                var obj = ChartStudy.createIStudy((key), (key));
                // Only a Volume study gets the Volume chart type for its canvas, and every other
                // study is set up with ChartTypes.None.
                if (string.Compare(key, MyConstant.GraphType.Volume.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                    objCanvasInfo = this.setUpCanvas((ResultList), WPFChartConstants.ChartTypes.Volume, MyConstant.GraphIntervalType.None.ToString(), true);
                else objCanvasInfo = this.setUpCanvas((ResultList), WPFChartConstants.ChartTypes.None, MyConstant.GraphIntervalType.None.ToString(), true);

                this.overlayItem(objCanvasInfo);
                objCanvasInfo.graphBackground = System.Windows.Media.Brushes.White;
                objCanvasInfo.chartBackground = System.Windows.Media.Brushes.White;
                objCanvasInfo.isFloatingCanvas = false;
                Brush bWhite = System.Windows.Media.Brushes.White;
                Brush bBlack = System.Windows.Media.Brushes.Black;
                Brush bGray = System.Windows.Media.Brushes.Gray;
                // The background list gets three brushes, added in the order white, black, gray.
                objCanvasInfo.canvasBackground.Add(bWhite);
                objCanvasInfo.canvasBackground.Add(bBlack);
                objCanvasInfo.canvasBackground.Add(bGray);
                objCanvasInfo.ConnectedIndicator = ResultList;
                objCanvasInfo.isChart = true;
                objCanvasInfo.isStudy = true;
                objCanvasInfo.canvasType = GetCanvasType();
                // Every study canvas added here is given canvas number 1, and ModifyStudy uses
                // that number to index the dialog's position buttons.
                objCanvasInfo.iCanvasNumber = 1;
                // The right margin scale becomes the drawing area, and it is added as a visual
                // child of this control so it can render.
                objCanvasInfo.DrawArea = objCanvasInfo.rightMarginScale;
                objCanvasInfo.rightMarginScale.Visibility = Visibility.Visible;
                this.AddVisualChild(objCanvasInfo.rightMarginScale);
                // The canvas and the study are registered under the same key; ModifyStudy and
                // ApplyChanges look a study up through its canvas's ConnectedIndicator.
                this.DicCanvasCollection.Add((ResultList), (objCanvasInfo));
                this.DicStudies.Add((ResultList), obj);

                // A full redraw lays out the new canvas and draws the study with the rest of the
                // chart.
                ReDrawAll(true, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }
        /// <summary>
        /// Recomputes objSelectedStudy from the current chart items and then updates its layout.
        /// When isRedraw is false, a Volume study gets a single new point, and any other study only
        /// has its category axis reset. When isRedraw is true, a study with result data has its
        /// data arranged again, and one without result data has its category axis reset. Nothing
        /// happens when chartData is null or has no items.
        /// </summary>
        private void ApplyChanges(IStudy objSelectedStudy, bool isRedraw)
        {
            Dictionary<string, List<ResultData>> indicators = null;
            try
            {

                List<cCanvasInfo> chartItemCollection = this.DicCanvasCollection.Values.ToList();
                if (chartItemCollection == null) return;
                if (this.chartData != null)
                {
                    if (this.chartData.Items.Count > 0)
                    {
                        bool isTag = objSelectedStudy.HasAnyData();
                        // The study is refreshed before either branch runs, so both branches work
                        // on data computed from the latest chartData.Items.
                        objSelectedStudy.Refresh(this.chartData.Items);
                        if (isRedraw == false)
                        {
                            // StudyName is compared to "Volume" exactly, with case counted, unlike
                            // the case-insensitive checks in ModifyStudy and AddStudy.
                            if (objSelectedStudy.StudyName == MyConstant.GraphType.Volume.ToString())
                            {
                                GraphDataItem lastItem = objSelectedStudy.Data.Last();
                                // The new point's index follows the last stored one. For example,
                                // if the last ResultData has index 41, a point with index 42 is
                                // added, holding the last data item's Quantity. Last() throws on
                                // an empty list, and the catch logs it.
                                int srNo = objSelectedStudy.ResultData[objSelectedStudy.StudyName].Last().Index + 1;
                                objSelectedStudy.ResultData[objSelectedStudy.StudyName].Add(new ResultData(srNo, objSelectedStudy.StudyName, lastItem.Quantity));
                            }
                            else
                            {
                                objSelectedStudy.ResetCategoryAxis();
                            }
                        }
                        else if (isRedraw == true)
                        {
                            if (objSelectedStudy.HasResultData())
                            {
                                var data = false;
                                try
                                {
                                    indicators = objSelectedStudy.ResultData;
                                    // ResultData is locked while the data is rearranged. The
                                    // lockTaken flag ensures Exit runs only when Enter actually
                                    // took the lock.
                                    Monitor.Enter(indicators, ref data);
                                    objSelectedStudy.ArrangeData(isRedraw);
                                }
                                finally
                                {
                                    if (data)
                                    {
                                        Monitor.Exit(indicators);
                                    }

                                }
                            }
                            else
                            {
                                objSelectedStudy.ResetCategoryAxis();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }
        /// <summary>
        /// Shows the style object for the selected plot in the plot property grid. The plot names
        /// come from ModifyStudy. A name containing "Sar" looks up the Sar entry in
        /// DicMacdStudyStyles, and any other name uses the text after the first dot as the key into
        /// DicStudyStyles. For example, "RSI.RSI" gives the key "RSI".
        /// </summary>
        void lbPlots_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Only the first newly selected item is read, since the list box selects one plot
                // at a time.
                String strSelectedPlotName = e.AddedItems[0].ToString();

                if (strSelectedPlotName.Contains(MyConstant.GraphType.Sar.ToString()))
                {
                    customIndicator.propGrdPlotDetails.SelectedObject = objStudyInfo.DicMacdStudyStyles[MyConstant.GraphType.Sar.ToString()];
                }
                else
                {
                    customIndicator.propGrdPlotDetails.SelectedObject = objStudyInfo.DicStudyStyles[strSelectedPlotName.Split('.')[1]];
                }
                customIndicator.propGrdPlotDetails.Refresh();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Raises the shortcut event with the back-shortcut key for this chart type and control
        /// name, and then moves keyboard focus to the first canvas's right margin scale. First()
        /// throws if no canvas is registered, and the catch logs it.
        /// </summary>
        void btnZoom_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnShortCutKeyPressEvent != null)
                {
                    OnShortCutKeyPressEvent(this.oChartType.ToString(), Name, MyConstant.k.shortcut_back4);
                }

                var x = DicCanvasCollection.First();
                bool z = x.Value.rightMarginScale.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        public void mnuResetXZoom_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        public void mnuResetYZoom_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Resets the axes and then recomputes EndSrNo as a percentage of the current range, using
        /// actualFactor converted to an integer. For example, with StartSrNo 100, EndSrNo 300 and a
        /// factor of 50, EndSrNo becomes 200 * 50 / 100 = 100. The product is computed before the
        /// division, so the integer result is not truncated early.
        /// </summary>
        public void mnuReset_MouseUp(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                resetAxis();
                chartData.EndSrNo = (chartData.EndSrNo - chartData.StartSrNo) * Convert.ToInt32(actualFactor) / 100;

                ReDrawAll(false, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Changes the visible range of chartData through its ZoomOut method and redraws. The
        /// returned flag is not checked, so the chart is redrawn even when the range did not
        /// change.
        /// </summary>
        public void mnuZoomIn_MouseUp(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                bool changed = this.chartData.ZoomOut();
                ReDrawAll(false, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Changes the visible range of chartData through its ZoomIn method and redraws, whatever
        /// flag the call returns.
        /// </summary>
        public void mnuZoomOut_MouseUp(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                bool changed = this.chartData.ZoomIn();
                ReDrawAll(false, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }



        public void mnuZoomBox_MouseUp(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                // The zoom tool replaces the crosshair cursor. mnuIndicator together with the visible
                // overlay grid starts box-zoom selection.
                if (this.oCursorType == WPFChartConstants.CursorTypes.Crosshair)
                    this.oCursorType = WPFChartConstants.CursorTypes.Default;

                // The cursor is set to whatever RaiseCustomEvent returns for the Zoom tool.
                setCursorType(this.RaiseCustomEvent(WPFChartConstants.ToolTypes.Zoom));
                this.mnuIndicator = true;

                this.grid_RectangleZoom.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }



        /// <summary>
        /// Both X-scale handlers call incrementX or decrementX with a null sender and null
        /// arguments, so those methods must not rely on them.
        /// </summary>
        public void mnuIncreaseX_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {


                this.incrementX(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        public void mnuDecreaseX_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {

                this.decrementX(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }



        /// <summary>
        /// Exposes the position recorded when a resize starts, and is backed by resizeStartPoint.
        /// </summary>
        public Point prevWndLocation
        {
            get { return resizeStartPoint; }
            set { resizeStartPoint = value; }
        }

        /// <summary>
        /// Exposes the size recorded when a resize starts, and is backed by resizeStartSize.
        /// </summary>
        public Size prevWndSize
        {
            get { return resizeStartSize; }
            set { resizeStartSize = value; }
        }

        /// <summary>
        /// Switches the parent window between maximized and normal state, based on its IsMaximized
        /// value, and then gives focus back to this control. Nothing happens when there is no
        /// parent window.
        /// </summary>
        public void MinimizeMaximizeToolWindow(double ribbonHeight)
        {
            try
            {
                if (this.ParentWindow == null)
                {
                    return;
                }

                bool isParentMaximized = this.ParentWindow.IsMaximized;
                if (!isParentMaximized)
                {
                    this.ParentWindow.WindowState = WindowState.Maximized;
                }
                else
                {
                    this.ParentWindow.WindowState = WindowState.Normal;
                }
                this.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }

        }

        /// <summary>
        /// For a chart type that is not intraday, this opens the custom start-date dialog. Its
        /// lower date limit comes from MyCommon with the value 30, and its upper limit is derived
        /// from the exchange time minus one day. For an intraday chart type it loads the intraday
        /// data instead.
        /// </summary>
        public void mnuCustomInterval_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                if (!ES.isIntra(this.chartData.ChartType))
                {
                    // Only one dialog at a time: customInterval is cleared in objCustomInterval_Closed, so a
                    // second click focuses the open dialog.
                    if (customInterval == null)
                    {

                        customInterval = new CustomInterval();

                        customInterval.StartDate.MinValue = MyCommon.GetDateFromString(this.chartData.ChartType, 30);
                        customInterval.StartDate.MaxValue = MyCommon.GetDateFromString(this.chartData.ChartType, Convert.ToInt32(MarketData.ExchangeSlaveTime.AddDays(-1).ToString("dd-MM-yyyy")));
                        customInterval.btnSetIntervalOK.Click += new RoutedEventHandler(btnSetIntervalOK_Click);
                        customInterval.Closed += new EventHandler(objCustomInterval_Closed);
                        // The default start date is built by MyCommon from the value 3, and then
                        // read back into a DateTime with the format yyyyMMdd.
                        string s = MyCommon.GetDateStringFromDate(this.chartData.ChartType, 3).ToString();
                        customInterval.StartDate.DateTime = MyCommon.GetDateFromString(s, "yyyyMMdd");
                        customInterval.ShowDialog();
                    }
                    else
                        customInterval.Focus();

                }
                else
                    LoadIntraday();


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Clearing the field lets the next menu click create a fresh dialog.
        /// </summary>
        void objCustomInterval_Closed(object sender, EventArgs e)
        {
            try
            {
                customInterval = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Turns the chosen start date into a yyyyMMdd number. The year, the two-digit month and
        /// the two-digit day are joined, so month 3 and day 5 become "03" and "05". It then counts
        /// the trading days up to ChartDataInfo.EndDate and accepts the range only if the count is
        /// between 1 and 30.
        /// </summary>
        void btnSetIntervalOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime sdate = customInterval.StartDate.DateTime;
                ChartDataInfo.StartDate = Convert.ToInt64(sdate.Date.Year.ToString() + sdate.Date.Month.ToString("00")
                    + sdate.Date.Day.ToString("00"));

                ChartDataInfo.CompanyCode = UtilityFunctions.Intraday_Type(this.chartData.ChartType, 1);

                // The day count is the holiday count plus one. For example, a result of 4 gives 5
                // days, which is accepted, while a result of 30 gives 31 days, which falls through
                // to the message box.
                int days = CommonDataAccess.GetHolidayCount(ChartDataInfo.StartDate, ChartDataInfo.EndDate, this.chartData.ChartType) + 1;

                if (days <= 30)
                    if (days >= 1)
                    {
                        isCustomDaysChart = true; isFiveDaysChart = false;
                        SetDaysText(days.ToString());

                        ReDrawAll();

                        // The CB item is checked and the Z header shows "Custom Interval", so the
                        // menu reflects that a custom range is active.
                        this.CB.IsChecked = true;
                        this.Z.Header = "Custom Interval";
                        SetSize();

                        // Closing the dialog raises Closed, which sets customInterval to null; return so that
                        // the error message is skipped.
                        customInterval.Close();
                        return;
                    }

                CustomMessageBox.CustomMessageBox.MessageBoxResult result = TradeTigerMessageBox.Show("Invalid Date!! There is No Data!!", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Sets up an intraday view covering day days for a chart type that is not intraday. It
        /// stores the intraday code and the start date in ChartDataInfo, updates the days text,
        /// sets the flags and redraws. For an intraday chart type it only loads the intraday data,
        /// and the flags are left unchanged.
        /// </summary>
        public void SetIntraday(int day)
        {
            try
            {
                if (!ES.isIntra(this.chartData.ChartType))
                {
                    ChartDataInfo.CompanyCode = UtilityFunctions.Intraday_Type(this.chartData.ChartType, 1);
                    ChartDataInfo.StartDate = MyCommon.GetDateStringFromDate(this.chartData.ChartType, day);

                    SetDaysText(day.ToString());

                    // The two flags are kept exclusive. A count of 5 marks the five-day view, and
                    // any other count, such as 10, marks a custom-day view.
                    if (day == 5)
                    {
                        isCustomDaysChart = false; isFiveDaysChart = true;
                    }
                    else
                    {
                        isCustomDaysChart = true; isFiveDaysChart = false;
                    }

                    ReDrawAll();
                }
                else
                    LoadIntraday();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// The flag is set before the call. For an intraday chart type SetIntraday does not touch
        /// the flags, so this assignment is the only one made in that case.
        /// </summary>
        private void mnuFiveDay_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                isFiveDaysChart = true;
                SetIntraday(5);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Forwards key to listeners of the shortcut event, together with this chart's type and
        /// control name. Nothing happens when no listener is attached.
        /// </summary>
        void RaiseKeyPress(string key)
        {
            try
            {
                if (OnShortCutKeyPressEvent != null)
                {
                    OnShortCutKeyPressEvent(this.oChartType.ToString(), Name, key);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }
        /// <summary>
        /// The menu item's Tag holds the day count as text. For example, a Tag of "10" calls
        /// SetIntraday(10), which gives a custom-day view. A sender that is not a MenuItem, or a
        /// Tag that is not a number, throws, and the catch logs it.
        /// </summary>
        public void miSbIntradayIntervals_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                SetIntraday(Convert.ToInt32((sender as System.Windows.Controls.MenuItem).Tag.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }
    }


}
