using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace TradeTiger.Tests
{
    // The old template classes of namespace TradeTiger carry the same names.
    using CAdx = Pelralix.TradeTiger.Chart.CAdx;
    using CMACD = Pelralix.TradeTiger.Chart.CMACD;
    using CRSI = Pelralix.TradeTiger.Chart.CRSI;
    using CMAverage = Pelralix.TradeTiger.Chart.CMAverage;
    using RocSetting = Pelralix.TradeTiger.Chart.cROC;
    using TTTrendLineNew = Pelralix.TradeTiger.Chart.TTTrendLineNew;
    using PitchFork = Pelralix.TradeTiger.Chart.PitchFork;
    using ChartLine = Pelralix.TradeTiger.Chart.ChartLine;
    using ChartSettings = Pelralix.TradeTiger.Global.ChartSettings;
    using PFLevelData = Pelralix.TradeTiger.Global.PFLevelData;
    using ToolType = Pelralix.TradeTiger.Global.Constants.ToolType;
    using GraphTemplate = Pelralix.TradeTiger.Chart.GraphTemplate;
    using GraphObject = Pelralix.TradeTiger.Chart.GraphObject;
    using CompSettings = Pelralix.TradeTiger.Chart.CompSettings;
    using WinFormChartConstant = Pelralix.TradeTiger.Chart.WinFormChartConstant;
    using ToolMenus = Pelralix.TradeTiger.Global.ToolMenus;
    using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;
    using Constants = Pelralix.TradeTiger.Global.Constants;

    public class ChartTests
    {
        private static DataTable Series(params float[] closes)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Close", typeof(float));
            foreach (float close in closes)
                table.Rows.Add(close);
            return table;
        }

        private static float[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[name] is System.DBNull ? float.NaN : System.Convert.ToSingle(r[name])).ToArray();
        }

        [Fact]
        public void MacdStudyDrawsTheAverageGapAndItsSignalFromTheirStartBars()
        {
            // Long simple average of 4 bars, short of 2, signal averaged over 2.
            CMACD macd = new CMACD("Close", "SMA", 2, "SMA", 2, "SMA", 4);
            DataTable table = Series(1, 2, 3, 4, 5, 6, 7, 8);

            macd.GenerateMACDData(table, "MACD", "Signal");

            Assert.Equal(new float[] { -9999, -9999, -9999, -1, -1, -1, -1, -1 }, Column(table, "MACD"));
            Assert.Equal(new float[] { -9999, -9999, -9999, -9999, -1, -1, -1, -1 }, Column(table, "Signal"));
            Assert.False(table.Columns.Contains("TempMACD1"));
        }

        [Fact]
        public void RsiOfAnOnlyRisingSeriesIsAHundred()
        {
            // Three-bar RSI, its signal a simple average of 1: the first RSI comes at the fourth bar.
            CRSI rsi = new CRSI("Close", "Simple", 1, 3, 70f, 30f, true);
            DataTable table = Series(1, 2, 3, 4, 5, 6);

            rsi.GenerateRSIData(table, "RSI", "Signal");

            Assert.Equal(new float[] { -9999, -9999, -9999, 100, 100, 100 }, Column(table, "RSI"));
        }

        [Fact]
        public void WeightedAverageWeighsLaterBarsMore()
        {
            DataTable table = Series(1, 2, 3);

            CMAverage.GenerateWeightedAvgData(table, 3, "Close", "WMA", 0);

            // (1*1 + 2*2 + 3*3) / (1 + 2 + 3)
            Assert.Equal(14f / 6f, Column(table, "WMA")[2], 4);
        }

        [Fact]
        public void SeriesShorterThanThePeriodGetsNoAverage()
        {
            DataTable table = Series(10, 11);

            CMAverage.GenerateSimpleAvgData(table, 3, "Close", "SMA", 0);
            CMAverage.GenerateExpAvgData(table, 3, "Close", "EMA", 0);

            Assert.Equal(new float[] { -9999, -9999 }, Column(table, "SMA"));
            Assert.All(Column(table, "EMA"), v => Assert.True(float.IsNaN(v)));
        }

        [Fact]
        public void AverageStartBarFollowsTheAveragingType()
        {
            Assert.Equal(13, new CMAverage("Close", "Simple", 14).StartIndexInData);
            Assert.Equal(4, new CMAverage("Close", "Triangular", 5).StartIndexInData);
            Assert.Equal(20, new CMAverage("Close", "Variable", 10).StartIndexInData);
            Assert.Equal(0, new CMAverage("Close", "Simple", 0).StartIndexInData);
        }

        [Fact]
        public void RocStartBarAddsTheLookbackOfItsOwnAveragePeriod()
        {
            // ROC over 10 bars: SMA 3 adds 2, TMA 5 adds 4.
            Assert.Equal(12, new RocSetting("Close", "SMA", 3, 10).StartIndexInData);
            Assert.Equal(14, new RocSetting("Close", "TMA", 5, 10).StartIndexInData);
        }

        [Fact]
        public void AdxOnTooFewBarsMarksTheDirectionLinesEmpty()
        {
            CAdx adx = new CAdx("Close", "EMA", 3, 70f, 30f, true);
            DataTable table = Series(10, 11, 12);
            table.Columns.Add("HighP", typeof(float));
            table.Columns.Add("LowP", typeof(float));
            foreach (DataRow row in table.Rows)
            {
                row["HighP"] = (float)row["Close"] + 1;
                row["LowP"] = (float)row["Close"] - 1;
            }

            adx.GenerateAdxData(table, "DIPlus", "DIMinus", "ADX");

            Assert.Equal(new float[] { -9999, -9999, -9999 }, Column(table, "DIPlus"));
            Assert.Equal(new float[] { -9999, -9999, -9999 }, Column(table, "DIMinus"));
            Assert.False(table.Columns.Contains("TrueRange"));
        }

        [Fact]
        public void WeightedAverageWeighsEachWindowFromItsOwnFirstBar()
        {
            DataTable table = Series(1, 2, 3, 4);

            CMAverage.GenerateWeightedAvgData(table, 3, "Close", "WMA", 0);

            // (2*1 + 3*2 + 4*3) / (1 + 2 + 3)
            Assert.Equal(20f / 6f, Column(table, "WMA")[3], 4);
        }

        [Fact]
        public void VariableAverageOfAFlatSeriesStaysAtThePrice()
        {
            DataTable table = Series(5, 5, 5, 5, 5, 5);

            CMAverage.GenerateVariableAvgData(table, 2, "Close", "VMA", 0);

            Assert.Equal(new float[] { -9999, 5, 5, 5, 5, 5 }, Column(table, "VMA"));
        }

        [Fact]
        public void AdxOnTooFewBarsMarksTheTrendStrengthLineEmptyToo()
        {
            DataTable table = Series(10, 11, 12);

            new CAdx("Close", "EMA", 3, 70f, 30f, true).GenerateAdxData(table, "DIPlus", "DIMinus", "ADX");

            Assert.Equal(new float[] { -9999, -9999, -9999 }, Column(table, "ADX"));
        }

        [Fact]
        public void DateSpanFromALeapDayEndsOnTheEndDate()
        {
            var span = Pelralix.TradeTiger.Chart.DateTimeSpan.CompareDates(new System.DateTime(2024, 2, 29), new System.DateTime(2025, 3, 28, 12, 0, 0));

            Assert.Equal(new[] { 1, 1, 0, 12 }, new[] { span.Years, span.Months, span.Days, span.Hours });
        }

        [Fact]
        public void AClonedChartLineCanChangeWithoutChangingTheOriginal()
        {
            ChartLine line = new ChartLine();

            ChartLine copy = (ChartLine)line.Clone();
            copy.LineThickness = 3f;

            Assert.Equal(1f, line.LineThickness);
        }

        private static TTTrendLineNew TrendLine(float startPrice, float endPrice, bool snap = true)
        {
            return new TTTrendLineNew(10, startPrice, 20, endPrice, snap, "5 Min", false, false,
                System.Drawing.Color.Blue, "20240102", "20240103", "0915", "1015");
        }

        [Fact]
        public void ATrendLinePlacedOnPricesIsATrendLineAndOneDrawnFreeIsNot()
        {
            Assert.Equal(ToolType.TrendLine, TrendLine(100f, 110f).ToolType);
            Assert.Equal(ToolType.TradingView7, TrendLine(100f, 110f, snap: false).ToolType);
        }

        [Fact]
        public void TrendLinesAreTheSameToolWhenTheirPricesAgreeToTwoDecimalsCut()
        {
            Assert.Equal(TrendLine(101.239f, 110f), TrendLine(101.231f, 110f));
            Assert.NotEqual(TrendLine(101.229f, 110f), TrendLine(101.231f, 110f));
        }

        [Fact]
        public void APitchforkPlacedTakesThePitchforkSettingsAndShowsOnItsOwnInterval()
        {
            ChartSettings.Current.fibPitchforkColorStyle = System.Drawing.Color.Green;
            ChartSettings.Current.fibPitchforkDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            ChartSettings.Current.fibPitchforkThickness = 2f;

            PitchFork fork = new PitchFork(1, 100f, 5, 110f, 9, 105f, "20240102", "20240103", "20240104", "0915", "0920", "0925",
                "PF1", 20240104L, "5 Min", "PF1", true, "All", new List<string> { "1 Min" }, true, null, new List<ChartLine>(),
                true, "5 Min", true, false, new List<PFLevelData>(), false, 0.5f);

            Assert.Equal(System.Drawing.Color.Green, fork.ToolColor);
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dot, fork.Style);
            Assert.Equal(2f, fork.Thickness);
            Assert.Equal(new[] { "1 Min", "5 Min" }, fork.IntervalsReplication);
        }

        // A chart's live bars: the chart hands each tick of its scrip to its buffer (GraphContainer.RefreshCharts:
        // ChartBuffer.AddTick; the chart, a WinForms control with WPF fields, does not load under Mono). Ticks of one minute
        // leave one bar closing at the last tick's price, a tick of the next minute opens the next bar, and a daily chart's
        // bar of the day follows every tick.
        [Fact]
        public void TicksOfAMinuteFoldIntoOneBarTheNextMinuteOpensAnotherAndTheDaysBarFollowsThem()
        {
            var minutes = new Pelralix.TradeTiger.Data.ChartBuffer(new Pelralix.TradeTiger.Global.GraphKey { Exchange = "NC", ScripCode = "2885", DataType = GraphDataType.IntraDay, Periodicity = "1" });
            var days = new Pelralix.TradeTiger.Data.ChartBuffer(new Pelralix.TradeTiger.Global.GraphKey { Exchange = "NC", ScripCode = "2885", DataType = GraphDataType.Daily, Periodicity = "1" });
            System.DateTime at = new System.DateTime(2024, 1, 2, 9, 20, 5);
            float[] prices = { 100f, 102f, 99f, 101f };
            for (int i = 0; i < prices.Length; i++)
            {
                // The last tick falls in the next minute.
                minutes.AddTick(at.AddSeconds(i * 20), prices[i], 10);
                days.AddTick(at.AddSeconds(i * 20), prices[i], 10);
                Assert.Equal(prices[i], days.GraphData.Data.Last().CPrice);
            }

            Assert.Equal(2, minutes.GraphData.Data.Count);
            var first = minutes.GraphData.Data[0];
            Assert.Equal(new[] { 100f, 102f, 99f, 99f }, new[] { first.OPrice, first.HPrice, first.LPrice, first.CPrice });
            Assert.Equal(30L, first.Quantity);
            Assert.Equal(new[] { 101f, 101f }, new[] { minutes.GraphData.Data[1].OPrice, minutes.GraphData.Data[1].CPrice });
            var day = Assert.Single(days.GraphData.Data);
            Assert.Equal(new[] { 100f, 102f, 99f, 101f }, new[] { day.OPrice, day.HPrice, day.LPrice, day.CPrice });
            Assert.Equal(40L, day.Quantity);
        }

        // A chart template is saved as the chart builds it and loaded back the way the chart reads
        // it (binary, as LoadGraphTemplate does): interval, lines, panes and tool menus come back.
        [Fact]
        public void AChartTemplateSavedAndLoadedKeepsItsIntervalLinesPanesAndToolMenus()
        {
            CompSettings.CompMenuInfo = new System.Collections.ObjectModel.ObservableCollection<ToolMenus>
            {
                new ToolMenus { Group = "Lines", Tool = "Trend Line", ToolID = "TL", ToolImageURL = "tl.png" }
            };
            GraphTemplate template = new GraphTemplate(GraphDataType.IntraDay, WinFormChartConstant.GraphIntervalType.INTRADAY, "5",
                true, false, true, false, 30, true, null, IsPrevCloseLineVisible: false, ToolMenudirection: "Left");
            template.arr_New.Add(new GraphObject("RSI_2", "RSI", false, true, WinFormChartConstant.GraphType.Line, "PRICEBAR_1", null,
                2, 1, System.Drawing.Color.Green, System.Drawing.Color.Red, true, 1f, 1f, 1, 1, null, 0f, 0));

            // The template holds copies of the shared tool menus: renaming its own leaves the shared list as it was.
            template.ocToolMenus[0].Tool = "Renamed";
            Assert.Equal("Trend Line", CompSettings.CompMenuInfo[0].Tool);

            var stream = new System.IO.MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, template);
            stream.Position = 0;
            GraphTemplate loaded = (GraphTemplate)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);

            Assert.Equal(WinFormChartConstant.GraphIntervalType.INTRADAY, loaded.GRAPHInterval_TYPE);
            Assert.Equal("5", loaded.GraphInterval);
            Assert.Equal(30, loaded.NOofDaysinXYRange);
            Assert.True(loaded.IsCorpActRequired);
            Assert.True(loaded.IsHorzontalLineEnabled);
            Assert.False(loaded.IsVerticalLineEnabled);
            Assert.False(loaded.IsPrevCloseLineVisible);
            Assert.Equal("Left", loaded.ToolMenudirection);
            Assert.Equal("Renamed", Assert.Single(loaded.ocToolMenus).Tool);
            GraphObject pane = Assert.Single(loaded.arr_New);
            Assert.Equal("RSI_2", pane.GraphName);
            Assert.Equal(System.Drawing.Color.Green, pane.UpColor);
        }

        // The chart's drawings are written and read with the program's serializer (SaveChartDrawings,
        // LoadDrawingFromFile): a Fibonacci time tool comes back with both of its bars.
        [Fact]
        public void AFibonacciTimeToolSavedAndLoadedKeepsItsStartAndEndBars()
        {
            var tool = new Pelralix.TradeTiger.Chart.FibonacciTime { Name = "FibTime1", Startindex = 3, Endindex = 9 };

            var stream = new System.IO.MemoryStream();
            Constants.CONFIGURATION_SERIALIZER.Serialize(stream, new List<Pelralix.TradeTiger.Chart.ITool> { tool });
            stream.Position = 0;
            var loaded = (Pelralix.TradeTiger.Chart.FibonacciTime)((List<Pelralix.TradeTiger.Chart.ITool>)Constants.CONFIGURATION_SERIALIZER.Deserialize(stream))[0];

            Assert.Equal(3, loaded.Startindex);
            Assert.Equal(9, loaded.Endindex);
        }

        // The intraday study data of an earlier day sits in its own dated folder (FundamentalData.GetChartDataDirPath);
        // clearing old chart files removes that folder once the day has passed, and keeps today's.
        [Fact]
        public void ClearingOldChartFilesRemovesAnEarlierDaysIntradayFolder()
        {
            System.DateTime exchangeTime = Constants.ExchangeTime;
            try
            {
                Constants.ExchangeTime = new System.DateTime(2024, 1, 4, 15, 0, 0);
                string earlier = Pelralix.TradeTiger.Data.FundamentalData.GetChartDataDirPath(GraphDataType.IntraDay);
                Constants.ExchangeTime = new System.DateTime(2024, 1, 5, 10, 0, 0);
                string today = Pelralix.TradeTiger.Data.FundamentalData.GetChartDataDirPath(GraphDataType.IntraDay);

                Pelralix.TradeTiger.Data.FundamentalData.Ref.RemoveGraphOldFile(GraphDataType.IntraDay);

                Assert.False(System.IO.Directory.Exists(earlier));
                Assert.True(System.IO.Directory.Exists(today));
            }
            finally
            {
                Constants.ExchangeTime = exchangeTime;
            }
        }
    }

    // A chart's bars: the feed's history reply is read into them (ChartDataHolder.ReadGraphReply), a study added to the
    // chart computes over them, and the chart's interval makes them from the minute bars
    // (CommonLogic.GetCachedHistoryDataForIntraday, which ChartBuffer calls).
    public class ChartHistoryTests
    {
        private static readonly System.Reflection.Assembly Program = typeof(Pelralix.TradeTiger.Data.ChartBuffer).Assembly;

        private static List<Pelralix.TradeTiger.Global.GraphDataItem> ReadGraphReply(string message)
        {
            return (List<Pelralix.TradeTiger.Global.GraphDataItem>)Program.GetType("Pelralix.TradeTiger.Data.ChartDataHolder")
                .GetMethod("ReadGraphReply", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { message.Split('|'), message });
        }

        // A daily history reply as the feed writes it (FeedStructures.Chart3012, its prices in paise) is read into the
        // chart's bars in rupees, oldest first; a message of another code gives no bars.
        [Fact]
        public void ADailyHistoryReplyIsReadIntoTheChartsBarsInRupees()
        {
            var reply = new FeedStructures.Chart3012();
            reply.Header.TranCode = reply.TranCode = (int)Constants.RequestTranCode.DailyGraph;
            reply.Header.CompressionIndicator = "U";
            reply.Exchange = "NC";
            reply.Scripcode = 2885;
            reply.TotalRecord = reply.CurrentRecord = 2;
            reply.IsLastPacket = 1;
            reply.DailyChart.Add(new FeedStructures.DailyChart { TradedDate = 20240102, OpenPrice = 245000, HighPrice = 245500, LowPrice = 244500, LastTradedPrice = 245100, Quantity = 10 });
            reply.DailyChart.Add(new FeedStructures.DailyChart { TradedDate = 20240103, OpenPrice = 245100, HighPrice = 246000, LowPrice = 245000, LastTradedPrice = 245950, Quantity = 4 });
            reply.CAData.Add(new FeedStructures.CADataBase());

            List<Pelralix.TradeTiger.Global.GraphDataItem> bars = ReadGraphReply(reply.ToString());

            Assert.Equal(new[] { 20240102, 20240103 }, bars.Select(bar => bar.Date));
            Assert.Equal(new[] { 2450f, 2455f, 2445f, 2451f }, new[] { bars[0].OPrice, bars[0].HPrice, bars[0].LPrice, bars[0].CPrice });
            Assert.Equal(2459.5f, bars[1].CPrice, 2);
            reply.Header.TranCode = reply.TranCode = (int)Constants.RequestTranCode.MarketFeed;
            Assert.Empty(ReadGraphReply(reply.ToString()));
        }

        // A study added to a chart computes over the chart's bars: the study window makes the moving average with its
        // input, period and average type (frmStudy.BuildStudy) and the chart hands it its bars and has it compute
        // (GraphContainer.InsertSubGraph: AddData(ChartBaseData), Calculate).
        [Fact]
        public void AMovingAverageAddedToTheChartAveragesTheChartsBars()
        {
            List<Pelralix.TradeTiger.Global.GraphDataItem> bars = Enumerable.Range(0, 30).Select(i => Minute(i, 100 + i, 102 + i, 99 + i, 101 + 0.5f * i * (i % 3))).ToList();
            var study = new Pelralix.TradeTiger.Indicators.MovingAverage();
            study.Parameter.SetValue("Input", "CLOSE");
            study.Parameter.SetValue("AvgPeriod", 5u);
            study.Parameter.SetValue("AvgType", Constants.AverageType.Simple);
            Assert.True(study.ValidateParamter());

            study.AddData(bars);
            study.Calculate();

            List<Pelralix.TradeTiger.Global.ResultData> averages = study.ResultData[study.StudyKey];
            Assert.Equal(bars.Count - 4, averages.Count);
            Assert.Equal(bars.Take(5).Average(b => b.Close), averages[0].Result, 2);
            Assert.Equal(bars.Skip(bars.Count - 5).Average(b => b.Close), averages[averages.Count - 1].Result, 2);
        }

        private static Pelralix.TradeTiger.Global.GraphDataItem Minute(int minute, float open, float high, float low, float close)
        {
            var bar = new Pelralix.TradeTiger.Global.GraphDataItem(20240102, open, high, low, close, 10, 0m);
            bar.TimeInSec = 9 * 3600 + 15 * 60 + minute * 60;
            return bar;
        }

        private static List<Pelralix.TradeTiger.Global.GraphDataItem> Bars(string periodicity, params Pelralix.TradeTiger.Global.GraphDataItem[] minutes)
        {
            System.Type commonLogic = Program.GetType("Pelralix.TradeTiger.Data.CommonLogic");
            var data = new Pelralix.TradeTiger.Data.GraphData();
            data.SetData(minutes.ToList());
            return (List<Pelralix.TradeTiger.Global.GraphDataItem>)commonLogic.GetMethod("GetCachedHistoryDataForIntraday")
                .Invoke(commonLogic.GetField("Reference").GetValue(null), new object[] { new Pelralix.TradeTiger.Global.GraphKey { Periodicity = periodicity }, data });
        }

        [Fact]
        public void AnIntervalChangeRemakesTheChartsBarsFromTheMinuteBars()
        {
            var minutes = new[] { Minute(0, 10, 12, 9, 11), Minute(1, 11, 15, 10, 14), Minute(4, 14, 14, 8, 9), Minute(5, 9, 10, 9, 10), Minute(7, 10, 13, 10, 12) };

            List<Pelralix.TradeTiger.Global.GraphDataItem> five = Bars("5", minutes);

            // 09:15 to 09:19 make one bar and 09:20 to 09:24 the next, each stamped a second before its span's end.
            Assert.Equal(2, five.Count);
            Assert.Equal(new[] { 10f, 15f, 8f, 9f }, new[] { five[0].OPrice, five[0].HPrice, five[0].LPrice, five[0].CPrice });
            Assert.Equal(30L, five[0].Quantity);
            Assert.Equal(9 * 3600 + 20 * 60 - 1, five[0].TimeInSec);
            Assert.Equal(new[] { 9f, 13f, 9f, 12f }, new[] { five[1].OPrice, five[1].HPrice, five[1].LPrice, five[1].CPrice });
            // A minute interval keeps the minute bars.
            Assert.Equal(5, Bars("1", minutes).Count);
        }
    }
}

