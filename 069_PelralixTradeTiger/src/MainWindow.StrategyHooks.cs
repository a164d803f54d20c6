using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategySetting;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The strategy watch's and strategy monitor's hook-ups to the strategy setting screen, moved out of kind-d pieces:
    /// the strategy block of MainWindow.48's InitializeContextMenuEvents (the context menu's items, the piece's next
    /// call being InitializeContextMenuEventsForStrategyMarketWatch, which no file held), the watch's F4 handler of
    /// MainWindow.65 (its execute_F4_2 is the menu's CreateStrategySettingForm) and MainWindow.66's edit of a
    /// monitored strategy (its tool window the settings one, its form filled by EditStrategy).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The strategy watch's context menu items, hooked once when the window is made.</summary>
        private void InitializeContextMenuEventsForStrategyMarketWatch()
        {
            //Start For Strategy
            stgycontextMenu.mnuItemAddComb.Click += new System.Windows.RoutedEventHandler(mnuItemAddComb_Click);
            stgycontextMenu.mnuItemRemoveComb.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveComb_Click);
            stgycontextMenu.mnuItemRemoveCombs.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveCombs_Click);
            stgycontextMenu.mnuItemSaveStgyScripList.Click += new System.Windows.RoutedEventHandler(mnuItemSaveStgyScripList_Click);
            stgycontextMenu.mnuItemLoadStgyScripList.Click += new System.Windows.RoutedEventHandler(mnuItemLoadStgyScripList_Click);
            stgycontextMenu.mnuItemSaveToFileStgy.Click += new System.Windows.RoutedEventHandler(mnuItemSaveToFileStgy_Click);
            stgycontextMenu.mnuItemViewMarketDepthStgy.Click += new System.Windows.RoutedEventHandler(mnuItemViewMarketDepthStgy_Click);
            stgycontextMenu.mnuItemStrategySetting.Click += new System.Windows.RoutedEventHandler(mnuItemStrategySetting_Click);
            stgycontextMenu.mnuItemstgyMonitor.Click += new System.Windows.RoutedEventHandler(mnuItemstgyMonitor_Click);
            //End
        }

        private void stgymktWatchControl_OnStgySettingShortcuthancler(object shortcutkey)
        {
            CreateStrategySettingForm();
        }

        void stgyMonitor_OnEditStgy(CStrategyMaster oStgyMaster)
        {
            try
            {
                // The edit window is opened before it is filled, so StgySettingWindow exists when
                // EditStrategy runs; iseditStgySetting marks the later save as
                // an edit.
                CreateStgySettingToolWindow(Constants.kSettings);

                TradeTigerClient.Reference.StgySettingWindow.EditStrategy(oStgyMaster);
                TradeTigerClient.Reference.iseditStgySetting = true;
                GlobalMethods.ManageWindowState(this, Constants.kSettings, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GetType().Name, Logger.Logger.GetCurrentMethod(), ex);
            }
        }
    }
}
