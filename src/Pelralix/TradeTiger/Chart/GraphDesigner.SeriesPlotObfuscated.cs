/*
 * Draws a study's result series onto a chart pane with GDI+. G plots the study's series as
 * connected segments on a linear or base-10 log scale, with some named entries skipped. O draws
 * the y-axis labels, tick marks and optional dashed grid lines. P joins the nonzero values of one
 * series with a green line, and Q hands the MACD series to a per-point callback. The methods read
 * the study from Param and map a value v to a y pixel as the pane bottom minus (v − YMin) times a
 * pixels-per-unit factor, taken from ClientAreaHeight less the label rectangle's height. G, O, P
 * and Q each log any exception and return instead of rethrowing.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;

    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Plots every result series of the study but the "export" and "bar" entries as line
        /// segments, mapping values to y on a linear or log10 scale. Any exception is logged with
        /// the caller text e and swallowed, so a bad series never breaks the paint.
        /// </summary>
        private void G(global::System.Drawing.Graphics a, global::System.String e)
        {
            // The context is built before the try because both catch blocks read the caller text
            // bqb from it.
            NWF drawContext = new NWF();
            drawContext.bpz = this;
            drawContext.bqa = a;
            drawContext.bqb = e;

            try
            { 
            OWF plotState = new OWF();
            plotState.bqg = drawContext;
            D(plotState.bqg.bqa);
            // B holds the bar width in pixels; each point's x is one bar width to the right of the
            // one before.
            plotState.B = this.parent.BarWidth;
            plotState.bqe = true;
            Indicators.IStudy study = (Indicators.IStudy)this.Param;
            Dictionary<System.String, System.Collections.Generic.List<ResultData>> results = study.ResultData;
            Dictionary<System.String, System.Collections.Generic.List<ResultData>> snapshot;
            // Later writes to the study's dictionary do not change the key set enumerated below,
            // because the keys are read from a copy. The copy is taken under a lock on the
            // dictionary itself. Each list is copied again with ToList before it is filtered.
            lock (results)
            {
                snapshot = new Dictionary<System.String, System.Collections.Generic.List<ResultData>>(study.ResultData);
            }
            // H and G hold the x and y of the last plotted point; both are filled from each
            // series' first point below.
            plotState.H = 0; 
            plotState.G = 0;
            // Only the first key's list is tested, and an empty one stops all drawing. A snapshot
            // with no keys makes First throw, which ends up in the general catch.
            if(snapshot[snapshot.Keys.First()].Count == 0)
            {
                return;
            }
            bool logScale = this.IsLogScale;
            // A self graph always gets a linear axis, even when IsLogScale is set. Other panes get
            // an axis here only on the log scale. Passing false for e means no grid lines.
            if(this.isSelfGraph==true)
            {
                O(plotState.bqg.bqa, false, false, float.Parse(this.YMax.ToString()), float.Parse(this.YMin.ToString()));
            }
            else if(logScale)
            {
                O(plotState.bqg.bqa, false, logScale, float.Parse(this.YMax.ToString()), float.Parse(this.YMin.ToString()));
            }
            // A negative bar width ends the call after the axis is drawn but before any series is
            // plotted.
            if(plotState.B < 0)
            {
                return;
            }
            plotState.bqf = new List<Pen>();
            plotState.bqf.Add(this.greenPen);
            plotState.bqf.Add(this.redPen);
            // This pen is created anew on every call, alongside the designer's green and red pens.
            plotState.bqf.Add(new Pen(global::Pelralix.TradeTiger.Global.GlobalChartSettings.windowDetachedButtonNormalBorderColor,1));
            this.B(graphData.StartRecord, ref plotState.bqe);
            plotState.D = (0);
            plotState.F = (0);
            // Linear pixels per unit. For example, a height of 220, a label height of 20, YMax 110
            // and YMin 10 give 200 / 100 = 2 px per unit.
            plotState.E = (this.ClientAreaHeight - recClientAreaLabel.Height) / Convert.ToSingle((this.YMax - this.YMin).ToString());
            if(logScale == true)
            {
                // A YMin of zero or below is raised to 0.01, because Log10 of 0 is negative
                // infinity and Log10 of a negative value is NaN.
                float minValue = this.YMin;
                if(minValue <= 0)
                {
                    minValue = 0.01f;
                }
                plotState.D = float.Parse(Math.Log10(Convert.ToDouble(minValue)).ToString());
                plotState.F = float.Parse(Math.Log10(Convert.ToDouble(this.YMax)).ToString());
                // On the log scale E is pixels per decade. For example, YMin 1 and YMax 1000 give
                // D = 0 and F = 3, so 200 px of height gives about 66.7 px per decade.
                plotState.E = (this.ClientAreaHeight - recClientAreaLabel.Height) / Convert.ToSingle((plotState.F - plotState.D).ToString());
                // The "export" and "bar" entries are skipped here too, as on the linear scale.
                foreach(string key in snapshot.Keys.Where(k => string.Equals(k, "export") == false && string.Equals(k, "bar") == false))
                {
                    List<ResultData> points = new List<ResultData>();
                    List<ResultData> allPoints = snapshot[key].ToList();
                    // The filter delegate is created on first use and cached in bqc, so later
                    // series reuse the same instance.
                    points = allPoints.Where(plotState.bqg.bqc ?? (plotState.bqg.bqc = new Func<ResultData, bool>(plotState.bqg.A))).ToList();
                    if(points.Count() > 0)
                    {
                        PWF segment = new PWF();
                        segment.bqi = plotState; 
                        // bqh is the first point's slot relative to the first visible record. With
                        // StartRecord 0 the absolute index stays. With StartRecord 40 and index 45
                        // the slot is 5. An index at or before StartRecord gives slot 0.
                        segment.bqh = points[0].Index;
                        if(graphData.StartRecord == 0)
                        {
                            segment.bqh = points[0].Index;
                        }
                        else if(graphData.StartRecord < segment.bqh)
                        {
                            segment.bqh = segment.bqh - graphData.StartRecord;
                        }
                        else
                        {
                            segment.bqh = 0;
                        }
                        float bottom = this.ClientTop + this.ClientHeight;
                        float offset;
                        // The offset above the bottom is (log10(value) − D) × E. For example, a
                        // value of 100 with D = 0 and E = 66.7 sits about 133 px above the bottom.
                        // A zero difference is set to 0 explicitly.
                        if(float.Parse(Math.Log10(Convert.ToDouble(points.First().Result)).ToString()) - Convert.ToSingle(segment.bqi.D.ToString()) != 0)
                        {
                            offset = (float.Parse(Math.Log10(Convert.ToDouble(points.First().Result)).ToString()) - Convert.ToSingle(segment.bqi.D.ToString())) * segment.bqi.E;
                        }
                        else
                        {
                            offset = 0;
                        }
                        segment.bqi.G = bottom - offset;
                        // The log of a negative first value is NaN, and such a series is skipped
                        // entirely.
                        if(float.IsNaN(segment.bqi.G) == false)
                        {
                            // The x coordinate is the centre of the bar slot. For example, left
                            // 10, slot 5 and bar width 8 give 10 + 40 − 4 = 46.
                            segment.bqi.H = this.ClientAreaLeft + segment.bqh * segment.bqi.B - segment.bqi.B / 2f; 
                            // The slot is advanced so that the callback for the next point starts
                            // from the following bar.
                            segment.bqh++;
                            // Each later point goes to segment.A, with the first point's
                            // coordinates already held in the shared plotState.
                            points.Skip(1).ToList().ForEach(segment.A); 
                        } 
                    } 
                }
            }
            else
            {
                // The comparisons below are ordinal and case-sensitive, so only the exact keys
                // "export" and "bar" are skipped.
                foreach(string key in snapshot.Keys)
                {
                    if(string.Equals(key, "export") == false)
                    {
                        if(string.Equals(key, "bar") == false)
                        {
                            List<ResultData> points = new List<ResultData>();
                            List<ResultData> allPoints = snapshot[key].ToList();
                            points = allPoints.Where(plotState.bqg.bqd ?? (plotState.bqg.bqd = new Func<ResultData, bool>(plotState.bqg.B))).ToList();
                            if(points.Count() > 0)
                            {
                                QWF series = new QWF();
                                series.bqk = plotState;
                                series.bqj = points[0].Index;
                                if(graphData.StartRecord == 0)
                                {
                                    series.bqj = points[0].Index;
                                }
                                else if(graphData.StartRecord < series.bqj)
                                {
                                    series.bqj = series.bqj - graphData.StartRecord;
                                }
                                else
                                {
                                    series.bqj = 0;
                                }
                                float bottom = this.ClientTop + this.ClientHeight;
                                float offset;
                                // Linear offset example: a value of 60 with YMin 10 and E = 2 lies
                                // 100 px above the pane bottom.
                                if(points.First().Result - Convert.ToSingle(this.YMin.ToString()) != 0)
                                {
                                    offset = (points.First().Result - Convert.ToSingle(this.YMin.ToString())) * series.bqk.E;
                                }
                                else
                                {
                                    offset = 0;
                                }
                                series.bqk.G = bottom - offset;
                                if(float.IsNaN(series.bqk.G) == false)
                                {
                                    series.bqk.H = this.ClientAreaLeft + series.bqj * series.bqk.B - series.bqk.B / 2f;
                                    series.bqj++;
                                    // E is set again from the float range, without the string
                                    // round trip, just before the per-point callbacks run.
                                    series.bqk.E = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
                                    points.Skip(1).ToList().ForEach(series.A); 
                                }
                            }
                        }
                    }
                }
            }
            }
            catch (ArgumentOutOfRangeException ex) 
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, string.Concat("GraphDesigner.G: ", drawContext.bqb, ex.ToString()));
            }
            catch(Exception exception) 
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, string.Concat("GraphDesigner.G: ", drawContext.bqb, exception.ToString()));
            } 
        }

        /// <summary>
        /// Parameters: y is the top value, al the bottom value, e requests dashed grid lines, and x
        /// selects the log scale.
        /// </summary>
        private void O(global::System.Drawing.Graphics a, global::System.Boolean e, global::System.Boolean x, global::System.Single y, global::System.Single al)
        {
            Pen gridPen = null;
            try
            {
            // A pane named "60" gets no axis labels at all.
            if(string.Equals(this.name, "60")) 
            {
                return;
            }
            // Labels are spaced about 50 px apart, with a step of at least 1. For example, a
            // height of 250 gives step 5, and a range of 10 to 110 gives an interval of ceil(100 /
            // 5) = 20.
            Single step = (this.ClientAreaHeight / 50 < 1 ? 1 : this.ClientAreaHeight / 50);
            Single interval = (Single)Math.Ceiling((y - al) / step);
            interval = (interval < 1 ? 1 : interval);
            Single labelValue;
            string labelText;
            Single divisor = 1;
            this.aay.Color = GlobalChartSettings.chartSettingValues.LabelColor; 
            // The grid pen is created on every call and disposed in the finally block, including
            // on the early returns.
            gridPen = new Pen(global::System.Drawing.Color.FromArgb(192, 192, 192),1);
            gridPen.DashStyle = DashStyle.Dash;
            gridPen.DashPattern = (new Single[]{2,2});
            Single bottomValue, topValue, scale;
            if(x == false)
            {
                bottomValue = al; 
            }
            else
            {
                bottomValue = float.Parse(Math.Log10(Convert.ToDouble(al)).ToString()); 
            }
            if(x == false)
            {
                topValue = y;
            }
            else
            {
                topValue = float.Parse(Math.Log10(Convert.ToDouble(y)).ToString());
            } 
            // Pixels per unit on the linear scale, or per decade on the log scale.
            scale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (topValue - bottomValue);
            // Labels walk raw integer values from floor(min) to ceil(max), even on the log scale;
            // only their y positions use logarithms.
            Single firstValue = (Single)Math.Floor(al);
            Single lastValue = (Single)Math.Ceiling(y); 
            // Large ranges divide the label text. For example, a top of 2,500,000 selects divisor
            // 100000, so 2,500,000 is shown as 25.
            if(lastValue >= 10000000)
            {
                divisor = 10000000;
            }
            else if(lastValue >= 100000)
            {
                divisor = 100000;
            }
            // When floor(min) ≥ ceil(max), for example when min and max are both 5, a single label
            // is drawn at the top value. With a zero range the scale is infinite, and 0 × infinity
            // would be NaN; the zero test places that label at the pane bottom instead.
            if(firstValue >= lastValue)
            {
                labelValue = topValue;
                Single labelY = this.ClientAreaTop + this.ClientAreaHeight - (labelValue - bottomValue == 0 ? 0 : (labelValue - bottomValue) * scale);
                // Studies named zoomlevel or statlevel get whole-number labels, and the rest get
                // up to two decimals. The "#" format renders 0 as an empty string.
                if(this.StudyName.Contains("zoomlevel"))
                {
                    labelText = labelValue.ToString("#");
                }
                else if(this.StudyName.Contains("statlevel"))
                {
                    labelText = labelValue.ToString("#");
                }
                else
                {
                    labelText = labelValue.ToString("#.##");
                }
                a.DrawString(labelText, this.fontLabel, this.aay, this.parent.AxisX, labelY - 8f);
                a.DrawLine(this.aaz, this.parent.AxisX - 2, labelY, this.parent.AxisX + 2, labelY);
                if(e)
                {
                    a.DrawLine(gridPen, 0, labelY, this.parent.AxisX, labelY);
                }
            }
            // When step exceeds 1, the first label is one interval above floor(min). For example,
            // floor 10 and interval 20 put the first label at 30.
            Single current = step > 1 ? firstValue + interval : firstValue;
            while(current <= lastValue) 
            {
                Single scaledValue;
                if(x == false)
                {
                    scaledValue = current;
                }
                else
                {
                    scaledValue = float.Parse(Math.Log10(Convert.ToDouble(current)).ToString()); 
                }
                labelValue = scaledValue;
                // The y pixel is computed from the scaled value before labelValue is replaced by
                // the divided value that is shown as text.
                Single gt = this.ClientAreaTop + this.ClientAreaHeight - (labelValue - bottomValue) * scale;
                labelValue = current / divisor;
                if(this.StudyName.Contains("zoomlevel"))
                {
                    labelText = labelValue.ToString("#");
                }
                else if(this.StudyName.Contains("statlevel"))
                {
                    labelText = labelValue.ToString("#");
                }
                else
                {
                    labelText = labelValue.ToString("#.##");
                }
                if(labelValue < 0)
                {
                    labelText = string.Concat("5a out", labelText, "a1 in");
                }
                a.DrawString(labelText, this.fontLabel, this.aay, this.parent.AxisX, gt - 8f);
                // The label text is drawn first. If the tick coordinates are not finite, for
                // example the log of a value at or below zero, the method returns, skipping the
                // remaining labels and the unit caption.
                if(B(this.parent.AxisX - 2, gt, this.parent.AxisX + 2, gt) == false)
                {
                    return;
                }
                a.DrawLine(this.aaz, this.parent.AxisX - 2, gt, this.parent.AxisX + 2, gt);
                if(e)
                {
                    a.DrawLine(gridPen, 0, gt, this.parent.AxisX, gt);
                }
                current += interval;
            }
            // The unit caption is drawn at the top of the client area, shifted left by two font
            // sizes.
            if(divisor == 10000000)
            {
                Single @if = this.ClientAreaTop;
                a.DrawString("x.a million", this.fontLabel, this.aay, this.parent.AxisX - 2 * this.fontLabel.Size, @if);
            }
            else if(divisor == 100000)
            {
                Single @in = this.ClientAreaTop;
                a.DrawString("x.a lakh", this.fontLabel, this.aay, this.parent.AxisX - 2 * this.fontLabel.Size, @in);
            }
            }
            catch (Exception ex)
            { 
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, string.Concat(ex.Message, " : ", ex.StackTrace));
            }
            finally
            {
                if(gridPen != null)
                {
                    gridPen.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns true only when all four coordinates are finite, so GDI+ never receives an
        /// infinite or NaN line endpoint.
        /// </summary>
        private static global::System.Boolean B(global::System.Single a, global::System.Single e, global::System.Single x, global::System.Single y)
        {
            if(float.IsInfinity(a))
            {
                return false;
            }
            if(float.IsInfinity(e))
            {
                return false;
            }
            if(float.IsInfinity(x))
            {
                return false;
            }
            if(float.IsInfinity(y))
            {
                return false;
            }
            if(float.IsNaN(a))
            {
                return false;
            }
            if(float.IsNaN(e))
            {
                return false;
            }
            if(float.IsNaN(x))
            {
                return false;
            }
            if(float.IsNaN(y))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins the nonzero values of one series with the green pen. The series is keyed by the
        /// study name for three candlestick-pattern studies and by "Bar" for all other studies.
        /// </summary>
        private void P(global::System.Drawing.Graphics a)
        {
            try
            {
            Indicators.IStudy e = (Indicators.IStudy)this.Param;
            Dictionary<System.String, System.Collections.Generic.List<ResultData>> x = e.ResultData;
            if(this.isVisible==false) 
            {
                return;
            }
            D(a);
            if(this.isSelfGraph)
            {
                this.A(a, false);
            }
            Single y = this.parent.BarWidth;
            Single al, @as;
            Single by = 0;
            int cm = 1;
            Single ct = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
            List<ResultData> cx;
            Dictionary<System.String, System.Collections.Generic.List<ResultData>> cy;
            lock (this.lockobj)
            {
                // The copy is taken under lockobj, not under a lock on the study's dictionary.
                cy = new Dictionary<System.String, System.Collections.Generic.List<ResultData>>(x);
            }
            if(string.Equals(e.StudyName, "bearish") || (string.Equals(e.StudyName, "bearishengulfing") || string.Equals(e.StudyName, "bullishengulfing")))
            {
                cx = cy[e.StudyName].ToList().Where(this.A).ToList();
            }
            else
            {
                cx = cy["Bar"].ToList().Where(this.B).ToList();
            }
            // A message is drawn when the filtered list is empty or when every entry matches the
            // cached predicate.
            if(cx.Count == 0 || cx.Count(c.bkm ?? (c.bkm = new Func<ResultData, Boolean>(c.bjj.D))) == cx.Count)
            {
                C(a, "There are no values to draw."); 
            }
            else if(cx.Count > 0)
            {
                Single dt = 0;
                Single ea = 0;
                foreach(ResultData es in cx) 
                {
                    // cm starts at 1 and grows for every entry, including zero results, so a zero
                    // leaves an empty slot. For example, left 10 and bar width 8 put the first
                    // entry at 14 and the second at 22.
                    al = this.ClientAreaLeft + cm*y-y/2; 
                    cm++;
                    // Zero results are not drawn; the next nonzero point is joined back to the
                    // last drawn one, across the gap.
                    if(es.Result != 0)
                    {
                        float value = es.Result;
                        by = Convert.ToSingle(value.ToString());
                        @as = this.ClientTop + this.ClientHeight - (by - this.YMin == 0 ? 0 : (by - this.YMin) * ct); 
                        Rectangle clientArea = this.RecClientArea;
                        // dt starts at 0, so the first drawn point only records its position.
                        // Segments stop once x reaches the client area's right edge.
                        if(al < clientArea.Right && dt > 0)
                        {
                            a.DrawLine(this.greenPen, ea, dt, al, @as); 
                        }
                        ea = al; 
                        dt = @as; 
                    }
                }
            }
            }
            catch (InvalidCastException ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, string.Concat(ex.Message, " : ", ex.StackTrace));
            }
            catch(Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, string.Concat(ex.Message, " : ", ex.StackTrace));
            } 
        }

        private void Q(global::System.Drawing.Graphics a)
        {
            RWF drawContext = new RWF();
            drawContext.bql = this;
            drawContext.bqm = a;
            try
            {
            SWF macdState = new SWF();
            macdState.bqp = drawContext;
            System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<ResultData>> y = ((Indicators.IStudy)this.Param).ResultData;
            if(false == this.isVisible) 
            {
                return;
            }
            D(macdState.bqp.bqm);
            // When both YMin and YMax equal -9999, the method returns after D without drawing any
            // series.
            if(this.YMin == -9999)
            {
                if(this.YMax == -9999)
                {
                    return;
                }
            }
            if(this.isSelfGraph==true)
            {
                this.A(macdState.bqp.bqm, false);
            }
            macdState.B = this.parent.BarWidth;
            macdState.C = 0;
            macdState.bqo = 2;
            this.PreviousValue = 0;
            macdState.E = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
            // Only the "MACD" series is read, filtered through the context's A predicate.
            List<ResultData> al = y["MACD"].ToList().Where(macdState.bqp.A).ToList();
            if(al.Count == 0 || al.Count(c.bkn ?? (c.bkn = new Func<ResultData, Boolean>(c.bjj.E))) == al.Count)
            {
                C(macdState.bqp.bqm, "There are no values to draw."); 
            }
            else if(al.Count > 0)
            {
                // The first entry is skipped, and each later one is passed in order to
                // macdState.A, which shares the scale and bar width set above.
                al.Skip(1).ToList().ForEach(macdState.A); 
            }
            }
            catch (InvalidCastException ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, string.Concat(ex.Message, " : ", ex.StackTrace));
            }
            catch(Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, string.Concat(ex.Message, " : ", ex.StackTrace));
            } 
        }
    }
}
