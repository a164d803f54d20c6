using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Interaction logic for MyWatchList.xaml
    /// </summary>
    public partial class MyWatchList : UserControl
    {
        public MyWatchList()
        {
            // Builds the XAML-defined tree and assigns watchListButton; it stays null until this
            // runs.
            InitializeComponent();
        }
    }
}
