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
		/// Opens a chart for a scanner call (Item1 == 0, data in Item2) or a hit-list entry (any
		/// other Item1, data in Item3). Holding Ctrl when the call arrives asks for a new chart
		/// window instead of reusing the last one.
		/// </summary>
		public void OpenIgniteChart(Tuple<int, IgniteCall, IgniteHitList> igniteVal, Constants.eAccessModule pType)
        {
            #region OpenIgniteChart

            // Default mode, used only when no recently opened chart is found; otherwise the mode
            // is taken from that chart's container.
            var mode = WinFormChartConstant.Mode.IgniteCalls;
            bool isNewGraph = Keyboard.Modifiers == ModifierKeys.Control;

            // Only the scanner-call branch checks view mode per segment; the hit-list branch below
            // opens the chart without that check.
            if (igniteVal.Item1 == 0)
            {
                string callSegment = igniteVal.Item2.ExchangeCode;
                string scripCode = igniteVal.Item2.ScripCode.ToString();
                switch (igniteVal.Item2.ExchangeSegment)
                {
                    // Each segment is gated by its own trading-status flag. FUTSTK and OPTSTK
                    // share TP_SD, and FUTCUR and OPTCUR share TCD. A segment not listed here
                    // falls through with no check.
                    case Constants.EQ:
                        if (ProfileInformation.TradingData.TS == Constants.TradeStatus.ViewMode)
                        {
                            // The dialog result is not used; showing the message and returning is
                            // what blocks the chart.
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.BSEIDX:
                        if (ProfileInformation.TradingData.TP_BSE == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.Instrument.FUTIDX:
                        if (ProfileInformation.TradingData.TSD == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.Instrument.OPTIDX:
                        if (ProfileInformation.TradingData.TP_ED == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.FUTCUR:
                        if (ProfileInformation.TradingData.TCD == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.FUTSTK:
                        if (ProfileInformation.TradingData.TP_SD == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.Instrument.OPTSTK:
                        if (ProfileInformation.TradingData.TP_SD == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.OPTCUR:
                        if (ProfileInformation.TradingData.TCD == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.IDX:
                        if (ProfileInformation.TradingData.TP_IDX == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                    case Constants.NSECDS:
                        if (ProfileInformation.TradingData.TP_CD == Constants.TradeStatus.ViewMode)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                                Show(ResMsgConstants.EquitiesViewMode + " " + callSegment);
                            return;
                        }
                        break;
                }

                // When a chart was opened recently, its mode is reused and a request is sent to it
                // with false as the last argument, before the new tab is added. Both the lookup
                // and that extra request are skipped when the collection is empty or the name is
                // not found.
                if (!Constants.RecentlyOpenedGraph.IsNullOrEmpty())
                {
                if (this.FeedServerExchanges.DicGraphCollection.Count > 0)
                {
                    GraphContainer tempContainer;
                    tempContainer = this.FeedServerExchanges.DicGraphCollection.GetValueOrDefault(Constants.RecentlyOpenedGraph);
                    if (tempContainer != null)
                    {
                        mode = tempContainer.ChartMode;
                        try
                        {
                            // Dispatcher.Invoke runs the request on the UI thread and blocks the
                            // caller until it is done. InvalidOperationException is logged instead
                            // of thrown, so the tab is still added afterwards.
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                            {
                                SendGraphRequest(igniteVal, pType, mode, false);
                            }));
                        }
                        catch (InvalidOperationException ex)
                        {
                            Logger.Logger.Instance.Error("Graph.Dispatcher " + ExceptionUtility.FormatException(ex));
                        }
                    }
                }
                }

                // Adding the tab updates RecentlyOpenedGraph, so the request below targets the tab
                // just created. The mode, however, is still the one read before the add.
                this.InvokeGraph(callSegment, scripCode, isNewGraph, false, false, false, pType.ToString(), null);
                try
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        SendGraphRequest(igniteVal, pType, mode);
                    }));
                }
                catch (InvalidOperationException ex)
                {
                    Logger.Logger.Instance.Error("Graph.Dispatcher " + ExceptionUtility.FormatException(ex));
                }
            }
            else
            {
                // Hit-list path. The segment and scrip code come from Item3, and "IgniteHitList"
                // is passed as the source name instead of pType.
                string symbol = igniteVal.Item3.ExchangeCode;
                string graphTab = igniteVal.Item3.ScripCode.ToString();

                this.InvokeGraph(symbol, graphTab, Keyboard.Modifiers == ModifierKeys.Control, false, false, false, "IgniteHitList", null);
                  // Assumes GraphAddNewTab always registers the new tab under RecentlyOpenedGraph.
                  // A missing entry here throws, because there is no null check and no surrounding
                  // catch.
                  var tContainer2 = this.FeedServerExchanges.DicGraphCollection.GetValueOrDefault(Constants.RecentlyOpenedGraph);
                mode = tContainer2.ChartMode;
                // Re-applies the container's tool list before the data request, so the drawing
                // tools match the reopened tab.
                AddAndRemoveTools(tContainer2.lstTools);

                try
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        SendGraphRequest(igniteVal, pType, mode);
                    }));
                }
                catch (InvalidOperationException ex)
                {
                    Logger.Logger.Instance.Error("Graph.Dispatcher " + ExceptionUtility.FormatException(ex));
                }
            }
            #endregion
        }

        /// <summary>
        /// Shows an ignite call (Item1 == 0, the call in Item2) or a hit list (Item3) on the
        /// recently opened chart, in the given chart mode. The chart then marks the call or hit
        /// list as its own when they are for its symbol.
        /// </summary>
        public void SendGraphRequest(Tuple<int, IgniteCall, IgniteHitList> igniteVal, Constants.eAccessModule pType, WinFormChartConstant.Mode mode, bool toNewTab = true)
        {
            GraphContainer graph = this.FeedServerExchanges.DicGraphCollection.GetValueOrDefault(Constants.RecentlyOpenedGraph);
            if (graph == null)
                return;
            graph.ChartMode = mode;
            if (igniteVal.Item1 == 0)
                graph.ChangeModeOnGenerateCall(igniteVal.Item2);
            else
                graph.ChangeModeOnGenerateHL(igniteVal.Item3);
        }

        /// <summary>
        /// Puts a tool list on the recently opened chart (the chart's drawing tools become
        /// these) and draws the chart again.
        /// </summary>
        public void AddAndRemoveTools(List<ITool> tools)
        {
            GraphContainer graph = this.FeedServerExchanges.DicGraphCollection.GetValueOrDefault(Constants.RecentlyOpenedGraph);
            if (graph == null || tools == null)
                return;
            if (!ReferenceEquals(graph.lstTools, tools))
                graph.lstTools = new List<ITool>(tools);
            graph.Refresh();
        }
    }
}
