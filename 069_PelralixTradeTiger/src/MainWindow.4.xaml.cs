using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Global.UAT;
using System.Windows.Threading;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Window Closing

        /// <summary>
        /// Handles the Window_Closing event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Defaults to Yes so that when no confirmation is required the exit path runs without
            // showing a dialog.
            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes;
            try
            {
                if (Constants.IsConfirmationRequired)
                {
                    // Only this dialog can turn the result into No; a No answer cancels the close
                    // further down.
                    messageBoxResult = CustomMessageBox.CustomMessageBox.Show(ResourceMessage.ExitMsg, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question);
                }
                if (messageBoxResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    // Set before any teardown so that connection handlers running during shutdown
                    // can tell this disconnection is intended.
                    Constants.IsValidDisconnection = true;
                    try
                    {
                        // Usage data is logged only for a session that was established; a
                        // SessionID of zero or less skips it.
                        if (Constants.SessionID > 0)
                        {
                            UATDataLog logData = CreateLogForUAT();
                            // The size dictionary is attached just before logging, so the entry
                            // carries the values as they stand at exit.
                            logData.dicData = DataLog.dicSize;
                            LogDataForUAT(logData);
                            UATDataLog.Reference.LogUATData();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while logging usage data is written to the log and does not
                        // stop the exit.
                        Logger.Logger.Reference.LogException(ex.StackTrace + ex.Message);
                    }
                    finally 
                    {
                        // This repeats the outer finally's check on the result and canExit; gy is
                        // released only when the process is going to exit.
                        if (messageBoxResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes
                            && canExit)
                        {
                            gy = null;
                        }
                    }

                    // Makes this window the main window and ties shutdown to its closing, so the
                    // application ends when this window closes.
                    Application.Current.MainWindow = this;
                    Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
                    // Set before the heartbeat is stopped and the process exits, so native code
                    // sees that termination is allowed.
                    NativeGMethods.canTerminate = true;

                    // The login setting is saved and the timer window closed only for an
                    // auto-login session.
                    if (Constants.IsAutoLoggedIn)
                    {
                        SetLoginSetting();

                        this.CloseCustomWindow("TimerWindow", null);
                    }
                    try
                    {
                        try
                        {
                            // Intermediary object data is cleared only for the Intermediary
                            // terminal; trade memory is cleared for every terminal.
                            if (Constants.MyUser == Constants.User.Intermediary)
                            {
                                IntermediaryData.Reference.ClearObject();
                                IntermediaryData.Reference.ClearIntermediaryObjectData();
                            }

                            IntermediaryData.Reference.ClearTradeMemory();
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Reference.LogException(ex.StackTrace + ex.Message);
                        }
                        // Feed and list teardown has its own catch, so a failure here still lets
                        // the settings and layout below be saved.
                        try
                        {
                            // The feed thread is told to stop before the lists it fills are
                            // cleared.
                            SubscriptionManager.Reference.StopHTFeedThread = true;
                            tabAdditional.Items.Clear();
                            EN.Items.Clear();
                            FN.Items.Clear();
                            SN.Items.Clear();
                            TN.Items.Clear();
                            HO.Items.Clear();
                            IO.Items.Clear();
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Reference.LogException(ex.StackTrace + ex.Message);
                        }

                        // The result is not checked; the reports, market watch, system config and
                        // layout are saved whether or not this succeeds.
                        bool result = UserSettingManager.CreateAllConfigFiles(Constants.CurrentUser.CustomerID);

                        SendReports.OrderReports.Reference.SaveSendReport();
                        RefreshMarketWatch.Reference.SaveMarketWatch();
                        SystemConfigInfo.Reference.SerializeUsabilityReport();
                        SaveLayout();
                        // The heartbeat thread is aborted only if it exists and is still running,
                        // so a thread that has already ended is left as it is.
                        if (hk != null)
                        {
                            if (hk.IsAlive)
                            {
                                hk.Abort();
                                Logger.Logger.Reference.LogMessage("HeartBeat Stopped");
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // A failure in any save step skips the steps after it, and the close
                        // continues.
                        Logger.Logger.Reference.LogException(ex.Message);
                    }
                }
                else
                {
                    // Any answer other than Yes cancels the close and keeps the window open.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
            finally
            {
                // Runs even after an exception above, so once exit is confirmed and canExit is set
                // the API clients are still updated and the process ends.
                if (messageBoxResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes
                    && canExit)
                {
                    // The logger is closed first so that queued entries are written before
                    // Environment.Exit ends the process.
                    Logger.Logger.Reference.OnClose();
                    Logger.Logger.Reference.SetEventToExitExceptionLog();
                    // The API clients are given the final login, connection, exchange and instance
                    // values before the process exits.
                    UpdateAPIClients.UpdateLoginStatus(Constants.DisconnectedFromLogin);
                    UpdateAPIClients.SetConnectedStatusValue(Constants.ConnectedStatus);
                    UpdateAPIClients.SetConnectedExchangeValue(Constants.ConnectedExchange);
                    UpdateAPIClients.SetInstanceValue(Constants.InstanceId);
                    // Environment.Exit ends the process at once, so no code after this in the
                    // closing handler runs.
                    Environment.Exit(0);
                }
            }
        }

        #endregion

        #region Market Watch

        #region NewMarketWatch_Click

        /// <summary>
        /// Opens a new market watch. If "don't repeat" was saved for the global watch, it opens one
        /// directly without asking the user.
        /// </summary>
        private void NewMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Global MW Functionality

                // The saved flag is read from recently opened watches; when there is no global
                // entry the flag is treated as unset.
                if (UserData.dicRecentlyOpenedMW.ContainsKey(ResourceMessage.GlobalMW))
                {
                    Constants.isCheckedForGM = ((GlobalMW)UserData.dicRecentlyOpenedMW[ResourceMessage.GlobalMW]).DtrepatMsgGM;
                }
                else
                {
                    Constants.isCheckedForGM = false;
                }
                // The count of open market watches is read before the prompt and passed to it for
                // its message text.
                int newMWMessage = TradeTigerClient.Reference.FeedServerExchanges.MarketWatchCount;
                AlertMessageForMW alertmessagemw;
                #endregion

                alertmessagemw = new AlertMessageForMW();
                Utility.SetOwnerForWPFWindow(alertmessagemw);
                alertmessagemw.Count = newMWMessage;
                alertmessagemw.chkDontRepeat.IsChecked = Constants.isCheckedForGM;

                #region Opening MarketWatches

                // When the flag is set, a global watch opens and the method returns before the
                // dialog is shown.
                if (Constants.isCheckedForGM)
                {
                    string gmKey = ResourceMessage.GlobalMW + MarketWatchIndex;
                    var GlobalMW = UtilityMethods.OpenMarketWatch(this, gmKey);
                    return;
                }
                // The dialog can return null, which is handled the same as false: no watch is
                // opened.
                bool? dialog = alertmessagemw.ShowDialog();
                if (dialog == true)
                {
                    if (alertmessagemw.OpenWindow == ResourceMessage.MarketWatchMyTrader)
                    {
                        string cmwKey = ResourceMessage.CustomMW + CMarketWatchIndex;
                        var CMarketWatch = UtilityMethods.OpenMarketWatch(this, cmwKey, isMyTrader: true);
                    }
                    else if (alertmessagemw.OpenWindow == ResourceMessage.GlobalMW)
                    {
                        // The flag is only ever set to true here; unchecking the box leaves the
                        // current value unchanged.
                        if ((bool)alertmessagemw.chkDontRepeat.IsChecked)
                            Constants.isCheckedForGM = (bool)alertmessagemw.chkDontRepeat.IsChecked;
                        // The flag is persisted before the global watch opens, so the next click
                        // honours it.
                        SetGlobalMwFlag(Constants.isCheckedForGM);
                        string gmKey = ResourceMessage.GlobalMW + MarketWatchIndex;
                        var GlobalMW = UtilityMethods.OpenMarketWatch(this, gmKey);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }
        /// <summary>
        /// Replaces the global watch entry with a new GlobalMW holding only isRemove, then writes
        /// the user settings. Nothing is done when the dictionary is null.
        /// </summary>
        public void SetGlobalMwFlag(bool isRemoveFlag)
        {
            if (UserData.dicRecentlyOpenedMW != null)
            {
                if (!UserData.dicRecentlyOpenedMW.ContainsKey(ResourceMessage.GlobalMW))
                {
                    var val = new GlobalMW();
                    val.DtrepatMsgGM = isRemoveFlag;
                    UserData.dicRecentlyOpenedMW.Add(ResourceMessage.GlobalMW, val);
                }
                else
                {
                    // The existing entry is replaced rather than updated, so any other fields it
                    // held are lost.
                    var v = new GlobalMW();
                    v.DtrepatMsgGM = isRemoveFlag;
                    UserData.dicRecentlyOpenedMW[ResourceMessage.GlobalMW] = v;
                }
                // Writes the settings folder so the changed flag survives a restart.
                UserData.SerializeUserDetails(null);
            }
        }
        #endregion
        #endregion

        #region HGeneral_Click

        private void HGeneral_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region HVideos_Click

        private void HVideos_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region HWhatsNew_Click

        private void HWhatsNew_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region Market Watch Left Panels Clik

        #region AddScrip_Click

        private void AddScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait window opens before the watch is chosen. It is passed false, which
                // leaves it open after this call returns.
                this.ShowDialogWindow("PleaseWaitwindow", null, false);
                // The order of these checks matters: the first matching name wins, and anything
                // that matches none falls back to the plain market watch.
                if (Constants.LastFocusedMarketWatch.Contains(ResourceMessage.CustomMW))
                {
                    string CMW = ResourceMessage.CustomMW;
                    DisplayMarketWatch(MainWindow.Reference, CMW);
                }
                else if (Constants.LastFocusedMarketWatch.Contains(ResourceMessage.MarketWatchMyTrader))
                {
                    string MTG = ResourceMessage.MarketWatchMyTrader;
                    DisplayMarketWatch(MainWindow.Reference, MTG);
                }
                else if (Constants.LastFocusedMarketWatch.Contains(ResourceMessage.GlobalMW))
                {
                    string MWG = ResourceMessage.GlobalMW;
                    DisplayMarketWatch(MainWindow.Reference, MWG);
                }
                else
                {
                    string MW = Constants.MarketWatch;
                    DisplayMarketWatch(MainWindow.Reference, MW);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }

        #endregion

        #region MCXPredefinedScrip

        private void MCXPredefinedScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RibbonMenuItem item = sender as RibbonMenuItem;
                if (item != null)
                {
                    OpenPreDefined(this, item.Header.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ExceptionMCXPredfinedScrip + ex);
            }
        }

        #endregion

        #endregion

        #region Indices
        #region AllIndices_Click

        private void AllIndices_Click(object sender, RoutedEventArgs e)
        {
            // Opens the BSE indices view. The open check after it does not affect the result.
            OpenIndices(this, ResourceMessage.BSEIndices, null);
            bool isItsOpen = UtilityMethods.IsMarketIndicesIsOpen(this, ResourceMessage.BSEIndices);

        }

        #endregion

        #region WorldIndices_Click
        private void WorldIndices_Click(object sender, RoutedEventArgs e)
        {
            OpenWorldIndices(this, ResourceMessage.WorldIndices, null);
            bool isItsOpen = UtilityMethods.IsMarketIndicesIsOpen(this, ResourceMessage.WorldIndices);
        }
        #endregion



        #region MarketDepth_Click

        private void MarketDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing opens when the focused watch is not in the collection.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    // When the watch has no selected scrip, reading it fails and the exception is
                    // written to the log.
                    MarketWatchItem scrip = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                    TradeTigerClient.Reference.InvokeMarketDepth(scrip.Exchange, scrip.Token, false, null, Constants.TTModules.MarketDepth);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }
        #endregion
        #endregion
    }
}
