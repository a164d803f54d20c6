/*
 * Connects this object to the static MasterData fetch events and the shared GeneralEvents hub,
 * then starts three background worker threads that run RunFeedDataExchanging. Most hub requests,
 * such as charts, market-watch additions, unlock prompts and market depth, are handled by
 * forwarding to TradeTigerClient.Reference. Every construction adds another set of subscriptions
 * and three more threads. Most handlers shown log exceptions through Global.ErrorLogger instead of
 * letting them reach the code that raised the event.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        public FeedServerExchanges()
        {
            try
            {
                // Runs before any handler is attached or thread started, so if it throws, the
                // catch below skips every subscription and all worker threads.
                InitializeExchanges();
                Global.MasterData.OnFetchScripCode += new Global.MasterData.OnFetchScripCodeHandler(MasterData_OnFetchScripCode);
                Global.MasterData.OnFetchScripData += new Global.MasterData.OnFetchScripDataHandler(MasterData_OnFetchScripData);
                Global.MasterData.OnFetchIndexCodes += new Global.MasterData.OnFetchIndexCodesDataHandler(MasterData_OnFetchIndexCodesData);
                Global.GeneralEvents.Reference.OnServerDataTypeChanged += new Global.GeneralEvents.OnServerDataTypeChangedHanlder(Reference_OnServerDataTypeChanged);
                Global.GeneralEvents.Reference.OnShowMessageBox += new Global.GeneralEvents.OnShowMessageBoxHanlder(Reference_OnShowMessageBox);
                Global.GeneralEvents.Reference.OnToolWindowOpenClose += new Global.GeneralEvents.OnToolWindowOpenCloseHanlder(Reference_OnToolWindowOpenClose);
                // This handler and the brokerage one bind to TradeTigerClient.Reference, so that
                // object must exist first; if it is null, creating the delegate throws, and the
                // later subscriptions and threads never start.
                Global.GeneralEvents.Reference.OnMarketDepth += new Global.GeneralEvents.OnMarketDepthHandler(TradeTigerClient.Reference.InitializeMarketDepth);
                Global.GeneralEvents.Reference.OnAddToMarketWatch += new Global.GeneralEvents.OnAddToMarketWatchHandler(Reference_OnAddToMarketWatch);
                Global.GeneralEvents.Reference.OnInvokeChart += new Global.GeneralEvents.OnInvokeChartHandler(Reference_OnInvokeChart);
                Global.GeneralEvents.Reference.OnInvokeChartWithTimeFrame += new Global.GeneralEvents.OnInvokeChartWithTimeFrameHandler(Reference_OnInvokeChartWithTimeFrame);
                Global.GeneralEvents.Reference.OnOrder += new Global.GeneralEvents.OnOrderHandler(Reference_OnOrder);
                Global.GeneralEvents.Reference.OnShowMessageBoxCustMg += new Global.GeneralEvents.OnShowMessageBoxCustMgHanlder(Reference_OnShowMessageBoxCustMg);
                Global.GeneralEvents.Reference.OnInvokePriceAlert += new Global.GeneralEvents.OnInvokePriceAlertHandler(Reference_OnInvokePriceAlert);
                Global.GeneralEvents.Reference.OnFeedRequest += new Global.GeneralEvents.OnFeedSubsUnsubscriptionReqHandler(Reference_OnFeedRequest);
                // Plain assignment rather than +=, so this replaces whatever OnSyncRequest handler
                // was set before, leaving exactly one.
                Global.GeneralEvents.Reference.OnSyncRequest = Reference_OnSyncRequest;
                Global.GeneralEvents.Reference.OnShowBrokerageBrowser += new Global.GeneralEvents.OnShowBrokerageLink(TradeTigerClient.Reference.Reference_OnShowBrokerageBrowser);
                Global.GeneralEvents.Reference.OnUnlockProcess += new Global.GeneralEvents.OnUnlockProcessHandler(Reference_OnUnlockProcess);

                // Each thread is a background thread, so it does not keep the process alive at
                // exit; each is kept in listThreads and named by index, as in
                // "FeedServerExchanges:0" through "FeedServerExchanges:2".
                for(int iRunning=0;iRunning<3;iRunning++)
                {
                    Thread thread = new Thread(RunFeedDataExchanging);
                    thread.IsBackground = true;
                    thread.Name = "FeedServerExchanges:"+iRunning;
                    listThreads.Add(thread);
                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.FeedServerExchanges() exception: " + ex.ToString());
            }
        }

        private void RunMetaData()
        {

        }









        /// <summary>
        /// Shows the unlock prompt and returns whatever MainWindow.mainWindow.IsUnlockSucces holds
        /// once UnlockProcess returns; any exception is logged and counts as a failed unlock
        /// (false).
        /// </summary>
        private bool Reference_OnUnlockProcess(Global.TTModules module)
        {
            try
            {
                string unlockMessage = string.Empty;
                unlockMessage = "Please unlock the application to continue.";
                TradeTigerClient.Reference.UnlockProcess(unlockMessage);
                if (MainWindow.mainWindow.IsUnlockSucces)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnUnlockProcess() exception: " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Passes the scrip code as its decimal string, for example 500325 becomes "500325"; with
        /// no try/catch here, exceptions from InvokeGraph reach the event raiser.
        /// </summary>
        private void Reference_OnInvokeChart(string scripName, int scripCode, bool isNew, string exchange)
        {
            TradeTigerClient.Reference.InvokeGraph(exchange, scripCode.ToString(), isNew);
        }

        /// <summary>
        /// Always adds under the General module with isAdded true, and the return values of both
        /// add calls are discarded.
        /// </summary>
        private void Reference_OnAddToMarketWatch(string sender, List<Global.MarketWatchItem> scripList)
        {
            bool isAdded = true;
            Global.Constants.TTModules module = Global.Constants.TTModules.General;
            try
            {
                // Lists of two or more go through the batch method; a single item goes through the
                // one-scrip method.
                if (scripList.Count > 1)
                {
                    List<Global.MarketWatchItem> addedScrips = TradeTigerClient.Reference.FeedServerExchanges.AddScripsToMarketWatch(scripList, isAdded, module);
                }
                else
                {
                    // An empty list makes this index throw ArgumentOutOfRangeException, and a null
                    // list throws earlier at Count; both are caught and logged below.
                    Global.MarketWatchItem scrip = scripList[0];
                    bool isScripAdded = TradeTigerClient.Reference.FeedServerExchanges.AddScripToMarketWatch(scrip, isAdded, module);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnAddToMarketWatch() exception: " + ex.ToString());
            }
        }


        /// <summary>
        /// Makes the same InvokeGraph call as Reference_OnInvokeChart, with only exchange, code and
        /// window flag, but logs exceptions instead of letting them reach the raiser.
        /// </summary>
        private void Reference_OnInvokeChartWithTimeFrame(string scripName, int scripCode, bool isNewWindow, string exchange, int timeFrame)
        {
            try
            {
                TradeTigerClient.Reference.InvokeGraph(exchange, scripCode.ToString(), isNewWindow);
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex);
            }
        }
    }
}
