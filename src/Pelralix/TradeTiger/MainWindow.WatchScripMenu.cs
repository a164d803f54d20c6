/*
 * Event handlers for the main window's market watch context menu and Tools menu. Most of them look
 * up the market watch control in DicMarketWatchCollection under Constants.LastFocusedMarketWatch,
 * act on that grid, and then call IsControlUIEnabled with whether any rows remain visible. The
 * flags in Constants decide the path taken: IsFocusNormalMarketWatch allows clearing, and
 * listForGMWData supplies the saved lists for a DMW window. Other windows (option calculator, bulk
 * order, research, trade calculator, trade journal) are opened through helpers and then brought
 * forward with GlobalMethods.ManageWindowState. Most handlers log any exception through
 * ErrorLogger and swallow it, so a failed click leaves the UI as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        #region Scrip Actions

        /// <summary>
        /// Clears the focused market watch once the user confirms, then refreshes the enabled state
        /// of the controls and the list box that names the existing market watches.
        /// </summary>
        private void mnuItemRemoveAllScrips_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MarketWatchControl selectedItemsMWindow = null;
                selectedItemsMWindow = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch);
                // The confirmation is asked only when the grid has visible rows; an empty grid
                // goes straight to disabling the controls.
                if (selectedItemsMWindow.gridControl.VisibleRowCount != 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult =
                    CustomMessageBox.CustomMessageBox.Show(LocalStrings.ValueById(143168), Constants.MessageBoxCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    if (msgResult != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        return;
                    }

                    // Rows are cleared only while a normal market watch has focus, so for other
                    // kinds the row count below is still nonzero and the controls stay enabled.
                    if (Constants.IsFocusNormalMarketWatch)
                    {
                        clearMarketWatch(selectedItemsMWindow);
                    }

                    if (selectedItemsMWindow.gridControl.VisibleRowCount == 0)
                    {
                        IsControlUIEnabled(false);
                    }
                    else
                    {
                        IsControlUIEnabled(true);
                    }
                }
                else
                {
                    IsControlUIEnabled(false);
                }
                // Runs on both the empty and the non-empty path, so the current row index is reset
                // even when nothing was cleared.
                selectedItemsMWindow.SetCurrentIndexRow(true);

                UpdateMwListBox(selectedItemsMWindow.lstExistingMWItems);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the option calculator and brings it forward. For three specific tokens it also
        /// opens the option pricing window, filled from the selected scrip.
        /// </summary>
        private void mnuItemOptionPricing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Tick currentScripDetail = null;
                // ContainsKey is checked first so that a missing market watch leaves
                // currentScripDetail null and falls through to the plain calculator branch.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    currentScripDetail = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).SelectedTick;
                }
                if (currentScripDetail != null)
                {
                    if (currentScripDetail.Token.Equals("9766") || currentScripDetail.Token.Equals("9771") || currentScripDetail.Token.Equals("9786"))
                    {
                        OptionCalcFunctionality();
                        bool isValid = GlobalMethods.ManageWindowState(this, LocalStrings.ValueById(46476), true);
                        // The pricing window opens only when one of four localized markers is
                        // found in Comment at an index greater than zero; otherwise only the
                        // calculator is shown.
                        if (currentScripDetail.Comment.IndexOf(LocalStrings.ValueById(134639)) > 0 || currentScripDetail.Comment.IndexOf(LocalStrings.ValueById(134648)) > 0
                            || currentScripDetail.Comment.IndexOf(LocalStrings.ValueById(134657)) > 0 || currentScripDetail.Comment.IndexOf(LocalStrings.ValueById(134666)) > 0)
                        {
                            DateTime expDate;
                            int activeDays;
                            // Comment is treated as slash-separated fields: index 1 holds the
                            // expiry text and index 3 the instrument type, so a comment with fewer
                            // than four fields throws here and is only logged.
                            string[] strArr = currentScripDetail.Comment.Split('/');
                            string expiry = strArr[1];
                            string instType = strArr[3];
                            expDate = new DateTime(1990, 01, 01);
                            // TimeSpan.Days drops the fraction, so an expiry 10.5 days ahead gives
                            // 10 and one 2.3 days past gives -2. A blank expiry field defaults to
                            // 1 day.
                            if (expiry.Trim().Length > 0)
                            {
                                expDate = DateTime.Parse(expiry);
                                TimeSpan dateResult = (TimeSpan)(expDate - DateTime.Now);
                                activeDays = dateResult.Days;
                            }
                            else
                                activeDays = 1;
                            string tokenBoth = "";
                            // For this token the price is widened to double and formatted through
                            // a composite format string. The other two tokens use a float format
                            // string, so the displayed precision depends on the token.
                            if (currentScripDetail.Token.Equals("9786"))
                            {
                                double value = Convert.ToDouble(currentScripDetail.LastTradePrice);
                                tokenBoth = string.Format(LocalStrings.ValueById(143263), value);
                            }
                            else
                            {
                                float lastTradePrice = currentScripDetail.LastTradePrice;

                                tokenBoth = lastTradePrice.ToString(LocalStrings.ValueById(27314));
                            }
                            // The price text, instrument type and day count are all passed as
                            // strings.
                            MainWindow.Reference.OpenOptionPricingWindow(TradeTigerClient.Reference, tokenBoth, instType, activeDays.ToString());
                        }
                    }
                    else
                    {
                        OptionCalcFunctionality();
                        bool isValid = GlobalMethods.ManageWindowState(this, LocalStrings.ValueById(46476), true);
                    }
                }
                else
                {
                    OptionCalcFunctionality();
                    bool isValid = GlobalMethods.ManageWindowState(this, LocalStrings.ValueById(46476), true);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        /// <summary>
        /// Loads a saved scrip list into the focused market watch. A DMW window picks a file from
        /// the global list dialog, while a CMW window, or no registered focused window, uses a file
        /// dialog on the scrip list folder.
        /// </summary>
        private void mnuItemLoadScripList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    if ((TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).DiffMWName.Equals("DMW")))
                    {
                        try
                        {
                            string returnFile = string.Empty;
                            // The selection dialog is shown only when saved list names exist, and
                            // a file is loaded only if the dialog returns true.
                            if (Constants.listForGMWData.Count > 0)
                            {
                                GlobalMwListWnd gmw = new GlobalMwListWnd();
                                gmw.Owner = this;
                                gmw.setData(Constants.listForGMWData);
                                var result = gmw.ShowDialog();
                                if (result == true)
                                {
                                    returnFile = gmw.FileName;
                                }
                            }
                            else
                            {
                                // With no saved lists, a warning is shown and the handler returns
                                // without loading anything.
                                if (Constants.listForGMWData.Count == 0)
                                {
                                    returnFile = string.Empty;
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult =
                                    CustomMessageBox.CustomMessageBox.Show(LocalStrings.ValueById(143284), LocalStrings.ValueById(143379), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                                    return;
                                }
                                else
                                {
                                    returnFile = Constants.listForGMWData[0];
                                }
                            }
                            // An empty name, whether from a cancelled dialog or no selection,
                            // skips the load.
                            if (!string.IsNullOrEmpty(returnFile))
                            {
                                MWLoadScripList(returnFile, "");
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLogger.Error(ex);
                        }
                    }
                    else if ((TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).DiffMWName.Equals("CMW")))
                    {
                        // Clears the submenu items before the dialog opens. This CMW branch
                        // repeats the steps of the branch used when no market watch is registered
                        // under the focused key.
                        contextMenu.mnuItemLoadScripList.Items.Clear();
                        string defaultPath = FoldersPath.Reference.ScripListFolderPath;
                        // The folder is created first so that the dialog's initial directory
                        // always exists.
                        if (!Directory.Exists(defaultPath))
                        {
                            DirectoryInfo dInfo = Directory.CreateDirectory(defaultPath);
                        }
                        System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                        ofd.InitialDirectory = defaultPath;
                        ofd.Filter = LocalStrings.ValueById(143418);
                        ofd.Title = LocalStrings.ValueById(143447);
                        // The WinForms dialog reports acceptance as DialogResult.OK. On acceptance
                        // the list loads and the controls are enabled without checking the row
                        // count.
                        if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string mwName = Path.GetFileNameWithoutExtension(ofd.FileName);
                            MWLoadScripList(ofd.FileName, "");
                            IsControlUIEnabled(true);
                        }
                        else//NOTE: Do not remove this.
                        {
                            // On cancel, the last focused market watch window is made active again
                            // through ManageWindowState.
                            bool focusedMWTabEnable = GlobalMethods.ManageWindowState(this, Constants.LastFocusedMarketWatch, true);
                        }
                    }
                }
                else
                {
                    // Reached when no market watch is registered under the last focused key. It
                    // uses the same file dialog flow as the CMW branch.
                    contextMenu.mnuItemLoadScripList.Items.Clear();
                    string defaultPath = FoldersPath.Reference.ScripListFolderPath;
                    if (!Directory.Exists(defaultPath))
                    {
                        DirectoryInfo dInfo = Directory.CreateDirectory(defaultPath);
                    }
                    System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                    ofd.InitialDirectory = defaultPath;
                    ofd.Filter = LocalStrings.ValueById(143418);
                    ofd.Title = LocalStrings.ValueById(143447);
                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string mwName = Path.GetFileNameWithoutExtension(ofd.FileName);
                        MWLoadScripList(ofd.FileName, "");
                        IsControlUIEnabled(true);
                    }
                    else//NOTE: Do not remove this.
                    {
                        bool focusedMWTabEnable = GlobalMethods.ManageWindowState(this, Constants.LastFocusedMarketWatch, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        #endregion Scrip Actions

        #region MW Actions

        /// <summary>
        /// Appends a blank row to the focused market watch and then updates the enabled state and
        /// current row to match the new row count.
        /// </summary>
        private void mnuItemAddBlankRow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MarketWatchControl mwC = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch);
                addScripBlankRow(mwC);
                if (mwC.gridControl.VisibleRowCount == 0)
                {
                    IsControlUIEnabled(false);
                }
                else
                {
                    IsControlUIEnabled(true);
                }
                mwC.SetCurrentIndexRow(true);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the advance bulk order window with the focused market watch's items, but only for
        /// users that pass IsCTIorIWINUser.
        /// </summary>
        private void mnuItemAddBulkOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsCTIorIWINUser(TradeTigerClient.Reference))
                {
                    return;
                }

                List<MarketWatchItem> list = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).GetMarketWatchItemList();

                // Runs before the item count is checked, so it happens even when the warning is
                // shown instead of the bulk order window.
                MethodListForOldUI(this, LocalStrings.ValueById(24822), "");

                // A null or empty item list shows a warning instead of opening the window.
                if (list != null && list.Count > 0)
                {
                    OpenBulkOrderWindow(TradeTigerClient.Reference.AdvanceBulkOrderWindow, list);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult =
                    CustomMessageBox.CustomMessageBox.Show(LocalStrings.ValueById(143610), Constants.MessageBoxCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        #endregion

        #region Research
        /// <summary>
        /// Opens the research window with both extra arguments null. This handler has no try block,
        /// so exceptions are not logged here.
        /// </summary>
        private void mnuItemAddScrip_Click(object sender, RoutedEventArgs e)
        {
            OpenResearchWindow(this, null, null);
        }

        private void mnuItemAddScheme_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same localized name serves as both the window name and the title, and the
                // same name is then used to bring that window forward.
                ModuleCommunicationHelper.ShowOrCreateMFMarketWatchWithName(this, LocalStrings.ValueById(86221), LocalStrings.ValueById(86221), true);
                bool isValid = GlobalMethods.ManageWindowState(this, LocalStrings.ValueById(86221), true);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }
        #endregion

        #region Trade Calculator & Trade Journals
        private void ToolsTradeCalculator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tool window is created first so that ManageWindowState can find it by the
                // same localized name.
                CreateTradeCalculatorToolWindow(LocalStrings.ValueById(24791));
                bool isValid = GlobalMethods.ManageWindowState(this, LocalStrings.ValueById(24791), true);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the trade journal window and then creates it for the client. As with the research
        /// handler, there is no try block around these calls.
        /// </summary>
        private void ToolsTradeJournal_Click(object sender, RoutedEventArgs e)
        {
            OpenTradeJournalWindow();
            CreateTradeJournalWindow(TradeTigerClient.Reference);
        }
        #endregion

    }
}
