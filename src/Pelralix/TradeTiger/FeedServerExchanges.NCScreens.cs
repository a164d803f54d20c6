using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the NSE cash feed's handlers (FeedServerExchanges.NCExchange_OnLogMessage and the other NCExchange
    /// handlers) hand their data to.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// An exchange's market status: kept as the NSE cash feed exchange's MarketStatus when the text names one
        /// (Constants.Status, by name, case ignored); other texts leave it as it is.
        /// </summary>
        internal void FillMarketSummarizeIndexData(Constants.ExCode code, string status)
        {
            Constants.Status marketStatus;
            if (Enum.TryParse(status, true, out marketStatus))
            {
                NCExchange.MarketStatus = marketStatus;
            }
        }

        /// <summary>
        /// The tick of an implied volatility update's scrip, as the NSE cash feed exchange holds it in its market
        /// watch; null when the scrip is not there.
        /// </summary>
        private Tick GetIVTick(IVTickData ivTick)
        {
            MarketWatchVO marketWatch;
            if (ivTick != null && NCExchange.GetSymbol(ivTick.ScripCode, out marketWatch) && marketWatch != null)
            {
                return marketWatch.Tick;
            }
            return null;
        }

        /// <summary>
        /// The NSE advances, declines and unchanged figures go to the advanced market summary window while it is
        /// open (its UpdateNSEADS); the figures are given back as they came.
        /// </summary>
        private MarketADS UpdateAdvancedADS(MarketADS item)
        {
            if (TradeTigerClient.Reference.AdvanceMarketSummaryView != null)
            {
                TradeTigerClient.Reference.AdvanceMarketSummaryView.UpdateNSEADS(item);
            }
            return item;
        }

        /// <summary>
        /// Subscribes (or unsubscribes) one scrip's feed through Reference_OnFeedRequest, with the item's token as
        /// its scrip code when it has none; true once the request is sent.
        /// </summary>
        private bool SendDataToFeedServer(object sender, MarketWatchItem item, bool isSubscribe, Constants.TTModules module)
        {
            if (string.IsNullOrEmpty(item.ScripCode))
            {
                item.ScripCode = item.Token;
            }
            Reference_OnFeedRequest(new List<MarketWatchItem> { item }, isSubscribe, module);
            return true;
        }
        /// <summary>
        /// Research data, loaded once the NSE cash scrip master is in and again at the start of a session
        /// (MainWindow.StartSession): the research calls are asked of the research server on the trading link
        /// (ResearchSubscribe, ResearchMaster.GetResearchRequest); its reply, the research list that the general trade
        /// link reads (GETExchange), fills the research master's holders, which the research watches show
        /// (TradingServerExchanges.GenTradeExchange_OnResearchCallResponse). Before the trading server is made (the
        /// saved master loads at start) there is no link to ask on.
        /// </summary>
        internal void LoadResearchDataFromDB()
        {
            TradeTigerClient.Reference.TradingServer?.SendToPrimary(Research.ResearchMaster.GetResearchRequest(Constants.TradeRequestTranCode.ResearchSubscribe, Constants.SessionID.ToString(), new string[0]));
        }

        /// <summary>
        /// Saved scan details, loaded once the scrip master is in: the scanner's scan set (ScannerConditionDetWnd.igMain),
        /// read from the file the scanner keeps it in (ScannerConstant.DeSerializeConditionCollection); none when it keeps none yet.
        /// </summary>
        private void LoadScanDetailsFromDB()
        {
            Pelralix.TradeTiger.IgniteScanner.ScannerConstant.DeSerializeConditionCollection();
        }

        /// <summary>
        /// The saved strategies, loaded once the scrip master is in: the strategy holder reads this login's strategies
        /// from its strategy file (CStgyHolder.LoadFromXML), which the strategy monitor lists.
        /// </summary>
        private void LoadStrategyDataFromDB()
        {
            StrategySetting.CStgyHolder.Reference.LoadFromXML();
        }

        /// <summary>
        /// The NSE cash news: HeckylDataStore.NCDicNewsData is the feed exchange's own news dictionary
        /// (InitializeExchanges), which the feed fills as news comes; nothing else is loaded.
        /// </summary>
        private void LoadHeckylNews()
        {
        }

        /// <summary>
        /// The NSE cash earnings results: HeckylDataStore holds the feed exchange's own earnings dictionary
        /// (InitializeExchanges), which the feed fills as results come; nothing else is loaded.
        /// </summary>
        private void LoadHeckylEarnings()
        {
        }

        /// <summary>
        /// The advanced option chains' data once the NSE cash scrip master is in: each open chain takes the feed's NSE cash
        /// master (in which it finds the cash scrip of its underlying, AdvanceOptionChainControl.loadUnderling), as a chain
        /// does when its exchange is chosen.
        /// </summary>
        private void FillDatainAdvancedOptionChain()
        {
            foreach (AdvanceOptionChain.AdvanceOptionChainControl chain in DicAdvOptionChainCollection.Values)
            {
                chain.nfCashScripMaster = NCExchange.DicScripMaster;
            }
        }
    }
}
