/*
 * Declares fields of the partial ChartContainer class that hold a format-indicator window, a chart
 * format object, chart data, a floating crosshair window and an indicator tool.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using WForms = System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Shapes;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Factory = Pelralix.TradeTiger.WpfChart.Factory;
using System.Collections.ObjectModel;


#endregion

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer
    {
        #region Member Variables

        /// <summary>
        /// With no access modifier, this field, like crosshairFloating and indicatorWin, is private
        /// to ChartContainer.
        /// </summary>
        WpfChartFormatIndicatorWindow customIndicator;
        private FormatChart objFormatChart;
        /// <summary>
        /// This is the only public field here, so code outside ChartContainer can read or reassign
        /// it directly.
        /// </summary>
        public ChartDataHolder chartData;
        CrossHairWindow crosshairFloating;
        IndicatorTool indicatorWin;

        #endregion
    }
}
