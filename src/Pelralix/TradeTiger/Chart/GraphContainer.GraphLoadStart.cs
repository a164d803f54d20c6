/*
 * Runs when the chart starts loading and prepares the container for it. It sets menu visibility
 * from the chart mode, the chart tab ID and the user's modules, and subscribes to the
 * data-completion events of ChartBuffer and DataStore. It then copies settings from
 * ChartControllerWinform into the graphs: colors, time frame, box size, graph type, index watch,
 * chart type and the auto-navigation timer. All steps run in order inside one try block, so an
 * exception at any step logs its message and stack trace through WriteError and skips every later
 * step. ChartBuffer_OnDataProgressComplete is the handler subscribed here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        private void GraphEvents_GraphLoadStart(object sender, EventArgs e)
        {
            try
            {
                // The note menu item is shown and enabled only in ATC mode; in other modes it is
                // only hidden and its Enabled state is left as it was.
                if (ChartMode == WinFormChartConstant.Mode.ATC)
                {
                    noteToolStripMenuItem.Visible = true;
                    noteToolStripMenuItem.Enabled = true;
                }
                else
                {
                    noteToolStripMenuItem.Visible = false;
                }

                // ChartBuffer is named by type here, so this subscribes to a class-level event
                // rather than to one buffer instance.
                Pelralix.TradeTiger.Data.ChartBuffer.OnDataProgressComplete += ChartBuffer_OnDataProgressComplete;
                bdo.Visible = true;
                Globals.nMessageToDisplay = 0;
                // GetValueOrDefault turns an unset pin state into false, so bdo is enabled only
                // when the controller reports true.
                bdo.Enabled = ChartControllerWinform.GetIsPinned().GetValueOrDefault();
                BidPanelHeight = Constants.BidPanelHeight;
                // The study form gets this container before PopulateIndicatorList and
                // CreateStudyTree run, so both work against this chart.
                ofrmStudy.ChartContainer = this;
                ofrmStudy.Text = GraphEvents_ShowAutomatedTrend10338;
                ofrmStudy.TopMost = false;
                ofrmStudy.PopulateIndicatorList(this);
                CreateStudyTree();
                Text = graphData.chartabID;
                // Settings are loaded, then applied to the graph, and only then is IsDirty
                // cleared, so applying saved settings does not count as an unsaved change.
                LoadChartSettings();
                ViewSettingsToGraph();
                graphData.IsDirty = false;
                float txtWidth = graphInstContainer[GraphEvents_cmb7272].Width;
                // x is two thirds of the graph's width, truncated to an int; for example, a width
                // of 600 gives 300 + 100 = 400. rcDatr then spans 350 by 20 pixels starting at
                // (400, 30).
                int x = (int)(txtWidth / 2 + txtWidth / 6);
                rcDatr = new Rectangle(x, 30, 350, 20);
                if (graphData.chartabID == "polarity")
                {
                    bbn.Enabled = true;
                    bbo.Enabled = true;
                }
                // Only isCrossHair differs between the two branches; both then raise
                // AlertSendIn_UserControl and refresh the CrossHair indicator status so that the
                // study container matches the flag.
                if (ChartControllerWinform.GetCursorMode() == GraphEvents_CrossHairCursor)
                {
                    isCrossHair = true;
                    AlertSendIn_UserControl(this, EventArgs.Empty);
                    GetStudyContainer().ChangeIndicatorStatus(IndicatorType.CrossHair);
                }
                else
                {
                    isCrossHair = false;
                    AlertSendIn_UserControl(this, EventArgs.Empty);
                    GetStudyContainer().ChangeIndicatorStatus(IndicatorType.CrossHair);
                }
                SetLToQuoteColor(ChartControllerWinform.GetLToBackColor());
                SetLToQuoteLineColor(ChartControllerWinform.GetLToQuoteLineColor());
                SetBidLineColor(ChartControllerWinform.GetBidLineColor());
                SetAskLineColor(ChartControllerWinform.GetAskLineColor());
                SetAlertLineColor(ChartControllerWinform.GetAlertLineColor());
                // A missing time frame falls back to the controller's target data bar period.
                if (ChartControllerWinform.GetTimeFrame() == null)
                {
                    ChartControllerWinform.SetTimeFrame(ChartControllerWinform.GetTargetDataBarPeriod());
                }
                // A box size of 0 counts as unset and is replaced with 3.
                if (ChartControllerWinform.GetBoxSize() == 0)
                {
                    ChartControllerWinform.SetBoxSize(3);
                }
                if (graphInstContainer.ContainsKey(GraphEvents_cmb7253))
                {
                    graphInstContainer[GraphEvents_cmb7253].SetGraphXScaleUnit(ChartControllerWinform.GetGraphXScaleUnit());
                    if (graphInstContainer.ContainsKey(GraphEvents_cmb7253))
                    {
                        // mnuVolume is enabled exactly when GetIsLastDateTimeStamp is true, and
                        // its text is chosen from the same result.
                        mnuVolume.Enabled = graphInstContainer[GraphEvents_cmb7253].GetIsLastDateTimeStamp();
                        if (mnuVolume.Enabled)
                        {
                            mnuVolume.Text = GraphEvents_ShowSavedLayout10398;
                        }
                        else
                        {
                            mnuVolume.Text = GraphEvents_CloseSavedLayout10399;
                        }
                    }
                }
                GraphDesigner graphDesigner = graphInstContainer[GraphEvents_cmb7272];
                if (ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                {
                    // Enum.Parse matches the controller's type string against GraphType member
                    // names and is case-sensitive; a null or unmatched string throws, and the
                    // general catch below logs it. Every mode other than MyAnalysis always gets
                    // Candle.
                    graphDesigner.GraphType = (WinFormChartConstant.GraphType)Enum.Parse(typeof(WinFormChartConstant.GraphType), ChartControllerWinform.GetCType());
                }
                else
                {
                    graphDesigner.GraphType = WinFormChartConstant.GraphType.Candle;
                }
                // The index watch flags are set first, then the view is refreshed and laid out,
                // and then the component is reapplied.
                SetIsIndexWatch(ChartControllerWinform.GetIsIndexWatch());
                SetIsIndexWatchBand(true);
                RefreshIndexWatch();
                RefreshLayout();
                SetIndexWatchComponent(GetIndexWatchComponent());

                // ChartType is chosen from the trimmed type string. If the string matches no case,
                // ChartType keeps its previous value. Heikin-Ashi also recalculates the display
                // data, and Renko resets its initial-brick flag.
                switch (ChartControllerWinform.GetCType().Trim())
                {
                    case (GraphEvents_LocalDataDays10378):
                        ChartType = WinFormChartConstant.ChartType.Line;
                        break;
                    case (GraphEvents_OnGraphFocusRowCount10341):
                        ChartType = WinFormChartConstant.ChartType.Bar;
                        break;
                    case (GraphEvents_ShowGraph10791):
                        ChartType = WinFormChartConstant.ChartType.Candle;
                        break;
                    case (GraphEvents_cmb7472):
                        ChartType = WinFormChartConstant.ChartType.HeikinAshi;
                        CalculateChartDisplayData();
                        break;
                    case (GraphEvents_BottomDateTime):
                        ChartType = WinFormChartConstant.ChartType.RenkoChart;
                        SetIsBrickInitial(false);
                        break;
                    case (GraphEvents_cmb7535):
                        ChartType = WinFormChartConstant.ChartType.EnhancedCandleStick;
                        break;
                }

                Pelralix.TradeTiger.Data.DataStore.OnDataComplete += DataStore_OnDataComplete;
                // The five zone and line menu items are shown if the chart trail is enabled or if
                // the user has either the DemandSupplyGraph or the KEYLEVELS module.
                if (Globals.IsChartTrailEnabled() || (Pelralix.TradeTiger.Global.UserInfo.DicModule.ContainsKey(Pelralix.TradeTiger.Global.Constants.eAccessModule.DemandSupplyGraph) || Pelralix.TradeTiger.Global.UserInfo.DicModule.ContainsKey(Pelralix.TradeTiger.Global.Constants.eAccessModule.KEYLEVELS)))
                {
                    mnuGraph_DemandZone.Visible = true;
                    mnuGraph_SupplyZone.Visible = true;
                    mnuGraph_EntryLine.Visible = true;
                    mnuGraph_StopLoss.Visible = true;
                    mnuGraph_TargetLine.Visible = true;
                }
                else
                {
                    mnuGraph_DemandZone.Visible = false;
                    mnuGraph_SupplyZone.Visible = false;
                    mnuGraph_EntryLine.Visible = false;
                    mnuGraph_StopLoss.Visible = false;
                    mnuGraph_TargetLine.Visible = false;
                }

                // The seconds value is cast to int before it is multiplied, so 2.9 seconds becomes
                // 2000 ms. A result of 0 or less makes the Timer constructor throw, which the
                // general catch logs.
                aTimer = new System.Timers.Timer((int)ChartControllerWinform.AutoChartBookNavigationSeconds * 1000);
                aTimer.Elapsed += OnTimedEvent;
                // Continuous navigation is switched on when the controller's mode matches;
                // otherwise SetContinuousNavigation(false) is called only while the timer is
                // enabled.
                if (ChartControllerWinform.GetNavigationMode() == GraphEvents_ContinuousNavigation)
                {
                    SetContinuousNavigation(true);
                }
                else if (aTimer != null)
                {
                    if (aTimer.Enabled)
                    {
                        SetContinuousNavigation(false);
                    }
                }

                mnugraph_EntrySettings = new ToolStripMenuItem(GraphEvents_ActiveOrders10401);
                mnugraph_EntrySettings.Click += GraphContainer_mnugraph_EntrySettings_click;
                int index = bcz.Items.IndexOf(mnugraph_EntrySettings);
                // For charts whose tab ID matches either index segment, bdn and the
                // corporate-action adjustment item are hidden; for all other charts both are
                // shown.
                if (graphData.chartabID == GraphEvents_IndexSegment1 || graphData.chartabID == GraphEvents_IndexSegment2)
                {
                    bdn.Visible = false;
                    mnuGraph_AdjustCorpAction.Visible = false;
                }
                else
                {
                    bdn.Visible = true;
                    mnuGraph_AdjustCorpAction.Visible = true;
                }

                // Both lists are replaced with new empty ones on each load start, which drops any
                // data held from an earlier load.
                lstDailyDataForPEBand = new List<Pelralix.TradeTiger.Global.GraphDataItem>();
                lstSensexData = new List<Pelralix.TradeTiger.Global.GraphDataItem>();
            }
            catch (FormatException fexy)
            {
                // FormatException is logged in the same format as every other exception, with the
                // message followed by the stack trace.
                GeneralEvents.Reference.WriteError(null, string.Concat(GraphEvents_Mode10342, fexy.Message, GraphEvents_I10356, fexy.StackTrace));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(null, string.Concat(GraphEvents_Mode10342, ex.Message, GraphEvents_I10356, ex.StackTrace));
            }

        }
        private void ChartBuffer_OnDataProgressComplete(Pelralix.TradeTiger.Data.ChartBuffer chartBuffer, string param)
        {
            // The trace entries before and after the call show in the log whether
            // DataprogressComplete returned.
            GeneralEvents.Reference.WriteTrace(this, GraphEvents_ChartBuffer_OnDataProgressComplete10311);
            DataprogressComplete();
            GeneralEvents.Reference.WriteTrace(this, GraphEvents_ChartBuffer_OnDataProgressComplete10279);

        }
    }
}
