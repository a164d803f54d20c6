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
        private void Reference_ShowBrokerageBrowser(BrowserOptions options)
        {
            try
            {
                WebBrowserHelper browser = Utility.OpenActiveXControl(MainWindow.Reference, options);
                if (browser != null)
                {
                    BrowserWindow browserWindow = ModelDependency.ConstructBrowserWindow(browser, options);

                    browserWindow.Owner = MainWindow.Reference;
                    // Focus restore is turned on only while the modal browser is open, and then
                    // turned off again. If ShowDialog throws, the catch leaves the mode at Auto.
                    Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
                    bool? dialogResult = browserWindow.ShowDialog();
                    Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
                }
                else
                {
                    Logger.Logger.Instance.LogInfo("Browser is null");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }
    }
}
