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
        public void ProcessTick1Leg()
        {
            Tick oTick = null;
            while (true)
            {
                try
                {
                    if (oTick != null)
                    {
                        int nToken = Convert.ToInt32(oTick.Token);
                        if (dicTokenVsStgys1Leg.ContainsKey(nToken) && dicTokenVsDepth.ContainsKey(nToken))
                        {
                            foreach (int nTmpStgyId in dicTokenVsStgys1Leg[nToken])
                            {
                                if (dic1LegStgys.ContainsKey(nTmpStgyId))
                                {
                                    // A single-leg strategy is dispatched only while active with
                                    // status 0, and only when the tick's token already has a depth
                                    // entry. The order type selects the routine, and types other
                                    // than 1 to 3 are ignored.
                                    if (dic1LegStgys[nTmpStgyId].isActive && dic1LegStgys[nTmpStgyId].StgyStatus == 0)
                                    {
                                        switch (dic1LegStgys[nTmpStgyId].OrderType)
                                        {
                                            case 1:
                                                Process1LegStgyBuyest(nTmpStgyId);
                                                break;
                                            case 2:
                                                Process1LegStgyProMargin(nTmpStgyId);
                                                break;
                                            case 3:
                                                Process1LegStgySmart(nTmpStgyId);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
                }
            }
        }
    }
}
