using System;
using System.Text;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The socket work TradingServer hands its links to: made, connected, fed, stopped and closed.
    /// </summary>
    internal static class ModelFunctions
    {
        internal static CRawSClient AddRawSocket(string name)
        {
            return new CRawSClient();
        }

        internal static void Connect_TradingServer(TradingServer server, string serverAddress)
        {
            server.ServerIP = serverAddress;
        }

        internal static void ConnectSocket(CRawSClient client)
        {
            client.Connect(client.RemoteHost, client.RemotePort);
        }

        internal static bool CheckSocketConnection(CRawSClient client)
        {
            return client.Connected;
        }

        /// <summary>
        /// A stopped link takes in no more data until it is started again.
        /// </summary>
        internal static void Stop_OthersQueue(CRawSClient client, bool stop)
        {
            client.AcceptData = !stop;
        }

        internal static void SendData(CRawSClient client, string message)
        {
            client.SendBytes(Encoding.Default.GetBytes(message));
        }
    }

    internal static class TradingServerFunctions
    {
        internal static void SendData(CRawSClient client, string message)
        {
            ModelFunctions.SendData(client, message);
        }
    }

    internal static class TraderFunctions
    {
        internal static void Shutdown(CRawSClient client)
        {
            client.Disconnect();
        }
    }

    internal static class TraderGeneralEvents
    {
        internal static void DestroyClient(CRawSClient client)
        {
            client.Disconnect();
        }

        internal static void OnServerWrite(GeneralEvents events, Constants.Server server, OrderReportHeader header, string message)
        {
            events.Debug(server + " write: " + message);
        }
    }

    internal static class GlobalFunctions
    {
        /// <summary>
        /// The expiry part of a scrip name (the masters name a contract symbol, then ' ' or '_',
        /// then its expiry date); "" for a name without one.
        /// </summary>
        internal static string return_ScripExpiryDate(string scripName)
        {
            int separator = scripName.IndexOfAny(new[] { ' ', '_' });
            return separator < 0 ? "" : scripName.Substring(separator + 1);
        }

        internal static OrderReportHeader AssignOrderReportHeaderValues(string message, Constants.Server server)
        {
            return OrderReportHeader.Parse(message);
        }

        /// <summary>
        /// The folder of the program's alert sounds (Settings\TradeTigerSoundAlerts beside the
        /// program, where the chart alerts read theirs), from which the beep type window lists and
        /// plays the sounds.
        /// </summary>
        internal static string return_MusicLoc()
        {
            return System.IO.Path.Combine(Utility.ExecutablePath(), @"Settings\TradeTigerSoundAlerts");
        }
    }

    /// <summary>
    /// The program's settings under the local machine's registry key.
    /// </summary>
    internal static class ConfigurationModel
    {
        internal static string GetWowKeyPath()
        {
            return Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\" + Constants.CompanyName + @"\" : @"SOFTWARE\" + Constants.CompanyName + @"\";
        }

        /// <summary>
        /// The last part of the path is the value's name. False when the key or value is missing
        /// or does not read as a number.
        /// </summary>
        internal static bool ReadLocalMachineRegistryKeyStringValue(string path, ref int value)
        {
            try
            {
                int split = path.LastIndexOf('\\');
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path.Substring(0, split)))
                {
                    object read = key == null ? null : key.GetValue(path.Substring(split + 1));
                    return read != null && int.TryParse(read.ToString(), out value);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
