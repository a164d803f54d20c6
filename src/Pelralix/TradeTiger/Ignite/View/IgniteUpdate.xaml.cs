/*
 * Window whose code-behind only calls InitializeComponent to build the content declared in its
 * XAML, adding no handlers or state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// Interaction logic for IgniteUpdate.xaml
    /// </summary>
    public partial class IgniteUpdate : Window
    {
        public IgniteUpdate()
        {
            InitializeComponent();

        }

    }
}
