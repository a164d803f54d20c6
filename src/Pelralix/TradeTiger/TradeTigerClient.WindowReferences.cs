/*
 * Connects the client's handlers to the events and callbacks of the order report utility, the
 * message board, RequestUtilityNew and ReportsUtility, so that requests raised by those modules
 * reach this client. WindowReferences must run before those modules raise any request. Handlers
 * added with += join any existing subscribers, while those assigned with = replace the previous
 * one. The other methods are targets of this wiring: they open the limit statement on the UI
 * thread, rebuild and show user settings, open links after an unlock check and show DP alerts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MessageBoard;
using Pelralix.TradeTiger.ReportServices;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// To initialize all Message window
        /// </summary>
        internal void WindowReferences()
        {
            // An exception stops the wiring at that point, so every later handler stays unset, and
            // it is only logged.
            try
            {
                // The order report utility is made when it is first touched, so the callbacks land
                // on the made instance; its events take the client's handlers.
                OrderReport.RequestUtility references = OrderReport.RequestUtility.OBJRequestMastyerHolder;
                // These handlers are added with +=, so calling WindowReferences a second time
                // would run each of them twice per event.
                references.OnPreReqsend += new OrderReport.RequestUtility.OnPreReqHandler(this.OnPreReqsend);
                references.OnScripReq += new OrderReport.RequestUtility.OnScripReqHandler(this.OnScripReq);
                references.OnOrderTradeConfirmation += new OrderReport.RequestUtility.OnOrderTradeConfirmationHandler(this.OnOrderTradeConfirmation);
                references.OnRaiseReportWnd += new OrderReport.RequestUtility.OnRaiseReportWndHandler(this.OnRaiseReportWnd);
                references.OnGraphMarketPriceRequest += new OrderReport.RequestUtility.OnGraphRequestMarketPriceHanlder(this.OnGraphRequestMarketPrice);
                references.OnDynaColor += new OrderReport.RequestUtility.OnDynamicColor(this.OnDynamicColor);
                references.OnDpAlert += new OrderReport.RequestUtility.OnDpAlertHandler(this.OnDpAlert);

                MainWindow.Reference.MessageBoard.OnOpenLink += new MessageBoardControl.OnOpenLinkHandler(this.OnOpenLink);
                MainWindow.Reference.MessageBoard.OnOpenUserSettings += new MessageBoardControl.OnOpenUserSettingsArgs(this.OnOpenUserSettings);

                // These members are assigned with =, which C# allows only for delegate fields or
                // properties, not events, so each assignment replaces any earlier handler;
                // OnDpAlert alone is added with +=.
                RequestUtilityNew.ObjRequestUtilityNew.OnPreReqsend = new Action<string>(this.OnPreReqsend);
                RequestUtilityNew.ObjRequestUtilityNew.OnLimitStmtReq = new Action(this.OnLimitStmtReq);
                RequestUtilityNew.ObjRequestUtilityNew.OnDpAlert += new Action(this.OnDpAlert);
                RequestUtilityNew.ObjRequestUtilityNew.OnScripReq = new Action<List<MarketWatchItem>, bool>(this.OnScripReq);
                RequestUtilityNew.ObjRequestUtilityNew.OnOrderTradeConfirmation = new Action<string, BrushColor>(this.OnOrderTradeConfirmation);

                // These callbacks are static members of ReportsUtility, assigned the same way, so
                // one client instance owns them.
                Pelralix.TradeTiger.ReportServices.ReportsUtility.OnChildCreationCompleted = new Action(this.CreationComplete);
                Pelralix.TradeTiger.ReportServices.ReportsUtility.OnMsgConfirmation = new Action<ReportsName>(this.OnMsgConfirmation);
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
            }
        }

        private void OnLimitStmtReq()
        {
            try
            {
                // Invoke runs OpenLimitStatement on the main window's UI thread and blocks the
                // calling thread until it returns.
                object test = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.OpenLimitStatement));
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
            }
        }

        private void OnOpenUserSettings()
        {
            try
            {
                // Nothing happens unless the session ID is positive.
                if (Constants.SessionID <= 0) return;

                // The settings window is made anew before it is shown again, so it reopens fresh.
                MainWindow.Reference.CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);

                // ManageWindowState then handles the rebuilt window, and afterwards the General
                // tab is given focus.
                bool isAdavance = GlobalMethods.ManageWindowState(MainWindow.Reference, Constants.SHOW_USER_SETTING_TAB, true);

                bool getSageSettings = UserSettingsWindow.TiGeneral.Focus();
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
            }
        }

        /// <summary>
        /// To get the respond for open link
        /// </summary>
        /// <param name="e">Inc Message</param>
        /// <param name="smtp">option</param>
        /// <param name="pass"></param>
        private void OnOpenLink(string e, Constants.BrowserOption smtp, string pass)
        {
            try
            {
                // When the terminal is not locked, the link opens directly; when it is locked,
                // UnLock is called and the link opens only if IsUnlockSucces is then true, and the
                // flag is reset to false so the next locked request asks again.
                if (Constants.IsTerminalLocked == false)
                {
                    WebLinks.OpenLink(MainWindow.Reference, e, e);
                }
                else
                {
                    this.UnLock();
                    if (MainWindow.Reference.IsUnlockSucces == true)
                    {
                        WebLinks.OpenLink(MainWindow.Reference, e, e);
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
            }
        }
        #region OrderReportUtility

        /// <summary>
        /// To get the amount of Dp alert
        /// </summary>
        private void OnDpAlert()
        {
            // Target of the OnDpAlert wiring on both request utilities; it forwards the request to
            // the message board.
            MainWindow.Reference.MessageBoard.DPAlerts();
        }
        #endregion OrderReportUtility
    }
}
