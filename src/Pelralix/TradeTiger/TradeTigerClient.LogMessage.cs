/*
 * Supplies a private callback on the partial TradeTigerClient class that takes a sender and a text
 * message and hands the text to ErrorLogger.LogError, so any caller holding this callback writes
 * its messages through the shared error logger rather than handling them itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.UserSettings;
using System.IO.Compression;
using System.Security.Cryptography;
using System.ServiceModel;
using WinForms = System.Windows.Forms;
using System.Security.Principal;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region PriceAlert
        #endregion PriceAlert

        #region Add Scrip
        /// <summary>
        /// The sender-plus-message signature lets this method be attached to any delegate or event
        /// of that shape; the sender argument is never read, so every message is logged the same
        /// way whatever its source.
        /// </summary>
        private void OnLogMessage(object sender, string message)
        {
            // The message is forwarded unchanged, with no null or empty check here, so LogError
            // alone decides how such input is handled.
            ErrorLogger.LogError(message);
        }
        #endregion Add Scrip

    }
}
