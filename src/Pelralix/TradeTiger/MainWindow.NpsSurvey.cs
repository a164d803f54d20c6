/*
 * Runs the NPS survey flow for the main window and also holds chart drawing-tool menu handlers and
 * the lock/unlock handling for embedded browser tool windows. NpsSurvey runs on a thread-pool
 * thread, either right away from the ribbon click or after a ten-minute wait. It builds an
 * encrypted request, posts it and decodes a survey URL, then shows that URL as a modal browser
 * dialog or an opened web link. MarkSurvey records the exchange date to a file on the timed path.
 * The hr flag, reset at the start of each NpsSurvey run, lets the "not available" warning appear
 * at most once per run.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.PridaNia.Global.DFT;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region "Nps Survey"
        /// <summary>
        /// Returns the survey URL, or null on any failure. NpsData is serialized as the inner
        /// payload, wrapped in an AppRequest, encrypted with the DftAES key, wrapped again as skReq
        /// and posted. The encrypted skRes reply is decrypted and its ResData decoded. Failures
        /// that come from the reply's content call OpenSurveyLink before returning null. Exceptions
        /// are only logged, so NpsSurvey calls OpenSurveyLink itself on a null result.
        /// </summary>
        private string GetNpsSurveyInfo(bool isBackGroundCall)
        {
            try
            {
                NpsSurveyCustInfo npsSurveyCustInfo = Constants.NpsData;
                DFTRequestParent dftrequestParent = new DFTRequestParent();
                string text = JsonParser.ConvertToString(npsSurveyCustInfo);
                // The request id joins the two configured key values around fixed text, followed
                // by the current time in a custom format passed through Encrypt, so the id changes
                // from one call to the next.
                string text2 = string.Concat(new string[]
                {
                    Constants.iGitAesKey,
                    "pqGBhJnw9w8",
                    Constants.iGitIVKey,
                    "",
                    DateTime.Now.ToString("yyNMdThmmsCsS").Encrypt()
                });
                Logger.Logger.LogWrite(Constants.LogFileName, "ReqData Info :");
                AppRequest appRequest = new AppRequest();
                appRequest.transCode = Constants.DftCustInfo.ToString();
                appRequest.apiKey = string.Empty;
                appRequest.reqData = text;
                appRequest.reqID = text2;
                // The serialized AppRequest is the plaintext for GetAppSecureData, and the
                // encrypted result becomes skReq inside the outer DFTRequestParent envelope.
                string reqData = JsonParser.ConvertToString(appRequest);
                Logger.Logger.LogWrite(Constants.LogFileName, "appReq Info :");
                string data = WebServiceRequest.GetAppSecureData(WebServiceRequest.DftAES, reqData);
                DFTRequest dftrequest = new DFTRequest();
                dftrequest.skReq = data;
                dftrequestParent.DFTRequest = dftrequest;
                string jsonData = JsonParser.ConvertToString(dftrequestParent);
                // The JSON envelope is sent as a POST body labelled form-urlencoded, and the
                // string reply is parsed straight into a DFTResponse.
                DFTResponse dftresponse = JsonParser.ConverToObject<DFTResponse>(WebServiceRequest.GetResponse<string>(WebLinks.DftCustomerInfo, HttpMethod.POST, "application/x-www-form-urlencoded", jsonData));
                // A reply without skRes counts as "no survey". It reports through
                // OpenSurveyLink and returns null, so NpsSurvey takes its failure path.
                if (dftresponse.skRes == null)
                {
                    this.OpenSurveyLink(isBackGroundCall);
                    return null;
                }
                // skRes is decrypted with the same DftAES key used for the request before it is
                // parsed as a DFTWebResponse.
                DFTWebResponse dftwebResponse = JsonParser.ConverToObject<DFTWebResponse>(WebServiceRequest.GetClientSecureData(WebServiceRequest.DftAES, dftresponse.skRes));
                if (dftwebResponse.ResData == null || dftwebResponse.ResData.Length == 0)
                {
                    Logger.Logger.LogWrite(Constants.LogFileName, "Response recieved = null :");
                    this.OpenSurveyLink(isBackGroundCall);
                    return null;
                }
                int num = 0;
                // ResData is decoded into a JSONData array and only the Msg of its first element
                // is used. An empty array makes the indexer throw, and the catch then returns
                // null.
                return BSConverter.ConvertToStruct<JSONData[]>(dftwebResponse.ResData, ref num, null, false, 4, 2, true, true)[0].Msg;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Shows the "NPS is not available" warning only when the flag is true (the ribbon-click
        /// path) and no warning has yet been shown in this run. On the timed path (false) nothing
        /// is shown.
        /// </summary>
        private void OpenSurveyLink(bool isBackGroundCall)
        {
            try
            {
                if (!isBackGroundCall || this.hr)
                {
                    return;
                }
                // The message box must be created on the dispatcher thread, so a call from the
                // worker thread is queued with BeginInvoke instead of being shown directly.
                if (Thread.CurrentThread != this.Dispatcher.Thread)
                {
                    DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mbResult4 = CustomMessageBox.CustomMessageBox.Show("", "NPS is not available at this moment." + Environment.NewLine + "Please try again later, Thanks.", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    });
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbResult4 = CustomMessageBox.CustomMessageBox.Show("", "NPS is not available at this moment." + Environment.NewLine + "Please try again later, Thanks.", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                // hr is set as soon as the box is shown or queued, so the second call that
                // NpsSurvey makes after GetNpsSurveyInfo has already warned does nothing. Without
                // this the user would see two identical warnings.
                this.hr = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex);
            }
        }

        /// <summary>
        /// Thread-pool entry point. obj true means the user asked from the ribbon; false means the
        /// timed background check. The flag picks between the link and the dialog and decides
        /// whether the date is recorded on failure. Every failure branch ends in
        /// OpenSurveyLink(flag).
        /// </summary>
        public void NpsSurvey(object obj)
        {
            bool flag = false;
            try
            {
                // Resetting hr here allows one warning per run, however many failure paths run
                // after this line.
                this.hr = false;
                // A null obj converts to false, so the timed path is the default.
                flag = Convert.ToBoolean(obj);
                if (!flag)
                {
                    // 600000 ms is ten minutes. This blocks the worker thread, and login is
                    // checked only after the wait.
                    Thread.Sleep(600000);
                }
                if (!Constants.IsLoggedIn)
                {
                    return;
                }
                // A null or empty ClientCode skips the request entirely and goes to the final else
                // branch.
                if (!string.IsNullOrEmpty(Constants.ClientCode))
                {
                    string npsSurveyInfo = this.GetNpsSurveyInfo(flag);
                    if (string.IsNullOrEmpty(npsSurveyInfo))
                    {
                        Logger.Logger.LogWrite(Constants.LogFileName, "Final string not recieved :");
                        // On the timed path a failed fetch still records today's exchange date,
                        // just as a shown survey does.
                        if (flag == false)
                        {
                            this.MarkSurvey();
                        }
                        this.OpenSurveyLink(flag);
                        return;
                    }
                    // Uri.Query includes the leading '?', so it must hold at least two characters
                    // after it. For "…/s?id" Query is "?id" (length 3) and passes; for "…/s?a" it
                    // is "?a" (length 2) and fails. A string that is not an absolute URI makes the
                    // Uri constructor throw into the catch below.
                    if (new Uri(npsSurveyInfo).Query.Length > 2)
                    {
                        // A user request opens the URL through WebLinks in a new window, while the
                        // timed check shows a modal browser dialog.
                        if (flag)
                        {
                            this.ShowNpsSurveyBarInUIThread(npsSurveyInfo);
                        }
                        else
                        {
                            this.ShowNpsSurveyInUIThread(npsSurveyInfo);
                        }
                    }
                    else
                    {
                        Logger.Logger.LogWrite(Constants.LogFileName, "Final string not recieved :" + npsSurveyInfo);
                        if (flag == false)
                        {
                            this.MarkSurvey();
                        }
                        this.OpenSurveyLink(flag);
                        return;
                    }
                }
                else
                {
                    // This branch is taken only because ClientCode is null or empty; it logs and
                    // offers the warning without calling MarkSurvey.
                    Logger.Logger.LogWrite(Constants.LogFileName, "NPS was already appared today");
                    this.OpenSurveyLink(flag);
                }
            }
            catch (Exception ex)
            {
                // flag keeps its initial false if Convert.ToBoolean threw, so in that case no
                // warning is shown.
                GeneralEvents.Reference.LogException(ex);
                this.OpenSurveyLink(flag);
            }
        }

        /// <summary>
        /// Opens the survey URL through WebLinks with a fixed caption and then clears NpsData,
        /// using the dispatcher when called off the UI thread. An empty code only leads to the
        /// warning.
        /// </summary>
        private void ShowNpsSurveyBarInUIThread(string surveyCode)
        {
            try
            {
                if (!string.IsNullOrEmpty(surveyCode))
                {
                    if (Thread.CurrentThread != this.Dispatcher.Thread)
                    {
                        // Code inside the queued delegate runs later on the dispatcher, so
                        // exceptions thrown there do not reach this method's catch.
                        DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            WebLinks.OpenWebLink(this, surveyCode, "Share your experience, and stay connected with us. We wish you best wishes in your journey of Share Trading with Pelralix.", WebLinks.OpenNewWindow);
                            // NpsData is cleared only after OpenWebLink returns normally, so a
                            // later GetNpsSurveyInfo call serializes a null payload.
                            Constants.NpsData = null;
                        });
                    }
                    else
                    {
                        WebLinks.OpenWebLink(this, surveyCode, "Share your experience, and stay connected with us. We wish you best wishes in your journey of Share Trading with Pelralix.", WebLinks.OpenNewWindow);
                        Constants.NpsData = null;
                    }
                }
                else
                {
                    this.OpenSurveyLink(true);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("MainWindow ::ShowNpsSurveyBarInUIThread ::", ex);
                this.OpenSurveyLink(true);
            }
        }

        /// <summary>
        /// Shows the survey in a modal BrowserWindow on the UI thread and calls MarkSurvey once the
        /// dialog closes.
        /// </summary>
        private void ShowNpsSurveyInUIThread(string surveyCode)
        {
            try
            {
                if (Thread.CurrentThread != this.Dispatcher.Thread)
                {
                    DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        BrowserWindow browserWindow = OpenNpsSurveyForm(surveyCode);
                        browserWindow.Owner = Application.Current.MainWindow;
                        // The dialog takes 75% of this window's Width and ActualHeight: a 1200 by
                        // 800 window gives a 900 by 600 dialog, centred on the application's main
                        // window.
                        browserWindow.Width = this.Width - this.Width * 0.25;
                        browserWindow.Height = this.ActualHeight - this.ActualHeight * 0.25;
                        browserWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        // Automatic focus restore is switched on only while the modal dialog is
                        // open, then set back to None after ShowDialog returns.
                        Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
                        Nullable<bool> nullable = browserWindow.ShowDialog();
                        Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
                        // This runs after ShowDialog returns, so the date is recorded only once
                        // the user has closed the survey.
                        this.MarkSurvey();
                    });
                }
                else
                {
                    BrowserWindow browserWindow = OpenNpsSurveyForm(surveyCode);
                    browserWindow.Owner = Application.Current.MainWindow;
                    browserWindow.Width = this.Width - this.Width * 0.25;
                    browserWindow.Height = this.ActualHeight - this.ActualHeight * 0.25;
                    browserWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
                    Nullable<bool> nullable = browserWindow.ShowDialog();
                    Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
                    this.MarkSurvey();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex);
            }
        }

        /// <summary>
        /// Stores the date part of Constants.ExchangeTime, using BinaryFormatter, in NpsStatus.bin
        /// inside the NPS folder. Any I/O or serialization exception is logged and ignored.
        /// </summary>
        private void MarkSurvey()
        {
            try
            {
                // FileMode.Create truncates an existing file, so the file only ever holds the
                // latest recorded date.
                using (Stream stream = File.Open(Path.Combine(FoldersPath.Reference.NPSFolderPath, "NpsStatus.bin"), FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(stream, (object)Constants.ExchangeTime.Date);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex);
            }
        }
        #endregion

        #region "FiboEvents"

        /// <summary>
        /// Queues NpsSurvey with true, so the ten-minute wait is skipped, the survey opens as a
        /// link and the warning can appear. The network call runs off the UI thread.
        /// </summary>
        private void rbtNPS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool flag = ThreadPool.QueueUserWorkItem(new WaitCallback(this.NpsSurvey), true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex);
            }
        }

        /// <summary>
        /// Each of these menu handlers forwards one drawing-tool action to the chart that last had
        /// focus, logging any exception instead of letting it escape the click handler.
        /// </summary>
        private void mnuFibFan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.FibonacciFan);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(exception);
            }
        }

        private void mnuFibArc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.FibonacciArc);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(exception);
            }
        }

        private void mnuMeasure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.MeasureTool);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(exception);
            }
        }

        private void mnuRectangleBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.RectangleBox);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(exception);
            }
        }

        private void mnuFibTime_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.FibonacciTime);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(exception);
            }
        }

        private void mnuEnhancedCandlestick_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.EnhancedCandlestickCharttype);
                // ChartType is read after PerformAction, so the ribbon icon matches the chart type
                // the action has just set.
                this.SyncChartTypeIconForRibbonMenu(TradeTigerClient.Reference.LastFocusChart.ChartType.ToString());
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(exception);
            }
        }

        #endregion

        #region BrowserEvents

        #region BrowserLockUnLock

        /// <summary>
        /// Called with a WebBrowserHelper once its browser has loaded. It finds the lock/unlock
        /// tool window tagged with that helper and collapses the notice TextBlock at child 0 of its
        /// DockPanel. Anything else passed in, or a window without that layout, is ignored.
        /// </summary>
        private void OnBrowserLoaded(object browser)
        {
            try
            {
                WebBrowserHelper helper = browser as WebBrowserHelper;
                if (helper != null)
                {
                    // The match is by reference between each window's Tag and the helper, so only
                    // a window registered with this exact helper instance is updated.
                    ToolWindow browserToolWindow = this.LstBrowserWndwWithLockUnlock.FirstOrDefault((ToolWindow t) => t.Tag == helper);
                    if (browserToolWindow != null)
                    {
                        System.Windows.Controls.DockPanel contentHost = browserToolWindow.Content as System.Windows.Controls.DockPanel;
                        if (contentHost == null || contentHost.Children == null || contentHost.Children.Count == 0)
                        {
                            return;
                        }
                        TextBlock text = contentHost.Children[0] as TextBlock;
                        if (text == null)
                        {
                            return;
                        }
                        text.Visibility = Visibility.Collapsed;
                        this.ho.Foreground = Brushes.Red;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("MainWindow ::OnBrowserLoaded ::", ex);
            }
        }

        /// <summary>
        /// Brings a browser tool window into line with the logged-off and terminal-locked states.
        /// It enables or disables the browser and shows a matching notice. It expects the DockPanel
        /// layout used by OnBrowserLoaded: a TextBlock at child 0 and a WindowsFormsHost whose Tag
        /// is the WebBrowserHelper at child 1.
        /// </summary>
        public void LockUnLockGeckoBrowserWindow(ToolWindow browserToolWindow)
        {
            try
            {
                // Without WebView2, or Gecko together with available add-ons, no window is touched
                // and the add-on download warning is shown instead.
                if (Constants.IsWebview2Enabled || (Constants.IsGeckoBrowEnabled && Constants.IsAddOnsAvailable))
                {
                    if (browserToolWindow == null || browserToolWindow.Content == null)
                    {
                        return;
                    }
                    System.Windows.Controls.DockPanel contentHost = browserToolWindow.Content as System.Windows.Controls.DockPanel;
                    if (contentHost == null)
                    {
                        return;
                    }
                    // Children are indexed without a count check, so a panel with fewer than two
                    // children throws and the catch only logs it.
                    TextBlock text = contentHost.Children[0] as TextBlock;
                    WebBrowserHelper helper = (contentHost.Children[1] as WindowsFormsHost).Tag as WebBrowserHelper;
                    if (text != null)
                    {
                        text.Foreground = Brushes.Red;
                        string loggedOffMessage = "You are logged off.";
                        string lockedMessage = "Terminal is locked.";
                        // All four state combinations are handled. Both set gives "You are logged
                        // off. Terminal is locked." and neither set enables the browser and hides
                        // the notice. The two remaining cases fall through to the checks below.
                        if (Constants.LoggedInUserInfo.IsStayLoggedOff && Constants.IsTerminalLocked)
                        {
                            if (helper != null)
                            {
                                helper.Enable(false);
                            }
                            text.Text = string.Concat(loggedOffMessage, " ", lockedMessage);
                            text.Visibility = Visibility.Visible;
                            return;
                        }
                        if (!Constants.IsTerminalLocked && !Constants.LoggedInUserInfo.IsStayLoggedOff)
                        {
                            if (helper != null)
                            {
                                helper.Enable(true);
                            }
                            text.Visibility = Visibility.Collapsed;
                            return;
                        }
                        // Logged off but not locked shows "You are logged off." and then leaves at
                        // the IsTerminalLocked check. Locked but not logged off skips this block
                        // and shows "Terminal is locked.".
                        if (Constants.LoggedInUserInfo.IsStayLoggedOff)
                        {
                            if (helper != null)
                            {
                                helper.Enable(false);
                            }
                            text.Text = loggedOffMessage;
                            text.Visibility = Visibility.Visible;
                        }
                        if (!Constants.IsTerminalLocked)
                        {
                            return;
                        }
                        if (helper != null)
                        {
                            helper.Enable(false);
                        }
                        text.Text = lockedMessage;
                        text.Visibility = Visibility.Visible;
                        return;
                    }
                    // With no notice TextBlock, only the browser's enabled state is updated:
                    // disabled if the user is logged off or the terminal is locked, enabled
                    // otherwise.
                    if (helper == null)
                    {
                        return;
                    }
                    if (Constants.LoggedInUserInfo.IsStayLoggedOff || Constants.IsTerminalLocked)
                    {
                        helper.Enable(false);
                    }
                    else
                    {
                        helper.Enable(true);
                    }
                }
                else
                {
                    // Runs on whatever thread called this method, so the message box assumes a
                    // UI-thread caller.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbResult = CustomMessageBox.CustomMessageBox.Show(Constants.AddonDownloadFailed, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("MainWindow ::LockUnLockGeckoBrowserWindow ::", ex);
            }
        }

        #endregion

        #endregion
    }
}
