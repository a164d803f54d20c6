/*
 * Ribbon click handlers for the research features of the main window. Most handlers record the
 * click through UATLog, UATLogger or UpdateUserActivity, then either open a tool window or pass a
 * link to WebLinks.OpenPageInTTDweller. Several set static flags on Constants, such as
 * IsStratCallOpen, before creating their window. The generate-calls handler is gated by
 * Constants.IsTerminalLocked and calls itself again after an unlock. The legend-settings handler
 * moves its work onto the dispatcher thread when it is raised from another thread.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region Methods

          /// <summary>
          /// Only records the click with UATLog and UpdateUserActivity; no window or page is opened
          /// here.
          /// </summary>
          private void ToolsRsrchPerformance_Click(object sender, RoutedEventArgs e)
        {
            UATLog.WriteUAT(this, Constants.ResearchPerformance, "");
            bool webResult = UpdateUserActivity(this, Constants.ResearchPerformance, true);
        }
        private void ToolsGenerateCalls_Click(object sender, RoutedEventArgs e)
        {
            // While the terminal is locked, nothing is logged or loaded until the unlock path
            // below succeeds.
            if (!Constants.IsTerminalLocked)
            {
                // The null check guards only this field assignment; the load call below still
                // receives TradeTigerClient.Reference as it is.
                if (TradeTigerClient.Reference != null)
                {
                    // researchType is set before LoadResearchSelectionCenter runs, and the same
                    // "SelectionCenter" value is passed to that call.
                    TradeTigerClient.Reference.researchType = "SelectionCenter";
                }

                UATLog.WriteUAT(this, Constants.Automation_Create_Call, null);
                bool webResult = UpdateUserActivity(this, Constants.Automation_Create_Call, true);
                var result =ProjectHelperFunctions.LoadResearchSelectionCenter(TradeTigerClient.Reference, "SelectionCenter");
            }
            else
            {
                // IsUnlockSucces is read straight after UnlockProcess returns, so the retry
                // depends on that call having set the flag before it returns.
                TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
                if (IsUnlockSucces)
                {
                    // The retry passes through the lock check again, so the selection center loads
                    // only once IsTerminalLocked is clear.
                    ToolsGenerateCalls_Click(sender, e);
                }
           }
        }
      
        private void ToolsIgniteHitListWatch_Click(object sender, RoutedEventArgs e)
        {
            UATLog.WriteUAT(this, Constants.IgniteHitListWatch, "");
        }

        /// <summary>
        /// ToolsStrategyWatch_Click
        /// </summary>
        private void ToolsStrategyWatch_Click(object sender, RoutedEventArgs e)
        {
            // The open flag is set before the window is created, so it is already true while
            // CreateStatergyWatchToolWindow runs.
            Constants.IsStratCallOpen = true;
            UATLog.WriteUAT(this, Constants.StrategyCall, "");
            bool webResult = UpdateUserActivity(this, Constants.StrategyCall, true);
            CreateStatergyWatchToolWindow(Constants.NAME_OF_WIN_STRATEGY_WATCH);
        }


        /// <summary>
        /// ToolsCommodityCallWatch_Click
        /// </summary>
        private void ToolsCommodityCallWatch_Click(object sender, RoutedEventArgs e)
        {
            // As with the strategy watch, the commodity flag is raised before its window is built.
            Constants.IsCommCallOpen = true;
            UATLog.WriteUAT(this, Constants.CommodityCall, "");
            bool webResult = UpdateUserActivity(this, Constants.CommodityCall, true);

            CreateCommCallToolWindow(Constants.CommodityCall);
        }

        private void ToolsStockIdeas_Click(object sender, RoutedEventArgs e)
        {
            // The stock idea request starts before the selected tab is checked, so it runs even
            // when neither branch below matches.
            StockIdeaRequestAsync();

            RibbonTab tsTab = ribbonMain.SelectedTab as RibbonTab;

            // The selected tab picks both the window title constant and the activity constant. On
            // any other tab, no window opens and no activity is recorded.
            if (tsTab == ResearchTab)
            {
                CreateResearchStockIdeaToolWindow(Constants.RESEARCH_STOCK_IDEAS, string.Empty, tsTab, Constants.ResearchType.RsrcTerminalResearch);
                 bool webResult = UpdateUserActivity(this, Constants.StockIdeas1, true);
            }
            else if (tsTab == tabInvestor)
            {
                CreateResearchStockIdeaToolWindow(Constants.STR_Stock_Idea, string.Empty, tsTab, Constants.ResearchType.RsrcTerminalResearch);
                bool webResult = UpdateUserActivity(this, Constants.StockIdeas2, true);
            }
        }


        private void ToolsTopPicks_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenPageInTTDweller(this, WebLinks.LinkResearchRptTopPicks, "StockIdea", WebLinks.OpenSecure);
        }

        private void ToolsTdayCall_Click(object sender, RoutedEventArgs e)
        {
            todayCallWatch();
        }

        /// <summary>
        /// Shared body of the today's-call button. Failures in window creation or activity logging
        /// are logged and not rethrown.
        /// </summary>
        private void todayCallWatch()
        {
            try
            {
                Constants.IsTodCallOpen = true;
                CreateTodaysCallToolWindow(Constants.OpenTodayCallAsHelp);
                bool webResult = UpdateUserActivity(this, Constants.OpenTodayCallAsHelp, true);
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);

            }

        }
      

        private void ToolsRpt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's Tag chooses the report link and also becomes the logged ReportType.
                // A sender that is not a RibbonButton ends the handler without logging.
                RibbonButton tab = sender as RibbonButton;

                if (tab == null)
                {
                    return;
                }

                // Convert.ToString turns a null Tag into an empty string, which matches no case.
                // In that case no page opens, but the report usage below is still logged.
                switch (Convert.ToString(tab.Tag))
                {
                    case "Fundamental":
                        // to web
                        WebLinks.OpenPageInTTDweller(this, WebLinks.LinkResearchRptFundamental, "StockIdea", WebLinks.OpenSecure);
                        break;
                    case "Commodity":
                        //to web
                        WebLinks.OpenPageInTTDweller(this, WebLinks.LinkResearchRptCommodity, "StockIdea", WebLinks.OpenSecure);
                        break;

                    // IPO is the only report that passes "IPO" instead of "StockIdea" as the
                    // second argument.
                    case "IPO":
                        //to web
                        WebLinks.OpenPageInTTDweller(this, WebLinks.LinkResearchRptIPO, "IPO", WebLinks.OpenSecure);
                        break;

                    case "Technical":
                        //to web
                        WebLinks.OpenPageInTTDweller(this, WebLinks.LinkResearchRptTechnical, "StockIdea", WebLinks.OpenSecure);
                        break;

                    case "MutualFunds":
                        //to web
                        WebLinks.OpenPageInTTDweller(this, WebLinks.LinkResearchRptMutualFunds, "StockIdea", WebLinks.OpenSecure);
                        break;

                    case "Currency":
                        //to web
                        WebLinks.OpenPageInTTDweller(this, WebLinks.LinkResearchRptCurrency, "StockIdea", WebLinks.OpenSecure);
                        break;
                }
                #region UAT
                // Logging runs after the switch for every tag, including tags the switch does not
                // match.
                UATResearchReports objRsrchReports = new UATResearchReports();
                objRsrchReports.LayoutName = string.Empty;
                objRsrchReports.ReportType = Convert.ToString(tab.Tag);
                UATLogger.Log(objRsrchReports);
                #endregion "UAT"
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
            }
        }

        private void ToolsRschLegendsSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Dispatcher.Invoke is synchronous, so a caller on another thread waits until the
                // settings window has been requested on the UI thread.
                if (Application.Current.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                   Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate ()
                   {
                        RibbonButton tab = sender as RibbonButton;
                        UATLog.WriteUAT(this, Constants.ResearchLegendSettings, string.Empty);
                        bool webResult = UpdateUserActivity(this, Constants.ResearchLegendSettings, true);
                        if (tab != null)
                        {
                            // This branch converts the Tag through TradeObjectHelper.ToCommonType
                            // before making it a string. The same-thread branch below uses
                            // Convert.ToString on the Tag directly.
                            OpenStrategySetting(TradeTigerClient.Reference.UserSettingsWindow, Convert.ToString(TradeObjectHelper.ToCommonType(tab.Tag)));
                        }
                   }));
                }
                else
                 {
                      RibbonButton tab = sender as RibbonButton; 
                      // Unlike the dispatcher branch, WriteUAT is called here without the third
                      // argument.
                      UATLog.WriteUAT(this, Constants.ResearchLegendSettings);
                      bool webResult = UpdateUserActivity(this, Constants.ResearchLegendSettings, true); 
                      if (tab != null)
                      {
                          OpenStrategySetting(TradeTigerClient.Reference.UserSettingsWindow,Convert.ToString(tab.Tag));
                      }
               }
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
            } 
        }
        private void ToolsRschDisclaimer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the disclaimer with WebLinks.OpenNewWindow, where the report links use
                // OpenSecure, and records no activity.
                WebLinks.OpenPageInTTDweller(this, WebLinks.ResearchDisclaimer, "", WebLinks.OpenNewWindow);
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
            }
        }
        #endregion
        /// <summary>
        /// Opens the demo link in a new window, with no activity logging and no try/catch around
        /// the call.
        /// </summary>
        private void rbtnDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenPageInTTDweller(this, WebLinks.LinkDemo, "", WebLinks.OpenNewWindow);
        }
    }

}
