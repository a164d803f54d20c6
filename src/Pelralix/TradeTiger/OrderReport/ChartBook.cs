using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call ChartBook for Analysis based on ReportOption value sent from client
    /// </summary>
    public partial class ChartBook : IExecute
    {
        /// <summary>
        /// Receives the exchange name, the scrip code and the list of items built from
        /// DtMarketWatc.
        /// </summary>
        public Action<string, string, List<MarketWatchItem>> OnChartBook;
        #region Properties

        /// <summary>
        /// Property to return Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return ReportOptions.ChartBook;
            }
        }

       
        private string _exchangeName;
        /// <summary>
        /// Property to set the exchange name
        /// </summary>
        public string exchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }

      
        private string _scripCode;
        /// <summary>
        /// Property to set the scrip code
        /// </summary>
        public string scripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
    
        private string _scripName;
        /// <summary>
        /// Property to set the scrip name
        /// </summary>
        public string scripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        /// <summary>
        /// Property to get or set the market watch table used to fill lstMarketWatchItems
        /// </summary>
        public DataTable DtMarketWatc { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Implementaion of the Execute() which defines the responsibility of the class
        /// </summary>
        public void Execute()
        {
            List<MarketWatchItem> lstMarketWatchItems = this.SetDataForClient();
            if (OnChartBook != null)
            {
                // When there are no rows, or every row failed, the handler is not called.
                if (lstMarketWatchItems.Count > 0)
                {
                    OnChartBook(exchangeName, scripCode, lstMarketWatchItems);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Set the Selected GRoup elements in marketwatchItems
        /// </summary>
        private List<MarketWatchItem> SetDataForClient()
        {
            // A new list is built on each call, so earlier handlers keep their own copies.
            List<MarketWatchItem> lstMarketWatchItems = new List<MarketWatchItem>();
            MarketWatchItem marketWatchItem;
            for (int i = 0; i < DtMarketWatc.Rows.Count; i++)
            {
                try
                {
                    marketWatchItem = new MarketWatchItem();
                    marketWatchItem.Exchange = Convert.ToString(DtMarketWatc.Rows[i][Constants.MsgConst[20]]);
                    marketWatchItem.ExchangeValue = marketWatchItem.Exchange.ToExchangeValue();
                    marketWatchItem.ScripCode = Convert.ToString(DtMarketWatc.Rows[i][Constants.MsgConst[2004]]);
                    marketWatchItem.PriceQuoteKey = marketWatchItem.ExchangeValue.PriceKey(marketWatchItem.ScripCode);
                    lstMarketWatchItems.Add(marketWatchItem);
                }
                catch (Exception oEx)
                {
                    // Unlike HeatMap, a bad row is logged and skipped, and the loop goes on with
                    // the remaining rows.
                    GeneralEvents.Reference.EventLog(Constants.MsgConst[32311], (Constants.MsgConst[32654] + oEx.Source + Constants.MsgConst[1664] + oEx.StackTrace));
                }
            }
            return lstMarketWatchItems;
        }
        #endregion


    }
}
