/*
 * Adds a public static SelectTradeConfirmTab method to the partial TradeTigerClient class; its
 * body is empty, so calling it changes no state and depends on no earlier call.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Callers need no instance or setup to invoke this; it reads and writes nothing and
        /// returns at once.
        /// </summary>
        public static void SelectTradeConfirmTab()
        {
        }

    }
}
