using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.PriceAlert;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The members that the scanner's handlers (CreateRohitScanner and the RohitScanner_* handlers of
    /// the client) read.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The scanner's "add to chart book": opens the chart of the chosen row in a new chart window with the scanner's
        /// rows as its list (the client's chart opener, InvokeGraph).
        /// </summary>
        private void RohitScanner_OnAddToChartBook(object sender, string exchangeName, string scripCode, List<MarketWatchItem> lst)
        {
            InvokeGraph(exchangeName, scripCode, true, false, false, false, nameof(TTModules.RohitScanner), lst);
        }

        /// <summary>
        /// The last traded price that a scanner's alert or option chain starts from: the price the feed holds.
        /// </summary>
        private float LTPIfLessThanHoursin24Hr(float ltp)
        {
            return ltp;
        }

        /// <summary>
        /// Opens the market depth of a scrip for a module (the client's depth window, InitializeMarketDepth), under the
        /// depth module of the same name, or the scanners' one when there is none (the Rohit scanner); state is not used.
        /// </summary>
        private void MarketDepthHandler(object sender, string exchange, string scripCode, bool isNew, object state, TTModules module)
        {
            Constants.TTModules depthModule;
            if (!Enum.TryParse(module.ToString(), out depthModule))
                depthModule = Constants.TTModules.Scanner;
            InitializeMarketDepth(exchange, scripCode, isNew, depthModule, false);
        }

        /// <summary>
        /// The price alert screen that the scanner's "add alert" fills with the scrip and its price.
        /// </summary>
        private PriceAlertControl RICAlertWindow
        {
            get { return oPriceAlertControl; }
        }
    }
}
