using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the main window's closing handler (Window_Closing) and the market watch ribbon
    /// handlers (MainWindow.AddScrip_Click, AllIndices_Click and the others) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The monitor thread that StartMonitoring runs; the closing handler aborts it while it is alive.
        /// </summary>
        private Thread hk;

        /// <summary>
        /// Released (set to null) by the closing handler once the exit is confirmed.
        /// </summary>
        private object gy;

        /// <summary>
        /// A new usage entry of the data-log kind, for the closing handler.
        /// </summary>
        private UATDataLog CreateLogForUAT()
        {
            return new UATDataLog();
        }

        /// <summary>
        /// Keeps the entry as the session's data log, which UATDataLog.Reference.LogUATData then logs.
        /// </summary>
        private void LogDataForUAT(UATDataLog logData)
        {
            UATDataLog.Reference = logData;
        }

        /// <summary>
        /// Writes the stay-logged-in data back to the file that IsStayLoggedIn reads, when there is any.
        /// </summary>
        private void SetLoginSetting()
        {
            try
            {
                if (LoggedInData != null)
                {
                    string stayLoggedInFilePath = FoldersPath.Reference.StayLoginDataFolderPath + ".strtr";
                    using (var stream = new FileStream(stayLoggedInFilePath, FileMode.Create))
                    {
                        new BinaryFormatter().Serialize(stream, LoggedInData);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }

        /// <summary>
        /// Closes the application's open window of that name, if one is open.
        /// </summary>
        private void CloseCustomWindow(string windowName, object arg)
        {
            foreach (Window window in Application.Current.Windows.OfType<Window>().ToList())
            {
                if (window != this && window.Name == windowName)
                {
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Shows the application's open window of that name, as a dialog when isModal is set.
        /// </summary>
        private void ShowDialogWindow(string windowName, object arg, bool isModal)
        {
            foreach (Window window in Application.Current.Windows.OfType<Window>().ToList())
            {
                if (window != this && window.Name == windowName)
                {
                    if (isModal)
                    {
                        bool? result = window.ShowDialog();
                    }
                    else
                    {
                        window.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Names the closing handler and the market watch handlers use: message names (name-valued, as
        /// Constants keeps its messages) and the two choices of AlertMessageForMW (its OpenWindow values).
        /// </summary>
        private static class ResourceMessage
        {
            public static string ExitMsg = "ExitMsg";
            public static string GlobalMW = "Global";
            public static string MarketWatchMyTrader = "Local";
            public static string CustomMW = "CustomMW";
            public static string BSEIndices = "BSEIndices";
            public static string WorldIndices = "WorldIndices";
            public static string ExceptionMCXPredfinedScrip = "ExceptionMCXPredfinedScrip";
        }

        /// <summary>
        /// The flag the closing handler sets before the process exits, so that native code sees
        /// termination is allowed.
        /// </summary>
        private static class NativeGMethods
        {
            public static bool canTerminate;
        }

        /// <summary>
        /// The user's settings files.
        /// </summary>
        private static class UserSettingManager
        {
            /// <summary>
            /// Writes the user's settings files (the recently opened watches file that UserData keeps).
            /// </summary>
            public static bool CreateAllConfigFiles(string clientId)
            {
                UserData.SerializeUserDetails(null);
                return true;
            }
        }

        /// <summary>
        /// The market watches kept by the feed exchanges.
        /// </summary>
        private sealed class RefreshMarketWatch
        {
            public static readonly RefreshMarketWatch Reference = new RefreshMarketWatch();

            /// <summary>
            /// Saves the scrip list of every open market watch.
            /// </summary>
            public void SaveMarketWatch()
            {
                foreach (MarketWatchControl control in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Values.ToList())
                {
                    control.ScripListSave();
                }
            }
        }

        /// <summary>
        /// The last values the closing handler hands to the API clients: login status, connection
        /// status, connected exchange and instance.
        /// </summary>
        private static class UpdateAPIClients
        {
            public static string LoginStatus { get; private set; }
            public static string ConnectedStatus { get; private set; }
            public static string ConnectedExchange { get; private set; }
            public static string InstanceId { get; private set; }

            public static void UpdateLoginStatus(string value) { LoginStatus = value; }
            public static void SetConnectedStatusValue(string value) { ConnectedStatus = value; }
            public static void SetConnectedExchangeValue(string value) { ConnectedExchange = value; }
            public static void SetInstanceValue(string value) { InstanceId = value; }
        }
    
        /// <summary>
        /// The intermediary terminal's object data and the trade memory, which the closing handler clears.
        /// No intermediary object data or trade memory is kept apart from the exchanges' own reports,
        /// so there is nothing here to clear.
        /// </summary>
        private sealed class IntermediaryData
        {
            public static readonly IntermediaryData Reference = new IntermediaryData();

            public void ClearObject() { }
            public void ClearIntermediaryObjectData() { }
            public void ClearTradeMemory() { }
        }

        /// <summary>
        /// The sent-order reports.
        /// </summary>
        private static class SendReports
        {
            public sealed class OrderReports
            {
                public static readonly OrderReports Reference = new OrderReports();

                /// <summary>
                /// Saves the sent-order report; none is kept, so there is nothing to write.
                /// </summary>
                public void SaveSendReport() { }
            }
        }
    }
}
