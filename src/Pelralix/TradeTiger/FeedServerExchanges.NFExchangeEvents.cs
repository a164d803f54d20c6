/*
 * Handlers for events raised by the derivatives exchange feed, kept in one part of the
 * FeedServerExchanges class. When the scrip master finishes loading, the index handler passes
 * NFExchange's static forward and reverse master dictionaries to MarketData and to the add scrip
 * window if one is open. Feed text messages go to the debug log. The market summary and market
 * status handlers compare the current thread's dispatcher with the application's before posting
 * work to it.
 */
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.OrderReport;
using static Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        private void On_msgQueue_NSENWSmessageReceived(List<NewsDataStore> messageQueue)
        {
        }

        private void FeedServerExchanges_OnTickQueryDataReceived(object sender, TickQueryData tickQueryData)
        {

        }

        private void FeedServerExchanges_ActionWatchEvent(object sender, ActionWatchItem actionWatchItem)
        {

        }

        private void nfExchange_TokenSubscriptinosEvent(object sender, string message)
        {
           
        }

        private void FeedServerExchanges_QS_NsdexMarketStatusEvent(object sender, Constants.ExCode exCode, long token)
        {
            
        }

        private void nfExchange_MarketSummary(object sender, Constants.MarketSummaryType marketSummaryType, List<MarketSummaryData> marketList)
        {
            try
            {
                // Dispatcher.CurrentDispatcher differs from the application's dispatcher when the
                // feed raises this event on a worker thread rather than the UI thread.
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                    });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace and then swallowed, so it never
                // reaches the feed code that raised the event.
                Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Runs when the derivatives scrip master is complete (hooked by ConnectFeedExchanges): the master is handed to an
        /// open add scrip pane (AssignMasterDataInThread's step; the pane's LoadScrip takes it under "NFO", as its
        /// PopulateData does) and to MarketData. Its other steps, which read names nothing declares, are in an
        /// uncompiled copy of this handler.
        /// </summary>
        private void nfExchange_IndexEvent(object sender, char status, int indexCode, string messageText)
        {
            // AddScripWindow is null when no add scrip pane is open; in that case only MarketData
            // receives the master.
            if (TradeTigerClient.Reference.AddScripWindow != null)
            {
                TradeTigerClient.Reference.AddScripWindow.LoadScrip("NFO", NFExchange.DicScripMaster);
            }
            // Both masters are read from NFExchange in the same call, so MarketData's forward and
            // reverse lookups come from the same completed load. Until this event runs, MarketData
            // keeps whatever it held before.
            MarketData.NFScripmaster = NFExchange.DicScripMaster;
            MarketData.ReverseNFScripMaster = NFExchange.ReverseScripMaster;
        }

        private void nfExchange_MessageEvent(object sender, string message)
        {
            // The sender is ignored and the message text is logged unchanged.
            Logger.Logger.Instance.Debug(message);
        }

        private void on_NsdexMarketStatusEvent(object sender, MarketIndex marketIndex)
        {
            // The same thread test as in the market summary handler, but without a try block, so
            // an exception thrown here reaches the raising code.
            if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                });
            }
        }


    }
}
