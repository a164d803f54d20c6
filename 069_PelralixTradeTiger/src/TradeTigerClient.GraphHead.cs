using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Thin pass-through to the trade connection: the request goes to the trading server on the primary link,
        /// in the layout of its messages (the header fields as OrderReportHeader writes them, the request in Message).
        /// </summary>
        internal void SendTradeRequest(Constants.TradeRequestTranCode tranCode, string request)
        {
            OrderReportHeader header = new OrderReportHeader();
            header.SessionId = Constants.SessionID.ToString();
            header.TransactionCode = ((int)tranCode).ToString();
            header.Message = request;
            TradingServer.SendToPrimary(header.ToString());
        }
    }
}
