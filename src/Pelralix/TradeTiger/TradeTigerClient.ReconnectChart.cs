using System;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Ignite;

using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.UserSettings;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Called after a reconnect. It re-sends the data request for every open chart and trims
        /// cached bars first where a 30-day limit applies.
        /// </summary>
        public void ReconnectChart()
        {
            try
            {
                // An empty or missing ChartDays setting leaves noOfDays at 0, which is below 90
                // and so forces trimming on every chart.
                string ChartDays = ModuleManager.Reference.GetBroadcastParam(ModuleID.CHART, ModuleManager.Chart.ChartDays);
                int noOfDays = 0;
                if (!ChartDays.IsNullOrEmpty())
                    noOfDays = ChartDays.ToInt();

                foreach (var item in FeedServerExchanges.DicGraphCollection)
                {
                    // By operator precedence this reads (access condition && RecordCount > 30) ||
                    // noOfDays < 90. For example, with ChartDays "60", every chart is trimmed
                    // whatever its record count.
                    if ((!InfoUtility.BackOfficeMode() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ANGEL_ENT)) && item.Value.ScripInfo.RecordCount > 30
                        || noOfDays < 90)
                    {
                        TrimDataInfo(item.Value.ChartDataInfo, GetChartDataLimit(item.Value.ScripInfo.TScrip, 30, false));
                        SetCurrentScripBseEquityFlag(item.Value.ScripInfo, 30);
                    }
                    // Scanner charts are switched to the Daily2Min interval before the request is
                    // re-sent.
                    if (item.Value.ChartMode == Chart.WinFormChartConstant.Mode.IgniteScan) 
                    {
                        item.Value.GraphInterval = Chart.WinFormChartConstant.Mode.Daily2Min;
                    }
                    item.Value.GraphName = item.Key;
                    // The base container sits three levels up the visual parent chain. If it is
                    // not a GraphBaseContainer, the chart keeps its state and only the request is
                    // re-sent.
                    GraphBaseContainer graphBaseContainer = item.Value.Parent.Parent.Parent as GraphBaseContainer;
                    if (graphBaseContainer != null)
                    {
                        GraphController.InitializeGraphContainer(graphBaseContainer);
                    }
                    // The key is passed as the graph name so the response goes back to the same
                    // chart. Any exception stops the loop for the charts that remain and is only
                    // logged.
                    SendGraphRequest(item.Value.ScripInfo.TScrip, item.Value.ScripInfo.ExchCode, false, item.Key, item.Value.ScripInfo, item.Value.ChartDataInfo, false, false, false, item.Value.ChartMode.ToString(), false, false, null, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("Graph.Reconnect " + ExceptionUtility.FormatException(ex));
            }
        }
    }
}
