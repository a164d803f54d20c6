using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// A tick is applied only when the panel name matches the exchange, the market is open, and
        /// the last traded price is positive. The row update is marshalled to the UI thread.
        /// </summary>
        public void UpdateSingleTickInMktSummary(string exchName, Tick currentTick)
        {
            try
            {
                if (this.Name != exchName || !IsMarketOpen(this.Name))
                {
                    return;
                }
                if (currentTick.LastTradedPrice <= 0f)
                {
                    return;
                }
                MarketSummaryData summaryData = v.FirstOrDefault(x => x.Token == currentTick.Token);
                if (summaryData != null)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => UpdateSummaryFromTick(summaryData, currentTick)));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.Message);
            }
        }
    }
}
