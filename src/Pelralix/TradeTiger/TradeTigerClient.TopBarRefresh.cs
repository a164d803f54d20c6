/*
 * Wraps two main-window helpers so failures are logged rather than thrown: one sets whether the
 * main window stays above other windows, the other looks up the tick for an exchange and scrip
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using CustomerInfoControl = Pelralix.TradeTiger.CustomerInfo.CustomerInfoControl;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        internal void RefreshTopBar()
        {
        }
        private void SetMainWindowTopmost(bool topmost)
        {
            // Any exception, including one from reaching MainWindow.Reference, is logged and
            // swallowed, so callers never see the failure.
            try
            {
                MainWindow.Reference.Topmost = topmost;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }
        private Tick OnSummaryTickUpdate(string exchange, string scripCode)
        {
            // Starts as null so a failed lookup returns null; callers must handle that case.
            Tick tick = null;
            try
            {
                tick = GetTick(exchange, scripCode);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
            return tick;
        }
    }
}
