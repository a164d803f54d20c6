/*
 * Adds two boolean gates to the client that run before an order is sent and report failures to the
 * user through a modal message box. CanProcessOrder checks the session: that the client window is
 * open, that a locked terminal has been unlocked, that a session exists, and for rowId 0 that the
 * account validates. IsValidPlaceOrder checks the order itself: it lazily loads the shared
 * exchange list in Constants, then checks the order's exchange and scrip token against it. Both
 * catch every exception, log it and return false, so a caller only ever sees true or false.
 */
using System;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFMarketWatch;
using CustomMessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {


        /// <summary>
        /// Returns true only if the order passes every check. Checks run in order and stop at the
        /// first failure, which shows a message and returns false; a null order is the one case
        /// that returns false with no message.
        /// </summary>
        public bool IsValidPlaceOrder(IOrder order, int rowId = 0)
        {
            try
            {
                if (order == null)
                {
                    return false;
                }

                // This gate returns without any message of its own here; rowId is passed through
                // unchanged.
                if (!TradeTigerClient.BusinessHelper.IsValidToPlaceOrder(MainWindow.Reference, rowId))
                    return false;

                bool _result = true;

                // Constants.lstExchange is shared state filled on first use, so the load only runs
                // while the list is empty and later calls reuse it.
                if (Constants.lstExchange.Count == 0)
                {
                    TradeTigerClient.BusinessHelper.LoadExchangeSeg();
                    // A failure while reading enabled or disabled exchanges is logged and
                    // validation carries on with whatever LoadExchangeSeg loaded, so the outer
                    // catch does not reject the order for it.
                    try
                    {
                        TradeTigerClient.BusinessHelper.GetExchangeEnabledDisabled();
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.GetInstance().LogError(ex);
                    }
                }

                // If the exchange is not valid, the token checks below are skipped and _result
                // stays false, which leads to the message further down.
                _result = TradeTigerClient.BusinessHelper.IsValidExchange(Constants.lstExchange, TradeTigerClient.OrdersHelper.GetOrderExchange(order));

                if (_result)
                {
                    // _result now means "token is null or empty". In that case it stays true and
                    // the per-exchange list check is skipped; only a non-empty token reaches the
                    // switch.
                    _result = String.IsNullOrEmpty(TradeTigerClient.OrdersHelper.GetScripToken(order));
                    if (!_result)
                    {
                        // Each listed exchange is checked against its own token list in Constants.
                        // For an exchange with no case here, _result keeps the false set above, so
                        // the order is rejected.
                        switch (TradeTigerClient.OrdersHelper.GetOrderExchange(order))
                        {
                            case Exchange.BSE:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstBSE, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.BSEFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstBSEFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.MCXFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstMCXFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.MCXCURR:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstMCXCURR, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NCDEXFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNCDEXFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NSE:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNSE, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NSECUR:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNSECUR, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NSEFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNSEFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                        }
                    }
                }
                // One message covers every failure from the exchange or token checks. The caller
                // cannot tell which check failed.
                if (!_result)
                {
                    CustomMessageBoxResult _messageReuslt = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20131), Constants.MessageBoxCaption, MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception in the checks above, including from the helpers, ends here and
                // counts as a rejected order.
                ErrorLogger.GetInstance().LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// rowId 0 is the only value that triggers the account check; any other value skips it.
        /// Every other check runs whatever rowId is passed.
        /// </summary>
        public bool CanProcessOrder(int rowId = 0)
        {
            try
            {

                if (TradeTigerClient.WindowsHelper.IsTradeTigerClientWindowOpenNotOpen(this) == false)
                    return false;

                // A locked terminal only blocks the order while the main window reports that
                // unlock has not succeeded. The log line is written either way.
                if (Constants.IsTerminalLocked)
                {
                    GeneralEvents.Reference.WriteLog(LanguageManager.GetLocalStringValue(10787));
                    if (!MainWindow.Reference.IsUnlockSucces)
                        return false;
                }

                // A SessionID of zero is the only value treated as "no session"; any non-zero
                // value passes.
                if (!(Constants.SessionID != 0))
                {
                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20363), LanguageManager.GetLocalStringValue(20422), MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return false;
                }
                if (rowId == 0)
                {
                    if (!TradeTigerClient.ValidationHelper.IsValidateAccount())
                    {
                        CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                        MessageBoxIcon.Information, SetButtonFocus.None);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // As in IsValidPlaceOrder, an exception is logged and counts as "cannot process",
                // with no message shown to the user.
                ErrorLogger.GetInstance().LogError(ex);
                return false;
            }
        }


    }
}
