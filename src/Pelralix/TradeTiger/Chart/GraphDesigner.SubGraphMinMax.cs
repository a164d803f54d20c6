using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Indicators;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Ignite;

#pragma warning disable 0414

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Widens the overlay's range and the main price chart's range to a shared span so both
        /// plot on one vertical scale. It mutates mainGraph's Maximum and Minimum as well as this
        /// graph's, so repeated calls can only widen the main range, never shrink it.
        /// </summary>
        public void SetMinMaxofSubGraph()
        {

            // Only overlays (neither a sub graph nor an oscillator) and pivot studies share the
            // main chart's scale; other graphs keep their own range.
            if ((!SubGraph && !OscillatorGraph) || GraphType == WinFormChartConstant.GraphType.PivotStudy)
            {
                string mainGraphName = GetMainGraphName(parent, LinkStudy);
                if (GraphExist(parent.graphInstContainer, mainGraphName))
                {
                    // Histogram-style studies, OI support/resistance and graphs not flagged
                    // PriceHilowGraph keep their own range and are never merged into the main
                    // chart.
                    if (GraphName == "OvernightIR" || GraphName == "MACDHistogram"
                        || GraphName == "MACDHistogramPlus" || GraphName == "VolumeAccessDistribution"
                        || GraphName == "AbsoluteStrengthIndicatorHisto" || GraphName == "RelativeStrengthIndexHisto"
                        || !PriceHilowGraph
                        || graphType == WinFormChartConstant.GraphType.OISupportResistance)
                    { return; }
                    // The current graph may also be in this list, in which case it is merged with
                    // itself, which leaves the result unchanged.
                    List<GraphDesigner> otherSubGraphCollection = parent.graphInstContainer.Where(sg => sg.ShowGraph == true && sg.PriceHilowGraph).ToList();
                    if (otherSubGraphCollection.Count() > 0)
                    {
                        GraphDesigner mainGraph = GetMainGraphFromName(parent.graphInstContainer, mainGraphName);
                        foreach (GraphDesigner loopSubGraph in otherSubGraphCollection)
                        {
                            if (loopSubGraph.Name != "OvernightIR" && loopSubGraph.Name != "MACDHistogram" && loopSubGraph.Name != "MACDHistogramPlus"
                                && loopSubGraph.Name != "VolumeAccessDistribution" && loopSubGraph.PriceHilowGraph
                                && loopSubGraph.Name != "AbsoluteStrengthIndicatorHisto" && loopSubGraph.Name != "RelativeStrengthIndexHisto" && loopSubGraph.graphType != WinFormChartConstant.GraphType.OISupportResistance)
                            {
                                // -9999 marks a range with no value. A missing side never widens
                                // the main range; the overlay just adopts the main chart's bound.
                                if (loopSubGraph.Maximum != -9999 && Maximum != -9999)
                                {
                                    // Order matters: first widen the main maximum by this graph,
                                    // then by the other overlay, and only then copy it back. For
                                    // example, main 120, this 130 and other 125 gives 130 for
                                    // both.
                                    mainGraph.Maximum = Math.Max(mainGraph.Maximum, Maximum);
                                    mainGraph.Maximum = Math.Max(mainGraph.Maximum, loopSubGraph.Maximum);
                                    Maximum = mainGraph.Maximum;
                                }
                                else
                                {
                                    Maximum = mainGraph.Maximum;
                                }
                                if (loopSubGraph.Minimum != -9999)
                                {
                                    if (Minimum != -9999)
                                    {
                                        if (GraphType == WinFormChartConstant.GraphType.CompareChart)
                                        {
                                            // On a compare chart, a non-positive minimum from
                                            // another overlay would drag the shared floor to zero
                                            // or below, so this graph adopts the main minimum
                                            // instead.
                                            if (loopSubGraph.Minimum <= 0)
                                                Minimum = mainGraph.Minimum;
                                            else
                                            {
                                                mainGraph.Minimum = Math.Min(mainGraph.Minimum, Minimum);
                                                mainGraph.Minimum = Math.Min(mainGraph.Minimum, loopSubGraph.Minimum);
                                                Minimum = mainGraph.Minimum;
                                            }
                                        }
                                        else
                                        {
                                            mainGraph.Minimum = Math.Min(mainGraph.Minimum, Minimum);
                                            mainGraph.Minimum = Math.Min(mainGraph.Minimum, loopSubGraph.Minimum);
                                            Minimum = mainGraph.Minimum;
                                        }
                                    }
                                    else
                                    { Minimum = mainGraph.Minimum; }
                                }
                                else
                                { Minimum = mainGraph.Minimum; }
                            }
                        }
                    }
                    else
                    {
                        // There are no visible price-range overlays, so only this graph and the
                        // main chart are merged.
                        GraphDesigner mainGraph = GetMainGraphFromName(parent.graphInstContainer, mainGraphName);
                        if (Maximum != -9999)
                        {
                            mainGraph.Maximum = Math.Max(mainGraph.Maximum, Maximum);
                            Maximum = mainGraph.Maximum;
                        }
                        else
                        {
                            Maximum = mainGraph.Maximum;
                        }
                        if (Minimum != -9999)
                        {

                            mainGraph.Minimum = Math.Min(mainGraph.Minimum, Minimum);
                            Minimum = mainGraph.Minimum;

                        }
                        else
                        { Minimum = mainGraph.Minimum; }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the trial object's minimum from the position of the last record, which is the last
        /// trial record or the last parent data item when trial is empty. A negative a does
        /// nothing.
        /// </summary>
        internal void SetMin(int a)
        {
            try
            {
                if (a >= 0)
                {
                    GraphDataItem firstrecord;
                    if (trial.Count == 0)
                    {
                        firstrecord = parent.DataItems(false).LastOrDefault();
                    }
                    else
                    {
                        firstrecord = trial.GetParticularIndexRecord(trial.Count - 1);
                    }
                    if (firstrecord == null) { return; }
                    // A record with High of 0 borrows its Low, truncated to an integer, so the
                    // position is not computed from zero. A NaN Low leaves High at 0.
                    if (firstrecord.High == 0)
                    {
                        if (!float.IsNaN(firstrecord.Low))
                            firstrecord.High = Convert.ToInt32(firstrecord.Low);
                    }
                    if (firstrecord != null)
                        trial.SetMinimum(ChartPositionHelper.Instance.Position(parent.GetCurrentDisplayStyle(), firstrecord.UtcStartTime, firstrecord.High, a));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller keeps the previous minimum.
                ExceptionLogger.ProcessExUsingFileLogger(GeneralEvents.Reference, "GraphDesigner.SetMin", ex.Message);
            }
        }
    }
}
