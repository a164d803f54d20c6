/*
 * Builds one tilde-delimited request asking the feed server to start or stop market-depth data for
 * a single scrip, then hands it to the feed server for sending. The fields go in a fixed order:
 * request ID, session ID, request code, request code joined to the exchange code, the all-data
 * interval, exchange and scrip joined by the scrip separator, then the terminator.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.AddScrip;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.TradeTigerLayer;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using TR = Pelralix.TradeTiger.Global.EquityTradeRequestConstants;
#pragma warning disable CS0169
#pragma warning disable CS0219
#pragma warning disable CS0168

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{

		public void SubscribeMarketDepth(string exCode, string scripCode, bool isSubscribe)
		{
			// The zero is never sent, because both branches below replace it.
			int reqCode = 0;
			StringBuilder sbuild = new StringBuilder();
			try
			{
				sbuild.Append(Constants.RequestID).Append("~");
				sbuild.Append(Constants.SessionID).Append("~");
				// Only the code chosen here changes, so start and stop messages for the same scrip
				// differ only in the two code fields.
				if (isSubscribe)
				{
					reqCode = Convert.ToInt32(Constants.RequestTranCode.ReqSubscribe);
				}
				else
				{
					reqCode = Convert.ToInt32(Constants.RequestTranCode.ReqSubscribeStop);
				}
				// The fourth field joins the code and exCode with no separator, e.g. code 5 with
				// exCode X gives 5X; a null exCode or scripCode adds nothing rather than throwing.
				sbuild.Append(reqCode).Append("~").Append(reqCode.ToString() + exCode).Append("~").Append(Constants.ALLDATAINTERVAL).Append("~").Append(exCode).Append(Constants.ScripSeparator).Append(scripCode).Append("~").Append(Constants.RequestTerminator);

				FeedServer.SendRequestForTradeWatch(sbuild.ToString(), false);
			}
			catch (Exception exp)
			{
				// Errors are only logged, so the caller gets no sign that building or sending
				// failed.
				Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
			}
		}







	}
}
