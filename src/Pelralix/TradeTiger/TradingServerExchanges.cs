/*
 * Connects the general trade exchange to the trading client's windows and sends incoming trade
 * data to per-exchange queues. The constructor gets the GETExchange instance, initialises it,
 * attaches a handler to each of its events, starts it, and then subscribes to the static
 * TradeExchange.OnExchangeConfirmation event. Each handler takes one kind of server notification,
 * such as login status, client lists, order and trade confirmations, research, Ignite or
 * subscription messages. It passes that notification to services or controls reached through
 * MainWindow.Reference and TradeTigerClient.Reference, moving UI work onto the main window's
 * dispatcher where the code requires it. PutInQTrade picks the exchange object that matches an
 * order report header and falls back to the general exchange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using OrderResponse = Pelralix.TradeTiger.TS.Equity.OrderResponse;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    public partial class TradingServerExchanges
    {
        /// <summary>
        /// The constructor assigns only this field, taking the object from
        /// GETExchange.GetInstance(). It is the fallback queue in PutInQTrade, so it must be set
        /// before PutInQTrade runs.
        /// </summary>
        public GETExchange GenTradeExchange;
        /// <summary>
        /// The constructor leaves this field and the other exchange fields below null. PutInQTrade
        /// checks each one before use and drops data meant for an exchange that is still null.
        /// </summary>
        public NCTExchange NCTradeExchange;
        public BCTExchange BCTradeExchange;
        public NFTExchange NFTradeExchange;
        public BFTExchange BFTradeExchange;
        public MXTExchange MCXTradeExchange;
        public NXTExchange NCDEXTradeExchange;
        public MFTExchange MFTExchange;
        public NCCurrTExchange NCCurrTExchange;
        public MXCurrTExchange MXCurrTExchange;

        /// <summary>
        /// The order is Init, then every handler, then Start, then the static confirmation handler.
        /// Because the handlers are attached before Start, events that the exchange raises once it
        /// is running already have a receiver.
        /// </summary>
        public TradingServerExchanges()
        {
            // One try covers all the steps. If any step throws, the exception is logged and every
            // later step is skipped. For example, a failing Init leaves all handlers unattached
            // and Start uncalled, while the object stays assigned to GenTradeExchange.
            try
            {
                GenTradeExchange = GETExchange.GetInstance();
                GenTradeExchange.Init(Constants.ExCode.GEN, TradeTigerPath.GenTStartUpPath, TradeTigerPath.GenTShareFilePath, true, 1);
                GenTradeExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(GenTradeExchange_OnOrderTradeConfirmation);
                GenTradeExchange.OnClientListCompleted += new GETExchange.OnClientListCompletedHanlder(GenTradeExchange_OnClientListCompleted);
                GenTradeExchange.OnDisconnected += new TradeExchange.OnDisconnectedHandler(GenTradeExchange_OnDisconnected);

                GenTradeExchange.OnLogger += new TradeExchange.OnLoggerHandler(GenTradeExchange_OnLogger);
                GenTradeExchange.OnGeneral += new TradeExchange.OnGeneralHandler(GenTradeExchange_OnGeneral);
                GenTradeExchange.OnMessengerConfirmation += new TradeExchange.OnMessengerConfirmationHandler(GenTradeExchange_OnMessengerConfirmation);
                GenTradeExchange.OnResSqCallsResponce += new GETExchange.OnResSqCallsResponceHandler(GenTradeExchange_OnResSqCallsResponce);
                GenTradeExchange.OnResearchCallResponse += new GETExchange.OnResearchCallResponseHandler(GenTradeExchange_OnResearchCallResponse);
                GenTradeExchange.OnResearchStkIdeaResponse += new GETExchange.OnResearchStkIdeaResponseHandler(GenTradeExchange_OnResearchStkIdeaResponse);
                GenTradeExchange.OnResearchPerformResponse += new GETExchange.OnResearchPerformResponseHandler(GenTradeExchange_OnResearchPerformResponse);
                GenTradeExchange.OnSecondaryDisconnection += new TradeExchange.OnSecondaryDisconnectionHandler(GenTradeExchange_OnSecondaryDisconnection);
                GenTradeExchange.OnSecondaryConnection += new TradeExchange.OnSecondaryConnectionHandler(GenTradeExchange_OnSecondaryConnection);
                GenTradeExchange.OnResponseIgnitePerformance += new TradeExchange.OnResponseIgnitePerformanceHandler(GenTradeExchange_OnResponseIgnitePerformance);
                GenTradeExchange.OnIgniteSentIgniteLevelWatch += new TradeExchange.OnIgniteSentIgniteLevelWatchHandler(GenTradeExchange_OnIgniteSentIgniteLevelWatch);
                // The handler named GenTradeExchange_OnIgnSummaryResponse is attached to
                // OnResponseIgnCallPerformanceVM. OnIgnSummaryResponse and
                // OnIgniteClientSummaryResponse, on the next two lines, both go to the client
                // summary handler. A change to either handler therefore affects the events as
                // wired here, not as the names suggest.
                GenTradeExchange.OnResponseIgnCallPerformanceVM += new TradeExchange.OnIgnCallPerformanceVM(GenTradeExchange_OnIgnSummaryResponse);
                GenTradeExchange.OnIgniteClientSummaryResponse += new GETExchange.OnIgniteClientSummaryResponseHandler(GenTradeExchange_OnIgniteClientSummaryResponse);
                GenTradeExchange.OnIgnSummaryResponse += new TradeExchange.OnIgnSummaryResponseHandler(GenTradeExchange_OnIgniteClientSummaryResponse);
                GenTradeExchange.OnSubscriptionWindowClosed += new GETExchange.OnSubscriptionWindowClosedHandler(GenTradeExchange_OnSubscriptionWindowClosed);
                GenTradeExchange.OnSubscriptionDownloaded += new TradeExchange.OnSubscriptionDownloadedHandler(GenTradeExchange_OnSubscriptionDownloaded);
                GenTradeExchange.OnInitiateLogin += new TradeExchange.OnInitiateLoginHandler(GenTradeExchange_OnInitiateLogin);

                GenTradeExchange.Start();
                // This event is static on TradeExchange, so it is not tied to GenTradeExchange.
                // Each TradingServerExchanges built attaches one more handler, and each of those
                // handlers updates the bulk order control on every confirmation.
                TradeExchange.OnExchangeConfirmation += new TradeExchange.OnExchangeConfirmationHandler(On_ExchangeConfirmation);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        /// <summary>
        /// Handles the login status the exchange reports. It first updates the login panel and
        /// header, then hides the relogin prompt when the session was auto-logged in. After that it
        /// parses status1 into a StayLoginError value and shows a case-specific message or relogin
        /// path. status2 is the message text from the exchange, and some cases replace it with
        /// their own wording.
        /// </summary>
        private void GenTradeExchange_OnInitiateLogin(string status1, string status2)
        {
            string loginStatus = status1;

            // This check runs on the calling thread, before the dispatcher call below. The
            // IsOneTimeLogin flag is therefore cleared before any UI work starts.
            if (string.Equals(loginStatus, Constants.InvalidByLDLoginStatus))
            {
                Constants.IsOneTimeLogin = false;
            }

            // Dispatcher.Invoke blocks until the delegate finishes on the UI thread. The status
            // message, login panel and command buttons are therefore updated before the auto-login
            // checks below read MainWindow.Reference. When the caller is already on the UI thread,
            // Invoke runs the delegate directly.
            object obj = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
               (ThreadStart)(() =>
               {
                   Logger.Logger.Write(loginStatus + " Initiate login status.");
                   if (string.Equals(loginStatus, Constants.InvalidByLDLoginStatus))
                   {
                       Constants.LDLoginID = " ";
                   }

                   TradeTigerService.SetStatusMessage(MainWindow.Reference, "Login initiated.", false);
                   ControlPanelService.ShowLoginPanel(MainWindow.Reference, false, false);
                   AccountInformationControl.CommandBtnActive(TradeTigerClient.Reference, true);
               }));

            // This ID stays empty unless the session was auto-logged in. In that case every
            // message in the switch below uses its generic wording without a user ID.
            string strUniqueID = string.Empty;

            try
            {
                if (Constants.IsAutoLoggedIn)
                {
                    // The ID falls back to an empty string when either LoggedInData or its LoginId
                    // is null. This keeps the Length checks in the switch from throwing.
                    strUniqueID = MainWindow.Reference.LoggedInData == null || MainWindow.Reference.LoggedInData.LoginId == null ? string.Empty : MainWindow.Reference.LoggedInData.LoginId.ToString();

                    // This pattern repeats throughout the method: work on UI objects runs directly
                    // on the dispatcher's own thread, and otherwise goes through a blocking
                    // Invoke. Both branches must stay identical for the result to be the same on
                    // either thread.
                    if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        object objj = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                   (ThreadStart)(() =>
                   {
                       TradeTigerService.ReLoginVisibility(MainWindow.Reference, false);
                       AccountInformationControl.CommandBtnActive(TradeTigerClient.Reference, true);
                   }));
                    }
                    else
                    {
                        TradeTigerService.ReLoginVisibility(MainWindow.Reference, false);
                        AccountInformationControl.CommandBtnActive(TradeTigerClient.Reference, true);
                    }
                }

                // The flag is cleared on every call, whether or not it was set. Only the first
                // login notification after an auto-login hides the relogin prompt in the branch
                // above.
                Constants.IsAutoLoggedIn = false;
                TradeTigerService.SetHeaderMessageInternal(MainWindow.Reference, "Exchange Connected.", "Exchange Connected.", Colours.ExchangeConnected);
                // The LD login is shown only when IsLDAvailable is true. The header still switches
                // to the connected colour before this check, whatever the login status.
                if (Constants.IsLDAvailable == true)
                {
                    Logger.Logger.Write("TST GenTradeExchange_OnInitiateLogin If LD Available");
                    TradeTigerService.ShowLDLogin(TradeTigerClient.Reference);
                }
                BtnLogin.SwithLogIname(TradeTigerClient.Reference, true);
                Login.Login.OpenWebServices(MainWindow.Reference, false);
            }
            catch (Exception exp)
            {
                Logger.Logger.Write(exp.ToString());
            }

            // This step has its own try, so a failure in the header or web-services step above
            // does not stop the login button and tooltip from being refreshed.
            try
            {
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    object objj1 = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                    (ThreadStart)(() =>
                    {
                        ControlPanelService.SetLogin(MainWindow.Reference);
                        ControlPanelService.SetLoginToolTip(MainWindow.Reference);
                    }));
                }
                else
                {
                    ControlPanelService.SetLogin(MainWindow.Reference);
                    ControlPanelService.SetLoginToolTip(MainWindow.Reference);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Write(exp.ToString());
            }

            try
            {
                // Enum.Parse is case-sensitive. It throws ArgumentException for text that names no
                // member and ArgumentNullException for null, and the catch at the end only logs
                // either one, so no message board entry is made. A numeric string parses even when
                // it is not a defined member and then falls to the default case.
                Constants.StayLoginError LoginStatus = (Constants.StayLoginError)Enum.Parse(typeof(Constants.StayLoginError), loginStatus);

                switch (LoginStatus)
                {
                    // For this case the code builds its own message and ignores the status2 it
                    // received. For example, if an auto-login set strUniqueID to "A1", the text
                    // becomes "Dear A1, Your login session has been expired due to inactivity of
                    // one day." With no ID, it opens with "Dear Customer, ".
                    case Constants.StayLoginError.RSA:
                        try
                        {
                            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                            {
                                object on = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                           (ThreadStart)(() =>
                           {
                               TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                           }));
                            }
                            else
                            {
                                TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                            }

                        }
                        catch (Exception eex)
                        {
                            Logger.Logger.Write(ExceptionUtility.FormatExceptionStackTrace(eex));
                        }
                        status2 = string.Empty;
                        if (strUniqueID.Length > 0)
                        {
                            status2 = "Dear " + strUniqueID + ", ";
                        }
                        else
                        {
                            status2 = "Dear Customer, ";
                        }
                        status2 = status2 + "Your login session has been expired due to inactivity of one day.";
                        // The login browser opens for Constants.LoginID only when
                        // ShowReLoginMessage returns true. Otherwise the relogin prompt stays
                        // visible with no browser opened.
                        if (TradeTigerService.ShowReLoginMessage(TradeTigerClient.Reference, status2))
                        {
                            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                            {
                                object on1 = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                               (ThreadStart)(() =>
                               {
                                   NewLogin.OpenBrower(MainWindow.Reference, new List<string>() { Constants.LoginID }, string.Empty, WebLinks.OpenNewWindow);
                               }));
                            }
                            else
                            {
                                NewLogin.OpenBrower(MainWindow.Reference, new List<string>() { Constants.LoginID }, string.Empty, WebLinks.OpenNewWindow);
                            }
                        }
                        break;
                    case Constants.StayLoginError.Success:
                        Logger.Logger.Write("SHG2 StackTrace GenTradeExchange_OnInitiateLogin Sucess");
                        break;

                    // Besides showing relogin, this case stops the login progress indicator and
                    // re-enables the command buttons and login button. It sends the user to the
                    // Falcon browser only when IsLDAvailable is false and IsFalconNewVersion
                    // returns false.
                    case Constants.StayLoginError.PasswordMissMatch:

                        try
                        {
                            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                            {
                                object b6 = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                        (ThreadStart)(() =>
                        {
                            TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                            NewLogin.LoginPBLoadingSatus(MainWindow.Reference, false);
                            if (!Constants.IsLDAvailable)
                            {
                                if (!UserSidePanelService.IsFalconNewVersion(TradeTigerClient.Reference))
                                {
                                    TradeTigerService.RedirectToFalconBrowser(MainWindow.Reference);
                                }
                            }
                            AccountInformationControl.CommandBtnActive(TradeTigerClient.Reference, true);
                            BtnLogin.SwithLogIname(TradeTigerClient.Reference, true);
                        }));
                            }
                            else
                            {
                                TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                                NewLogin.LoginPBLoadingSatus(MainWindow.Reference, false);
                                if (!Constants.IsLDAvailable)
                                {
                                    if (!UserSidePanelService.IsFalconNewVersion(TradeTigerClient.Reference))
                                    {
                                        TradeTigerService.RedirectToFalconBrowser(MainWindow.Reference);
                                    }
                                }
                                AccountInformationControl.CommandBtnActive(TradeTigerClient.Reference, true);
                                BtnLogin.SwithLogIname(TradeTigerClient.Reference, true);
                            }
                        }
                        catch (Exception eex)
                        {
                            Logger.Logger.Write(ExceptionUtility.FormatExceptionStackTrace(eex));
                        }
                        // The ID is appended at the end of the message. For example, with
                        // strUniqueID "A1" the message board shows "...due to invalid login, A1".
                        if (strUniqueID.Length > 0)
                        {
                            status2 = "Your login session has been expired due to invalid login, " + strUniqueID;
                        }
                        else
                        {
                            status2 = "Your login session has been expired due to invalid login.";
                        }
                        Logger.Logger.Write("Login status : " + status2);
                        MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(status2);
                        break;

                    // This case follows the same pattern as PasswordMissMatch, but only shows the
                    // relogin prompt. It then replaces status2 with a message about the same user
                    // ID being logged in elsewhere, adding the ID when one is known.
                    case Constants.StayLoginError.DuplicateLogin:
                        try
                        {
                            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                            {
                                object kkk = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                               (ThreadStart)(() =>
                               {
                                   TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                               }));
                            }
                            else
                            {
                                TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                            }
                        }
                        catch (Exception eex)
                        {
                            Logger.Logger.Write(ExceptionUtility.FormatExceptionStackTrace(eex));
                        }
                        if (strUniqueID.Length > 0)
                        {
                            status2 = "Your login session has been expired as someone has logged in using same user id, " + strUniqueID;
                        }
                        else
                        {
                            status2 = "Your login session has been expired as someone has logged in using same user id.";
                        }
                        Logger.Logger.Write("Login status : " + status2);
                        MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(status2);
                        break;

                    // Unlike the cases above, this case keeps status2 exactly as the exchange sent
                    // it. That text is both logged and placed on the order confirmation board.
                    case Constants.StayLoginError.CA:
                        try
                        {
                            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                            {
                                object spp = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                               (ThreadStart)(() =>
                               {
                                   TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                               }));
                            }
                            else
                            {
                                TradeTigerService.ReLoginVisibility(MainWindow.Reference, true);
                            }
                        }
                        catch (Exception eex)
                        {
                            Logger.Logger.Write(ExceptionUtility.FormatExceptionStackTrace(eex));
                        }
                        Logger.Logger.Write("Login status : " + status2);
                        MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(status2);
                        break;

                    // This case and the default do not change relogin visibility. They only log
                    // and display the status2 text they received.
                    case Constants.StayLoginError.RegionNotDetected:
                        Logger.Logger.Write("Region not detected : " + status2);
                        MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(status2);
                        break;

                    default:
                        Logger.Logger.Write("Unhandled login status : " + status2);
                        MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(status2);
                        break;
                }

            }
            catch (Exception exp)
            {
                Logger.Logger.Write("GenTradeExchange_OnInitiateLogin : " + ExceptionUtility.FormatExceptionStackTrace(exp));
            }
        }

        /// <summary>
        /// The confirmation data goes to the bulk order control only while that control exists, and
        /// clordid is not used. Because this handler is on a static event, confirmations raised by
        /// any TradeExchange reach it.
        /// </summary>
        private void On_ExchangeConfirmation(string clordid, string[] data)
        {
            if (TradeTigerClient.Reference.BulkOrderControl != null)
            {
                TradeTigerClient.Reference.BulkOrderControl.UpdateBulkOrderStatus(data);
            }
        }

        /// <summary>
        /// The IsOrderAutoConfirm argument is ignored. User settings are loaded before the block
        /// limit display is hidden, in that order, each time a subscription finishes downloading.
        /// </summary>
        private void GenTradeExchange_OnSubscriptionDownloaded(bool IsOrderAutoConfirm)
        {
            UserSettingService.LoadUserSetting(ModuleManager.Reference);
            TradeTigerService.HideBlockLimitOnDisplay(MainWindow.Reference);
        }

        /// <summary>
        /// The subscription window closes only when this event arrives on a thread other than the
        /// dispatcher's. When it is raised on the UI thread, nothing happens. The window is also
        /// skipped when objSubscription is null.
        /// </summary>
        private void GenTradeExchange_OnSubscriptionWindowClosed()
        {
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                object obj1 = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                   (ThreadStart)(() =>
                   {
                       if (MainWindow.Reference.objSubscription != null)
                       {
                           MainWindow.Reference.objSubscription.Close();
                       }
                   }));
            }
        }

        /// <summary>
        /// The transaction code selects which call list reloads: T2E reloads the Ignite call
        /// performance view model, and XLT reloads the XLT one. Any other code is ignored, and a
        /// view model that is not open is skipped by the null-conditional call.
        /// </summary>
        private void GenTradeExchange_OnIgnSummaryResponse(Constants.TradeRequestTranCode tranCode)
        {
            try
            {
                if (tranCode == Constants.TradeRequestTranCode.T2E)
                {
                    TradeTigerClient.Reference.igniteCallPerformsVM?.LoadCalls();
                }
                else if (tranCode == Constants.TradeRequestTranCode.XLT)
                {
                    TradeTigerClient.Reference.xltCallPerformsVM?.LoadXltCalls();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        /// <summary>
        /// Client Wise
        /// </summary>
        private void GenTradeExchange_OnIgniteClientSummaryResponse(List<IgniteSummaryData> igniteSummaryData)
        {
            // When the client summary control is not open, the null-conditional call drops the
            // data without storing it anywhere.
            TradeTigerClient.Reference.UCIgniteClientSummary?.ProcessData(igniteSummaryData);
        }

        /// <summary>
        /// The stock ideas are passed to the shared StockIdeaProcessor holder together with their
        /// transaction code. A failure there is logged and does not travel back to the exchange
        /// that raised the event.
        /// </summary>
        private void GenTradeExchange_OnResearchStkIdeaResponse(List<ResearchStockIdea> researchStockIdea, Constants.TradeRequestTranCode trancode)
        {
            try
            {
                StockIdeaProcessor.OBJStockIdeaHolder.AddResearch(researchStockIdea, trancode);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        /// <summary>
        /// The secondary feed's connected state is shown through the IMTTStartUp object that
        /// TradeTigerService returns for the client. The disconnect handler below uses the same
        /// object for the disconnected state.
        /// </summary>
        private void GenTradeExchange_OnSecondaryConnection()
        {
            TradeTigerService.IMTTStartUp(TradeTigerClient.Reference).DisplayConnectedTTSecondaryFeed();
        }

        private void GenTradeExchange_OnSecondaryDisconnection()
        {
            TradeTigerService.IMTTStartUp(TradeTigerClient.Reference).DisplayDisconnectedTTSecondaryFeed();
        }

        /// <summary>
        /// For each scrip in scripList, this finds the square-off records whose ScripCode matches
        /// after trimming and upper-casing. It updates the square-off service and research view
        /// model with the first match. It then adds the whole match list to the square-off view, or
        /// shows it when the scrip is the last in scripList.
        /// </summary>
        private void GenTradeExchange_OnResSqCallsResponce(List<ResSqOffData> resSqOffData, List<string> scripList)
        {
            int count = 0;
            foreach (string scrip in scripList)
            {
                try
                {
                    // Both sides are trimmed and upper-cased, so " abc" and "ABC" match. A record
                    // with a null ScripCode throws here, which skips the rest of this scrip
                    // through the catch below but not the scrips after it.
                    List<ResSqOffData> scripData = resSqOffData.Where(data => data.ScripCode.Trim().ToUpper() == scrip.Trim().ToUpper()).ToList();
                    if (scripData != null)
                    {
                        if (scripData.Count > 0)
                        {
                            ResearchSquareOffService.UpdateSquareOffCall(scrip, scripData.First());
                            ResearchViewModelExtender.ReadSquareOffCall(ResearchViewModel.Instance, scripData.First());
                            // Only the last position in scripList calls ShowResearchSquareOff. For
                            // example, with three scrips, counts 0 and 1 add their records and
                            // count 2 shows them. If the last scrip has no matching records, the
                            // show call is never made.
                            if (count >= scripList.Count - 1)
                            {
                                TradeTigerClient.Reference.ShowResearchSquareOff(scripData);
                            }
                            else
                            {
                                TradeTigerClient.Reference.AddResearchSquareOff(scripData);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Log(ex);
                }
                // The counter advances outside the try, so a scrip that throws still uses up its
                // position. The last-scrip test above keeps following scripList order.
                count++;
            }
        }

        /// <summary>
        /// Research Exceptional Report
        /// </summary>
        private void GenTradeExchange_OnResearchCallResponse(List<ResearchResponse> oResearchAlert, Constants.TradeRequestTranCode tranCode)
        {
            // Today's alert request is parsed into alert statements, with the extra true argument.
            // Every other transaction code is parsed as today's call statements. Both paths use
            // the same parse routine on the same list.
            if (tranCode == Constants.TradeRequestTranCode.SENT_RESEARCH_TODAYS_ALERT_REQUEST)
            {
                ResearchViewModelExtender.ReadTodaysAlertStatements(ResearchViewModel.Instance, ResearchViewModelExtender.ParseTodaysCallStatement(oResearchAlert), true);
            }
            else
            {
                ResearchViewModelExtender.ReadTodaysCallStatements(ResearchViewModel.Instance, ResearchViewModelExtender.ParseTodaysCallStatement(oResearchAlert));
            }

            // The calls go into the research master's holders, which the research watches show, on the window's thread
            // that the watches' lists are bound on.
            MainWindow.Reference.Dispatcher.Invoke(new Action(() => ResearchMaster.OBJResearchMasterHolder.UpdateResearchCalls(oResearchAlert)));

            // The raw list is queued for the call statement control only while that control is
            // open. The today's call control below only reloads, and does not receive the list.
            if (TradeTigerClient.Reference.UCTodaysCallStatement != null)
            {
                TradeTigerClient.Reference.UCTodaysCallStatement.EnqueueData(oResearchAlert);
            }

            if (TradeTigerClient.Reference.UCTodaysCall != null)
            {
                TradeTigerClient.Reference.UCTodaysCall.LoadData();
            }
        }

        /// <summary>
        /// Research Performance Report
        /// </summary>
        private void GenTradeExchange_OnResearchPerformResponse(BindingList<RsrchPerformanceResponse> rsrchPerformanceResponse)
        {
            // The performance list goes straight to the UCResearchPerform control held by the
            // client, with no null check or exception handling here.
            ResearchPerformanceExtender.ReadResearchPerformance(TradeTigerClient.Reference.UCResearchPerform, rsrchPerformanceResponse);
        }

        /// <summary>
        /// General messages from the exchange are received and ignored, along with their order ID.
        /// </summary>
        private void GenTradeExchange_OnGeneral(string clordid, string message)
        {

        }

        /// <summary>
        /// Only an exact match with the multiple-login logout code sets IsMultipleLogin. No
        /// disconnect message clears that flag here, so once set it stays true for later code.
        /// </summary>
        private void GenTradeExchange_OnDisconnected(string message)
        {
            if (message == Constants.MultipleLoginLogoutErrorCode)
            {
                Constants.IsMultipleLogin = true;
            }
        }

        /// <summary>
        /// Log text from the exchange is written unchanged, and sender is ignored.
        /// </summary>
        private void GenTradeExchange_OnLogger(object sender, string logmsg)
        {
            Logger.Logger.Write(logmsg);
        }

        /// <summary>
        /// Sorts the received client list by CustomerName, numbers the rows in that order, and
        /// gives the list to the client list observer, the admin dropdown, the bulk order control
        /// and, when the conditions hold, the advanced bulk order window. The last step puts the
        /// record count in the header.
        /// </summary>
        public void GenTradeExchange_OnClientListCompleted(object sender, List<AdminUserInfo> clientList, int recordCount)
        {
            try
            {
                // The sort changes the caller's list in place and uses culture-sensitive
                // string.Compare. RowIndex is assigned afterwards, so indices follow name order.
                // For example, customers "Bo" and "Al" end up as Al at 0 and Bo at 1.
                clientList.Sort((first, second) => string.Compare(first.CustomerName, second.CustomerName));
                for (int cnt = 0; cnt < clientList.Count; cnt++)
                {
                    clientList[cnt].RowIndex = cnt;
                }

                // The observer refill has its own try, so a failure there is logged with its own
                // prefix while the dropdown and other consumers still receive the list.
                try
                {
                    if (UserInfo.ClientListObserver != null)
                    {
                        UserInfo.ClientListObserver.Clear();
                        UserInfo.ClientListObserver.AddRange(clientList);
                    }
                }
                catch (Exception exp)
                {
                    Logger.Logger.Write("SHTT ClientList >>>> " + exp.ToString());
                }

                DropdownService.RecordAdminClientDetails(MainWindow.Reference, clientList);

                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    // The bulk order control is given UserInfo.ClientList, not the sorted
                    // clientList parameter.
                    TradeTigerClient.Reference.BulkOrderControl.SetClientList(UserInfo.ClientList);
                }

                // The advanced bulk order window receives the clients only for a multiple-client
                // provider user with advance orders enabled, and only when GetInstance returns a
                // window.
                if (UserInfo.IsMultipleClient)
                {
                    if (UserInfo.UserId == Constants.User.Provider)
                    {
                        if (TTResources.GetInstance().IsAdvanceOrderEnabled == true)
                        {
                            if (AdvancedPlaceBulkOrder.GetInstance(TradeTigerClient.Reference) != null)
                            {
                                AdvancedPlaceBulkOrder.GetInstance(TradeTigerClient.Reference).FillClientList(clientList);
                            }
                            else if (AdvancedPlaceBulkOrder.GetInstance(TradeTigerClient.Reference) != null)
                            {
                                AdvancedPlaceBulkOrder.GetInstance(TradeTigerClient.Reference).FillInitialLoad();
                            }
                        }
                    }
                }

                if (TradeTigerClient.Reference.oClientList != null)
                {
                    TradeTigerClient.Reference.oClientList.UpdateClient(clientList);
                }

                // The header reports recordCount as the exchange sent it, not clientList.Count.
                // The two can differ.
                TradeTigerService.SetHeaderMessage("Client list loaded, record count " + recordCount.ToString() + ".", Colours.Information);
            }
            catch (Exception exp)
            {
                Logger.Logger.Log(exp);
            }
        }

        /// <summary>
        /// Reports refresh only when clordid does not contain the unknown-ID tag, while error
        /// messages are read for every confirmation. A null clordid throws at the Contains check,
        /// is logged, and skips ReadErrorMessages as well.
        /// </summary>
        private void GenTradeExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                if (!clordid.Contains(ReportTagID.UNKNOWN_ID))
                {
                    if (MainWindow.Reference != null)
                    {
                        TradeTigerService.RefreshReports(MainWindow.Reference, true);
                    }
                }
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        /// <summary>
        /// Messenger confirmations go straight to the report service with their colour, with no
        /// report refresh and no exception handling.
        /// </summary>
        private void GenTradeExchange_OnMessengerConfirmation(string clordid, Brush color)
        {
            ReportService.ReadMessengerConfirmation(clordid, color);
        }

        /// <summary>
        /// The performance list is added to the shared Ignite performance model held in
        /// RefIgnitePerformance.
        /// </summary>
        private void GenTradeExchange_OnResponseIgnitePerformance(List<IgnitePerformance> igniteperformance)
        {
            Ignite.Model.IgnitePerfData.RefIgnitePerformance.AddPerformanceData(igniteperformance);
        }

        /// <summary>
        /// Sorting is synced on every call. The popup, alert view and client-wise dashboard open
        /// only when the Ignite module is present in DicModule and set to true. The admin
        /// performance watch depends only on the user type, not on module access.
        /// </summary>
        private void GenTradeExchange_OnIgniteSentIgniteLevelWatch()
        {
            IgniteService.SyncIgniteSortingService(TradeTigerClient.Reference);

            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Ignite))
            {
                if (UserInfo.DicModule[Constants.eAccessModule.Ignite])
                {
                    IgniteService.OpenIgnitePopupAlertWindow(TradeTigerClient.Reference);
                    IgniteService.IgniteMessageAlertView(TradeTigerClient.Reference);
                    ClientWiseDashboardService.ClientWiseDashboardView(TradeTigerClient.Reference);
                }
            }

            if (UserInfo.UserType == Constants.UserType.Admin)
            {
                ClientWiseDashboardService.SentIgnitePerformacewatch(TradeTigerClient.Reference);
            }
        }

        /// <summary>
        /// Sends order report data to the queue of the exchange whose code ExCode.GetEXCODE returns
        /// for the header. A null code, or a code not listed here, goes to GenTradeExchange.
        /// </summary>
        public void PutInQTrade(OrderReportHeader header, string[] sdata)
        {
            try
            {
                String st = ExCode.GetEXCODE(header);

                // When the code matches a case but that exchange field is null, the data is
                // dropped without logging. For example, a header that maps to ExCode.NFT while
                // NFTradeExchange is null enqueues nothing.
                if (st != null)
                {
                    switch (st)
                    {
                        case ExCode.NCT:
                            if (NCTradeExchange != null)
                            {
                                NCTradeExchange.EnQueue(sdata);
                            }
                            break;
                        case ExCode.NFT:
                            if (NFTradeExchange != null)
                            {
                                NFTradeExchange.EnQueue(sdata);
                            }
                            break;
                        case ExCode.BCT:
                            {
                                if (BCTradeExchange != null)
                                {
                                    BCTradeExchange.EnQueue(sdata);
                                }
                            }
                            break;
                        case ExCode.MXT:
                            if (MCXTradeExchange != null)
                            {
                                MCXTradeExchange.EnQueue(sdata);
                            }
                            break;
                        case ExCode.NXT:
                            if (NCDEXTradeExchange != null)
                            {
                                NCDEXTradeExchange.EnQueue(sdata);
                            }
                            break;
                        case ExCode.MFT:
                            {
                                if (MFTExchange != null)
                                {
                                    MFTExchange.EnQueue(sdata);
                                }
                            }
                            break;
                        case ExCode.BFT:
                            {
                                if (BFTradeExchange != null)
                                {
                                    BFTradeExchange.EnQueue(sdata);
                                }
                            }
                            break;
                        case ExCode.NCCURRT:
                            {
                                if (NCCurrTExchange != null)
                                {
                                    NCCurrTExchange.EnQueue(sdata);
                                }
                            }
                            break;
                        case ExCode.MXCURRT:
                            {
                                if (MXCurrTExchange != null)
                                {
                                    MXCurrTExchange.EnQueue(sdata);
                                }
                            }
                            break;
                        // The fallback assumes GenTradeExchange was assigned. If it is null,
                        // EnQueue throws and the exception is logged by the catch below, so the
                        // data is lost.
                        default:
                            GenTradeExchange.EnQueue(sdata);
                            break;
                    }
                }
                else
                {
                    GenTradeExchange.EnQueue(sdata);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
    }
}
