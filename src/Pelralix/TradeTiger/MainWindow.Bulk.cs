using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WebLinks = Pelralix.TradeTiger.Links.WebLinks;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Header context menus are turned off only when the bulk order window is the active tabbed
        /// document; in any other tabbed state they are turned back on, and in non-tabbed states
        /// the column is left unchanged.
        /// </summary>
        private void gvBulkOrder_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (toolWndBulkOrder != null )
                {
                    if (toolWndBulkOrder.IsOpen)
                    {
                        if (toolWndBulkOrder.IsTabbedDocumentHost)
                        {
                            if (toolWndBulkOrder.TabbedDocumentState == DockingWindowState.ActiveDocument)
                            {
                                // Compared by the menu class name string, so only the DevExpress
                                // grid header menu is affected; other grid menus keep their
                                // current setting.
                                if (e.MenuClassId.ToString() == "DevExpress.Xpf.Grid.HeaderMenu")
                                {
                                    e.Column.AllowHeaderContextMenu = false;
                                    return;
                                }
                            }
                            e.Column.AllowHeaderContextMenu = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "gvBulkOrder_ShowGridMenu" + ex?.Message);
            }
        }
    }
}
