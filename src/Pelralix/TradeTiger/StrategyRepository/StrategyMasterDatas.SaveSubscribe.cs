namespace Pelralix.TradeTiger.StrategyRepository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelralix.TradeTiger.Global;

    public partial class StrategyMasterDatas
    {
        /// <summary>
        /// Writes the calls and acted calls where DeserializeStrategyData reads them.
        /// </summary>
        public bool Save()
        {
            lock (StrategyCalls)
            {
                bool calls = Serializer.Serialize(StrategyCalls, SerializeDateProvider.GetStrategyPath("Call"));
                bool acted = Serializer.Serialize(ActedStrategyCalls, SerializeDateProvider.GetStrategyPath("ActedCall"));
                return calls && acted;
            }
        }

        /// <summary>
        /// True when the user subscribed the strategy for the token (see AddSubscribeItem).
        /// </summary>
        private bool IsExitSubscribedStrtategyCall(int tokenId, int strategyId, int order, int tradeId)
        {
            lock (lstSubscribeScrip)
            {
                return lstSubscribeScrip.Any(x => x.StrategyID == strategyId && x.ScripDetail.Any(s => s.IsActive && s.Scrips == tokenId.ToString()));
            }
        }

        /// <summary>
        /// Notes a subscription of the strategy for the token on the exchange.
        /// </summary>
        private void AddSubscribeItem(int token, int strategyId, int exchange, string instrument)
        {
            lock (lstSubscribeScrip)
            {
                SubscribeScripName item = lstSubscribeScrip.FirstOrDefault(x => x.StrategyID == strategyId);
                if (item == null)
                {
                    item = new SubscribeScripName { StrategyID = strategyId, ExchangeId = exchange };
                    lstSubscribeScrip.Add(item);
                }
                if (!item.ScripDetail.Any(s => s.ExchangeID == exchange && s.Scrips == token.ToString()))
                    item.AddScripDetail(new SubscribeScrip { ExchangeID = exchange, Scrips = token.ToString(), IsActive = true });
            }
        }

        /// <summary>
        /// The live price of a subscription record's scrip ("exchange|token") is asked for once.
        /// </summary>
        private void ManageProductTick(string[] record)
        {
            string key = record[2] + "|" + record[0];
            lock (LTPriceSubscription)
            {
                if (!LTPriceSubscription.Contains(key))
                    LTPriceSubscription.Add(key);
            }
        }

        /// <summary>
        /// The cached call times belong to the machine that wrote them: when another machine wrote
        /// the cache, they are dropped so that the next delta download asks for every call.
        /// </summary>
        private void CheckLastConnectedMachineId()
        {
            string path = SerializeDateProvider.GetStrategyPath("MachineId");
            string last = Serializer.Deserialize<string>(path);
            if (last != null && last != Environment.MachineName)
            {
                dicMaxDateTime.Clear();
                dicActedMaxDateTime.Clear();
            }
            Serializer.Serialize(Environment.MachineName, path);
        }

        /// <summary>
        /// The calls of a saved subscription join the subscribed calls.
        /// </summary>
        private void AddNewCallsolution(SubscribeScripName item)
        {
            lock (StrategyCalls)
            {
                foreach (StrategyCall call in StrategyCalls.Where(c => c.StrategyId == item.StrategyID && !SubscribedStrategyCalls.Contains(c)).ToList())
                    SubscribedStrategyCalls.Add(call);
            }
        }

        public List<CheckItemBase> GetStrategyIndexesByStrategyId(int strategyId)
        {
            return StrategyIndexMaster.Where(x => x.Parent != null && x.Parent.StrategyId == strategyId).Cast<CheckItemBase>().ToList();
        }

        public List<CheckItemBase> GetUniqueScripsByStrategyId(int strategyId)
        {
            return StrategyIndexMaster.Where(x => x.Parent != null && x.Parent.StrategyId == strategyId).SelectMany(x => x.Scrips).Distinct(new ScripComparer()).Cast<CheckItemBase>().ToList();
        }
    }

    /// <summary>
    /// Times are stored as strings, so their format and ordering depend on whoever fills them in.
    /// </summary>
    public class CallMaxDateTime
    {
        public int ProductID { get; set; }
        public string MaxInitDateTime { get; set; }
        public string MaxUpDateTime { get; set; }
        public string MaxSqrOffDateTime { get; set; }
        public System.DateTime MarketDateTime { get; set; }
        public System.DateTime ServerDateTime { get; set; }
    }
}
