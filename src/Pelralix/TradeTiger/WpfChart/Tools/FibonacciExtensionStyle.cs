/*
 * Stores the colour, dash style and thickness chosen for a Fibonacci extension drawing behind the
 * IToolStyles contract, as plain backing fields with no validation or change notification. The
 * Category and DisplayName attributes let property editors such as the WinForms PropertyGrid group
 * all three under "Settings" with readable labels.
 */
using System.ComponentModel;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.Tools;

namespace Pelralix.TradeTiger.WpfChart.Tools
{
    public class FibonacciExtensionStyle : IToolStyles
    {
        private System.Drawing.Color myColor;
        private WPFChartConstants.lineStyle _LineStyle;
        private WPFChartConstants.lineWeight _LineWeight;

        /// <summary>
        /// Nothing is initialised here, so Color starts as Color.Empty and both enums start at
        /// their zero value until a caller assigns them.
        /// </summary>
        public FibonacciExtensionStyle()
        {

        }

        [CategoryAttribute("Settings")]
        public System.Drawing.Color Color
        {
            get
            {
                return myColor;
            }
            set
            {
                myColor = value;
            }
        }

        [CategoryAttribute("Settings"), DisplayName("Line Style")]
        public WPFChartConstants.lineStyle LineStyle
        {
            get
            {
                return _LineStyle;
            }
            set
            {
                _LineStyle = value;
            }
        }

        [CategoryAttribute("Settings"), DisplayName("Line Weight")]
        public WPFChartConstants.lineWeight LineWeight
        {
            get
            {
                return _LineWeight;
            }
            set
            {
                _LineWeight = value;
            }
        }
    }
}
