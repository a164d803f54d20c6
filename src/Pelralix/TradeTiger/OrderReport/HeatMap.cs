using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call HeatMap based on ReportOption value sent from client
    /// </summary>
    public class HeatMap : IExecute
    {
        /// <summary>
        /// Receives the list built from DtMarketWatch. The same list instance is reused on every
        /// Execute call.
        /// </summary>
        public Action<List<MarketWatchItem>> OnHeatMap;
        #region Properties

        /// <summary>
        /// Property to return Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return ReportOptions.HeatMap;
            }
        }


        List<MarketWatchItem> lstMarketWatchItems = new List<MarketWatchItem>();

        /// <summary>
        /// Property to get or set the market watch table used to fill lstMarketWatchItems
        /// </summary>
        public DataTable DtMarketWatch { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Implementaion of the Execute() which defines the responsibility of the class
        /// </summary>
        public void Execute()
        {

           
            lstMarketWatchItems = this.SetDataForClient();
            // The single '&' evaluates both sides. The list is never null here, so the call
            // depends only on the handler being set.
            if (OnHeatMap != null & lstMarketWatchItems != null)
            {
                OnHeatMap(lstMarketWatchItems);
            }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Set the Selected GRoup elements in marketwatchItems
        /// </summary>
        private List<MarketWatchItem> SetDataForClient()
        {
            // The field list is cleared rather than replaced. A handler that kept the list from an
            // earlier call will see its contents change.
            lstMarketWatchItems.Clear();
            MarketWatchItem marketWatchItem;
            // DtMarketWatch must be set before Execute. If it is null, the exception is thrown
            // outside the try block and reaches the caller.
            for (int i = 0; i < DtMarketWatch.Rows.Count; i++)
            {
                try
                {
                  
                        marketWatchItem = new MarketWatchItem();
                        marketWatchItem.Exchange = Convert.ToString(DtMarketWatch.Rows[i][Constants.MsgConst[20]]);
                        marketWatchItem.ExchangeValue = marketWatchItem.Exchange.ToExchangeValue();
                        marketWatchItem.ScripCode = Convert.ToString(DtMarketWatch.Rows[i][Constants.MsgConst[2004]]);
                        marketWatchItem.PriceQuoteKey = marketWatchItem.ExchangeValue.PriceKey(marketWatchItem.ScripCode);
                        lstMarketWatchItems.Add(marketWatchItem);
                       
                  
                }
                catch (Exception oEx)
                {
                    GeneralEvents.Reference.EventLog(Constants.MsgConst[32311], (Constants.MsgConst[32394] + oEx.Source) + (Constants.MsgConst[1664] + oEx.StackTrace));
                    // A bad row is logged and skipped. The remaining rows are still read,
                    // so for example a failure on row 3 of 10 passes on nine items.
                    continue;
                }
            }
            return lstMarketWatchItems;
        }
        #endregion
    }
}
