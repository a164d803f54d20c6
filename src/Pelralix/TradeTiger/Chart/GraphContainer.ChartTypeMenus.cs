using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        public void mnuDGr_Bar_Click(object sender, EventArgs e)
        {
            try
            {
                graphInstContainer[GetGraphkey(StringResources.Get(1781)).ToString()].GraphType = WinFormChartConstant.GraphType.Bar;
                if (!graphInstContainer.ContainsKey(StringResources.Get(1781)))
                {
                    AddMainPriceGraph(StringResources.Get(37009));
                }
                graphInstContainer[StringResources.Get(1781)].GraphType = WinFormChartConstant.GraphType.Bar;
                ChartType = WinFormChartConstant.ChartType.Bar;
                ResetGraphSettings();
                CalculateGraph();
                RedrawChart();
                // The chart-type event fires twice here: once with a fixed value and again with
                // invokefrom.
                OnChartTypeChanged(this, StringResources.Get(89308));
                if (sender == null)
                {
                    invokefrom = StringResources.Get(89148);
                }
                else if (Convert.ToString(sender) == StringResources.Get(37009))
                {
                    invokefrom = StringResources.Get(89208);
                }
                OnChartTypeChanged(this, invokefrom);
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => CC(null, EventArgs.Empty)));
                }
                else
                {
                    GraphBaseContainer container = Parent.Parent.Parent as GraphBaseContainer;
                    if (container != null)
                    {
                        container.RefreshLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(null, string.Concat(StringResources.Get(113376), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
        }

        public void mnuDGr_Candlestick_Click(object sender, EventArgs e)
        {
            try
            {
                graphInstContainer[GetGraphkey(StringResources.Get(1781)).ToString()].GraphType = WinFormChartConstant.GraphType.Candle;
                if (!graphInstContainer.ContainsKey(StringResources.Get(1781)))
                {
                    AddMainPriceGraph(StringResources.Get(4440));
                }
                // The candle renderer is created on first use and kept for later switches.
                if (oCandleStick == null)
                {
                    oCandleStick = new CandleStick(this);
                }
                IsCandleHide = false;
                ChartType = WinFormChartConstant.ChartType.Candle;
                graphInstContainer[StringResources.Get(1781)].GraphType = WinFormChartConstant.GraphType.CandleStick;
                ResetGraphSettings();
                CalculateGraph();
                RedrawChart();
                if (sender == null)
                {
                    invokefrom = StringResources.Get(89148);
                }
                else if (Convert.ToString(sender) == StringResources.Get(36963))
                {
                    invokefrom = StringResources.Get(89208);
                }
                OnChartTypeChanged(this, invokefrom);
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => AC(null, EventArgs.Empty)));
                }
                else
                {
                    GraphBaseContainer container = Parent.Parent.Parent as GraphBaseContainer;
                    if (container != null)
                    {
                        container.RefreshLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(null, string.Concat(StringResources.Get(113353), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
        }

        public void mnuDGr_Line_Click(object sender, EventArgs e)
        {
            try
            {
                ChartType = WinFormChartConstant.ChartType.Line;
                // The indexer throws when the key is missing; the exception jumps to the log and
                // skips the designer creation below.
                graphInstContainer[GetGraphkey(StringResources.Get(1781)).ToString()].GraphType = WinFormChartConstant.GraphType.Line;
                if (!graphInstContainer.ContainsKey(StringResources.Get(1781)))
                {
                    AddMainPriceGraph(StringResources.Get(10735));
                }
                graphInstContainer[StringResources.Get(1781)].GraphType = WinFormChartConstant.GraphType.Line;
                // ChartType is set again after the designer may have been added, in case adding it
                // reset the type.
                ChartType = WinFormChartConstant.ChartType.Line;
                ResetGraphSettings();
                CalculateGraph();
                RedrawChart();
                // invokefrom keeps its previous value when the sender is non-null and does not
                // match the menu text.
                if (sender == null)
                {
                    invokefrom = StringResources.Get(89148);
                }
                else if (Convert.ToString(sender) == StringResources.Get(10735))
                {
                    invokefrom = StringResources.Get(89208);
                }
                OnChartTypeChanged(this, invokefrom);
                // Off the UI thread the follow-up is queued with BeginInvoke; on it, the layout of
                // the container three parents up is refreshed instead, and the follow-up is not
                // run.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => ZB(null, EventArgs.Empty)));
                }
                else
                {
                    // This assumes three parent levels exist; a shorter chain throws and is caught
                    // by the handler below.
                    GraphBaseContainer container = Parent.Parent.Parent as GraphBaseContainer;
                    if (container != null)
                    {
                        container.RefreshLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(null, string.Concat(StringResources.Get(113332), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
        }

        public void mnuGraph_EnhancedCandleStick_Click(object sender, EventArgs e)
        {
            try
            {
                graphInstContainer[GetGraphkey(StringResources.Get(1781)).ToString()].GraphType = WinFormChartConstant.GraphType.EnhancedCandleStick;
                if (!graphInstContainer.ContainsKey(StringResources.Get(1781)))
                {
                    AddMainPriceGraph(StringResources.Get(4481));
                }
                ChartType = WinFormChartConstant.ChartType.EnhancedCandleStick;
                graphInstContainer[StringResources.Get(1781)].GraphType = WinFormChartConstant.GraphType.EnhancedCandleStick;
                ResetGraphSettings();
                // Enhanced mode is set before CalculateGraph so the calculation already uses it.
                SetEnhancedMode(true);
                CalculateGraph();
                if (oCandleStick == null)
                {
                    oCandleStick = new CandleStick(this);
                }
                IsCandleHide = false;
                RedrawChart();
                if (sender == null)
                {
                    invokefrom = StringResources.Get(89148);
                }
                else if (Convert.ToString(sender) == StringResources.Get(4481))
                {
                    invokefrom = StringResources.Get(89208);
                }
                // The event is raised with a fixed value, so the invokefrom computed just above is
                // not passed on.
                OnChartTypeChanged(this, StringResources.Get(70745));
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => BC(null, EventArgs.Empty)));
                }
                else
                {
                    GraphBaseContainer container = Parent.Parent.Parent as GraphBaseContainer;
                    if (container != null)
                    {
                        container.RefreshLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(null, string.Concat(StringResources.Get(113353), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
        }

        public void mnuGraph_SChtToJPEG_Click(object sender, EventArgs e)
        {
            // The sender's string form is passed on as the invokefrom source; a null sender gives
            // an empty string.
            invokefrom = Convert.ToString(sender);
            ShareScreenShotFun(this, invokefrom);
        }

        private void ZB(object a, EventArgs e)
        {
            try
            {
                try
                {
                    if (string.Equals(Convert.ToString(a), StringResources.Get(103157)))
                    {
                        // The pattern match is only reached when the sender's string form equals
                        // the looked-up text, so a sender of another type leaves the pen
                        // unchanged.
                        GraphObject graphObject = a as GraphObject;
                        if (graphObject != null)
                        {
                            beu.Color = Color.FromArgb(graphObject.UpColor.A, graphObject.UpColor);
                            Pen pen = beu;
                            float penWidth;
                            // A zero pen width is treated as unset: it is written back to the
                            // graph object as 1 so later reads see the same width that is drawn.
                            if (graphObject.GreenPenWidth != 0f)
                            {
                                penWidth = graphObject.GreenPenWidth;
                            }
                            else
                            {
                                graphObject.GreenPenWidth = 1f;
                                penWidth = 1f;
                            }
                            pen.Width = penWidth;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure while styling replaces the shared pen with an empty-colour pen,
                    // so the study below is still added, drawn with that pen.
                    beu = new Pen(Color.Empty);
                }
                // The menu item's Enabled flag doubles as the on/off state of the delivery study:
                // disabled means not loaded, so this branch loads it and then enables the item.
                if (!mnuGraph_DeliveryQuantity.Enabled)
                {
                    string studyName = Constants.StudyType.DeliveryQuantity.ToString();
                    var study = StudyRequest.Create(studyName, studyName);
                    LoadStudy(study, false);
                    if (study.ResponseResultData != null)
                    {
                        // The result dictionary is locked while its series is rebuilt and applied
                        // to every master graph, so readers never see a half-built list.
                        lock (study.ResponseResultData)
                        {
                            study.ScripToken = ConnectionInfo.Scrip.Token;
                            int deliveryIndex = 0;
                            // deliveryIndex is passed by ref into the projection, so each item
                            // sees the count left by the previous one; ToList forces this to run
                            // once, in order.
                            study.ResponseResultData[StringResources.Get(42145)] = study.GraphDataItems.ToList()
                                .Select(item => CreateDeliveryResultData(item, ref deliveryIndex))
                                .ToList();
                            // An empty delivery series is stored but not pushed to the master
                            // graphs.
                            if (study.ResponseResultData[StringResources.Get(42145)].Count > 0)
                            {
                                if (lstdpGraphMaster.Count > 0)
                                {
                                    lstdpGraphMaster.ForEach(master => ApplyDeliveryStudy(study, master));
                                }
                            }
                        }
                    }
                    // The study is added even when no response data came back, so the overlay and
                    // the enabled menu state stay in step.
                    AddStudy(study, beu, new Pen(Color.Empty), new Pen(Color.DarkGreen), true, -1, "", null, null);
                    mnuGraph_DeliveryQuantity.Enabled = true;
                }
                else
                {
                    // Disabling the item first records the study as off even if the removal below
                    // throws.
                    mnuGraph_DeliveryQuantity.Enabled = false;
                    RemoveStudyGraph(StringResources.Get(37148));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(null, string.Concat(StringResources.Get(113313), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
        }

        /// <summary>
        /// Runs after the candlestick switch to bring the menus and the orientation-dependent entry
        /// in line with the chart.
        /// </summary>
        private void AC(object a, EventArgs e)
        {
            try
            {
                UpdateMenus();
                // The entry is enabled only for orientation 'L'; its text also changes with the
                // orientation.
                bbe.Enabled = GraphOrientation == 'L';
                if (GraphOrientation == 'L')
                {
                    bbe.Text = StringResources.Get(113397);
                }
                else
                {
                    bbe.Text = StringResources.Get(101645);
                }
                RedrawChart();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat(StringResources.Get(113422), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
        }

        /// <summary>
        /// Runs after the enhanced candlestick switch; it does nothing unless the chart was built
        /// on previous-close data.
        /// </summary>
        private void BC(object a, EventArgs e)
        {
            try
            {
                if (GraphKey.DataType != Constants.GraphDataType.TS_PREVCLOSING)
                {
                    return;
                }
                // The data type is switched to closing before the rebuild, so a second call
                // returns early even when charts are hidden and nothing is rebuilt.
                GraphKey.DataType = Constants.GraphDataType.TS_CLOSING;
                if (ChartPreferences.Current.ShowChart)
                {
                    CreateGraph(new GraphCaller(GraphCaller.ContainerIndex, this, GraphKey));
                    // A shared panel is shared again so others see the rebuilt chart.
                    if (ConnectionInfo.ChartPanelSharing)
                    {
                        ShareChartPanel(ConnectionInfo, false);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat(StringResources.Get(113441), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
        }
    }
}
