using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Pelralix.TradeTiger.Global;
using System.Linq;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Research;
using DevExpress.Xpf.Grid;
using System.Windows.Forms;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    // GraphDesigner's data-window dispatcher DrawDataWindow(Graphics, int) and the private SumOfNonSelfPropotion:
    // nothing calls them, and this file is not compiled.
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Picks the data-window renderer from the pane's chart type. Heikin-Ashi and Renko draw
        /// only when the pane is visible, and any type not listed draws nothing.
        /// </summary>
        public void DrawDataWindow(Graphics dc, int index)
        {            
            switch (graphType)
            {
                case WinFormChartConstant.GraphType.Line:
                case WinFormChartConstant.GraphType.Bar:
                case WinFormChartConstant.GraphType.Candle:
                case WinFormChartConstant.GraphType.CandleStick:
                case WinFormChartConstant.GraphType.EnhancedCandleStick:
                    DrawDatawindowOHLCWidth(dc, index);
                    break;
                case WinFormChartConstant.GraphType.HeikinAshi:
                case WinFormChartConstant.GraphType.RenkoChart:                
                    if (isVisible)
                    {
                        DrawDataWindowHavingValues(dc, index);
                    }
                    break;
                case WinFormChartConstant.GraphType.DoubleAverage:
                case WinFormChartConstant.GraphType.ParabolicSar:
                    DrawDataWIndowForIndicator(dc, index);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Returns the caption height of the previous graph plus the caption heights of every graph
        /// listed before `a` in the container whose previous graph is that same one. Iteration
        /// stops at the first entry whose Name equals a.Name, so the result depends on the
        /// container's enumeration order. Missing or null previous graphs, and any exception, give
        /// 0.
        /// </summary>
        private float SumOfNonSelfPropotion(GraphDesigner a)
        {
            try
            {
                // An empty or null description means there is no preceding graph, so no offset is
                // added.
                string prevGraphDescription = parent.GetPrevGraphDescription(a.Position);
                if (prevGraphDescription == null || prevGraphDescription.Length == 0)
                {
                    return 0;
                }
                if (parent.graphInstContainer.ContainsKey(prevGraphDescription))
                {
                    var prevGraph = parent.graphInstContainer[prevGraphDescription];
                    if (prevGraph == null)
                    {
                        return 0;
                    }
                    int tempTotalProportion = Findgr(prevGraph.GraphType);

                    foreach (var eachGraph in parent.graphInstContainer.Values)
                    {
                        var descr = parent.GetPrevGraphDescription(eachGraph.Position);
                        if (eachGraph.Name == a.Name)
                        {
                            // Graphs after `a` are not counted, so only captions stacked above it
                            // add to its offset.
                            break;
                        }
                        else if (descr != null)
                        {
                            if (descr == prevGraph.Name)
                                tempTotalProportion += Findgr(eachGraph.GraphType);
                        }

                    }

                    return tempTotalProportion;
                }
                else
                {
                    return 0;
                }

            }
            catch (Exception ex)
            {
                ErrorLogger.LogDebug(this, "Error in SumOfNonSelfPropotion  :" + ExceptionUtility.FormatException(ex));
                return 0;
            }
        }
    }
}
