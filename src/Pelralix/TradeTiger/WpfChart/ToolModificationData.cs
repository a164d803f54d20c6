namespace Pelralix.TradeTiger.WpfChart
{
    using System.Windows;
    using Pelralix.TradeTiger.WpfChart.Tools;

    /// <summary>
    /// Modification Data for Tools
    /// </summary>
    public partial class ToolModificationData : DependencyObject
    {
        /// <summary>
        /// Plain fields: only Show is a dependency property, so only Show supports binding and
        /// change notification.
        /// </summary>
        private ITools itool;
        private string name;

        public ToolModificationData()
        {
        }


        /// <summary>
        /// Show
        /// </summary>
        public static readonly DependencyProperty ShowProperty = DependencyProperty.Register("Show", typeof(bool), typeof(ToolModificationData), new PropertyMetadata(false));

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

        public ITools Tool
        {
            get
            {
                return itool;
            }
            set { itool = value; }
        }

        public string ToolName
        {
            get
            {
                return name;
            }
            set { name = value; }
        }
    }
}
