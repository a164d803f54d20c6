using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class TradingServerExchanges
    {
        /// <summary>
        /// The segment codes that trade replies carry in their header's ExCode field, one a link, and
        /// the reader of that field.
        /// </summary>
        private static class ExCode
        {
            public const string NCT = "NCT";
            public const string BCT = "BCT";
            public const string NFT = "NFT";
            public const string BFT = "BFT";
            public const string MXT = "MXT";
            public const string NXT = "NXT";
            public const string MFT = "MFT";
            public const string NCCURRT = "NCCURRT";
            public const string MXCURRT = "MXCURRT";

            /// <summary>
            /// The reply's segment code, upper-cased; null when the header names none.
            /// </summary>
            public static string GetEXCODE(OrderReportHeader header)
            {
                return header == null || string.IsNullOrEmpty(header.ExCode) ? null : header.ExCode.Trim().ToUpper();
            }
        }

        /// <summary>
        /// The start-up and share file paths of the general trade link, under the program's folder;
        /// the link takes them as its code and its name.
        /// </summary>
        private static class TradeTigerPath
        {
            public static string GenTStartUpPath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\GenTStartUp"; }
            }

            public static string GenTShareFilePath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\GenTShareFile"; }
            }

            /// <summary>
            /// The share file path of the NSE cash segment's trade link, beside the general link's.
            /// </summary>
            public static string NCTShareFilePath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\NCTShareFile"; }
            }

            /// <summary>
            /// The share file path of the BSE cash segment's trade link, beside the general link's.
            /// </summary>
            public static string BCTShareFilePath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\BCTShareFile"; }
            }

            /// <summary>
            /// The share file path of the NSE F&amp;O segment's trade link, beside the general link's.
            /// </summary>
            public static string NFTShareFilePath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\NFTShareFile"; }
            }

            /// <summary>
            /// The share file path of the BSE F&amp;O segment's trade link, beside the general link's.
            /// </summary>
            public static string BFTShareFilePath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\BFTShareFile"; }
            }

            /// <summary>
            /// The share file path of the MCX segment's trade link, beside the general link's.
            /// </summary>
            public static string MXTShareFilePath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\MXTShareFile"; }
            }
        }
        /// <summary>
        /// The main window's status and header texts and the log-in state the general link's handlers set.
        /// </summary>
        private static class TradeTigerService
        {
            /// <summary>Shows the text in the first box of the main window's status bar.</summary>
            public static void SetStatusMessage(MainWindow window, string message, bool isError)
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => window.txtStatusBar1.Text = message));
            }

            /// <summary>Puts the header message on the message board in its colour (the tool tip text is the same message).</summary>
            public static void SetHeaderMessageInternal(MainWindow window, string message, string toolTip, Brush color)
            {
                window.MessageBoard.InsertInOrderConfirmationBoard(message, color);
            }

            /// <summary>Puts the header message on the main window's message board in its colour.</summary>
            public static void SetHeaderMessage(string message, Brush color)
            {
                SetHeaderMessageInternal(MainWindow.Reference, message, message, color);
            }

            /// <summary>The re-log-in control: the main window has none, so nothing changes.</summary>
            public static void ReLoginVisibility(MainWindow window, bool isVisible)
            {
            }

            /// <summary>The re-log-in prompt: the message goes to the message board and no re-log-in is offered.</summary>
            public static bool ShowReLoginMessage(TradeTigerClient client, string message)
            {
                MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(message);
                return false;
            }

            /// <summary>The LD log-in screen: none is opened from here; the log-in stays with the ribbon's log-in button.</summary>
            public static void ShowLDLogin(TradeTigerClient client)
            {
            }

            /// <summary>The redirect to the Falcon browser log-in: none is made from here.</summary>
            public static void RedirectToFalconBrowser(MainWindow window)
            {
            }

            /// <summary>The block limit display: the main window shows none, so there is nothing to hide.</summary>
            public static void HideBlockLimitOnDisplay(MainWindow window)
            {
            }

            /// <summary>Refreshes the order report windows after a confirmation (TradeTigerClient.RefreshOrderReports).</summary>
            public static void RefreshReports(MainWindow window, bool isRefresh)
            {
                TradeTigerClient.Reference.RefreshOrderReports();
            }

            /// <summary>The start-up display of the client, which shows the trading server's secondary link state.</summary>
            public static SecondaryFeedDisplay IMTTStartUp(TradeTigerClient client)
            {
                return new SecondaryFeedDisplay();
            }
        }

        /// <summary>
        /// Shows the secondary link's connection and disconnection on the message board, in the program's connect colours.
        /// </summary>
        private class SecondaryFeedDisplay
        {
            public void DisplayConnectedTTSecondaryFeed()
            {
                MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard("Secondary connection established.", Constants.ConnectGreenCOLOR);
            }

            public void DisplayDisconnectedTTSecondaryFeed()
            {
                MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard("Secondary connection lost.", Constants.DisConnectRedCOLOR);
            }
        }

        /// <summary>
        /// The log-in panel, log-in button and account buttons: the ribbon's log-in button keeps the state that
        /// LogIn_Click and LogOff_Click give it, so these change nothing.
        /// </summary>
        private static class ControlPanelService
        {
            public static void ShowLoginPanel(MainWindow window, bool isVisible, bool isEnabled)
            {
            }

            public static void SetLogin(MainWindow window)
            {
            }

            public static void SetLoginToolTip(MainWindow window)
            {
            }
        }

        /// <summary>The account information buttons: left as they are.</summary>
        private static class AccountInformationControl
        {
            public static void CommandBtnActive(TradeTigerClient client, bool isActive)
            {
            }
        }

        /// <summary>The log-in button's caption switch: left as it is.</summary>
        private static class BtnLogin
        {
            public static void SwithLogIname(TradeTigerClient client, bool isLogIn)
            {
            }
        }

        /// <summary>The new log-in screen's browser and progress bar: none is opened or changed from here.</summary>
        private static class NewLogin
        {
            public static void OpenBrower(MainWindow window, List<string> loginIds, string url, string openMode)
            {
            }

            public static void LoginPBLoadingSatus(MainWindow window, bool isLoading)
            {
            }
        }

        /// <summary>The Falcon version check of the user side panel: answers as is, true, so no redirect follows.</summary>
        private static class UserSidePanelService
        {
            public static bool IsFalconNewVersion(TradeTigerClient client)
            {
                return true;
            }
        }

        /// <summary>The colours of the header messages.</summary>
        private static class Colours
        {
            public static Brush ExchangeConnected
            {
                get { return Constants.ConnectGreenCOLOR; }
            }

            public static Brush Information
            {
                get { return Brushes.Black; }
            }
        }

        /// <summary>The user settings reload after the subscription download: the settings stay as loaded at log-in.</summary>
        private static class UserSettingService
        {
            public static void LoadUserSetting(ModuleManager moduleManager)
            {
            }
        }

        /// <summary>Puts order, trade and messenger confirmations on the main window's message board in their colour.</summary>
        private static class ReportService
        {
            public static void ReadErrorMessages(string message, Brush color, bool playTicker)
            {
                MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(message, color);
            }

            public static void ReadMessengerConfirmation(string message, Brush color)
            {
                MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(message, color);
            }
        }

        /// <summary>The tag that confirmations of an unknown order id carry.</summary>
        private static class ReportTagID
        {
            public const string UNKNOWN_ID = "UNKNOWN";
        }

        /// <summary>The Ignite windows opened when the level watch is sent.</summary>
        private static class IgniteService
        {
            /// <summary>The Ignite sorting: the watch keeps its own order.</summary>
            public static void SyncIgniteSortingService(TradeTigerClient client)
            {
            }

            /// <summary>Makes the Ignite pop-up alert distributor (TradeTigerClient.InitIgnitePopupDistributor).</summary>
            public static void OpenIgnitePopupAlertWindow(TradeTigerClient client)
            {
                client.InitIgnitePopupDistributor();
            }

            /// <summary>The Ignite message alerts come through the pop-up distributor; nothing more to open.</summary>
            public static void IgniteMessageAlertView(TradeTigerClient client)
            {
            }
        }

        /// <summary>The client-wise Ignite dashboard: the client summary is opened from its menu, so nothing is opened here.</summary>
        private static class ClientWiseDashboardService
        {
            public static void ClientWiseDashboardView(TradeTigerClient client)
            {
            }

            public static void SentIgnitePerformacewatch(TradeTigerClient client)
            {
            }
        }

        /// <summary>Stores a square-off call under its research call (ResearchMaster.AddSqrOffData).</summary>
        private static class ResearchSquareOffService
        {
            public static void UpdateSquareOffCall(string scripCode, ResSqOffData data)
            {
                ResearchMaster.AddSqrOffData(data.MasterResearchID, new List<ResSqOffData> { data });
            }
        }

        /// <summary>The research view model's today's calls and alerts statements, as last received, and the square-off calls received.</summary>
        private class ResearchViewModel
        {
            public static readonly ResearchViewModel Instance = new ResearchViewModel();

            public List<ResearchResponse> TodaysCallStatements = new List<ResearchResponse>();

            public List<ResearchResponse> TodaysAlertStatements = new List<ResearchResponse>();

            public List<ResSqOffData> SquareOffCalls = new List<ResSqOffData>();
        }

        /// <summary>Reads the research replies into the research view model.</summary>
        private static class ResearchViewModelExtender
        {
            public static void ReadSquareOffCall(ResearchViewModel model, ResSqOffData squareOffCall)
            {
                model.SquareOffCalls.Add(squareOffCall);
            }

            public static List<ResearchResponse> ParseTodaysCallStatement(List<ResearchResponse> responses)
            {
                return responses ?? new List<ResearchResponse>();
            }

            public static void ReadTodaysCallStatements(ResearchViewModel model, List<ResearchResponse> statements)
            {
                model.TodaysCallStatements = statements;
            }

            public static void ReadTodaysAlertStatements(ResearchViewModel model, List<ResearchResponse> statements, bool isAlert)
            {
                model.TodaysAlertStatements = statements;
            }
        }

        /// <summary>Binds the research performance rows to the performance chart.</summary>
        private static class ResearchPerformanceExtender
        {
            public static void ReadResearchPerformance(PerformanceChart chart, BindingList<RsrchPerformanceResponse> performance)
            {
                if (chart != null)
                {
                    chart.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => chart.DataContext = performance));
                }
            }
        }

        /// <summary>Fills the main window's PB client combo with the admin's clients.</summary>
        private static class DropdownService
        {
            public static void RecordAdminClientDetails(MainWindow window, List<AdminUserInfo> clientList)
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => window.cmbPBClientList.ItemsSource = clientList));
            }
        }

        /// <summary>The program's resources: advanced orders are not enabled in them.</summary>
        private class TTResources
        {
            private static readonly TTResources instance = new TTResources();

            public static TTResources GetInstance()
            {
                return instance;
            }

            public bool IsAdvanceOrderEnabled
            {
                get { return false; }
            }
        }

        /// <summary>The advanced place-bulk-order screen: this version has none open to take a client list.</summary>
        private class AdvancedPlaceBulkOrder
        {
            public static AdvancedPlaceBulkOrder GetInstance(TradeTigerClient client)
            {
                return null;
            }

            public void FillClientList(List<AdminUserInfo> clientList)
            {
            }

            public void FillInitialLoad()
            {
            }
        }
    }
}
