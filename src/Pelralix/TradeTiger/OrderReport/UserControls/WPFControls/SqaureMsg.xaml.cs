/*
 * Code-behind for a WPF window whose constructor builds its layout from the compiled XAML markup.
 */
using System.Windows;
using System.Windows.Controls;


using System.Windows.Media.Animation;
using System.Windows.Input;


namespace Pelralix.TradeTiger.OrderReport.UserControls.WPFControls
{
    /// <summary>
    /// Interaction logic for SqaureMsg.xaml
    /// </summary>
    public partial class SqaureMsg : Window
    {
        public SqaureMsg() //ctor
        {
            // InitializeComponent must run before any element named in the markup is touched.
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// PreviewKeyDown tunnels from the window downward, so this handler sees key presses before
        /// the focused control does.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }


        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            
   
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            
        }
    }



}
