namespace Pelralix.TradeTiger.StrategySetting
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using System.Timers;

    public partial class StgyProcess
    {
        /// <summary>
        /// Tokens whose depth has just been stored, waiting to be checked against paired
        /// strategies.
        /// </summary>
        public CQueue<int> QueueFeedT1 = new CQueue<int>();
        /// <summary>
        /// Raw depth updates waiting for ProcessDepth.
        /// </summary>
        public CQueue<DepthVO> QueueFeedT2 = new CQueue<DepthVO>();
        public Dictionary<int, SingleOrder> dic1LegStgys = new Dictionary<int, SingleOrder>();

        public Dictionary<long, PairOrder> dic2LegStgys = new Dictionary<long, PairOrder>();

        public Dictionary<long, CustomPairs> dic2LegCustomEntr = new Dictionary<long, CustomPairs>();
        public Dictionary<int, PairHitTracker> dic2LegBidTracker = new Dictionary<int, PairHitTracker>();
        /// <summary>
        /// Maps each token to the ids of the single-leg strategies that use it; the ids are stored
        /// as ints.
        /// </summary>
        public Dictionary<int, ArrayList> dicTokenVsStgys1Leg = new Dictionary<int, ArrayList>();
        /// <summary>
        /// Maps each token to the ids of the paired strategies that use it; the ids are stored as
        /// longs and read back as long in ProcessTick2Leg.
        /// </summary>
        public Dictionary<int, ArrayList> dicTokenVsStgys2Leg = new Dictionary<int, ArrayList>();
        /// <summary>
        /// Latest depth per token, written only by ProcessDepth in this file.
        /// </summary>
        public Dictionary<int, DepthVO> dicTokenVsDepth = new Dictionary<int, DepthVO>();
        public Dictionary<int, Tick> dicTokenVsTick = new Dictionary<int, Tick>();

        public Dictionary<int, int> dicUserIDvs1LStgyId = new Dictionary<int, int>();
        public Dictionary<int, long> dicUserIDvs2LStgyId = new Dictionary<int, long>();
        public Dictionary<int, int> dicUserIdvsCEnExId = new Dictionary<int, int>();
        // Dictionary : Hit Investigation
        public Dictionary<long, OrderMaster1L> dicStgyID1LOrderDetails = new Dictionary<long, OrderMaster1L>();
        public Dictionary<long, OrderMaster2L> dicStgyID2LOrderDetails = new Dictionary<long, OrderMaster2L>();
        public Dictionary<int, PairHitTracker> dicCEEIdvsPairHitTracker = new Dictionary<int, PairHitTracker>();
        public Dictionary<int, int> dicSheruID1LvsUserID2LHit = new Dictionary<int, int>();
        public int countFeed = 0;
        public int countDepth = 0;
        public Dictionary<int, int> dicHitCEEStatusNew = new Dictionary<int, int>();
        public Dictionary<int, int> dicHitCEEStatusSqOff = new Dictionary<int, int>();
        public Dictionary<int, Order1Leg> dicHitNewOrder = new Dictionary<int, Order1Leg>();
        public Dictionary<int, Order1Leg> dicHitSqOffOrder = new Dictionary<int, Order1Leg>();

        public event onStgyUpdateHandler onStgyUpdate;



        public void RaiseonStgyUpdate(CStrategyMaster stgydetails)
        {
            // Copies nothing, so a handler removed on another thread between the check and the
            // call can still cause a null call.
            if (onStgyUpdate != null)
                onStgyUpdate(stgydetails);
        }

        /// <summary>
        /// Built the first time StgyProcess is used, which also starts the threads and the timer.
        /// </summary>
        private static StgyProcess strategyMaster = new StgyProcess();

        public static StgyProcess StgyRef
        {
            get
            {
                return strategyMaster;
            }
        }
    }
}
