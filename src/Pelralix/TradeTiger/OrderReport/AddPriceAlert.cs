/*
 * Turns the current DataRow into a MarketWatchItem and passes it to OnPriceAlert when Execute
 * runs. CurrRow and ReportType must be set before Execute is called. The report type decides which
 * columns supply the scrip code and the price quote key. Any exception while reading the row is
 * logged and produces null, so the callback is not raised.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call AddPriceAlert for Analysis based on ReportOption value sent from client
    /// </summary>
    public class AddPriceAlert : IExecute
    {

        /// <summary>
        /// Subscriber that receives the built item; it is invoked only when it is set and the row
        /// was read without error.
        /// </summary>
        public Action<MarketWatchItem> OnPriceAlert;
        #region Properties

        /// <summary>
        /// Property to return Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                // Fixed value, so this command always reports AddPriceAlert whatever ReportType is
                // set.
                return ReportOptions.AddPriceAlert;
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
            // Both operands are plain null checks, so the non-short-circuit & still raises the
            // callback only when a subscriber exists and an item was built.
            if (OnPriceAlert != null & marketWatchItem != null)
            {
                OnPriceAlert(marketWatchItem);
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
                // Only these two types derive the quote key from the exchange value and scrip code
                // through PriceKey; the other types read a ready key from a row column.
                if (reportType == ReportsName.GainersNR || reportType == ReportsName.LoserNR)
                {
                  
                    marketWatchItem.ScripCode = Convert.ToString(this.CurrRow[Constants.MsgConst[2004]]);
                    marketWatchItem.PriceQuoteKey = marketWatchItem.ExchangeValue.PriceKey(marketWatchItem.ScripCode);
                }
                else
                {
                    // A report type outside the listed ones keeps ScripCode and PriceQuoteKey
                    // unset but the item is still returned and passed on.
                    if (reportType == ReportsName.Value)
                    {
                        marketWatchItem.ScripCode = Convert.ToString(this.CurrRow[Constants.MsgConst[15337]]);
                        marketWatchItem.PriceQuoteKey = Convert.ToString(this.CurrRow[Constants.MsgConst[2004]]);
                    }
                    else if (reportType == ReportsName.IndicesGainersNR)
                    {                      
                        // Both index types read the same scrip column and differ only in the
                        // column that holds the quote key.
                        marketWatchItem.ScripCode = Convert.ToString(this.CurrRow[Constants.MsgConst[12692]]);
                        marketWatchItem.PriceQuoteKey = Convert.ToString(this.CurrRow[Constants.MsgConst[13209]]);
                    }
                    else if (reportType == ReportsName.IndicesLoserNR)
                    {
                        marketWatchItem.ScripCode = Convert.ToString(this.CurrRow[Constants.MsgConst[12692]]);
                        marketWatchItem.PriceQuoteKey = Convert.ToString(this.CurrRow[Constants.MsgConst[14427]]);
                    }
                }
                return marketWatchItem;
            }
            catch (Exception oEx)
            {
                // A null CurrRow or a column missing from the row lands here; the source and stack
                // trace are logged and null tells Execute to skip the callback.
                GeneralEvents.Reference.EventLog(Constants.MsgConst[32544], Constants.MsgConst[32609] + oEx.Source + Constants.MsgConst[1664] + oEx.StackTrace);
                return null;
            }
        }
        #endregion

    }
}
