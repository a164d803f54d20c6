/*
 * Handles exchange events for the partial FeedServerExchanges class, including a news-completion
 * handler and a logging handler that passes each exchange log message to the application-wide
 * logger singleton.
 */
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Threading;


namespace Pelralix.TradeTiger
{
   public partial class FeedServerExchanges
    {
        #region events

        private void MXExchange_OnNewsComplete(List<NewsDataStore> newsList)
        {
        }


        #region NXExchange Events

        /// <summary>
        /// Ignores the sender and forwards the message text unchanged, so every exchange's log
        /// lines end up in one shared log.
        /// </summary>
        private void NXExchange_OnLogger(object sender, string logMessage)
        {
            Logger.Logger.Instance.LogMessage(logMessage);
          
        }

        #endregion
        #endregion

        #region Functions
        #endregion
    }
}
