/*
 * Keeps the strategy module's master data, calls, subscriptions and display settings in one object
 * whose private constructor and static reference field keep creation inside the class.
 * DeserializeStrategyData loads every list from serialized storage, using an empty collection when
 * a load returns null. It then rebuilds subscriptions from the saved scrips, fills trade details
 * on each call, applies default display settings when the loaded ones look blank, snapshots them,
 * and records the latest market and server times per product for both call sets. Display settings
 * have a working copy and a snapshot: SetDisplaySettings makes the current values the new
 * snapshot, and SetOriginalDisplaySettings brings the snapshot back. Failures in the loading and
 * settings methods go to the general error dispatcher instead of being thrown.
 */
namespace Pelralix.TradeTiger.StrategyRepository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelralix.TradeTiger.Global;

    [Serializable]
    public partial class StrategyMasterDatas
    {
        private static volatile StrategyMasterDatas reference;
        private StrategyMasterDatas() { }
        static object lockObj = new object();
        static object lockCore = new object();
        private int iCompltedCoredata = 0;

        int[] RightsProduct;
        int GeneralVersion;
        int ATCVersion;
        private DisplaySettings originalDisplaySettings;
        public Dictionary<string, Models.ATCMaster> dicATCMaster = new Dictionary<string, Models.ATCMaster>();


        #region --- added method from pb50--
        public static event OnStrategyCallAddUpdateArgs OnStrategyCallAddUpdate;
        public static event OnStrategyCoreCompletedArgs OnStrategyCoreCompleted;
        public static event OnStrategyInfoCompletedArgs OnStrategyInfoCompleted;
        public static event OnStrategySendDeltaDownloadArgs OnStrategySendDeltaDownload;
        public static event OnActedCallsAddRemoved OnActedCalls;
        public static event OnSaveSubscriptionCompletedArgs OnSaveSubscriptionCompleted;
        public static event OnDeltaDownloadCompletedHandler OnDeltaDownloadCompleted;
        public static event OnCMPrequestHandler OnCMPrequest;
        public static event OnStrategyMyActivityHanlder OnStrategyMyActivity;

        /// <summary>
        /// Worked out again on every read by scanning all of StrategyCalls, so it always reflects
        /// the current list, including after DeserializeStrategyData replaces it.
        /// </summary>
        public int NewCallsCnt
        {
            get
            {
                return StrategyCalls.Count(e => e.CallStatus == ApplicationConstants.CallStatus_NEWCALL);
            }
        }
        public int UpdateCallsCnt
        {
            get
            {
                // Counts calls whose status is update.
                return StrategyCalls.Count(e => e.CallStatus == ApplicationConstants.CallStatus_UPDATECALL);
            }
        }

        private List<ProductMaster> Products = new List<ProductMaster>();
        private List<TradeMaster> Trades = new List<TradeMaster>();
        private List<AssetExchangeDetail> AssetExchangeDetails = new List<AssetExchangeDetail>();
        private List<StrategyStatusMaster> StrategyStatuses = new List<StrategyStatusMaster>();
        private List<Index> StrategyIndexMaster = new List<Index>();
        private List<Models.StrategyOrderInfo> StrategyOrderInfos = new List<Models.StrategyOrderInfo>();
        private Strategies AllStrategy = new Strategies();
        private StrategyCalls StrategyCalls = new StrategyCalls();
        private StrategyCalls SubscribedStrategyCalls = new StrategyCalls();
        private StrategyCalls ActedStrategyCalls = new StrategyCalls();
        private List<Strategy> SubscriptionList = new List<Strategy>();
        private List<StrategySquareOff> lstStrategySqOff = new List<StrategySquareOff>();
        /// <summary>
        /// Maps a product ID to the latest MarketDateTime and the latest ServerDateTime among
        /// StrategyCalls; the two maxima are taken separately, so they may come from different
        /// calls.
        /// </summary>
        private Dictionary<int, CallMaxDateTime> dicMaxDateTime = new Dictionary<int, CallMaxDateTime>();
        public List<string> LTPriceSubscription = new List<string>();
        public List<Models.BestStrategyScrips> lstBestStrategyScrips = new List<Models.BestStrategyScrips>();
        public DisplaySettings displaySettings = new DisplaySettings();
        public List<SubscribeScripName> lstSubscribeScrip = new List<SubscribeScripName>();

        /// <summary>
        /// TryGetValue leaves the out value at its default when the product has no entry, so
        /// callers get that default rather than an exception for unknown products.
        /// </summary>
        public CallMaxDateTime GetSubscribedStrategyCallMaxDateTime(int productId)
        {
            CallMaxDateTime maxDateTime;
            dicMaxDateTime.TryGetValue(productId, out maxDateTime);
            return maxDateTime;
        }
        /// <summary>
        /// Acted-call counterpart of dicMaxDateTime, built the same way from ActedStrategyCalls.
        /// </summary>
        private Dictionary<int, CallMaxDateTime> dicActedMaxDateTime = new Dictionary<int, CallMaxDateTime>();
        public CallMaxDateTime GetActedCallMaxDateTime(int productId)
        {
            CallMaxDateTime maxDateTime;
            dicActedMaxDateTime.TryGetValue(productId, out maxDateTime);
            return maxDateTime;
        }

        /// <summary>
        /// Returns the newest ServerDateTime among this product's calls, formatted with the full
        /// date-time format; for example, calls for product 5 at 10:00 and 10:05 give 10:05. The
        /// filtered query runs twice, once for Count and once for Max, and both runs stay inside
        /// the lock.
        /// </summary>
        private string GetLastupdateTime(int productId)
        {
            lock (StrategyCalls)
            {
                var calls = StrategyCalls.Where(e => e.ProductId == productId);
                if (calls.Count() > 0)
                {
                    var dt = calls.Max(e => e.ServerDateTime);
                    return dt.ToString(ApplicationConstants.FULL_DATETIME_FORMAT);
                }
                // Fixed fallback returned when the product has no calls at all.
                return "06-01-80 00:00:00";
            }
        }
        private string GetActedLastupdateTime(int productId)
        {
            // This locks and reads ActedStrategyCalls, so the result reflects the acted calls
            // for the product.
            lock (ActedStrategyCalls)
            {
                var calls = ActedStrategyCalls.Where(e => e.ProductId == productId);
                if (calls.Count() > 0)
                {
                    var dt = calls.Max(e => e.ServerDateTime);
                    return dt.ToString(ApplicationConstants.FULL_DATETIME_FORMAT);
                }
                // Same fixed fallback as GetLastupdateTime, used when the product has no acted
                // calls.
                return "06-01-80 00:00:00";
            }
        }

        /// <summary>
        /// Fills each call's trade object and trade name from its TradeId, so Trades must already
        /// be loaded; DeserializeStrategyData calls this only after loading Trades.
        /// </summary>
        private void SetCoreData(StrategyCalls e)
        {
            foreach (var item in e)
            {
                item.StrategyTrade = GetTradeMaster(item.TradeId);
                item.StrategyTradeName = GetTradeName(item.TradeId);
            }
        }
        
        public void DeserializeStrategyData()
        {
            try
            {
                // Each load falls back to an empty collection, so none of these fields stays null
                // even when nothing is stored. The order matters: AllStrategy and
                // lstSubscribeScrip must be loaded before SubscribeFrequentCalls, and Trades and
                // StrategyCalls before SetCoreData.
                Products = Serializer.Deserialize<List<ProductMaster>>(SerializeDateProvider.GetStrategyPath("Product")) ?? new List<ProductMaster>();
                Trades = Serializer.Deserialize<List<TradeMaster>>(SerializeDateProvider.GetStrategyPath("Trade")) ?? new List<TradeMaster>();
                AssetExchangeDetails = Serializer.Deserialize<List<AssetExchangeDetail>>(SerializeDateProvider.GetStrategyPath("AssetExchange")) ?? new List<AssetExchangeDetail>();
                StrategyStatuses = Serializer.Deserialize<List<StrategyStatusMaster>>(SerializeDateProvider.GetStrategyPath("Status")) ?? new List<StrategyStatusMaster>();
                AllStrategy = Serializer.Deserialize<Strategies>(SerializeDateProvider.GetStrategyPath("Strategy")) ?? new Strategies();
                StrategyCalls = Serializer.Deserialize<StrategyCalls>(SerializeDateProvider.GetStrategyPath("Call")) ?? new StrategyCalls();
                ActedStrategyCalls = Serializer.Deserialize<StrategyCalls>(SerializeDateProvider.GetStrategyPath("ActedCall")) ?? new StrategyCalls();
                StrategyOrderInfos = Serializer.Deserialize<List<Models.StrategyOrderInfo>>(SerializeDateProvider.GetStrategyPath("OrderConfirmation")) ?? new List<Models.StrategyOrderInfo>();
                lstSubscribeScrip = Serializer.Deserialize<List<SubscribeScripName>>(SerializeDateProvider.GetStrategyPath("SubscribeScrip")) ?? new List<SubscribeScripName>();
                SubscribeFrequentCalls();
                SetCoreData(StrategyCalls);
                lstBestStrategyScrips = Serializer.Deserialize<List<Models.BestStrategyScrips>>(SerializeDateProvider.GetStrategyPath("lstBestStrategyScrips")) ?? new List<Models.BestStrategyScrips>();
                lstStrategySqOff = Serializer.Deserialize<List<StrategySquareOff>>(SerializeDateProvider.GetStrategyPath("SqOffSetting")) ?? new List<StrategySquareOff>();

                displaySettings = Serializer.Deserialize<DisplaySettings>(SerializeDateProvider.GetStrategyPath("DisplaySettings")) ?? new DisplaySettings();

                // Treats the settings as never saved only when all six of these fields are at
                // their defaults; if any one of them is set, every loaded value is kept and no
                // defaults are applied.
                if (displaySettings.StrikeSelection == null && displaySettings.FooterDiff == 0 && displaySettings.FooterDiffOpenColor == null && displaySettings.FooterDiffCloseColor == null &&
                    displaySettings.FooterPer == 0 && displaySettings.MessageBoxMaxRows == 0)
                {
                    displaySettings.StrikeSelection = "ATM";
                    displaySettings.StrategyFontSize = 12;
                    displaySettings.PositiveColor = System.Windows.Media.Colors.Blue.ToString();
                    displaySettings.NegativeColor = System.Windows.Media.Colors.Red.ToString();
                    displaySettings.BackGroundSubRed = 255;
                    displaySettings.BackGroundEvenRed = 255;
                    displaySettings.BackGroundOddRed = 255;
                    displaySettings.BackGroundUPRed = 255;
                    displaySettings.BackGroundDownRed = 255;
                    displaySettings.BackGroundSubGreen = 105;
                    displaySettings.BackGroundEvenGreen = 105;
                    displaySettings.BackGroundOddGreen = 105;
                    displaySettings.IsMarketPriceShow = true;
                    displaySettings.IsCurrentPriceShow = true;
                    displaySettings.IsSpotPriceShow = true;
                    displaySettings.IsIndexPriceShow = true;
                    displaySettings.IsMessageShow = true;
                    displaySettings.IsProfitExitShow = true;
                }
                // Snapshot that SetOriginalDisplaySettings restores from.
                originalDisplaySettings = displaySettings.Clone();
                #region --latest call date time per product--
                // Groups calls by product and keeps the latest times; for example, product 3 with
                // server times 09:15 and 09:20 gets 09:20.
                var dtGroupedCallObj = from t in StrategyCalls
                                       group t by t.ProductId into grouped
                                       select new CallMaxDateTime()
                                       {
                                           MarketDateTime = grouped.Max(t => t.MarketDateTime),
                                           ProductID = grouped.Key,
                                           ServerDateTime = grouped.Max(t => t.ServerDateTime),
                                       };
                foreach (var item in dtGroupedCallObj)
                {
                    // The indexer overwrites existing entries, and the dictionary is not cleared
                    // first, so entries for products missing from this load keep their earlier
                    // values.
                    dicMaxDateTime[item.ProductID] = item;
                }

                dtGroupedCallObj = from t in ActedStrategyCalls
                                   group t by t.ProductId into grouped
                                   select new CallMaxDateTime()
                                   {
                                       MarketDateTime = grouped.Max(t => t.MarketDateTime),
                                       ProductID = grouped.Key,
                                       ServerDateTime = grouped.Max(t => t.ServerDateTime),
                                   };
                foreach (var item in dtGroupedCallObj)
                {
                    dicActedMaxDateTime[item.ProductID] = item;
                }
                #endregion

                CheckLastConnectedMachineId();
            }
            catch (Exception ex) { GeneralEvents.Reference.DispatchErrorMessage("DeserializeStrategyData()", ex); }
        }
        /// <summary>
        /// Makes the current working settings the new snapshot, so a later revert returns to these
        /// values.
        /// </summary>
        public void SetDisplaySettings() //Is called from Display settings panel.
        {
            try
            {
                originalDisplaySettings = displaySettings.Clone();
            }
            catch (Exception ex) { GeneralEvents.Reference.DispatchErrorMessage("SetDisplaySettings()", ex); }
        }
        /// <summary>
        /// For each saved scrip, looks for an existing subscription with the same asset and
        /// exchange and creates one only when none is found.
        /// </summary>
        private void SubscribeFrequentCalls()
        {
            try
            {
                foreach (var item in lstSubscribeScrip)
                {
                    Strategy st = SubscriptionList.FirstOrDefault(e => e.AssetId == item.AssetId && e.ExchangeId == item.ExchangeId);

                    if (st == null)
                    {
                        st = new Strategy(item.AssetId);
                        st.ExchangeId = item.ExchangeId;
                        // The strategy lookup uses whatever TradeId the newly constructed Strategy
                        // holds, and the name, trade ID and order are then copied from the
                        // strategy it finds.
                        var strat = AllStrategy.FindStrategyByTradeId(st.TradeId);
                        st.StrategyName = strat.StrategyName;
                        st.TradeId = strat.TradeId;
                        st.StrategyOrder = strat.StrategyOrder;
                        SubscriptionList.Add(st);
                        // Product rows are added only to a newly created subscription; one that
                        // matched an existing entry keeps its rows. Each row holds asset,
                        // exchange, product, series, year and the month converted to seconds.
                        foreach (var prod in item.lstProduct)
                        {
                            st.SubscriptionSetList.Add(new string[] { item.AssetId.ToString(), item.ExchangeId.ToString(), prod.ProductId.ToString(), prod.ContractSeries, prod.ContractYear.ToString(), prod.ContractMonth.ToSecondsLong().ToString() });
                        }
                    }
                    // Runs for every saved scrip, whether its subscription was just created or
                    // already existed.
                    AddNewCallsolution(item);
                }
                // Raised once after the whole loop, and only when no exception was thrown.
                if (OnSaveSubscriptionCompleted != null)
                    OnSaveSubscriptionCompleted();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DispatchErrorMessage("SubscribeFrequentCalls(): ", ex);
            }
        }
        public void SetOriginalDisplaySettings(bool isDisplaySettingsSettoOriginal)
        {
            try
            {
                // When the flag is false, the working settings are left unchanged.
                if (isDisplaySettingsSettoOriginal)
                {
                    displaySettings = originalDisplaySettings.Clone();
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.DispatchErrorMessage("SetOriginalDisplaySettings()", ex); }
        }
        #endregion
    }

}
