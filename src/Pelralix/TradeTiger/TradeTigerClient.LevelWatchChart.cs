using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void OnOpenChartFromTHLevelWatch(ZoneDataItem zonedataitem)
        {
            Global.Constants.eAccessModule AccessModule;
            try
            {
                AccessModule = Global.Constants.eAccessModule.IGNITE;
                var Exchange = zonedataitem.strExchange;
                var ScripName = zonedataitem.ScripCode.ToString();
                if (IsOpenCharts(zonedataitem.exchange, Exchange))
                {

                    // Holding Control, or having no recently opened chart, opens the chart as a
                    // new popup. Otherwise the recently opened chart is reused.
                    bool isInPopUps = Keyboard.Modifiers == ModifierKeys.Control || string.IsNullOrEmpty(Global.Constants.RecentlyOpenedGraph);
                    // Move is called on the reused chart before OpenChart, so the zone data
                    // reaches that chart before it is repointed.
                    if (!string.IsNullOrEmpty(Global.Constants.RecentlyOpenedGraph) && !isInPopUps)
                        AddAndRemoveTools(FeedServerExchanges.DicGraphCollection[Global.Constants.RecentlyOpenedGraph].GetTHLevelToolLists(zonedataitem));

                    InvokeGraph(Exchange, ScripName, isInPopUps, false, false, false, AccessModule.ToString(), null);

                    // This lookup needs OpenChart to have set RecentlyOpenedGraph to a key in
                    // DicGraphCollection; a missing key throws, which the outer catch logs.
                    GraphContainer container = FeedServerExchanges.DicGraphCollection[Global.Constants.RecentlyOpenedGraph];
                    WinFormChartConstant.Mode ChartMode = container.ChartMode;

                    try
                    {
                        // Setting Mode touches the chart control, so it runs synchronously on the
                        // UI dispatcher. InvalidOperationException here is logged on its own, so
                        // only the mode change is lost and the chart stays open.
                        object modeValue = System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(
                                () =>
                                {
                                    container.ChartMode = ChartMode;
                                }));
                    }
                    catch (InvalidOperationException ex)
                    {
                        Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44249, ex));
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44265, ex));
            }
        }
    }
}
