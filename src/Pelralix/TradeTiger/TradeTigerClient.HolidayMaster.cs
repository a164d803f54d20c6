/*
 * Builds caret-delimited requests for report data, the holiday calendar, alert settings and a
 * predefined-scrip list, and keeps the login control and the status strip in step with current
 * state. The holiday and predefined-scrip paths follow one pattern: read a cached file under the
 * application's Data folder, copy its contents into shared global maps, then send the cached
 * version string, or "0" when nothing usable was read. Each request ends in a SendMsg call with
 * false as its second argument. The UI methods compare the calling thread with the owning
 * dispatcher's thread and either set control state directly or queue the change with BeginInvoke.
 * SetStatusImage walks up to eight market segments and turns each one's trade status into a
 * tooltip, a brush and a status-window flag.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using UserControl = System.Windows.Controls.UserControl;
using Pelralix.TradeTiger.AddScrip;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region REQUESTS

        /// <summary>
        /// Sends one report request for the current session, with tranCode written as its integer
        /// value. The header object supplies the leading fields through its ToString output.
        /// </summary>
        public void GetRMForClient(Constants.TradeRequestTranCode tranCode)
        {
            try
            {
                // The builder starts empty, so any opening request tag has to come from the
                // header's ToString text, because none is appended here.
                StringBuilder strFilter = new StringBuilder();

                OrderReportHeader objOrderReportHeader = new OrderReportHeader();
                objOrderReportHeader.SessionID = Constants.SessionID.ToString();
                objOrderReportHeader.TranCode = ((int)tranCode).ToString();
                // Appends to whatever Conditions already holds on a fresh header rather than
                // replacing it.
                objOrderReportHeader.Conditions = objOrderReportHeader.Conditions + "isc.utility.ESAPIEncoder().encodeForJS(request.kountSessionId)";
                objOrderReportHeader.TerminalType = "TradeTiger_BO_HTML_WebUser";
                objOrderReportHeader.UserAgent = string.Empty;
                objOrderReportHeader.Password = string.Empty;
                objOrderReportHeader.Redirect = string.Empty;
                objOrderReportHeader.IpAddress = "isc.utility.ESAPIEncoder().encodeForJS(request.kountSessionId)";

                // The finished message is the header text, then ReportTag, a caret, and the
                // closing request tag.
                string strxml = strFilter.Append(objOrderReportHeader.ToString()).Append(Constants.ReportTag).Append("^").Append("</" + Constants.RequestTag + ">").ToString();

                TradeTigerLayer.Reference.SendMsg(strxml, false);
            }
            catch (Exception exception)
            {
                // Failures are only traced and not rethrown, so the caller gets no signal that
                // nothing was sent.
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        /// <summary>
        /// Loads the cached holiday calendar into MarketData when the file exists, then always asks
        /// the server for holiday data, passing the cached version.
        /// </summary>
        public void UpdateHolidayMaster()
        {
            try
            {
                string fileName = FoldersPath.Reference.ApplicationPath + @"\Data\HolidayMaster.xml";
                // "0" is sent when there is no cache file, and also when loading fails, because
                // LoadAndDecryptHolidayData returns "0" in that case too.
                string version = "0";

                if (File.Exists(fileName))
                {
                    version = LoadAndDecryptHolidayData(fileName);
                }

                // Runs even if the file is missing or unreadable, so a first run or a damaged
                // cache still produces a request.
                SendRequest(version);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        /// <summary>
        /// Builds the holiday request directly, without a header object, and sends it.
        /// </summary>
        private void SendRequest(string version = "0")
        {
            try
            {
                StringBuilder request = new StringBuilder();
                // StringBuilder.Append returns the same instance, so strFilter and request are one
                // buffer, and the appends below extend request.
                StringBuilder strFilter = request.Append("<" + Constants.RequestTag + ">").Append("^").Append(Constants.SessionID)
                    .Append("^").Append((int)Constants.TradeRequestTranCode.Holiday).Append("^");
                // Example: with session S, Holiday code N and version "0", the text is
                // "<Tag>^S^N^N" followed by the input text, then the terminal-type field, the
                // input text again, an empty field from "^^", then "0^</Tag>".
                strFilter.Append(((int)Constants.TradeRequestTranCode.Holiday).ToString() + "Input data for FileTransfer").Append("^")
                    .Append("TradeTiger_BO_HTML_WebUser").Append("^").Append("Input data for FileTransfer").Append("^^")
                    .Append(version).Append("^").Append("</" + Constants.RequestTag + ">");
                TradeTigerLayer.Reference.SendMsg(request.ToString(), false);
                GeneralEvents.Reference.Trace($@"Holiday detail request send to server with client version number {version}");
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        /// <summary>
        /// Deserializes the cached holiday object, replaces both global holiday maps with its
        /// contents, and returns its Version. On null content or on any exception it returns "0".
        /// </summary>
        private string LoadAndDecryptHolidayData(string path)
        {
            string version = "0";
            HolidayMasterNew HolidayMaster = null;
            try
            {
                // BinaryFormatter restores the .NET object graph that was written to the file. The
                // file must hold a HolidayMasterNew, or the cast below throws
                // InvalidCastException, which lands in the final catch.
                IFormatter formatter = new BinaryFormatter();

                using (Stream stream = new FileStream(path,
                                          FileMode.Open,
                                          FileAccess.Read))
                {
                    HolidayMaster = (HolidayMasterNew)formatter.Deserialize(stream);
                    if (HolidayMaster != null)
                    {
                        // Clearing before adding means a reload replaces the previous calendar
                        // instead of merging with it.
                        Pelralix.TradeTiger.Global.MarketData.HolidayMaster.Clear();
                        foreach (var item in HolidayMaster.holidayMaster.Keys)
                        {
                            MarketData.HolidayMaster.Add(item, HolidayMaster.holidayMaster[item]);
                            // Logs the number of entries for each key, which lets a load be
                            // checked from the trace.
                            GeneralEvents.Reference.Trace($"{item.ToString()} count = {HolidayMaster.holidayMaster[item].Count()}");
                        }

                        // Special days are reset and copied in the same way as the holiday map.
                        Pelralix.TradeTiger.Global.MarketData.LstSpecialDaysData.Clear();
                        foreach (var item in HolidayMaster.specialHolidayMaster.Keys)
                        {
                            MarketData.LstSpecialDaysData.Add(item, HolidayMaster.specialHolidayMaster[item]);
                        }
                        // Version is read only after both maps are filled. A throw during either
                        // loop therefore returns "0" and can leave the maps partly populated.
                        version = HolidayMaster.Version;
                    }
                    stream.Close();
                }
            }
            catch (ArgumentNullException nullException)
            {
                // ArgumentNullException and ArgumentOutOfRangeException derive from
                // ArgumentException, so C# requires their catches to come first. Every handler
                // writes the same message and stack trace.
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {nullException.Message}{nullException.StackTrace}");
            }
            catch (ArgumentOutOfRangeException argumentOutOfRangeException)
            {
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {argumentOutOfRangeException.Message}{argumentOutOfRangeException.StackTrace}");
            }
            catch (ArgumentException argumentException)
            {
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {argumentException.Message}{argumentException.StackTrace}");
            }
            catch (SerializationException serializationException)
            {
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {serializationException.Message}{serializationException.StackTrace}");
            }
            catch (UnauthorizedAccessException unathorizedException)
            {
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {unathorizedException.Message}{unathorizedException.StackTrace}");
            }
            catch (System.Security.SecurityException securityException)
            {
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {securityException.Message}{securityException.StackTrace}");
            }
            catch (IOException ioException)
            {
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {ioException.Message}{ioException.StackTrace}");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceError($@"Reading xml data for holiday Error - {ex.Message}{ex.StackTrace}");
            }
            // Reached on success and after any caught error, so callers always get a string and
            // never an exception.
            return version;
        }

        /// <summary>
        /// Finds the alert-settings file anywhere under the application folder and sends its whole
        /// text to the server unchanged as one message.
        /// </summary>
        public void UpdateSurveillance()
        {
            try
            {
                var folderInfo = FoldersPath.Reference.ApplicationPath + "\\";
                // Searches all subfolders and takes the first match in enumeration order. With no
                // match filePath is null, and File.Exists(null) returns false, so the trace shows
                // an empty path.
                var filePath = Directory.EnumerateFiles(folderInfo, Constants.AlertSettingFileName, SearchOption.AllDirectories).FirstOrDefault();
                if (File.Exists(filePath) == false)
                {
                    GeneralEvents.Reference.Trace($@"File not found = {filePath}");
                }
                else
                {
                    // The file text is sent as it is read. This method neither parses nor
                    // validates it.
                    var encryptedData = File.ReadAllText(filePath);
                    if (!string.IsNullOrEmpty(encryptedData))
                    {
                        TradeTigerLayer.Reference.SendMsg(encryptedData, false);
                        GeneralEvents.Reference.Trace($@"Server hit to update alert settings from path = {filePath}");
                    }
                    else
                    {
                        // An empty file sends nothing and is logged as an error.
                        GeneralEvents.Reference.TraceError($@"data not found in file = {filePath}");
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        /// <summary>
        /// Loads the cached predefined-scrip list into Constants when it has entries, then requests
        /// an update, sending the cached version or "0".
        /// </summary>
        public void UpdateMCDEXPredefinedScrips()
        {
            try //MCDEX Server Data Insertion
            {
                string fileName = FoldersPath.Reference.ApplicationPath + @"\Data\MCDEXserverdata.txt";
                Tuple<string, Dictionary<string, string[]>> myDeserializedClass = null;
                // Stays "0" when the file is missing, fails to deserialize, or holds an empty
                // dictionary.
                string filedata = "0";

                if (File.Exists(fileName))
                {
                    try
                    {
                        // A read or parse failure is logged here and leaves myDeserializedClass
                        // null, so the request below is still sent with "0".
                        myDeserializedClass = Serializer.Deserialize<Tuple<string, Dictionary<string, string[]>>>(fileName);
                    }
                    catch (Exception exception)
                    {
                        GeneralEvents.Reference.TraceError($@"Reading MCDEX server data Error - {exception.Message}{exception.StackTrace}");
                    }
                }
                if (myDeserializedClass != null)
                {
                    // If Item2 is null, Count() throws ArgumentNullException. The outer catch then
                    // logs it and no request is sent.
                    if (myDeserializedClass.Item2.Count() > 0)
                    {
                        // Copies the entries into a new dictionary, so Constants does not share
                        // the tuple's dictionary instance.
                        Constants.DicMCDEXPredefinedScrips = new Dictionary<string, string[]>(myDeserializedClass.Item2);
                        // Item1 becomes the version field. It is sent only when Item2 has at least
                        // one entry.
                        filedata = myDeserializedClass.Item1;
                    }
                }
                StringBuilder strFilter = new StringBuilder();
                // As in SendRequest, strHeader is the same builder as strFilter, so the chain
                // below continues one string.
                StringBuilder strHeader = strFilter.Append("<" + Constants.RequestTag + ">").Append("^").Append(Constants.SessionID)
                    .Append("^").Append((int)Constants.TradeRequestTranCode.MCDEXpredefinedupdate).Append("^");
                // Same field layout as the holiday request, with this transaction code, a
                // different label and terminal field, and filedata in the version slot.
                string strxml = strHeader.Append(((int)Constants.TradeRequestTranCode.MCDEXpredefinedupdate).ToString() + "Input data for MCDEX")
                    .Append("^").Append("MCDEXpredefinedupdate").Append("^").Append("Input data for MCDEX").Append("^^")
                    .Append(filedata).Append("^").Append("</" + Constants.RequestTag + ">").ToString();
                TradeTigerLayer.Reference.SendMsg(strxml, false);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceError($@"MCDEX predefined update Error - {exception.Message}{exception.StackTrace}");
            }
        }


        #endregion

        #region UI RELATED
        /// <summary>
        /// Sets LoginControl.IsEnabled on its own dispatcher thread. When enabling, it also reads
        /// and then removes the LOGIN_ENABLE value through MainWindow.
        /// </summary>
        public void EnabledLoginButton(bool value)
        {
            try
            {
                if (LoginControl != null)
                {
                    // WPF controls may only be changed from the thread that owns them, so calls
                    // from other threads are queued instead of applied directly.
                    if (LoginControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        // BeginInvoke is asynchronous, so this method can return before IsEnabled
                        // has changed.
                        LoginControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            LoginControl.IsEnabled = value;
                        });
                    }
                    else
                    {
                        LoginControl.IsEnabled = value;
                    }
                }

                if (value == true)
                {
                    // The value read here is kept only in a local variable. The key is then
                    // deleted, so it is cleared every time the button is enabled.
                    bool AddScrip = MainWindow.Reference.ReadValue("LOGIN_ENABLE", value);
                    MainWindow.Reference.DeleteValue("LOGIN_ENABLE");
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        /// <summary>
        /// Sets the StaySignedIn property through the same thread check as EnabledLoginButton.
        /// LoginControl is dereferenced without a null test.
        /// </summary>
        public void SelectStaySignInCheckBox(bool value)
        {
            try
            {
                // An off-thread call only queues the assignment and returns without waiting for
                // it.
                if (LoginControl.Dispatcher.Thread != Thread.CurrentThread)
                {
                    LoginControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        LoginControl.StaySignedIn = value;
                    });
                }
                else
                {
                    LoginControl.StaySignedIn = value;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        /// <summary>
        /// With the Web option, first opens a browser view inside the main window. For every option
        /// it then navigates a temporary WebBrowser to the link and restores the main window to
        /// Normal.
        /// </summary>
        public void OpenLink(string webLink, Constants.BrowserOption browOption)
        {
            try
            {
                if (browOption == Constants.BrowserOption.Web)
                {

                    // ci is post-incremented, so each call passes a distinct control name:
                    // webBrowser0, webBrowser1, and so on.
                    var WebBrowser1 = InitializeBrowser.WebBrowserInitialize(MainWindow.Reference, String.Concat("webBrowser", ci++), webLink, null, false);
                    SystemControl.IsConfigureEnabled = true;
                }

                // The temporary browser is a WPF control and must be created on the main window's
                // dispatcher thread.
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    // Exceptions thrown inside this queued delegate, such as UriFormatException
                    // from a malformed link, are raised on the dispatcher thread and do not reach
                    // the catch blocks below.
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        // The using block disposes the control once Navigate has been called and
                        // the window state has been set.
                        using (System.Windows.Controls.WebBrowser web = new WebBrowser())
                        {
                            web.SuppressScriptErrors();
                            // Passing null as postData makes this a GET request. The fourth
                            // argument adds the given text as an extra HTTP header.
                            web.Navigate(new Uri(webLink), "User-Agent: Mozilla/5.0 (Windows NT 10.0; WOW64; rv:30.0) Gecko/20100101 Firefox/30.0", null, "User-Agent: Mozilla/5.0 (Windows NT 10.0; WOW64; rv:30.0) Gecko/20100101 Firefox/30.0");
                            MainWindow.Reference.WindowState = WindowState.Normal;
                        }
                    });
                }
                else
                {
                    // Same steps as the queued delegate, run directly because the caller is
                    // already on the UI thread.
                    using (System.Windows.Controls.WebBrowser web = new WebBrowser())
                    {
                        web.SuppressScriptErrors();
                        web.Navigate(new Uri(webLink), "User-Agent: Mozilla/5.0 (Windows NT 10.0; WOW64; rv:30.0) Gecko/20100101 Firefox/30.0", null, "User-Agent: Mozilla/5.0 (Windows NT 10.0; WOW64; rv:30.0) Gecko/20100101 Firefox/30.0");
                        MainWindow.Reference.WindowState = WindowState.Normal;
                    }
                }

            }
            catch (InvalidComObjectException)
            {
                // A detached COM object is logged without its exception details.
                GeneralEvents.Reference.TraceError("Invalid Com Object, Closing this application!");
            }
            catch (COMException ex)
            {
                // COM failures during browser creation or navigation are logged together with the
                // exception.
                GeneralEvents.Reference.TraceError("COM error while opening the link", ex);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        /// <summary>
        /// Recomputes the status strip. Each pass of the loop picks one segment's trade status and
        /// label according to AppID, then maps that status to a tooltip, a brush and a
        /// ShowStatusWindow flag.
        /// </summary>
        private void SetStatusImage()
        {
            try
            {
                // Forces a full garbage collection before the loop. The method waits for pending
                // finalizers once the loop has finished.
                GC.Collect();
                string tooltipText = string.Empty;
                string statusText = string.Empty;
                // These values carry over from one pass to the next. For an AppID that none of the
                // branches handle, every pass uses TradingStop and an empty label.
                Pelralix.TradeTiger.Global.Constants.TradeStatus _currentTradeStatus = Pelralix.TradeTiger.Global.Constants.TradeStatus.TradingStop;

                Brush brush = Brushes.White;

                Brush brVal = brush;
                bool highlight;

                // counter runs from 1 to 8. ShowStatusWindow always receives this raw counter,
                // even in the branch whose switch uses counter - 1.
                for (int counter = 1; counter < 9; counter++)
                {
                    // highlight is reset on every pass and is set only in the first AppID branch.
                    // It affects only the AMOEntry brush.
                    highlight = false;
                    if (Pelralix.TradeTiger.Global.Constants.AppID == Constants.AppIDs.EDELWEISS)
                    {
                        // Shifting by one maps counters 1 to 8 onto cases 0 to 7, Pay In through
                        // Account Info.
                        switch (counter - 1)
                        {
                            case 0:
                                {
                                    _currentTradeStatus = MarketData.PayInTradeStatus;
                                    // Each case sets highlight when the segment status, as an
                                    // integer string, equals the value stored under that segment's
                                    // key in dicUserInfo.
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("")
                                        && Pelralix.TradeTiger.Global.UserInfo.dicUserInfo[""] == Convert.ToInt32(_currentTradeStatus).ToString())
                                    {
                                        highlight = true;
                                    }

                                    statusText = @"Pay In";
                                    break;
                                }
                            case 1:
                                {
                                    _currentTradeStatus = MarketData.PayOutTradeStatus;
                                    statusText = @"Pay Out";
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("GLOBAL_ORDER_STATUS")
                                        && Convert.ToInt32(_currentTradeStatus).ToString() == Pelralix.TradeTiger.Global.UserInfo.dicUserInfo["GLOBAL_ORDER_STATUS"])
                                    {
                                        highlight = true;
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    _currentTradeStatus = MarketData.EquityTradeStatus;
                                    statusText = @"Equity Trading";
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("ORDER_STATUS")
                                        && Convert.ToInt32(_currentTradeStatus).ToString() == Pelralix.TradeTiger.Global.UserInfo.dicUserInfo["ORDER_STATUS"])
                                    {
                                        highlight = true;
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    _currentTradeStatus = MarketData.FutureTradeStatus;
                                    statusText = @"Futures Trading";
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("FUTURE_ORDER_STATUS")
                                        && Convert.ToInt32(_currentTradeStatus).ToString() == Pelralix.TradeTiger.Global.UserInfo.dicUserInfo["FUTURE_ORDER_STATUS"])
                                    {
                                        highlight = true;
                                    }
                                    break;
                                }
                            case 4:
                                {
                                    _currentTradeStatus = MarketData.OptionTradeStatus;
                                    statusText = @"Options Trading";
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("OPTION_ORDER_STATUS")
                                        && Convert.ToInt32(_currentTradeStatus).ToString() == Pelralix.TradeTiger.Global.UserInfo.dicUserInfo["OPTION_ORDER_STATUS"])
                                    {
                                        highlight = true;
                                    }
                                    break;
                                }
                            case 5:
                                {
                                    _currentTradeStatus = MarketData.CurrencyTradeStatus;
                                    statusText = @"Currency Trading";
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("CURRENCY_ORDER_STATUS")
                                        && Convert.ToInt32(_currentTradeStatus).ToString() == Pelralix.TradeTiger.Global.UserInfo.dicUserInfo["CURRENCY_ORDER_STATUS"])
                                    {
                                        highlight = true;
                                    }
                                    break;
                                }
                            case 6:
                                {
                                    _currentTradeStatus = MarketData.CurrencyOptionTradeStatus;
                                    statusText = @"Currency Options Trading";
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("CURRENCY_OPTION_ORDER_STATUS")
                                        && Convert.ToInt32(_currentTradeStatus).ToString() == Pelralix.TradeTiger.Global.UserInfo.dicUserInfo["CURRENCY_OPTION_ORDER_STATUS"])
                                    {
                                        highlight = true;
                                    }
                                    break;
                                }
                            case 7:
                                {
                                    _currentTradeStatus = MarketData.AccountInfoTradeStatus;
                                    statusText = @"Account Info";
                                    // In both branches that handle Account Info, the account
                                    // summary is turned off while that status is AMOEntry or
                                    // OpenMarket, and turned on for any other status.
                                    if (AddScripWindow != null)
                                    {
                                        if (_currentTradeStatus == Constants.TradeStatus.AMOEntry || _currentTradeStatus == Constants.TradeStatus.OpenMarket)
                                        {
                                            AddScripWindow.AccountSummary = false;
                                        }
                                        else
                                        {
                                            AddScripWindow.AccountSummary = true;
                                        }
                                    }
                                    if (Pelralix.TradeTiger.Global.UserInfo.dicUserInfo.ContainsKey("ACCOUNT_INFO_STATUS")
                                        && Convert.ToInt32(_currentTradeStatus).ToString() == Pelralix.TradeTiger.Global.UserInfo.dicUserInfo["ACCOUNT_INFO_STATUS"])
                                    {
                                        highlight = true;
                                    }
                                    break;
                                }
                        }
                    }
                    else if (Pelralix.TradeTiger.Global.Constants.AppID == Constants.AppIDs.EDELWEISS_WEB)
                    {
                        // This branch switches on the raw counter, so counter 1 is skipped and
                        // counters 2 to 8 map to Pay Out through Account Info. Pay In is never
                        // shown here.
                        switch (counter)
                        {
                            case 0:
                                // continue skips the status switch and SetStatusContent for this
                                // counter.
                                continue;
                            case 1:
                                continue;
                            case 2:
                                {
                                    _currentTradeStatus = MarketData.PayOutTradeStatus;
                                    statusText = @"Pay Out";
                                    break;
                                }
                            case 3:
                                {
                                    _currentTradeStatus = MarketData.EquityTradeStatus;
                                    statusText = @"Equity Trading";
                                    break;
                                }
                            case 4:
                                {
                                    _currentTradeStatus = MarketData.FutureTradeStatus;
                                    statusText = @"Futures Trading";
                                    break;
                                }
                            case 5:
                                {
                                    _currentTradeStatus = MarketData.OptionTradeStatus;
                                    statusText = @"Options Trading";
                                    break;
                                }
                            case 6:
                                {
                                    _currentTradeStatus = MarketData.CurrencyTradeStatus;
                                    statusText = @"Currency Trading";
                                    break;
                                }
                            case 7:
                                {
                                    _currentTradeStatus = MarketData.CurrencyOptionTradeStatus;
                                    statusText = @"Currency Options Trading";
                                    break;
                                }
                            case 8:
                                {
                                    _currentTradeStatus = MarketData.AccountInfoTradeStatus;
                                    statusText = @"Account Info";
                                    if (AddScripWindow != null)
                                    {
                                        if (_currentTradeStatus == Constants.TradeStatus.AMOEntry || _currentTradeStatus == Constants.TradeStatus.OpenMarket)
                                        {
                                            AddScripWindow.AccountSummary = false;
                                        }
                                        else
                                        {
                                            AddScripWindow.AccountSummary = true;
                                        }
                                    }

                                    break;
                                }
                        }
                    }
                    else if (Pelralix.TradeTiger.Global.Constants.AppID == Constants.AppIDs.EDELWEISS_DONGLE)
                    {
                        // Only counter 1 shows a status (Pay In). Counters 2 to 8 skip the rest of
                        // the pass.
                        if (counter == 1)
                        {
                            _currentTradeStatus = MarketData.PayInTradeStatus;
                            statusText = @"Pay In";
                        }
                        else if (counter >= 2 && counter <= 8)
                        {
                            continue;
                        }
                    }

                    // Example: if the status is AMOEntry and highlight is true, the tooltip is
                    // "AMO Entry - " plus the label, the brush is LimeGreen, and the status window
                    // flag is true.
                    switch ((int)_currentTradeStatus)
                    {
                        case (int)Constants.TradeStatus.TradingStop:
                            tooltipText = @"Trade Stopped - " + statusText;
                            brVal = Constants.RedBrush;
                            // Only OpenMarket and AMOEntry pass true to ShowStatusWindow. Every
                            // other status passes false.
                            ShowStatusWindow(counter, false);
                            GeneralEvents.Reference.Trace(tooltipText);
                            break;
                        case (int)Constants.TradeStatus.Close:
                            tooltipText = @"Market Closed - " + statusText;
                            brVal = Constants.RedBrush;
                            ShowStatusWindow(counter, false);
                            // Close is the only status that also calls ShowMarketClosedMessage,
                            // with the segment label.
                            ShowMarketClosedMessage(statusText);
                            GeneralEvents.Reference.Trace(tooltipText);
                            break;
                        case (int)Constants.TradeStatus.OpenMarket:
                            tooltipText = @"Trade Open - " + statusText;
                            brVal = Constants.GreenBrush;
                            ShowStatusWindow(counter, true);
                            GeneralEvents.Reference.Trace(tooltipText);
                            break;
                        case (int)Constants.TradeStatus.AMOEntry:
                            tooltipText = @"AMO Entry - " + statusText;
                            // AMOEntry is the only status whose brush depends on highlight:
                            // LimeGreen when highlighted, Yellow otherwise.
                            brVal = highlight ? Brushes.LimeGreen : Brushes.Yellow;
                            ShowStatusWindow(counter, true);
                            GeneralEvents.Reference.Trace(tooltipText);
                            break;
                        default:
                            // Any status value not listed above is shown as red with a "Trade
                            // Closed" tooltip.
                            tooltipText = @"Trade Closed - " + statusText;
                            brVal = Constants.RedBrush;
                            ShowStatusWindow(counter, false);
                            GeneralEvents.Reference.Trace(tooltipText);
                            break;
                    }

                    // Called once for each pass that is not skipped, so the number of calls
                    // depends on the AppID branch.
                    SetStatusContent(tooltipText, brVal);

                    // Only tooltipText is cleared. statusText keeps its last value until a later
                    // branch sets it again.
                    tooltipText = string.Empty;
                }

                // Blocks until finalizers queued by the collection above have run.
                GC.WaitForPendingFinalizers();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.TraceException(exception);
            }
        }

        #endregion
    }
}
