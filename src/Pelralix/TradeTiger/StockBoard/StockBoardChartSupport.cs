using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;
using Status = Pelralix.TradeTiger.Global.Constants.Status;

// The names the stock board's charts (ChartContainer, ChartCanvas) read.
namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The page a chart canvas draws for: an index's levels, a company's fundamental markers, its technical markers.</summary>
    internal enum enumChildPageType
    {
        CMEToday,
        SlowViewCharts,
        TechnicalView
    }

    /// <summary>The values of the fundamental marker under the pointer (ChartCanvas.IsLocationwithin fills them).</summary>
    internal sealed class ToolTipModel
    {
        internal static readonly ToolTipModel Instance = new ToolTipModel();

        internal long Ticks { get; set; }
        internal string Value { get; set; }
        internal string Time { get; set; }
        internal string Description { get; set; }
        internal string Status { get; set; }
        internal string Difference { get; set; }
    }

    /// <summary>Draws the trend line of a chart's markers.</summary>
    internal static class DataConvertorClass
    {
        /// <summary>A line of the brush from each point to the next.</summary>
        internal static void DrawTrendLines(Brush brush, DrawingContext dc, List<Point> points)
        {
            Pen pen = new Pen(brush, 1);
            for (int i = 1; i < points.Count; i++)
            {
                dc.DrawLine(pen, points[i - 1], points[i]);
            }
        }
    }

    /// <summary>
    /// The stock board charts' data buffers, one a chart key, with the charts that asked for each (the buffer's
    /// expressions). A buffer takes its bars from what the chart data route holds for its key (ChartDataHolder).
    /// </summary>
    internal sealed class ChartDataManager
    {
        private static readonly ChartDataManager instance = new ChartDataManager();

        /// <summary>The keys whose buffers have been made.</summary>
        internal static readonly List<GraphKey> BuiltChartGraphKeys = new List<GraphKey>();

        /// <summary>The buffer of each key asked for.</summary>
        internal readonly Dictionary<GraphKey, ChartBuffer> ChartDataFullKeys = new Dictionary<GraphKey, ChartBuffer>();

        internal static ChartDataManager GetInstance()
        {
            return instance;
        }

        /// <summary>The buffer of the key (made on the first request, with its bars computed), with the requester added.</summary>
        internal ChartBuffer RequestChartData(object requester, GraphKey graphKey)
        {
            lock (ChartDataFullKeys)
            {
                GraphKey key = Find(graphKey);
                ChartBuffer buffer;
                if (key == null)
                {
                    buffer = new ChartBuffer(graphKey);
                    ChartDataFullKeys[graphKey] = buffer;
                    BuiltChartGraphKeys.Add(graphKey);
                    buffer.CalculateIntervalData();
                }
                else
                {
                    buffer = ChartDataFullKeys[key];
                }
                if (!buffer.Expressions.Contains(requester))
                {
                    buffer.AddExpression(requester);
                }
                return buffer;
            }
        }

        /// <summary>Takes the requester off the key's buffer; a buffer no chart asks for any more is dropped.</summary>
        internal void RemoveChartRequest(object requester, GraphKey graphKey, bool isForced, object args)
        {
            lock (ChartDataFullKeys)
            {
                GraphKey key = Find(graphKey);
                if (key == null)
                {
                    return;
                }
                ChartBuffer buffer = ChartDataFullKeys[key];
                buffer.RemoveExpression(requester);
                if (buffer.Expressions.Count == 0 || isForced)
                {
                    ChartDataFullKeys.Remove(key);
                    BuiltChartGraphKeys.Remove(key);
                }
            }
        }

        /// <summary>Computes the key's buffer again from the bars held, which tells its charts (ChartBuffer's events).</summary>
        internal void RefreshChartGraph(GraphKey graphKey)
        {
            ChartBuffer buffer = null;
            lock (ChartDataFullKeys)
            {
                GraphKey key = Find(graphKey);
                if (key != null)
                {
                    buffer = ChartDataFullKeys[key];
                }
            }
            if (buffer != null)
            {
                buffer.CalculateIntervalData();
            }
        }

        private GraphKey Find(GraphKey graphKey)
        {
            return ChartDataFullKeys.Keys.FirstOrDefault(key => key.ToString() == graphKey.ToString());
        }
    }

    /// <summary>The stock board charts' key, date and market helpers.</summary>
    internal static class CommonTradingUtils
    {
        /// <summary>Whether a chart is zoomed (the technical view's pointer clears it).</summary>
        internal static bool IsChartZoom;

        /// <summary>The market status of an index's exchange (MarketData's status of its cash segment).</summary>
        internal sealed class ExchangeDetails
        {
            internal Status MarketStatus { get; set; }
        }

        /// <summary>An index chart's key: the index, its name and the term chosen.</summary>
        internal static GraphKey GetBuiltGraphKey(StockViewCoreData holder, int indexCode, string term)
        {
            return new GraphKey
            {
                ScripCode = indexCode.ToString(),
                ScripName = holder.GetScripNameFromScripCode(indexCode),
                Periodicity = term,
                DataType = GraphDataType.IndexChart
            };
        }

        /// <summary>The status of the index's exchange: BSE cash for an index the data holder lists on BSE, else NSE cash.</summary>
        internal static ExchangeDetails GetExchangeDetails(string indexName)
        {
            string exchange = StockViewCoreData.Reference.GetIndexExchange(indexName);
            Constants.ExCode code = exchange != null && exchange.StartsWith("B", StringComparison.OrdinalIgnoreCase) ? Constants.ExCode.BseCash : Constants.ExCode.NseCash;
            Status status;
            return new ExchangeDetails { MarketStatus = MarketData.MarketStatus.TryGetValue(code, out status) ? status : Status.Unknown };
        }

        /// <summary>The end of an index term chart: the exchange date (yyyyMMdd); the term and name do not move it.</summary>
        internal static long GetIndexEndDate(string indexName, int timeFrame, bool isPrevious)
        {
            DateTime date = isPrevious ? Constants.ExchangeTime.AddDays(-1) : Constants.ExchangeTime;
            return long.Parse(date.ToString("yyyyMMdd", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>A dd-MM-yyyy date as the number yyyyMMdd (0 when it does not parse).</summary>
        internal static long ConvertDateToLong(string date)
        {
            DateTime parsed;
            return DateTime.TryParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)
                ? long.Parse(parsed.ToString("yyyyMMdd", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>The seconds from the midnight of the date (dd-MM-yyyy) to the time, none before it.</summary>
        internal static int ConvertTicksFromTime(DateTime time, string date, bool isExchangeTime)
        {
            DateTime midnight;
            if (!DateTime.TryParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out midnight))
            {
                midnight = time.Date;
            }
            return Math.Max(0, (int)(time - midnight).TotalSeconds);
        }
    }

    /// <summary>The window of a chart's values.</summary>
    internal static class Functions
    {
        /// <summary>The newest count values of the data (all of them when there are fewer).</summary>
        internal static List<GraphDataItem> GetValues(List<GraphDataItem> data, int noOfPoints, int count)
        {
            return data.Skip(Math.Max(0, data.Count - count)).ToList();
        }
    }

    /// <summary>The splash screen of the program.</summary>
    internal static class SharedMethods
    {
        /// <summary>Closes the program's splash window (App.splashWindow) when it is still there; the owner is not needed.</summary>
        internal static void hideSplashScreen(object owner)
        {
            Window splash = App.splashWindow;
            if (splash != null)
            {
                splash.Dispatcher.BeginInvoke(new Action(splash.Close));
            }
        }
    }
}
