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
        public void Reference_OnShowBrokerageBrowser(
             List<BrokerageDtls> lstBrokerageDtl,
            Constants.BrowserOption browserOption = Constants.BrowserOption.Normal,
            TTModules? ttModules = null)
        {
            try
            {
                // A locked terminal shows the KYC message first. The page opens only if the unlock
                // has succeeded. Otherwise the method returns.
                if (Constants.IsTerminalLocked)
                {
                    ShowKYCMsg("Sorry, you cant access this page, Contact your branch for more details");

                    if (!MainWindow.Reference.IsUnlockSucces)
                    {
                        return;
                    }
                }
                BrokerageTaxes staticData = new BrokerageTaxes();
                BrowserOptions options = new BrowserOptions();
                string clientID = Constants.ClientId;
                var urlreq = staticData.GetBrokerageLink(Constants.LoginID,
                    clientID, lstBrokerageDtl);
                // A null query means the brokerage request could not be built, so no browser is
                // opened and no message is shown.
                if (urlreq != null)
                {
                    options.Url = WebLinks.BrokerageService;
                    options.PostData = urlreq;
                    options.Title = MessageInfo.BrokerageTaxesTitle;
                    // The width is 25% of the Yaxis value, for example 1000 becomes 250. X is 38%
                    // of the same value, for example 380. The height is 83% of the main window's
                    // height.
                    options.Width = Yaxis(TradeTigerClient.Reference) - (Yaxis(TradeTigerClient.Reference) * 0.75);
                    options.Height = MainWindow.Reference.Height - (MainWindow.Reference.Height * 0.17);
                    options.X = Yaxis(TradeTigerClient.Reference) - (Yaxis(TradeTigerClient.Reference) * 0.62);
                    options.StartUpLoctionBrow = WindowStartupLocation.CenterOwner;
                    options.HeaderContent = "PopUp_Jalrarex";

                    // The query parameters are sent as a POST body to the brokerage service rather
                    // than as part of the URL.
                    options.Method = "POST";

                    Reference_ShowBrokerageBrowser(options);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }
    }
}
