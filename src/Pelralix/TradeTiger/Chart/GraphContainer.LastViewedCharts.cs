using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    // GraphContainer's AddToLastViewed10Charts (the ChartPage last-viewed list of another version): nothing
    // calls it, and this file is not compiled.
    public partial class GraphContainer
    {
        /// <summary>
        /// Keeps the shared most-recently-viewed list, newest first and capped at 10 entries.
        /// </summary>
        public void AddToLastViewed10Charts(GraphKey value)
        {
            try
            {
                // The list and the graph settings must be touched on the UI thread. BeginInvoke
                // queues the call and returns at once, so the list has not changed yet when this
                // method returns.
                if (this.InvokeRequired)
                {
                    base.BeginInvoke(new MethodInvoker(() => this.AddToLastViewed10Charts(value)));
                }
                else if (!this.IsLoadChartContainer)
                {
                    if (BaseClass.Reference.lstLastViewd10Charts == null)
                    {
                        BaseClass.Reference.lstLastViewd10Charts = new List<ChartPage>();
                    }
                    ChartPage page = BaseClass.Reference.lstLastViewd10Charts.FirstOrDefault<ChartPage>(p => this.IsSameChartPage(p, value));
                    // A chart already in the list only gets its settings refreshed. It keeps its
                    // position and is not moved to the front.
                    if (page != null)
                    {
                        page.GraphSettings = this.GetGraphSettings(page.GraphKey);
                    }
                    if (page == null)
                    {
                        ChartPage item = GlobalObjs.GraphObj.CreateNewGraph(value.ToString().Trim(), this.GetGraphSettings(value), false, 0L);
                        // The new chart is inserted at index 0, so the oldest entry is at the end.
                        if (BaseClass.Reference.lstLastViewd10Charts.Count < 10)
                        {
                            BaseClass.Reference.lstLastViewd10Charts.Insert(0, item);
                        }
                        else
                        {
                            // At 10 or more entries the last one is dropped first, so a full list
                            // stays at its size instead of growing.
                            BaseClass.Reference.lstLastViewd10Charts.RemoveAt(BaseClass.Reference.lstLastViewd10Charts.Count - 1);
                            BaseClass.Reference.lstLastViewd10Charts.Insert(0, item);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, so a caller or queued UI call never sees the
                // exception.
                Pelralix.TradeTiger.Global.Messages.LogMessage(GeneralEvents.Reference, this, "SymbolLoad: " + exception.ToString());
            }
        }
    }
}
