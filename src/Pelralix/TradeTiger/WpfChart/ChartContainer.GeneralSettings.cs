/*
 * Applies chart colours and visibility flags to canvas info objects, shows or hides the top panel
 * and the two vertical axis canvases, and resizes the centre panels to fill or give back the
 * space. It also handles side actions such as the tick listing, the data window, CSV loading and
 * scrip drag and drop. Scrolling goes through MoveRight and MoveLeft, which only shift the indices
 * in chartData (iRightBar, intCurrentTick, NoTicksAddedAfterLastTick) against the tick count of
 * Model.TickData. MoveChartRight and MoveChartLeft then call DrawChart only when a shift was
 * reported. State kept across calls includes tickListing, dataWindowFloating and
 * lstCrossHairLines, and most methods log exceptions through GeneralEvents.Reference.LogError
 * instead of passing them to the caller.
 */
#region References

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using System.Reflection;

#endregion

namespace Pelralix.TradeTiger.WpfChart
{
    
    public partial class ChartContainer 
    {
        #region Locals

        /// <summary>
        /// Sets fonts for the top panel, then the left axis, then the right axis. Because the three
        /// calls share one try block, an exception in one skips the calls after it.
        /// </summary>
        private void SetFontForAll()
        {
            try
            {
                SetFontForTopPanel();
                SetFontForLeftVerticalAxis();
                SetFontForRightVerticalAxis();
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Applies the general chart colours to the canvases and to the given canvas info
        /// </summary>
        private void ApplyGeneralChartSettings(cCanvasInfo ocCanvasInfo)
        {
            // The main canvas, cnvsTop and fa all get the same brush object, a single Clone shared
            // by the three through the chained assignment. cnvsLeft and cnvsRight share the brush
            // GetBrush returns, not that clone. Any other canvas gets a transparent background.
            // The remaining brushes and the crosshair and grid visibility are copied onto the
            // canvas info the same way for both kinds. A false flag maps to Hidden, which keeps
            // layout space, not Collapsed.
            try
            {
                if (!ocCanvasInfo.IsMainCanvas)
                {
                    ocCanvasInfo.ChartCanvas.Background = Brushes.Transparent;
                }
                else
                {
                    ocCanvasInfo.ChartCanvas.Background = cnvsTop.Background = fa.Background = GetBrush(this.BGColorOfBorderAndTopPanel).Clone();
                    cnvsLeft.Background = cnvsRight.Background = GetBrush(this.BGColorOfBorderAndTopPanel);
                }

                ocCanvasInfo.CrossHairLinesBrush = GetBrush(this.FGColorOfCrossHairLines);
                ocCanvasInfo.ChartAxesBrush = GetBrush(this.FGColorOfChartAxes);
                ocCanvasInfo.GridColor = GetBrush(this.GridLinesColor);
                ocCanvasInfo.CrossHairVisibility = this.IsCrossHairDisplayed ? Visibility.Visible : Visibility.Hidden;
                ocCanvasInfo.GridLinesVisibility = this.IsGridLinesDisplayed ? Visibility.Visible : Visibility.Hidden;
                ocCanvasInfo.CrossHairLabelsBrush = GetBrush(this.BGColorOfCrossHairLabels);
                ocCanvasInfo.FloatingLabelsBrush = GetBrush(this.BGColorOfFloatingLabels);
                ocCanvasInfo.LabelsBgColor = GetBrush(this.BGColorOfLabelsOnChartAxis);
                ocCanvasInfo.ocTitleLine.Background = GetBrush(this.BGColorOfTitleLines);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }


        /// <summary>
        /// To Add Or Remove Top Panel elements like Exchange,Script,Last Packet and Trade time
        /// </summary>
        private void ToAddOrRemoveTopPanelElements(bool tol_)
        {
            // With tol_ false the top canvas is collapsed and its height is handed to spCenter.
            // With true it is shown and the height is taken back, and grdCenter is then matched to
            // spCenter. The visibility checks make a repeated call with the same flag do nothing,
            // so the height is never added or subtracted twice. Example: spCenter 400 and cnvsTop
            // 30 give 430 on hide, and a later show returns it to 400.
            try
            {
                if (!tol_)
                {
                    if (cnvsTop.Visibility == Visibility.Visible)
                    {
                        cnvsTop.Visibility = Visibility.Collapsed;
                        spCenter.Height = spCenter.Height + cnvsTop.Height;
                        grdCenter.Height = spCenter.Height;
                    }
                }
                else
                {
                    if (cnvsTop.Visibility == Visibility.Collapsed)
                    {
                        cnvsTop.Visibility = Visibility.Visible;
                        spCenter.Height = spCenter.Height - cnvsTop.Height;
                        grdCenter.Height = spCenter.Height;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }



        /// <summary>
        /// Assigns fixed default colours, thicknesses, line styles and flags to the chart
        /// properties. ApplyGeneralChartSettings reads several of these (crosshair, axes, grid,
        /// label and title-line colours and the two display flags) and copies them onto a canvas
        /// info.
        /// </summary>
        public void DefaultGeneralChartSettings()
        {
            try
            {
                this.FGColorOfCrossHairLines = Brushes.Gray;
                this.WidthOfBorder = 10;
                this.StrokeThicknessOfChartAxes = 0.01f;
                this.StrokeThicknessForTitleLineLines = 0.01f;
                this.LineStyleOfVerticalCrossHairLine = WPFChartConstants.lineStyle.Solid;
                this.LineStyleOfHorizontalHairLine = WPFChartConstants.lineStyle.Solid;
                this.FGColorOfChartAxes = Brushes.DarkGray;
                this.GridLinesColor = Brushes.DarkGray;
                this.FGColorOfCrossHairLabels = Brushes.Navy;
                this.BGColorOfCrossHairLabels = Brushes.Azure;
                this.FGColorOfFloatingLabels = Brushes.DarkGray;
                this.BGColorOfFloatingLabels = Brushes.Azure;
                this.BGColorOfLabelsOnChartAxis = Brushes.Azure;
                this.FGColorOfLabelsOnChartAxis = Brushes.Blue;
                this.BGColorOfTitleLines = Brushes.White;
                this.FGColorOfTitleLinesText = Brushes.Black;
                this.BGColorOfChartArea = Brushes.Beige;
                this.IsShadowingEffectForTitleLineLabelDisplayed = false;
                this.IsCrossHairDisplayed = true;
                this.IsGridLinesDisplayed = true;
                this.BGColorOfBorderAndTopPanel = Brushes.DarkGray;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Add/ remove axis if all children are collapsed/ visible
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="canvasInfo"></param>
        /// <param name="flag">flag = false remove, true = add</param>
        public void AddRemoveVerticalAxis(Canvas canvas, cCanvasInfo canvasInfo, bool flag)
        {
            // Hiding first collapses the text blocks and hair lines that this canvas info owns on
            // the matching side. A canvas other than cnvsLeft or cnvsRight skips that step but
            // still goes through the count and resize below.
            try
            {
                if (!flag)
                {
                    if (canvas == cnvsLeft)
                    {
                        Action<TextBlock> fn1 = (oTxtBlk) => oTxtBlk.Visibility = Visibility.Collapsed;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstLeftVerticalAxisTextBlocks, fn1);
                        
                        Action<Line> fn2 = (oLine) => oLine.Visibility = Visibility.Collapsed;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstLeftVerticalAxisHairLines, fn2); 
                    }
                    else if (canvas == cnvsRight)
                    {
                        Action<TextBlock> fn1 = (oTxtBlk) => oTxtBlk.Visibility = Visibility.Collapsed;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstRightVerticalAxisTextBlocks, fn1);

                        Action<Line> fn2 = (oLine) => oLine.Visibility = Visibility.Collapsed;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstRightVerticalAxisHairLines, fn2);
                    }

                    // The count covers every visible child of the axis canvas, including elements
                    // from other canvas infos. Fewer than two visible children means the axis is
                    // treated as empty and is collapsed. Example: after this canvas info's labels
                    // are hidden, one remaining visible child gives a count of 1 and the axis
                    // goes.
                    int tempChildCount = 0;
                    for (int i = 0; i < canvas.Children.Count; i++)
                    {
                        if (canvas.Children[i].Visibility == Visibility.Visible)
                            tempChildCount++;
                    }

                    if (tempChildCount < 2)
                    {
                        // The visibility check keeps the canvas width from being added to
                        // spCenterMain more than once. The freed width goes to spCenterMain and
                        // cnvsTop, then on to spCenter, grdCenter, fa and each Canvas or
                        // GridSplitter directly inside grdCenter, so they all line up with the
                        // wider area. Example: spCenterMain 800 and an axis 60 wide give 860
                        // throughout.
                        if (canvas.Visibility == Visibility.Visible)
                        {
                            canvas.Visibility = Visibility.Collapsed;

                            cnvsTop.Width = spCenterMain.Width = spCenterMain.Width + canvas.Width;
                            // fixing the alignment issue below.
                            spCenter.Width = cnvsTop.Width;
                            grdCenter.Width = spCenter.Width;
                            fa.Width = grdCenter.Width;

                            for (int j = 0; j < grdCenter.Children.Count; j++)
                            {
                                if (grdCenter.Children[j] is Canvas)
                                    ((Canvas)grdCenter.Children[j]).Width = grdCenter.Width;

                                if (grdCenter.Children[j] is GridSplitter)
                                    ((GridSplitter)grdCenter.Children[j]).Width = grdCenter.Width;

                            }
                        }
                    }
                }
                else
                {
                    // Showing reverses hiding. The side's elements are made visible, and the axis
                    // canvas is shown only if more than one of its children is then visible. It
                    // then takes its width back from spCenterMain and the same chain of panels.
                    if (canvas == cnvsLeft)
                    {
                        Action<TextBlock> fn1 = (oTxtBlk) => oTxtBlk.Visibility = Visibility.Visible;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstLeftVerticalAxisTextBlocks, fn1);

                        Action<Line> fn2 = (oLine) => oLine.Visibility = Visibility.Visible;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstLeftVerticalAxisHairLines, fn2);
                    }
                    else if (canvas == cnvsRight)
                    {
                        Action<TextBlock> fn1 = (oTxtBlk) => oTxtBlk.Visibility = Visibility.Visible;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstRightVerticalAxisTextBlocks, fn1);

                        Action<Line> fn2 = (oLine) => oLine.Visibility = Visibility.Visible;
                        HelperMethods.ManageUIUpdates(canvasInfo.lstRightVerticalAxisHairLines, fn2);
                    }
                    int tempChildCount = 0;
                    for (int i = 0; i < canvas.Children.Count; i++)
                    {
                        if (canvas.Children[i].Visibility == Visibility.Visible)
                            tempChildCount++;
                    }

                    if (tempChildCount > 1)
                    {
                        // As with hiding, the collapsed check stops the width from being
                        // subtracted twice. Example: 860 less a 60-wide axis gives 800.
                        if (canvas.Visibility == Visibility.Collapsed)
                        {
                            canvas.Visibility = Visibility.Visible;

                            cnvsTop.Width = spCenterMain.Width = spCenterMain.Width - canvas.Width;
                            // fixing the alignment issue below.
                            spCenter.Width = cnvsTop.Width;
                            grdCenter.Width = spCenter.Width;
                            fa.Width = grdCenter.Width;

                            for (int j = 0; j < grdCenter.Children.Count; j++)
                            {   
                                if (grdCenter.Children[j] is Canvas)
                                    ((Canvas)grdCenter.Children[j]).Width = grdCenter.Width;

                                if (grdCenter.Children[j] is GridSplitter)
                                    ((GridSplitter)grdCenter.Children[j]).Width = grdCenter.Width;
                                
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Remove left and right labels specific to canvasInfo
        /// </summary>
        /// <param name="ocCanvasInfo"></param>
        public void RemoveLeftAndRightLabels(cCanvasInfo ocCanvasInfo)
        {
            // Each element in the canvas info's four lists is taken off cnvsLeft or cnvsRight. The
            // lists themselves are left as they are, so the same elements can still be reached
            // through the canvas info afterwards.
            try
            {
                foreach (TextBlock ocTxtBlk in ocCanvasInfo.lstLeftVerticalAxisTextBlocks)
                {
                    this.cnvsLeft.Children.Remove(ocTxtBlk);
                }
                foreach (Line oLine in ocCanvasInfo.lstLeftVerticalAxisHairLines)
                {
                    this.cnvsLeft.Children.Remove(oLine);
                }


                foreach (TextBlock ocTxtBlk in ocCanvasInfo.lstRightVerticalAxisTextBlocks)
                {
                    this.cnvsRight.Children.Remove(ocTxtBlk);
                }
                foreach (Line oLine in ocCanvasInfo.lstRightVerticalAxisHairLines)
                {
                    this.cnvsRight.Children.Remove(oLine);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        #region Date Conversion
        /// <summary>
        /// Turns an integer date into a DateTime. It returns default(DateTime), which is January 1
        /// of year 1, when the digit string is neither 8 nor 6 characters long or when parsing
        /// fails. An 8-digit value is read as year, month and day, so 20240315 gives 15 March 2024.
        /// </summary>
        public static DateTime ConvertDate(int sDate)
        {
            try
            {
                // Padding to eight characters lets the six-digit branch read from fixed offsets.
                // The length tests use the unpadded string, so a 7-digit value, or one shorter
                // than 6 digits, falls through to the default.
                string dt = sDate.ToString().PadLeft(8, '0');
                DateTime nDate = new DateTime();
                if (sDate.ToString().Length == 8)
                {
                    try
                    {
                        nDate = new DateTime(Convert.ToInt32(dt.Substring(0, 4)), Convert.ToInt32(dt.Substring(4, 2)), Convert.ToInt32(dt.Substring(6, 2)));
                        return nDate;
                    }
                    catch (ArgumentOutOfRangeException aoorEx)
                    {
                        // When the month or day is out of range, the parts at offsets 4 and 6 are
                        // swapped and tried again, so 20241503 becomes 15 March 2024. If that
                        // retry also fails, the exception leaves this catch and the outer catch
                        // returns the default.
                        GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, aoorEx);

                        nDate = new DateTime(Convert.ToInt32(dt.Substring(0, 4)),
                                              Convert.ToInt32(dt.Substring(6, 2)),
                                              Convert.ToInt32(dt.Substring(4, 2)));
                        return nDate;
                    }
                    catch (ArgumentException argEx)
                    {
                        // The ArgumentOutOfRangeException that DateTime throws is taken by the
                        // catch above, so this catch only sees other ArgumentException types.
                        GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, argEx);
                        return new DateTime();
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
                        return new DateTime();
                    }
                }
                else if (sDate.ToString().Length == 6)
                {
                    // For six digits the year comes from the first two digits only, so it falls in
                    // years 1 to 99. The padded string holds those digits at index 2, so the year
                    // is read from there.
                    nDate = new DateTime(Convert.ToInt32(dt.Substring(2, 2)), Convert.ToInt32(dt.Substring(6, 2)), Convert.ToInt32(dt.Substring(4, 2)));
                    // The last two digits give the month and the middle two the day, so 241503
                    // yields 15 March of year 24. An out-of-range part throws to the outer catch,
                    // which returns the default.
                    return nDate;
                }
                return new DateTime();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
                return new DateTime();
            }
        }
        #endregion
        /// <summary>
        /// Builds a new TickListing bound to this chart and runs its export handler directly with a
        /// null sender and arguments, without showing the listing. The new instance replaces any
        /// earlier one in tickListing.
        /// </summary>
        public void SaveDataToFile()
        {
            try
            {
                this.tickListing = new TickListing();
                this.tickListing.ParentControl = this;
                this.tickListing.btnExport_Click(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Opens a fresh TickListing as a modal dialog, so the call returns only after the user
        /// closes it. Each call replaces tickListing with the new instance.
        /// </summary>
        public void ShowTickListing()
        {
            try
            {
                this.tickListing = new TickListing();
                this.tickListing.ParentControl = this;
                this.tickListing.ShowDialog();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        
        #region file upload

        /// <summary>
        /// Lets the user pick a CSV file through the Windows Forms open dialog, reads every line,
        /// drops the first one as a header and parses each remaining row.
        /// </summary>
        public void btnLoadData_Click(object sender, RoutedEventArgs e)
        {

            try
            {
     
                List<String> data = new List<String>();


                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Filter = "Choose a File|*.csv";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (ofd.FileName.Trim() != "")
                    {
                        // The extension test ignores case and only checks that ".csv" appears
                        // somewhere in the path.
                        if (ofd.FileName.ToLower().Contains(".csv"))
                        {
                            data.AddRange(System.IO.File.ReadAllLines(ofd.FileName));

                            // Skip(1) drops the header line. A file holding only a header, or an
                            // empty file, leaves no rows, and the loop does not run.
                            data = data.Skip(1).ToList();
                            for (int j = 0; j < data.Count; j++)
                            {
                                string[] st = data[j].Split(',');

                                // Every column of the row is trimmed.
                                for (int k = 0; k < st.Length; k++) st[k] = st[k].Trim();
                                GraphDataItem oGraphData = new GraphDataItem();
                                oGraphData.Open = Convert.ToDouble(st[3].Trim());
                                oGraphData.High = Convert.ToDouble(st[4].Trim());
                                oGraphData.Low = Convert.ToDouble(st[5].Trim());
                                oGraphData.Close = Convert.ToDouble(st[6].Trim());
                                oGraphData.Quantity = Int32.Parse(st[7].Trim());
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }

        }
        #endregion

        #region DataWindow

        public void OpenDataWindow()
        {
            try
            {
                // Only one data window is kept at a time. A repeated call refreshes and raises the
                // window that already exists, and closing it clears dataWindowFloating so the next call builds a
                // new one.
                if (dataWindowFloating == null)
                {
                    dataWindowFloating = new DataWindow(this);
                    // The data window's tick button opens the tick listing. The Closed handler
                    // clears the field, so a closed window is never reused.
                    dataWindowFloating.btnTick.Click += new RoutedEventHandler(btnTick_Click);
                    dataWindowFloating.Closed += new EventHandler(objDataWindow_Closed);
                }
                // The data points are refreshed on every call, not only when the window is new,
                // and Activate brings an existing window to the front.
                dataWindowFloating.UpdateDataPoints();
                dataWindowFloating.Show();
                dataWindowFloating.Activate();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Opens the modal tick listing from the data window's tick button.
        /// </summary>
        void btnTick_Click(object sender, RoutedEventArgs e)
        {
            ShowTickListing();
        }

        void objDataWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                dataWindowFloating = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        #endregion



        /// <summary>
        /// The drag data is expected to be an object array whose second element is a Tick. The
        /// handler raises OnScripDragedEvent with that tick's instrument token and exchange. Data
        /// of another shape leaves args or item null, and the null reference then throws and is
        /// logged. The one exception is a missing Tick with no handler attached, which goes
        /// unnoticed.
        /// </summary>
        private void ChartContainer_Drop(object sender, System.Windows.DragEventArgs e)
        {
            try
            {
                object[] args = e.Data.GetData(typeof(object[])) as object[];
                Tick item = args[1] as Tick;
                if (OnScripDragedEvent != null)
                {
                    OnScripDragedEvent(item.InstrumentToken, item.Exchange);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Every drag entering the chart is shown as a copy, whatever data it carries. Checking
        /// that data is left to the drop handler.
        /// </summary>
        private void ChartContainer_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            try
            {
                e.Effects = DragDropEffects.Copy;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #region MoveChart
        /// <summary>
        /// Moves the chart to the right and redraws it
        /// </summary>
        /// <param name="noOfTicks"></param>
        private void MoveChartRight(int noOfTicks)
        {
            // Math.Abs makes the tick count positive, so a negative count also moves right. The
            // chart is redrawn only when MoveRight reports a move. Math.Abs throws
            // OverflowException for Int32.MinValue, and the catch logs it.
            try
            {
                bool isMoved = this.MoveRight(Convert.ToInt32(Math.Abs(noOfTicks)));
                if (isMoved)
                {
                    this.DrawChart(false, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Moves the chart to the left and redraws it
        /// </summary>
        /// <param name="noOfTicks"></param>
        private void MoveChartLeft(int noOfTicks)
        {
            // Works like MoveChartRight but through MoveLeft. MoveLeft reports no move when
            // intCurrentTick is already 0, so nothing is redrawn at the left edge.
            try
            {
                bool isMoved = this.MoveLeft(Convert.ToInt32(Math.Abs(noOfTicks)));
                if (isMoved)
                {
                    this.DrawChart(false, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Move Chart to Right SIDE By N No Of Ticks
        /// </summary>
        /// <param name="NoofTick2Move"></param>
        public bool MoveRight(int NoofTick2Move)
        {
            // There are three cases, set by where iRightBar sits against the last tick index,
            // Model.TickData.Ticks.Count - 1. At the last tick, the chart extends past the data by
            // up to 10 ticks, held in NoTicksAddedAfterLastTick. Near the end, iRightBar is pinned
            // to the last index and the overflow becomes that gap. Otherwise iRightBar and
            // intCurrentTick both shift by the count. The method returns true whenever it does not
            // throw.
            try
            {
                if (chartData.iRightBar == Model.TickData.Ticks.Count - 1)
                {
                    // When the gap is already at the cap, it stays there and nothing else moves.
                    if (chartData.iLeftGap >= 10)
                    {
                        // The gap stays at the cap of 10 that the other branches use.
                        chartData.NoTicksAddedAfterLastTick = 10;
                        return true;
                    }


                    // The ticks added are capped so that iLeftGap plus them reaches at most 10.
                    // Example: iLeftGap 7 and a move of 5 give 3.
                    var iNoofticksToAdd = (chartData.iLeftGap + NoofTick2Move) >= 10 ? 10 - chartData.iLeftGap : NoofTick2Move;


                    // intCurrentTick advances by that amount only if it would stay below
                    // iRightBar. With iRightBar 99 and 3 to add, intCurrentTick 90 becomes 93, but
                    // intCurrentTick 97 stays as it is.
                    var noofTicksToIncrement = (chartData.intCurrentTick + iNoofticksToAdd) >= chartData.iRightBar ? 0 : iNoofticksToAdd;
                    chartData.intCurrentTick = chartData.intCurrentTick + noofTicksToIncrement;

                    // The gap is set to iLeftGap plus the move, capped at 10, so 7 + 5 = 12 gives
                    // 10. iLeftGap itself is not changed here.
                    chartData.NoTicksAddedAfterLastTick = chartData.iLeftGap + NoofTick2Move >= 10 ? 10 : chartData.iLeftGap + NoofTick2Move;
                }
                else if (chartData.iRightBar + NoofTick2Move + chartData.iLeftGap > Model.TickData.Ticks.Count - 1 - 1)
                {
                    // This case is taken when the move plus iLeftGap would carry iRightBar past
                    // the second-to-last index. Example with 100 ticks, iRightBar 95, iLeftGap 0
                    // and a move of 5: the gap becomes 5 - 99 + 95 = 1, intCurrentTick grows by 99
                    // - 95 + 0 = 4, and iRightBar becomes 99. A gap above 10 is capped at 10.
                    chartData.NoTicksAddedAfterLastTick = NoofTick2Move - (Model.TickData.Ticks.Count - 1) + chartData.iRightBar > 10 ? 10 : NoofTick2Move - (Model.TickData.Ticks.Count - 1) + chartData.iRightBar;
                    chartData.intCurrentTick = chartData.intCurrentTick + (Model.TickData.Ticks.Count - 1 - chartData.iRightBar + chartData.iLeftGap);
                    chartData.iRightBar = Model.TickData.Ticks.Count - 1;
                }
                else
                {

                    // With room left, both indices move by the count, so the distance between them
                    // is unchanged.
                    chartData.iRightBar = chartData.iRightBar + NoofTick2Move;
                    chartData.intCurrentTick = chartData.intCurrentTick + NoofTick2Move;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Move Chart to Left  side By N No Of Ticks
        /// </summary>
        /// <param name="NoofTick2Move"></param>
        public bool MoveLeft(int NoofTick2Move)
        {
            // Returns false with no change when intCurrentTick is already 0, and MoveChartLeft
            // then skips the redraw.
            try
            {
                if (chartData.intCurrentTick == 0)
                {
                    return false;
                }
                if (chartData.intCurrentTick - NoofTick2Move < 0)
                {
                    // A move larger than intCurrentTick is cut to what is left. Example:
                    // intCurrentTick 3 and a move of 5 lower iRightBar by 3 and set intCurrentTick
                    // to 0, which keeps the distance between them.
                    chartData.iRightBar = chartData.iRightBar - chartData.intCurrentTick;
                    chartData.intCurrentTick = 0;
                    return true;
                }
                else
                {
                    chartData.intCurrentTick = chartData.intCurrentTick - NoofTick2Move;
                    // When iRightBar sits on the last tick, the move first uses up the gap after
                    // it. With iLeftGap 6 and a move of 4, iRightBar stays and
                    // NoTicksAddedAfterLastTick becomes 2. With iLeftGap 4 and a move of 6,
                    // iRightBar drops by 6 - 4 = 2 and the gap becomes 0. A move equal to iLeftGap
                    // leaves iRightBar unchanged and sets the gap to 0.
                    if (chartData.iRightBar == Model.TickData.Ticks.Count - 1)
                    {
                        chartData.iRightBar = chartData.iLeftGap - NoofTick2Move > 0 ? chartData.iRightBar : chartData.iRightBar - NoofTick2Move + chartData.iLeftGap;
                        chartData.NoTicksAddedAfterLastTick = chartData.iLeftGap - NoofTick2Move > 0 ? chartData.iLeftGap - NoofTick2Move : 0;
                        return true;
                    }
                    else
                    {
                        // Away from the last tick, both indices move left by the same count.
                        chartData.iRightBar = chartData.iRightBar - NoofTick2Move;
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
                return false;
            }
        }



        #endregion
        private void mnuWPFChartCandleStickPattern_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The check state is flipped before ShowHidePatterns runs, so that method receives
                // the item in its new state. A sender that is not a MenuItem leaves menuitem null,
                // and the resulting exception is logged.
                MenuItem menuitem = sender as MenuItem;
                menuitem.IsChecked = !menuitem.IsChecked;
                this.ShowHidePatterns(menuitem);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Mark Patterns On Chart
        /// </summary>
        /// <param name="Rootcontainer"></param>
        private void AddCandleStickPattern(Canvas Rootcontainer)
        {
            // The canvas Tag must hold its cCanvasInfo; otherwise the cast throws and the catch
            // logs it. The patterns in DicPatternList are copied to a list, and each one is passed
            // to UpdateGraphs with that canvas info, in the dictionary's enumeration order.
            try
            {
                Canvas oCanvas = Rootcontainer;
                cCanvasInfo cCanvasInfo = (cCanvasInfo)oCanvas.Tag;
                
                List<IPattern> TagList = DicPatternList.Values.ToList();
                TagList.ForEach(oPattern => UpdateGraphs(oPattern, cCanvasInfo));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void DrawLine()
        {
            try
            {
                ICharts chart;
                // The "Line" entries must exist in both dicCanvasInfo and DicICharts. A missing
                // key throws KeyNotFoundException, which the catch logs.
                cCanvasInfo ocLineCanvasInfo = this.dicCanvasInfo["Line"];
                // When mnuFitFill is set, lines are added for the chart's line data. When it is not set,
                // the lines kept in lstCrossHairLines are removed from the canvas.
                if (mnuFitFill)
                {
                    chart = DicICharts["Line"];

                    // Each line's level is a Y position measured down from the top of the canvas,
                    // worked out from the logarithmic value of the top canvas height. Example: a
                    // height of 300, a value of 120 and an interval size of 20 give 160 with
                    // mnuDataType set and 180 without.
                    double height = ocLineCanvasInfo.LogarithmicValue(this.cnvsTop.ActualHeight);
                    foreach (double value in chart.GetLineData())
                    {
                        double level;
                        // mnuDataType changes the level: one interval size is subtracted from the height,
                        // which is the logarithmic value of the top canvas height, before the
                        // value is subtracted.
                        if (mnuDataType)
                            level = Math.Round(height - chart.GetLineIntervalSize() - value);
                        else
                            level = Math.Round(height - value);

                        // Each line runs horizontally across the full width of the Line canvas at
                        // that level, in a dashed MediumVioletRed stroke. A dash array holding the
                        // single value 1 makes the dashes and gaps the same length.
                        Line line = new Line();
                        line.X1 = 0;
                        line.Y1 = level;
                        line.X2 = ocLineCanvasInfo.ChartCanvas.Width;
                        line.Y2 = level;
                        line.Stroke = System.Windows.Media.Brushes.MediumVioletRed;
                        DoubleCollection collection = new DoubleCollection();
                        collection.Add(1);
                        line.StrokeDashArray = collection;
                        // Each line is kept in lstCrossHairLines so that a later call can remove it. New lines
                        // are added on top of any that are already there.
                        this.lstCrossHairLines.Add(line);
                        ocLineCanvasInfo.ChartCanvas.Children.Add(line);
                    }
                }
                else
                {
                    // Removed lines stay in lstCrossHairLines after they come off the canvas.
                    Action<Line> fnRemove = (oLine) => ocLineCanvasInfo.ChartCanvas.Children.Remove(oLine);
                    // Each line held in lstCrossHairLines is taken off the Line canvas through
                    // HelperMethods.ManageUIUpdates.
                    HelperMethods.ManageUIUpdates(this.lstCrossHairLines, fnRemove);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
