/*
 * Handles splitter drags, crosshair setup, mouse and key input for the chart's X-axis area.
 * Dragging a splitter moves height between the XAXIS canvases above and below it, updates those
 * grid rows, re-renders the affected canvases and then redraws the chart. BuildCrossHairDictionary
 * fills the crosshair field table for the current data type. D creates the floating crosshair list
 * on first use, rebinds it and places it beside the mouse through SetCrossHairPosition. Escape or
 * Delete clears user symbols and texts from the YAXIS canvas and disposes one tool, and every
 * handler reports exceptions through GeneralEvents.RaiseSendExceptionMessage.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Linq;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.WpfChart.Tools;

using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;

///--------------------------------------------------------------------------
namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer : UserControl
    {
        /// <summary>
        /// Split between Hori Scroll and the AXIS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            try
            {
                // The splitter's row is the reference: XAXIS canvases in the row just above it
                // gain the drag amount, and those two rows below it lose the same amount. With one
                // canvas per row, the two rows keep their combined height.
                GridSplitter tmpSplitter = (GridSplitter)sender;
                int tmpIndex = Grid.GetRow(tmpSplitter);
                List<Canvas> ctopCanvasList = new List<Canvas>();
                List<Canvas> btmCanvasList = new List<Canvas>();

                for (int i = 0; i < this.grdCenter.Children.Count; i++)
                {
                    if (Grid.GetRow(this.grdCenter.Children[i]) == tmpIndex - 1)
                    {
                        if (this.grdCenter.Children[i] is Canvas)
                        {
                            // Only canvases tagged XAXIS are collected; other children in these
                            // rows are skipped.
                            if (((Canvas)this.grdCenter.Children[i]).Tag.Equals((object)"XAXIS"))
                            {
                                ctopCanvasList.Add((Canvas)this.grdCenter.Children[i]);
                            }
                        }
                    }

                    if (Grid.GetRow(this.grdCenter.Children[i]) == tmpIndex + 2)
                    {
                        if (this.grdCenter.Children[i] is Canvas)
                        {
                            if (((Canvas)this.grdCenter.Children[i]).Tag.Equals((object)"XAXIS"))
                            {
                                btmCanvasList.Add((Canvas)this.grdCenter.Children[i]);
                            }
                        }
                    }
                }

                // The two clamps below bound the drag by the canvas heights: it can't exceed any
                // bottom canvas's height, nor go below minus any top canvas's height. Example: top
                // 200, bottom 100 and a drag of +130 is cut to +100, leaving 300 and 0.
                double change = e.VerticalChange;
                foreach (Canvas cnvs in btmCanvasList)
                {
                    change = Math.Min(change, cnvs.Height);
                }
                foreach (Canvas cnvs in ctopCanvasList)
                {
                    change = Math.Max(change, -cnvs.Height);
                }

                foreach (Canvas cnvs in ctopCanvasList)
                {
                    // Example: with a top canvas of 200, a bottom canvas of 100 and a drag of +30,
                    // they become 230 and 70. The change is limited above so that no height goes
                    // negative.
                    cnvs.Height = cnvs.Height + change;
                }

                // The row height follows only the first top canvas. If no XAXIS canvas sits in
                // that row, First throws, and the catch reports it before any row or redraw
                // changes.
                this.grdCenter.RowDefinitions[tmpIndex - 1].Height = new GridLength(ctopCanvasList.First().Height);

                foreach (Canvas cnvs in btmCanvasList)
                {
                    cnvs.Height = cnvs.Height - change;
                }

                this.grdCenter.RowDefinitions[tmpIndex + 2].Height = new GridLength(btmCanvasList.First().Height);

                // Entries are matched by reference on ChartCanvas, so only canvases from the two
                // resized rows go through RenderGraph and GC. Draw then runs once for the whole
                // chart.
                foreach (KeyValuePair<string, cCanvasInfo> kvp in this.DicCanvasCollection)
                {
                    if (ctopCanvasList.Contains(kvp.Value.ChartCanvas) || btmCanvasList.Contains(kvp.Value.ChartCanvas))
                    {
                        this.chartData.RenderGraph(kvp.Value.ChartCanvas);

                        this.GC(kvp.Value);
                    }
                }

                this.Draw();

            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }
        /// <summary>
        /// Refills the caller's dictionary with empty rows keyed by field name: time fields that
        /// depend on the data type, then Open, High, Low, Close and Volume. Clearing first keeps
        /// Add from throwing on keys left from an earlier call.
        /// </summary>
        public void BuildCrossHairDictionary(Dictionary<string, CrossHairData> dic)
        {
            try
            {
                dic.Clear();

                // EOD gets Date only, tick gets Time only and intraday gets both. Any other type
                // gets neither, which leaves just the five price and volume rows.
                switch (this.GraphKey.GraphDataType)
                {
                    case GraphDataType.DATA_EOD:
                        dic.Add("Date", new CrossHairData { Field = "Date", Value = "" });
                        break;
                    case GraphDataType.DATA_TICK:
                        dic.Add("Time", new CrossHairData { Field = "Time", Value = "" });
                        break;
                    case GraphDataType.DATA_INTRADAY:
                        dic.Add("Time", new CrossHairData { Field = "Time", Value = "" });
                        dic.Add("Date", new CrossHairData { Field = "Date", Value = "" });
                        break;
                    default:
                        break;
                }

                dic.Add("Open", new CrossHairData { Field = "Open", Value = "" });
                dic.Add("High", new CrossHairData { Field = "High", Value = "" });
                dic.Add("Low", new CrossHairData { Field = "Low", Value = "" });

                dic.Add("Close", new CrossHairData { Field = "Close", Value = "" });
                dic.Add("Volume", new CrossHairData { Field = "Volume", Value = "" });
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }

        /// <summary>
        /// The crosshair window is created once and reused on later calls. Its rows are refilled
        /// through BuildDataDictionary, and it is positioned next to the mouse. The window ends
        /// this method collapsed.
        /// </summary>
        void D()
        {
            try
            {
                if (this.crosshairFloating == null)
                {
                    this.crosshairFloating = new CrossHairWindow(this);
                }

                this.BuildDataDictionary(dicCrossHairData);
                // Setting ItemsSource to null before assigning the same Values collection forces
                // the ListView to rebuild its items, because a same-reference assignment raises no
                // change. UpdateLayout then measures the list, so SetCrossHairPosition reads a
                // current ActualWidth and ActualHeight.
                this.crosshairFloating.lvCrossHair.ItemsSource = null;
                this.crosshairFloating.lvCrossHair.ItemsSource = this.dicCrossHairData.Values;
                this.crosshairFloating.lvCrossHair.UpdateLayout();
                this.crosshairFloating.Visibility = Visibility.Collapsed;

                this.SetCrossHairPosition();//set the cross hair position
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }

        /// <summary>
        /// Function to set Cross Hair Position
        /// </summary>
        public void SetCrossHairPosition()
        {
            // crosshairFloating must already exist, as D ensures. Otherwise the
            // NullReferenceException ends in the catch, and the position is left unchanged.
            try
            {
                // Places the list 5 units right of and below the mouse. It flips to the left or
                // above when its laid-out size would reach grdCenter's Width or Height. Example:
                // Width 800, mouse X 700 and list width 150 give 850 >= 800, so xPos = 700 - 150 -
                // 5 = 545. With mouse X 300, xPos is 305.
                double xPos = 0, yPos = 0;
                Point pntMouse = Mouse.GetPosition(this.grdCenter);
                Point pntImg = new Point(this.crosshairFloating.lvCrossHair.ActualWidth, this.crosshairFloating.lvCrossHair.ActualHeight);

                //Check Width
                if ((pntMouse.X + pntImg.X) >= (this.grdCenter.Width))
                {
                    xPos = (pntMouse.X - pntImg.X) - 5;
                }
                else
                {
                    xPos = pntMouse.X + 5;
                }

                //Check Height
                if ((pntMouse.Y + pntImg.Y) >= (this.grdCenter.Height))
                {
                    yPos = (pntMouse.Y - pntImg.Y) - 5;
                }
                else
                {
                    yPos = pntMouse.Y + 5;
                }

                this.crosshairFloating.Left = xPos;
                this.crosshairFloating.Top = yPos;
            }
            catch (System.Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }
        #region Private Functions

        #region Mouse Events

        private void cnvsTop_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.OnWPFChartMouseUpEvent != null)
                {
                    // Only the right button raises OnWPFChartMouseUpEvent, and only when a handler is attached.
                    if (e.ChangedButton == MouseButton.Right)
                    {
                        this.OnWPFChartMouseUpEvent();
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }
        private void cnvsXAxis_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Wheel input over the X axis is forwarded with the YAXIS canvas, so that key must
                // exist in DicCanvasCollection or the catch below handles a KeyNotFoundException.
                cCanvasInfo cnvsInfo = this.DicCanvasCollection["YAXIS"];

                this.canvas_MouseWheel(cnvsInfo.ChartCanvas, e);
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }
        #endregion
        private void cnvsXAxis_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // fa is kept at the X-axis canvas's size on every resize, using the new size from
                // the event.
                this.fa.Width = e.NewSize.Width;
                this.fa.Height = e.NewSize.Height;
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }
        ///------------------------------------------------------
        /// <summary>
        /// Key handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void canvas_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Canvas tmpCanvas = (Canvas)sender;

                // While mnuEqual is set, one key press is consumed and resets it, and no clearing
                // happens on that press.
                if (this.mnuEqual == true)
                {
                    this.mnuEqual = false;
                    return;
                }

                // Escape and Delete act alike. Any other key does nothing past the mnuEqual check
                // above.
                if (e.Key == Key.Escape || e.Key == Key.Delete)
                {
                    if (this.lstSymbols.Count > 0)
                    {
                        // Stepping i back after RemoveAt keeps the loop from skipping the element
                        // that slides into slot i. Example: with two WPFChartUser symbols, i = 0
                        // removes the first and i becomes -1. The increment brings it back to 0,
                        // so the second is removed too. Entries with another tooluser stay both in
                        // the list and on the canvas.
                        for (int i = 0; i < this.lstSymbols.Count; i++)
                        {
                            if (this.lstSymbols[i].tooluser == ("WPFChartUser"))
                            {
                                ((Canvas)this.DicCanvasCollection["YAXIS"].ChartCanvas).Children.Remove(this.lstSymbols[i]);
                                this.lstSymbols.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    this.mnuDrawing = false;

                    if (this.lstTexts.Count > 0)
                    {
                        // Texts are cleared with the same step-back loop and the same WPFChartUser
                        // filter. The YAXIS entry is looked up only when a matching item is found.
                        for (int i = 0; i < this.lstTexts.Count; i++)
                        {
                            if (this.lstTexts[i].tooluser == ("WPFChartUser"))
                            {
                                ((Canvas)this.DicCanvasCollection["YAXIS"].ChartCanvas).Children.Remove(this.lstTexts[i]);
                                this.lstTexts.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    this.mnuCrsrTimeDate = false;

                    // At most one tool is removed per key press, even when several tools match.
                    ITools tool = null;

                    foreach (ITools tl in this.lstTools)
                    {
                        // The last matching tool in the list wins. When mnuCHSwitch is true every tool
                        // matches, so the last tool in lstTools is chosen.
                        if (tl.ToolState == 0
                            || tl.IsModify
                            || this.mnuCHSwitch == true)
                        {
                            tool = tl;
                        }
                    }

                    // When no tool matches, lstTools and ez are left unchanged.
                    if (tool != null)
                    {
                        // Symbol tools also have their PivotTool element removed from ez's
                        // children, and this happens before the tool is disposed.
                        if (tool.toolType == WPFChartConstants.ToolTypes.SYMBOL)
                        {
                            this.ez.Children.Remove(tool.PivotTool);
                        }
                        // The tool is disposed before it is taken out of lstTools.
                        tool.Dispose();
                        bool res = this.lstTools.Remove(tool);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }
        #endregion
    }
}
