using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// One strategy of the strategy master feed (the fields of StrategyData, in its order).
    /// </summary>
    [Serializable]
    public class StrategyMaster
    {
        public StrategyMaster(int strategyId, string strategyName, string strategyShortName, int tradeId, int productId, string interval, bool isGraphBase, string studyParam, bool isMultiple, bool isGroupClosing, string channelCode, int strategyOrder, int strategyVersion, bool isActive, string plotPattern, byte plotNoofCandle)
        {
            StrategyId = strategyId;
            StrategyName = strategyName;
            StrategyShortName = strategyShortName;
            TradeId = tradeId;
            ProductId = productId;
            Interval = interval;
            IsGraphBase = isGraphBase;
            StudyParam = studyParam;
            IsMultiple = isMultiple;
            IsGroupClosing = isGroupClosing;
            ChannelCode = channelCode;
            StrategyOrder = strategyOrder;
            StrategyVersion = strategyVersion;
            IsActive = isActive;
            PlotPattern = plotPattern;
            PlotNoofCandle = plotNoofCandle;
        }

        public int StrategyId { get; private set; }
        public string StrategyName { get; private set; }
        public string StrategyShortName { get; private set; }
        public int TradeId { get; private set; }
        public int ProductId { get; private set; }
        public string Interval { get; private set; }
        public bool IsGraphBase { get; private set; }
        public string StudyParam { get; private set; }
        public bool IsMultiple { get; private set; }
        public bool IsGroupClosing { get; private set; }
        public string ChannelCode { get; private set; }
        public int StrategyOrder { get; private set; }
        public int StrategyVersion { get; private set; }
        public bool IsActive { get; private set; }
        public string PlotPattern { get; private set; }
        public byte PlotNoofCandle { get; private set; }
    }

    /// <summary>
    /// All strategy masters known to the repository.
    /// </summary>
    [Serializable]
    public class Strategies : List<StrategyMaster>
    {
        /// <summary>
        /// The first master of the trade, or null when there is none.
        /// </summary>
        public StrategyMaster FindStrategyByTradeId(int tradeId)
        {
            return this.FirstOrDefault(x => x.TradeId == tradeId);
        }
    }
}
