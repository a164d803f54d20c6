/*
 * Event data carrying an exchange name, a scrip code and several flags. One constructor sets every
 * flag, while the other sets only the scrip, exchange and IsNew values and leaves the rest false.
 * Each property is a plain read/write wrapper over its own backing field, so handlers may change
 * values after construction.
 */
using System;


namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    public class stgyMarketDepthEventArgs : EventArgs
    {
        /// <summary>
        /// The exchange name comes before the scrip code here; both are strings, so swapping them
        /// still compiles.
        /// </summary>
        public stgyMarketDepthEventArgs(string exchName, string scripCode, bool isNew, bool isWpfChart, bool isMouseDoubleClick, bool isMarketDepth)
        {
            ScripCode = scripCode;
            Exchange = exchName;
            IsNew = isNew;
            this.IsWpfChart = isWpfChart;
            this.IsMouseDoubleClick = isMouseDoubleClick;
            this.IsMarketDepth = isMarketDepth;
        }

        /// <summary>
        /// IsMouseDoubleClick and IsMarketDepth keep their default false; the IsWpfChart assignment
        /// also yields false.
        /// </summary>
        public stgyMarketDepthEventArgs(string exchName, string scripCode, bool isNew)
        {
            ScripCode = scripCode;
            Exchange = exchName;
            IsNew = isNew;
            this.IsWpfChart = false;
        }

        private string scripCodeValue;
        public string ScripCode
        {
            get { return scripCodeValue; }
            set { scripCodeValue = value; }
        }

        private string exchangeValue;
        public string Exchange
        {
            get { return exchangeValue; }
            set { exchangeValue = value; }
        }

        private bool isNewValue;

        public bool IsNew
        {
            get { return isNewValue; }
            set { isNewValue = value; }
        }

        private bool isWpfChartValue;

        public bool IsWpfChart
        {
            get { return this.isWpfChartValue; }
            set { this.isWpfChartValue = value; }
        }


        private bool isMouseDoubleClickValue;
        public bool IsMouseDoubleClick
        {

            get { return this.isMouseDoubleClickValue; }
            set { this.isMouseDoubleClickValue = value; }
        }

        private bool isMarketDepthValue;
        public bool IsMarketDepth
        {
            get { return isMarketDepthValue; }
            set { isMarketDepthValue = value; }
        }
    }
}
