using System;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Same docking pattern for today's calls. isViaShortCut is accepted but not used in this
        /// method.
        /// </summary>
        public void CreateTodaysCallToolWindow(string toolWndKey, string layoutName = "",bool isViaShortCut=false)
        {
            try
            {
                if (TradeTigerClient.Reference.UCTodaysCall == null)
                {
                    Constants.TTClient.InitTodaysCall();
                }
                TradeTigerClient.Reference.UCTodaysCall.SetData(this.ResearchTab);
                ToolWindow toolWindow;
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolWindow = new ToolWindow();
                    toolWindow.KeyUp += ToolWindow_KeyUp;
                    toolWindow.Content = TradeTigerClient.Reference.UCTodaysCall;
                    toolWindow.CanClose = true;
                    toolWindow.CanDockInDocumentHost = true;
                    toolWindow.CanFloat = true;
                    toolWindow.CanDrag = true;
                    toolWindow.CanDockAsTabbedDocument = false;
                    toolWindow.CanDockInToolHosts = false;
                    toolWindow.CanAutoHide = true;
                    toolWindow.CanMove = true;
                    toolWindow.Key = toolWndKey;
                    toolWindow.Name = toolWndKey;
                    toolWindow.AreTabsVisible = false;
                    toolWindow.Title = "FormTodaysCall_Title";
                    dockSiteMain.ToolWindows.Add(toolWindow);
                    toolWindow.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    toolWindow = dockSiteMain.ToolWindows[toolWndKey];
                    toolWindow.Title = "FormTodaysCall_Title";
                    toolWindow.Content = TradeTigerClient.Reference.UCTodaysCall;
                }
                toolWindow.Show();

                UATResearch_Open uatinputdata = new UATResearch_Open(0);
                uatinputdata.LayoutName = layoutName;
                uatinputdata.ReportType = TTModules.Stock_Call_Details_Todays_call;
                UATLogger.Log(uatinputdata);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }

        }

        /// <summary>
        /// Same docking pattern for the strategy watch control. The spelling of the method name,
        /// the resource key and the report type are used exactly as they stand elsewhere.
        /// </summary>
        public void CreateStatergyWatchToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (TradeTigerClient.Reference.UCStrategyWat == null)
                {
                    Constants.TTClient.InitStrategyWatch();
                }
                TradeTigerClient.Reference.UCStrategyWat.SetData(this.ResearchTab);
                ToolWindow toolWindow;
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolWindow = new ToolWindow();
                    toolWindow.KeyUp += ToolWindow_KeyUp;
                    toolWindow.Content = TradeTigerClient.Reference.UCStrategyWat;
                    toolWindow.CanClose = true;
                    toolWindow.CanDockInDocumentHost = true;
                    toolWindow.CanFloat = true;
                    toolWindow.CanDrag = true;
                    toolWindow.CanDockAsTabbedDocument = false;
                    toolWindow.CanDockInToolHosts = false;
                    toolWindow.CanAutoHide = true;
                    toolWindow.CanMove = true;
                    toolWindow.Key = toolWndKey;
                    toolWindow.Name = toolWndKey;
                    toolWindow.AreTabsVisible = false;
                    toolWindow.Title = "FormResearchStgyWatch_Title";
                    dockSiteMain.ToolWindows.Add(toolWindow);
                    toolWindow.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    toolWindow = dockSiteMain.ToolWindows[toolWndKey];
                    toolWindow.Title = "FormResearchStgyWatch_Title";
                    toolWindow.Content = TradeTigerClient.Reference.UCStrategyWat;
                }
                toolWindow.Show();

                UATResearch_Open uatinputdata = new UATResearch_Open(0);
                uatinputdata.LayoutName = layoutName;
                uatinputdata.ReportType = TTModules.Stock_Call_Details_Research_stratergy_watch;
                UATLogger.Log(uatinputdata);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }

        }

        /// <summary>
        /// Same docking pattern for the commodity call watch. Its title comes from the
        /// "HKCTRL_COMM_WATCH" text.
        /// </summary>
        public void CreateCommCallToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (TradeTigerClient.Reference.UCCommWat == null)
                {
                    Constants.TTClient.InitCommWatch();
                }
                TradeTigerClient.Reference.UCCommWat.SetData(this.ResearchTab);
                ToolWindow toolWindow;
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolWindow = new ToolWindow();
                    toolWindow.KeyUp += ToolWindow_KeyUp;
                    toolWindow.Content = TradeTigerClient.Reference.UCCommWat;
                    toolWindow.CanClose = true;
                    toolWindow.CanDockInDocumentHost = true;
                    toolWindow.CanFloat = true;
                    toolWindow.CanDrag = true;
                    toolWindow.CanDockAsTabbedDocument = false;
                    toolWindow.CanDockInToolHosts = false;
                    toolWindow.CanAutoHide = true;
                    toolWindow.CanMove = true;
                    toolWindow.Key = toolWndKey;
                    toolWindow.Name = toolWndKey;
                    toolWindow.AreTabsVisible = false;
                    toolWindow.Title = "HKCTRL_COMM_WATCH";
                    dockSiteMain.ToolWindows.Add(toolWindow);
                    toolWindow.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    toolWindow = dockSiteMain.ToolWindows[toolWndKey];
                    toolWindow.Title = "HKCTRL_COMM_WATCH";
                    toolWindow.Content = TradeTigerClient.Reference.UCCommWat;
                }
                toolWindow.Show();

                UATResearch_Open uatinputdata = new UATResearch_Open(0);
                uatinputdata.LayoutName = layoutName;
                uatinputdata.ReportType = TTModules.Stock_Call_Details_Research_commudity_watch;
                UATLogger.Log(uatinputdata);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }

        public void CreateResearchStockIdeaToolWindow(string toolWndKey, string layoutName = "",
            RibbonTab selectedtab = null, Pelralix.TradeTiger.Global.Constants.ResearchType stockIdeaType = Constants.ResearchType.None)
        {
            try
            {
                // The open flag is set before anything else, so it stays true even if a later step
                // throws and the catch only logs the error.
                Pelralix.TradeTiger.Global.Constants.IsStockIdeaOpen = true;
                if (TradeTigerClient.Reference.UCStockIdeas == null)
                    TradeTigerClient.Reference.InitializeStockIdeas();
                // The loaded flag is cleared before the tab is selected and the data is populated,
                // so InitPopulateData at the end runs against a control marked as not loaded.
                TradeTigerClient.Reference.UCStockIdeas.IsLoaded = false;
                UDIdeaGenerator.StockIdeaGetTabItem(TradeTigerClient.Reference.UCStockIdeas, selectedtab);
                // Reuse is keyed on either stock-idea key, so a panel opened under one key is
                // picked up when the other key is requested. The branch also runs when the field
                // is null even though the dock site still holds a panel, for example after the
                // field was reset while the panel survived.
                if ((!dockSiteMain.ToolWindows.Contains(Constants.RESEARCH_STOCK_IDEAS) && !dockSiteMain.ToolWindows.Contains(Constants.STR_Stock_Idea)) ||
                    toolResearchStockIdeas == null)
                {
                    // When the field is null but a panel already exists under the requested key,
                    // that panel is adopted rather than a second one being created, because the
                    // dock site cannot hold two windows with the same key.
                    if (toolResearchStockIdeas == null && dockSiteMain.ToolWindows.Contains(toolWndKey))
                    {
                        toolResearchStockIdeas = dockSiteMain.ToolWindows[toolWndKey];
                    }
                    else
                        toolResearchStockIdeas = new ToolWindow();

                    toolResearchStockIdeas.KeyUp += ToolWindow_KeyUp;
                    toolResearchStockIdeas.CanClose = true;
                    toolResearchStockIdeas.CanDockInDocumentHost = true;
                    toolResearchStockIdeas.CanFloat = true;
                    toolResearchStockIdeas.CanDrag = true;
                    toolResearchStockIdeas.CanDockAsTabbedDocument = false;
                    toolResearchStockIdeas.CanDockInToolHosts = false;
                    toolResearchStockIdeas.CanAutoHide = true;
                    toolResearchStockIdeas.CanMove = true;
                    toolResearchStockIdeas.AreTabsVisible = false;
                    toolResearchStockIdeas.Key = toolWndKey;
                    toolResearchStockIdeas.Name = toolWndKey;
                    toolResearchStockIdeas.Content = TradeTigerClient.Reference.UCStockIdeas;
                    // The panel is added and docked only when its key is not registered yet. An
                    // adopted panel is already in the collection, and adding it a second time
                    // would duplicate the key.
                    if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                    {
                        dockSiteMain.ToolWindows.Add(toolResearchStockIdeas);
                        toolResearchStockIdeas.Dock(tabbedMdiContainer, Direction.Content);
                    }
                }
                // These flags are set again outside the creation branch, so a panel reused from
                // the other stock-idea key ends up with the same capabilities as a newly created
                // one.
                toolResearchStockIdeas.CanClose = true;
                toolResearchStockIdeas.CanDockInDocumentHost = true;
                toolResearchStockIdeas.CanFloat = true;
                toolResearchStockIdeas.CanDrag = true;
                toolResearchStockIdeas.CanDockAsTabbedDocument = false;
                toolResearchStockIdeas.CanDockInToolHosts = false;
                toolResearchStockIdeas.CanAutoHide = true;
                toolResearchStockIdeas.CanMove = true;
                toolResearchStockIdeas.AreTabsVisible = false;
                // The panel can be registered under the other stock-idea key. It is removed, given
                // the new Key and Name, then added again, because the collection indexes panels by
                // key and changing the key in place would leave the collection pointing at the old
                // one.
                if (toolResearchStockIdeas.Name != toolWndKey)
                {
                    bool temp = dockSiteMain.ToolWindows.Remove(toolResearchStockIdeas);
                    toolResearchStockIdeas.Key = toolWndKey;
                    toolResearchStockIdeas.Name = toolWndKey;
                    toolResearchStockIdeas.Content = TradeTigerClient.Reference.UCStockIdeas;
                    dockSiteMain.ToolWindows.Add(toolResearchStockIdeas);
                }

                // Only the exact RESEARCH_STOCK_IDEAS key gets the stock-idea title. Any other
                // key, including STR_Stock_Idea, gets the extra-idea title.
                if (toolWndKey == Constants.RESEARCH_STOCK_IDEAS)
                {
                    toolResearchStockIdeas.Title = Constants.APP_STOCK_IDEA_TITLE;
                }
                else
                {
                    toolResearchStockIdeas.Title = Constants.APP_EXTRA_IDEA_TITLE;
                }

                UATResearch_Open UatRequestStockIdea = new UATResearch_Open(0);
                UatRequestStockIdea.LayoutName = layoutName;
                UatRequestStockIdea.ReportType = TTModules.TT_StockIdeaReport;
                UATLogger.Log(UatRequestStockIdea);
                UATLog.WriteUAT(this, Constants.STR_STOCK_IDEAS_HOME, null);
                // Data is populated last, after the panel is keyed, titled and audited, so the
                // content already sits in its final window when it loads.
                TradeTigerClient.Reference.UCStockIdeas.SetSelectedTab(stockIdeaType);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }

        /// <summary>
        /// Opens the research legend setting named by the ribbon button's tag in the user settings window
        /// (ToolsRschLegendsSettings_Click): the settings open in the dock site as the other settings menus open them
        /// (CreateUserSettingsToolWindow). A legend name is mapped to no page of the settings, so the
        /// settings open on their first page.
        /// </summary>
        private void OpenStrategySetting(UserSettingsControl userSettings, string settingName)
        {
            CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
        }
    }
}
