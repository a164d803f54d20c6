/*
 * Draws the option-chain views of a study: GetOIPen builds a styled pen for one open-interest
 * level, DrawOptionLineGraph draws each result series as a connected line, and DrawOptionBarGraph
 * draws each series as bars around a zero baseline. Both draw methods copy the study's result
 * dictionary under a lock and pick a series whose strike range overlaps MTMStrike..OTMCall,
 * returning if they cannot find one. They then scale prices into pixels from the OTMPut..OTMCall
 * range and map each series' first strike to a column relative to MTMStrike. Finally they hand
 * each item to DrawLineStrike or DrawBarStrike, passing position state by ref so each call
 * continues from the previous one.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;

    public partial class GraphDesigner
    {
        /// <summary>
        /// Maps the selector key to one of acOiData's six level strings: call5, call10 and call20
        /// map to Call1 to Call3, and put5, put10 and put20 map to Put1 to Put3. It derives the
        /// pen's color, width and dash style from that string and returns the string through label.
        /// A null or unrecognised key yields a default white pen with label equal to the key. A new
        /// Pen is created on every call and is not disposed here, so the caller must dispose it.
        /// </summary>
        private Pen GetOIPen(string strSingleOIColor, OISupportResistance acOiData, out string label)
        {
            Pen pen = new Pen(Color.White);
            label = strSingleOIColor;
            try
            {
                if (strSingleOIColor != null)
                {
                    if (strSingleOIColor == "call5")
                    {
                        pen.Color = GraphBackGroundUtility.GetGraphBackGodColor(acOiData.Call1);
                        pen.Width = (float) GraphBackGroundUtility.GetGraphBackGodSize(acOiData.Call1);
                        pen.DashStyle = GraphBackGroundUtility.GetGraphDottedStyle(acOiData.Call1);
                        label = acOiData.Call1;
                    }
                    else if (strSingleOIColor == "call10")
                    {
                        pen.Color = GraphBackGroundUtility.GetGraphBackGodColor(acOiData.Call2);
                        pen.Width = (float) GraphBackGroundUtility.GetGraphBackGodSize(acOiData.Call2);
                        pen.DashStyle = GraphBackGroundUtility.GetGraphDottedStyle(acOiData.Call2);
                        label = acOiData.Call2;
                    }
                    else if (strSingleOIColor == "call20")
                    {
                        pen.Color = GraphBackGroundUtility.GetGraphBackGodColor(acOiData.Call3);
                        pen.Width = (float) GraphBackGroundUtility.GetGraphBackGodSize(acOiData.Call3);
                        pen.DashStyle = GraphBackGroundUtility.GetGraphDottedStyle(acOiData.Call3);
                        label = acOiData.Call3;
                    }
                    else if (strSingleOIColor == "put5")
                    {
                        pen.Color = GraphBackGroundUtility.GetGraphBackGodColor(acOiData.Put1);
                        pen.Width = (float) GraphBackGroundUtility.GetGraphBackGodSize(acOiData.Put1);
                        pen.DashStyle = GraphBackGroundUtility.GetGraphDottedStyle(acOiData.Put1);
                        label = acOiData.Put1;
                    }
                    else if (strSingleOIColor == "put10")
                    {
                        pen.Color = GraphBackGroundUtility.GetGraphBackGodColor(acOiData.Put2);
                        pen.Width = (float) GraphBackGroundUtility.GetGraphBackGodSize(acOiData.Put2);
                        pen.DashStyle = GraphBackGroundUtility.GetGraphDottedStyle(acOiData.Put2);
                        label = acOiData.Put2;
                    }
                    else if (strSingleOIColor == "put20")
                    {
                        pen.Color = GraphBackGroundUtility.GetGraphBackGodColor(acOiData.Put3);
                        pen.Width = (float) GraphBackGroundUtility.GetGraphBackGodSize(acOiData.Put3);
                        pen.DashStyle = GraphBackGroundUtility.GetGraphDottedStyle(acOiData.Put3);
                        label = acOiData.Put3;
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception from the style lookups is only logged, and the pen is still
                // returned with whatever properties were set before the failure.
                GeneralEvents.Reference.NotifyMessage(this, "GetPen() -Exception:" + exception.Message + "stetregk" + exception.StackTrace);
            }
            return pen;
        }

        private void DrawOptionLineGraph(Graphics graphics)
        {
            try
            {
                // Both draw methods make this call before reading any data, so it runs even when
                // the method returns early below.
                this.D(graphics);
                float pixelWidth = parent.PixelWidth;
                IStudy study = (IStudy) this.param;
                Dictionary<string, List<ResultData>> results;
                List<ResultData> optionRange;
                lock (study.GetResult())
                {
                    // The copy is taken inside the lock so the loops below can enumerate the
                    // series without holding the lock. Only the dictionary is copied; the lists
                    // inside are the study's own, and the loop snapshots each one with ToList
                    // before filtering.
                    results = new Dictionary<string, List<ResultData>>(study.GetResult());
                }
                float lastX = 0f;
                float lastY = 0f;
                // An empty result dictionary makes First throw here; the general catch at the end
                // logs it and nothing is drawn.
                optionRange = results[results.Keys.First<string>()];
                if (optionRange.Count == 0)
                {
                    return;
                }
                // A series is usable when its strikes overlap the window MTMStrike..OTMCall. The
                // first, second and third series are tried in turn, and drawing stops if none of
                // them overlaps. With only one series, a non-overlapping first series does not
                // stop drawing, because the fallback runs only when Count is greater than 1.
                if ((optionRange.First<ResultData>().StrikeIndex > this.graphData.OTMCall) || (optionRange.Last<ResultData>().StrikeIndex < this.graphData.MTMStrike))
                {
                    if (results.Count > 1)
                    {
                        optionRange = results[results.Keys.ToList<string>().Skip<string>(1).First<string>()];
                        if ((optionRange.First<ResultData>().StrikeIndex > this.graphData.OTMCall) || (optionRange.Last<ResultData>().StrikeIndex < this.graphData.MTMStrike))
                        {
                            if (results.Count <= 2)
                            {
                                return;
                            }
                            optionRange = results[results.Keys.ToList<string>().Skip<string>(2).First<string>()];
                            if ((optionRange.First<ResultData>().StrikeIndex > this.graphData.OTMCall) || (optionRange.Last<ResultData>().StrikeIndex < this.graphData.MTMStrike))
                            {
                                return;
                            }
                        }
                    }
                }
                if (pixelWidth < 0f)
                {
                    return;
                }
                if (this.isSelfGraph)
                {
                    // Both bounds are passed as floats by round-tripping them through their string
                    // form.
                    this.O(graphics, false, false, float.Parse(this.OTMCall.ToString()), float.Parse(this.OTMPut.ToString()));
                }
                List<Pen> pens = new List<Pen>();
                pens.Add(this.redPen);
                // Pixels per price unit, e.g. a 300 px client area with a 20 px label band and
                // OTMCall 150, OTMPut 10 gives 280 / 140 = 2 px per unit. Equal bounds make the
                // divisor 0 and the scale infinite.
                float scale = (this.recClientArea.Height - this.recClientAreaLabel.Height) / Convert.ToSingle((this.OTMCall - this.OTMPut).ToString());
                foreach (string key in results.Keys)
                {
                    List<ResultData> source = results[key].ToList<ResultData>().Where<ResultData>(this.IsLineStrikeVisible).ToList<ResultData>();
                    // Turns the series' first strike into a column relative to MTMStrike. For
                    // example, with MTMStrike 5, first strike 8 becomes column 3 and first strike
                    // 4 becomes column 0. An MTMStrike of 0 keeps the absolute strike index.
                    int strikeIndex = (source.Count > 0) ? source[0].StrikeIndex : 0;
                    if (this.graphData.MTMStrike == 0)
                    {
                        strikeIndex = (source.Count > 0) ? source[0].StrikeIndex : 0;
                    }
                    else if (this.graphData.MTMStrike < strikeIndex)
                    {
                        strikeIndex -= this.graphData.MTMStrike;
                    }
                    else
                    {
                        strikeIndex = 0;
                    }
                    if (source.Count<ResultData>() > 0)
                    {
                        float baseY = this.ClientAreaHeight + this.ClientAreaTop;
                        float offset;
                        // A price exactly at OTMPut gets a zero offset instead of multiplying zero
                        // by the scale, which would give NaN when the scale is infinite.
                        if (source.First<ResultData>().Price - Convert.ToSingle(this.OTMPut.ToString()) != 0f)
                        {
                            offset = (source.First<ResultData>().Price - Convert.ToSingle(this.OTMPut.ToString())) * scale;
                        }
                        else
                        {
                            offset = 0f;
                        }
                        lastY = baseY - offset;
                        // A series whose starting point is NaN is skipped entirely rather than
                        // drawn from an invalid point.
                        if (float.IsNaN(lastY))
                        {
                            continue;
                        }
                        // The first visible item only seeds the starting point, half a column left
                        // of its column. The remaining items are each drawn by DrawLineStrike,
                        // which receives the column and last point by ref so each segment joins
                        // the previous one.
                        lastX = (this.ClientAreaLeft + (strikeIndex * pixelWidth)) - (pixelWidth / 2f);
                        strikeIndex++;
                        source.Skip<ResultData>(1).ToList<ResultData>().ForEach(item => this.DrawLineStrike(graphics, pens, item, pixelWidth, scale, ref strikeIndex, ref lastX, ref lastY));
                    }
                }
                // The reference line has its own try block, so a failure there is logged with this
                // graph's name without undoing the series already drawn.
                try
                {
                    if (this.parent != null)
                    {
                        float referenceY = this.parent.A(0.01f, this.GetGraphPen().Color);
                        Pen pen = new Pen(GraphicsPreviewOptions.Current.DrawingColor);
                        pen.DashStyle = DashStyle.Dash;
                        // The dashed line is drawn only when the returned y lies strictly inside
                        // the client area.
                        if ((referenceY < this.recClientArea.Bottom) && (referenceY > this.recClientArea.Top))
                        {
                            graphics.DrawLine(pen, 0f, referenceY, this.recClientArea.Width, referenceY);
                        }
                        pen.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.NotifyMessage(this, exception.Message + "GraphDesisherError" + this.name + exception.StackTrace);
                }
            }
            catch (ArgumentOutOfRangeException exception2)
            {
                GeneralEvents.Reference.NotifyMessage(this, exception2.Message + "stetregk" + exception2.StackTrace);
            }
            catch (Exception exception3)
            {
                GeneralEvents.Reference.NotifyMessage(this, exception3.Message + "stetregk" + exception3.StackTrace);
            }
        }

        private void DrawOptionBarGraph(Graphics graphics)
        {
            // The brush and font are declared outside the try block so the finally block can
            // dispose them on every exit, including the early returns.
            SolidBrush brush = null;
            Font font = null;
            try
            {
                float pixelWidth = parent.PixelWidth;
                this.D(graphics);
                // Nothing is drawn when both bounds equal -9999.
                if ((this.OTMPut == -9999f) && (this.OTMCall == -9999f))
                {
                    return;
                }
                IStudy study = (IStudy) this.param;
                Dictionary<string, List<ResultData>> results;
                List<ResultData> optionRange;
                lock (study.GetResult())
                {
                    results = new Dictionary<string, List<ResultData>>(study.GetResult());
                }
                float lastY = 0f;
                float lastPrice = 0f;
                font = new Font(GraphicsPreviewOptions.Current.FontName, GraphicsPreviewOptions.Current.FontSize, GraphicsPreviewOptions.Current.FontStyle);
                brush = new SolidBrush(GraphicsPreviewOptions.Current.DrawingColor);
                // This series selection follows the same first, second, third overlap rule as the
                // line graph.
                optionRange = results[results.Keys.First<string>()];
                if (optionRange.Count == 0)
                {
                    return;
                }
                if ((optionRange.First<ResultData>().StrikeIndex > this.graphData.OTMCall) || (optionRange.Last<ResultData>().StrikeIndex < this.graphData.MTMStrike))
                {
                    if (results.Count > 1)
                    {
                        optionRange = results[results.Keys.ToList<string>().Skip<string>(1).First<string>()];
                        if ((optionRange.First<ResultData>().StrikeIndex > this.graphData.OTMCall) || (optionRange.Last<ResultData>().StrikeIndex < this.graphData.MTMStrike))
                        {
                            if (results.Count <= 2)
                            {
                                return;
                            }
                            optionRange = results[results.Keys.ToList<string>().Skip<string>(2).First<string>()];
                            if ((optionRange.First<ResultData>().StrikeIndex > this.graphData.OTMCall) || (optionRange.Last<ResultData>().StrikeIndex < this.graphData.MTMStrike))
                            {
                                return;
                            }
                        }
                    }
                }
                if (pixelWidth < 0f)
                {
                    return;
                }
                if (this.isSelfGraph)
                {
                    this.O(graphics, false, false, float.Parse(this.OTMCall.ToString()), float.Parse(this.OTMPut.ToString()));
                }
                List<Pen> pens = new List<Pen>();
                pens.Add(this.greenPen);
                pens.Add(this.redPen);
                // The three pens are passed to DrawBarStrike in this order: green, red, then the
                // current graph pen.
                pens.Add(GraphPen.Current.Pen);
                float scale = (this.recClientArea.Height - this.recClientAreaLabel.Height) / Convert.ToSingle((this.OTMCall - this.OTMPut).ToString());
                this.DottedPen.Color = GraphicsPreviewOptions.Current.DrawingColor;
                this.DottedPen.DashStyle = DashStyle.Dash;
                this.DottedPen.DashPattern = new float[] { 3f, 3f };
                float zeroY = 0f;
                // When the range spans zero, zeroY is the pixel row of price 0 and is marked with
                // a dotted line and a caption 2 px above it. For example, OTMPut -50 with scale 1
                // puts it 50 px above the bottom. For a range that does not reach below zero, the
                // baseline is the bottom edge. Otherwise it sits one full scaled range above the
                // bottom.
                if ((this.OTMCall > 0f) && (this.OTMPut < 0f))
                {
                    zeroY = this.ClientAreaHeight + this.ClientAreaTop - ((0f - this.OTMPut) * scale);
                    graphics.DrawLine(this.DottedPen, 0f, zeroY, this.recClientArea.Width, zeroY);
                    graphics.DrawString("No relation", font, brush, 0f, zeroY - 2f);
                }
                else if (this.OTMCall > 0f)
                {
                    zeroY = this.ClientAreaHeight + this.ClientAreaTop - ((this.OTMPut - this.OTMPut) * scale);
                }
                else
                {
                    zeroY = this.ClientAreaHeight + this.ClientAreaTop - ((this.OTMCall - this.OTMPut) * scale);
                }
                foreach (string key in results.Keys)
                {
                    List<ResultData> lstItem = results[key].ToList<ResultData>().Where<ResultData>(this.IsBarStrikeVisible).ToList<ResultData>();
                    if (lstItem.Count<ResultData>() > 0)
                    {
                        lastPrice = lstItem.First<ResultData>().Price;
                        // This is the y of the series' first price, found with the same
                        // zero-offset guard as the line graph, and it seeds the running state
                        // passed to DrawBarStrike.
                        lastY = this.ClientAreaHeight + this.ClientAreaTop - (((lastPrice - this.OTMPut) == 0f) ? 0f : ((lastPrice - this.OTMPut) * scale));
                        bool isRising = true;
                        // The starting direction is chosen by scanning back from list position
                        // min(OTMCall, Count - 1) for the first price that differs from the first
                        // price. A lower price there means rising and a higher one means falling;
                        // if none differs, it stays rising. When MTMStrike does not exceed the
                        // first strike, the sign of the first price decides instead.
                        if (this.graphData.MTMStrike > lstItem.First<ResultData>().StrikeIndex)
                        {
                            int index = Math.Min(this.graphData.OTMCall, lstItem.Count - 1);
                            while (index > lstItem.First<ResultData>().StrikeIndex)
                            {
                                float price = lstItem[index].Price;
                                if (price == lastPrice)
                                {
                                    index--;
                                    continue;
                                }
                                if (price < lastPrice)
                                {
                                    isRising = true;
                                }
                                else
                                {
                                    isRising = false;
                                }
                                break;
                            }
                        }
                        else
                        {
                            float firstPrice = lstItem.First<ResultData>().Price;
                            if (firstPrice >= 0f)
                            {
                                isRising = true;
                            }
                            else
                            {
                                isRising = false;
                            }
                        }
                        // This column mapping is the same as the one in the line graph.
                        int strikeIndex = lstItem[0].StrikeIndex;
                        if (this.graphData.MTMStrike == 0)
                        {
                            strikeIndex = lstItem[0].StrikeIndex;
                        }
                        else if (this.graphData.MTMStrike < strikeIndex)
                        {
                            strikeIndex -= this.graphData.MTMStrike;
                        }
                        else
                        {
                            strikeIndex = 0;
                        }
                        // Unlike the line graph, every visible item including the first goes to
                        // DrawBarStrike. The direction, column, last price and last y are shared
                        // through ref across the calls.
                        lstItem.ToList<ResultData>().ForEach(item => this.DrawBarStrike(graphics, pens, item, pixelWidth, scale, zeroY, ref isRising, ref strikeIndex, ref lastPrice, ref lastY));
                    }
                }
            }
            catch (ArgumentOutOfRangeException exception)
            {
                GeneralEvents.Reference.NotifyMessage(this, exception.Message + "stetregk" + exception.StackTrace);
            }
            catch (Exception exception2)
            {
                GeneralEvents.Reference.NotifyMessage(this, exception2.Message + "stetregk" + exception2.StackTrace);
            }
            finally
            {
                // Dispose runs here for every exit path, since a return inside the try block still
                // passes through finally.
                if (brush != null)
                {
                    brush.Dispose();
                }
                if (font != null)
                {
                    font.Dispose();
                }
            }
        }
    }
}
