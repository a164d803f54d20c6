/*
 * Declares the delegate types that the AdvanceMarketSummary control uses for its callbacks, plus
 * an EventArgs type that carries one request string. The callbacks cover requests per exchange,
 * double-click and mouse-up on a scrip, option chains, passing lists of MarketWatchItem onward,
 * feed subscription and tick lookup. No events are declared here, only the shapes their handlers
 * must have.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        #region Events and Delegates
        public delegate void OnAdvanceRequestHandler(string exchange);
        public delegate void OnRequestHandler(string exchange,string e);
        public delegate void OnMktSummaryMouseDoubleClickHanlder(object sender, string exchange, string scripCode);
        public delegate void OnOptionChainHandler(OptionChainInfo optInfo);
        public delegate void OnMktSummaryMouseUpHanlder(object sender, string exchange, string scripCode);
        public delegate void OnAddScripHandlerForHeatMap(string sender, List<MarketWatchItem> mktItems);
        public delegate void OnConvertToScanHandler(string source, List<MarketWatchItem> e);
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);
        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);
        /// <summary>
        /// One call carries a whole list together with a single flag, so every item in that list is
        /// handled the same way.
        /// </summary>
        public delegate void OnSendFeedRequestHanlder(List<MarketWatchItem> marketWatchItems, bool isSubscribe);
        /// <summary>
        /// This is the only delegate here that returns a value: the handler must supply a Tick for
        /// the given exchange code and scrip code rather than just being notified.
        /// </summary>
        public delegate Pelralix.TradeTiger.DataModel.Tick OnTickUpdateHandler(string exCode, string scripCode);
        #endregion
    }

    public class AdvMktSummaryEventArgs : EventArgs
    {
        string _requestString;
        public AdvMktSummaryEventArgs(string requestString) 
        {
            this._requestString = requestString;
        }
        /// <summary>
        /// The setter lets a handler replace the request after construction, and no null check is
        /// made in either place.
        /// </summary>
        public string RequestString
        {
            get { return _requestString; }
            set { _requestString = value; }
        }
    }
}
