using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for IndexContainer.xaml
    /// </summary>
    public partial class IndexContainer : Window
    {
        public IndexContainer()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Adds the panel as this window's single content. A second call throws, and the exception
        /// is logged rather than raised, so the first panel stays shown.
        /// </summary>
        public void AddChildren(UserControl uc)
        {
            try
            {
                this.AddChild(uc);

            }
            catch (Exception ex)
            {
                FileLogger.Instance.logErrorMessage(ex.ToString());
            }
        }


        private void WndIndiceCtrl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Cancelling every close keeps this window alive for the rest of the session. It can only
        /// be hidden, never closed through the normal close path.
        /// </summary>
        private void WndIndiceCtrl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

    }
}
