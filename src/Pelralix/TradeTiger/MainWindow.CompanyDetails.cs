using System;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.StockBoard;

namespace Pelralix.TradeTiger
{
    // The stock view's company details window: the client's
    // StockViewCoreData_OnInitiateDetailView opens it for the scrip the data holder asks to show. Its control's
    // LoadCompanyDetails is the control's CompanyDetailsView, the layout's RestoreCompanyDetails the data holder's
    // LoadFromLayout, UATPublisher.Publish the usage logger's Log. The members it reads follow it.
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the company-details tool window, or reuses it if one is already docked under
        /// toolWndKey, shows the scrip in it and publishes a usage message. Every failure is logged
        /// as fatal rather than thrown.
        /// </summary>
        public void CreateStockCompanyDetailsToolWindow(int scripCode, string scripName, eCompanyTab eTab, string toolWndKey, bool isLoadLayout, string layoutName = "")
        {
            try
            {
                // The open flag is set and state refreshed before the window exists. If docking
                // fails below, the flag stays set.
                Constants.IsCompanyDetailsViewOpen = true;
                Reference.RefreshCompanyDetailsState();

                if (!GeneralFunctions.ContainsToolWindow(dockSiteMain.ToolWindows, toolWndKey))
                {
                    // The new window goes into the shared field ko, so that field always points at
                    // the most recently opened or reused details window.
                    ko = new ToolWindow();
                    ko.KeyUp += ToolWindow_KeyUp;
                    ko.CanDockLeft = true;
                    ko.CanDockRight = true;
                    ko.CanDockTop = true;
                    ko.CanDockBottom = true;
                    ko.CanAutoHide = false;
                    ko.CanRaft = false;
                    ko.CanClose = true;
                    ko.CanBecomeDocument = true;
                    ko.Name = toolWndKey;
                    ko.Tag = toolWndKey;
                    ko.TabIndex = 0;
                    ko.IsTabStop = false;
                    dockSiteMain.ToolWindows.Add(ko);
                    // The window is docked as content of tabbedMdiContainer, so it appears in that site's tabbed
                    // area rather than in a floating or auto-hide pane.
                    ko.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    // The indexer is keyed by name, which matches because Name was set to
                    // toolWndKey when the window was created.
                    ko = dockSiteMain.ToolWindows[toolWndKey];
                }
                ko.Content = Reference.UCStockViewCompanyDetails;
                ko.Title = StringResources.Get(147336);
                if (isLoadLayout)
                {
                    // The saved layout is restored first, so LoadCompanyDetails below runs against
                    // the restored state.
                    StockViewCoreData.Reference.LoadFromLayout(scripCode, scripName, eTab);
                }

                Reference.UCStockViewCompanyDetails.CompanyDetailsView(scripCode, scripName, eTab, true);
                // The usage message is published only after the panel has loaded. A failure while
                // loading skips it.
                UATResearch_Open uatMsg = new UATResearch_Open(3);
                uatMsg.LayoutName = layoutName;
                uatMsg.ReportType = TTModules.TTCompanyDetails;
                UATLogger.Log(uatMsg);
            }
            catch (Exception exception)
            {
                Logger.Logger.Instance.Fatal(StringResources.Get(147285), exception);
            }
        }

        /// <summary>The company details pane (the window CreateStockCompanyDetailsToolWindow makes or finds again).</summary>
        ToolWindow ko;

        /// <summary>The stock view's company details control: the client's.</summary>
        public UCCompanyDetails UCStockViewCompanyDetails
        {
            get { return TradeTigerClient.Reference.UCStockViewCompanyDetails; }
        }

        /// <summary>The company details' state before its window shows: the client's control is made (once).</summary>
        public void RefreshCompanyDetailsState()
        {
            TradeTigerClient.Reference.InitSetStockViewCompanyDetails();
        }

        /// <summary>Whether the dock site holds the tool window of the key.</summary>
        public bool IsToolWindowLoaded(string toolWndKey)
        {
            return dockSiteMain.ToolWindows.ContainsKey(toolWndKey);
        }

        /// <summary>
        /// Makes the module window of the key anew. The one key asked for, the stock view's list panel
        /// (STKVW_LFT_PANEL, the company details' Back), is the stock board, docked under the key.
        /// </summary>
        public void ExecuteServicesUsingNewInstance(string toolWndKey, string layoutName)
        {
            CreateStockViewToolWindow(toolWndKey, layoutName);
        }

        /// <summary>
        /// The ribbon's stock view (key MNU_StockView): the company details of the scrip selected in the focused market
        /// watch, else of the scrip the stock view showed last, asked through the data holder's detail view request
        /// (RaiseDetailScrip, which the client's StockViewCoreData_OnInitiateDetailView opens). True when the details
        /// window is docked (brought to the front when isActivate); false when no scrip is chosen. The menu key is
        /// the activity note's; the details window has its own (COM_DETAIL_PANEL).
        /// </summary>
        public bool ShowStockView(string key, bool isActivate)
        {
            StockViewCoreData holder = StockViewCoreData.Reference;
            MarketWatchItem scrip = SelectedScripOfFocusedWatch();
            int scripCode;
            if (scrip != null && int.TryParse(scrip.ScripCode, out scripCode) && scripCode > 0)
            {
                holder.SelectedScripName = scrip.ScripName;
                holder.RaiseDetailScrip(scripCode, scrip.ScripName, holder.CurrentCompanyTab);
            }
            else if (holder.SelectedScripCode > 0)
            {
                holder.RaiseDetailScrip(holder.SelectedScripCode, holder.SelectedScripName, holder.CurrentCompanyTab);
            }
            else
            {
                return false;
            }
            return LoadToolWindow("COM_DETAIL_PANEL", isActivate);
        }
    }
}
