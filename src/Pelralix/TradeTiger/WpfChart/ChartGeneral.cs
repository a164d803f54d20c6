/*
 * Holds general chart settings as plain properties. Their attributes let a property grid show them
 * under Settings and Visibility with friendly names. Nothing else happens when a value is read or
 * written.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.WpfChart
{
    public class ChartGeneral
    {
        /// <summary>
        /// None of the backing fields has an initializer, so a new instance starts with zero
        /// levels, zero right space, and every axis and label turned off.
        /// </summary>
        private int rightSpace;
        private float minChart;
        private float maxChart;
        private bool showLeftPriceAxis;
        private bool showRightPriceAxis;
        private bool showTimeAxis;
        private bool showStatusLabels;

        public ChartGeneral()
        {
        }

        [Category("Settings"), DisplayName("Right Space")]
        public int RightSpace
        {
            get
            {
                return this.rightSpace;
            }
            set
            {
                this.rightSpace = value;
            }
        }

        /// <summary>
        /// Setters store values as given, with no range or cross check, so nothing here keeps
        /// MinChart below MaxChart or keeps RightSpace non-negative.
        /// </summary>
        [DisplayName("Min Level"), Category("Settings")]
        public float MinChart
        {
            get
            {
                return minChart;
            }
            set
            {
                minChart = value;
            }
        }

        [DisplayName("Max Level"), Category("Settings")]
        public float MaxChart
        {
            get
            {
                return maxChart;
            }
            set
            {
                maxChart = value;
            }
        }

        [Category("Visibility"), DisplayName("Show Left Axis")]
        public bool ShowLeftPriceAxis
        {
            get
            {
                return showLeftPriceAxis;
            }
            set
            {
                showLeftPriceAxis = value;
            }
        }

        [DisplayName("Show Right Axis"), Category("Visibility")]
        public bool ShowRightPriceAxis
        {
            get
            {
                return showRightPriceAxis;
            }
            set
            {
                showRightPriceAxis = value;
            }
        }

        /// <summary>
        /// Browsable(false) hides this property from property grids, so it can only be changed from
        /// code.
        /// </summary>
        [DisplayName("Show Time Axis"), Category("Visibility"), Browsable(false)]
        public bool ShowTimeAxis
        {
            get
            {
                return showTimeAxis;
            }
            set
            {
                showTimeAxis = value;
            }
        }

        [Category("Visibility"), DisplayName("Show Status Lables")]
        public bool ShowStatusLabels
        {
            get
            {
                return showStatusLabels;
            }
            set
            {
                showStatusLabels = value;
            }
        }
    }
}
