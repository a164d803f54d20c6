using Pelralix.TradeTiger.Global;
using System;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call MarketDepth for Analysis based on ReportOption value sent from client
    /// </summary>
    public class MarketDepth : IExecute
    {
        #region Membsers
        /// <summary>
        /// Receives one item built from CurrRow. It is not called if building the item fails.
        /// </summary>
        public Action<MarketWatchItem> OnMarketDepth;
        #endregion

        #region Properties

        /// <summary>
        /// Property to return Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
               return ReportOptions.MarketDepth;
            }
        }

        /// <summary>
        /// Current Row
        /// </summary>
        private DataRow _currRow;
        /// <summary>
        /// Sets the Current Row Value
        /// </summary>
        public DataRow CurrRow
        {
            get { return _currRow; }
            set { _currRow = value; }
        }

        /// <summary>
        /// Report Type
        /// </summary>
        private ReportsName _reportType;
        /// <summary>
        /// Sets the Report Type Value
        /// </summary>
        public ReportsName ReportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementaion of the Execute() which defines the responsibility of the class
        /// </summary>
        public void Execute()
        {
            MarketWatchItem marketWatchItem = this.SetDataForClient(this.ReportType);
            if (OnMarketDepth != null & marketWatchItem != null)
            {
                OnMarketDepth(marketWatchItem);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Set the Selected GRoup elements in Client side Grid Data Structures
        /// </summary>
        private MarketWatchItem SetDataForClient(ReportsName reportType)
        {
            MarketWatchItem marketWatchItem = null;
            try
            {
                marketWatchItem = new MarketWatchItem();
                marketWatchItem.Exchange = Convert.ToString(this.CurrRow[Constants.MsgConst[20]]);
                marketWatchItem.ExchangeValue = marketWatchItem.Exchange.ToExchangeValue();
                // For gainer and loser lists, the key is built from the exchange and scrip code.
                // For the index lists, the row already holds the key, so it is read directly from
                // that list's own column.
                if (reportType == ReportsName.GainersNR || reportType == ReportsName.LoserNR)
                {
                    marketWatchItem.ScripCode = Convert.ToString(this.CurrRow[Constants.MsgConst[2004]]);
                    marketWatchItem.PriceQuoteKey = marketWatchItem.ExchangeValue.PriceKey(marketWatchItem.ScripCode);
                }
                else
                {
                    if (reportType == ReportsName.IndicesGainersNR)
                    {
                        marketWatchItem.PriceQuoteKey = Convert.ToString(this.CurrRow[Constants.MsgConst[13209]]);
                    }
                    else if (reportType == ReportsName.IndicesLoserNR)
                    {
                        marketWatchItem.PriceQuoteKey = Convert.ToString(this.CurrRow[Constants.MsgConst[14427]]);
                    }
                    else
                    {
                        // Other report types take the scrip column as the key as it stands, and
                        // ScripCode stays unset.
                        marketWatchItem.PriceQuoteKey = Convert.ToString(this.CurrRow[Constants.MsgConst[2004]]);
                    }
                }
                return marketWatchItem;
            }
            catch (Exception oEx)
            {
                // A missing column or a null CurrRow is logged, and null is returned, so no
                // handler is called.
                GeneralEvents.Reference.EventLog(Constants.MsgConst[32453], (oEx.Source + Constants.MsgConst[1664] + oEx.StackTrace));
                return null;
            }
        }
        #endregion
    }
}
