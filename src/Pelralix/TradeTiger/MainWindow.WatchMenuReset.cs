using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Printing;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using NSpring.Logging;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Runs synchronously on the tool pad's dispatcher, so a worker thread calling this blocks
        /// until the ribbon is updated. The value argument is ignored.
        /// </summary>
        public void EnableDisableMktWatchMenus(bool value)
        {
            try
            {
                var result = ribbonMain.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    // Stops the ribbon trigger timer before changing the menus, so the timer does
                    // not fire while the menu visibility is being reset.
                    RibbonTriggerTimer.Stop();
                    mnuBtnshowquantity.Visibility = Visibility.Visible;
                    mnuBtnShowValue.Visibility = Visibility.Visible;
                    btnAuthorise.Visibility = Visibility.Collapsed;
                    btnConsolidateMode.Visibility = Visibility.Collapsed;
                    btnGenericOrder.Visibility = Visibility.Collapsed;
                    btnF6Header.Visibility = Visibility.Collapsed;
                    grpStockFutProLaor.Visibility = Visibility.Collapsed;
                    btnBulkModifyOption.Visibility = Visibility.Collapsed;
                    btnBulkConvertOption.Visibility = Visibility.Collapsed;
                    btnBulkCancelOption.Visibility = Visibility.Collapsed;
                    btnMarketWatchColumn.Visibility = Visibility.Collapsed;
                    btnBulkOrder.Visibility = Visibility.Collapsed;
                    btnBulkModify.Visibility = Visibility.Collapsed;
                    btnBulkCancel.Visibility = Visibility.Collapsed;
                    btnBulkUpdate.Visibility = Visibility.Collapsed;

                });
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(LanguageConstant.EnableDisableMarketWatchMenusExceptionMsg + ex.ToString());
            }

        }
    }
}
