/*
 * Holds the colour, dash style and thickness for a vertical line tool behind IToolStyles, with the
 * same three Settings-category properties as the Fibonacci extension style and no validation or
 * change notification.
 */
using System.Drawing;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart.Tools
{
    public class VerticalLineStyles : IToolStyles
    {
        private System.Drawing.Color myColor;
        private WPFChartConstants.lineStyle _LineStyle;
        private WPFChartConstants.lineWeight _LineWeight;

        /// <summary>
        /// Left empty, so Color begins as Color.Empty and both enums at their zero value until set.
        /// </summary>
        public VerticalLineStyles()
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

        /// <summary>
        /// DisplayName supplies the spaced label that property editors show in place of the member
        /// name.
        /// </summary>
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
