/*
 * Holds a serializable snapshot of one chart canvas. It records what is drawn, the data and result
 * sets behind it, the drawing tools and patterns, the interval and key information, layout values
 * and label colours. Most members are plain auto-properties with no validation, so the snapshot
 * holds whatever the caller assigns. Interface-typed members such as the study, chart object,
 * tools and patterns are included in serialization along with everything else.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using System;
    using System.Collections.Generic;

    using Pelralix.TradeTiger.WpfChart.Factory;
    using Pelralix.TradeTiger.WpfChart.PatternFinder;
    using Pelralix.TradeTiger.WpfChart.Tools;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Data;


    /// <summary>
    /// Everytime we need resulting Charts in a consistant format.
    /// </summary>
    [Serializable]
    public partial class SerializedCanvasInfo
    {
        /// <summary>
        /// Creates only the tool list, the host result list and the brush set, so callers can add
        /// to these at once. lstgdi, DicResultData, DicPatternList, IStudy, chartObject and
        /// graphKey stay null until assigned.
        /// </summary>
        public SerializedCanvasInfo()
        {
            lstITools = new List<ITools>();
            lstHostResultData = new List<ResultData>();
            ocBrushes = new cBrushes();

        }

        public cBrushes ocBrushes { get; set; }
        public Constants.StudyType Study { get; set; }
        public Constants.DisplayType DisplayType { get; set; }
        public List<GraphDataItem> lstgdi { get; set; }
        public List<ResultData> lstHostResultData { get; set; }
        public List<ITools> lstITools { get; set; }
        public Dictionary<string, List<ResultData>> DicResultData { get; set; }
        public Dictionary<string, IPattern> DicPatternList { get; set; }
        public IStudy IStudy { get; set; }
        public ICharts chartObject { get; set; }

        public MyConstant.GraphIntervalType graphIntervalType { get; set; }
        public GraphKey graphKey { get; set; }
        public string GraphKeyXYRangeDays { get; set; }
        public WPFChartConstants.ChartTypes chartType { get; set; }
        public WPFChartConstants.SubIndicatorTypes subIndicatorType { get; set; }
        public System.Windows.Visibility LeftMarginVisible { get; set; }
        public System.Windows.Visibility RightMarginVisible { get; set; }
        /// <summary>
        /// The grid row and proportion are stored as plain integers with no range check here.
        /// </summary>
        public int GridRowPosition { get; set; }
        public int proportion { get; set; }

        public bool Fill { get; set; }
        public bool Show { get; set; }
        public bool isHostGraph { get; set; }
        public bool isSelfGraph { get; set; }
        public double canvasHeight { get; set; }
        public string intervalType { get; set; }
        public string indicatorKey { get; set; }
        public string HostGraphKey { get; set; }
        /// <summary>
        /// Label colours are kept as strings rather than brush objects, so whoever restores them
        /// must convert each string back into a colour.
        /// </summary>
        public string sLblBackgroundColor { get; set; }
        public string sLblForegroundColor { get; set; }
        public string sLblPriceLabelColor { get; set; }
    }
}
