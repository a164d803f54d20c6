using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        // The class's fields.
        bool BolBruteForceCheck;
        int VarXmlServerPort;
        Dictionary<string, List<string>> prepaidClients = new Dictionary<string, List<string>>();

        System.Threading.Thread TradeMgmtProcesstrhr;
        System.Threading.Thread FeedMgmtProcesstrhr;
        internal SocketListener ServerListener = new SocketListener();
        private List<string> AuthClients = new List<string>();

        public CQueue<string[]> ProcessTradeData = new CQueue<string[]>("Processing Trade");
        public CQueue<string[]> ProcessFeedData = new CQueue<string[]>("Processing Feed");

        Dictionary<string, List<string>> SubBrkClients;
        Dictionary<string, List<string>> ConnectXClients;

        public static TTServer Reference;
        public static event OnDataRequestHandler OnDataRequest;
        public static event OnMarketDepthHandler OnMarketDepth;

        List<string> LstRepeatCount = new List<string>();

        bool LoginTimeLogFlag;
        bool LoginTimeLogForUpstox;

        Dictionary<string, Dictionary<int, OrderConfirmationItem>> preParedClientsPending = new Dictionary<string, Dictionary<int, OrderConfirmationItem>>();
        Dictionary<int, OrderConfirmationItem> completePendingOrder;
        Dictionary<int, OrderConfirmationItem> rejPendingOrder;
        Dictionary<int, OrderConfirmationItem> cancelPendingOrder;

        DateTime timeRef_Added;
        TTAPIBulkOrder ttBulkPlace;

        internal List<string> SMSConnectedClient = new List<string>();
        string Chksum = "0D9DBEC75244655460F6BEECBE0FA237";

        Dictionary<short, DateTime> ReqContractTimeDict = new Dictionary<short, DateTime>();

        public List<string> FeedSubscribed = new List<string>();

        private static SendFeedRequest feedRequestSender;

        // Fields the class's members read under their obfuscated names.
        /// <summary>Set once the API client's login is accepted; cleared on connect, log-off and disconnect.</summary>
        bool kd;
        /// <summary>Fresh order responses are forwarded to the API client only while set.</summary>
        bool kp;
        /// <summary>IsOkToFlush's last reading of the order-stream option.</summary>
        bool kq;
        /// <summary>Graph keys requested by the API client and not yet answered.</summary>
        List<string> kr = new List<string>();
        /// <summary>Rejections of square-off cancels, kept per order number in preParedClientsPending.</summary>
        Dictionary<int, OrderConfirmationItem> kv;

        // For TTAPIBulkOrder, which hands its pushed baskets to the host through it.
        internal void OnServerDisconnected(object sender, Constants.Server e, string value)
        {
            if (OnDataRequest != null)
            {
                OnDataRequest(this, e, value);
            }
        }
    }
}
