using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TickQuery;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.StrategySetting;
using NSpring.Logging;
using System.ServiceModel;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        public void ToolsSpanCalc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateSpanCalculatorToolWindow(Constants.kSpanCalculator, null);

                // Setting the index to -1 before activation and back to 0 afterwards forces a real
                // change, so selection handlers run even when the exchange box was already on
                // index 0; assigning the same index again would raise no change.
                TradeTigerClient.Reference.SpanCalculatorWindow.cmbExchange.SelectedIndex = -1;
                Global.Utility.ManageTabview(this, Constants.kSpanCalculator);

                TradeTigerClient.Reference.SpanCalculatorWindow.cmbExchange.SelectedIndex = 0;
                // The margin reset runs after the exchange is set back to index 0, so the reset
                // applies to the first exchange rather than to an empty selection.
                TradeTigerClient.Reference.SpanCalculatorWindow.btnClear_Click(null, null);
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }
    }
}
