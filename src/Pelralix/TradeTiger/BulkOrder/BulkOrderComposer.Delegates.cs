/*
 * Declares the delegate types that BulkOrderComposer uses for its callbacks: adding and loading
 * scrips, showing order confirmations, sending requests, logging, asking for market price and
 * depth, and unlocking a process. Each delegate only fixes a signature.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DevExpress.Xpf.Grid;

using Pelralix.TradeTiger.Global;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Interaction logic for BulkOrderComposer.xaml
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {

        #region Variables

        public delegate void OnAddScripHandler();
        public delegate void OnLoadScripForOrderHandler(object sender, string e);
        public delegate void OnOrderConformationHandler(string s, Brush e);
        public delegate void OnOrderConfirmationDisplayHanlder(object sender, OrderConfirmationMessage e);
        public delegate void OnRequestSendHandler(string qry);
        /// <summary>
        /// Handlers get the raising object and a text message.
        /// </summary>
        public delegate void OnLoggerHandler(object sender, string s);
        public delegate void OnRequestMarketPriceHanlder(object sender, string exchange, string scripCode);
        /// <summary>
        /// The only delegate here that returns a value; with several subscribers, invoking it
        /// yields only the last handler's bool.
        /// </summary>
        public delegate bool OnUnlockProcessHandler(string msg);
        /// <summary>
        /// Unlike the price request, this takes no sender, only exchange name and scrip code.
        /// </summary>
        public delegate void OnMarketDepthHandler(string exchangeName, string scripCode);

        #endregion
    }
}
