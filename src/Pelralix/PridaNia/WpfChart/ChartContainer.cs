/*
 * Handles keyboard, mouse and layout work for a WPF chart container that stacks several chart
 * canvases in one grid. EscapePressed undoes one piece of UI state per key press. A group of
 * methods removes or empties the advanced graph options, which are looked up by the enum name of
 * their graph type in DicCanvasInfo and DicStudies. BuildBasement rebuilds the central grid from
 * DicCanvasInfo, and Resize sizes the panels and then redraws through RefreshChart. Caption panels
 * pass their mouse events on to the canvas handlers of the chart they label, and each method hands
 * any exception to ExceptionHandler instead of letting it propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Pelralix.PridaNia.Global;
using Pelralix.PridaNia.Indicators;
using System.Windows.Documents;

namespace Pelralix.PridaNia.WpfChart
{
    /// <summary>
    /// Container of charts, tools and ets.
    /// </summary>
    public partial class ChartContainer : UserControl
    {
        #region Methods

        /// <summary>
        /// Tests conditions in a fixed priority order, acts only on the first one that holds and
        /// then returns, so one Escape press undoes one thing. For example, with a popup open and a
        /// trend-line cursor active, the first press closes the popup and a second press resets the
        /// cursor. When nothing applies, focus moves to ChartHost.
        /// </summary>
        public void EscapePressed()
        {
            try
            {
                if (null != this.ActivePopup)
                {
                    this.ActivePopup.IsOpen = false;
                    return;
                }

                if (null != this.cr)
                {
                    this.cr.Close();
                    return;
                }
                if (null != this.dk)
                {
                    this.dk.Close();
                    return;
                }

                // While a text block has focus, Escape stops here, so the cursor resets and
                // deselection further down do not happen.
                if (isTextBlockFocused)
                {
                    return;
                }

                // Any of these values, or a zoom or hand cursor, ends processing here. Only dv,
                // dw, the zoom cursor and the hand cursor reset the cursor to Arrow; dy, dx and dz
                // return with nothing changed. CurrentToolType is left as it is in this branch.
                if (dv || dw || dy || dx || dz || this.Cursor == this.GetToolCursor(WPFChartConstants.ToolTypes.Zoom) || this.Cursor == Cursors.Hand)
                {
                    if (dv || dw || this.Cursor == this.GetToolCursor(WPFChartConstants.ToolTypes.Zoom) || this.Cursor == Cursors.Hand)
                        this.Cursor = Cursors.Arrow;
                    return;
                }

                if (null != this.dm)
                {
                    this.dm.Close();
                    return;
                }

                // With the symbol cursor active, ee is cleared before ResetSymbolCursor runs.
                if (oCursorType == WPFChartConstants.CursorTypes.Symbol)
                {
                    ee = false;
                    this.ResetSymbolCursor();
                    return;
                }

                // While any chart tool is in Edit selection, Escape does nothing more, so the
                // selection and cursor steps below are skipped.
                if (this.ChartTools.Where(Tool => Tool.SelectionType == WPFChartConstants.SelectionTypes.Edit).ToList().Count > 0 || null != dm || null != dk)
                {
                    return;
                }

                // Removes dd from SelectionCanvas and collapses the canvas, so the selection
                // overlay stops taking mouse input until it is shown again.
                if (ds)
                {
                    ds = false;
                    this.SelectionCanvas.Children.Remove(this.dd);
                    this.SelectionCanvas.Visibility = Visibility.Collapsed;
                    return;
                }

                // The text tool resets only the cursor and keeps CurrentToolType, unlike the
                // line-tool branch below.
                if (this.Cursor == this.GetToolCursor(WPFChartConstants.ToolTypes.Text))
                {
                    this.Cursor = Cursors.Arrow;
                    return;
                }

                // Line-drawing cursors, or dt being set, return both the cursor and the tool type
                // to the plain Cursor tool.
                if (this.Cursor == this.GetToolCursor(WPFChartConstants.ToolTypes.TrendLine) || this.Cursor == this.GetToolCursor(WPFChartConstants.ToolTypes.HorizontalLine) || this.Cursor == this.GetToolCursor(WPFChartConstants.ToolTypes.VerticalLine) || dt)
                {
                    this.Cursor = Cursors.Arrow;
                    this.CurrentToolType = WPFChartConstants.ToolTypes.Cursor;
                    return;
                }

                // Catches every other non-arrow cursor, so that a second Escape press reaches the
                // focus step below.
                if (this.Cursor != Cursors.Arrow)
                {
                    this.Cursor = Cursors.Arrow;
                    this.CurrentToolType = WPFChartConstants.ToolTypes.Cursor;
                    return;
                }

                this.ChartHost.Focus();
            }
            catch (Exception exp)
            { ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp); }
        }

        /// <summary>
        /// Empties the stored results of one graph option and leaves its canvas in place. Presence
        /// is checked in DicCanvasInfo, but the data is read from DicStudies under the same
        /// enum-name key, so both dictionaries have to hold that key. Graph types not listed in the
        /// switch do nothing.
        /// </summary>
        public void ClearAdvGraphOptionData(MyConstant.GraphType AdvGraphType)
        {
            try
            {
                switch (AdvGraphType)
                {
                    case MyConstant.GraphType.Candlestick:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Candlestick.ToString()))
                        {
                            this.DicStudies[MyConstant.GraphType.Candlestick.ToString()].Results[MyConstant.GraphType.Candlestick.ToString()].Clear();
                        }
                        break;
                    case MyConstant.GraphType.Bar:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Bar.ToString()))
                        {
                            this.DicStudies[MyConstant.GraphType.Bar.ToString()].Results[MyConstant.GraphType.Bar.ToString()].Clear();
                        }
                        break;
                    case MyConstant.GraphType.Line:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Line.ToString()))
                        {
                            this.DicStudies[MyConstant.GraphType.Line.ToString()].Results[MyConstant.GraphType.Line.ToString()].Clear();
                        }
                        break;
                    case MyConstant.GraphType.MarketProfile:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.MarketProfile.ToString()))
                        {
                            // The market profile study can keep several result series, so every
                            // list in its Results is cleared, not only the one named after the
                            // type.
                            Dictionary<string, List<ResultData>> objResults = this.DicStudies[MyConstant.GraphType.MarketProfile.ToString()].Results;

                            foreach (var objResult in objResults)
                                objResult.Value.Clear();
                        }
                        break;
                    case MyConstant.GraphType.WeightedAverage:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.WeightedAverage.ToString()))
                        {
                            this.DicStudies[MyConstant.GraphType.WeightedAverage.ToString()].Results[MyConstant.GraphType.WeightedAverage.ToString()].Clear();
                        }
                        break;

                }
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        /// <summary>
        /// Removes the chart for the given graph type through RemoveChart and then invokes ek with
        /// that type, but only when DicCanvasInfo holds the type's name. Unlike
        /// RemoveWeightedAverage, it never invokes ej.
        /// </summary>
        public void RemoveAdvGraphOption(MyConstant.GraphType AdvGraphType)
        {
            try
            {
                switch (AdvGraphType)
                {
                    case MyConstant.GraphType.Candlestick:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Candlestick.ToString()))
                        {
                            this.RemoveChart(MyConstant.GraphType.Candlestick.ToString());
                            if (ek != null)
                            {
                                ek(MyConstant.GraphType.Candlestick);
                            }
                        }
                        break;
                    case MyConstant.GraphType.Bar:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Bar.ToString()))
                        {
                            this.RemoveChart(MyConstant.GraphType.Bar.ToString());
                            if (ek != null)
                            {
                                ek(MyConstant.GraphType.Bar);
                            }
                        }
                        break;
                    case MyConstant.GraphType.Line:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Line.ToString()))
                        {
                            this.RemoveChart(MyConstant.GraphType.Line.ToString());
                            if (ek != null)
                            {
                                ek(MyConstant.GraphType.Line);
                            }
                        }
                        break;
                    case MyConstant.GraphType.MarketProfile:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.MarketProfile.ToString()))
                        {
                            this.RemoveChart(MyConstant.GraphType.MarketProfile.ToString());
                            if (ek != null)
                            {
                                ek(MyConstant.GraphType.MarketProfile);
                            }
                        }
                        break;
                    case MyConstant.GraphType.WeightedAverage:
                        if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.WeightedAverage.ToString()))
                        {
                            this.RemoveChart(MyConstant.GraphType.WeightedAverage.ToString());
                            if (ek != null)
                            {
                                ek(MyConstant.GraphType.WeightedAverage);
                            }
                        }
                        break;                   
                }
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        /// <summary>
        /// Has no presence check, so RemoveChart and ek run even when no weighted average chart
        /// exists. ej receives the type name only when the data is not tick data.
        /// </summary>
        public void RemoveWeightedAverage()
        {
            try
            {                
                this.RemoveChart(MyConstant.GraphType.WeightedAverage.ToString());
                if (ek != null)
                {
                    ek(MyConstant.GraphType.WeightedAverage);
                }
                if (this.DataConstants.Type != Constants.GraphDataType.Tick)
                {
                    if (ej != null)
                    {
                        ej(MyConstant.GraphType.WeightedAverage.ToString());
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        /// <summary>
        /// Takes each of the five graph options in a fixed order and removes the ones present in
        /// DicCanvasInfo, invoking ek for each one removed.
        /// </summary>
        public void RemoveAllAdvanceGraphOptions()
        {
            try
            {
                if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Candlestick.ToString()))
                {
                    this.RemoveChart(MyConstant.GraphType.Candlestick.ToString());
                    if (ek != null)
                    {
                        ek(MyConstant.GraphType.Candlestick);
                    }
                }
                if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Bar.ToString()))
                {
                    this.RemoveChart(MyConstant.GraphType.Bar.ToString());
                    if (ek != null)
                    {
                        ek(MyConstant.GraphType.Bar);
                    }
                }
                if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.Line.ToString()))
                {
                    this.RemoveChart(MyConstant.GraphType.Line.ToString());
                    if (ek != null)
                    {
                        ek(MyConstant.GraphType.Line);
                    }
                }
                if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.MarketProfile.ToString()))
                {
                    // On tick data the market profile is kept, even though it is present.
                    if (this.DataConstants.Type != Constants.GraphDataType.Tick)
                    {
                        this.RemoveChart(MyConstant.GraphType.MarketProfile.ToString());
                        if (ek != null)
                        {
                            ek(MyConstant.GraphType.MarketProfile);
                        }
                    }
                }

                // adding wwighted avg by default
                if (this.DicCanvasInfo.ContainsKey(MyConstant.GraphType.WeightedAverage.ToString()))
                {
                    // Follows the same steps as RemoveWeightedAverage, but only when the weighted
                    // average is present.
                    this.RemoveChart(MyConstant.GraphType.WeightedAverage.ToString());
                    if (ek != null)
                    {
                        ek(MyConstant.GraphType.WeightedAverage);
                    }
                    if (this.DataConstants.Type != Constants.GraphDataType.Tick)
                    {
                        if (ej != null)
                        {
                            ej(MyConstant.GraphType.WeightedAverage.ToString());
                        }
                    }
                } 
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }


        /// <summary>
        /// Rebuilds grdCenter from scratch, and the order matters: first the size is counted, then
        /// rows are created, then captions and canvases are placed, then splitters, and last the
        /// selection overlay. Each chart slot uses three rows: the caption at ChartThickness*3, the
        /// canvas at ChartThickness*3+1 and a splitter at the third. For example, thickness 0 uses
        /// rows 0, 1 and 2, and thickness 1 uses rows 3, 4 and 5. ArrangeCharts runs at the end.
        /// </summary>
        public void BuildBasement()
        {
            try
            {
                // Sums MaxThick over the canvases that are both enabled and shown; hidden or
                // disabled canvases add 0.
                int TotalChartCount = 0;
                foreach (var objCanvasInfo in this.DicCanvasInfo)
                {
                    int Increment = objCanvasInfo.Value.Enabled && objCanvasInfo.Value.Show ? objCanvasInfo.Value.MaxThick : 0;
                    TotalChartCount += Increment;
                }
                int RowCounter = 0;
                int SplitterPos = 0;
                // Gives three rows per counted chart minus four. For example, a TotalChartCount of
                // 3 gives (3-1)*3-1 = 5 rows, all sized Auto.
                int NoRows = (TotalChartCount - 1) * 3 - 1;
                RowDefinition objRowDefinition = null;

                this.grdCenter.Children.Clear();
                this.grdCenter.RowDefinitions.Clear();

                this.ClearCaptions();

                for (int iCounter = 0; iCounter < NoRows; iCounter++)
                {
                    objRowDefinition = new RowDefinition();

                    objRowDefinition.Height = new GridLength(0, GridUnitType.Auto);

                    this.grdCenter.RowDefinitions.Add(objRowDefinition);
                }

                StackPanel sp = null;

                // This pass checks only Show, not Enabled, so a shown but disabled canvas is still
                // placed although it added nothing to TotalChartCount.
                foreach (var objCanvasInfo in this.DicCanvasInfo)
                {
                    if (objCanvasInfo.Value.Show)
                    {
                        int ThickNess = objCanvasInfo.Value.ChartThickness;
                        // Creates one caption panel per ChartThickness value, keyed in
                        // DicCaptionStackPanel, so canvases with the same thickness share a
                        // caption panel and its mouse handlers.
                        if (false == this.DicCaptionStackPanel.ContainsKey(objCanvasInfo.Value.ChartThickness))
                        {
                            sp = new StackPanel();
                            sp.Orientation = Orientation.Horizontal;
                            sp.Name = "spCaption" + ThickNess;
                            sp.Height = 18;
                            sp.PreviewMouseDown += new MouseButtonEventHandler(sp_MouseDown);
                            sp.MouseMove += new MouseEventHandler(sp_MouseMove);
                            sp.PreviewMouseUp += new MouseButtonEventHandler(sp_MouseUp);
                            sp.MouseWheel += new MouseWheelEventHandler(sp_MouseWheel);
                            this.DicCaptionStackPanel.Add(ThickNess, sp);
                            // Places the caption in the first row of the slot's three-row group.
                            Grid.SetRow(sp, ThickNess * 3);
                            int Index = this.grdCenter.Children.Add(sp);
                        }
                        this.InitializeCanvas(objCanvasInfo.Value);
                        Canvas cnvs = objCanvasInfo.Value.objCanvas;
                        RenderOptions.SetEdgeMode(cnvs, EdgeMode.Aliased);
                        Grid.SetRow(cnvs, ThickNess * 3 + 1);
                        int Index1 = this.grdCenter.Children.Add(cnvs);
                        // Plots only canvases that have a study under their name. The bar count
                        // passed is DataLength - FirstBarInDisplay, together with the shown-chart
                        // index RowCounter and the caption height.
                        if (this.DicStudies.ContainsKey(objCanvasInfo.Value.Name))
                        {
                            this.PlotChart(cnvs, this.chartData.DataLength - this.chartData.FirstBarInDisplay, TotalChartCount, RowCounter, objCanvasInfo.Value.MaxThick, sp.Height);
                        }
                        // Counts shown canvases only, so RowCounter is the position among visible
                        // charts, not among all entries.
                        RowCounter++;
                    }
                }

                SplitterPos = 2;
                // Adds TotalChartCount - 2 splitters at rows 2, 5, 8 and so on. For example, a
                // TotalChartCount of 4 gives two splitters, at rows 2 and 5. Each splitter is
                // inserted at the child index equal to its row number.
                for (int iCounter = 0; iCounter < TotalChartCount - 2; iCounter++)
                {
                    CGridSplitter objGridSplitter = new CGridSplitter("gridSplitter" + RowCounter, this.spCenter.ActualWidth, 2, GridResizeDirection.Rows, this.ChartSettings.PriceChartType);
                    objGridSplitter.gridSplitter.DragDelta += new System.Windows.Controls.Primitives.DragDeltaEventHandler(gridSplitter_DragDelta);
                    objGridSplitter.gridSplitter.PreviewKeyDown += new KeyEventHandler(gridSplitter_PreviewKeyDown);
                    Grid.SetRow(objGridSplitter.gridSplitter, SplitterPos);
                    this.grdCenter.Children.Insert(SplitterPos, objGridSplitter.gridSplitter);
                    SplitterPos += 3;
                }
                this.SelectionCanvas.Width = this.spCenter.ActualWidth;
                this.SelectionCanvas.Height = this.spCenter.Height;
                this.SelectionCanvas.Background = Brushes.Transparent;
                this.SelectionCanvas.Name = "SelectionCanvas";
                Grid.SetRow(this.SelectionCanvas, 0);
                // A Z-index equal to the current child count puts the selection canvas above every
                // child added before it.
                Panel.SetZIndex(this.SelectionCanvas, this.grdCenter.Children.Count);
                int Index2 = this.grdCenter.Children.Add(this.SelectionCanvas);

                this.ArrangeCharts();
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        #region Size events

        /// <summary>
        /// The main panel gets the height minus 25, and the center panels get the width minus the
        /// left and right canvases. For example, a width of 800 with 60-wide side canvases gives
        /// 680. A size is assigned only when the result is positive; otherwise the earlier value
        /// stays.
        /// </summary>
        public void Resize(double width, double height)
        {
            try
            {
                if (width > 0)
                    this.spMain.Width = width;
                if (height - 25 > 0)
                    this.spMain.Height = height - 25;

                if (this.spMain.Height > 0)
                {
                    this.cnvsLeft.Height = this.lnCnvsLeft.Y2 = this.spMain.Height;
                }
                if (this.spMain.Height > 0)
                {
                    this.cnvsRight.Height = this.lnCnvsRight.Y2 = this.spMain.Height;
                }
                if (width - this.cnvsLeft.Width - this.cnvsRight.Width > 0)
                {
                    this.cnvsTop.Width = width - this.cnvsLeft.Width- this.cnvsRight.Width;
                }
                this.cnvsTop.Height = 20;
                if (width - this.cnvsLeft.Width- this.cnvsRight.Width > 0)
                {
                    this.spCenterMain.Width = width - this.cnvsLeft.Width- this.cnvsRight.Width;
                }
                this.spCenterMain.Height = this.spMain.Height;
                if (width - this.cnvsLeft.Width- this.cnvsRight.Width > 0)
                {
                    this.spCenter.Width = width - this.cnvsLeft.Width- this.cnvsRight.Width;
                }
                // Uses the current fa.Height; it is set to 20 only further down, so this
                // subtraction uses the value from before this call.
                if (this.spMain.Height - this.cnvsTop.Height - this.fa.Height > 0)
                {
                    this.spCenter.Height = this.spMain.Height - this.cnvsTop.Height - this.fa.Height;
                }
                // The grid is emptied here and filled again by the RefreshChart call at the end.
                this.grdCenter.Children.Clear();
                this.grdCenter.RowDefinitions.Clear();
                if (width - this.cnvsLeft.Width- this.cnvsRight.Width > 0)
                {
                    this.grdCenter.Width = width - this.cnvsLeft.Width- this.cnvsRight.Width;
                }
                if (this.spCenter.Height > 0)
                {
                    this.grdCenter.Height = this.spCenter.Height;
                }
                if (width - this.cnvsLeft.Width- this.cnvsRight.Width > 0)
                {
                    // ActualWidth comes from the last WPF layout pass, so it may not yet reflect
                    // the grdCenter.Width just assigned.
                    this.fa.Width = this.fb.X2 = this.grdCenter.ActualWidth;
                }
                this.fa.Height = 20;
                this.RefreshChart(true, false);
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        #endregion Size events

        #region Mouse Events

        /// <summary>
        /// The Tag of the caption panel's last child holds the cCanvasInfo, and the wheel event is
        /// sent to that chart's canvas handler. An empty panel is ignored.
        /// </summary>
        void sp_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                StackPanel sp = (StackPanel)sender;
                if (sp.Children.Count < 1)
                    return;
                StackPanel objCaptionSP = ((StackPanel)sp.Children[sp.Children.Count - 1]);
                cCanvasInfo objCanvasInfo = (cCanvasInfo)objCaptionSP.Tag;
                this.cnvs_MouseWheel(objCanvasInfo.objCanvas, e);
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }
        /// <summary>
        /// Sends the mouse-up to the canvas of the last caption child, following the same lookup as
        /// the wheel handler.
        /// </summary>
        void sp_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                StackPanel sp = (StackPanel)sender;
                if (sp.Children.Count < 1)
                    return;
                StackPanel objCaptionSP = ((StackPanel)sp.Children[sp.Children.Count - 1]);
                cCanvasInfo objCanvasInfo = (cCanvasInfo)objCaptionSP.Tag;
                this.cnvs_MouseUp(objCanvasInfo.objCanvas, e);
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        /// <summary>
        /// Sends the mouse-down to the canvas of the last caption child. Being a preview handler,
        /// it runs before the caption's own children get the event.
        /// </summary>
        void sp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                StackPanel sp = (StackPanel)sender;
                if (sp.Children.Count < 1)
                    return;
                StackPanel objCaptionSP = ((StackPanel)sp.Children[sp.Children.Count - 1]);
                cCanvasInfo objCanvasInfo = (cCanvasInfo)objCaptionSP.Tag;
                this.cnvs_MouseDown(objCanvasInfo.objCanvas, e);
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        /// <summary>
        /// Unlike the button handlers, this calls cnvs_MouseMove once for every child's canvas,
        /// with null event arguments, so every chart sharing the caption panel is updated.
        /// </summary>
        void sp_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                StackPanel sp = (StackPanel)sender;
                for (int i = 0; i < sp.Children.Count; i++)
                {
                    cCanvasInfo objCanvasInfo = (cCanvasInfo)((StackPanel)sp.Children[i]).Tag;
                    this.cnvs_MouseMove(objCanvasInfo.objCanvas, null);
                }
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        /// <summary>
        /// Expects child 0 and child 1 to be Borders and the second Border's child to be a
        /// TextBlock; any other layout throws at the cast and goes to ExceptionHandler.
        /// </summary>
        private void spCaption_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                StackPanel objSP = (StackPanel)sender;
                Border objBorder = (Border)objSP.Children[0];
                Border objBorder1 = (Border)objSP.Children[1];
                objBorder.Background = Brushes.DarkGray;
                objBorder.BorderThickness = new Thickness(1);
                objBorder1.Background = Brushes.DarkGray;
                objBorder1.BorderThickness = new Thickness(1);
                ((TextBlock)objBorder1.Child).Foreground = Brushes.DarkGray;
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }

        /// <summary>
        /// Restores transparent backgrounds and text but leaves the BorderThickness that mouse
        /// enter set.
        /// </summary>
        private void spCaption_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                StackPanel objSP = (StackPanel)sender;
                Border objBorder = (Border)objSP.Children[0];
                Border objBorder1 = (Border)objSP.Children[1];
                objBorder.Background = Brushes.Transparent;
                objBorder1.Background = Brushes.Transparent;
                ((TextBlock)objBorder1.Child).Foreground = Brushes.Transparent;
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }
        #endregion Mouse Events

        #region Key board events

        #endregion Key board events
        /// <summary>
        /// Marks every key press on a splitter as handled, so keyboard input cannot resize the
        /// chart rows through the GridSplitter's built-in key handling.
        /// </summary>
        private void gridSplitter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                e.Handled = true;
            }
            catch (Exception exp)
            {
                ExceptionHandler.HandUnhandledException(GeneralEvents.Reference, ExceptionHandler.GET_MEMBER_NAME(), exp);
            }
        }
        #endregion Methods
    }
}
