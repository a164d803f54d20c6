using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.DataModel.Order;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Order.Order2L;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.StrategySetting
{
   public partial class StgyProcess
    {
        /// <summary>
        /// PairOrder is keyed by strategy id and CustomPairs by the same id. Both must hold the id
        /// before the rule or order code runs for it.
        /// </summary>
        public Dictionary<long, PairOrder> dic2LegStgys = new Dictionary<long, PairOrder>();
        public Dictionary<long, CustomPairs> dic2LegCustomEntr = new Dictionary<long, CustomPairs>();
        /// <summary>
        /// This holds the latest market depth per instrument token. A strategy is priced only when
        /// both of its tokens are present.
        /// </summary>
        public Dictionary<int, DepthVO> dicTokenVsDepth = new Dictionary<int, DepthVO>();
        public Dictionary<int, long> dicUserIDvs2LStgyId = new Dictionary<int, long>();
        public Dictionary<long, OrderMaster2L> dicStgyID2LOrderDetails = new Dictionary<long, OrderMaster2L>();
        public ProcessOrder objProcess;
    }
}
