using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.ServiceModel;
using System.Timers;
using System.Data;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Global;
using System.Windows.Input;

using Pelralix.TradeTiger.NewsandEventsNew;
using Pelralix.TradeTiger.ReportServices;
using System.Linq;
using Pelralix.TradeTiger.PriceAlert;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// will open the windows of the news and events
        /// </summary>
        internal void OpenNewTodaysEventsWindow()
        {
            try
            {
                // The window is built only once. Later calls find the field set and do not add the
                // handler again, so the event never fires twice.
                if (NETodaysEvents == null)
                {
                    NETodaysEvents = new TodaysEvents();
                    NETodaysEvents.OpenNEWindow += new TodaysEvents.OpenNEWindow(OpenNTETabs);

                }
            }
            catch (Exception ex)
            {
                // Failures here are logged at debug level only, so a failed creation leaves
                // NETodaysEvents null and the next call tries again.
                ErrorLogger.LogDebug(Convert.ToString(ex));
            }
        }

        /// <summary>
        /// opens the help screen for given tabs
        /// </summary>
        /// <param name="newsModule"></param>
        private void OpenNewsHelp(Constants.NewsNeventsModuleType newsModule)
        {
            try
            {
                Utility.GoToNewsHelp(MainWindow.Reference, newsModule);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogDebug(Convert.ToString(ex));
            }
        }

        /// <summary>
        /// This method will open trade performance report.
        /// </summary>
        internal void OpenTradePerformanceReport()
        {
            try
            {
                // Unlike the news windows, the report is built again on every call. Each call
                // replaces the field and wires fresh handlers on the new instance.
                this._tradePerformanceRptWindow = new TradePerformanceRpt();
                this._tradePerformanceRptWindow.SendTradeReq += new TradePerformanceRpt.SendTradeRequestHandler(Rpt_SendTradeReq);
                this._tradePerformanceRptWindow.SendDatatoPlotforIgnite += new TradePerformanceRpt.SendDatatoPlotforIgniteHandler(TradePerformance_SendDatatoPlotforIgnite);

            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// This method will open mentor order report.
        /// </summary>
        internal void OpenMentorReport()
        {
            try
            {
                // A new mentor report replaces the previous one on every call.
                this.MentorOrderRpt = new MentorOrderRpt();
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// This method will open ignite.
        /// </summary>
        internal void OpenIgnite()
        {
            try
            {
                this.Ignite = new Ignite.Ignite();
                // These subscriptions go on the shared MentorModel, not on the Ignite instance
                // just created.
                ClientRuntimeVars.MentorModel.SendTradeReq += new MentorModel.SendTradeRequestHandler(Mentor_SendTradeReq);
                ClientRuntimeVars.MentorModel.showTradePerfomance += new MentorModel.ShowTradePerfomanceHan(Ignite_showTradePerfomance);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// This method will show trade performance in the xceeddocking tab
        /// </summary>
        /// <param name="tabHeader"></param>
        /// <param name="imageUrl"></param>
        /// <param name="htmlContent"></param>
        void Ignite_showTradePerfomance(string tabHeader, string imageUrl, string htmlContent, int height, int width)
        {
            // The strategy performance view is set up in the doc window before content is pushed
            // into the report.
            MainWindow.Reference.SetAppViewInDocWindow(ClientVariables.STRATEGY_PERFORMANCE, false);
            // This needs TradePerformanceRpt to exist already, meaning OpenTradePerformanceReport
            // must have run first.
            this._tradePerformanceRptWindow.ShowTradePerfomFromMentor(tabHeader, imageUrl, htmlContent, height, width);
        }

        void Mentor_SendTradeReq(string ScripCode)
        {
            // Trade requests from mentor and from the performance report both go to the trade
            // window the same way, with the same false flag.
            this.TradeWindow.GoToTrading(ScripCode, false);
        }

        void Rpt_SendTradeReq(string ScripCode)
        {
            this.TradeWindow.GoToTrading(ScripCode, false);
        }

        /// <summary>
        /// It will be called from ignite chart, used to pass data from suggestions to ignite chart plot
        /// </summary>
        /// <param name="EntryDateTime"></param>
        /// <param name="ExitDAteTime"></param>
        /// <param name="EntryPrice"></param>
        /// <param name="ExitPrice"></param>
        /// <param name="Call"></param>
        void TradePerformance_SendDatatoPlotforIgnite(string EntryDateTime, string ExitDAteTime, int EntryPrice, int ExitPrice, string Call)
        {
            // Entry and exit points are drawn on the Ignite chart plot. The prices arrive as int,
            // so any fractional part was already dropped by the sender.
            MainWindow.Reference.AddEntryAndExitinIgniteChart(ClientVariables.IGNITE_CHART_PLOT, EntryDateTime, ExitDAteTime, EntryPrice, ExitPrice, Call);

        }

        /// <summary>
        /// This method will open option calculator window.
        /// </summary>
        internal void OpenOptionCalculator()
        {
            try
            {
                // A new calculator control is created on every call, and its close handler is
                // attached to that instance.
                this.oOptionCalculatorControl = new OptionCalculator.OptionCalculatorControl();
                this.oOptionCalculatorControl.OnClose += new OptionCalculator.OptionCalculatorControl.OnCloseHandler(OptionCalculatorControl_CloseForm);
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
            }
        }

        private void mw_ShowChart(object sender, ActionWatchItem Actionitem)
        {
            string Exchange = string.Empty;
            string ScripCode = string.Empty;
            try
            {
                // The action item's string form picks the exchange branch. Any other value skips
                // the switch and leaves both strings empty.
                string ActionName = ActionRelated.ToString(Actionitem);
                switch (ActionName)
                {
                    // The exchange code, the exchange name and the alias all lead to the same
                    // branch. Exchange is then always set to the code form, so GoToChart gets one
                    // spelling per exchange.
                    case Constants.NCCode:
                    case Constants.NCExchangeName:
                    case Constants.NCExchangeAlias:
                        if (FeedServerExchanges.NCExchange.ReverseScripMaster.ContainsKey(ActionRelated.Scripkey(Actionitem)))
                        {
                            ScripCode = FeedServerExchanges.NCExchange.ReverseScripMaster[ActionRelated.Scripkey(Actionitem)];
                        }
                        else
                        {
                            // If the key is not in the exchange's reverse scrip master, it is
                            // treated as an index name and resolved through the index values
                            // instead. The same fallback repeats for every exchange below.
                            ScripCode = MarketData.IndexValues.Values.FirstOrDefault(X => X.IndexName == ActionRelated.Scripkey(Actionitem)).ScripCode;
                        }
                        Exchange = Constants.NCCode;
                        break;
                    case Constants.BCCode:
                    case Constants.BCExchangeName:
                    case Constants.BCExchangeAlias:
                        if (FeedServerExchanges.BCExchange.ReverseScripMaster.ContainsKey(ActionRelated.Scripkey(Actionitem)))
                        {
                            ScripCode = FeedServerExchanges.BCExchange.ReverseScripMaster[ActionRelated.Scripkey(Actionitem)];
                        }
                        else
                        {
                            ScripCode = MarketData.IndexValues.Values.FirstOrDefault(X => X.IndexName == ActionRelated.Scripkey(Actionitem)).ScripCode;
                        }
                        Exchange = Constants.BCCode;
                        break;
                    // NF and BF accept only the code and the name; there is no alias case for
                    // them.
                    case Constants.NFCode:
                    case Constants.NFExchangeName:
                        if (FeedServerExchanges.NFExchange.ReverseScripMaster.ContainsKey(ActionRelated.Scripkey(Actionitem)))
                        {
                            ScripCode = FeedServerExchanges.NFExchange.ReverseScripMaster[ActionRelated.Scripkey(Actionitem)];
                        }
                        else
                        {
                            ScripCode = MarketData.IndexValues.Values.FirstOrDefault(X => X.IndexName == ActionRelated.Scripkey(Actionitem)).ScripCode;
                        }
                        Exchange = Constants.NFCode;
                        break;
                    case Constants.BFCode:
                    case Constants.BFExchangeName:
                        if (FeedServerExchanges.BFExchange.ReverseScripMaster.ContainsKey(ActionRelated.Scripkey(Actionitem)))
                        {
                            ScripCode = FeedServerExchanges.BFExchange.ReverseScripMaster[ActionRelated.Scripkey(Actionitem)];
                        }
                        else
                        {
                            ScripCode = MarketData.IndexValues.Values.FirstOrDefault(X => X.IndexName == ActionRelated.Scripkey(Actionitem)).ScripCode;
                        }
                        Exchange = Constants.BFCode;
                        break;
                    case Constants.RNCode:
                    case Constants.RNExchangeName:
                    case Constants.RNExchangeAlias:
                        if (FeedServerExchanges.RNExchange.ReverseScripMaster.ContainsKey(ActionRelated.Scripkey(Actionitem)))
                        {
                            ScripCode = FeedServerExchanges.RNExchange.ReverseScripMaster[ActionRelated.Scripkey(Actionitem)];
                        }
                        else
                        {
                            ScripCode = MarketData.IndexValues.Values.FirstOrDefault(X => X.IndexName == ActionRelated.Scripkey(Actionitem)).ScripCode;
                        }
                        Exchange = Constants.RNCode;
                        break;
                    case Constants.MXCode:
                    case Constants.MXExchangeName:
                    case Constants.MXExchangeAlias:
                        if (FeedServerExchanges.MXExchange.ReverseScripMaster.ContainsKey(ActionRelated.Scripkey(Actionitem)))
                        {
                            ScripCode = FeedServerExchanges.MXExchange.ReverseScripMaster[ActionRelated.Scripkey(Actionitem)];
                        }
                        else
                        {
                            ScripCode = MarketData.IndexValues.Values.FirstOrDefault(X => X.IndexName == ActionRelated.Scripkey(Actionitem)).ScripCode;
                        }
                        Exchange = Constants.MXCode;
                        break;
                    case Constants.NXCode:
                    case Constants.NXExchangeName:
                    case Constants.NXExchangeAlias:
                        if (FeedServerExchanges.NXExchange.ReverseScripMaster.ContainsKey(ActionRelated.Scripkey(Actionitem)))
                        {
                            ScripCode = FeedServerExchanges.NXExchange.ReverseScripMaster[ActionRelated.Scripkey(Actionitem)];
                        }
                        else
                        {
                            ScripCode = MarketData.IndexValues.Values.FirstOrDefault(X => X.IndexName == ActionRelated.Scripkey(Actionitem)).ScripCode;
                        }
                        Exchange = Constants.NXCode;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Lookup failures are logged at debug level, and the method then carries on to the
                // empty-code check below.
                ErrorLogger.LogDebug(Convert.ToString(ex));
            }
            // ScripCode starts empty and stays empty when no case matches the action's exchange or
            // when the lookup above threw and was logged. In either case no chart is opened.
            if (ScripCode.Count() > 0)
            {
                if (Global.UserSettings.Reference.ShowChart)
                {
                    // Charts from market-watch actions open in the existing window and carry the
                    // charts tooltip resource. The call only happens when the client setting
                    // ShowChart is on.
                    Pelralix.TradeTiger.Global.Utility.GoToChart(this, Exchange, ScripCode, false, false, false, false, Pelralix.TradeTiger.Global.ResourceHelper.GetResource<string>(ClientProperties.ClientResources, "CHARTS_TOOLTIP"));
                }
            }
        }
    }
}
