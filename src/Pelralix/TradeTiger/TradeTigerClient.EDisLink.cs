/*
 * Forwards the order window's request to show a browser on to the brokerage browser routine,
 * passing the given browser options along. Any exception raised on the way is caught and written
 * to the application log, so it never reaches the code that raised the event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.OrderReport.UserControls;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;

using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.BulkOrder;

using System.Windows.Controls.Primitives;

using System.Windows.Interop;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region OrderWindow methods



        /// <summary>
        /// Runs when the order window raises its request to show the link. The browserOption value
        /// is handed on exactly as received, with no check of its own, so a null or unexpected
        /// option is handled, or not, by Reference_ShowBrokerageBrowser.
        /// </summary>
        private void OrderWindow_OnShowEDisLink(BrowserOptions browserOption)
        {
            // The try block keeps a failure in opening the browser from escaping into the order
            // window's event call.
            try
            {
                Reference_ShowBrokerageBrowser(browserOption);
            }
            catch (Exception ex)
            {
                // The log text joins the current method name, the string form of EventArgs.Empty
                // and the exception details with no separator between them.
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + EventArgs.Empty + Logger.Logger.GetExceptionDetails(ex));
            }
        }














        /// <summary>
        /// This is the event gets fired from the Order Control for setting the TootWindow Size
        /// </summary>
        /// <param name="exchange">Exchange </param>
        /// <param name="advOrderType">AdvOrderType</param>


        #endregion

        #region Modify oginal trade method

        #endregion

    }

}
