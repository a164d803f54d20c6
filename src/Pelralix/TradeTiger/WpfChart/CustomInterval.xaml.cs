/*
 * Dialog window that only loads its XAML, runs the shared window setup, and closes when Escape is
 * pressed. Unlike AddSymbol, it applies no theme of its own.
 */
using ActiproSoftware.Windows.Themes;
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for CustomInterval.xaml
    /// </summary>
    public partial class CustomInterval : Window
    {
        public CustomInterval()
        {
            InitializeComponent();
            WindowHelper.InitializeWindow(this);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }


    }
}
