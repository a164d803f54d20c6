using System;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Open report on button click
        /// </summary>
        private void MCXOpenWindow(ReportsName reportsName, bool isFromUserClick, string custId = null)
        {
            try
            {
                if (Constants.UserSettings.ShowSeparateReportsWnd)
                {
                    switch (reportsName)
                    {
                        // Separate-window mode. Net Positions takes the customer ID whenever the
                        // terminal is online, whether the call came from a click or from layout
                        // restore, so layout restore clears it to null.
                        case ReportsName.DeriOrderReport:
                            CreateFOrderReportToolWindow("FO Order Report", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndDeriOrderReport, null);
                            // Only a user click that is online clears the item. Layout restore and
                            // offline mode leave the previous selection on the FO Order Report
                            // window.
                            if (isFromUserClick && (Constants.UserMode != Constants.User.Offline))
                            {
                                TradeTigerClient.Reference.FOOrderRptWindow.item = null;
                            }
                            break;

                        case ReportsName.TurnOver:
                            CreateTurnOverReportToolWindow("Net Positions", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndTurnOverReport, null);
                            if (Constants.UserMode != Constants.User.Offline)
                            {
                                TradeTigerClient.Reference.TurnOverRptWindow.item = custId;
                            }
                            break;

                        case ReportsName.UlWiseMargin:
                            CreateULMarginReportToolWindow("Underlying Wise Margin Report", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndULWiseReport, null);
                            if (Constants.UserMode != Constants.User.Offline)
                            {
                                TradeTigerClient.Reference.ULWiseRptWindow.item = custId;
                            }
                            break;

                        // The currency, commodity and exercise reports take custId even in offline
                        // mode, unlike the Net Positions and Underlying Wise Margin cases above.
                        case ReportsName.CurrencyLimitStmtReport:
                            CreateCurrLimitStmtReportToolWindow("Currency Derivatives Limit Statement", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndcurrencyLimitstmtReport, null);
                            TradeTigerClient.Reference.currencyLimitstmtRptWindow.item = custId;
                            break;

                        case ReportsName.CommLimitReport:
                            CreateCommLimitStmtReportToolWindow("Commodity Derivatives Limit Statement", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndCommLimitReport, null);
                            TradeTigerClient.Reference.CommLimitRptWindow.item = custId;
                            break;

                        case ReportsName.ExcerciseAssignReport:
                            CreateExerciseAssignReportToolWindow("Exercise Statement", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndExcerciseAssignReport, null);
                            TradeTigerClient.Reference.ExcerciseAssignRptwindow.item = custId;
                            break;

                        case ReportsName.PositionAnalysisReport:
                            CreatePositionAnalysisReportToolWindow("Position Analysis Report", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndPositionAnalysisReport, null);
                            TradeTigerClient.Reference.PositionAnalysisRptWindow.item = custId;
                            break;

                        // Any report name without its own case opens as the FO Order Report, so a
                        // new ReportsName value needs a case here or it will silently show order
                        // data.
                        default:
                            CreateFOrderReportToolWindow("FO Order Report", "");

                            XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndDeriOrderReport, null);
                            if (isFromUserClick && (Constants.UserMode != Constants.User.Offline))
                            {
                                TradeTigerClient.Reference.FOOrderRptWindow.item = null;
                            }
                            break;
                    }
                }
                else
                {
                    // Combined mode. Every report is a tab of one All Derivatives window, and
                    // custId is never applied here. An online user click clears the item to null.
                    CreateAllDeriReportToolWindow("All Derivatives Reports", reportsName, "");
                    XMLParsingFile.ReadLayoutFile(MainWindow.Reference, reportsName, ToolWndAllDerivativesReport, null);
                    if (isFromUserClick)
                    {
                        if (Constants.UserMode != Constants.User.Offline)
                        {
                            TradeTigerClient.Reference.AllDerivativesRptWindow.item = null;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Each Open... report method follows the same three paths. If the terminal is unlocked, it
        /// opens directly. If the terminal is locked and the call comes from layout restore, it
        /// opens without a customer and shows the separate window. If the terminal is locked and a
        /// user asked, the user is prompted to unlock and the report opens only if IsUnlockSucces
        /// is set afterwards. Nothing happens unless IsNewFOReport is set.
        /// </summary>
        public void OpenDeriOrderReport(string exchange, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (Constants.IsNewFOReport)
                    {
                        // If FO pre-login loading has not finished, the method returns before
                        // anything is queued or any window is created.
                        if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                            return;

                        // The report request is queued to the sequence-message queue first, and
                        // the window is opened after that.
                        SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.DeriOrderReport, exchange);
                        MCXOpenWindow(ReportsName.DeriOrderReport, true, null);
                    }
                }
                else
                {
                    if (isFromLayout)
                    {
                        if (Constants.IsNewFOReport)
                        {
                            if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                return;
                            SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.DeriOrderReport, exchange);
                            MCXOpenWindow(ReportsName.DeriOrderReport, false, null);
                            MainWnd.ShowSepWnd(ReportsName.DeriOrderReport);
                        }
                    }
                    else
                    {
                        // UnlockedMessage prompts for unlock. IsUnlockSucces is read straight
                        // afterwards, so it must be set by the time the prompt returns.
                        Tiger.BlockMode.UnlockedMessage(MainWindow.Reference, GlobalFieldNames.ReportsWnd);
                        if (IsUnlockSucces)
                        {
                            if (Constants.IsNewFOReport)
                            {
                                if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                    return;

                                SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.DeriOrderReport, exchange);
                                MCXOpenWindow(ReportsName.DeriOrderReport, true, null);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Write(string.Concat("Fun:OpenDeriOrderReport() ", ex.Message, " -Error:", ex.StackTrace));
            }
        }

        /// <summary>
        /// Net Positions for a derivatives exchange. custID is passed through on the user paths and
        /// dropped on layout restore.
        /// </summary>
        public void OpenDeriNetPositionReport(string exchange, string custID, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (Constants.IsNewFOReport)
                    {
                        if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                            return;
                        SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.TurnOver, exchange);
                        MCXOpenWindow(ReportsName.TurnOver, true, custID);
                    }
                }
                else
                {
                    if (isFromLayout)
                    {
                        if (Constants.IsNewFOReport)
                        {
                            if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                return;
                            SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.TurnOver, exchange);
                            MCXOpenWindow(ReportsName.TurnOver, false, null);
                            MainWnd.ShowSepWnd(ReportsName.TurnOver);
                        }
                    }
                    else
                    {
                        Tiger.BlockMode.UnlockedMessage(MainWindow.Reference, GlobalFieldNames.ReportsWnd);
                        if (IsUnlockSucces)
                        {
                            if (Constants.IsNewFOReport)
                            {
                                if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                    return;

                                SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.TurnOver, exchange);
                                MCXOpenWindow(ReportsName.TurnOver, true, custID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Underlying Wise Margin report. It uses the same path structure and customer handling as
        /// Net Positions.
        /// </summary>
        public void OpenNFUlMarginReport(string exchange, string custID, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (Constants.IsNewFOReport)
                    {
                        if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                            return;

                        SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.UlWiseMargin, exchange);
                        MCXOpenWindow(ReportsName.UlWiseMargin, true, custID);
                    }
                }
                else
                {
                    if (isFromLayout)
                    {
                        if (Constants.IsNewFOReport)
                        {
                            if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                return;
                            SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.UlWiseMargin, exchange);
                            MCXOpenWindow(ReportsName.UlWiseMargin, false, null);
                            MainWnd.ShowSepWnd(ReportsName.UlWiseMargin);
                        }
                    }
                    else
                    {
                        Tiger.BlockMode.UnlockedMessage(MainWindow.Reference, GlobalFieldNames.ReportsWnd);
                        if (IsUnlockSucces)
                        {
                            if (Constants.IsNewFOReport)
                            {
                                if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                    return;
                                SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.UlWiseMargin, exchange);
                                MCXOpenWindow(ReportsName.UlWiseMargin, true, custID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Currency limit statement. When the terminal is unlocked, the request is queued with
        /// Constants.NC. Both locked paths queue it with a null exchange.
        /// </summary>
        public void OpenNCCurrLimitStatementRpt(string custID, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (Constants.IsNewFOReport)
                    {
                        if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                            return;

                        SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.CurrencyLimitStmtReport, Constants.NC);
                        MCXOpenWindow(ReportsName.CurrencyLimitStmtReport, true, custID);
                    }
                }
                else
                {
                    if (isFromLayout)
                    {
                        if (Constants.IsNewFOReport)
                        {
                            if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                return;

                            SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.CurrencyLimitStmtReport, null);
                            MCXOpenWindow(ReportsName.CurrencyLimitStmtReport, false, null);
                            MainWnd.ShowSepWnd(ReportsName.CurrencyLimitStmtReport);
                        }
                    }
                    else
                    {
                        Tiger.BlockMode.UnlockedMessage(MainWindow.Reference, GlobalFieldNames.ReportsWnd);
                        if (IsUnlockSucces)
                        {
                            if (Constants.IsNewFOReport)
                            {
                                if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                    return;

                                SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.CurrencyLimitStmtReport, null);
                                MCXOpenWindow(ReportsName.CurrencyLimitStmtReport, true, custID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(string.Concat("Fun:OpenNcCurrencyLimitStatementReport() ", ex.ToString()));
            }
        }

        /// <summary>
        /// Commodity limit statement. It is always queued with Constants.MCX, whatever the
        /// lock state.
        /// </summary>
        public void OpenCommLimitReport(string custID, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (Constants.IsNewFOReport)
                    {
                        if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                            return;

                        SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.CommLimitReport, Constants.MCX);
                        MCXOpenWindow(ReportsName.CommLimitReport, true, custID);
                    }
                }
                else
                {
                    if (isFromLayout)
                    {
                        if (Constants.IsNewFOReport)
                        {
                            if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                return;
                            SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.CommLimitReport, Constants.MCX);
                            MCXOpenWindow(ReportsName.CommLimitReport, false, null);
                            MainWnd.ShowSepWnd(ReportsName.CommLimitReport);
                        }
                    }
                    else
                    {
                        Tiger.BlockMode.UnlockedMessage(MainWindow.Reference, GlobalFieldNames.ReportsWnd);
                        if (IsUnlockSucces)
                        {
                            if (Constants.IsNewFOReport)
                            {
                                if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                    return;
                                SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.CommLimitReport, Constants.MCX);
                                MCXOpenWindow(ReportsName.CommLimitReport, true, custID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(string.Concat("Fun:OpenCommLimitReport() ", ex.ToString()));
            }
        }

        /// <summary>
        /// Exercise statement. The exchange argument is used only on the layout-restore path. The
        /// other two paths queue the request with null.
        /// </summary>
        private void OpenExcerciseAssignReport(string exchange, string custID, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (Constants.IsNewFOReport)
                    {
                        if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                            return;

                        SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.ExcerciseAssignReport, null);
                        MCXOpenWindow(ReportsName.ExcerciseAssignReport, true, custID);
                    }
                }
                else
                {
                    if (isFromLayout)
                    {
                        if (Constants.IsNewFOReport)
                        {
                            if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                return;

                            SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.ExcerciseAssignReport, exchange);
                            MCXOpenWindow(ReportsName.ExcerciseAssignReport, false, null);
                            MainWnd.ShowSepWnd(ReportsName.ExcerciseAssignReport);
                        }
                    }
                    else
                    {
                        Tiger.BlockMode.UnlockedMessage(MainWindow.Reference, GlobalFieldNames.ReportsWnd);
                        if (IsUnlockSucces)
                        {
                            if (Constants.IsNewFOReport)
                            {
                                if (!App.CheckFOPreLoginLoadsStatus(MainWindow.Reference))
                                    return;
                                SequenceMessage.SeqMessage.PostToSeqMsgQueue(MainWindow.Reference, ReportsName.ExcerciseAssignReport, null);
                                MCXOpenWindow(ReportsName.ExcerciseAssignReport, true, custID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }
    }
}
