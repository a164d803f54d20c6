/*
 * Menu handlers of the main window that act on the strategy market watch pane last focused by the
 * user, whose key is held in Constants.LastFocusedStgyMarketWatch. Each handler uses that key to
 * look up the pane's control in the shared DicStgyMarketWatchCollection, and some also use it to
 * find the docked tool window whose Name matches. The remove handlers clear rows and then enable
 * or disable the save menu from the grid's visible row count. The setting form copies the two
 * focused scrips into an item for the shared setting window. Exceptions in most handlers, and in
 * the helpers they call, are caught and written to the error log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Windows = System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
  
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Windows.Window
    {
        /// <summary>
        /// Renames the docked window of the last focused strategy watch after its display name.
        /// This happens only when the key is not empty, the display name is not null or empty, and
        /// a tool window with that key as its Name exists; otherwise the window keeps its caption.
        /// </summary>
        private void ActivateSelectedStgyMarketWatch()
        {
            try
            {
                if (Constants.LastFocusedStgyMarketWatch != string.Empty)
                {
                    string strStgyDisplayName = TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].StrategyWatchDisplayName;
                    if (!string.IsNullOrEmpty(strStgyDisplayName))
                    {
                        // The key of the watch control doubles as the tool window's Name, which is
                        // how the window for a collection entry is found.
                        ToolWindow toolStgyMarketWatchWindow = dockSiteMain.ToolWindows.FirstOrDefault(ToolwindowGUID => ToolwindowGUID.Name == Constants.LastFocusedStgyMarketWatch);
                        if (toolStgyMarketWatchWindow != null)
                        {
                            // GetFileNameWithoutExtension drops any folder and extension, so a
                            // display name of "lists\Pairs.stg" shows as "Pairs"; caption and
                            // title get the same text.
                            toolStgyMarketWatchWindow.Caption = Path.GetFileNameWithoutExtension(strStgyDisplayName);
                            toolStgyMarketWatchWindow.Title = Path.GetFileNameWithoutExtension(strStgyDisplayName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the current method's name and not rethrown, so a failed
                // rename leaves the window as it was.
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }
        #region Strategy monitor

        /// <summary>
        /// Does the same as mnuItemLoadStgyScripList_Click.
        /// </summary>
        private void LoadStgyScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateAndAddToolWindow_LoadStrategyMarketWatchScrip();
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Unlike the remove-all handlers, this asks for no confirmation and calls ClearDataGrid
        /// rather than Clear; nothing happens when no strategy watch has had focus.
        /// </summary>
        private void MnuitmRemovestgyScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.LastFocusedStgyMarketWatch != string.Empty)
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].ClearDataGrid();
                    // The save menu follows the rows left after clearing: zero visible rows
                    // disables it, and one or more enables it.
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].gridControl.VisibleRowCount == 0)
                    {
                        EnableSaveToMenu(false);
                    }
                    else
                    {
                        EnableSaveToMenu(true);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Asks for confirmation only when the focused grid has visible rows; an empty key or an
        /// empty grid leaves everything, the save menu included, untouched.
        /// </summary>
        private void RemoveAllStgyScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {                
                if (Constants.LastFocusedStgyMarketWatch != string.Empty)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].gridControl.VisibleRowCount != 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Delete_All_the_Combinations", Constants.TT_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                        // Any answer other than Yes returns before Clear, so the rows and the save
                        // menu stay as they were.
                        if (result != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            return;
                        }
                        TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].Clear();
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].gridControl.VisibleRowCount == 0)
                        {
                            EnableSaveToMenu(false);
                        }
                        else
                        {
                            EnableSaveToMenu(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Opens the strategy monitor window through ShowSheruAmiScripMonitor.
        /// </summary>
        private void mnuItemstgyMonitor_Click(object sender, RoutedEventArgs e)
        {
            ShowSheruAmiScripMonitor();
        }

        private void mnuItemStrategySetting_Click(object sender, RoutedEventArgs e)
        {
            CreateStrategySettingForm();
        }

        /// <summary>
        /// Builds a StgyMarketWatchItem from the pair of scrips focused in the last focused
        /// strategy watch and loads it into the shared StgySettingWindow.
        /// </summary>
        private void CreateStrategySettingForm()
        {
            try
            {
                Pelralix.TradeTiger.StrategyMarketWatch.StrategyMarketWatchControl.dualScrip scrips = TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].GetFocusedTwoScrips();
                // A null first scrip code means no pair is focused, and then no setting window is
                // opened or filled.
                if (scrips.ScripCode1 != null)
                {
                    this.CreateStgySettingToolWindow(Constants.kSettings);
                    StgyMarketWatchItem stgyMktItem = new StgyMarketWatchItem();

                    stgyMktItem.ScripCode1 = scrips.ScripCode1;
                    stgyMktItem.ScripCode2 = scrips.ScripCode2;
                    // The null-conditional gives a null scrip name when the scrip master lookup
                    // for the exchange and code returns null, instead of throwing.
                    stgyMktItem.ScripName1 = Utility.GetScripMasterBySecurity(scrips.Exchange1, scrips.ScripCode1)?.ScripName;
                    stgyMktItem.Price1ratio = scrips.Ratio1;
                    stgyMktItem.Exchange1 = scrips.Exchange1;
                    // The short exchange names are the legs' exchanges, as the strategy monitor
                    // fills them.
                    stgyMktItem.ExchangeShortName1 = scrips.Exchange1;
                    stgyMktItem.ScripName2 = Utility.GetScripMasterBySecurity(scrips.Exchange2, scrips.ScripCode2)?.ScripName;
                    stgyMktItem.Price2ratio = scrips.Ratio2;
                    stgyMktItem.Exchange2 = scrips.Exchange2;
                    // The pair's IsPriceDiff flag becomes the item's ApplyPr2diff setting; the
                    // legs' series go into Instrument1 and Instrument2.
                    stgyMktItem.ApplyPr2diff = scrips.IsPriceDiff;
                    stgyMktItem.ExchangeShortName2 = scrips.Exchange2;
                    stgyMktItem.Instrument1 = scrips.Series1;
                    stgyMktItem.Instrument2 = scrips.Series2;

                    // LoadScrip starts the form's strategy object, which getvalue then fills
                    // from the item.
                    TradeTigerClient.Reference.StgySettingWindow.LoadScrip("SHERUAMI", TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster);
                    TradeTigerClient.Reference.StgySettingWindow.getvalue(stgyMktItem);
                    CreateStgySettingToolWindow(Constants.kSettings);
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Opens the tool window for adding strategy scrips, keyed by Constants.kAddStrategyScrip.
        /// </summary>
        private void CreateStrategyCombinationForm()
        {
            try
            {
                this.CreateStgyAddScripToolWindow(Constants.kAddStrategyScrip);

                CreateStgyAddScripToolWindow(Constants.kAddStrategyScrip);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Gets the strategy monitor tool window, keyed by the StrategyMonitor module name, and
        /// labels it "Scrip_Monitor" in both caption and title.
        /// </summary>
        private void ShowSheruAmiScripMonitor()
        {
            try
            {
                ToolWindow tWndRef = CreateStrategyMonitorToolWindow(Constants.TTModules.StrategyMonitor.ToString());
                tWndRef.Caption = "Scrip_Monitor";
                tWndRef.Title = "Scrip_Monitor";
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Sends the pair focused in the last focused strategy watch to InvokeStgyMarketDepth.
        /// </summary>
        private void mnuItemViewMarketDepthStgy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The control is kept in the stgymktWatchControl field, so other code of the
                // window that reads that field sees this pane afterwards.
                stgymktWatchControl = TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch];
                Pelralix.TradeTiger.StrategyMarketWatch.StrategyMarketWatchControl.dualScrip scrips = stgymktWatchControl.GetFocusedTwoScrips();
                TradeTigerClient.Reference.InvokeStgyMarketDepth(scrips);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }



        /// <summary>
        /// Does the same as LoadStgyScrip_Click.
        /// </summary>
        private void mnuItemLoadStgyScripList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateAndAddToolWindow_LoadStrategyMarketWatchScrip();
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }
        /// <summary>
        /// Remove combinations
        /// </summary>
        private void mnuItemRemoveCombs_Click(object sender, RoutedEventArgs e)
        {
            // Behaves like RemoveAllStgyScrip_Click, except that the key is used without first
            // checking it for an empty string.
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].gridControl.VisibleRowCount != 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Delete_All_the_Combinations", Constants.TT_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                    // Only a Yes answer goes on to Clear the focused watch.
                    if (result != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        return;
                    }
                    TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].Clear();
                    // After Clear, a grid with no visible rows disables the save menu, and any
                    // remaining rows enable it.
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].gridControl.VisibleRowCount == 0)
                    {
                        EnableSaveToMenu(false);
                    }
                    else
                    {
                        EnableSaveToMenu(true);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Removes without confirmation through ClearDataGrid, and only when the focused grid has
        /// visible rows; with none, the save menu is left as it is.
        /// </summary>
        private void mnuItemRemoveComb_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].gridControl.VisibleRowCount != 0)
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].ClearDataGrid();
                    // The save menu is set from the row count read after ClearDataGrid returns.
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].gridControl.VisibleRowCount == 0)
                    {
                        EnableSaveToMenu(false);
                    }
                    else
                    {
                        EnableSaveToMenu(true);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Opens the add-combination form through CreateStrategyCombinationForm.
        /// </summary>
        private void mnuItemAddComb_Click(object sender, RoutedEventArgs e)
        {
            CreateStrategyCombinationForm();
        }

        #endregion

        #region CTTM

        #endregion

    }
}
