/*
 * Declares private event-handler methods of the partial FeedServerExchanges class, in the usual
 * (object sender, payload) form, for ADS market data, TickQueryData ticks, ActionWatchItem
 * indicator updates and a master-download status passed as a string; they run with whatever state
 * the other parts of the class share.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TS.Equity;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using System.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region Ignite


        #endregion

        private void Exchange_OnTickADS(object sender, MarketADS _data)
        {
        }


        private void Exchange_OnTickCM(object sender, TickQueryData _data)
        {

        }

        private void Exchange_OnTickActionIndicator(object sender, ActionWatchItem _data)
        {
        }

        #region Master Download Status

        private void BFExchange_OnMasterDownloadSatus(object sender, string data)
        {
        }


        #endregion

        #region Download Completed
        #endregion
    }
}
