/*
 * A serializable bag of public fields describing one chart's format and data. It holds the
 * interval and chart type, exchange and scrip identity, and price figures kept as strings, along
 * with chart data info and graph data objects.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using System;

    [Serializable]
    public class GDataChrtFormat
    {
        public MyConstant.GraphIntervalType GraphIntervalType;
        public WPFChartConstants.ChartTypes ChartType;
        public string exchange;
        /// <summary>
        /// Starts as an empty string, as minuteInterval does; the other string fields default to
        /// null.
        /// </summary>
        public string GraphKeyXYRangeDays = string.Empty;
        public Constants.GraphDataType GRAPHChartData_TYPE;
        public string High;
        public string Low;
        public string minuteInterval = string.Empty;
        public string PerChange;
        public string scripCode;
        public string prevclose;
        public string scripName;
        public string tickavg;
        public string Offer;
        public string Bid;


        public WpfXYChartDataInfo ChartDataInfo;

        public string ScripNameCaption;
        
        public GraphData GraphData;
    }
}
