/*
 * Holds the colors a chart is drawn with as System.Drawing colors, with one private field behind a
 * plain get/set property for each chart element. Property-grid style editors read the Category and
 * DisplayName attributes to group every property under "Settings" and show a friendly caption. A
 * property without DisplayName is shown under its own name. No property validates or converts its
 * value, and nothing here raises change notifications, so code that draws with these colors has to
 * read them again after an edit.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using DC = System.Drawing;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Every color is a System.Drawing.Color, not a System.Windows.Media.Color, so WPF drawing code
    /// must convert the channels before building brushes.
    /// </summary>
    public class ChartColors
    {
        DC.Color background;

        DC.Color topLabels;

        DC.Color priceAxisLine;

        DC.Color priceLabels;

        DC.Color subGraphCaptionForeColor;

        DC.Color currentPriceLabelForeColor;

        DC.Color currentPriceLabelBackColor;

        DC.Color timeAxisLine;

        DC.Color timeLabels;

        DC.Color subgraphDivider;

        DC.Color trackerBall;

        DC.Color upColor;

        DC.Color downColor;

        DC.Color volumeColor;
        /// <summary>
        /// Leaves every field at default(System.Drawing.Color), which is Color.Empty with all
        /// channels zero, so a freshly built instance paints nothing visible until each color is
        /// assigned.
        /// </summary>
        public ChartColors()
        {
        }
        /// <summary>
        /// Background has no DisplayName, so a property grid lists it simply as "Background".
        /// </summary>
        [Category("Settings")]
        public DC.Color Background
        {
            get
            {

                return background;
            }

            set
            {
                background = value;
            }
        }
        [DisplayName("Top Labels Color")]
        [Category("Settings")]
        public DC.Color TopLabels
        {
            get
            {

                return topLabels;
            }

            set
            {
                topLabels = value;
            }
        }
        [Category("Settings")]
        [DisplayName("Price Axis Color")]
        public DC.Color PriceAxisLine
        {
            get
            {

                return priceAxisLine;
            }

            set
            {
                priceAxisLine = value;
            }
        }
        [DisplayName("Price Labels")]
        [Category("Settings")]
        public DC.Color PriceLabels
        {
            get
            {

                return priceLabels;
            }

            set
            {
                priceLabels = value;
            }
        }
        [DisplayName("SubGraph Caption")]
        [Category("Settings")]
        public DC.Color SubGraphCaptionForeColor
        {
            get
            {

                return subGraphCaptionForeColor;
            }

            set
            {
                subGraphCaptionForeColor = value;
            }
        }
        /// <summary>
        /// Both CMP properties pair a text color with a fill color for the current price label, so
        /// choose them together to keep the label readable.
        /// </summary>
        [Category("Settings")]
        [DisplayName("CMP ForeColor")]
        public DC.Color CurrentPriceLabelForeColor
        {
            get
            {

                return currentPriceLabelForeColor;
            }

            set
            {
                currentPriceLabelForeColor = value;
            }
        }
        [Category("Settings")]
        [DisplayName("CMP BackColor")]
        public DC.Color CurrentPriceLabelBackColor
        {
            get
            {

                return currentPriceLabelBackColor;
            }

            set
            {
                currentPriceLabelBackColor = value;
            }
        }
        [DisplayName("Time Axis Color")]
        [Category("Settings")]
        public DC.Color TimeAxisLine
        {
            get
            {

                return timeAxisLine;
            }

            set
            {
                timeAxisLine = value;
            }
        }
        [Category("Settings")]
        [DisplayName("Time Labels Color")]
        public DC.Color TimeLabels
        {
            get
            {

                return timeLabels;
            }

            set
            {
                timeLabels = value;
            }
        }
        [Category("Settings")]
        [DisplayName("SubGraph Divider")]
        public DC.Color SubgraphDivider
        {
            get
            {

                return subgraphDivider;
            }

            set
            {
                subgraphDivider = value;
            }
        }
        /// <summary>
        /// The setter stores the value as is; an Empty or fully transparent color is accepted like
        /// any other.
        /// </summary>
        [DisplayName("Tracker Ball Color")]
        [Category("Settings")]
        public DC.Color TrackerBall
        {
            get
            {

                return trackerBall;
            }

            set
            {
                trackerBall = value;
            }
        }
        /// <summary>
        /// UpColor and DownColor are plain stored values with no link between them; nothing stops
        /// both from being set to the same color.
        /// </summary>
        [DisplayName("Up Color")]
        [Category("Settings")]
        public DC.Color UpColor
        {
            get
            {

                return upColor;
            }

            set
            {
                upColor = value;
            }
        }
        [Category("Settings")]
        [DisplayName("Down Color")]
        public DC.Color DownColor
        {
            get
            {

                return downColor;
            }

            set
            {
                downColor = value;
            }
        }
        /// <summary>
        /// Browsable(false) hides VolumeColor from property grids even though Category and
        /// DisplayName are set, so it can only be changed from code.
        /// </summary>
        [Browsable(false)]
        [Category("Settings")]
        [DisplayName("Volume Color")]
        public DC.Color VolumeColor
        {
            get
            {

                return volumeColor;
            }

            set
            {
                volumeColor = value;
            }
        }
    }
}
