/*
 * Code-behind for the hit list update view: it builds one tab per non-empty book in
 * IgniteVM.IgHlBooks, and on a button click it asks the user to confirm deleting an item from the
 * Ignite Hit List book. The view model is read from DataContext on the first click that finds one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// Interaction logic for igniteHitListUpdate.xaml
    /// </summary>
    public partial class IgniteHitListUpdate : UserControl
    {
        /// <summary>
        /// Once found, the view model is cached, so a DataContext set to another object afterwards
        /// is not picked up.
        /// </summary>
        IgniteHLUpdateVM _vm = null;
        public IgniteHitListUpdate()
        {
            InitializeComponent();
            InitializeTabForMassOrderTypes();
        }
        private void InitializeTabForMassOrderTypes()
        {
            foreach (var tabType in IgniteVM.IgHlBooks)
            {
                if (!String.IsNullOrEmpty(tabType.ToString()))
                {
                    TabItem tabItem = new TabItem();
                    tabItem.Header = tabItem.Name = tabType.ToString();
                    TabCntOrderType.Items.Add(tabItem);
                }
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null) _vm = this.DataContext as IgniteHLUpdateVM;
            if (_vm == null) return;
             // With no HitListTrade there is nothing to confirm, so the click ends before the
             // dialog.
             if (_vm.HitListTrade ==null)
            {
                _vm.HitListTrade=null;
                return;
            }
            // The Yes/No dialog puts focus on its second button.
            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Delete Confirmation", "Do you like to delete item from Ignite Hit List book?", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
        }
    }
}
