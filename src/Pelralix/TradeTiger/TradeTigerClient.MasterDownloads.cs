using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Each Downloaded* handler loads one segment's master list into that exchange's dictionary
        /// and logs the resulting count. Exceptions are logged and swallowed, so one failed segment
        /// does not stop the others.
        /// </summary>
        internal void DownloadedNSEMF(DFTMFMasterResponse[] MasterResponseCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.MFExchange, Constants.MasterWriteLine);
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.MFExchange, MasterResponseCollection, MasterDownloaderWindow);
                // The "_MF" suffix tells this count apart from other entries that share the same
                // download source text.
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.MFExchange.MasterDownloadSource + "_MF" + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.MFExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        internal void DownloadedNSECurMoney(DFTCommodityScripMasterNew[] MasterResponseCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.NXExchange, Constants.MasterWriteLine);
                // ToList copies the array into a list first. A null array throws here and is
                // caught below, so nothing is loaded for the segment.
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.NXExchange,MasterResponseCollection.ToList());
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.NXExchange.MasterDownloadSource + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.NXExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        internal void DownloadedMCXCurMoney(DFTCommodityScripMasterNew[] MasterResponseCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.MXExchange, Constants.MasterWriteLine);
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.MXExchange, MasterResponseCollection.ToList(), MasterDownloaderWindow);
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.MXExchange.MasterDownloadSource + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.MXExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        internal void DownloadedBSEMF(DFTCommodityScripMasterNew[] MasterResponseCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.RMExchange, Constants.MasterWriteLine);
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.RMExchange, MasterResponseCollection.ToList(), MasterDownloaderWindow);
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.RMExchange.MasterDownloadSource + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.RMExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        internal void DownloadedBSECurDer(DFTRNScripMaster[] MasterResponseCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.RNExchange, Constants.MasterWriteLine);
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.RNExchange, MasterResponseCollection.ToList(), MasterDownloaderWindow);
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.RNExchange.MasterDownloadSource + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.RNExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        internal void DownloadedBSEDer(DFTBFDerivativeScripMaster[] MasterResponseCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.BFExchange, Constants.MasterWriteLine);
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.BFExchange, MasterResponseCollection.ToList(), MasterDownloaderWindow);
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.BFExchange.MasterDownloadSource + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.BFExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        internal void DownloadedNSEDer(DFTDerivativeScripMaster[] MasterResponseCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.NFExchange, Constants.MasterWriteLine);
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.NFExchange, MasterResponseCollection.ToList(), MasterDownloaderWindow);
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.NFExchange.MasterDownloadSource + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        internal void DownloadedBSECM(DFTCashScripMaster[] MasterResponseCollection, DFTCompanyMaster[] DFTCompanyMasterCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.BCExchange, Constants.MasterWriteLine);
                MasterDownloadHelper.ConvertScripMasterToDictionary(TradeTigerClient.Reference.FeedServerExchanges.BCExchange, MasterResponseCollection, DFTCompanyMasterCollection, MasterDownloaderWindow);
                TTLogger.GetLogger().Info(TradeTigerClient.Reference.FeedServerExchanges.BCExchange.MasterDownloadSource + Constants.ScripMasterCount + TradeTigerClient.Reference.FeedServerExchanges.BCExchange.DicScripMaster.Count);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        private void StockViewFileDownload()
        {
            try
            {
                // BeginInvoke queues DownloadStockViewFile on the UI dispatcher and returns at
                // once. The download runs later on the UI thread, not inside this call.
                var _SubInvoker = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(DownloadStockViewFile));
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().FatalError(ex);
            }
        }

        internal bool CheckStockView()
        {
            try
            {
                // Nothing is downloaded for an invalid login, but the deserialize flag is still
                // returned.
                if (TradeTigerClient.Reference.IsValidLogin)
                {
                    if (Constants.IsFreshLogin)
                    {
                        StockViewFileDownload();
                    }
                    else
                    {
                        // The flag is set before the request is sent, so the delta is requested at
                        // most once per session even if the request fails.
                        if (!Constants.IsStockViewDeltaDownloaded)
                        {
                            Constants.IsStockViewDeltaDownloaded = true;
                            // This is a delta request stamped with the last request time. A fresh
                            // login goes through the full download instead.
                            CommonMethods.DownloadStockViewFiles(ApplicationObjects, true, Constants.TradeRequestTranCode.StockViewDeltaFileRequest, CommonMethods.LastDeltaRequestDateTimeToStringForTranCode20051(),1,1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().FatalError(ex);
            }
            
            // The return value comes from the shared flag, not from this call. A download just
            // queued or started has not finished here, and an exception above still reaches this
            // return.
            return Constants.IsStockViewDeserializeSuccessful;
        }

        private void ScripMasterHandler()
        {
            // The handler does nothing unless the notification setting equals the configured
            // value.
            if (!(TradeTigerClient.Reference.DisableNotification == Constants.DisableNotification))
            {
                return;
            }
            // The flag is set before the readiness check. If the masters are not yet ready on the
            // first call, later calls still return here and DisplayDownloadMasterDone is not
            // retried from this method.
            if (!(IsManulScripMaster))
            {
                IsManulScripMaster = true;
                if (IsScripMasterDownloaded())
                {
                    DisplayDownloadMasterDone();
                }
                try
                {
                    if (TradeTigerClient.Reference.UcOptionSheet != null)
                    {
                        OptionChain.ucAdvanceOptionChainSettingNew.IsRestoreSettingToInitialSSTF(TradeTigerClient.Reference.UcOptionSheet);
                    }
                }
                catch (Exception ex)
                {
                    TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
                }
            }
        }

        private void DisplayDownloadMasterDone()
        {
            try
            {
                // Clearing IsValidLogin on entry means the layout restore and what's-new page run
                // at most once per login, even if this method is called again.
                if (IsValidLogin)
                {
                    IsValidLogin = false;
                    // cl guards the layout restore separately, so it stays skipped even if
                    // IsValidLogin is set again later.
                    if (!cl)
                    {
                        cl = true;
                        cm = true;
                        // A saved desktop layout takes priority when a name exists and the option
                        // is on. An auto-login without one falls back to the default layout.
                        // Otherwise no layout is restored.
                        if (!string.IsNullOrEmpty(Global.Settings.DefaultLay) && Global.Settings.IsDefaultLay)
                        {
                            LayoutHelpers.LayRestore(TradeTigerClient.Reference, LayConstants.DeskTopLayPath, null);
                        }
                        else if (Constants.IsAutoLoggedIn)
                        {
                            LayoutHelpers.LayRestore(TradeTigerClient.Reference, LayConstants.DefaultLayPath, null);
                        }
                    }
                    int? showWhatsNew = Global.Settings.ShowWhatsNew;
                    // ShowWhatsNew is nullable, so null or any value other than 1 skips the page.
                    if (showWhatsNew == 1)
                    {
                        CommonMethods.OpenWebLink(TradeTigerClient.Reference, Links.WebLinks.WhatsNewLink, "", Links.WebLinks.OpenSecure);
                    }
                }
                if (TradeTigerClient.Reference.IsValidLogin && Constants.IsStockViewDeserializeSuccessful)
                {
                    AppSettings.SetValue(TradeTigerClient.Reference, "", "");
                    bool isStockViewSetting = AppSettings.GetBool(TradeTigerClient.Reference, "", true);
                }
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        private void DownloadCompleted(RequestEventArgs e)
        {
            try
            {
                // Only one CSV export thread may exist at a time. A request that arrives while the
                // previous thread is in any state other than Stopped is dropped, not queued. This
                // includes a thread that has not yet started.
                if ((cu != null))
                {
                    if ((cu.ThreadState != ThreadState.Stopped))
                    {
                        return;
                    }
                }
                // The lambda captures this request's event args, so the thread exports the data it
                // was started for.
                cu = new Thread((ThreadStart)(() => CommonMethods.DownloadToCSV(e)));
                cu.Start();
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        private void DownloadingScripMaster(RequestEventArgs e)
        {
            try
            {
                FeedExchange exchange;

                // The first request parameter must be a string. Any other type throws an
                // InvalidCastException, which is caught and logged below. An unrecognised name
                // leaves exchange null and the event is ignored.
                switch (((string)e.RequestParameter[0]))
                {
                    case "NCMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.NCExchange;
                        break;
                    case "BCMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.BCExchange;
                        break;
                    case "NFMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.NFExchange;
                        break;
                    case "BFMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.BFExchange;
                        break;
                    case "RNMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.RNExchange;
                        break;
                    case "MXMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.MXExchange;
                        break;
                    case "RMMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.RMExchange;
                        break;
                    case "NXMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.NXExchange;
                        break;
                    case "MFMasterRequest":
                        exchange = TradeTigerClient.Reference.FeedServerExchanges.MFExchange;
                        break;
                    default:
                        exchange = null;
                        break;
                }

                // Progress is applied only while the request is in progress and maps to a known
                // segment. Completion and other states are left to other handlers.
                if (RequestEventHandler.InProgress(e) && exchange != null)
                {
                    // The completed count restarts at zero for each progress event of this
                    // segment.
                    exchange.ScripMasterCompletedCount = 0;
                    // For the NF source, the status text has one token replaced before logging.
                    // The logged line can therefore differ from the text the server sent.
                    if (exchange.MasterDownloadSource == "NFMasterRequest")
                    {
                        string status = ((Status)(e.Data)).Text.Replace("MASTERNXCURDERIVATIVE", "MASTERNXCURMONEY");
                        Logger_Async.GetLogger().LogMessageAsync(LogLevel.Info, status, Logger_Async.LogMode.FILE_AND_DEBUG_SCREEN, false);
                    }
                    else
                    {
                        Logger_Async.GetLogger().LogMessageAsync(LogLevel.Info, ((Status)(e.Data)).Text, Logger_Async.LogMode.FILE_AND_DEBUG_SCREEN, false);
                    }
                    // While a segment is Downloading, IsScripMasterDownloaded treats it as not
                    // ready for every AppID that checks it.
                    exchange.MasterDownloadStatus = Constants.ScripMasterStatus.Downloading;
                }
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }

        private void DeleteSubFolder()
        {
            try
            {
                bool bSubvartion = AppSettings.GetBool(TradeTigerClient.Reference, "IsReloadScripMaster", false);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(CommonMethods.Exception(ex));
            }
        }
    }
}
