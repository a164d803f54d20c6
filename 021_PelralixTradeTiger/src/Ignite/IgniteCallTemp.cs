using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The chart's light copy of an Ignite call: what a chart tab needs to open the call's scrip
    /// at its time frame.
    /// </summary>
    public class IgniteCallTemp
    {
        public int IgniteCallID { get; set; }
        public int ScripCode { get; set; }
        public string ScripName { get; set; }
        public string Exchange { get; set; }
        public string ChartType { get; set; }
        public string TimeFrame { get; set; }
        public byte TradeID { get; set; }
        public int ModuleID { get; set; }
    }

    /// <summary>
    /// The calls and the hit list the Ignite screens last loaded, which the chart's Ignite menus
    /// read.
    /// </summary>
    public class Ignite
    {
        public static List<IgniteCall> _LstCalls = new List<IgniteCall>();
        public static IgniteHitList _AllHitList;

        /// <summary>
        /// The chart copies of the calls of one trade type (the menu column), newest first; with a
        /// module id only that module's calls are taken.
        /// </summary>
        public static List<IgniteCallTemp> CreateIgniteCallTemp(List<IgniteCall> lstCalls, int tradeTypeId, int moduleId = 0)
        {
            if (lstCalls == null) return new List<IgniteCallTemp>();
            return lstCalls.Where(c => c.TradeID == tradeTypeId && (moduleId == 0 || c.ModuleID == moduleId))
                .OrderByDescending(c => c.UpdDateTime)
                .Select(c => new IgniteCallTemp { IgniteCallID = c.IgniteCallID, ScripCode = c.ScripCode, ScripName = c.ScripName, Exchange = c.Exchange, ChartType = c.ChartType, TimeFrame = c.TimeFrame, TradeID = c.TradeID, ModuleID = c.ModuleID })
                .ToList();
        }
    }
}
