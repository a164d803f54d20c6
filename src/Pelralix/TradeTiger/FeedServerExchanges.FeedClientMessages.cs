/*
 * Handles events raised by the feed client and by order reports for the partial
 * FeedServerExchanges class. Only the log handler acts, passing each received message to
 * Logger.Logger.Info, and the other handlers return without doing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Global;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using System.Configuration;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TraderLibrary;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.AdvanceOptionChain;
using System.Windows.Documents;
using System.Windows.Forms;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region Events

        private void FeedClient_TickMessageReceived(object sender, TickQueryData e)
        {

        }

        private void FeedClient_ActionWatchUpdated(object sender, ActionWatchItem e)
        {
        }
        /// <summary>
        /// The exchange arrives here as a string, while the time handler below receives it as
        /// Constants.ExCode.
        /// </summary>
        private void DBOrderReports_SendSignRequested(object sender, string exchange)
        {

        }
        /// <summary>
        /// The time arrives as a raw long alongside the exchange code, and no conversion is done
        /// here.
        /// </summary>
        private void FeedClient_TimeUpdated(object sender, Constants.ExCode exc, long time)
        {
        }

        /// <summary>
        /// Every log event from the feed client is written unchanged at Info level, whatever its
        /// content.
        /// </summary>
        private void FeedClient_LogReceived(object sender, string message)
        {
            Logger.Logger.Info(message);
        }

        /// <summary>
        /// This handler takes only the list, with no sender argument, so its delegate shape differs
        /// from the sender-based handlers above.
        /// </summary>
        private void FeedClient_HeckylDataUpdated(List<NewsDataStore> newsData)
        {
        }

        #endregion Events
    }
}
