using Pelralix.TradeTiger.CustomMessageBox;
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
    /// <summary>
    /// The feed exchanges' fields and collection counts that FeedServerExchanges' members and the client read.
    /// </summary>
    public partial class FeedServerExchanges
    {
        public NCExchange NCExchange;
        public BCExchange BCExchange;
        public BFExchange BFExchange;
        public NFExchange NFExchange;
        public RNExchange RNExchange;
        public MFExchange MFExchange;
        public MXExchange MXExchange;
        public RMExchange RMExchange;
        public NXExchange NXExchange;
        public GEExchange GEExchange;

        private MarketDepth.MarketDepthControl marketDepthControl;
        private Global.CXceed cXceed;

        public Dictionary<string, MarketWatch.MarketWatchControl> DicMarketWatchCollection = new Dictionary<string, MarketWatch.MarketWatchControl>();
        public Dictionary<string, MarketDepth.MarketDepthControl> DicMarketDepthCollection = new Dictionary<string, MarketDepth.MarketDepthControl>();
        public Dictionary<string, AdvancedMarketSummary.DOCFView> DOCFCollection = new Dictionary<string, AdvancedMarketSummary.DOCFView>();
        public Dictionary<string, OptionChain.OptionChainControl> DicOptionChain = new Dictionary<string, OptionChain.OptionChainControl>();
        public Dictionary<string, MarketWatch.NewHitMap> HitMapCollection = new Dictionary<string, MarketWatch.NewHitMap>();
        public Dictionary<string, MarketWatch.MarketWatchControl> DicOptionChainMarketWatch = new Dictionary<string, MarketWatch.MarketWatchControl>();

        public Dictionary<string, MFMarketWatch.MFMarketWatchControl> DicMFMarketWatchCollection = new Dictionary<string, MFMarketWatch.MFMarketWatchControl>();

        public Pelralix.TradeTiger.Global.CQueue<DataModel.MarketWatchVO> TickQueue = new Pelralix.TradeTiger.Global.CQueue<DataModel.MarketWatchVO>("FeedServerExchangesTickData");


        public Dictionary<string, StrategyMarketWatch.StrategyMarketWatchControl> DicStgyMarketWatchCollection = new Dictionary<string, StrategyMarketWatch.StrategyMarketWatchControl>();
        public Dictionary<string, PortFolioGreeksWatch.PortFolioGreeksWatchControl> DicPortFGreeksWatchCollection = new Dictionary<string, PortFolioGreeksWatch.PortFolioGreeksWatchControl>();
        public Dictionary<string, AdvanceOptionChain.AdvanceOptionChainControl> DicAdvOptionChainCollection = new Dictionary<string, AdvanceOptionChain.AdvanceOptionChainControl>();
        public Dictionary<string, MarketDepth.MarketDepthControl> DicStgyMarketDepthCollection = new Dictionary<string, MarketDepth.MarketDepthControl>();

        public int OptionChainCount
        {
            get { return DicOptionChain != null ? DicOptionChain.Count : 0; }
        }

        public int MarketWatchCount
        {
            get { return DicMarketWatchCollection != null ? DicMarketWatchCollection.Count : 0; }
        }

        public int MarketDepthCount
        {
            get { return DicMarketDepthCollection != null ? DicMarketDepthCollection.Count : 0; }
        }

        public int MFMarketWatchCount
        {
            get { return DicMFMarketWatchCollection != null ? DicMFMarketWatchCollection.Count : 0; }
        }
    }
}
