namespace Pelralix.TradeTiger.WpfChart
{
    using System.Windows;

    /// <summary>
    /// Modification Data for Indicators
    /// </summary>
    public partial class IndicatorModificationData : DependencyObject
    {
        /// <summary>
        /// Plain fields: only Show is a dependency property, so only Show can be bound or raise WPF
        /// change notifications.
        /// </summary>
        private string _key;
        private string indicator;
        private string indicatorKey;
        private int positon;

        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorModificationData"/> class.
        /// </summary>
        public IndicatorModificationData()
        {
        }

        /// <summary>
        /// Show
        /// </summary>
        public static readonly DependencyProperty ShowProperty = DependencyProperty.Register("Show", typeof(bool), typeof(IndicatorModificationData), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether Properties has to be displayed
        /// </summary>
        /// <value><c>true</c> if show; otherwise, <c>false</c>.</value>
        public bool Show
        {
            get
            {
                return (bool)GetValue(ShowProperty);
            }

            set
            {
                SetValue(ShowProperty, value);
            }
        }

        public string Key
        {
            get
            {
                return _key;
            }
            set { _key = value; }
        }

        public string Indicator
        {
            get
            {
                return indicator;
            }
            set { indicator = value; }
        }

        /// <summary>
        /// Hidden from property grids, so the user cannot edit the indicator key while changing
        /// settings.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string IndicatorKey
        {
            get
            {
                return indicatorKey;
            }
            set { indicatorKey = value; }
        }

        /// <summary>
        /// Hidden from property grids like IndicatorKey; the value is stored in the field named
        /// positon.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Position
        {
            get
            {
                return positon;
            }
            set { positon = value; }
        }
    }
}
