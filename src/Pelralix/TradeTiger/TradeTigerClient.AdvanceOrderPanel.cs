/*
 * Builds the stock view dashboard request string by joining the client identifier and the session
 * number with a pipe, and also declares a panel method with an empty body. Any exception raised
 * while building the string is logged, and the caller receives null instead of an exception.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using static ActiproSoftware.Windows.Controls.Docking.DockSite;
namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        #region new code

        #endregion

        #region Stock View

        private void ShowAdvanceOrderPanel()
        {
        }

        /// <summary>
        /// Produces "ClientId|SessionID", so a client "C1" with session 42 yields "C1|42"; callers
        /// must handle a null result, which comes only from the catch path.
        /// </summary>
        private string GenerateStockViewDashboardReqDataInt()
        {
            try
            {
                string sFilterRequest = string.Empty;
                // A null ClientId concatenates as an empty string, which would give "|42".
                string args = Constants.ClientId + "|";
                // The session number is an int, so the second field is written out as decimal
                // digits by ToString.
                int result = Constants.SessionID;
                return args + result.ToString();
            }

            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so control falls through to the null
                // return below.
                Logger.Logger.Reference.LogException(ex);
            }

            return null;
        }

        #endregion

        #region Bulk Orders

        #endregion Bulk Order
    }
}
