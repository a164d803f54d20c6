/*
 * Handles error notices that the order window passes to the main window: when a notice arrives
 * with an exactly empty message, it builds substitute text that names the client if a customer ID
 * is given, or otherwise points to the log file.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region Event Handling

        #endregion


        #region Messages From Order Window

        /// <summary>
        /// This Event handles the Error Message dispatched by Order Window
        /// </summary>
        /// <param name="Errormsg"></param>
        /// <param name="CustomerID"></param>
        /// <param name="indx"></param>
        public void RaiseOnOrderItmError(string Errormsg, string CustomerID, int indx, string RequestId)
        {
            // A null message is not equal to string.Empty, so null and non-empty messages skip
            // this block unchanged.
            if (Errormsg == string.Empty)
            {
                // A customer ID wins over the generic text; for example, ID "C1" gives "From
                // Client: C1", and the early return skips the log-file message.
                if (CustomerID != null)
                {
                    Errormsg = "From Client: " + CustomerID;
                    return;
                }
                Errormsg = " Request to place order has message as blank. Please refer to log file for more details.";
            }
        }
        #endregion

        /// <summary>
        /// Returns zero on every call and reads no state.
        /// </summary>
        public int MessengerLeft()
        {
            return 0;
        }
    }
}