namespace TradeTiger.Tests
{
    using System.Drawing;
    using GraphDesigner = Pelralix.TradeTiger.Chart.GraphDesigner;
    using GraphDataItem = Pelralix.TradeTiger.Global.GraphDataItem;
    using TrendLineTool = Pelralix.TradeTiger.Chart.TrendLineTool;
    using HorizontalLineTool = Pelralix.TradeTiger.Chart.HorizontalLineTool;
    using VerticalLineTool = Pelralix.TradeTiger.Chart.VerticalLineTool;

    /// <summary>The chart's drawing tools drawn by the mouse on its price pane (GraphContainer.DrawTool's steps).</summary>
    public class ChartDrawingToolTests
    {
        // Ten bars, lows 90 and highs 110, laid over a pane 100 wide and 200 high: 10 pixels a bar, 10 pixels a rupee.
        private static List<GraphDataItem> Bars()
        {
            return Enumerable.Range(0, 10).Select(i => new GraphDataItem { Date = 20240102 + i, Time = "09:1" + i, LPrice = 90f, HPrice = 110f }).ToList();
        }

        private static GraphDesigner Pane(List<GraphDataItem> bars)
        {
            GraphDesigner pane = new GraphDesigner { Name = "PRICEBAR_1" };
            pane.SetClientArea(new Rectangle(0, 0, 100, 200), bars, 0, bars.Count);
            return pane;
        }

