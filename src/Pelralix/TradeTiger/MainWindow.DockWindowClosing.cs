/*
 * Handles the dock manager's closing event for tool windows by deciding whether to save a market
 * watch or advanced market watch and whether to cancel the close. The part of the window name
 * before the first underscore picks the branch. Each branch then looks up a MarketWatchControl in
 * the shared DicMarketWatchCollection by the full window name. Depending on isStarter, isDiff and
 * the item count, it asks the user, saves without asking, or marks the watch as not loaded. The
 * advanced branch also checks ReferenceStore tab records to choose between a new save, an
 * overwrite and a cloud-file update, and a maximise or restore in progress can override every
 * earlier choice.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// It will be the Application's main window. It contains the Ribbon UI of application.
    /// </summary>   
    public partial class MainWindow : Window
    {
        #region Private Methods

        #region DockManager Methods
        private void dockManager_WindowClosing(object sender, DockingWindowEventArgs e)
        {
            try
            {
                // Only ToolWindow instances are handled; any other docking window closes
                // untouched, and IsFloatingWindowClosing is not updated for it.
                ToolWindow window = e.DockingWindow as ToolWindow;
                if (window == null)
                    return;

                // Split always returns at least one element, so indexing [0] cannot throw: a name
                // such as X_2 yields X, and a name with no underscore yields the whole name.
                string controlName = window.Name.Split('_')[0];
                if (controlName == Constants.StringConstants.Mw)
                {
                    // While isSaveOnLoggoff is set, this branch saves nothing and changes nothing;
                    // only the maximise check and the floating flag below still run.
                    if (!TradeTigerClient.Reference.isSaveOnLoggoff)
                    {
                        if (!TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(window.Name))
                        {
                            if (window.Name.Contains(Constants.StringConstants.Mw))//To Check if market watch was not loaded and it was floated, save as starter.
                            {
                                string key = null;
                                // Searches for the entry whose DiffMWName equals this window's
                                // name; if none matches, key stays null and is passed to
                                // SaveMWAsStarter as null.
                                foreach (KeyValuePair<string, MarketWatchControl> mktcollection in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection)
                                {
                                    if (mktcollection.Value.DiffMWName == window.Name)
                                    {
                                        key = mktcollection.Key;
                                        break;
                                    }
                                }
                                SaveMWAsStarter(window, key);
                            }
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(window.Name))
                        {
                            var value = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[window.Name];
                            // Only entries whose DiffMWName equals the Mw constant can prompt or
                            // save; any other entry is just marked not loaded and the close goes
                            // ahead.
                            if (value.DiffMWName == Constants.StringConstants.Mw)
                            {
                                if (value.isStarter && value.marketWatchItems.Count > 0)
                                {
                                    var result =
                                        Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show("Do you want to save Market Watch \"" + value.Caption + "\" to local machine ?", "Save Market Watch?");
                                    if (result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        SaveMarketWatch(this, value, null);
                                        // After a Yes, the window stays open if either flag is
                                        // set, as read after SaveMarketWatch has run.
                                        if (value.cloudLimitForCMW || value.isStarter)
                                            e.Cancel = true;
                                    }
                                    else if (result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                                        value.isLoaded = false;
                                    else if (result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel || result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                                    {
                                        // Cancel, or a dismissed box, keeps the window open only
                                        // while TradeTigerClient.Reference.isCancel is set; otherwise
                                        // the close proceeds.
                                        if (!TradeTigerClient.Reference.isCancel)
                                            e.Cancel = false;
                                        else
                                            e.Cancel = true;
                                    }
                                }
                                else if (value.isDiff && value.marketWatchItems.Count > 0)
                                {
                                    // A changed, non-starter watch with items is saved without a
                                    // prompt, and the window is then allowed to close.
                                    SaveMarketWatch(this, value, null);
                                }
                                else
                                    value.isLoaded = false;
                            }
                            else
                                value.isLoaded = false;
                        }
                    }
                }
                else if (controlName == Constants.StringConstants.AdMw)
                {
                    if (!TradeTigerClient.Reference.isSaveOnLoggoff)
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(window.Name))
                        {
                            var value = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[window.Name];
                            if (value.DiffMWName == Constants.StringConstants.AdMw)
                            {
                                if (value.isStarter && value.marketWatchItems.Count > 0)
                                {
                                    // Creates a tab record for this window when ReferenceStore has
                                    // none, before the prompt reads that record's Caption.
                                    if (ReferenceStore.AddMwTab(window) == null)
                                        Utilities.Utilities.addNewAdMWTab(window, window.Title);

                                    // The prompt text depends on cloudLimitForAMw; only the first
                                    // call passes YesNoCancel, so the second uses the message
                                    // box's default buttons.
                                    var result = value.cloudLimitForAMw ? Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show("Would you like to save the Advanced Market Watch to local machine or cannot be saved more in local", "TradeTiger", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel) : Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show("You have already saved a maximum of 2 Market Watch in Cloud" + "\r\n" + "You can overwrite the existing file - " + ReferenceStore.AddMwTab(window)?.Caption + " by Saving.", "TradeTiger");

                                    if (result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        // With no stored tab record the watch is saved through the
                                        // three-argument overload; otherwise the two-argument
                                        // overload receives the stored record alongside the watch.
                                        if (ReferenceStore.AddMwTab(value) == null)
                                            SaveAdMarketWatch(this, value, null);
                                        else
                                            SaveAdMarketWatch(value, ReferenceStore.AddMwTab(value));
                                        // A starter watch keeps its window open after saving on
                                        // Yes.
                                        if (value.isStarter)
                                            e.Cancel = true;
                                    }
                                    else if (result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                                    {
                                        // On No the watch is marked not loaded, and if a tab
                                        // record exists the cloud file is still updated through
                                        // UpdateLoginCloudAdFile.
                                        value.isLoaded = false;
                                        if (ReferenceStore.AddMwTab(value) != null)
                                            UpdateLoginCloudAdFile(value, ReferenceStore.AddMwTab(value));
                                    }
                                    else if (result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel || result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                                    {
                                        // Follows the same isCancel rule as the Market Watch
                                        // branch.
                                        if (!TradeTigerClient.Reference.isCancel)
                                            e.Cancel = false;
                                        else
                                            e.Cancel = true;
                                    }
                                }
                                else if ((value.isStarter || value.isDiff) && value.marketWatchItems.Count > 0)
                                {
                                    // The starter-with-items case was already taken above, so when
                                    // items exist this branch is reached only with isStarter
                                    // false, which means it runs for isDiff watches.
                                    if (ReferenceStore.AddMwTab(value) != null)
                                    {
                                        UpdateLoginCloudAdFile(value, ReferenceStore.AddMwTab(value));
                                    }
                                    else
                                    {
                                        // Both folders are created first because File.Open with
                                        // FileMode.Create fails when the folder does not exist.
                                        if (!Directory.Exists(FoldersPath.Reference.ApplicationDataPath)) Directory.CreateDirectory(FoldersPath.Reference.ApplicationDataPath);

                                        if (!Directory.Exists(FoldersPath.Reference.localDataPath)) Directory.CreateDirectory(FoldersPath.Reference.localDataPath);

                                        // The path is built by plain concatenation, so
                                        // localDataPath must end with a directory separator for
                                        // the file to land inside that folder.
                                        string strOrderExportFileName = FoldersPath.Reference.localDataPath + value.Caption + "_CloudMarketWatch";
                                        using (var stream = File.Open(strOrderExportFileName, FileMode.Create))
                                        {
                                            strOrderExportFileName = Path.ChangeExtension(strOrderExportFileName, ".frmmw");
                                            QuickMktWatch.ExportGridToXLSX(value.gridControl, strOrderExportFileName);
                                        }
                                    }
                                }
                                else
                                    value.isLoaded = false;
                            }
                            else
                                value.isLoaded = false;
                        }
                    }
                }
                // Runs after both branches and cancels the close whenever a maximise or restore is
                // in progress, overriding an earlier No or an uncancelled Cancel; the logged value
                // is the control-name prefix.
                if (IsMaximisedOrRestore)
                {
                    Logger.Logger.Log("MainWindow.cs [dockManager_WindowClosing]", "" + controlName, "");
                    e.Cancel = true;
                }

                // Records whether the closing window was floating. It is set even when the close
                // has just been cancelled, but only for tool windows, because of the early return
                // above.
                IsFloatingWindowClosing = (e.DockingWindow.State == DockingWindowState.Floating);
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so e.Cancel keeps whatever value it held
                // when the exception was thrown, and IsFloatingWindowClosing is left unchanged if
                // the failure came before it was set.
                ExceptionUtility.LogError(ex);
            }
        }

        #endregion

        #endregion
    }
}
