using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using System.Dynamic;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Holds the performance filter settings as plain fields with no change notification, so the
    /// view does not refresh when they are set.
    /// </summary>
    public class PerfFilter
    {
        //To get the from date
        public DateTime FromDate;
        //To get the End date
        public DateTime ToDate;
        //To get the trendID
        public int TrendID;
        //To get the strategyID
        public eStrategyType StrategyID;
    }
}
