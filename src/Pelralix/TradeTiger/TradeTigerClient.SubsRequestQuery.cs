namespace Pelralix.TradeTiger
{
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Xml.Serialization;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.AddScrip;
	using Pelralix.TradeTiger.MarketDepth;
	using Pelralix.TradeTiger.Order;
	using Pelralix.TradeTiger.Research;
	using Pelralix.TradeTiger.Ticker;
	using Pelralix.TradeTiger.StrategySetting;
	using Pelralix.TradeTiger.OptionChain;
	using Pelralix.TradeTiger.Indices;
	using Pelralix.TradeTiger.RelativeStrength;
	using Pelralix.TradeTiger.SpanCalculator;
	using Pelralix.TradeTiger.MFMarketWatch;
	using Pelralix.TradeTiger.AdminReport;
	using Pelralix.TradeTiger.StockBoard;
	using Pelralix.TradeTiger.MFAddScrip;
	using Pelralix.TradeTiger.MFOrder;
	using Pelralix.TradeTiger.UserSettings;
	using Pelralix.TradeTiger.OrderReport;
	using Pelralix.TradeTiger.BulkOrder;
	using Pelralix.TradeTiger.AlertToTrade;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.MarketWatch;
	using Pelralix.TradeTiger.SheruAmibroker;
	using Pelralix.TradeTiger.ExchangeIndices;
	using Pelralix.TradeTiger.ReportServices;
	using Pelralix.TradeTiger.MFOrderReport;
	using Pelralix.TradeTiger.Ignite;
	using Pelralix.TradeTiger.IgniteScanner;
	using Pelralix.TradeTiger.AdvanceOptionChain;
	using Pelralix.TradeTiger.OptionCalculator;
	using Pelralix.MCastRawSocket;
	using Pelralix.RawSocket;
	using Pelralix.TradeTiger.PriceAlert;
	using Pelralix.TradeTiger.Downloader;
	using Pelralix.TradeTiger.TradeTigerLayer;
	using Pelralix.TradeTiger.TS.Equity;
	using Pelralix.TradeTiger.TS.MutualFund;
	using System.Windows.Controls;
	using Pelralix.TradeTiger.GraphSettings;
	using MFOrderType = Pelralix.TradeTiger.Global.Constants.MFOrderType;
	using MFOrderTradeType = Pelralix.TradeTiger.Global.Constants.MFOrderTradeType;
	using UserType = Pelralix.TradeTiger.Global.Constants.UserType;
	using RequestTranCode = Pelralix.TradeTiger.Global.Constants.RequestTranCode;

	public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Sends message type 1934. The fields are the main customer code, a timestamp, moduleId,
        /// Period, a second timestamp and the HMAC.
        /// </summary>
        public void BuildQueryForSubsRequest(int moduleId, string Period)
        {
            StringBuilder outData = new StringBuilder();
            OrderReportHeader reportHeader = new OrderReportHeader();
            reportHeader.SeesionId = Constants.SessionID.ToString();
            int messageType = 1934;
            reportHeader.MessageType = messageType.ToString();
            reportHeader.ProductCode = Constants.ConstantOrder;
            reportHeader.SourceID = Constants.ProdType;
            reportHeader.ExchangeCode = Constants.LocalExchange;
            reportHeader.EndofTail = string.Empty;
            reportHeader.ProcessID = Constants.ConstantOrder;
			outData.Append(reportHeader.ToString()).Append(UserInfo.ClientCode).Append(Constants.SplitChar);
            outData.Append(GetCurrentTimeStamp()).Append(Constants.SplitChar);
			outData.Append(moduleId).Append(Constants.SplitChar).Append(Period).Append(Constants.SplitChar);
            // A second timestamp is taken here, so it can differ from the first one.
            outData.Append(GetCurrentTimeStamp()).Append(Constants.SplitChar).Append(Constants.HMAC);
            TradingServer.SendToPrimary(outData.ToString(), false);
            Logger.Logger.Instance.Info("BuildQueryForSubsRequest - Request sent.....");
        }
	}
}
