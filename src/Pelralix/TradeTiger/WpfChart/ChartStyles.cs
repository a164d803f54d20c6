namespace Pelralix.TradeTiger.WpfChart
{
    using System.ComponentModel;
    using System.Drawing;

    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Axis style settings shown in a property grid; the font properties are hidden there and can
    /// only be set in code.
    /// </summary>
    public class ChartStyles
    {
        public ChartStyles()
        {
        }

        private WPFChartConstants.lineStyle priceAxis;
        private WPFChartConstants.lineStyle timeAxis;
        /// <summary>
        /// Fonts are System.Drawing fonts, not WPF fonts.
        /// </summary>
        private Font axisLabels;
        private Font statusLabels;

        /// <summary>
        /// Gets or sets the price axis.
        /// </summary>
        /// <value>The price axis.</value>
        [Category("LineStyle")]
        [DisplayName("Price Axis")]
        public WPFChartConstants.lineStyle PriceAxis
        {
            get { return priceAxis; }
            set { priceAxis = value; }
        }

        /// <summary>
        /// Gets or sets the time axis.
        /// </summary>
        /// <value>The time axis.</value>
        [Category("LineStyle")]
        [DisplayName("Time Axis")]
        public WPFChartConstants.lineStyle TimeAxis
        {
            get { return timeAxis; }
            set { timeAxis = value; }
        }

        /// <summary>
        /// Gets or sets the axis labels.
        /// </summary>
        /// <value>The axis labels.</value>
        [DisplayName("Axis Labels")]
        [Browsable(false)]
        [Category("Font")]
        public Font AxisLabels
        {
            get { return axisLabels; }
            set { axisLabels = value; }
        }

        /// <summary>
        /// Gets or sets the status labels.
        /// </summary>
        /// <value>The status labels.</value>
        [Browsable(false)]
        [DisplayName("Status Labels")]
        [Category("Font")]
        public Font StatusLabels
        {
            get { return statusLabels; }
            set { statusLabels = value; }
        }
    }
}
