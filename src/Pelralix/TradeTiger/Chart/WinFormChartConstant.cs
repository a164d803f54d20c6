/*
 * Holds process-wide chart settings, study codes and chart enums, and builds the lists that the
 * chart menus show. GetAllStudies builds the study table from fixed rows plus rows gated by
 * UserInfo.DicModule, app flags and the given container's symbol, then sorts it by display text
 * and mirrors it into the shared LstStudies; GetSSIndicatorsList refreshes that list with no
 * container. The template and saved-chart dictionaries are rescanned from their folders on every
 * property read, and the Get...Path methods match a name against those keys to return a full path
 * or an empty string. DicChartTools likewise rebuilds one shared dictionary on every read.
 * Failures in these methods are logged through GeneralEvents and answered with the previous,
 * partial or empty result rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Data;
using System.Data;


namespace Pelralix.TradeTiger.Chart
{
    public partial class WinFormChartConstant
    {
        #region Tick Interval

        /// <summary>
        /// The three tick-interval label sizes are mutable statics with defaults 30, 15 and 15, and
        /// nothing scopes them per instance, so any assignment is seen by every reader in the
        /// process.
        /// </summary>
        public static int TickIntervalLableLeft { get { return _tickIntervalLableLeft;} set { _tickIntervalLableLeft = value; } }
        private static int _tickIntervalLableLeft = 30;
        public static int TickIntervalLableRight { get { return _tickIntervalLableRight; } set { _tickIntervalLableRight = value; } }
        private static int _tickIntervalLableRight = 15;
        public static int TickIntervalLableHeight{get { return _tickIntervalLableHeight; } set { _tickIntervalLableHeight = value; }}
        private static int _tickIntervalLableHeight = 15;

        #endregion

        /// <summary>
        /// TrackBall holds default(Color), which is Color.Empty, until something assigns it.
        /// </summary>
        public static Color TrackBall { get { return _trackBall; } set { _trackBall = value; } }
        private static Color _trackBall;
        /// <summary>
        /// DefalutGraphDataWindowSize starts at 110 and, like the other settings here, is a
        /// process-wide static that any caller can overwrite.
        /// </summary>
        public static int DefalutGraphDataWindowSize { get {return _defalutGraphDataWindowSize;} set{_defalutGraphDataWindowSize = value;} }

        private static int _defalutGraphDataWindowSize = 110;

        /// <summary>
        /// ReconnectRefreshChartDate is a public field, not a property, and stays DateTime.MinValue
        /// until it is assigned.
        /// </summary>
        public static DateTime ReconnectRefreshChartDate;

        #region XGraph

        /// <summary>
        /// The four label-area margins default to top 0, bottom 20, right 62 and left 0, so only
        /// the bottom and right margins reserve space unless a caller changes them.
        /// </summary>
        public static int GraphLabelAreaTop { get { return _graphLabelAreaTop; } set{ _graphLabelAreaTop = value; } }

        private static int _graphLabelAreaTop = 0;
        public static int GraphLabelAreaBottom { get { return _graphLabelAreaBottom; } set { _graphLabelAreaBottom = value; } }

        private static int _graphLabelAreaBottom = 20;
        public static int GraphLabelAreaRight { get { return _graphLabelAreaRight; } set { _graphLabelAreaRight = value; } }

        private static int _graphLabelAreaRight = 62;
        public static int GraphLabelAreaLeft { get { return _graphLabelAreaLeft; } set { _graphLabelAreaLeft = value; } }

        private static int _graphLabelAreaLeft = 0;

        #endregion

        #region Session Time For CW


        /// <summary>
        /// 10 * 3600 evaluates to 36000 and 9 * 3600 to 32400, an hour count times the seconds in
        /// an hour. Because these are consts, their values are copied into every assembly that uses
        /// them at compile time, so a change needs those callers rebuilt.
        /// </summary>
        public const int ContractStartTimeInsec = 10 * 3600;
        public const int SecurityStartTimeInsec = 9 * 3600;

        #endregion

        #region ChartTemplate Extension

        /// <summary>
        /// ChartTemplateExtn serves two purposes. It is the suffix of the search pattern in the
        /// fill methods ("*.tml"), and it is one of the two suffixes GetSavedChartPath appends to a
        /// chart name before matching.
        /// </summary>
        public const string ChartTemplateExtn = ".tml";
        /// <summary>
        /// These path fields are copied from FoldersPath.Reference once, when the class's static
        /// fields are initialized. Later changes to FoldersPath are not seen unless these public
        /// fields are reassigned, and the fill methods always scan whatever these fields hold.
        /// </summary>
        public static string DailyChartTemplatePath = FoldersPath.Reference.GraphTemplateDailyChartFolderPath;
        public static string IntradayChartTemplatePath = FoldersPath.Reference.GraphTemplateIntradayChartFolderPath;
        public static string SavedChartPath = FoldersPath.Reference.ChartFolderPath;

        #endregion
        #region Study Names

        /// <summary>
        /// The study-name constants are short codes, but GetAllStudies mostly writes its own
        /// literals rather than these constants. Several literals differ only in case: it writes
        /// "AVG", "ADX", "CCI", "ATR" and "PSAR" where the constants are "Avg", "Adx", "Cci", "Atr"
        /// and "Psar". Matching one set against the other therefore succeeds only when case is
        /// ignored.
        /// </summary>
        public const string Average = "Avg";
        public const string RohitMomentum = "Alpha Momentum";
        public const string RohitLongMomentum = "Alpha Long Momentum";
        public const string RohitShortMomentum = "Alpha Short Momentum";
        public const string DoubleAverage = "DAvg";
        public const string BollingerBand = "BBand";
        public const string KnowSureThing = "Kst";
        public const string Macd = "Macd";
        public const string MacdHistogram = "MacdH";
        public const string RateOfChange = "Roc";
        public const string RelativeStrength = "Rsi";
        public const string Stochastics = "Stoch";
        public const string Adx = "Adx";
        public const string PSAR = "Psar";
        public const string CCI = "Cci";
        public const string ATR = "Atr";
        public const string SuperTrend = "ST";
        public const string PriceRelative = "PR";

        public const string XLTIVAnalysis = "XLTIV";
        public const string XLTIVAnalysisDisplayText = "Professional Options Trader IV Gauge";
        public const string ThreeLevelZZSemafor = "TZS";
        public const string GannHilo = "GHilo";
        public const string BBMacd = "BBMacd";
        public const string CMO = "CMO";
        public const string Ago = "Ago";
        public const string HlMarker = "HlMkr";
        public const string AccumulationDistributionVolume = "ADV";
        public const string OnBalanceVolume = "OBV";
        public const string EaseOfMovement = "EOM";
        public const string MoneyFlowIndex = "MFI";
        public const string PriceVolumeTrend = "PVT";
        public const string HeikinAshi = "HnAsh";

        public const string BoringCandle = "BCdle";
        public const string BoringCandleDisplayText = "Basing Candle";
        public const string CompareChart = "CompareChart";

        public const string OISupportResistance = "OISupportResistance";
        public const string OISupportResistanceDisp = "OI Support/Resistance";

        public const string TrendingOI = "TrendingOI";
        public const string TrendingOIDisp = "Trending OI";

        public const string DATR = "DATR";
        public const string PivotStudy = "PivotStudy";
        public const string RenkoChart = "RenkoChart";
        public const string EnhancedCandleStick = "EnhancedCandleStick";
        public const string XLTZoneAnalysis = "XLT Zone Analysis";

        public const string OpenInterest = "OI";
        public const string OpenInterestDisplayText = "Open Interest";

        public const string Ichimoku = "Ichimoku";
        public const string PEBand = "PAI Indicator";

        public const string ExhaustionCandle = "Exhaustion Candle";
        public const string FibonacciPivotStudy = "Fibonacci Pivot Study";

        public const string WilliamR = "WilliamR";

        /// <summary>
        /// Unlike the consts around it, ExhaustCandleUpperBand is a mutable static field that
        /// starts at 15.
        /// </summary>
        public static int ExhaustCandleUpperBand = 15;

        #endregion
        #region Chart Enum
        /// <summary>
        /// LstChartType turns these member names into display strings, so renaming or reordering a
        /// member changes the list the user sees.
        /// </summary>
        public enum ChartType
        {
            Line,
            Bar,
            Candle,
            HeikinAshi,
            RenkoChart,
            EnhancedCandleStick
        }

        /// <summary>
        /// Values are positional: Normal is 0, Log is 1 and Percent is 2.
        /// </summary>
        public enum ChartScale
        {
            Normal,
            Log,
            Percent
        }

        #endregion

        /// <summary>
        /// The list is built afresh on each read. Enum.GetNames returns the six names in value
        /// order and each is passed through SplitCamelCase. Callers get a new list every time, so
        /// changing it affects nothing here.
        /// </summary>
        public static List<string> LstChartType
        {
            get
            {
                return Enum.GetNames(typeof (ChartType)).Select(n => n.SplitCamelCase()).ToList();
            }
        }

        /// <summary>
        /// The list is also rebuilt on every read. It drops only XYRANGEDATA, compared by name, and
        /// leaves the other eleven GraphIntervalType names unchanged in declaration order.
        /// </summary>
        public static List<string> LstGraphIntervalType
        {
            get
            {
                return Enum.GetNames(typeof (GraphIntervalType)).Where(a => !a.Equals(GraphIntervalType.XYRANGEDATA.ToString())).ToList();
            }
        }

        /// <summary>
        /// LstStudies starts from the display names of GraphType. Each GetAllStudies call clears it
        /// and refills it with code-to-text pairs from the study table, so its content depends on
        /// whether that method has run and with which container.
        /// </summary>
        public static SortedList LstStudies = EnumExtended.GetEnumDisplayNames<GraphType>();
        /// <summary>
        /// These dictionaries begin with case-insensitive keys. Each successful fill replaces one
        /// with a new dictionary built by ToDictionary, which uses the default, case-sensitive
        /// comparer. The path lookups below still ignore case, because they lowercase the keys and
        /// compare them themselves.
        /// </summary>
        private static Dictionary<string, string> _dicChartTemplateDaily = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<string, string> _dicChartTemplateIntraday = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<string, string> _dicSavedCharts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// _dicChartTools is a single shared instance that DicChartTools clears and refills on each
        /// read.
        /// </summary>
        static Dictionary<string, string> _dicChartTools = new Dictionary<string, string>();

        public static List<IStudy> lstLastFourStudies = new List<IStudy>();

        /// <summary>
        /// Each read rescans the daily template folder before returning the field, so the result
        /// reflects the disk at that moment. If the folder is missing or the scan throws, the
        /// previous contents are returned.
        /// </summary>
        public static Dictionary<string, string> DicChartTemplateDaily
        {
            get
            {
                FillDicChartTemplateDaily();
                return _dicChartTemplateDaily;
            }
        }

        /// <summary>
        /// Intraday templates follow the same rescan-on-read pattern over
        /// IntradayChartTemplatePath.
        /// </summary>
        public static Dictionary<string, string> DicChartTemplateIntraday
        {
            get
            {
                FillDicChartTemplateIntraday();
                return _dicChartTemplateIntraday;
            }
        }

        /// <summary>
        /// Saved charts use the same refresh-on-read pattern, over both ".tml" and ".cwt" files.
        /// </summary>
        public static Dictionary<string, string> DicSavedCharts
        {
            get
            {
                FillDicSavedCharts();
                return _dicSavedCharts;
            }
        }

        /// <summary>
        /// Every read clears and rebuilds the shared dictionary, so a reference obtained earlier
        /// changes under its holder. Each Add throws if its key is already present.
        /// </summary>
        public static Dictionary<string, string> DicChartTools
        {
            get
            {
                _dicChartTools.Clear();
                _dicChartTools.Add(IndicatorType.VerticalLine.ToString(), "Vertical Line");
                _dicChartTools.Add(IndicatorType.HorizontalLine.ToString(), "Horizontal Line");
                _dicChartTools.Add(IndicatorType.TrendLine.ToString(), "Trend Line");
                _dicChartTools.Add(IndicatorType.RetracementLine.ToString(), "Fibo Retracement Line");
                // This literal key equals IndicatorType.FibFan.ToString(), so the later entry
                // further down sets its text to "Fibo Fan" and gives a single menu entry.
                _dicChartTools.Add("FibFan", "Fib Fan");
                _dicChartTools.Add(IndicatorType.FiboExtensionLine.ToString(), "Fibo Extension Line");
                _dicChartTools.Add(IndicatorType.Symbol.ToString(), "Symbol");
                _dicChartTools.Add(IndicatorType.Letter.ToString(), "Letter");
                _dicChartTools.Add(IndicatorType.FreeHand.ToString(), "Free Hand");
                // Demand and supply zone tools appear only when the user has the ProDesk or CBLO
                // module or Constants.IsTZ is true. The other tools are added for every user.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ProDesk)
                    || Constants.IsTZ || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.CBLO))
                {
                    _dicChartTools.Add(IndicatorType.DemandZone.ToString(), "Demand Zone");
                    _dicChartTools.Add(IndicatorType.SupplyZone.ToString(), "Supply Zone");
                }
                _dicChartTools.Add(IndicatorType.Entry.ToString(), "Entry");
                _dicChartTools.Add(IndicatorType.Stoploss.ToString(), "Stoploss");
                _dicChartTools.Add(IndicatorType.Target1.ToString(), "Target");
                _dicChartTools.Add(IndicatorType.PitchFork.ToString(), "Pitchfork");
                // IndicatorType.FibFan.ToString() returns "FibFan", the literal key added earlier,
                // so this assignment replaces that entry's text.
                _dicChartTools[IndicatorType.FibFan.ToString()] = "Fibo Fan";
                _dicChartTools.Add(IndicatorType.FibArc.ToString(), "Fibo Arc");
                _dicChartTools.Add(IndicatorType.MeasureTool.ToString(), "Measure Tool");
                _dicChartTools.Add(IndicatorType.FibTime.ToString(), "Fibo Time Zone");
                return _dicChartTools;
            }
        }


        /// <summary>
        /// Formats the local time as HHmmss and parses it as a number. For example, 09:05:07 gives
        /// "090507" and the number 90507, so the leading zero is lost and values run from 0 at
        /// midnight up to 235959.
        /// </summary>
        internal static int GetCurrentTimeAsNumber()
        {
            var a = DateTime.Now;
            return Convert.ToInt32(a.ToString("HHmmss"));
        }

        /// <summary>
        /// Builds the study menu as a table whose column 0 holds the short study code and column 1
        /// the text shown. Rows are added in a fixed order, some only when UserInfo.DicModule holds
        /// a module or the container's symbol fits; the table is then sorted by column 1 and
        /// mirrored into LstStudies. gc may be null, because every row that reads gc checks it
        /// first, so such rows are simply left out. On any exception the error is logged and the
        /// table built so far is returned unsorted, with LstStudies left as it was or only partly
        /// refilled.
        /// </summary>
        public static DataTable GetAllStudies(GraphContainer gc, bool isFromCompareGraph = false)
        {
            var dtStudies = Utility.CreateDataTable("dtStudies");
            dtStudies.Columns.Add(new DataColumn("StudyName", typeof (string)));
            dtStudies.Columns.Add(new DataColumn("StudyCode", typeof (string)));

            try
            {
                var dr = dtStudies.NewRow();
                dr[0] = "AVG";
                dr[1] = "Average";
                dtStudies.Rows.Add(dr);

                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.BoringTrendQualifierIndicator))
                {
                    dr = dtStudies.NewRow();
                    // With this module, both columns hold BoringCandleDisplayText, so this study's
                    // code is "Basing Candle", not the BoringCandle constant "BCdle".
                    dr[0] = BoringCandleDisplayText;
                    dr[1] = BoringCandleDisplayText;
                    dtStudies.Rows.Add(dr);
                }

                // The compare-chart row is offered only when the caller says the request comes
                // from a compare graph.
                if (isFromCompareGraph)
                {
                    dr = dtStudies.NewRow();
                    dr[0] = CompareChart;
                    dr[1] = CompareChart;
                    dtStudies.Rows.Add(dr);
                }


                // The rows from here through "DAvg" are added for every user and every container,
                // including a null one.
                dr = dtStudies.NewRow();
                dr[0] = "BBand";
                dr[1] = "BBand";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "Kst";
                dr[1] = "Kst";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "Macd";
                dr[1] = "Macd";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "MacdH";
                dr[1] = "MacdHistogram";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "Roc";
                dr[1] = "Roc";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "Rsi";
                dr[1] = "Rsi";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "Stoch";
                dr[1] = "Stoch";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "ADX";
                dr[1] = "ADX";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "DAvg";
                dr[1] = "Double Average";
                dtStudies.Rows.Add(dr);

                if (gc != null)
                {
                    // The two open-interest rows appear only for intraday data. Their codes are
                    // "OIR" and the OpenInterest constant "OI".
                    if (gc.GraphSymbol.GraphDataType == Constants.GraphDataType.Intraday)
                    {
                        dr = dtStudies.NewRow();
                        dr[0] = "OIR";
                        dr[1] = "Open interest OI";
                        dtStudies.Rows.Add(dr);

                        dr = dtStudies.NewRow();
                        dr[0] = OpenInterest;
                        dr[1] = OpenInterestDisplayText;
                        dtStudies.Rows.Add(dr);
                    }
                }

                dr = dtStudies.NewRow();
                dr[0] = "CCI";
                dr[1] = "CCI";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "ATR";
                dr[1] = "ATR";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "PSAR";
                dr[1] = "ParabolicSar";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "PR";
                dr[1] = "Price Relative";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "ST";
                dr[1] = "SuperTrend";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "GHilo";
                dr[1] = "GannHiLo";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "BBMacd";
                dr[1] = "BBMACD";
                dtStudies.Rows.Add(dr);

                // The PAI Indicator row, code "PEBand", needs the PriceActionAnalyser module.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.PriceActionAnalyser))
                {
                    dr = dtStudies.NewRow();
                    dr[0] = "PEBand";
                    dr[1] = "PAI Indicator";
                    dtStudies.Rows.Add(dr);
                }

                // The 3 Levels ZigZag Semafor row is offered only when IsThirdPartyData returns
                // true.
                if (CommonConstantsExtensions.IsThirdPartyData())
                {
                    dr = dtStudies.NewRow();
                    dr[0] = "TZS";
                    dr[1] = "3 Levels ZigZag Semafor";
                    dtStudies.Rows.Add(dr);
                }

                // The rows from "CMO" through "HnAsh" carry no condition.
                dr = dtStudies.NewRow();
                dr[0] = "CMO";
                dr[1] = "Chande Momentum Oscillator";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "Ago";
                dr[1] = "Accelerator";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "HlMkr";
                dr[1] = "High Low Marker";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "ADV";
                dr[1] = "Accumulation Distribution Volume";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "OBV";
                dr[1] = "On Balance Volume";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "EOM";
                dr[1] = "Ease of Movement";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "MFI";
                dr[1] = "Money Flower Index";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "PVT";
                dr[1] = "Price and Volume Trend";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "HnAsh";
                dr[1] = "HeikenAshi";
                dtStudies.Rows.Add(dr);

                if (gc != null)
                {
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TZIntradayChart))
                    {
                        if (gc.GraphSymbol.GraphDataType == Constants.GraphDataType.Intraday && Constants.AppID != Constants.AppIDs.Jalnera)
                        {
                            // Offered only for these two symbol codes, and only for intraday
                            // charts outside the Jalnera app.
                            if (gc.GraphSymbol.SymbolCode.ToString().Equals("NIFTY") || gc.GraphSymbol.SymbolCode.ToString().Equals("SENSEX"))
                            {
                                dr = dtStudies.NewRow();
                                dr[0] = "TZIC";
                                dr[1] = "TZ Intraday Chart";
                                dtStudies.Rows.Add(dr);
                            }
                        }
                    }
                }

                // The rows from "FI" through "VWAPT" are added for every user and container.
                dr = dtStudies.NewRow();
                dr[0] = "FI";
                dr[1] = "Force index";
                dtStudies.Rows.Add(dr);


                dr = dtStudies.NewRow();
                dr[0] = "MAHL";
                dr[1] = "Moving Average of High Low";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "ERB";
                dr[1] = "Elder Ray Bull";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "ERBE";
                dr[1] = "Elder Ray Bear";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "VORTEX";
                dr[1] = "vortex index";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "WILLR";
                dr[1] = "William R";
                dtStudies.Rows.Add(dr);


                dr = dtStudies.NewRow();
                dr[0] = "ULTOSC";
                dr[1] = "Ultimate Oscillator";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "STOCHSTREL";
                dr[1] = "Stochastic Relative Strength Index";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "DONCH";
                dr[1] = "Donchian Channel";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "VWAP";
                dr[1] = "Volume Weighted Average Price";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "VWAPT";
                dr[1] = "Traditional Volume Weighted Average Price";
                dtStudies.Rows.Add(dr);




                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLTZoneAnalysis))

                {
                    dr = dtStudies.NewRow();
                    // The code here is the XLTZoneAnalysis constant, whose value is the same as
                    // its display text.
                    dr[0] = XLTZoneAnalysis;
                    dr[1] = "XLT Zone Analysis";
                    dtStudies.Rows.Add(dr);
                }

                // Traced case by case, this row appears only for a non-"eq" symbol. An
                // OptionsTrader user with a daily "eq" symbol fails the outer test, and an XLT
                // user with an intraday "eq" symbol passes it but fails the inner one. The net
                // rule is: a container, a non-"eq" symbol, and IsXLT, XLTUser access or the
                // OptionsTrader module.
                if (gc != null && (Constants.IsXLT || UserInfo.HasModuleAccess(Constants.eAccessModule.XLTUser) || (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.OptionsTrader) && (gc.GraphSymbol.GraphDataType != Constants.GraphDataType.Daily || (gc.GraphSymbol.GraphDataType == Constants.GraphDataType.Daily && gc.GraphSymbol.SymbolType != "eq")))))
                {
                    if (gc.GraphSymbol.SymbolType != "eq")
                    {
                        dr = dtStudies.NewRow();
                        dr[0] = XLTIVAnalysis;
                        dr[1] = "Professional Option IV Gauge";
                        dtStudies.Rows.Add(dr);
                    }
                }

                // The "Note" row and the "ICHI", "TZTI" and "TZEC" rows below are offered to
                // everyone.
                dr = dtStudies.NewRow();
                dr[0] = "Note";
                dr[1] = "Note";
                dtStudies.Rows.Add(dr);

                // The five rows in this block need the RMIntradayPermission module.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.RMIntradayPermission))
                {

                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.RMIntradayPermission))

                    {
                        dr = dtStudies.NewRow();
                        dr[0] = "DATR";
                        dr[1] = "Daily Average True Range";
                        dtStudies.Rows.Add(dr);

                        dr = dtStudies.NewRow();
                        dr[0] = "PivotStudy";
                        dr[1] = "Pivot Study";
                        dtStudies.Rows.Add(dr);

                        dr = dtStudies.NewRow();
                        dr[0] = "TZRC";
                        dr[1] = "Renko Chart";
                        dtStudies.Rows.Add(dr);

                        dr = dtStudies.NewRow();
                        dr[0] = "ZZS";
                        dr[1] = "Zigzag";
                        dtStudies.Rows.Add(dr);

                        dr = dtStudies.NewRow();
                        dr[0] = "TZECS";
                        dr[1] = "Enhanced CandleStick";
                        dtStudies.Rows.Add(dr);
                    }
                }

                dr = dtStudies.NewRow();
                dr[0] = "ICHI";
                dr[1] = "Ichimoku";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "TZTI";
                dr[1] = "TZ Trend Indicator";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "TZEC";
                dr[1] = "TZ Exhaustion Candle";
                dtStudies.Rows.Add(dr);

                // The "TZ-I(I) Chart" row needs the BFTRENKO module and a daily or XY-range
                // container, so it is left out when gc is null.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.BFTRENKO))
                {
                    if (gc != null && (gc.GraphSymbol.GraphDataType == Constants.GraphDataType.XYRange || gc.GraphSymbol.GraphDataType == Constants.GraphDataType.Daily))
                    {
                        dr = dtStudies.NewRow();
                        dr[0] = "NIEAV";
                        dr[1] = "TZ-I(I) Chart";
                        dtStudies.Rows.Add(dr);
                    }
                }

                // The NIFTY session market row needs the ProDesk module and any app other than
                // Jalnera.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ProDesk) && Constants.AppID != Constants.AppIDs.Jalnera)
                {
                    dr = dtStudies.NewRow();
                    dr[0] = "NIMX";
                    dr[1] = "NIFTY Future Session Market";
                    dtStudies.Rows.Add(dr);
                }

                // The TZ Zone row is offered when the user has any one of the XLTUser, XLTLite,
                // ProDesk or XLTPro modules.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLTUser) || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLTLite)
                    || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ProDesk) || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLTPro))
                {
                    dr = dtStudies.NewRow();
                    dr[0] = "TZX";
                    dr[1] = "TZ Zone";
                    dtStudies.Rows.Add(dr);
                }

                dr = dtStudies.NewRow();
                // The code is one string containing a space, "TZTC TZOIC", and is stored as a
                // single key.
                dr[0] = "TZTC TZOIC";
                dr[1] = "TZ Trending OI";
                dtStudies.Rows.Add(dr);

                dr = dtStudies.NewRow();
                dr[0] = "TZOI";
                dr[1] = "TZ OI Support/Resistance";
                dtStudies.Rows.Add(dr);

                // Sorting goes through DefaultView on the display text, ascending. ToTable copies
                // the view into a new table, so the returned table is ordered by display text and
                // the one built above is dropped.
                dtStudies.DefaultView.Sort = dtStudies.Columns[1].ColumnName + " ASC";
                dtStudies = dtStudies.DefaultView.ToTable();
                // LstStudies is a SortedList, so it orders entries by code rather than by display
                // text. The ContainsKey check keeps the first row for a repeated code and avoids
                // the exception SortedList.Add throws on a duplicate key.
                LstStudies.Clear();
                foreach (DataRow row in dtStudies.Rows)
                {
                    if (!LstStudies.ContainsKey(row[0]))
                    {
                        LstStudies.Add(row[0], row[1]);
                    }
                }
                return dtStudies;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("ChartCns", ex.Message + " " + ex.StackTrace);
                return dtStudies;
            }
        }

        /// <summary>
        /// Refreshes LstStudies by building the table with no container, then returns that shared
        /// list and discards the table. On this path the open-interest, TZ Intraday Chart, IV gauge
        /// and TZ-I(I) rows are never included, because each of them needs a container.
        /// </summary>
        public static SortedList GetSSIndicatorsList()
        {
            var dt = GetAllStudies(null);
            return LstStudies;
        }



        /// <summary>
        /// Each key is the file name up to its first dot with spaces removed, so "My
        /// Template.v2.tml" becomes "MyTemplate", mapped to the file's full path. When the folder
        /// is missing nothing changes. When two files reduce to the same key, ToDictionary throws,
        /// the error is logged and the previous dictionary stays.
        /// </summary>
        public static void FillDicChartTemplateDaily()
        {
            try
            {
                var dir = new DirectoryInfo(DailyChartTemplatePath);
                if (dir.Exists)
                {
                    _dicChartTemplateDaily = dir.GetFiles("*" + ChartTemplateExtn).ToDictionary(i => i.Name.Split('.')[0].Replace(" ", ""), i => i.FullName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("ChartCns", ex.Message + " " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Works exactly like the daily fill, over IntradayChartTemplatePath, with the same key
        /// rule and failure behaviour.
        /// </summary>
        public static void FillDicChartTemplateIntraday()
        {
            try
            {
                var dir = new DirectoryInfo(IntradayChartTemplatePath);
                if (dir.Exists)
                {
                    _dicChartTemplateIntraday = dir.GetFiles("*" + ChartTemplateExtn).ToDictionary(i => i.Name.Split('.')[0].Replace(" ", ""), i => i.FullName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("ChartCns", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Here the key keeps the extension, so "Nifty Daily.cwt" becomes "NiftyDaily.cwt". Both
        /// file sets are merged with Union before the dictionary is built, with the same
        /// missing-folder and duplicate-key behaviour as the template fills.
        /// </summary>
        public static void FillDicSavedCharts()
        {
            try
            {
                var dir = new DirectoryInfo(SavedChartPath);
                if (dir.Exists)
                {
                    _dicSavedCharts = dir.GetFiles("*" + ChartTemplateExtn).Union(dir.GetFiles("*.cwt"))
                        .ToDictionary(i => i.Name.Replace(" ", ""), i => i.FullName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("ChartCns", ex.Message + " " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Both each stored key and templateName pass through SplitCamelCase and ToLower before
        /// comparing, so case differences are ignored. The first matching key in enumeration order
        /// indexes the dictionary, and string.Empty comes back on no match or on an exception.
        /// Every read of DicChartTemplateDaily rescans the folder, so one call scans the disk
        /// twice.
        /// </summary>
        public static string GetDailyChartTemplatePath(string templateName)
        {
            try
            {
                if (DicChartTemplateDaily.Keys.Any(a => a.SplitCamelCase().ToLower().Equals(templateName.SplitCamelCase().ToLower())))
                {
                    return
                        _dicChartTemplateDaily[
                            DicChartTemplateDaily.Keys.Where(
                                a => a.SplitCamelCase().ToLower().Equals(templateName.SplitCamelCase().ToLower())).FirstOrDefault()];
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("ChartCns", ex.Message + " " + ex.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// Works as the daily lookup does, against the intraday folder. Here each of the three
        /// property reads in a successful call rescans the folder.
        /// </summary>
        public static string GetIntradayChartTemplatePath(string templateName)
        {
            try
            {
                if (DicChartTemplateIntraday.Keys.Any(a => a.SplitCamelCase().ToLower().Equals(templateName.SplitCamelCase().ToLower())))
                {

                    return
                        DicChartTemplateIntraday[
                            DicChartTemplateIntraday.Keys.Where(
                                a => a.SplitCamelCase().ToLower().Equals(templateName.SplitCamelCase().ToLower())).FirstOrDefault()];
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("ChartCns", ex.Message + " " + ex.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// chartName is given without an extension. After SplitCamelCase and ToLower, ".tml" or
        /// ".cwt" is appended and the result is compared with each key in the same form. When both
        /// a ".tml" and a ".cwt" file match, the one first in enumeration order wins; with no match
        /// or an exception the result is string.Empty.
        /// </summary>
        public static string GetSavedChartPath(string chartName)
        {
            try
            {
                if (DicSavedCharts.Keys.Any(a => a.SplitCamelCase().ToLower().Equals(chartName.SplitCamelCase().ToLower() + ChartTemplateExtn)
                    || a.SplitCamelCase().ToLower().Equals(chartName.SplitCamelCase().ToLower() + ".cwt")))
                {
                    return
                        DicSavedCharts[
                            DicSavedCharts.Keys.Where(
                                a => a.SplitCamelCase().ToLower().Equals(chartName.SplitCamelCase().ToLower() + ChartTemplateExtn)
                                    || a.SplitCamelCase().ToLower().Equals(chartName.SplitCamelCase().ToLower() + ".cwt")).FirstOrDefault()];
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("ChartCns", ex.Message + " " + ex.StackTrace);
            }
            return string.Empty;
        }

        public enum Mode
        {
            /// <summary>
            /// Mode values are positional from IgniteCalls = 0, so inserting a member shifts the
            /// number of every member after it.
            /// </summary>
            IgniteCalls,
            IgniteLevels,
            MyAnalysis,
            ATC,
            StockInvestor,
            XLTCalls,
            XLTOption,
            TradeHunterCalls,
            TradeHunterLevelCalls,
            ASTV,
            // The drawing panel's own modes (GraphContainer: it starts in Write, with None as the
            // previous mode until one is recorded).
            Write,
            None,
            // The live chart mode the chart settings' price-condition list tells apart from the
            // historical ones (ChartSettingsNew.zcmbToolsContion_SelectionChanged); nothing sets it.
            LIVE,
            // The day and option trading modes, whose entry/stop/target lines the chart settings
            // read from oToolHolder (ChartSettingsNew); nothing sets them.
            DayTrading,
            OptionTrading,
            // The line chart of the watch graph, in which the ribbon's study menus open nothing
            // (MainWindow.mnuWPFChartMovingAvg_Click); nothing sets it.
            WatchGraphLinechart,
            // The select mode a chart opened from pointer mode starts in (TradeTigerClient.InvokeGraph).
            Select,
            // The mutual fund chart, whose indicators the ribbon's format indicator button leaves alone
            // (MainWindow.mnuWPFChartFormatIndicator_Click); nothing sets it.
            MF,
            // The charts the user alert list opens for an alert of these kinds (TradeTigerClient.CheckforGraphOpen).
            IgniteHitList, IgniteScanner, AlertToTrade, PriceAlert
        };

        #region Enum

        /// <summary>
        /// GraphType starts at Line = 1, so Bar is 2, Candle is 3 and Volume is 4, and
        /// default(GraphType), which is 0, names no member. Inserting a member earlier in the list
        /// would shift every later value and change any number stored or compared elsewhere.
        /// </summary>
        public enum GraphType
        {
            Line = 1,
            Bar,
            Candle,
            Volume,
            VolumePlus,
            BROK,
            TRAD_CLIENT,
            Average,
            Bollingar,
            CompareChart,
            KST,
            MACD,
            MACDHistogram,
            ROC,
            RSI,
            Stochastic,
            Exponential,
            Triangular,
            Weighted,
            ADX,
            Nifty,
            Sensex,
            CandleStick,
            DoubleAverage,
            OI,
            Volatility,
            PutCallRatio,
            DeliveryPercentage,
            DeliveryQuantity,
            ParabolicSar,
            CCI,
            ATR,
            PR,
            AveragePR,
            SuperTrend,
            KeltnerChannel,
            BBMACD,
            XLTIVAnalysis,
            IV,
            ThreeLevelZZSemafor,
            GannHilo,
            CMO,
            AGO,
            HLMarker,
            ADV,
            OBV,
            EOM,
            MFI,
            PVT,
            HeikinAshi,
            Note,
            BoringCandle,
            DATR,
            PivotStudy,
            RenkoChart,
            NewsAndEvents,
            XLTZoneAnalysis,
            Ichimoku,
            ExhaustionCandle,
            PEBand,
            Trix,
            MovingAverageHighLow,
            ElderRayBull,
            ElderRayBear,
            Vortex,
            WilliamR,
            UltimateOscillator,
            StochRSI,
            DonchianChannel,
            VWAP,
            VWAPTraditional,
            TZICandle,
            RohitMomentum,
            RohitLongMomentum,
            RohitShortMomentum,
            EnhancedCandleStick,
            TZIPlus,
            TrendIndicator,
            OISupportResistance,
            TrendingOI,
            // The envelope overlay frmStudy.GetScalling lists among the price-scale studies.
            Envelope,
            // The tick-events graph, whose start and end times the chart save stores.
            TickEvents,
        };

        /// <summary>
        /// LstGraphIntervalType hides XYRANGEDATA from its list. Values run from INTRADAY = 0 to
        /// LiveTick = 11.
        /// </summary>
        public enum GraphIntervalType
        {
            INTRADAY,
            DAILY,
            WEEKLY,
            MONTHLY,
            QUARTERLY,
            HALFYEARLY,
            YEARLY,
            XYRANGEDATA,
            // The main window's period gallery's three-, five- and ten-day intraday spans and its live ticks
            // (MainWindow.rgChart_SelectionChanged); no chart draws them as its periodicity.
            ThreeDay,
            FiveDay,
            TenDay,
            LiveTick
        };

        /// <summary>
        /// GetAllStudies tests this value on the container's symbol to decide whether to offer the
        /// open-interest, TZ intraday, IV gauge and TZ-I(I) rows.
        /// </summary>
        public enum GraphDataType
        {
            Intraday,
            Daily,
            XYRange
        };

        public enum GraphDataColumn
        {
            /// <summary>
            /// Values are positional from DateInNumber = 0 through average = 10, so Close is 7. The
            /// last three names are lower case, and Enum.ToString returns them exactly that way.
            /// </summary>
            DateInNumber,
            TimeInString,
            TimeInSecond,
            Volume,
            Open,
            High,
            Low,
            Close,
            scripcode,
            requestid,
            average,
        };


        #endregion
    }
}
