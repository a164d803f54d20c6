/*
 * Adds technical studies to the chart and lets the user edit an existing one. A public AddStudyXxx
 * call creates a study of one type and passes it to studyCanvasManipulation, which checks the
 * stock selection and the study limit, runs the study and hands it to AddStudy. AddStudy gives the
 * study either its own canvas or an overlay on a parent canvas, sets its line colours and
 * registers it in _chartGrid and DicStudies under its caption text. The modify dialog's OK handler
 * stores the edited settings in DicModStudyInfoCollection, rebuilds and reruns the study when its
 * colours differ from the stored ones, then repaints the canvases.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.WpfChart.Tools;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer : UserControl
    {
        /// <summary>
        /// Builds the canvas for an already executed study, registers it under its caption text and
        /// refreshes the layout. If a study of the same StudyType is already present, it asks
        /// whether to remove the new one. Any exception is reported through the system error event
        /// and is not rethrown.
        /// </summary>
        private void AddStudy(IStudy study, WPFChartConstants.ChartTypes chartType)
        {
            try
            {
                // The caption text is the key for both _chartGrid and DicStudies, so later lookups
                // depend on it.
                string captionText = GetCaptionText(study);

                #region ADD THE VolStudy
                // The canvas info is always built for the daily interval, whatever interval the
                // chart shows.
                cCanvasInfo CanvasInfo = Helper.GetCanvasInfo(captionText, chartType, Convert.ToInt32(MyConstant.GraphIntervalType.Daily), true);
                // An overlay draws on its parent's canvas. It copies the parent's position and
                // chart count, and its own canvas is collapsed so only the host canvas is visible.
                if (study.DisplayType == Constants.DisplayType.Overlay)
                {
                    // The connected indicator comes from the first _chartGrid entry. This throws
                    // when the grid is empty, and the outer catch then reports it. For an overlay
                    // this key is not captionText.
                    CanvasInfo.ConnectedIndicator = _chartGrid[_chartGrid.Keys.First()].ConnectedIndicator;
                    CanvasInfo.CandleCanvasPosition = _chartGrid[CanvasInfo.ParentCanvasKey].CandleCanvasPosition;
                    CanvasInfo.NoOfCharts = _chartGrid[CanvasInfo.ParentCanvasKey].NoOfCharts;
                    CanvasInfo.IsOwnCanvas = false;
                    CanvasInfo.IsVisibilityEnabled = true;
                    CanvasInfo.HostCanvas = _chartGrid[CanvasInfo.ParentCanvasKey].UserControlCanvas;
                    CanvasInfo.UserControlCanvas.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // A study on its own canvas is its own connected indicator, hosts itself and
                    // takes the next free vertical position as a single chart.
                    CanvasInfo.ConnectedIndicator = captionText;
                    CanvasInfo.IsOwnCanvas = true;
                    CanvasInfo.IsVisibilityEnabled = true;
                    CanvasInfo.CandleCanvasPosition = GetNextCanvasPosition();
                    CanvasInfo.NoOfCharts = 1;
                    CanvasInfo.HostCanvas = CanvasInfo.UserControlCanvas;
                    CanvasInfo.UserControlCanvas.Visibility = Visibility.Visible;
                }

                // Space is adjusted before IsBusy is cleared, so the canvas is not marked ready
                // while its size is still being changed.
                AdjustChartSpace(CanvasInfo);
                CanvasInfo.IsBusy = false;
                #endregion


                #region  ADD THE Secondary IStudy
                // These four brushes are the default palette. Each new study gets exactly four
                // colours here, although the modify dialog can later replace them.
                Brush InstStudyForeGround = Brushes.Red;
                Brush InstStudyLine1Color = Brushes.Aqua;
                Brush InstStudyLine2Color = Brushes.DarkSeaGreen;
                Brush InstStudySignalLineColor = Brushes.RoyalBlue;
                // studyColor is read by index, one colour per study line. Bollinger bands swap
                // the first two entries so the first band line is aqua and the second is red.
                // Every other study starts with red.
                if (study.Study == Constants.StudyType.BollingerBand)
                {
                    CanvasInfo.studyColor.Add(InstStudyLine1Color);
                    CanvasInfo.studyColor.Add(InstStudyForeGround);
                    CanvasInfo.studyColor.Add(InstStudyLine2Color);
                    CanvasInfo.studyColor.Add(InstStudySignalLineColor);
                }
                else
                {
                    CanvasInfo.studyColor.Add(InstStudyForeGround);
                    CanvasInfo.studyColor.Add(InstStudyLine1Color);
                    CanvasInfo.studyColor.Add(InstStudyLine2Color);
                    CanvasInfo.studyColor.Add(InstStudySignalLineColor);
                }
                // The canvas is added to the visual tree before its info is registered and before
                // the layout pass in Check_CurrentLayout reads the grid.
                AddCanvasToChart(CanvasInfo.UserControlCanvas);
                Helper.AddCanvasInfoToList(_chartGrid, captionText, CanvasInfo);
                DicStudies[captionText] = study;
                this.Check_CurrentLayout(true, false);
                // The new study is already in DicStudies at this point, so a count above 1 means
                // another study of the same type existed before it. For example, adding a second
                // RSI gives a count of 2, and the question is shown.
                var lstSameStudies = DicStudies.Values.Where(p => p.Study == study.Study).ToList();
                if (lstSameStudies.ToList().Count > 1)
                {
                    if (ExceptionMessage.ShowMessage(Message.CurrentStudyAlreadyExist, Message.DontDisplayCurrentStudy, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        // Answering Yes removes the study again, using CanvasInfo.ConnectedIndicator
                        // as the key. Answering No keeps both.
                        this.RemoveStudy(CanvasInfo.ConnectedIndicator);
                    }
                }
                #endregion
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// Runs the pipeline shared by every AddStudyXxx method: eligibility check, ticker
        /// assignment, Initialize, Execute, then AddStudy. Tickers are set before Initialize. If
        /// Initialize returns false, the study is dropped without any message.
        /// </summary>
        private void studyCanvasManipulation(IStudy study, WPFChartConstants.ChartTypes chartType)
        {
            try
            {
                // An ineligible user gets a message only when the study limit is reached. An empty
                // stock selection returns silently.
                if (!IsUserEligibleToAddStudy())
                {
                    return;
                }
                // The selected stocks are read from the current chart format indicator and copied
                // into a list owned by the study.
                var lstStockSelection = StockSelectionHelper.GetStocks(this.WpfChartFormatIndicator);
                study.Tickers = lstStockSelection.ToList();
                if (study.Initialize())
                {
                    study.Execute();
                    this.AddStudy(study, chartType);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// Decides whether one more study may be added. It returns false for an empty stock
        /// selection, when eight or more studies already exist, or if an exception occurs.
        /// </summary>
        private bool IsUserEligibleToAddStudy()
        {
            try
            {
                if (StockSelectionHelper.GetStocks(this.WpfChartFormatIndicator).ToList().Count < 1)
                {
                    return false;
                }

                // The check runs before the new study is added, so at most eight studies can
                // exist. With seven present the add goes ahead and makes eight, and the next
                // attempt is refused.
                if (DicStudies.Count >= 8)
                {
                    // The result of the OK-only message box is not used.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = ExceptionMessage.ShowMessage(Message.NoMoreStudy, Message.CurrentNoOfchartText, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
                return false;
            }
        }

        /// <summary>
        /// This is the only study added as a bar chart. Every other AddStudyXxx method below passes
        /// LineChart.
        /// </summary>
        public void AddStudyMACDHistogram()
        {
            try
            {
                IStudy macdHist = Study.CreateInstance(Constants.StudyType.MACDHistogram);
                studyCanvasManipulation(macdHist, WPFChartConstants.ChartTypes.BarChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// Each of these public entry points differs only in the StudyType passed to the factory.
        /// All the shared work happens in studyCanvasManipulation.
        /// </summary>
        public void AddStudyRSI()
        {
            try
            {
                IStudy RSI = Study.CreateInstance(Constants.StudyType.RSI);
                studyCanvasManipulation(RSI, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyMACD()
        {
            try
            {
                IStudy MACD = Study.CreateInstance(Constants.StudyType.MACD);
                studyCanvasManipulation(MACD, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyMAvg()
        {
            try
            {
                IStudy MAverage = Study.CreateInstance(Constants.StudyType.MovingAverage);
                studyCanvasManipulation(MAverage, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// Bollinger bands get the swapped colour order that AddStudy applies to this StudyType.
        /// </summary>
        public void AddStudyBolBand()
        {
            try
            {
                IStudy bolBand = Study.CreateInstance(Constants.StudyType.BollingerBand);
                studyCanvasManipulation(bolBand, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudySTOC()
        {
            try
            {
                IStudy STOC = Study.CreateInstance(Constants.StudyType.StochasticStudy);
                studyCanvasManipulation(STOC, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyKST()
        {
            try
            {
                IStudy KST = Study.CreateInstance(Constants.StudyType.KSTStudy);
                studyCanvasManipulation(KST, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyROC()
        {
            try
            {
                IStudy ROC = Study.CreateInstance(Constants.StudyType.ROC);
                studyCanvasManipulation(ROC, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// The local variable here is named ROC but holds a CCI study.
        /// </summary>
        public void AddStudyCCI()
        {
            try
            {
                IStudy ROC = Study.CreateInstance(Constants.StudyType.CCI);
                studyCanvasManipulation(ROC, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyPSAR()
        {
            try
            {
                IStudy PSAR = Study.CreateInstance(Constants.StudyType.PSAR);
                studyCanvasManipulation(PSAR, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyADX()
        {
            try
            {
                IStudy ADX = Study.CreateInstance(Constants.StudyType.ADX);
                studyCanvasManipulation(ADX, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyATR()
        {
            try
            {
                IStudy ATR = Study.CreateInstance(Constants.StudyType.ATR);
                studyCanvasManipulation(ATR, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// The double moving average is separate from MovingAverage and uses its own StudyType.
        /// </summary>
        public void AddStudyMovingAverageDouble()
        {
            try
            {
                IStudy MAVGDoub = Study.CreateInstance(Constants.StudyType.MovingAverageDouble);
                studyCanvasManipulation(MAVGDoub, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyABI()
        {
            try
            {
                IStudy ABI = Study.CreateInstance(Constants.StudyType.ABI);
                studyCanvasManipulation(ABI, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        public void AddStudyMassIndex()
        {
            try
            {
                IStudy Mass_IND = Study.CreateInstance(Constants.StudyType.MassIndex);
                studyCanvasManipulation(Mass_IND, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// Like the others, this draws on a line chart and goes through the same eligibility and
        /// execution path.
        /// </summary>
        public void AddStudyOBV()
        {
            try
            {
                IStudy OnBalVol = Study.CreateInstance(Constants.StudyType.OnBalanceVolume);
                studyCanvasManipulation(OnBalVol, WPFChartConstants.ChartTypes.LineChart);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// Compares the canvas's current colours with the colours stored for its connected
        /// indicator. Any difference returns true, which makes the OK handler rebuild and rerun the
        /// study. Exceptions are reported and give false, so nothing is rebuilt.
        /// </summary>
        private bool IsStudyPropertiesChanged(cCanvasInfo cci)
        {
            try
            {
                if (DicStudies[cci.ConnectedIndicator].StudyName != DicStudies[cci.ConnectedIndicator].StudyName)
                {
                    return true;
                }

                // MACD is recognised only when the connected indicator key equals "MACD", ignoring
                // case. Every other key takes the line-colour comparison.
                if (string.Equals(cci.ConnectedIndicator, "MACD", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (KeyValuePair<string, MacdStudyStyles> macdstudyStyles in DicModStudyInfoCollection[cci.ConnectedIndicator].DicMacdStudyStyles)
                    {
                        // Both the histogram colour and the MACD line colour are compared against
                        // studyColor[0]. The check is true unless both equal that first
                        // colour.
                        if (
                            (!cci.studyColor[0].Equals(ConvertFromHexadecimal(macdstudyStyles.Value.historgramUpColor))) ||
                            (!cci.studyColor[0].Equals(ConvertFromHexadecimal(macdstudyStyles.Value.MacdLineColor)))
                            )
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // For other studies, the style entries are paired with studyColor by position,
                    // in dictionary enumeration order. If there are more style entries than
                    // colours, the indexer throws, and the catch turns that into false.
                    int count = 0;
                    foreach (KeyValuePair<string, StudyStyles> studyStyles in DicModStudyInfoCollection[cci.ConnectedIndicator].DicStudyStyles)
                    {
                        // The first mismatch returns at once. For example, if colour 0 matches and
                        // colour 1 differs, the result is true after two comparisons.
                        if ((!cci.studyColor[count].Equals(ConvertFromHexadecimal(studyStyles.Value.LineColor))))
                        {
                            return true;
                        }
                        count++;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }

            return false;
        }

        /// <summary>
        /// Applies the settings from the modify dialog to the study whose cCanvasInfo is held in
        /// the dialog's Tag. The settings are always saved. The study is rebuilt, recoloured and
        /// repainted only when IsStudyPropertiesChanged reports a difference.
        /// </summary>
        public void btnModifyStudyOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var cci = (cCanvasInfo)customIndicator.Tag;
                // The stored settings are the result of Clone, not objStudyInfo itself. The
                // comparison that follows reads from this stored copy.
                DicModStudyInfoCollection[cci.ConnectedIndicator] = (cStudyInfo)objStudyInfo.Clone();
                Constants.CloseWindow(customIndicator);
                // The dialog is already closed here. If nothing changed, customIndicator keeps its
                // reference, because it is cleared only inside this branch.
                if (IsStudyPropertiesChanged(cci))
                {
                    // A new study instance replaces the old one under the same key, built from the
                    // stored type and parameters. The result of Initialize is not checked before
                    // Execute.
                    DicStudies[cci.ConnectedIndicator] = StudyHelper.CreateStudy(DicModStudyInfoCollection[cci.ConnectedIndicator].Study.StudyType);
                    DicStudies[cci.ConnectedIndicator].Parameter = DicModStudyInfoCollection[cci.ConnectedIndicator].Study.Parameters;
                    DicStudies[cci.ConnectedIndicator].Initialize();
                    DicStudies[cci.ConnectedIndicator].Tickers = StockSelectionHelper.GetStocks(this.WpfChartFormatIndicator).ToList();
                    DicStudies[cci.ConnectedIndicator].Execute();
                    // The colours are rebuilt from the stored styles, so studyColor ends up in the
                    // same order that IsStudyPropertiesChanged compares.
                    cci.studyColor.Clear();

                    if (string.Equals(cci.ConnectedIndicator, "MACD", StringComparison.OrdinalIgnoreCase))
                    {
                        // Each MACD style entry adds two colours, histogram then line.
                        // HistogramColor and MacdLineColor are left holding the values from the
                        // last entry enumerated.
                        foreach (KeyValuePair<string, MacdStudyStyles> macdstudyStyles in DicModStudyInfoCollection[cci.ConnectedIndicator].DicMacdStudyStyles)
                        {
                            cci.studyColor.Add(ConvertFromHexadecimal(macdstudyStyles.Value.historgramUpColor));
                            cci.studyColor.Add(ConvertFromHexadecimal(macdstudyStyles.Value.MacdLineColor));
                            cci.HistogramColor = ConvertFromHexadecimal(macdstudyStyles.Value.historgramUpColor);
                            cci.MacdLineColor = ConvertFromHexadecimal(macdstudyStyles.Value.MacdLineColor);
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<string, StudyStyles> studyStyles in DicModStudyInfoCollection[cci.ConnectedIndicator].DicStudyStyles)
                        {
                            cci.studyColor.Add(ConvertFromHexadecimal(studyStyles.Value.LineColor));
                        }
                    }
                    // Styles are applied only after studyColor holds the new colours.
                    this.SetStudyStyles(cci);
                    #region Paint Changed Study Unchanged Study region
                    if (cci.IsVisibilityEnabled)
                    {
                        // The checked position button's index selects the target caption panel. If
                        // no button is checked, First throws, the catch reports it, and the
                        // repaint and layout refresh are skipped.
                        int DictionaryPosition = customIndicator.lstPositionBtns.Where(p => p.IsChecked == true).Select(p => customIndicator.lstPositionBtns.IndexOf(p)).First();
                        // An overlay position maps to the caption panel one index lower than the
                        // button, because the panels and buttons are offset by one for overlays.
                        // The first child's Tag of that panel holds the target cCanvasInfo.
                        if (Setting.IsOverlay((customIndicator.lstPositionBtns[DictionaryPosition].Content as TextBlock).Text))
                        {
                            cCanvasInfo CanvasInfo = (cCanvasInfo)((StackPanel)DicCaptionStackPanel[DictionaryPosition - 1].Children[0]).Tag;
                            OverLayWithFirstCanvas(cci, CanvasInfo);
                        }
                        else
                        {
                            cCanvasInfo CanvasInfo = (cCanvasInfo)((StackPanel)DicCaptionStackPanel[DictionaryPosition].Children[0]).Tag;
                            // The paint direction radio button decides whether the canvases after
                            // the target are repainted from the top or from the bottom.
                            if (customIndicator.rdoPaintFromUp.IsChecked == true)
                            {
                                PaintRemainingCanvasFromUp(cci, CanvasInfo);
                            }
                            else
                            {
                                PaintRemainingCanvasFromBelow(cci, CanvasInfo);
                            }
                        }
                    }
                    #endregion

                    // The dialog reference is cleared before the layout is refreshed, so the next
                    // modify action starts from a new dialog.
                    customIndicator = null;
                    Check_CurrentLayout(true, false);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }

        /// <summary>
        /// Closes the modify dialog without storing anything, so the study and its colours stay as
        /// they were.
        /// </summary>
        private void btnModifyStudyCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.CloseWindow(customIndicator);
                customIndicator = null;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.InvokeSystemErrorEvent(this, exception);
            }
        }
    }
}
