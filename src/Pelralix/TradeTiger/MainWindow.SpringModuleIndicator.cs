/*
 * Translates a market-watch action into a short numeric indicator inside the main window's partial
 * class; it keeps no state and needs no particular call order.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Application = System.Windows.Application;
using Control = System.Windows.Controls.Control;
using Cursors = System.Windows.Input.Cursors;
using Keys = System.Windows.Forms.Keys;
using MessageBox = System.Windows.MessageBox;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {

        /// <summary>
        /// Returns 2 for the order-book action, 1 for the position-book action and 3 for the
        /// turnover-summary action. Every other action also gets 1, so the result cannot tell the
        /// position book apart from an unmatched action.
        /// </summary>
        private short GetSpringModuleIndicator(Constants.MarketWatchAction item)
        {
            switch (item)
            {
                case Constants.MarketWatchAction.OrderBookAction: return (short)2;
                case Constants.MarketWatchAction.PositionBookAction: return (short)1;
                case Constants.MarketWatchAction.TurnOverSummaryAction: return (short)3;
            }
            // Fallback for any action without its own case, including values outside the enum's
            // named members.
            return 1;
        }
    }
}
