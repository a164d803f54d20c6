/*
 * Keeps the application's proxy, firewall and server connection settings in one lazily created
 * shared instance. SetServerReconnect asks Caching for the latest feed or trade server, copies its
 * address, port and multicast values into the shared instance, and then refreshes the server names
 * held in Constants. It returns false when no usable server comes back. The class is
 * binary-serializable, except for the server dictionary.
 */
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
namespace Pelralix.TradeTiger
{
    [System.Serializable]
    public sealed partial class ProxySettings
    {

        /// <summary>
        /// Marked NonSerialized, so a binary-deserialized instance skips this initializer and the
        /// field is null rather than an empty dictionary.
        /// </summary>
        [System.NonSerialized]
        Dictionary<string, TTConnectionInfo.ServerList.CServerInfo>
       cDictio = new Dictionary<string, TTConnectionInfo.ServerList.CServerInfo>();
        private string ldISP;
        /// <summary>
        /// Private, so instances come only from Reference (or from deserialization); ServerType
        /// starts as "Default".
        /// </summary>
        private ProxySettings()

        {
            this.ServerType = "Default";
        }
        /// <summary>
        /// Volatile, so a thread that sees a non-null value on the unlocked first check also sees a
        /// fully constructed object.
        /// </summary>
        private static volatile ProxySettings proxySettings = null;
        private static object syncRoot = new object();
        public static ProxySettings Reference
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from each creating one.
                if (proxySettings == null)
                {
                    lock (syncRoot)
                    {
                        if (proxySettings == null)
                        {
                            ProxySettings ps = new ProxySettings();
                            proxySettings = ps;
                        }
                    }
                }
                return proxySettings;
            }
        }

        public string ServerType { get; set; }

        public string ServerName { get; set; }

        public string LiveServerName { get; set; }

        public string SimServerName { get; set; }

        public string FirewallType { get; set; }

        public string FirewallKadavusol { get; set; }

        public string FirewallPort { get; set; }

        public string FirewallUser { get; set; }

        public string FirewallHost { get; set; }

        public string LDServerIP { get; set; }

        public int LDServerPort { get; set; }
        public string IsLDEnabled { get; set; }

        public int BRFeedServer { get; set; }

        public bool IsCustomServer { get; set; }

        public string FeedServerIP { get; set; }

        public string FeedServerPort { get; set; }

        /// <summary>
        /// current working server
        /// </summary>
        public string TradeServerIP { get; set; }

        /// <summary>
        /// port number
        /// </summary>
        public string TradeServerPort { get; set; }
        public string MCastIP { get; set; }

        public int MCastPort { get; set; }
        public string LDServerName { get; set; }

        public string LDTradeServerName { get; set; }

        public string LDFeedServerName { get; set; }

        public string LDTradeServerIP { get; set; }

        public string LDFeedServerIP { get; set; }

        public string LDISP { get => ldISP; set => ldISP = value; }

        /// <summary>
        /// Returns false when the cache yields null or a server with a null ServerIP; only the
        /// null-IP case also raises DoServerActVal. It returns true once the chosen server's values
        /// are stored.
        /// </summary>
        public bool SetServerReconnect(Constants.BestServer server)
        {
            ProxySet DPS = new ProxySet();
            ProxySet TPS = new ProxySet();

            // A BestServer value other than Feed or Trade matches neither case, yet still runs the
            // shared name updates below and returns true.
            switch (server)
            {
                case Constants.BestServer.Feed:
                    DPS = Caching.GetLatestFeedServer(Constants.BestServer.Feed);

                    if (DPS == null)
                        return false;

                    if (DPS.ServerIP == null)
                    {
                        GeneralEvents.Reference.DoServerActVal(this, "SetServerReconnect");
                        return false;
                    }

                    // These writes target the shared instance from Reference, not necessarily
                    // this.
                    ProxySettings.Reference.FeedServerIP = DPS.ServerIP;

                    // ActName is stored as the port.
                    ProxySettings.Reference.FeedServerPort = DPS.ActName;

                    ProxySettings.Reference.MCastIP = DPS.ActMCast;

                    Constants.LDFeedServerName = ProxySettings.Reference.LDFeedServerName;
                    break;

                case Constants.BestServer.Trade:
                    TPS = Caching.GetLatestFeedServer(Constants.BestServer.Trade);
                    if (TPS == null)
                        return false;

                    if (TPS.ServerIP == null)
                    {
                        GeneralEvents.Reference.DoServerActVal(this, "SetServerReconnect");
                        return false;
                    }

                    ProxySettings.Reference.TradeServerIP = TPS.ServerIP;

                    ProxySettings.Reference.TradeServerPort = TPS.ActName;

                    // Convert.ToInt32 turns a null ActMCast into 0, and throws FormatException if
                    // the text is not an integer.
                    ProxySettings.Reference.MCastPort = Convert.ToInt32(TPS.ActMCast);

                    Constants.LDTradeServerName = ProxySettings.Reference.LDTradeServerName;
                    break;
            }

            // The trade and feed names are joined with no separator, so "T1" and "F1" give "T1F1".
            Constants.ServerDisplayName = string.Concat(LDTradeServerName, LDFeedServerName);
            // Both Constants.ServerName and Constants.LiveServerName receive this instance's LDISP
            // value.
            Constants.ServerName = Constants.LiveServerName = LDISP;
            ProxySettings.Reference.LDServerIP = ProxySettings.Reference.LDServerIP;
            ProxySettings.Reference.LDServerPort = ProxySettings.Reference.LDServerPort;

            return true;
        }

    }



}
