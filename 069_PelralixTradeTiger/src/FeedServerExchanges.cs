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
                InitializeExchanges();
                Global.MasterData.OnFetchScripCode += new Global.MasterData.OnFetchScripCodeHandler(MasterData_OnFetchScripCode);
                Global.MasterData.OnFetchScripData += new Global.MasterData.OnFetchScripDataHandler(MasterData_OnFetchScripData);
                Global.MasterData.OnFetchIndexCodes += new Global.MasterData.OnFetchIndexCodesDataHandler(MasterData_OnFetchIndexCodesData);
                Global.GeneralEvents.Reference.OnServerDataTypeChanged += new Global.GeneralEvents.OnServerDataTypeChangedHanlder(Reference_OnServerDataTypeChanged);
                Global.GeneralEvents.Reference.OnShowMessageBox += new Global.GeneralEvents.OnShowMessageBoxHanlder(Reference_OnShowMessageBox);
                Global.GeneralEvents.Reference.OnToolWindowOpenClose += new Global.GeneralEvents.OnToolWindowOpenCloseHanlder(Reference_OnToolWindowOpenClose);
                // This handler and the brokerage link handler bind to MainWindow.mainWindow, so
                // the main window must exist before this class is constructed.
                Global.GeneralEvents.Reference.OnMarketDepth += new Global.GeneralEvents.OnMarketDepthHandler(TradeTigerClient.Reference.InitializeMarketDepth);
                Global.GeneralEvents.Reference.OnAddToMarketWatch += new Global.GeneralEvents.OnAddToMarketWatchHandler(Reference_OnAddToMarketWatch);
                Global.GeneralEvents.Reference.OnInvokeChart += new Global.GeneralEvents.OnInvokeChartHandler(Reference_OnInvokeChart);
                Global.GeneralEvents.Reference.OnInvokeChartWithTimeFrame += new Global.GeneralEvents.OnInvokeChartWithTimeFrameHandler(Reference_OnInvokeChartWithTimeFrame);
                Global.GeneralEvents.Reference.OnOrder += new Global.GeneralEvents.OnOrderHandler(Reference_OnOrder);
                Global.GeneralEvents.Reference.OnShowMessageBoxCustMg += new Global.GeneralEvents.OnShowMessageBoxCustMgHanlder(Reference_OnShowMessageBoxCustMg);
                Global.GeneralEvents.Reference.OnInvokePriceAlert += new Global.GeneralEvents.OnInvokePriceAlertHandler(Reference_OnInvokePriceAlert);
                Global.GeneralEvents.Reference.OnFeedRequest += new Global.GeneralEvents.OnFeedSubsUnsubscriptionReqHandler(Reference_OnFeedRequest);
                // Plain assignment, unlike the += subscriptions, replaces any sync handler already
                // set.
                Global.GeneralEvents.Reference.OnSyncRequest = Reference_OnSyncRequest;
                Global.GeneralEvents.Reference.OnShowBrokerageBrowser += new Global.GeneralEvents.OnShowBrokerageLink(TradeTigerClient.Reference.Reference_OnShowBrokerageBrowser);
                Global.GeneralEvents.Reference.OnUnlockProcess += new Global.GeneralEvents.OnUnlockProcessHandler(Reference_OnUnlockProcess);

                // Three background threads drain feed data in parallel. Being background threads,
                // they do not keep the process alive on shutdown. A failure while subscribing
                // above skips thread start-up, since both share one try block.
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
        /// Enabling an exchange re-runs its initialisation on every set to true, even if it is
        /// already enabled. Disabling marks it inaccessible before disconnecting, and disconnects
        /// only if it was accessible, so repeated disables are no-ops. The same pattern holds for
        /// every exchange flag below.
        /// </summary>
        public bool IsNCEnabled
        {
            get { return isNCEnabled; }
            set
            {
                isNCEnabled = value;
                if (isNCEnabled)
                {
                    InitializeNCExchange();
                    return;
                }
                if (this.NCExchange.IsAccessable)
                {
                    this.NCExchange.IsAccessable = false;
                    this.NCExchange.Disconnect();
                }
            }
        }

        public bool IsBCEnabled
        {
            get { return isBCEnabled; }
            set
            {
                isBCEnabled = value;
                if (isBCEnabled)
                {
                    InitializeBCExchange();
                    return;
                }
                if (this.BCExchange.IsAccessable)
                {
                    this.BCExchange.IsAccessable = false;
                    this.BCExchange.Disconnect();
                }
            }
        }

        public bool IsNFEnabled
        {
            get { return isNFEnabled; }
            set
            {
                isNFEnabled = value;
                if (isNFEnabled)
                {
                    InitializeNFExchange();
                    return;
                }
                if (this.NFExchange.IsAccessable)
                {
                    this.NFExchange.IsAccessable = false;
                    this.NFExchange.Disconnect();
                }
            }
        }

        /// <summary>
        /// The NR flag drives the RNExchange instance.
        /// </summary>
        public bool IsNREnabled
        {
            get { return isNREnabled; }
            set
            {
                isNREnabled = value;
                if (isNREnabled)
                {
                    InitializeRNExchange();
                    return;
                }
                if (this.RNExchange.IsAccessable)
                {
                    this.RNExchange.IsAccessable = false;
                    this.RNExchange.Disconnect();
                }
            }
        }

        public bool IsBFEnabled
        {
            get { return isBFEnabled; }
            set
            {
                isBFEnabled = value;
                if (isBFEnabled)
                {
                    InitializeBFExchange();
                    return;
                }
                if (this.BFExchange.IsAccessable)
                {
                    this.BFExchange.IsAccessable = false;
                    this.BFExchange.Disconnect();
                }
            }
        }

        public bool IsMXEnabled
        {
            get { return isMXEnabled; }
            set
            {
                isMXEnabled = value;
                if (isMXEnabled)
                {
                    InitializeMXExchange();
                    return;
                }
                if (this.MXExchange.IsAccessable)
                {
                    this.MXExchange.IsAccessable = false;
                    this.MXExchange.Disconnect();
                }
            }
        }

        public bool IsRMEnabled
        {
            get { return isRMEnabled; }
            set
            {
                isRMEnabled = value;
                if (isRMEnabled)
                {
                    InitializeRMExchange();
                    return;
                }
                if (this.RMExchange.IsAccessable)
                {
                    this.RMExchange.IsAccessable = false;
                    this.RMExchange.Disconnect();
                }
            }
        }

        public bool IsNXEnabled
        {
            get { return isNXEnabled; }
            set
            {
                isNXEnabled = value;
                if (isNXEnabled)
                {
                    InitializeNXExchange();
                    return;
                }
                if (this.NXExchange.IsAccessable)
                {
                    this.NXExchange.IsAccessable = false;
                    this.NXExchange.Disconnect();
                }
            }
        }

        public bool IsMFEnabled
        {
            get { return isMFEnabled; }
            set
            {
                isMFEnabled = value;
                if (isMFEnabled)
                {
                    InitializeMFExchange();
                    return;
                }
                if (this.MFExchange.IsAccessable)
                {
                    this.MFExchange.IsAccessable = false;
                    this.MFExchange.Disconnect();
                }
            }
        }

        /// <summary>
        /// Blocks on the unlock window and reports whether the unlock succeeded. Any exception
        /// counts as not unlocked.
        /// </summary>
        private bool Reference_OnUnlockProcess(Global.TTModules module)
        {
            try
            {
                string unlockMessage = string.Empty;
                unlockMessage = "Please unlock the application to continue.";
                MainWindow.mainWindow.ShowUnlockWindow(unlockMessage);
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

        private void Reference_OnInvokeChart(string scripCode, string exchange, Global.Constants.TTModules module)
        {
            MainWindow.mainWindow.InvokeChart(scripCode, exchange, module);
        }

        private void Reference_OnAddToMarketWatch(List<Global.MarketWatchItem> scripList, bool isAdded, Global.Constants.TTModules module)
        {
            try
            {
                // Batches go through the multi-scrip path and a single item through the
                // single-scrip path. An empty list throws on index 0, and the error is only
                // logged.
                if (scripList.Count > 1)
                {
                    List<Global.MarketWatchItem> addedScrips = TradeTigerClient.Reference.FeedServerExchanges.AddScripsToMarketWatch(scripList, isAdded, module);
                }
                else
                {
                    Global.MarketWatchItem scrip = scripList[0];
                    bool isScripAdded = TradeTigerClient.Reference.FeedServerExchanges.AddScripToMarketWatch(scrip, isAdded, module);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnAddToMarketWatch() exception: " + ex.ToString());
            }
        }


        private void Reference_OnInvokeChartWithTimeFrame(string exchange, int timeFrame, bool isNewWindow, string scripCode)
        {
            try
            {
                // The time frame is passed as text, and the chart opens with all optional flags
                // off and no extra arguments.
                MainWindow.mainWindow.OpenChart(scripCode, timeFrame.ToString(), isNewWindow, false, false, false, null, null);
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex);
            }
        }
    }
}
