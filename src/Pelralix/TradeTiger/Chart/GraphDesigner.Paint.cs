using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The pane painters that GraphDesigner.PlotGraph calls by the pane's graph type, and the names that it and the
    /// painters beside it (DrawNiftyGraph, DrawSensexGraph, setMinMax) read. A pane draws the chart's
    /// shown bars (GraphDataHolder's StartRecord up to GraphPoints), each in the middle of its slot of GetLinesWidth()
    /// from the pane's left (X), as DrawNiftyGraph places them; its values go up the pane's height less its caption on the
    /// scale that setMinMax sets (Minimum, Maximum). A pane drawn on another pane (its host) takes the host's scale.
    /// </summary>
    public partial class GraphDesigner
    {
        /// <summary>The chart settings' label font and brush, as PlotGraph takes them on each paint.</summary>
        private string labelFont, labelBrush;

        /// <summary>The axis label settings (whole numbers, every label) that setMinMax takes with each new range.</summary>
        private string yAxisWholeNumber, ShowAllyAxisLabels;

        /// <summary>The share of setMinMax's margin (5% of the range) added above and below the range: all of it.</summary>
        public double TopMarginFactor = 1, BottomMarginFactor = 1;

        /// <summary>The bottom of the pane's scale (YMin, as setMinMax names it).</summary>
        public float Minimum
        {
            get { return this.YMin; }
            set { this.YMin = value; }
        }

        /// <summary>The top of the pane's scale (YMax, as setMinMax names it).</summary>
        public float Maximum
        {
            get { return this.YMax; }
            set { this.YMax = value; }
        }

        /// <summary>The left of the pane.</summary>
        public float X
        {
            get { return this.ClientAreaLeft; }
        }

        /// <summary>The chart's data the pane draws.</summary>
        public GraphDataHolder GraphData
        {
            get { return this.graphData; }
        }

        /// <summary>The pane's line: its up pen.</summary>
        public Pen PenGraph
        {
            get { return this.GreenPen ?? this.greenPen; }
        }

        /// <summary>The index line over the pane: the study's own pen, else the pane's line.</summary>
        public Pen PenIndexLine
        {
            get { return this.AdxPen ?? this.PenGraph; }
        }

        /// <summary>The pane is shown.</summary>
        public bool ShowChart
        {
            get { return this.IsVisible; }
        }

        /// <summary>The pane's study (its parameter).</summary>
        public object StudyProperties
        {
            get { return this.param; }
        }

        /// <summary>True on a log scale; no setting of the chart turns one on, so the panes draw on a linear scale.</summary>
        private bool IsLineVisible()
        {
            return false;
        }

        /// <summary>True while a designer places the caption; none does, so LoadGraphSettings places a caption left unplaced.</summary>
        private bool IsDesignDrive()
        {
            return false;
        }

        /// <summary>
        /// The caption of the pane at its top left, row rows below it (the panes drawn on one host stack their
        /// captions), one line of the label font high; the pane's values stay below it.
        /// </summary>
        internal void PlaceCaption(int row)
        {
            int height = this.fontLabel.Height;
            int width = System.Windows.Forms.TextRenderer.MeasureText(this.GCAPTION ?? string.Empty, this.fontLabel).Width;
            this.recClientAreaLabel = new Rectangle((int)this.ClientAreaLeft + 2, (int)this.ClientAreaTop + 2 + row * height, width, height);
            this.recCaptionCross = new Rectangle(this.recClientAreaLabel.Right, this.recClientAreaLabel.Top, height, height);
        }

        /// <summary>The border of a pane of its own below the price pane (at y, GetSelfYPos), across the pane.</summary>
        private void DrawSelfGraph(Graphics g, int y, bool lineVisible)
        {
            g.DrawLine(this.PenCaptionCross, this.ClientAreaLeft, y, this.ClientAreaLeft + this.ClientAreaWidth, y);
        }

        /// <summary>A line pane: a study's pane draws its results (DrawGraph), the price pane the line of the closes.</summary>
        private void DrawLineGraph(Graphics g, GraphDataHolder data)
        {
            if (this.param is IStudy)
            {
                this.DrawGraph(g, data, false);
                return;
            }
            List<GraphDataItem> bars = this.parent.ChartBaseData;
            if (this.Scale(this.Shown(data).Select(i => bars[i].Close)))
            {
                this.LoadGraphSettings(g);
                this.DrawValues(g, data, this.PenGraph, i => bars[i].Close);
            }
        }

        /// <summary>
        /// An indicator's pane: each line of its study's results, the first in the study's own pen, the others in the
        /// pane's down, light and further pens. PlotGraph passes false as the last argument; nothing reads it.
        /// </summary>
        private void DrawGraph(Graphics g, GraphDataHolder data, bool option)
        {
            List<Dictionary<int, float>> lines = this.ResultLines();
            if (this.Scale(lines.SelectMany(line => this.Shown(data).Where(line.ContainsKey).Select(i => line[i]))))
            {
                this.LoadGraphSettings(g);
                Pen[] pens = { this.AdxPen ?? this.PenGraph, this.RedPen, this.LightGreenPen, this.LightRedPen, this.OE4Pen };
                for (int k = 0; k < lines.Count; k++)
                {
                    Dictionary<int, float> line = lines[k];
                    float value;
                    this.DrawValues(g, data, pens[k % pens.Length] ?? this.PenGraph, i => line.TryGetValue(i, out value) ? value : (float?)null);
                }
            }
        }

        /// <summary>
        /// Candles of the shown bars: the wick from low to high and the body from open to close, in the up pen where the
        /// close is not below the open, else in the down pen.
        /// </summary>
        private void DrawCandle(Graphics g)
        {
            List<GraphDataItem> bars = this.parent.ChartBaseData;
            if (!this.Scale(this.Shown(this.graphData).SelectMany(i => new[] { bars[i].Low, bars[i].High })))
            {
                return;
            }
            this.LoadGraphSettings(g);
            float width = Math.Max(1f, (float)this.parent.GetLinesWidth() * 0.6f);
            foreach (int i in this.Shown(this.graphData))
            {
                GraphDataItem bar = bars[i];
                Pen pen = bar.Close >= bar.Open ? this.PenGraph : this.RedPen ?? this.redPen;
                float x = this.BarX(i), top = this.ValueY(Math.Max(bar.Open, bar.Close)), bottom = this.ValueY(Math.Min(bar.Open, bar.Close));
                g.DrawLine(pen, x, this.ValueY(bar.High), x, this.ValueY(bar.Low));
                using (SolidBrush brush = new SolidBrush(pen.Color))
                {
                    g.FillRectangle(brush, x - width / 2, top, width, Math.Max(1f, bottom - top));
                }
            }
        }

        /// <summary>The candle pane of the price (a candle chart).</summary>
        private void DrawCandleGraph(Graphics g)
        {
            this.DrawCandle(g);
        }

        /// <summary>Bars of the shown bars: from low to high, the open ticked to the left and the close to the right.</summary>
        private void DrawBarGraph(Graphics g)
        {
            List<GraphDataItem> bars = this.parent.ChartBaseData;
            if (!this.Scale(this.Shown(this.graphData).SelectMany(i => new[] { bars[i].Low, bars[i].High })))
            {
                return;
            }
            this.LoadGraphSettings(g);
            float tick = Math.Max(1f, (float)this.parent.GetLinesWidth() * 0.3f);
            foreach (int i in this.Shown(this.graphData))
            {
                GraphDataItem bar = bars[i];
                Pen pen = bar.Close >= bar.Open ? this.PenGraph : this.RedPen ?? this.redPen;
                float x = this.BarX(i);
                g.DrawLine(pen, x, this.ValueY(bar.High), x, this.ValueY(bar.Low));
                g.DrawLine(pen, x - tick, this.ValueY(bar.Open), x, this.ValueY(bar.Open));
                g.DrawLine(pen, x, this.ValueY(bar.Close), x + tick, this.ValueY(bar.Close));
            }
        }

        /// <summary>The volume pane: the bars' quantities.</summary>
        private void DrawVolumeGraph(Graphics g)
        {
            this.DrawVolumeGraph(g, this.graphData);
        }

        /// <summary>
        /// A histogram pane: a bar from zero up to each value, the first line of the study's results on a study's pane,
        /// else the bars' quantities; a bar whose close is below its open is in the down pen.
        /// </summary>
        private void DrawVolumeGraph(Graphics g, GraphDataHolder data)
        {
            List<GraphDataItem> bars = this.parent.ChartBaseData;
            Dictionary<int, float> line = this.ResultLines().FirstOrDefault(l => l.Count > 0);
            float found;
            Func<int, float?> value = line != null ? (Func<int, float?>)(i => line.TryGetValue(i, out found) ? found : (float?)null) : i => bars[i].Quantity;
            List<float> values = this.Shown(data).Select(value).Where(v => v.HasValue).Select(v => v.Value).ToList();
            values.Add(0f);
            if (!this.Scale(values))
            {
                return;
            }
            this.LoadGraphSettings(g);
            float zero = this.ValueY(Math.Max(this.Minimum, 0f));
            foreach (int i in this.Shown(data))
            {
                float? v = value(i);
                if (v.HasValue && !float.IsNaN(v.Value))
                {
                    g.DrawLine(bars[i].Close >= bars[i].Open ? this.PenGraph : this.RedPen ?? this.redPen, this.BarX(i), zero, this.BarX(i), this.ValueY(v.Value));
                }
            }
        }

        /// <summary>The volume pane with its further lines: its bars.</summary>
        private void DrawVolumePlusGraph(Graphics g) { this.DrawVolumeGraph(g); }

        /// <summary>A candle chart of another kind (candlestick, enhanced, Heikin-Ashi, Renko, price relative): the candles.</summary>
        private void DrawCandleStickGraph(Graphics g) { this.DrawCandle(g); }

        private void DrawEnhancedCandleStickGraph(Graphics g) { this.DrawCandle(g); }

        private void DrawHeikinAshiCandleGraph(Graphics g) { this.DrawCandle(g); }

        private void DrawRenkoGraph(Graphics g) { this.DrawCandle(g); }

        private void DrawPriceRelativeCandle(Graphics g) { this.DrawCandle(g); }

        /// <summary>A study's pane of a kind of its own (derivative analytics, pivots, series, MACD-V, SAR, super trend, IV, Ichimoku, Donchian, price relative): its results.</summary>
        private void DrawGraphOI(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphVolatility(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphIV(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphDP(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphDQ(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphPCR(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphWeighted(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphATRDelta(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphPivot(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawGraphElderRaySeries(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void drawMACD_V(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void DrawPriceRelative(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        private void GenerateDonchianChannelSampleData(Graphics g) { this.DrawGraph(g, this.graphData, false); }

        public void DrawParabolicSAR(Graphics g, GraphDataHolder data) { this.DrawGraph(g, data, false); }

        public void DrawSuperTrendGraph(Graphics g, GraphDataHolder data) { this.DrawGraph(g, data, false); }

        private void DrawXLTIVGraph(Graphics g, GraphDataHolder data) { this.DrawGraph(g, data, false); }

        private void DrawIchimokuCloudGraph(Graphics g, GraphDataHolder data, bool option) { this.DrawGraph(g, data, option); }

        /// <summary>The news and events pane: its caption.</summary>
        private void Draw(Graphics g)
        {
            this.LoadGraphSettings(g);
        }

        /// <summary>A note's pane: its caption and the note's message below it.</summary>
        public void drawNote(Graphics g, string name, Note note)
        {
            this.LoadGraphSettings(g);
            this.TextVpString(g, note == null ? null : note.Message);
        }

        /// <summary>A text in the pane below its caption, in the label font and the pane's colour.</summary>
        private void TextVpString(Graphics g, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                using (SolidBrush brush = new SolidBrush(this.PenGraph.Color))
                {
                    g.DrawString(text, this.fontLabel, brush, this.ClientAreaLeft + 2, this.recClientAreaLabel.Bottom + 2);
                }
            }
        }

        /// <summary>The indexes of the shown bars: StartRecord up to GraphPoints, within the chart's bars.</summary>
        private IEnumerable<int> Shown(GraphDataHolder data)
        {
            int end = Math.Min(data.GraphPoints, this.parent.ChartBaseData.Count);
            for (int i = Math.Max(0, data.StartRecord); i < end; i++)
            {
                yield return i;
            }
        }

        /// <summary>The lines of the pane's study results, each its value by bar index (a result's Index counts the bars from one).</summary>
        private List<Dictionary<int, float>> ResultLines()
        {
            IStudy study = this.param as IStudy;
            if (study == null || study.ResultData == null)
            {
                return new List<Dictionary<int, float>>();
            }
            return study.ResultData.Values.Where(results => results != null)
                .Select(results => results.Where(result => !float.IsNaN(result.Result) && result.Result != -9999)
                    .GroupBy(result => result.Index - 1).ToDictionary(group => group.Key, group => group.Last().Result)).ToList();
        }

        /// <summary>
        /// Sets the pane's scale over the values shown (setMinMax); a pane drawn on a host takes the host's scale. False
        /// when no range results, and the pane draws no values.
        /// </summary>
        private bool Scale(IEnumerable<float> values)
        {
            GraphDesigner host = this.parent.Host(this);
            if (host != null)
            {
                this.Minimum = host.Minimum;
                this.Maximum = host.Maximum;
            }
            else
            {
                List<float> shown = values.Where(value => !float.IsNaN(value) && value != -9999).ToList();
                if (shown.Count == 0)
                {
                    this.setMinMax(-9999, -9999);
                }
                else
                {
                    this.setMinMax(shown.Min(), shown.Max());
                }
            }
            return this.Maximum > this.Minimum && this.Minimum != -9999;
        }

        /// <summary>The x of a bar: the middle of its slot, the first shown bar's slot at the pane's left.</summary>
        private float BarX(int index)
        {
            double lx = this.parent.GetLinesWidth();
            return (float)(this.X + (index - this.graphData.StartRecord + 1) * lx - lx / 2);
        }

        /// <summary>The y of a value on the pane's scale, Minimum at its bottom and Maximum below its caption.</summary>
        private float ValueY(double value)
        {
            double scale = (this.ClientAreaHeight - this.recClientAreaLabel.Height) / (this.Maximum - this.Minimum);
            return (float)(this.ClientAreaTop + this.ClientAreaHeight - (value - this.Minimum) * scale);
        }

        /// <summary>A line through the values of the shown bars, joined across a bar that has none.</summary>
        private void DrawValues(Graphics g, GraphDataHolder data, Pen pen, Func<int, float?> value)
        {
            PointF? previous = null;
            foreach (int i in this.Shown(data))
            {
                float? v = value(i);
                if (!v.HasValue || float.IsNaN(v.Value))
                {
                    continue;
                }
                PointF point = new PointF(this.BarX(i), this.ValueY(v.Value));
                if (previous.HasValue)
                {
                    g.DrawLine(pen, previous.Value, point);
                }
                previous = point;
            }
        }
    }
}
