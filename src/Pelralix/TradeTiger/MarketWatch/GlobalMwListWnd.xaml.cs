/*
 * Modal picker for a market watch name: the caller sets lstMarketWatch, shows the window with
 * ShowDialog and reads SelectedMarketWatch after it closes. Double-click or OK accepts with
 * DialogResult true, while Cancel returns false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for GlobalMwListWnd.xaml
    /// </summary>
    public partial class GlobalMwListWnd : Window
    {
        ObservableCollection<string> marketWatchList;
        public ObservableCollection<string> lstMarketWatch
        {
            set
            {
                this.marketWatchList = value;
            }
            get
            {
                return this.marketWatchList;
            }
        }

        String selectedMarketWatch;
        public String SelectedMarketWatch
        {
            set
            {
                this.selectedMarketWatch = value;
            }
            get
            {
                return this.selectedMarketWatch;
            }
        }


        public GlobalMwListWnd()
        {
            InitializeComponent();
        }

        private void lstGlobalMw_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btncancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel reports an empty name rather than whatever was highlighted.
            this.SelectedMarketWatch = string.Empty;
            this.DialogResult = false;
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Bindings resolve against this window's own properties.
            this.DataContext = this;

            lstGlobalMw.Focus();

            // Preselects the first name, so lstMarketWatch must be set with at least one item
            // before loading, or indexing it throws.
            this.SelectedMarketWatch = this.lstMarketWatch[0];

        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            Constants.GetLoadScripList();

            lstGlobalMw.Focus();

            // After the reload, the selection resets to the first name, with the same non-empty
            // requirement as on load.
            this.SelectedMarketWatch = this.lstMarketWatch[0];
        }
    }
}
