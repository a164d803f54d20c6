/*
 * When a scrip's data arrives, every open chart is checked. A chart whose graph matches that scrip
 * and is not in normal mode fires the graph's alert, at most once every five seconds. After
 * firing, a copy of the stored alert list is walked. Each replay-mode alert whose replay scrip has
 * data is logged, pushed to the chart's alert grid and shown in a message box, then removed from
 * the stored list. Drawn tools whose alert detail field 16 equals the chart count are then dropped
 * from LatestToolHolder.liTool. The module manager's chart collection, the global serialized
 * alerts and liTool are all read and changed in place.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.IO.Pipes;
using System.Linq;
using System.Net.Sockets;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using FeedStructures;
using ReportServices;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System.Net.NetworkInformation;
using System.Timers;
using System.ServiceModel;
using System.Windows.Controls;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger 
{
    /// <summary>
    /// Interaction logic for TradeTigerClient.xaml
    /// </summary>
    public sealed partial class TradeTigerClient : Window
    {       
        #region Don't Touch 

            /// <summary>
            /// Called with the scrip that ticked as sender. Failures inside the chart loop go only
            /// to the IntelliTrader log, and nothing is returned.
            /// </summary>
            private void peekTheAlerts(object sender)
            {
                // The chart count has two uses: a graph must carry it in scripUpdated_Time to be
                // checked, and field 16 of a drawn tool's detail must equal it for that tool to be
                // removed.
                int count_ChartOpened = Pelralix.TradeTiger.Global.Subcription.ModuleManager.Chart.ChartCount;
                // One UTC time is taken for the whole call, so every graph stamped in this call
                // gets the same value and each elapsed check uses the same reference point.
                DateTime insertionTime = DateTime.UtcNow;
                // The sender is compared as text with each graph's exchange segment, so it must
                // print the same way the segment's ToString does.
                string curr_Scrip = Convert.ToString(sender);
                Dictionary<string,GraphContainer> open_Charts = ModuleManager.GetCollections(this).DicGraphCollection;
                // The same global alert list is also changed below through
                // Global.AlertList.SerializedAlerts.
                List<AlertList> this_Scrip_Alerts = Global.AlertList.SerializedAlerts;

                GraphContainer currChebajase ;
                foreach (var v_kv in open_Charts)
                {
                    // Each chart and each alert has its own try, so an error is logged and the
                    // remaining charts and alerts are still checked.
                    try
                    {
                        currChebajase = v_kv.Value;

                        if (currChebajase == null)
                            continue ;

                        // Only the latest active instance's head graph is checked for each chart;
                        // a hosted graph of another type becomes null here and is skipped below.
                        GraphBaseContainer currChebaChypierGraph = currChebajase.LatestActiveIgniteInstance.HeadContainer.HostedGraph as GraphBaseContainer;

                        if (currChebaChypierGraph == null || currChebaChypierGraph.igcUpdateHL == null)
                            continue ;
                    
                        if (currChebaChypierGraph.igcUpdateHL.scripUpdated_Time != count_ChartOpened)
                            continue ;
                    
                        // A graph already stamped with this call's time is left alone, so if the
                        // same graph is reached again in this call it does not fire again.
                        if (currChebaChypierGraph.igcUpdateHL.last_Travelled_Utc != insertionTime){

                            // Charts in normal mode never raise alerts here; only the other modes
                            // go on.
                            if ( v_kv.Value.ChartMode == WinFormChartConstant.Mode.NormalMode )
                                continue ;

                            if (curr_Scrip != currChebaChypierGraph.igcUpdateHL.exchange_Segment.ToString())
                                continue ;

                            TimeSpan last_Ticking = insertionTime - currChebaChypierGraph.igcUpdateHL.last_Travelled_Utc;

                            // A stamp 3 s old gives 3 <= 5 and is skipped, while one 6 s old
                            // passes and fires; exactly 5 s is still skipped.
                            if (last_Ticking.TotalSeconds <= 5)
                                continue ;

                            // The stamp is set before the alert work, so it stays moved even if a
                            // later step throws.
                            currChebaChypierGraph.igcUpdateHL.last_Travelled_Utc = insertionTime;

                            // The graph's own alert runs once for each passing chart, whether or
                            // not any stored alert matches below.
                            currChebaChypierGraph.TriggerAlert();

                            // ToList walks a copy, so removing the matched alert from
                            // SerializedAlerts inside this loop does not break the enumeration.
                            foreach (AlertList curr_Alert in this_Scrip_Alerts.ToList())
                            {
                                try
                                {
                                    var pinPoint = curr_Alert.AlertListDetail.Split('$');
                                    // The first field must be the character code of 'V' or 'H'
                                    // written as a number, that is "86" or "72"; any other first
                                    // field skips the alert.
                                    if (pinPoint[0] == ((int)'V').ToString() || pinPoint[0] == ((int)'H').ToString())
                                    {
                                        // AlertString is split on the 0x17 control character, and
                                        // only the first part is used, as the id to encrypt.
                                        string[] alert_Id_Split = curr_Alert.AlertString.Split(('\x17'));

                                        List<IgniteCall> igniteScripList = RedisToCassandraCall.GetIgniteScripList();
                                        IgniteHitList igniteHitList = ScripData.GetIgniteHitList();
                                        // allDrawnTools is a snapshot of the shared tool list, so
                                        // tools can be removed from liTool below while this copy
                                        // is walked.
                                        List<ITradeAlertNew> allDrawnTools = LatestToolHolder.liTool.ToList();

                                        // Details with more than 16 '$'-separated fields carry the
                                        // mode and replay scrip fields read below. Shorter details are
                                        // skipped without being logged or shown.
                                        if (pinPoint.Length > 16)
                                        {
                                            // Field 15 must equal the text of the replay mode
                                            // name, and field 16 holds the replay scrip id checked
                                            // next.
                                            if (pinPoint[15] == WinFormChartConstant.Mode.ReplayMode.ToString())
                                            {
                                                // A replay scrip id that cannot be parsed as an int
                                                // throws; the error is logged and the next alert is
                                                // checked. No data for the id skips the alert.
                                                if (Backend.Instance.GetReplayScripData(int.Parse(pinPoint[16])) != null)
                                                {
                                                    // The exchange time is written with weekday, month
                                                    // name, day, year and a 12-hour clock with AM or PM.
                                                    var curr_Time = Global.Constants.ExchangeTime.ToString("dddd, MMMM dd, yyyy hh:mm:ss tt");
                                                    string alert_Id = string.Empty;
                                                    alert_Id = EncryptionDecryption.Encrypt_AlertNotification(alert_Id_Split[0]);

                                                    // The notification text joins the encrypted id,
                                                    // withDelta, and then a code, the alert id, the time
                                                    // and the raw alert string, each led by the
                                                    // thandDelta separator; this same text is logged and
                                                    // sent to the grid.
                                                    string frame_AlertText = alert_Id + LatestToolHolder.withDelta + LatestToolHolder.thandDelta + 3 + LatestToolHolder.thandDelta + Convert.ToString(curr_Alert.AlertId) + LatestToolHolder.thandDelta + curr_Time + LatestToolHolder.thandDelta + curr_Alert.AlertString + "";

                                                    IntelliTraderLog.Instance.WriteToLog((object)(TradeTiger.Common.Constants.Intellisense + frame_AlertText));

                                                    currChebajase.UpdateAllValuesToAlertGrid(frame_AlertText);
                                                    // The box offers only an OK button and is shown
                                                    // before the alert is removed from storage.
                                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Would you like to Take AlertShot?", "Important Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);

                                                    // The first stored alert with the same detail text
                                                    // is removed, which need not be the same object; if
                                                    // none matches, the index is -1 and nothing is
                                                    // removed.
                                                    int index_OfAlertString = Global.AlertList.SerializedAlerts.FindIndex(e => e.AlertListDetail == curr_Alert.AlertListDetail);
                                                    if (index_OfAlertString >= 0)
                                                        Global.AlertList.SerializedAlerts.RemoveAt(index_OfAlertString);
                                                    // Tools are collected first and removed afterwards,
                                                    // so liTool is not changed during the walk over its
                                                    // snapshot.
                                                    List<ITradeAlertNew> markedForDeletion = new List<ITradeAlertNew>();
                                                    foreach (var currAlertToolChecker in allDrawnTools)
                                                    {

                                                        foreach (var variableAlertChecker in currAlertToolChecker.AlertListDetail)
                                                        {
                                                            string[] AlertToolMarker = variableAlertChecker.AlertListDetail.Split('$');
                                                            // A tool is marked if any of its alert details has
                                                            // more than 16 fields and field 16 equals the chart
                                                            // count; a tool with several matching details is
                                                            // still added only once.
                                                            if (AlertToolMarker.Length > 16 && AlertToolMarker[16] == count_ChartOpened.ToString())
                                                            {
                                                                if (!(markedForDeletion.Contains(currAlertToolChecker)))
                                                                    markedForDeletion.Add(currAlertToolChecker);
                                                            }

                                                        }

                                                    }

                                                    foreach (var eachContainer in markedForDeletion)
                                                    {
                                                        // Remove reports whether the tool was found; a tool
                                                        // already gone leaves the list unchanged.
                                                        bool generalReferenceAlertTool = LatestToolHolder.liTool.Remove(eachContainer);
                                                    }


                                                }

                                            }

                                        }

                                    }

                                }
                                catch (Exception ex)
                                {
                                    // An error in one alert is logged with the Intellisense
                                    // prefix, and the loop moves on to the next alert for this
                                    // chart.
                                    IntelliTraderLog.Instance.WriteToLog((object)(TradeTiger.Common.Constants.Intellisense + ex.ToString()));
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // An error anywhere in a chart's checks, including a null along the
                        // instance-to-graph lookup chain, is logged with the same prefix before
                        // the next chart is checked.
                        IntelliTraderLog.Instance.WriteToLog((object)(TradeTiger.Common.Constants.Intellisense + ex.ToString()));
                    }
                }

            }

        #endregion
   
    }
}
