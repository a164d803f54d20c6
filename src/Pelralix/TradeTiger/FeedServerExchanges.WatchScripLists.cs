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
        /// <summary>
        /// Acts only when an option chain watchlist has focus. The focused key must be present in
        /// DicMarketWatchCollection, or the indexer throws and the error is only logged.
        /// </summary>
        public void AddRemoveScripsinOptionChain(List<Global.MarketWatchItem> scripList, bool isAdded, bool isNew, bool isNormalSort)
        {
            try
            {
                if (Global.Constants.LastFocusedOptionChainControl.Length > 0)
                {
                    if (isAdded)
                    {
                        Global.MWBringToFront.SetMarketWatchFocus(MainWindow.mainWindow, true);
                    }
                    DicMarketWatchCollection[Global.Constants.LastFocusedOptionChainControl].AddRemoveScrip(scripList, isNew, isNormalSort);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex.ToString());
            }
        }

        public void AddRemoveScripSmartOption(List<Global.MarketWatchItem> scripList, bool isAdded, bool isNew, bool isNormalSort)
        {
            try
            {
                if (isAdded)
                {
                    Global.MWBringToFront.SetMarketWatchFocus(MainWindow.mainWindow, true);
                }
                // Assumes a watchlist keyed "SmartOptionMW" exists; a missing key throws and is
                // logged, not reported to the user.
                DicMarketWatchCollection["SmartOptionMW"].AddRemoveScrip(scripList, isNew, isNormalSort);
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex.ToString());
            }
        }

        public void SortOptionChainMarketwatch(bool isNormalSort)
        {
            try
            {
                if (Global.Constants.LastFocusedOptionChainControl.Length > 0)
                {
                    DicMarketWatchCollection[Global.Constants.LastFocusedOptionChainControl].ApplySort(isNormalSort);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex.ToString());
            }
        }

        public void AddInOptionChainMarketWatch(List<Global.MarketWatchItem> scripList, bool isAdded)
        {
            try
            {
                if (Global.Constants.LastFocusedOptionChainControl.Length > 0)
                {
                    if (isAdded)
                    {
                        Global.MWBringToFront.SetMarketWatchFocus(MainWindow.mainWindow, true);
                    }
                    // The indexer throws on a missing key rather than returning null, so the null
                    // check below covers only a stored null value.
                    MarketWatch.MarketWatchControl mwc = DicMarketWatchCollection[Global.Constants.LastFocusedOptionChainControl];
                    if (mwc != null)
                    {
                        this.AddRemoveScripsInMarketWatch(mwc, scripList, true, false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex.ToString());
            }
        }

        public void AddInSmartOptionMarketWatch(List<Global.MarketWatchItem> scripList, bool isAdded)
        {
            try
            {
                if (isAdded)
                {
                    Global.MWBringToFront.SetMarketWatchFocus(MainWindow.mainWindow, true);
                }
                MarketWatch.MarketWatchControl mwc = DicMarketWatchCollection["SmartOptionMW"];
                if (mwc != null)
                {
                    AddRemoveScripsInMarketWatch(mwc, scripList, true, false, false);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Routes scrips to the focused watchlist. When the custom (cloud) tag is focused and the
        /// request comes from MarketWatch, Alerts or General, the cloud path with its 50 limit is
        /// used and this method returns early. Other modules fall through to the local path limited
        /// by MarketWatchScripLimit.
        /// </summary>
        public void AddRemoveScripsInMarketWatch(List<Global.MarketWatchItem> scripList, bool isAdded, Global.Constants.TTModules module)
        {
            try
            {
                if (Global.Constants.LastFocusedMarketWatch.EqualsIgnoreCase(Global.Constants.CustomMarketWatchTag))
                {
                    if (DicMarketWatchCollection.Count > 0)
                    {
                        if (module == Global.Constants.TTModules.MarketWatch || module == Global.Constants.TTModules.Alerts || module == Global.Constants.TTModules.General)
                        {
                            SyncScripsInCloudMW(scripList, isAdded);
                            return;
                        }
                    }
                }

                // A new watchlist is created when nothing is focused, none exist, only spotlight
                // watchlists exist, or the spotlight is focused, so scrips never land in the
                // spotlight through this path.
                if (Global.Constants.LastFocusedMarketWatch.Length == 0 || DicMarketWatchCollection.Count == 0 || DicMarketWatchCollection.Keys.Where(IsWatchListNotSpotlight).FirstOrDefault() == null || Global.Constants.LastFocusedMarketWatch.EqualsIgnoreCase(Global.Constants.SpotlightTag))
                {
                    MainWindow.mainWindow.CreateNewWatchList();
                }
                else if (module == Global.Constants.TTModules.HistoryTrade)
                {
                    // For history trade scrips the focused tab is brought forward before adding;
                    // the return value is not used.
                    bool ret = MainWindow.mainWindow.SetMarketWatchTab(Global.Constants.LastFocusedMarketWatch, true);
                }

                if (isAdded)
                {
                    Global.MWBringToFront.SetMarketWatchFocus(MainWindow.mainWindow, true);
                }
                // The default tag is not itself a dictionary key; it resolves to the default tag
                // plus the highest numbered non-spotlight watchlist. Max() requires at least one
                // such watchlist, which the creation step above is meant to provide.
                if (Global.Constants.LastFocusedMarketWatch.EqualsIgnoreCase(Global.Constants.DefaultMarketWatchTag))
                {
                    int index = DicMarketWatchCollection.Keys.Where(IsNotSpotlightMarketWatch).Select(GetNotSpotlightMarketWatchName).Max();
                    Global.Constants.LastFocusedMarketWatch = Global.Constants.DefaultMarketWatchTag + index;
                }

                MarketWatch.MarketWatchControl mwc = DicMarketWatchCollection[Global.Constants.LastFocusedMarketWatch];
                // The local limit counts every incoming scrip, duplicates included, unlike the
                // cloud path. Example: limit 50, 48 present and 5 incoming gives 53 > 50, so
                // nothing is added and the message reports 2 free slots.
                if (mwc.marketWatchItems.Count + scripList.Count > Global.Constants.MarketWatchScripLimit)
                {
                    int min = Global.Constants.MarketWatchScripLimit - mwc.marketWatchItems.Count;
                    // min is zero or negative when the list is already full, so the alternate
                    // message is shown instead of a non-positive count.
                    if (min > 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult confirm = CustomMessageBox.CustomMessageBox.Show("Scrip limit exceeds by " + min + ". Hence, Scrip(s) will not be added in Watchlist.\n\n\nOnly Spotlight window accepts more than " + Global.Constants.MarketWatchScripLimit, Global.Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult confirm = CustomMessageBox.CustomMessageBox.Show("Watchlist limit exceeded, hence this Scrip would not be added.\nOnly Spotlight window accepts more than " + Global.Constants.MarketWatchScripLimit, Global.Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    }
                    return;
                }

                AddRemoveScripsInMarketWatch(mwc, scripList, isAdded, false, false);
                mwc.SetScripsMenu(true);
                // Scrips added from outside the MarketWatch module are reported as a UAT event,
                // with the scrip codes encrypted and the source module name attached.
                if (module != Global.Constants.TTModules.MarketWatch)
                {
                    Global.UAT.UATMarketWatch_Scrips omm = Global.UAT.OmsMessageManager.UATMarketWatchScripDetail();
                    omm.Scrips = Global.Cryptography.Encrypt("SCRIP", scripList.Select(x => x.pTouchlineMessage.Scripcode));
                    omm.ScripSource = module.ToString();
                    Global.UAT.OmsMessageManager.UATEvents(omm);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex.ToString());
            }
        }

        public void AddRemoveScripsInCloudMarketWatch(List<Global.MarketWatchItem> scripList, bool isAdded, Global.Constants.TTModules module)
        {
            try
            {
                SyncScripsInCloudMW(scripList, isAdded);
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Adds or removes scrips in the focused cloud watchlist, held to a fixed cap of 50 scrips.
        /// Only scrips not already in the list count toward the cap, so re-adding existing scrips
        /// never triggers the limit warning. Example: 45 items and 8 incoming of which 3 already
        /// exist gives 45 + 5 = 50, which is accepted; 6 new ones would give 51 and be rejected
        /// whole.
        /// </summary>
        private void SyncScripsInCloudMW(List<Global.MarketWatchItem> scripList, bool isAdded)
        {
            // When the focused key is the custom tag rather than a real watchlist key, it is
            // rewritten to the default tag plus the highest watchlist number. Max() throws on an
            // empty sequence, so at least one non-spotlight watchlist must exist by this point.
            if (!DicMarketWatchCollection.ContainsKey(Global.Constants.LastFocusedMarketWatch))
            {
                if (Global.Constants.LastFocusedMarketWatch.EqualsIgnoreCase(Global.Constants.CustomMarketWatchTag))
                {
                    int index = DicMarketWatchCollection.Keys.Where(IsNotSpotlightMarketWatch).Select(GetNotSpotlightMarketWatchName).Max();
                    Global.Constants.LastFocusedMarketWatch = Global.Constants.DefaultMarketWatchTag + index;
                }
            }

            MarketWatch.MarketWatchControl mwc = DicMarketWatchCollection[Global.Constants.LastFocusedMarketWatch];
            // scripLimitForCMW is reset first so that the += below yields exactly the current
            // count plus new scrips, not a running total from earlier calls.
            mwc.scripLimitForCMW = 0;
            int nextScripLimit = 0;
            int subScripCount = 0;
            foreach (var scrip in scripList)
            {
                // Derivatives match only on expiry, option type, lot size and scrip code together;
                // other segments match on scrip code alone. A derivative with the same code but a
                // different expiry therefore counts as a new scrip.
                bool predicate(DataModel.Tick x)
                {
                    bool ret;
                    if (x.Segment.Equals(DataModel.PriceType.Derivative))
                        ret = scrip.pTouchlineMessage.ExpiryDate == x.ExpiryDate && scrip.pTouchlineMessage.OptionType == x.OptionType && scrip.pTouchlineMessage.LotSize == x.LotSize && scrip.pTouchlineMessage.Scripcode == x.ScripCode;
                    else
                        ret = scrip.pTouchlineMessage.Scripcode == x.ScripCode;
                    return ret;
                }
                // Null entries in the watchlist are skipped so the predicate never dereferences a
                // null tick.
                DataModel.Tick tick = mwc.marketWatchItems.Where(x => x != null).FirstOrDefault(predicate);
                if (tick == null)
                    subScripCount += 1;
            }
            mwc.scripLimitForCMW += mwc.marketWatchItems.Count + subScripCount;
            // The whole batch is added or none of it is; there is no partial add up to the cap.
            if (mwc.scripLimitForCMW <= 50)
            {
                AddRemoveScripsInMarketWatch(mwc, scripList, isAdded, false, false);
                mwc.SetScripsMenu(true);
            }
            else 
            {
                // Below 50 the message reports the remaining free slots; at or above 50 it reports
                // how far the combined count overshoots.
                if (mwc.marketWatchItems.Count < 50)
                {
                    nextScripLimit = 50 - mwc.marketWatchItems.Count;
                    CustomMessageBox.CustomMessageBox.MessageBoxResult confirm = CustomMessageBox.CustomMessageBox.Show("Scrip limit exceeds the limit 50 by " + nextScripLimit + ". Hence, Scrip(s) will not be added in MarketWatch.\n\n\nWatch list limit exceeded, hence this Scrip would not be added.", "MarketWatch", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                }
                else
                {
                    nextScripLimit = mwc.scripLimitForCMW - 50;
                    CustomMessageBox.CustomMessageBox.MessageBoxResult confirm = CustomMessageBox.CustomMessageBox.Show("Scrip limit exceeds the limit 50 by " + nextScripLimit + ". Scrip(s) will not be added in Cloud MarketWatch.\n\n\nMyRadar supports only up to 50 scrips.", "MarketWatch", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Builds and sends one pipe-delimited news event request terminated by an end-of-record
        /// marker. The leading field is always the subscribe code, even for an unsubscribe; only
        /// the third and fourth fields carry the actual action code, the fourth with "1" appended.
        /// The last payload joins exchange, condition code and version with literal '|' characters,
        /// so none of them may contain a pipe.
        /// </summary>
        public void SendHeckylNewsEventSubscription(int conditioncode,string Exchange, bool isSubscripbe, long Version=0)
        {
            try
            {
                string tranCode = string.Empty;
                if (isSubscripbe)
                {
                    tranCode = ((int)Global.Constants.TradeRequestTranCode.NewsEventCallback_Subscribe).ToString();
                }
                else
                {
                    tranCode = ((int)Global.Constants.TradeRequestTranCode.NewsEventCallback_UnSubscribe).ToString();
                }
                StringBuilder sbSubscri = new StringBuilder();
                sbSubscri.Append(((int)Global.Constants.TradeRequestTranCode.NewsEventCallback_Subscribe).ToString());
                sbSubscri.Append(Constants.Pipe);
                sbSubscri.Append(Global.Constants.SessionID);
                sbSubscri.Append(Constants.Pipe);
                sbSubscri.Append(tranCode);
                sbSubscri.Append(Constants.Pipe);
                sbSubscri.Append(tranCode + "1");
                sbSubscri.Append(Constants.Pipe);
                sbSubscri.Append("1");
                sbSubscri.Append(Constants.Pipe);
                sbSubscri.Append(Exchange+"|"+conditioncode+"|" + Version);
                sbSubscri.Append(Constants.Pipe);
                sbSubscri.Append(ASCII.EndOfRecord);

                MainWindow.mainWindow.OpenFeedClient.SendOpenFeedRequest(sbSubscri.ToString(), false);
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.SendHeckylNewsEventSubscription():" + ex.ToString());
            }
        }

        /// <summary>
        /// Only scrips tagged with the history trade source are added; a null or any other source
        /// is ignored.
        /// </summary>
        private void AddHistoryTradeScrips(string source, List<Global.MarketWatchItem> scripList)
        {
            try
            {
                if (source != null)
                {
                    if (source.Equals(Global.Constants.HistoryTradeTag))
                    {
                        TradeTigerClient.Reference.FeedServerExchanges.AddRemoveScripsInMarketWatch(scripList, true, Global.Constants.TTModules.HistoryTrade);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error(ex);
            }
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
    }
}
