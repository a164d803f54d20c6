using System.Collections.Generic;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The Ignite plans' risk rows by plan type, which the plan message and the risk analyser read
    /// and fill: the rows of the program's own plan store (IgniteUtility, saved by its Serialize).
    /// </summary>
    public class CmdIgnite
    {
        private static readonly CmdIgnite instance = new CmdIgnite();

        public static CmdIgnite GetInstance()
        {
            return instance;
        }

        public Dictionary<string, List<RiskData>> DicIgniteValues => IgniteUtility.Reference.DicIgniteValues;
    }
}
