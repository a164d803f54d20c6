/*
 * Lets other code on any thread clear or adjust the main window's client combo box and customer
 * info text box, and adds small focus and click handlers for them. Both threaded methods use the
 * window's Dispatcher, because WPF controls may only be changed on the thread that owns them.
 * ClearClientList clears right away on that thread and queues the same work from any other thread.
 * The public methods log their failures instead of throwing.
 */
using ActiproSoftware.Windows.Controls.Docking;

using Microsoft.Win32;

using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Threading;

using Timer = System.Windows.Forms.Timer;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window 
    {

        #region MTM Functions
        #endregion MTM Functions

        #region FNO MarkToMarket

        #endregion FNO MarkToMarket

        #region MTM Functions
        #endregion MTM Functions

        #region Event Handlers

        /// <summary>
        /// Sets the index only when called from a non-UI thread. A call on the UI thread changes
        /// nothing.
        /// </summary>
        public void SetLastSelectedClient(int selIndex)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // BeginInvoke does not wait, so the selection changes some time after this method
                // has returned.
                this.Dispatcher.BeginInvoke((ThreadStart)delegate
                {
                    cmbPBClientList.SelectedIndex = selIndex;
                },
                DispatcherPriority.Normal);
            }
        }

        private void cmbPBClientList_GotFocus(object sender, RoutedEventArgs e)
        {
            // Because the flag is reset here, a true value seen later was set after the combo box
            // last gained focus.
            isLostPbFocusFired = false;
        }

        private void txtCustomerInfo_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Selecting all when the left button is released leaves the whole text highlighted
            // after a click, so it can be copied or replaced in one step.
            txtCustomerInfo.SelectAll();
        }
        #endregion

        #region Public Methods
        public void SetAdvanceControls(bool status)
        {
            // A failure in the assignment is logged with the exception object and not rethrown, so
            // callers never see it.
            try
            {
                cmbPBClientList.Watermark = status;
            }
            catch (Exception exe)
            {
                _log.LogToFile(exe);
            }
        }

        public void ClearClientList()
        {
            try
            {
                // On the owning thread the controls are cleared directly; from any other thread
                // the same two resets are queued instead.
                if (this.CheckAccess())
                {
                    // Setting ItemsSource to null removes the combo box's items, and the text box
                    // is then emptied.
                    cmbPBClientList.ItemsSource = null;
                    txtCustomerInfo.Text = string.Empty;

                }
                else
                {
                    // The queued work runs later, so a caller on another thread returns before the
                    // list is actually cleared.
                    DispatcherOperation dop = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        cmbPBClientList.ItemsSource = null;
                        txtCustomerInfo.Text = string.Empty;
                    });
                }

            }
            catch (Exception exc)
            {
                // Only the message and stack trace are logged, as text, unlike SetAdvanceControls,
                // which passes the whole exception.
                _log.LogToFile(exc.Message + exc.StackTrace);
            }
        }

        #endregion   
    }
}
