/*
 * Pushes the current serialized alert text to every open chart. It snapshots DicGraphCollection
 * and the AlertList text first. For each graph, it then synchronously runs
 * WinFormChartController.GraphHandleCreator on the application dispatcher, passing the scrip, date
 * and tool type. Exceptions are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AlertToTrade;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void UpdateSerializedAlertsToGraph(long tScrip, DateTime dateTill, string tooltype)
        {
            try
            {
                // Copying the collection keeps the loop valid even if DicGraphCollection changes
                // while the dispatcher calls run.
                Dictionary<string, GraphContainer> dicGraphName = new Dictionary<string, GraphContainer>(this.FeedServerExchanges.DicGraphCollection);
                string serializedText = Global.AlertList.SerializedAlerts.ToString();
                if (dicGraphName.Count > 0)
                {
                    foreach (var item in dicGraphName)
                    {
                        // Invoke blocks until each graph's handler returns, so graphs are updated
                        // one after another.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            WinFormChartController.GraphHandleCreator(item.Value, tScrip, dateTill, tooltype, serializedText);
                        }));
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Any exception ends the loop, so graphs not yet reached keep their previous
                // alerts.
                Logger.Logger.Instance.Error("UpdateSerializedAlertsToGraph " + ExceptionUtility.FormatException(ex));
            }
            catch (System.InvalidOperationException ex)
            {
                Logger.Logger.Instance.Error("UpdateSerializedAlertsToGraph " + ExceptionUtility.FormatException(ex));
            }
            catch (System.InvalidCastException ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

    }
}
