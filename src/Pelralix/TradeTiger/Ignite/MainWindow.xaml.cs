#pragma warning disable 1591
namespace Pelralix.TradeTiger.Ignite
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Microsoft.Windows.Controls.Ribbon;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;

    
    /// <summary> Interaction logic for MainWindow.xaml. </summary>
    public partial class MainWindow : Window
    {
        /// <summary> Initializes a new instance of the Pelralix.TradeTiger.Ignite.MainWindow class. </summary>
        public MainWindow()
        {
            // The window has only designer-built content, a ribbon menu group and a checkbox above
            // an empty grid, and no code-behind logic.
            InitializeComponent();
        }
    }

}
