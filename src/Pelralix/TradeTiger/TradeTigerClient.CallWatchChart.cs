using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.XltOption;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
 /// <summary>
 /// Returns false when the segment is in view mode (after showing the message) or when the check
 /// throws. Unknown segments pass.
 /// </summary>
 private bool GetCallReply(string symbolType, string name)
        {
        
            bool isViewMode = false;
            try
            {
                switch (symbolType)
                {
                    case Constants.EQ:
                        isViewMode = ProfileInformation.TradingData.TS == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.BSEIDX:
                        isViewMode = ProfileInformation.TradingData.TP_BSE == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.Instrument.FUTIDX:
                        isViewMode = ProfileInformation.TradingData.TSD == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.Instrument.OPTIDX:
                        isViewMode = ProfileInformation.TradingData.TP_ED == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.FUTCUR:
                        isViewMode = ProfileInformation.TradingData.TCD == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.FUTSTK:
                        isViewMode = ProfileInformation.TradingData.TP_SD == Constants.TradeStatus.ViewMode;
                        break;
                    // FUTSTK and OPTSTK both use TP_SD; FUTCUR and OPTCUR both use TCD.
                    case Constants.OPTSTK:
                        isViewMode = ProfileInformation.TradingData.TP_SD == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.OPTCUR:
                        isViewMode = ProfileInformation.TradingData.TCD == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.IDX:
                        isViewMode = ProfileInformation.TradingData.TP_IDX == Constants.TradeStatus.ViewMode;
                        break;
                    case Constants.NSECDS:
                        isViewMode = ProfileInformation.TradingData.TP_CD == Constants.TradeStatus.ViewMode;
                        break;
                }
                if (isViewMode)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.
                    Show(ResMsgConstants.EquitiesViewMode + " " + symbolType);
                }
                    
                return !isViewMode;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("TradeTigerClient.OpenXltOptionChart.GetCallReply " + ExceptionUtility.FormatException(ex));
                return false;
            }
        }

        /// <summary>
        /// Same flow as OpenXltOptionChart, for trade-idea calls: view-mode check, reuse or new
        /// tab, then a UI-thread request.
        /// </summary>
        public void OnOpenChartFromTHCallWatch(THCallDetails thcalls, Constants.eAccessModule pType)
        {
            try
            {
                string callSegment = GetCallSegment(thcalls.Type);
                
                if (!GetCallReply(thcalls.Type, callSegment))
                    return;
                    
                bool isNewGraph = Keyboard.Modifiers == ModifierKeys.Control || Constants.RecentlyOpenedGraph.IsNullOrEmpty();

                if (!Constants.RecentlyOpenedGraph.IsNullOrEmpty() && !isNewGraph)
                {
                    ScripUtility.GetCollectionlnMaxCount(this.FeedServerExchanges.DicGraphCollection.GetValueOrDefault(Constants.RecentlyOpenedGraph), thcalls.Symbol);
                }
                GraphController.GraphAddNewTab(this, callSegment, thcalls.ScripCode.ToString(), isNewGraph, false, false, false, pType.ToString(), null);
                GraphContainer tempContainer = this.FeedServerExchanges.DicGraphCollection.GetValueOrDefault(Constants.RecentlyOpenedGraph);

                try
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // tempContainer is read inside the lambda, so a null container throws
                        // there and reaches the outer catch.
                        SendGraphRequest(thcalls, pType, tempContainer.ChartMode);
                    }));
                }
                catch (InvalidOperationException ex)
                {
                    Logger.Logger.Instance.Error("Graph.Dispatcher " + ExceptionUtility.FormatException(ex));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("OpenGraph.OnOpenChartFromTHCallWatch " + ExceptionUtility.FormatException(ex));
            }
        }
    }
}
