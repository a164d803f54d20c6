using System;
using System.Linq;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart's buffer (ChartBuffer) that turns the bars held for its scrip into the chart's bars at its
    /// interval and folds the scrip's ticks into them; the constructors point its handlers at this chart
    /// (ChartBufferOnFill ...), which take the buffer's bars as the chart's data.
    /// </summary>
    public partial class GraphContainer
    {
        /// <summary>
        /// Puts a buffer of the chart's scrip at its interval in place of the chart's buffers and has it compute the
        /// chart's bars from the bars held for the scrip (ChartDataHolder): an intraday chart's buffer takes the
        /// minute bars of the scrip's intraday history and makes bars of the chart's interval (graphData.TickInterval
        /// seconds, a minute when none is set); any other chart takes the scrip's daily bars as they are. The
        /// buffer's fill hands the bars to the chart.
        /// </summary>
        internal void LoadChartBuffer()
        {
            GraphKey key = new GraphKey();
            key.Exchange = GraphKey.Exchange;
            key.ScripCode = GraphKey.ScripCode;
            key.DataType = GraphIntervalType == WinFormChartConstant.GraphIntervalType.INTRADAY ? Constants.GraphDataType.IntraDay : Constants.GraphDataType.Daily;
            key.Periodicity = "1";
            ChartBuffer buffer = new ChartBuffer(key);
            if (key.DataType == Constants.GraphDataType.IntraDay)
            {
                key.Periodicity = Math.Max(1, (int)graphData.TickInterval / 60).ToString();
            }
            ChartBuffer.OnDataFill -= ChartBufferOnFill;
            ChartBuffer.OnDataFill += ChartBufferOnFill;
            ChartBuffer.OnDataAdd -= ChartBufferOnAdd;
            ChartBuffer.OnDataAdd += ChartBufferOnAdd;
            ChartBuffer.OnDataUpdate -= ChartBufferOnUpdate;
            ChartBuffer.OnDataUpdate += ChartBufferOnUpdate;
            ChartBuffer.OnDataProgress -= ChartBufferOnProgress;
            ChartBuffer.OnDataProgress += ChartBufferOnProgress;
            lock (mapListChartBufferContainer)
            {
                mapListChartBufferContainer.Clear();
                mapListChartBufferContainer[key.ToString()] = buffer;
            }
            buffer.CalculateIntervalData();
        }

        /// <summary>Whether a buffer is one of this chart's (the buffers' events reach every chart).</summary>
        private bool IsChartBuffer(ChartBuffer buffer)
        {
            lock (mapListChartBufferContainer)
            {
                return mapListChartBufferContainer.ContainsValue(buffer);
            }
        }

        /// <summary>
        /// A tick of the chart's scrip (the feed route's chart branch, FeedServerExchanges.BroadCastTickToGraphs) goes
        /// at its time (the exchange time when it has none) with its last price and quantity to each of the chart's
        /// buffers, which fold it into the minute's and the day's bar (ChartBuffer.AddTick). A paused chart, or one
        /// still loading, keeps its bars.
        /// </summary>
        public void RefreshCharts(Pelralix.TradeTiger.DataModel.Tick tick, bool isPaused)
        {
            if (tick == null || isPaused)
            {
                return;
            }
            ChartBuffer[] buffers;
            lock (mapListChartBufferContainer)
            {
                buffers = mapListChartBufferContainer.Values.ToArray();
            }
            foreach (ChartBuffer buffer in buffers)
            {
                buffer.AddTick(tick.LTDate == DateTime.MinValue ? Constants.ExchangeTime : tick.LTDate, tick.LTPrice, tick.LTQty);
            }
        }
    }
}
