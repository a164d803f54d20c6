using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		internal void InitSpanCalculator()
		{
			try
			{
				// RefreshSpanCalculator runs after the new control is assigned but before its
				// events are wired. Any event it raises during the refresh therefore reaches no
				// handler from this class.
				SpanCalculatorWindow = new SpanCalculator.SpanCalculatorControl();
				MainWindow.Reference.RefreshSpanCalculator();
				SpanCalculatorWindow.OnLoadScripForSpanCalc += SpanCalculatorWindow_OnLoadScripForSpanCalc;
				SpanCalculatorWindow.OnReqForSpanCalc += SpanCalculatorWindow_OnReqForSpanCalc;
				SpanCalculatorWindow.OnAddScripOpen += SpanCalculatorWindow_OnAddScrip;
			}
			catch (Exception ex)
			{
				TTLogger.GetLogger().Error(ex);
			}
		}

		private void SpanCalculatorWindow_OnAddScrip()
		{
			try
			{
				ShowAddScripWindow("AddScrip");
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Ex);
			}
		}

		/// <summary>
		/// Loads the span calculator's scrip list of an exchange (the names its LoadScrip takes) from the scrip master of
		/// that exchange's feed exchange, paired as MarketData.FetchScrip pairs names and masters: NSEFO NF, BSEFO BF, MCX MX,
		/// NSECURR (and its code 1639) RN, MCXCURR RM, and 816, the calculator's other commodity exchange (segment 44 beside
		/// MCX's 39), NCDEX's NX. The list is the master's reverse master (name to code) inverted, since the calculator lists the
		/// dictionary's values; a master without scrips hands the control no list, since the control asks again for any list
		/// without scrips.
		/// </summary>
		private void SpanCalculatorWindow_OnLoadScripForSpanCalc(object sender, string exchange)
		{
			try
			{
				TraderLibrary.FeedExchange master = null;
				switch (exchange)
				{
					case "NSEFO":
						master = this.FeedServerExchanges.NFExchange;
						break;
					case "MCX":
						master = this.FeedServerExchanges.MXExchange;
						break;
					case "816":
						master = this.FeedServerExchanges.NXExchange;
						break;
					case "NSECURR":
					case "1639":
						master = this.FeedServerExchanges.RNExchange;
						break;
					case "MCXCURR":
						master = this.FeedServerExchanges.RMExchange;
						break;
					case "BSEFO":
						master = this.FeedServerExchanges.BFExchange;
						break;
				}
				Dictionary<string, string> reverseMaster = master == null ? null : master.ReverseScripMaster;
				if (reverseMaster != null && reverseMaster.Count > 0)
				{
					SpanCalculatorWindow.LoadScrip(exchange, reverseMaster.ToDictionary(entry => entry.Value, entry => entry.Key));
				}
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Ex);
			}
		}

		/// <summary>
		/// Sends the span calculator's request (its fields) to the trading server on the primary link after a span
		/// calculation header, '|' between them as between the header's pairs; NFTExchange hands the reply to the calculator.
		/// </summary>
		private void SpanCalculatorWindow_OnReqForSpanCalc(object sender, string request)
		{
			try
			{
				string tranCode = ((int)Constants.TradeRequestTranCode.SpanCalc).ToString();
				OrderReportHeader header = new OrderReportHeader();
				header.SessionID = Constants.SessionID.ToString();
				header.TransactionCode = tranCode;
				header.RequestID = Constants.GenerateRequestID(tranCode, "NF");
				TradingServer.SendToPrimary(header.ToString() + "|" + request);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Ex);
			}
		}
	}
}
