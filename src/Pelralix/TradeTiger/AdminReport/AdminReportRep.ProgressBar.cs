/*
 * Manages fl's range, value and visibility for this report control and forwards order modify or
 * cancel requests to OnModifyCancelOrder, tagged as coming from the GUI report.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using DevExpress.Xpf.Printing;
using Microsoft.Win32;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Starts hidden with a 0 to 100 range; Hidden, unlike Collapsed, keeps its layout space.
        /// </summary>
        void InitialLoadingBarProperties()
        {
            fl.Minimum = 0;
            fl.Maximum = 100;
            fl.Value = 0;
            fl.Visibility = Visibility.Hidden;
        }

        private void CallFinalStep()
        {
            FinalStep();
        }

        private void UpdatePregressBar(int min, int max, int value)
        {
            // Invoke marshals the update synchronously onto fl's dispatcher thread, so worker
            // threads can report progress.
            fl.Dispatcher.Invoke(new Action(() =>
            {
                fl.Minimum = min;
                fl.Maximum = max;
                fl.Value = value;
                fl.Visibility = Visibility.Visible;
            }));
        }

        private void InvokeModifyCancelOrder(IOrder order)
        {
            // With no subscriber, the request is dropped.
            if (OnModifyCancelOrder != null)
            {
                OnModifyCancelOrder(order, OrderInvoke.GuiReport);
            }
        }
    }
}