        [Fact]
        public void ALineDrawnByTwoMousePointsIsATrendLineFromTheFirstPointsBarAndPriceToTheSeconds()
        {
            List<GraphDataItem> bars = Bars();

            var line = TrendLineTool.Draw(Pane(bars), bars, new Point(5, 150), new Point(95, 50));

            Assert.Equal(new Point(5, 150), line.FirstMouseDownPoint);
            Assert.Equal(new Point(95, 50), line.SecondMouseDownPoint);
            Assert.Equal(0, line.Startindex);
            Assert.Equal(95f, line.StartPrice, 3);
            Assert.Equal(9, line.Endindex);
            Assert.Equal(105f, line.EndPrice, 3);
            Assert.Equal("20240102", line.StartDate);
            Assert.Equal("20240111", line.EndDate);
            Assert.Equal("PRICEBAR_1", line.GraphName);
        }

        [Fact]
        public void APointBesideTheShownBarsTakesTheNearestShownBarOneClickLinesTakeTheClickedBarOrPriceAndALineOfNoLengthIsNotMade()
        {
            List<GraphDataItem> bars = Bars();
            GraphDesigner pane = new GraphDesigner { Name = "PRICEBAR_1" };
            pane.SetClientArea(new Rectangle(0, 0, 100, 200), bars, 2, 5);

            Assert.Equal(2, pane.getVerticalIndex(-30));
            Assert.Equal(6, pane.getVerticalIndex(500));
            Assert.Equal(4, pane.getVerticalIndex(45));
            Assert.Equal(4, VerticalLineTool.Draw(pane, bars, new Point(45, 10)).Verticalindex);
            Assert.Equal(100f, HorizontalLineTool.Draw(Pane(bars), new Point(70, 100)).Val, 3);
            Assert.Null(TrendLineTool.Draw(Pane(bars), bars, new Point(40, 60), new Point(42, 60)));
        }

