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
        /// Opens or reuses the single shared bulk order control in a docked tool window, then loads
        /// its layout by entry mode: marketwatch, research call or plain order screen.
        /// </summary>
        public void CreateBulkOrderToolwindow(string toolWndKey, bool isResearchCall, bool isSqrOff, string layoutName = "", bool isMarketwatch = false)
        {
            try
            {
                // The control is shared across openings, so the grid menu handler is attached only
                // when it is first created; attaching on every call would stack duplicate
                // handlers.
                if (TradeTigerClient.Reference.BulkOrderControl == null)
                {
                    TradeTigerClient.Reference.InitializeBulkOrder();
                    TradeTigerClient.Reference.BulkOrderControl.gvBulkOrder.ShowGridMenu += new GridMenuEventHandler(gvBulkOrder_ShowGridMenu);
                }
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    //Create a new tool window configred to dock the tool window when it is opened.    
                    toolWndBulkOrder = new ToolWindow();
                    toolWndBulkOrder.KeyUp += ToolWindow_KeyUp;
                    toolWndBulkOrder.ShowInWindowsMenu = true;
                    toolWndBulkOrder.Content = TradeTigerClient.Reference.BulkOrderControl;
                    toolWndBulkOrder.AllowDockBottom = true;
                    toolWndBulkOrder.AllowDockLeft = true;
                    toolWndBulkOrder.AllowDockRight = true;
                    toolWndBulkOrder.AllowDockTabbed = true;
                    toolWndBulkOrder.AllowDockTop = true;
                    toolWndBulkOrder.AllowFloat = true;
                    toolWndBulkOrder.AcceptsActivation = true;
                    toolWndBulkOrder.Key = toolWndKey;
                    toolWndBulkOrder.Name = toolWndKey;
                    KeyboardNavigation.SetTabIndex(toolWndBulkOrder, 0);
                    toolWndBulkOrder.Title = toolWndKey;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(toolWndBulkOrder);

                    // Floating position and size are set only for a newly created window, so a
                    // reused window keeps where the user last placed it.
                    toolWndBulkOrder.FloatingLocation = new System.Windows.Point(200, 200);
                    toolWndBulkOrder.FloatingSize = new System.Windows.Size(1000, 550);
                }
                else
                {
                    // An already open window is reused and given the shared control again rather
                    // than a second window being created for the same key.
                    toolWndBulkOrder = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    toolWndBulkOrder.Content = TradeTigerClient.Reference.BulkOrderControl;
                }
                // The column selector skin is applied once per main window lifetime, on the first
                // bulk order opening.
                if (isFirstTime)
                {
                    GlobalData.Instance.SetColumnSelectorSkin();
                    isFirstTime = false;
                }
                if (isMarketwatch)
                {
                    TradeTigerClient.Reference.BulkOrderControl.LoadBulkOrderWiseLayout(false, isSqrOff);
                    TradeTigerClient.Reference.BulkOrderControl.ResetSqrOff(isSqrOff, true);
                }
                else if (isResearchCall)
                {
                    // In a research call, branch users get the normal layout with the passed
                    // square-off flag, while other users always get the research layout with
                    // square-off forced on.
                    if (UserInfo.UserType == Pelralix.TradeTiger.Global.Constants.UserType.Branch)
                    {
                        TradeTigerClient.Reference.BulkOrderControl.LoadBulkOrderWiseLayout(false, isSqrOff);
                    }
                    else
                    {
                        TradeTigerClient.Reference.BulkOrderControl.LoadBulkOrderWiseLayout(true, true);
                    }
                    // The second argument is false only for research calls; marketwatch and plain
                    // openings pass true.
                    TradeTigerClient.Reference.BulkOrderControl.ResetSqrOff(isSqrOff, false);
                    TradeTigerClient.Reference.BulkOrderControl.OptionsVisisbility();
                }
                else
                {
                    TradeTigerClient.Reference.BulkOrderControl.LoadBulkOrderWiseLayout(false, isSqrOff);
                    TradeTigerClient.Reference.BulkOrderControl.ResetSqrOff(isSqrOff, true);
                }

                // Applied after the layout is loaded, so the mode settings are not overwritten by
                // the layout.
                TradeTigerClient.Reference.BulkOrderControl.ApplyModeWise();
                UATBulkOrder_Open bulkOrderOpen = new UATBulkOrder_Open();
                // The usage event carries the layout name, which is empty when the window is
                // opened outside a layout load.
                bulkOrderOpen.LayoutName = layoutName;
                UATLogger.Log(bulkOrderOpen);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "CreateBulkOrderToolWindow" + ex?.Message);
            }
        }
    }
}
