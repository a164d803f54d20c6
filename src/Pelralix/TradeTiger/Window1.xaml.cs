namespace Pelralix.TradeTiger
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Plain window with no behaviour beyond its markup.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }
    }
}
