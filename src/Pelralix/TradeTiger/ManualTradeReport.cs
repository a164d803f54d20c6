/*
 * Holds one script's aggregated trade figures as plain get/set properties with no validation or
 * logic. HtmlParser creates one per distinct Script text and accumulates buy and sell totals and
 * running averages into it.
 */
using System;

namespace Pelralix.TradeTiger
{
    public class ManualTradeReport
    {
        private string strScript;
        private int iPreTotalBuyQuantity;
        private int iPreTotalSellQuantity;
        private Double dPreAvgBuyPrice;
        private Double dPreAvgSellPrice;
        private Double dPrePNLPrice;
        private DateTime dtLTD;
        private string strPreType;
        private DateTime dtPreExpiry;
        private string strExchange;

        public ManualTradeReport()
        {

        }

        public string Script
        {
            get { return strScript; }
            set { strScript = value; }
        }

        /// <summary>
        /// Running filled quantity per side. HtmlParser uses the old total as the weight of the old
        /// average, so the average has to be updated before this total grows.
        /// </summary>
        public int PreTotalBuyQuantity
        {
            get { return iPreTotalBuyQuantity; }
            set { iPreTotalBuyQuantity = value; }
        }

        public int PreTotalSellQuantity
        {
            get { return iPreTotalSellQuantity; }
            set { iPreTotalSellQuantity = value; }
        }

        public Double PreAvgBuyPrice
        {
            get { return dPreAvgBuyPrice; }
            set { dPreAvgBuyPrice = value; }
        }

        public Double PreAvgSellPrice
        {
            get { return dPreAvgSellPrice; }
            set { dPreAvgSellPrice = value; }
        }

        public Double PrePNLPrice
        {
            get { return dPrePNLPrice; }
            set { dPrePNLPrice = value; }
        }

        /// <summary>
        /// Backed by dtLTD. HtmlParser sets it once, to the order date taken from the Script text,
        /// when the entry is created.
        /// </summary>
        public DateTime LastTradedDate
        {
            get { return dtLTD; }
            set { dtLTD = value; }
        }

        /// <summary>
        /// HtmlParser sets this to "NFO-OPT" or "NFO-FUT", depending on which report file created
        /// the entry.
        /// </summary>
        public string PreType
        {
            get { return strPreType; }
            set { strPreType = value; }
        }

        public DateTime PreExpiry
        {
            get { return dtPreExpiry; }
            set { dtPreExpiry = value; }
        }

        public string Exchange
        {
            get { return strExchange; }
            set { strExchange = value; }
        }
    }
}
