using System;
using System.Collections.Generic;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Themes;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using System.Windows.Threading;
using System.Windows.Controls;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.MFOrder;
using System.Data;
using Pelralix.TradeTiger.RelativeStrength;
using System.Linq;
using System.IO;
using System.Diagnostics;
using ActiproSoftware.Windows;
using System.Resources;
using Microsoft.Web.WebView2.WinForms;
using System.Text;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Research;
using System.ServiceModel.Channels;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : System.Windows.Window
    {
        #region Commodity Button
        public void RemoveLayoutForCommoditySeparation(string str)
        {
            try
            {                
                // A missing layout file is a silent no-op, so this can be called for layouts that
                // were never saved.
                if (!File.Exists(XmlLayoutFilePath + @"\" + str))
                {
                    return;
                }
                File.Delete(XmlLayoutFilePath + @"\" + str);
                Directory.Delete(XmlLayoutFilePath + @"\" + Path.GetFileNameWithoutExtension(str), true);
                Mode_Button.Items.Clear();
                LoadLayoutMenu();
                Mode_Button.Label = AppResourceLoader.GetString(ResourceConstants.CMDLITEMODE);
            }
            catch (Exception ex)
            {
                Constants.Logger.Error(ex.ToString());
            }
        }
        #endregion
        #region StopAndResumeReport
        private bool StopAndResumeReport(bool isReportsWindowExist, string key)
        {
            try
            {
                if (dockSiteMain.ToolWindows.Contains(key))
                {
                    // The pane is dropped when the window-exists state and IsNewReport disagree,
                    // so it is rebuilt under the current report type. isFlagResetForCreateLayout
                    // records that the layout must be recreated.
                    if ((isReportsWindowExist && !Constants.IsNewReport) || (!isReportsWindowExist && Constants.IsNewReport))
                    {
                        ToolWindow toolWindow = dockSiteMain.ToolWindows[key];
                        bool lResult = dockSiteMain.ToolWindows.Remove(toolWindow);
                        isFlagResetForCreateLayout = true;
                        return false;
                    }
                    // For a sales broker without advance orders, a pane is also dropped whenever
                    // selected scrip details exist. This case does not set the layout reset flag.
                    if (Trader.Reference.AuthenticatedUserType == Constants.User.SALES_BROKER)
                    {
                        if (!Trader.Reference.CurrentSettings.IsAdvanceOrderEnabled)
                        {
                            if (Trader.Reference.DicSelectedScripDetails.IsNotNullorEmpty())
                            {
                                ToolWindow toolWindow = dockSiteMain.ToolWindows[key];
                                bool lResult = dockSiteMain.ToolWindows.Remove(toolWindow);
                                return false;
                            }
                        }
                    }
                }

                // True means the existing pane can stay; false means it was removed. An exception
                // clears the reset flag and also returns true.
                return true;
            }
            catch (Exception ex)
            {
                isFlagResetForCreateLayout = false;
                Constants.Logger.Error("Exception \n" + ex.Message + "\n " + ex.TargetSite);
                return true;
            }
        }

        private bool StopAndResumeSeparateReport(bool isReportsWindowExist, string key)
        {
            try
            {
                if (dockSiteMain.ToolWindows.Contains(key))
                {
                    // Same rule as StopAndResumeReport, but compared against the
                    // ShowSeparateReportsWnd setting.
                    if (isReportsWindowExist != Trader.Reference.CurrentSettings.ShowSeparateReportsWnd)
                    {
                        ToolWindow toolWindow = dockSiteMain.ToolWindows[key];
                        bool lResult = dockSiteMain.ToolWindows.Remove(toolWindow);
                        isFlagResetForCreateLayout = true;
                        return false;
                    }
                    if (Trader.Reference.AuthenticatedUserType == Constants.User.SALES_BROKER)
                    {
                        if (!Trader.Reference.CurrentSettings.IsAdvanceOrderEnabled)
                        {
                            if (Trader.Reference.DicSelectedScripDetails.IsNotNullorEmpty())
                            {
                                ToolWindow toolWindow = dockSiteMain.ToolWindows[key];
                                bool lResult = dockSiteMain.ToolWindows.Remove(toolWindow);
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                isFlagResetForCreateLayout = false;
                Constants.Logger.Error("Exception \n" + ex.Message + "\n " + ex.TargetSite);
                return true;
            }
        }
        #endregion
        #region SaveMWLayoutAndRefreshMW
        /// <summary>
        /// Returns false when the refresh should stop (the user cancelled, or a cloud list was
        /// saved and must be reloaded first). Returns true when every list has been handled,
        /// including after a logged exception.
        /// </summary>
        private bool SaveMWLayoutAndRefreshMW()
        {
            // Iterates over a copy because Save and the close paths below may change
            // DicMarketWatchCollection while the loop runs; each key is checked again against the
            // live dictionary before use.
            Dictionary<string, Pelralix.TradeTiger.MarketWatch.MarketWatchControl> tempDicMarketWatchCollection = new Dictionary<string, Pelralix.TradeTiger.MarketWatch.MarketWatchControl>(Trader.Reference.DicMarketWatchCollection);
            try
            {
                foreach (KeyValuePair<string, Pelralix.TradeTiger.MarketWatch.MarketWatchControl> marketWatchControlPair in tempDicMarketWatchCollection)
                {
                    // Brings each watch pane to the front before any prompt, so the user can see
                    // which list the question is about. An indexer miss here throws, and the catch
                    // then ends the loop with true.
                    dockSiteMain.ToolWindows[marketWatchControlPair.Key].Activate(true);

                    // Keys have the form "<kind>_<suffix>"; only the part before the first
                    // underscore picks the branch. Keys of any other kind are left alone.
                    string[] key = marketWatchControlPair.Key.Split(new char[] { '_' });
                    if (key[0] == Constants.MarketWatch)
                    {
                        if (Trader.Reference.DicMarketWatchCollection.ContainsKey(marketWatchControlPair.Key))
                        {
                            MarketWatchControl mwc = Trader.Reference.DicMarketWatchCollection[marketWatchControlPair.Key];
                            // DiffMWName has to match the key prefix; a mismatch only clears
                            // isLoaded, with no prompt.
                            if (mwc.DiffMWName == Constants.MarketWatch)
                            {
                                if (mwc.isCloud)
                                {
                                    // An empty cloud list falls through to the offline check
                                    // without a prompt.
                                    if (mwc.marketWatchItems.Count > 0)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxShow = CustomMessageBox.CustomMessageBox.Show(AppResourceLoader.GetString(ResourceConstants.MW) + " - " + mwc.Caption + AppResourceLoader.GetString(ResourceConstants.MSG_IsCloud),
                                   AppResourceLoader.GetString(ResourceConstants.MSG_ConfirmSaveMarketWatch), CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel,
CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        if (messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                        {
                                            mwc.Save(this, mwc, null);
                                            // After a Yes, the refresh continues only if the save
                                            // cleared both cloudLimitForCMW and isCloud; otherwise
                                            // the key is marked editable and the refresh stops.
                                            if (!mwc.cloudLimitForCMW && !mwc.isCloud)
                                                continue;
                                            else
                                            {
                                                if (!LstEditableMktWatch.Contains(marketWatchControlPair.Key))
                                                {
                                                    LstEditableMktWatch.Add(marketWatchControlPair.Key);
                                                }
                                                return false;
                                            }
                                        }
                                        else if (messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                                        {
                                            // No throws away the edits: the list is marked as not
                                            // loaded and unmodified, and is recorded once in
                                            // LstEditableMktWatch so RestoreMktWatchChangesFlags
                                            // can set its flag again later.
                                            mwc.isLoaded = false;
                                            mwc.IsModified = false;
                                            if (LstEditableMktWatch.Contains(marketWatchControlPair.Key))
                                                continue;
                                            LstEditableMktWatch.Add(marketWatchControlPair.Key);
                                            continue; ;
                                        }
                                        else if (messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel || messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                                        {
                                            return false;
                                        }
                                        // Reached only by an answer other than Yes, No, Cancel or
                                        // None; the list is skipped unchanged.
                                        continue;
                                    }
                                }
                                // Offline lists with items are saved without asking and keep
                                // isLoaded.
                                if (mwc.isOfflineSaved)
                                {
                                    if (mwc.marketWatchItems.Count > 0)
                                    {
                                        mwc.Save(this, mwc, null);
                                        continue;
                                    }
                                }
                                mwc.isLoaded = false;//new line where for marketwatch dictionary needs to clear. 
                            }
                            else
                            {
                                mwc.isLoaded = false;//new line where for marketwatch dictionary needs to clear. 
                            }
                        }
                    }
                    else if (key[0] == Constants.DepthAnalysis)
                    {
                        if (Trader.Reference.DicMarketWatchCollection.ContainsKey(marketWatchControlPair.Key))
                        {
                            MarketWatchControl mwc = Trader.Reference.DicMarketWatchCollection[marketWatchControlPair.Key];
                            if (mwc.DiffMWName == Constants.DepthAnalysis)
                            {
                                if (mwc.isCloud)
                                {
                                    if (mwc.marketWatchItems.Count > 0)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxShow;
                                        // The prompt text differs depending on
                                        // isMarketWatchEmptyy, but the buttons and the handling of
                                        // the answer are the same.
                                        if (mwc.isMarketWatchEmptyy())
                                        {
                                            messageBoxShow = CustomMessageBox.CustomMessageBox.Show(AppResourceLoader.GetString(ResourceConstants.DA) + AppResourceLoader.GetString(ResourceConstants.MSG_IsCloud),
                                   AppResourceLoader.GetString(ResourceConstants.MSG_ConfirmSaveDerivative), CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel,
   CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        }
                                        else
                                        {
                                            messageBoxShow = CustomMessageBox.CustomMessageBox.Show(AppResourceLoader.GetString(ResourceConstants.A_DA) + AppResourceLoader.GetString(ResourceConstants.MSG_IsCloud),
                                   AppResourceLoader.GetString(ResourceConstants.MSG_ConfirmSaveDerivative), CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel,
   CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        }
                                        
                                        if (messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                        {
                                            // Without a grid the general Save overload is used;
                                            // with one the grid is saved as well.
                                            if (mwc.gridControl == null)
                                            {
                                                mwc.Save(this, mwc, null);
                                            }
                                            else
                                            {
                                                mwc.Save(mwc, mwc.gridControl);
                                            }
                                            // Unlike the market watch branch, only isCloud is
                                            // checked after saving here.
                                            if (!mwc.isCloud)
                                                continue;
                                            if (!LstEditableMktWatch.Contains(marketWatchControlPair.Key))
                                            {
                                                LstEditableMktWatch.Add(marketWatchControlPair.Key);
                                            }
                                            return false;
                                        }
                                        else if (messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                                        {
                                            if (!LstEditableMktWatch.Contains(marketWatchControlPair.Key))
                                                LstEditableMktWatch.Add(marketWatchControlPair.Key);
                                            mwc.IsModified = false;// set to no modified 
                                            mwc.isLoaded = false;
                                            // With a grid, the current filters are still stored on
                                            // close even though the user chose not to save.
                                            if (mwc.gridControl == null)
                                                continue;
                                            else
                                                mwc.ClosingtSaveFilters(mwc.gridControl);
                                            continue;
                                        }
                                        else if (messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel || messageBoxShow == CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                                        {
                                            return false;
                                        }
                                        continue;
                                    }
                                }
                                if (mwc.marketWatchItems.Count > 0)
                                {
                                    if (mwc.isOfflineSaved || mwc.isOfflineData)
                                    {
                                        if (mwc.gridControl == null)
                                        {
                                            if (!Directory.Exists(FoldersPath.Reference.MarketWatchLayoutsPath))
                                            {
                                                DirectoryInfo tempDirectory = Directory.CreateDirectory(FoldersPath.Reference.MarketWatchLayoutsPath);
                                            }
                                            if (!Directory.Exists(FoldersPath.Reference.DADefaultTemplatePath))
                                            { 
                                                DirectoryInfo tempDirectory = Directory.CreateDirectory(FoldersPath.Reference.DADefaultTemplatePath);
                                            }
                                            // The template path is DADefaultTemplatePath + Caption
                                            // + "\Default" + Template. Only the two parent folders
                                            // are created, so a missing Caption subfolder makes
                                            // File.Open throw. That exception is caught below and
                                            // ends the loop.
                                            string customTemplatePath = FoldersPath.Reference.DADefaultTemplatePath + mwc.Caption + @"\" + ("Default" + FoldersPath.Reference.Template);
                                            // The stream creates an empty file with the Template
                                            // extension and keeps it open. The grid layout itself
                                            // is written to a sibling file that has the cxgrid
                                            // extension instead.
                                            using (Stream stream = File.Open(customTemplatePath, FileMode.Create))
                                            {
                                                customTemplatePath = Path.ChangeExtension(customTemplatePath, FoldersPath.Reference.cxgrid);
                                                // Reads the gridControl field, the grid that was
                                                // checked for null above.
                                                mwc.gridControl.SaveLayoutToXml(customTemplatePath);
                                            }
                                        }
                                        else
                                        {
                                            mwc.ClosingtSaveFilters(mwc.gridControl);
                                        }
                                        continue;
                                    }
                                }

                                mwc.isLoaded = false;//new line where for marketwatch dictionary needs to clear.
                            }
                            else
                            {
                                mwc.isLoaded = false;//new line where for marketwatch dictionary needs to clear.
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Constants.Logger.Error(ex.ToString());
            }

            return true;
        }
        #endregion
        #region SaveTemplates

        public void RestoreMktWatchChangesFlags(bool isEditable)
        {
            try
            {
                // Only keys still present in the collection get the flag; the list is cleared
                // either way, so each restore runs once per batch.
                for (int i = 0; i < LstEditableMktWatch.Count; i++)
                {
                    if (Trader.Reference.DicMarketWatchCollection.ContainsKey(LstEditableMktWatch[i]))
                    {
                        Trader.Reference.DicMarketWatchCollection[LstEditableMktWatch[i]].IsModified = isEditable;
                    }
                }
                LstEditableMktWatch.Clear();
            }
            catch (Exception ex)
            {
                Constants.Logger.Error(ex);
            }
        }
        #endregion
    }
}
