/*
 * Handles error and notification messages that arrive with a sender by passing only the message
 * text to the shared error log reached through GeneralEvents.Reference.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Ticker;

namespace Pelralix.TradeTiger {
    public sealed partial class TradeTigerClient {

        /// <summary>
        /// To Invoke Error And Notification Messages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="deMsg"></param>
        private void OnErrorNotification(Object sender, string deMsg) {
            // The sender argument is ignored, so messages from every source are logged in the same
            // way and cannot be told apart by origin here. The deMsg text is forwarded exactly as
            // received, and this method does no check of its own on a null or empty value before
            // the call.
            GeneralEvents.Reference.LogError(deMsg);
        }

    }
}
