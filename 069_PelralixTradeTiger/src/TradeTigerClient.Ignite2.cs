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
		/// Loads the span calculator's scrip list of an exchange (its names NSEFO, MCX, 816, NSECURR, BSEFO) from that
		/// exchange's feed scrip master, as the bulk order composer's list is loaded: its reverse master (name to code)
		/// inverted, since the calculator lists the dictionary's values; an exchange without a master here hands the
		/// control no list.
		/// </summary>
		private void SpanCalculatorWindow_OnLoadScripForSpanCalc(object sender, string exchange)
		{
			try
			{
				Dictionary<string, string> dicScrip = null;
				switch (exchange)
				{
					case "NSEFO":
						dicScrip = this.FeedServerExchanges.NFExchange.ReverseScripMaster;
						break;
					case "MCX":
					case "816":
						dicScrip = this.FeedServerExchanges.MXExchange.ReverseScripMaster;
						break;
					case "NSECURR":
						dicScrip = this.FeedServerExchanges.NXExchange.ReverseScripMaster;
						break;
					case "BSEFO":
						dicScrip = this.FeedServerExchanges.BFExchange.ReverseScripMaster;
						break;
				}
				SpanCalculatorWindow.LoadScrip(exchange, dicScrip == null ? null : dicScrip.ToDictionary(entry => entry.Value, entry => entry.Key));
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
