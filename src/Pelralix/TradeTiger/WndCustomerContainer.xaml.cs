/*
 * A window that hosts whatever user control a caller passes to AddChildren, logging rather than
 * throwing if setting it fails.
 */
namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WndCustomerContainer.xaml
    /// </summary>
    public partial class WndCustomerContainer : Window
    {
        public WndCustomerContainer()
        {
            InitializeComponent();
        }

        public void AddChildren(UserControl uc)
        {
            try
            {
                // Assigning Content replaces any control added earlier, so the window shows one
                // child at a time.
                base.Content = uc;
            }
            catch (Exception exception)
            {
                SMLogger.Instance().WriteLog(exception.ToString());
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
