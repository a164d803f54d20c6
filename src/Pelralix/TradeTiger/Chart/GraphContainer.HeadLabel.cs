/*
 * Paints a strip of quote cells for the active graph and lays out the caption rectangles and
 * combined caption text of the main graphs and their sub graphs. UpdateBidData pushes the best
 * bid, best ask and two depth values into their panels and sets the strip's AbsoluteBounds, using
 * the same Y formula that GenerateHeadLabel uses to paint. GenerateHeadLabel draws the cells left
 * to right on a caller-supplied Graphics and keeps each cell rectangle in a field.
 * Generate_SGCaption relabels studies by chart type, measures headers to place label and value
 * rectangles, and then builds each parent graph's "header|sub|sub" text in lblCBName1. Every
 * method reports exceptions through GeneralEvents.Reference.OnExceptionMessage and does not
 * rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The container control on which the individual graph controls are placed.
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Updates the four depth panels, then recomputes the strip bounds. The width comes from
        /// FormWidthAccording2 and the height is fixed at 20. If any step throws, AbsoluteBounds
        /// keeps its earlier value, because it is assigned last.
        /// </summary>
        public void UpdateBidData(MarketDepthVO mktVo)
        {
            try
            {
                upDateBidPanel(mktVo.depth.bestBid);
                upDateAskPanel(mktVo.depth.bestAsk);
                upDateLowPanel(mktVo.depth.all0Depth);
                upDateHighPanel(mktVo.depth.all20Depth);
                int width = (int)FormWidthAccording2();

                Rectangle rec;
                // The active graph is found by the key GtyToString(Gty). Any exception from this
                // lookup is caught below and reported, and the bounds are not updated.
                var gtRec = graphInstContainer[this.GtyToString(Gty)].ClientRectangle;
                // The strip sits 18 pixels above the bottom of the active graph plus the bid panel
                // height, capped at the form height. For example, a bottom of 300 and a
                // BidPanelHeight of 40 give 322, and a form height of 310 caps it to 310.
                // GenerateHeadLabel computes the same value, so the two must change together.
                var depthY = gtRec.Bottom + BidPanelHeight - 18;
                if (depthY > TakeFormHeight())
                {
                    depthY = (int)TakeFormHeight();
                }
                rec = new Rectangle((int)TakeFormXAbsolute(), depthY, width, 20);

                AbsoluteBounds = rec;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionMessage(this, "UpdateBidData()" + ex.Message + "|" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Paints on the Graphics it is given and never disposes it. It creates its own font and
        /// two brushes, and the finally block releases them. isIgnite is set to true on every call,
        /// even when nothing is painted.
        /// </summary>
        public void GenerateHeadLabel(Graphics dc)
        {
            Font font = null;
            SolidBrush askGradientBrush = null;
            SolidBrush bidGradientBrush = null;
            try
            {
                SizeF size;
                int offset = 0;
                isIgnite = true;
                // Format string for the rates. It is CURRENCY for the WCF and MCF exchanges and
                // PREMIUM otherwise, and it applies to the bid, ask, low and high rates. The
                // spread always uses PREMIUM.
                string ig = "";
                string Key = this.GtyToString(Gty);
                font = new System.Drawing.Font(GlobalConstants.FontFamily(GlobalConstants.FormGeneral), GlobalConstants.FormFontSize(GlobalConstants.FormGeneral), GlobalConstants.FormFontStyle(GlobalConstants.FormGeneral));
                askGradientBrush = new System.Drawing.SolidBrush(GlobalConstants.FormAskPanelBorderColor(GlobalConstants.FormGeneral));
                bidGradientBrush = new System.Drawing.SolidBrush(GlobalConstants.FormBidPanelBorderColor(GlobalConstants.FormGeneral));
                // Both get the active graph pen colour. aqx outlines every cell and bev draws
                // every cell's text.
                aqx.Color = GlobalConstants.FormActiveGraphPenColor(GlobalConstants.FormGeneral);
                bev.Color = GlobalConstants.FormActiveGraphPenColor(GlobalConstants.FormGeneral);

                // Cells are painted only when TakeIsLayout returns null or empty. In any other
                // case, only FormWidthAccording2 runs.
                if (string.IsNullOrEmpty(this.TakeIsLayout()))
                {
                if (this.CurrentInstrument.exch == Constants.WCF || this.CurrentInstrument.exch == Constants.MCF)
                {
                    ig = Caption.Constants.CURRENCY;
                }
                else
                {
                    ig = Caption.Constants.PREMIUM;
                }
                // offset starts at the form's absolute X and moves past each cell's Right edge
                // plus one pixel. For example, starting at 10, the 30-wide 'B' cell ends at 40 and
                // the next cell starts at 41.
                offset = (int)TakeFormXAbsolute();
                    Rectangle gtRec = graphInstContainer[Key].ClientRectangle;
                    var depthY = gtRec.Bottom + BidPanelHeight - 18;
                if (depthY > TakeFormHeight())
                {
                    depthY = (int)TakeFormHeight();
                }

                    #region Symbol Related labels and events

                    // Nothing is drawn unless the bid panel has a positive height and bdo is
                    // checked.
                    if (BidPanelHeight > 0)
                    {
                    if (this.bdo.Checked)
                    {

                        //Paint 'B'
                        size = dc.MeasureString(Caption.Constants.BUTTON_LINK, HeadFont);
                        // Each cell rectangle is stored in its own field (aun through auy), so it
                        // outlives this call. Text is centred at X + Width/2 - textWidth/2, and
                        // integer division truncates each half.
                        this.aun = new Rectangle(offset, depthY, 30, (int)size.Height);
                        dc.DrawRectangle(aqx, this.aun);
                        // Cells of this first group ('B', bid quantity, bid rate) and the
                        // PERIOD_TAB, low, EXPIRY and spread cells are filled with the brush built
                        // from the ask panel border colour. The 'A', ask quantity, ask rate,
                        // toggle and high cells use the bid panel border colour.
                        dc.FillRectangle(askGradientBrush, this.aun);
                        dc.DrawString(Caption.Constants.BUTTON_LINK, font, bev,
                            ((this.aun.X + (aun.Width / 2) - (int)(size.Width / 2))), this.aun.Y);
                        offset = this.aun.Right + 1;

                        //Paint bid quantity
                        string strDisp = this.BidQty.ToString();
                        size = dc.MeasureString(strDisp, HeadFont);
                        this.auo = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.auo);
                        dc.FillRectangle(askGradientBrush, this.auo);
                        dc.DrawString(strDisp, font, bev, ((this.auo.X + this.auo.Width / 2 - (int)(size.Width / 2))), this.auo.Y);
                        offset = this.auo.Right + 1;

                        //Paint bid rate
                        strDisp = this.BidRate.ToString(ig);
                        size = dc.MeasureString(strDisp, HeadFont);
                        this.aup = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.aup);
                        dc.FillRectangle(askGradientBrush, this.aup);
                        dc.DrawString(strDisp, font, bev, ((this.aup.X + this.aup.Width / 2 - (int)(size.Width / 2))), this.aup.Y);
                        offset = this.aup.Right + 1;

                        //Paint 'A'
                        size = dc.MeasureString("A", HeadFont);
                        this.auq = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.auq);
                        dc.FillRectangle(bidGradientBrush, this.auq);
                        dc.DrawString("A", font, bev, ((this.auq.X + this.auq.Width / 2 - (int)(size.Width / 2))), this.auq.Y);
                        offset = this.auq.Right + 1;

                        //Paint ask quantity
                        strDisp = this.AskQty.ToString();
                        size = dc.MeasureString(strDisp, HeadFont);
                        this.aur = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.aur);
                        dc.FillRectangle(bidGradientBrush, this.aur);
                        dc.DrawString(strDisp, font, bev, ((this.aur.X + this.aur.Width / 2 - (int)(size.Width / 2))), this.aur.Y);
                        offset = this.aur.Right + 1;

                        //Paint ask rate
                        strDisp = this.AskRate.ToString(ig);
                        size = dc.MeasureString(strDisp, HeadFont);
                        this.aus = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.aus);
                        dc.FillRectangle(bidGradientBrush, this.aus);
                        dc.DrawString(strDisp, font, bev, ((this.aus.X + this.aus.Width / 2 - (int)(size.Width / 2))), this.aus.Y);
                        offset = this.aus.Right + 1;

                        // PERIOD_TAB is a fixed caption cell placed before the low rate. The
                        // toggle and EXPIRY caption cells further on follow the same measure,
                        // outline, fill and advance pattern.
                        size = dc.MeasureString(Caption.Constants.PERIOD_TAB, HeadFont);
                        this.aut = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.aut);
                        dc.FillRectangle(askGradientBrush, this.aut);
                        dc.DrawString(Caption.Constants.PERIOD_TAB, font, bev,
                            ((this.aut.X + (aut.Width / 2) - (int)(size.Width / 2))), this.aut.Y);
                        offset = this.aut.Right + 1;

                        strDisp = this.LowRate.ToString(ig);
                        size = dc.MeasureString(strDisp, HeadFont);
                        this.auu = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.auu);
                        dc.FillRectangle(askGradientBrush, this.auu);
                        dc.DrawString(strDisp, font, bev, ((this.auu.X + auu.Width / 2 - (int)(size.Width / 2))), this.auu.Y);
                        offset = this.auu.Right + 1;

                        size = dc.MeasureString(Caption.Constants.BUTTON_LINK_TOGGLE, HeadFont);
                        this.auv = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.auv);
                        dc.FillRectangle(bidGradientBrush, this.auv);
                        dc.DrawString(Caption.Constants.BUTTON_LINK_TOGGLE, font, bev,
                            ((this.auv.X + (auv.Width / 2) - (int)(size.Width / 2))), this.auv.Y);
                        offset = this.auv.Right + 1;

                        strDisp = this.HighRate.ToString(ig);
                        size = dc.MeasureString(strDisp, HeadFont);
                        this.auw = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.auw);
                        dc.FillRectangle(bidGradientBrush, this.auw);
                        dc.DrawString(strDisp, font, bev, ((this.auw.X + auw.Width / 2 - (int)(size.Width / 2))), this.auw.Y);
                        offset = this.auw.Right + 1;

                        size = dc.MeasureString(Caption.Constants.EXPIRY, HeadFont);
                        this.aux = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.aux);
                        dc.FillRectangle(askGradientBrush, this.aux);
                        dc.DrawString(Caption.Constants.EXPIRY, font, bev, ((this.aux.X + this.aux.Width / 2 - (int)(size.Width / 2))), this.aux.Y);
                        offset = this.aux.Right + 1;

                        double num = Math.Round(Convert.ToDouble(this.Spread), 2);
                        strDisp = num.ToString(Caption.Constants.PREMIUM);
                        size = dc.MeasureString(strDisp, HeadFont);
                        this.auy = new Rectangle(offset, depthY, (int)size.Width, (int)size.Height);
                        dc.DrawRectangle(aqx, this.auy);
                        dc.FillRectangle(askGradientBrush, this.auy);
                        dc.DrawString(strDisp, font, bev, ((this.auy.X + auy.Width / 2 - (int)(size.Width / 2))), this.auy.Y);
                        offset = this.auy.Right + 1;
                    }
                    }
                        #endregion
                }
                // Runs on both the painting and the layout path; its return value is discarded
                // here.
                FormWidthAccording2();
            }
            catch (System.ArgumentNullException ax)
            {
                // ArgumentNullException is reported exactly like any other exception, under the
                // same method tag.
                GeneralEvents.Reference.OnExceptionMessage(this, "GenerateHeadLabel()" + ax.Message + "|" + ax.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionMessage(this, "GenerateHeadLabel()" + ex.Message + "|" + ex.StackTrace);
            }
            finally
            {
                // Each object is disposed only if it was created, which covers an exception thrown
                // while building the font or a brush.
                if (font != null)
                {
                    font.Dispose();
                }
                if (askGradientBrush != null)
                {
                    askGradientBrush.Dispose();
                }
                if (bidGradientBrush != null)
                {
                    bidGradientBrush.Dispose();
                }
            }
        }


        /// <summary>
        /// Returns CurrentInstrument.period. Any exception, for example a NullReferenceException
        /// when CurrentInstrument is null, is reported with a null sender and the method returns
        /// null, so callers must allow for null.
        /// </summary>
        public string TickIntervalForHeadLabel()
        {
            try
            {
                return this.CurrentInstrument.period;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionMessage(null, "GenerateHeadLabel()" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Lays out the title and the sub graph captions
        /// </summary>
        public void Generate_SGCaption()
        {
            // dc is created inside this method, so this method owns it and releases it.
            Graphics dc = null;
            try
            {
                // Caption layout is skipped entirely while IsLayout() is true.
                if (IsLayout() == false)
                {
                    dc = null;
                    // CreateGraphics is marshalled to the UI thread when needed. Invoke blocks
                    // until the delegate has run, so dc is assigned before the null check below,
                    // and it is then used on the calling thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)(() => { dc = this.CreateGraphics(); }));
                    }
                    else
                    {
                            dc = this.CreateGraphics();
                    }
                    if (dc == null)
                        return;

                    SizeF size;
                    StringBuilder offsetString = new StringBuilder();
                    var chartType = ChartType;
                    GraphDesigner gDesigner;
                    string Key;
                    // Line, Bar, Candle and EnhancedCandleStick relabel the study of the active
                    // graph with a fixed constant. Renko instead works on the first graph whose
                    // key contains "StudyControl". Chart types not listed leave every study
                    // unchanged.
                    switch (chartType)
                    {
                        case WinFormChartConstant.ChartType.Line:
                            Key = this.GtyToString(Gty);
                            if (!string.IsNullOrEmpty(Key))
                            {
                                gDesigner = graphInstContainer[Key];
                                gDesigner?.ModifyStudy(Constants.SG_LINE);
                            }
                            break;
                        case WinFormChartConstant.ChartType.Bar:
                            Key = this.GtyToString(Gty);
                            if (!string.IsNullOrEmpty(Key))
                            {
                                gDesigner = graphInstContainer[Key];
                                gDesigner?.ModifyStudy(Constants.SG_HLC);
                            }
                            break;
                        case WinFormChartConstant.ChartType.Candle:
                            Key = this.GtyToString(Gty);
                            if (!string.IsNullOrEmpty(Key))
                            {
                                gDesigner = graphInstContainer[Key];
                                gDesigner?.ModifyStudy(Constants.SG_CANDLE);
                            }
                            break;
                        case WinFormChartConstant.ChartType.RenkoChart:
                            GraphDesigner selectedGraph;
                            // The key is taken in the container's enumeration order. If no key
                            // matches, the method returns early, and the finally block still
                            // disposes dc.
                            string selectedGraphKey = this.graphInstContainer.Keys.FirstOrDefault(o => o.Contains("StudyControl"));

                            if (string.IsNullOrEmpty(selectedGraphKey))
                                return;

                            selectedGraph = this.graphInstContainer[selectedGraphKey];
                            // Format for the brick size in the Renko captions, switched from
                            // PREMIUM to CURRENCY when iscurrency is set.
                            var premiumLabel = $"{Constants.PREMIUM}";
                            if(this.iscurrency)
                            {
                                premiumLabel = $"{Constants.CURRENCY}";
                            }
                            if (selectedGraph != null)
                            {
                                // IsRenko is set before the study is relabelled with SG_RENKO and
                                // then given the detailed caption.
                                selectedGraph.IsRenko = true;
                                selectedGraph.ModifyStudy(Constants.SG_RENKO);
                                var settings = ((IStudy)selectedGraph.Indicator).settings;
                                // For intraday data, any type other than fixed is shown as
                                // RENKO_DEFAULT_TYPE, together with exchange, symbol and formatted
                                // brick size, while fixed shows the type and the raw brick size.
                                // Non-intraday data has three cases: fixed shows type and raw
                                // size, types other than percentage show exchange, symbol and size
                                // without the type, and percentage shows all four. Every caption
                                // ends with '%'.
                                if (GraphKey.DataType == GraphDataType.Intraday)
                                {
                                    var renkoType = settings[Constants.RENKO_TYPE].ToString();
                                    if (renkoType != Constants.RENKO_FIXED)
                                    {
                                        renkoType = Constants.RENKO_DEFAULT_TYPE;
                                        // The brick size passes through Convert.ToSingle before
                                        // formatting. A value that cannot be parsed throws, and
                                        // the catch below reports it, leaving only the SG_RENKO
                                        // label.
                                        selectedGraph.ModifyStudy(string.Format("{0} | {1} | {2} | {3} | {4}%", selectedGraph.Header, renkoType, settings[Constants.EXCHANGE].ToString(), settings[Constants.SYMBOL].ToString(), Convert.ToSingle(settings[Constants.RENKO_BRICK_SIZE].ToString()).ToString(premiumLabel)));
                                    }
                                    else
                                    {
                                        selectedGraph.ModifyStudy(string.Format("{0} | {1} | {2}%", selectedGraph.Header, renkoType, settings[Constants.RENKO_BRICK_SIZE].ToString()));
                                    }
                                }
                                else if (settings[Constants.RENKO_TYPE].ToString() == Constants.RENKO_FIXED)
                                {
                                    selectedGraph.ModifyStudy(string.Format("{0} | {1} | {2}%", selectedGraph.Header, settings[Constants.RENKO_TYPE].ToString(), settings[Constants.RENKO_BRICK_SIZE].ToString()));
                                }
                                else if (settings[Constants.RENKO_TYPE].ToString() != Constants.RENKO_PERCENTAGE)
                                {
                                    selectedGraph.ModifyStudy(string.Format("{0} | {1} | {2} | {3}%", selectedGraph.Header, settings[Constants.EXCHANGE].ToString(), settings[Constants.SYMBOL].ToString(), Convert.ToSingle(settings[Constants.RENKO_BRICK_SIZE].ToString()).ToString(premiumLabel)));
                                }
                                else
                                {
                                    selectedGraph.ModifyStudy(string.Format("{0} | {1} | {2} | {3} | {4}%", selectedGraph.Header, settings[Constants.RENKO_TYPE].ToString(), settings[Constants.EXCHANGE].ToString(), settings[Constants.SYMBOL].ToString(), Convert.ToSingle(settings[Constants.RENKO_BRICK_SIZE].ToString()).ToString(premiumLabel)));
                                }
                            }
                            break;
                        case WinFormChartConstant.ChartType.EnhancedCandleStick:
                            Key = this.GtyToString(Gty);
                            if (!string.IsNullOrEmpty(Key))
                            {
                                gDesigner = graphInstContainer[Key];
                                gDesigner?.ModifyStudy(Constants.HEIKIN_ASHI);
                            }
                            break;
                    }

                    if (dc == null)
                        return;
                    // The first pass places every graph whose SGState is set at its own absolute X
                    // and Y. Its label rectangle is sized to its header in TitleFont, and its
                    // value rectangle is sized to "0.0" and placed right after the label. The pass
                    // also collects each such graph's key followed by "||".
                    var graphInstContainerValues = this.graphInstContainer.Values.GetEnumerator();
                    while (graphInstContainerValues.MoveNext())
                    {
                        var graph = graphInstContainerValues.Current;
                        if (graph.SGState)
                        {
                            size = dc.MeasureString(graph.Header, graph.TitleFont());
                            graph.recClientAreaLabel =
                            new Rectangle((int)graph.XAbsolute,
                                (int)graph.YAbsolute,
                                (int)size.Width,
                                (int)size.Height);

                            size = dc.MeasureString("0.0", graph.TitleFont());
                            graph.recClientAreaTrader =
                            new Rectangle((int)graph.recClientAreaLabel.X + graph.recClientAreaLabel.Width,
                                (int)graph.YAbsolute,
                                (int)size.Width,
                                (int)size.Height);

                            offsetString.Append(this.GtyToString(graph.Gty) + "||");
                        }
                    }

                    // Drops one trailing '|' and splits on '|' with empty entries removed. For
                    // example, "A||B||" becomes "A||B|" and then ["A", "B"].
                    offsetString.Remove(offsetString.Length - 1, 1);
                    string[] offsetArry = offsetString.ToString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    int offset;
                    // For each placed graph, layout starts at the right edge of its value
                    // rectangle. Every visible graph without SGState whose tick_iter maps to that
                    // key is chained after it in container order. For example, with a parent edge
                    // of 120, a 50-wide header and a 20-wide "0.0", the label spans 121–171, the
                    // value 171–191, and the next sub graph starts at 192.
                    for (int i = 0; i < offsetArry.Length; i++)
                    {
                        offset = graphInstContainer[offsetArry[i]].recClientAreaTrader.Right;

                        graphInstContainerValues = this.graphInstContainer.Values.GetEnumerator();
                        while (graphInstContainerValues.MoveNext())
                        {
                            GraphDesigner graph = graphInstContainerValues.Current;

                            // Graphs keyed TAB_CHART are never placed as sub graphs.
                            if (!this.GtyToString(graph.Gty).Equals(Constants.TAB_CHART))
                            {
                                var subGraphCaption = this.IGtyToString(graph.tick_iter);
                                if (graph.SGState)
                                {
                                    continue;
                                }
                                if (subGraphCaption == offsetArry[i])
                                {
                                    if (graph.IsVisible)
                                    {
                                        size = dc.MeasureString(graph.Header, graph.TitleFont());
                                        graph.recClientAreaLabel =
                                        new Rectangle(offset + 1,
                                            (int)graph.YAbsolute,
                                            (int)size.Width,
                                            (int)size.Height);

                                        offset = graph.recClientAreaLabel.Right;

                                        size = dc.MeasureString("0.0", graph.TitleFont());
                                        graph.recClientAreaTrader =
                                        new Rectangle((int)graph.recClientAreaLabel.Right,
                                            (int)graph.YAbsolute,
                                            (int)size.Width,
                                            (int)size.Height);

                                        offsetString.Append(this.GtyToString(graph.Gty) + "||");

                                        offset = graph.recClientAreaTrader.Right;
                                    }
                                }
                            }
                        }
                    }

                    // Appends each sub graph's header to its parent's lblCBName1. The ContainsKey
                    // check skips sub graphs whose parent key is not in the container.
                    graphInstContainerValues = this.graphInstContainer.Values.GetEnumerator();
                    while (graphInstContainerValues.MoveNext())
                    {
                        var graph = graphInstContainerValues.Current;
                        string currentGraph = this.IGtyToString(graph.tick_iter);
                        if (graph.SGState)
                        {
                            continue;
                        }
                        if (graphInstContainer.ContainsKey(currentGraph))
                        {
                            var curGraphDesigner = graphInstContainer[currentGraph];
                            curGraphDesigner.lblCBName1 = curGraphDesigner.lblCBName1 + "|" + graph.Header;
                        }
                    }

                    // Main graphs and any graph that has sub graphs are reset to their own header
                    // here. This discards what the earlier pass appended, so the next pass
                    // rebuilds "header|sub|sub".
                    graphInstContainerValues = this.graphInstContainer.Values.GetEnumerator();
                    while (graphInstContainerValues.MoveNext())
                    {
                        var graph = graphInstContainerValues.Current;

                        // A graph is reset when its SGState is set or when some graph without
                        // SGState points to it through tick_iter. Any other graph keeps its
                        // lblCBName1. The Any call rescans every graph for each graph.
                        if (graph.SGState || this.graphInstContainer.Values.Any(g => !g.SGState && this.IGtyToString(g.tick_iter) == this.GtyToString(graph.Gty)))
                        {
                            graph.lblCBName1 = graph.Header;
                        }
                    }

                    // After the reset, each graph without SGState appends its header to its parent
                    // in container order. A parent with two sub graphs ends up as
                    // "Header|Sub1|Sub2".
                    graphInstContainerValues = this.graphInstContainer.Values.GetEnumerator();
                    while (graphInstContainerValues.MoveNext())
                    {
                        var graph = graphInstContainerValues.Current;
                        string currentGraph = this.IGtyToString(graph.tick_iter);
                        if (!graph.SGState)
                        {
                            if (this.graphInstContainer.ContainsKey(currentGraph))
                            {
                                GraphDesigner curGraph = this.graphInstContainer[currentGraph];
                                curGraph.lblCBName1 = curGraph.lblCBName1 + "|" + graph.Header;
                            }
                        }
                    }

                    // The Graphics is released here on the normal path; the finally block below
                    // also releases it after the early return and exceptions.
                    dc.Dispose();
                }


            }
            catch (Exception x)
            {
                // The exception is reported and not rethrown, so headers and rectangles can be
                // left partly updated.
                GeneralEvents.Reference.OnExceptionMessage(this, "Generate_SGCaption()" + x.Message + "|" + x.StackTrace);
            }
            finally
            {
                if (dc != null)
                {
                    dc.Dispose();
                }
            }
        }
    }
}
