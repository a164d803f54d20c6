/*
 * Sets the chart's vertical range from a requested low and high, treating -9999 values and empty
 * or inverted spans specially and otherwise padding both ends by a share of the span; any
 * exception is logged, not thrown.
 */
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

        public void setMinMax(float yMin, float yMax)
        {
            try
            {
                if (yMin == -9999 && yMax == -9999)
                {
                    Maximum = -9999;
                    Minimum = -9999;
                }
                else if (yMin >= yMax)
                {
                    // Tested before the single -9999 cases, so an equal pair gets 0.1 each way,
                    // for example 5 and 5 become 4.9 to 5.1.
                    Maximum = yMax + 0.1f;
                    Minimum = yMin - 0.1f;
                }
                else if (yMin == -9999)
                {
                    Minimum = 0;
                    Maximum = yMax;
                }
                else if (yMax == -9999)
                {
                    Maximum = 0;
                    Minimum = yMin;
                }
                else
                {
                    // Volume and VolumePlus keep zero margin, so their bounds equal the inputs;
                    // otherwise 100 to 200 gives margin 5, then scaled by each factor.
                    float margin = 0;
                    if (GraphType != WinFormChartConstant.GraphType.Volume)
                    {
                        if (GraphType != WinFormChartConstant.GraphType.VolumePlus)
                        {
                            margin = (yMax - yMin) * 5 / 100;
                        }
                    }
                    // These two settings are refreshed only on this path.
                    yAxisWholeNumber = GlobalChartSettings.chartSettingValues.DisplayYaxisWholeNumber;
                    ShowAllyAxisLabels = GlobalChartSettings.chartSettingValues.EnableAllYaxisLabel;
                    Maximum = yMax + (margin * (float)TopMarginFactor);
                    Minimum = yMin - (margin * (float)BottomMarginFactor);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.ProcessExUsingFileLogger(GeneralEvents.Reference, this, "setMinMax: " + ex.Message);
            }
        }
    }

}
