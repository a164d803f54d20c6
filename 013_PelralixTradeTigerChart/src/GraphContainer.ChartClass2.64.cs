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
                    AddGraphDesigner(StringResources.Get(37009));
                }
                graphInstContainer[StringResources.Get(1781)].GraphType = WinFormChartConstant.GraphType.Bar;
                ChartType = WinFormChartConstant.ChartType.Bar;
                ResetGraphSettings();
                CalculateGraph();
                RedrawGraph();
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
                    AddGraphDesigner(StringResources.Get(4440));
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
                RedrawGraph();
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
                    AddGraphDesigner(StringResources.Get(10735));
                }
                graphInstContainer[StringResources.Get(1781)].GraphType = WinFormChartConstant.GraphType.Line;
                // ChartType is set again after the designer may have been added, in case adding it
                // reset the type.
                ChartType = WinFormChartConstant.ChartType.Line;
                ResetGraphSettings();
                CalculateGraph();
                RedrawGraph();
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
                    AddGraphDesigner(StringResources.Get(4481));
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
                RedrawGraph();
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
    }
}
