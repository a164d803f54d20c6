/*
 * Holds one chart update as a plain bag of values: a chart type, the exchange and scrip code
 * naming the instrument, separate intraday and daily graph data items, and the previous traded
 * time. Every property reads and writes its field directly with no checks, so null or empty values
 * pass through unchanged.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public class ChartUpdateItem
    {
        GraphDataType mChartType;

        string mGraphDataExchange;

        string mGraphDataScripCode;

        GraphDataItem mGraphDataIntradayItem;

        GraphDataItem mGraphDataDailyItem;

        /// <summary>
        /// Kept as raw text and never parsed here, so any format checks or time comparisons are
        /// left to the code that reads it.
        /// </summary>
        string mPrevTradedTime;

        public ChartUpdateItem()
        {
        }

        public GraphDataType ChartType
        {
            get { return mChartType; }
            set { mChartType = value; }
        }
        public string GraphDataExchange
        {
            get { return mGraphDataExchange; }
            set { mGraphDataExchange = value; }
        }
        public string GraphDataScripCode
        {
            get { return mGraphDataScripCode; }
            set { mGraphDataScripCode = value; }
        }
        public GraphDataItem GraphDataIntradayItem
        {
            get { return mGraphDataIntradayItem; }
            set { mGraphDataIntradayItem = value; }
        }
        public GraphDataItem GraphDataDailyItem
        {
            get { return mGraphDataDailyItem; }
            set { mGraphDataDailyItem = value; }
        }
        public string PrevTradedTime
        {
            get { return mPrevTradedTime; }
            set { mPrevTradedTime = value; }
        }
    }
}
