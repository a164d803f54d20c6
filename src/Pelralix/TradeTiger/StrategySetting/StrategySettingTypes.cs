using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// How a strategy's new-order, square-off and stop-loss differences are given (CStrategyMaster's
    /// NewOrderby, Sqoffby and Stoplossby hold the number).
    /// </summary>
    public enum StgyValueBy
    {
        Amount = 1,
        Percentage = 2,
        Ticks = 3
    }

    /// <summary>How a pair strategy's legs are sent (CStrategyMaster.ExecutionType holds the number).</summary>
    public enum ExecutionType
    {
        REGULAR = 1,
        SEQUENTIAL = 2,
        MULTIPLE = 3
    }

    /// <summary>The texts the strategy setting screen fills and checks its boxes with.</summary>
    public static class CConstants
    {
        public const string ZERO = "0";
        public const string DOT_STRING = ".";
    }

    /// <summary>The strategies the monitor's grid shows (the strategy holder's), for the setting screen's save.</summary>
    public static class CStrategyHelper
    {
        public static List<CStrategyMaster> GetDatafromGrid()
        {
            return CStgyHolder.Reference.kStgyidvStrategyMaster.Values.ToList();
        }
    }

    /// <summary>
    /// The strategies set up on the setting screen in this run; a saved strategy's line goes to the
    /// strategy master log as its order summary.
    /// </summary>
    public class Allstrategies
    {
        private static readonly Allstrategies reference = new Allstrategies();

        public static Allstrategies Reference
        {
            get { return reference; }
        }

        public readonly List<CStrategyMaster> Strategies = new List<CStrategyMaster>();

        public void AddStrategy(CStrategyMaster stgy)
        {
            Strategies.Add(stgy);
        }

        public void UpdateStrategy(CStrategyMaster stgy)
        {
            int index = Strategies.FindIndex(s => s.StgyMasterId == stgy.StgyMasterId);
            if (index >= 0)
                Strategies[index] = stgy;
            else
                Strategies.Add(stgy);
        }

        public void GetOrderSummary(CStrategyMaster stgy)
        {
            StrategyMasterLogger.StrategyMasterLogInfo(stgy.ToString());
        }
    }
}