        [Fact]
        public void AToolReplicatedToAnotherChartIsACopySoMarkingTheCopyLeavesTheDrawnToolAlone()
        {
            // TradeTigerClient.Graph_OnMultiGraphToolsDraw: the other chart takes the tool's Clone and marks where it was drawn.
            var zone = new Pelralix.TradeTiger.Chart.ZoneRectangleNew { Name = "Zone1", IntervalsReplication = new List<string> { "5 Min" } };
            var fibo = new Pelralix.TradeTiger.Chart.ReTracementLineNew { Name = "Fibo1", IntervalsReplication = new List<string> { "5 Min" } };

            foreach (Pelralix.TradeTiger.Chart.ITool tool in new Pelralix.TradeTiger.Chart.ITool[] { zone, fibo })
            {
                var copy = (Pelralix.TradeTiger.Chart.ITool)tool.Clone();
                copy.OriginallyDrawnGraphName = "NSE|22|5 Min";
                copy.IntervalsReplication.Add("15 Min");

                Assert.Null(tool.OriginallyDrawnGraphName);
                Assert.Equal(new List<string> { "5 Min" }, tool.IntervalsReplication);
            }
        }

        [Fact]
        public void ACopyOfADrawnLineMovesAndTakesAlertsWithoutTheLineDrawn()
        {
            List<GraphDataItem> bars = Bars();
            var trend = TrendLineTool.Draw(Pane(bars), bars, new Point(5, 150), new Point(95, 50));
            var level = HorizontalLineTool.Draw(Pane(bars), new Point(70, 100));
            var bar = VerticalLineTool.Draw(Pane(bars), bars, new Point(45, 10));

            var trendCopy = (Pelralix.TradeTiger.Chart.TTTrendLineNew)trend.Clone();
            trendCopy.Endindex = 5;
            trendCopy.AddAlert(new Pelralix.TradeTiger.Global.AlertList());
            var levelCopy = (Pelralix.TradeTiger.Chart.HorizontalLineNew)level.Clone();
            levelCopy.Val = 104f;
            levelCopy.AddAlert(new Pelralix.TradeTiger.Global.AlertList());
            ((Pelralix.TradeTiger.Chart.VerticalLineNew)bar.Clone()).Verticalindex = 7;

            Assert.Equal(9, trend.Endindex);
            Assert.Empty(trend.Alerts);
            Assert.Equal(100f, level.Val, 3);
            Assert.Empty(level.Alerts);
            Assert.Equal(4, bar.Verticalindex);
        }
    }
}
