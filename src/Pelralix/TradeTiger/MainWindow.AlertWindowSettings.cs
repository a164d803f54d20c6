/*
 * Rebuilds alert windows from saved string-array records, sends news and events requests and
 * reconnects to module instances held in AppSettings, and supplies small helpers for server
 * selection, web links, the browser dialog, add-on updates and the notification badge. Both alert
 * restore methods follow one sequence: create an AlertWindow, add it to lstAlertWindows, set its
 * owner, wire its events to MainWindow handlers, copy the position of the previous Alert, fill
 * fields from fixed array indexes, show it, and make it the new Alert. They read different index
 * layouts from the record. If anything throws before Show, the catch logs the exception and
 * discards the half-built window. The request and reconnect paths pick their target by a
 * Constants.NewsNeventsModuleType value and log failures instead of throwing.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Application = System.Windows.Application;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Clipboard = System.Windows.Clipboard;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using CornerRadius = System.Windows.CornerRadius;
using DataFormats = System.Windows.DataFormats;
using DialogResult = System.Windows.Forms.DialogResult;
using Exception = System.Exception;
using FontFamily = System.Windows.Media.FontFamily;
using FontStyle = System.Windows.FontStyle;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using Path = System.IO.Path;
using Point = System.Windows.Point;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using NameValueCollection = System.Collections.Specialized.NameValueCollection;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using SystemColors = System.Windows.SystemColors;
using Thickness = System.Windows.Thickness;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using Pelralix.TradeTiger.Global;
using Microsoft.Web.WebView2.WinForms;
using FeedStructures;
using System.ServiceModel;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.DataModel;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /* .This function will be called when we are reading the alert form this. 
         * And It is used to Restore the Running instances of the alert(in case of restart also) */
        void SetAlertWindowSettings(string[] alertData)
        {
            // Kept in a local as well as the wndAlertWindow field, so the catch can still reach
            // the window from this attempt. If the constructor throws, it stays null and the catch
            // only logs.
            AlertWindow newAlertWindow = null;
            try
            {
                // Any window recorded as last clicked is forgotten before the new alert window is
                // created.
                if (AppSettings.LastClickedWindow != null)
                {
                    AppSettings.LastClickedWindow = null;
                }

                wndAlertWindow = newAlertWindow = new AlertWindow();
                // The window is added to the list and given its owner before any field is read, so
                // a record that fails parsing later leaves an unshown window that the catch removes
                // from lstAlertWindows and closes.
                lstAlertWindows.Add(wndAlertWindow);
                wndAlertWindow.Owner = this;

                // OrderClickEvent and OrderClickEventnew both go to
                // wndAlertWindow_OrderClickEvent, so either delegate ends in the same MainWindow
                // handler name.
                wndAlertWindow.OrderClickEvent += new AlertWindow.OrderClickHandler(wndAlertWindow_OrderClickEvent);
                wndAlertWindow.OrderClickEventnew += new AlertWindow.OrderClickHandlerNew(wndAlertWindow_OrderClickEvent);
                wndAlertWindow.ViewDetailclick += new AlertWindow.ViewDetailHandler(wndAlertWindow_ViewDetailclick);
                wndAlertWindow.OrderReportclick += new AlertWindow.OrderReportClickHandler(wndAlertWindow_OrderReportclick);
                wndAlertWindow.MarketPriceRequest += new AlertWindow.OnMarketPriceRequestHandler(wndAlertWindow_MarketPriceRequest);
                wndAlertWindow.CheckforGraphOpen += new AlertWindow.CheckforGraphOpenHandler(wndAlertWindow_CheckforGraphOpen);
                wndAlertWindow.Activated += wndAlertWindow_Activated;
                // Record layout read here: 18 alert id, 10 alert type, 11 exchange, 12
                // twScripcode, 14 and 15 condition codes, 20 scrip code. A record with fewer than
                // 19 entries throws at this line. One with 19 or 20 entries gets through the
                // earlier reads and throws at index 20, and the catch handles either case.
                wndAlertWindow.Alert_ID = alertData[18];
                wndAlertWindow.AlertType = alertData[10];

                // Each restored window takes the Top/Left of the previously restored one, so a run
                // of restores opens at one spot. On the first restore, while Alert is still null,
                // WPF's default placement applies.
                if (Alert != null)
                {
                    wndAlertWindow.Top = Alert.Top;
                    wndAlertWindow.Left = Alert.Left;
                }

                wndAlertWindow.Exchange = alertData[11];
                // A restored alert is marked running as soon as it is rebuilt.
                wndAlertWindow.IsRunningStatus = true;
                wndAlertWindow.twScripcode = alertData[12];

                // The condition code in index 15 is compared as a string against the numeric enum
                // values rendered by Convert.ToString, so the saved text must match the enum value
                // exactly; an unmatched value leaves PriceCondition and ConditionalRule unset.
                string conditionType = alertData[15];
                // The record array may hold null entries. A null code skips the whole block and
                // leaves both condition fields unset.
                if (conditionType != null)
                {
                    // The branches are tested in order, so if two enums share a numeric value, the
                    // first matching branch wins. In this branch, index 14 is cast to
                    // PriceCondition and index 15 to ToolsCondition, and their names become the
                    // stored text. A non-numeric index 14 throws a FormatException, which lands in
                    // the catch.
                    if (conditionType == Convert.ToString((int)Constants.PriceCondition.PriceZone))
                    {
                        wndAlertWindow.PriceCondition = ((Constants.PriceCondition)Convert.ToInt32(alertData[14])).ToString();
                        wndAlertWindow.ConditionalRule = ((Constants.ToolsCondition)Convert.ToInt32(alertData[15])).ToString();
                    }
                    else if (conditionType == Convert.ToString((int)Constants.Alert1ZoneCondition.InsideZone))
                    {
                        // In this branch and the three below, index 15 already equals the
                        // InsideZone or BreakOutSpot value, so the cast gives that member back.
                        // ConditionalRule becomes its name, and PriceCondition becomes a fixed
                        // ZAlertType name.
                        wndAlertWindow.PriceCondition = Constants.ZAlertType.PriceZone.ToString();
                        wndAlertWindow.ConditionalRule = ((Constants.Alert1ZoneCondition)Convert.ToInt32(alertData[15])).ToString();
                    }
                    else if (conditionType == Convert.ToString((int)Constants.Alert2ZoneCondition.InsideZone))
                    {
                        wndAlertWindow.PriceCondition = Constants.ZAlertType.AlertZone.ToString();
                        wndAlertWindow.ConditionalRule = ((Constants.Alert2ZoneCondition)Convert.ToInt32(alertData[15])).ToString();
                    }
                    else if (conditionType == Convert.ToString((int)Constants.Alert3ZoneCondition.InsideZone))
                    {
                        wndAlertWindow.PriceCondition = Constants.ZAlertType.AlertZone2.ToString();
                        wndAlertWindow.ConditionalRule = ((Constants.Alert3ZoneCondition)Convert.ToInt32(alertData[15])).ToString();
                    }
                    else if (conditionType == Convert.ToString((int)Constants.ZBreakOut.BreakOutSpot))
                    {
                        wndAlertWindow.PriceCondition = Constants.ZAlertType.BreakOutSpot.ToString();
                        wndAlertWindow.ConditionalRule = ((Constants.ZBreakOut)Convert.ToInt32(alertData[15])).ToString();
                    }
                }

                // The parse-and-print round trip normalises the code: "0500" or " 500 " becomes
                // "500". A null entry becomes "0", and non-numeric text throws.
                wndAlertWindow.ScripCode = Convert.ToInt32(alertData[20]).ToString();
                // Show runs only after every field has parsed. Alert is updated after Show, so a
                // failed record never becomes the position source for the next restore.
                wndAlertWindow.Show();
                Alert = wndAlertWindow;
            }
            catch (Exception exp)
            {
                TSLExceptionLogger.Instance.WriteLog("Exception in SetAlertWindowSettings >>" + exp);
                // Only a window that never became visible is removed and closed. A window that was
                // already shown stays open and stays in lstAlertWindows.
                if (newAlertWindow != null && !newAlertWindow.IsVisible)
                {
                    lstAlertWindows.Remove(newAlertWindow);
                    newAlertWindow.Close();
                }
            }
        }

        /// <summary>
        /// Uses a shorter layout than SetAlertWindowSettings: 2 exchange, 3 twScripcode, 11 scrip
        /// code, and 14/15 condition codes only when present. It sets neither Alert_ID nor
        /// AlertType, and it subscribes neither OrderClickEventnew nor OrderReportclick.
        /// </summary>
        void RestoreAlertWindow(string[] alertData)
        {
            AlertWindow newAlertWindow = null;
            try
            {
                if (AppSettings.LastClickedWindow != null)
                {
                    AppSettings.LastClickedWindow = null;
                }

                wndAlertWindow = newAlertWindow = new AlertWindow();
                lstAlertWindows.Add(wndAlertWindow);
                wndAlertWindow.Owner = this;

                // Only four custom events plus Activated are wired here.
                wndAlertWindow.OrderClickEvent += new AlertWindow.OrderClickHandler(wndAlertWindow_OrderClickEvent);
                wndAlertWindow.ViewDetailclick += new AlertWindow.ViewDetailHandler(wndAlertWindow_ViewDetailclick);
                wndAlertWindow.MarketPriceRequest += new AlertWindow.OnMarketPriceRequestHandler(wndAlertWindow_MarketPriceRequest);
                wndAlertWindow.CheckforGraphOpen += new AlertWindow.CheckforGraphOpenHandler(wndAlertWindow_CheckforGraphOpen);
                wndAlertWindow.Activated += wndAlertWindow_Activated;

                if (Alert != null)
                {
                    wndAlertWindow.Top = Alert.Top;
                    wndAlertWindow.Left = Alert.Left;
                }

                // Indexes 2 and 3 are read unguarded, so a record with fewer than four entries
                // throws here and the catch discards the window.
                wndAlertWindow.Exchange = alertData[2];
                wndAlertWindow.IsRunningStatus = true;
                wndAlertWindow.twScripcode = alertData[3];

                // The length test admits only records that hold index 15, so shorter records skip
                // the condition block.
                if (alertData.Length >= 16)
                {
                    string conditionType = alertData[15];
                    if (conditionType != null)
                    {
                        // Same branch order and casts as SetAlertWindowSettings, so the same
                        // record text gives the same PriceCondition and ConditionalRule.
                        if (conditionType == Convert.ToString((int)Constants.PriceCondition.PriceZone))
                        {
                            wndAlertWindow.PriceCondition = ((Constants.PriceCondition)Convert.ToInt32(alertData[14])).ToString();
                            wndAlertWindow.ConditionalRule = ((Constants.ToolsCondition)Convert.ToInt32(alertData[15])).ToString();
                        }
                        else if (conditionType == Convert.ToString((int)Constants.Alert1ZoneCondition.InsideZone))
                        {
                            wndAlertWindow.PriceCondition = Constants.ZAlertType.PriceZone.ToString();
                            wndAlertWindow.ConditionalRule = ((Constants.Alert1ZoneCondition)Convert.ToInt32(alertData[15])).ToString();
                        }
                        else if (conditionType == Convert.ToString((int)Constants.Alert2ZoneCondition.InsideZone))
                        {
                            wndAlertWindow.PriceCondition = Constants.ZAlertType.AlertZone.ToString();
                            wndAlertWindow.ConditionalRule = ((Constants.Alert2ZoneCondition)Convert.ToInt32(alertData[15])).ToString();
                        }
                        else if (conditionType == Convert.ToString((int)Constants.Alert3ZoneCondition.InsideZone))
                        {
                            wndAlertWindow.PriceCondition = Constants.ZAlertType.AlertZone2.ToString();
                            wndAlertWindow.ConditionalRule = ((Constants.Alert3ZoneCondition)Convert.ToInt32(alertData[15])).ToString();
                        }
                        else if (conditionType == Convert.ToString((int)Constants.ZBreakOut.BreakOutSpot))
                        {
                            wndAlertWindow.PriceCondition = Constants.ZAlertType.BreakOutSpot.ToString();
                            wndAlertWindow.ConditionalRule = ((Constants.ZBreakOut)Convert.ToInt32(alertData[15])).ToString();
                        }
                    }
                }

                // Index 11 is read whatever the record length, so a record shorter than 12 entries
                // fails here, and the catch removes the unshown window from lstAlertWindows.
                wndAlertWindow.ScripCode = Convert.ToInt32(alertData[11]).ToString();
                // As in SetAlertWindowSettings, the window is shown and becomes the position
                // source only after the scrip code parses.
                wndAlertWindow.Show();
                Alert = wndAlertWindow;
            }
            catch (Exception exp)
            {
                TSLExceptionLogger.Instance.WriteLog("Exception in RestoreAlertWindow >>" + exp);
                // The cleanup matches SetAlertWindowSettings: only a window that was never shown
                // is dropped from the list and closed.
                if (newAlertWindow != null && !newAlertWindow.IsVisible)
                {
                    lstAlertWindows.Remove(newAlertWindow);
                    newAlertWindow.Close();
                }
            }
        }

        /// <summary>
        /// Sends the market item to the module instance chosen by newsType, after showing
        /// "REQUESTED..." in the status bar. The CA, ANews and Earnings branches act only when
        /// their AppSettings instance exists. Any other type does nothing, and stConnectStatus
        /// stays null.
        /// </summary>
        private  void SetCANewsGrid(Constants.NewsNeventsModuleType newsType, MarketWatchItem market)
        {
            // Declared outside the try so the trace write after the catch can read it:
            // "REQUESTED..." when a branch ran, otherwise null.
            string stConnectStatus=null;
            try
            {
                switch (newsType)
                {

                    case Constants.NewsNeventsModuleType.CA:
                        if (AppSettings.NewCA != null)
                        {
                            stConnectStatus = "REQUESTED...";
                            StatusBar(stConnectStatus, "", false);

                            AppSettings.NewCA.SubmitRequest(market);
                        }
                        break;

                    case Constants.NewsNeventsModuleType.ANews:
                            if (AppSettings.NewAN != null)
                            {
                                stConnectStatus = "REQUESTED...";
                                StatusBar(stConnectStatus, "", false);
                                AppSettings.NewAN.SubmitRequest(market);
                            }
                        break;

                    case Constants.NewsNeventsModuleType.Earnings:
                        // Before submitting, the Earnings module has its IsSubscibeReq flag
                        // cleared.
                        if (AppSettings.NewEarnings != null)
                        {
                            stConnectStatus = "REQUESTED...";
                            StatusBar(stConnectStatus, "", false);
                            AppSettings.NewEarnings.IsSubscibeReq = false;
                            AppSettings.NewEarnings.SubmitRequest(market);

                        }
                        break;

                    case Constants.NewsNeventsModuleType.IPOInfo:
                        {
                            stConnectStatus = "REQUESTED...";
                            StatusBar(stConnectStatus, "", false);
                            AppSettings.NewIpo.SubmitRequest(market);
                        }

                        break;

                }
            }
            catch (Exception exp)
            {
                // Although the message names IPOInfo, this catch covers every branch of the
                // switch.
                TSLExceptionLogger.Instance.WriteLog("ExceptioninIPOInfo >>" + exp);
            }
            // Placed after the try/catch, so the trace is written whether the request succeeded,
            // threw or matched no case.
            bool retStatus = ExceptionLogger.TraceWrite((string)stConnectStatus, true);

        }

        /// <summary>
        /// Each case acts only when its tool window exists and IsVisible is true, so a hidden or
        /// never-created window gets no reconnect. Types without a case, ANews among them, do
        /// nothing here.
        /// </summary>
        private  void ReConnect(Constants.NewsNeventsModuleType newsType)
        {
            try
            {
                switch (newsType)
                {
                    
                    case Constants.NewsNeventsModuleType.CA:

                        if (ToolWndCA != null)
                        {


                            if (ToolWndCA.IsVisible)
                            {

                                // The reconnect flag is set before ReConnectRequest is called.
                                AppSettings.NewCA.IsCAReconnect = true;
                                AppSettings.NewCA.ReConnectRequest();
                            }
                        }
                        break;

                    case Constants.NewsNeventsModuleType.Earnings:

                        if (ToolWndEarnings != null)
                        {


                            if (ToolWndEarnings.IsVisible)
                            {

                                // The Earnings reconnect flag is set and the initial-load flag
                                // cleared before ReConnectEarnings is called.
                                AppSettings.NewEarnings.IsEReconnect = true;
                                AppSettings.NewEarnings.IsInitialELoad = false;
                                AppSettings.NewEarnings.ReConnectEarnings();
                            }
                        }
                        break;

                
                    // All four IPO module types share one reconnect path. The tab selected in the
                    // IPO window decides which request is sent.
                    case Constants.NewsNeventsModuleType.IPOInfo:
                    case Constants.NewsNeventsModuleType.CurrentIPO:
                    case Constants.NewsNeventsModuleType.NewListIPO:
                    case Constants.NewsNeventsModuleType.TobeListedIPO:
                        {

                            if (ToolWndIPO != null)
                            {
                                if (ToolWndIPO.IsVisible)
                                {

                                    // Both dates are cut to midnight, so only the calendar day
                                    // counts. A response at 15:30 yesterday against exchange time
                                    // 09:15 today compares midnight-yesterday with midnight-today,
                                    // which is less than zero: the data is reset and stamped with
                                    // today's exchange time. Any two times on the same day compare
                                    // equal and skip the reset.
                                    DateTime resdt = AppSettings.NewIpo.IPOResponseDt;
                                    DateTime ResponseDt = new DateTime(resdt.Year, resdt.Month, resdt.Day, 0, 0, 0);
                                    DateTime defaultDt = Constants.ExchangeTime;
                                    DateTime exchangeDt = new DateTime(defaultDt.Year, defaultDt.Month, defaultDt.Day, 0, 0, 0);
                                    if (DateTime.Compare(ResponseDt, exchangeDt) < 0)
                                    {
                                        AppSettings.NewIpo.ResetIPOInfo();
                                        AppSettings.NewIpo.IPOResponseDt = Constants.ExchangeTime;
                                    }

                                    // Tabs are checked in this order, and the first selected one
                                    // wins. Upcoming uses ReConnectIpo; open now, new listing and
                                    // to be listed send GetSubmitJson with 1, 2 or 3. With no tab
                                    // selected, no request is sent.
                                    if (AppSettings.NewIpo.tiUpCommingIPO.IsSelected)
                                        AppSettings.NewIpo.ReConnectIpo();
                                    else if (AppSettings.NewIpo.tiOpenNow.IsSelected)
                                        AppSettings.TSClient.SendRequest(Convert.ToString(AppSettings.NewIpo.GetSubmitJson(1)), false);
                                    else if (AppSettings.NewIpo.tiNewListing.IsSelected)
                                        AppSettings.TSClient.SendRequest(Convert.ToString(AppSettings.NewIpo.GetSubmitJson(2)), false);
                                    else if (AppSettings.NewIpo.tiTobeListed.IsSelected)
                                        AppSettings.TSClient.SendRequest(Convert.ToString(AppSettings.NewIpo.GetSubmitJson(3)), false);
                                }
                            }

                        }
                        break;


                    case Constants.NewsNeventsModuleType.MACROECONO:
                        if (ToolWndMACRO != null)
                        {
                            if (ToolWndMACRO.IsVisible)
                            {
                                // The macro module is null-checked because a visible MACRO window
                                // alone does not guarantee that AppSettings.NewMacro is set.
                                if (AppSettings.NewMacro != null)
                                {
                                    AppSettings.NewMacro.IsMacroReconnect = true;
                                    AppSettings.NewMacro.ReConnectMacro();
                                }
                            }
                        }
                      
                        break;



                    
                    case Constants.NewsNeventsModuleType.Events:
                        if (ToolWndNewsNEvents != null)
                        {
                            if (ToolWndNewsNEvents.IsVisible)
                            {
                                if (AppSettings.NETodaysEvents != null)
                                {

                                    // Same day-rollover test as the IPO path. Only when the stored
                                    // events date is an earlier day are the events flagged,
                                    // re-stamped, reset and requested again. StartstopTimer(false)
                                    // runs either way.
                                    DateTime resdt = AppSettings.NETodaysEvents.EventsResponsedt;
                                    DateTime resonsedt = new DateTime(resdt.Year, resdt.Month, resdt.Day, 0, 0, 0);
                                    DateTime defaultDt = Constants.ExchangeTime;
                                    DateTime exchangeDt = new DateTime(defaultDt.Year, defaultDt.Month, defaultDt.Day, 0, 0, 0);
                                    if (DateTime.Compare(resonsedt, exchangeDt) < 0)
                                    {
                                        AppSettings.NETodaysEvents.IsEventsReconnect = true;
                                        AppSettings.NETodaysEvents.EventsResponsedt = Constants.ExchangeTime;
                                        AppSettings.NETodaysEvents.ResetEvents();

                                        AppSettings.TSClient.SendRequest(Helper.GetEventsRequestJson(), false);
                                    }
                                    AppSettings.NETodaysEvents.StartstopTimer(false);

                                }



                                // This reconnect runs whenever the news and events window is
                                // visible, even if NETodaysEvents is null.
                                AppSettings.NewAN.IsANReconnect = true;
                                AppSettings.NewAN.ReConnectNewsNEvents();
                            }
                        }
                        break;

                    // None and any unlisted type fall through with no action.
                    case Constants.NewsNeventsModuleType.None:
                        break;
                    default:
                        break;
                }
            }
            catch(Exception exp)
            {
                TSLExceptionLogger.Instance.WriteLog("Exception in ReConnecting  >>" + exp);
            }
        }

        /// <summary>
        /// Auto selection is applied only after the server list is loaded. When
        /// AppSettings.ServerSettings is null, FeedSettings.Create runs first, because LoadServers
        /// dereferences that property.
        /// </summary>
        private void SetAutoServerSelection(bool isAutoServerSelection)
        {
            if (AppSettings.ServerSettings == null)
            {
                FeedSettings.Create(this, null, null);
            }
            AppSettings.ServerSettings.LoadServers();
            // Auto selection ends up true only when it is requested and Constants.IsLDAvailable is
            // true. Requested with IsLDAvailable false gives false, and not requested gives false.
            // The same value goes to both the constant and ServerSettings.
            Constants.IsAutoServerSelection = isAutoServerSelection ? Constants.IsLDAvailable : false;
            AppSettings.ServerSettings.SetAutoServerSelection(isAutoServerSelection ? Constants.IsLDAvailable : false);
        }

        private static bool IsLinkForUri(KeyValuePair<string, string> link, Uri uri)
        {
            return string.Equals(link.Key.Trim(), uri.ToString().Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same trimmed, case-insensitive ordinal comparison as IsLinkForUri, against a plain key
        /// string.
        /// </summary>
        private static bool IsLinkForKey(KeyValuePair<string, string> link, string key)
        {
            return string.Equals(link.Key.Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private void OpenNpsLink(string url, string title)
        {
            // Opens the link in a new window and then clears NpsData, so the same data is not used
            // again.
            Helper.OpenWebLink(this, url, title, WebLinks.OpenNewWindow);
            Constants.NpsData = null;
        }

        private void ShowBrowserWindow(string pathname)
        {
            BrowserWindow myBrowserWindow = new BrowserWindow(pathname);
            myBrowserWindow.Owner = this;
            // The dialog is sized to 75% of the main window: 1200 × 800 gives 900 × 600, centred
            // on the owner.
            myBrowserWindow.Width = this.Width - (this.Width * 0.25);
            myBrowserWindow.Height = this.Height - (this.Height * 0.25);
            myBrowserWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Focus restore is Auto only while the modal dialog is open. ShowDialog blocks until
            // the dialog closes, and the setting then goes back to None.
            Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            bool? dialogResult = myBrowserWindow.ShowDialog();
            Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            // The file name is "WTP_" plus the characters of TTLVersion from index 6 on. A version
            // of exactly six characters gives "WTP_", and a shorter one throws. FileMode.Create
            // overwrites any previous file. The file holds the binary-serialised date part of
            // ExchangeTime, recorded each time the dialog closes.
            using (var fs = new System.IO.FileStream(Path.Combine(Helper.GetFolderPath(FoldersPath.Reference), string.Format("WTP_{0}", Constants.TTLVersion.Substring(6))), System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, Constants.ExchangeTime.Date);
                fs.Close();
            }
        }

        /// <summary>
        /// Wraps LaunchWebBrowser so that any exception is logged instead of reaching the caller.
        /// </summary>
        private void LaunchWebBrowserSafe(string pathname, bool istophtml, BrowserOptions browserOption)
        {
            try
            {
                LaunchWebBrowser(pathname, istophtml, browserOption);
            }
            catch (Exception exp)
            {
                TSLExceptionLogger.Instance.WriteLog("Exception in LaunchWebBrowser >>" + exp);
            }
        }

        /// <summary>
        /// Matches the name against the prefix plus the first space-separated word of the title:
        /// prefix "tw" and title "Market News" give "twMarket". The match is exact and
        /// case-sensitive. A title with a leading space yields an empty first word, leaving the
        /// prefix alone, and a null title throws.
        /// </summary>
        private static bool IsToolWindowForTitle(ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWindow, string namePrefix, string title)
        {
            return toolWindow.Name == namePrefix + title.Split(new char[] { ' ' })[0];
        }

        /// <summary>
        /// The tool window belongs to the browser helper when its Name equals the helper's
        /// ToolWindowName exactly.
        /// </summary>
        private static bool IsToolWindowForBrowser(ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWindow, WebBrowserHelper browserHelper)
        {
            return toolWindow.Name == browserHelper.ToolWindowName;
        }

        /// <summary>
        /// When no downloaded add-on files are waiting, the result comes from CheckForUpdates.
        /// Otherwise the user is asked to restart. Yes creates the batch file and sets
        /// APPLICATION_CLOSING. Whatever the answer, this branch returns false.
        /// </summary>
        private bool CheckNewVersion()
        {
            if (!AddonDownloader.CheckFilesAvailable())
            {
                return CheckForUpdates();
            }
            if (CustomMessageBox.CustomMessageBox.Show(Constants.AddonDownloadRestartConfirmation, Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
            {
                AddonDownloader.CreateBatchFile();
                AppSettings.APPLICATION_CLOSING = true;
            }
            return false;
        }

        private void SetNotificationCount(string prefix, int count)
        {
            // The count is appended to the prefix in the current culture, so "New: " and 3 give
            // "New: 3", and a negative count shows its minus sign.
            txtNotificationCount.Text = prefix + count.ToString();
        }
    }
}
