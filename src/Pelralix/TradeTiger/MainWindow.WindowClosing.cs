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
    public partial class MainWindow
    {
    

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
}
}
