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
		/// <summary>
		/// The previous turnover window is closed through the tool-window manager before it is
		/// replaced, so only one instance stays docked.
		/// </summary>
		public void InitializeFOTurnOverSummaryWindow()
		{
			try
			{
				if (this.FOTurnOverSummaryWindow != null)
				{
					this.FOTurnOverSummaryWindow.Close();
					this.FOTurnOverSummaryWindow = null;
				}
				this.FOTurnOverSummaryWindow = new FOTurnOverSummaryControl();
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Error(exception.StackTrace + Constants.StringConstants.EXCEPTION + exception.Message);
			}
		}

		/// <summary>
		/// Subscribes a notification of the feed server (the F&amp;O turnover summary's): a request header with the
		/// notification's code and the session, sent on the feed link (as SendFeedLinkRequest sends its requests).
		/// </summary>
		internal void AddAndSubscribeNotification(Constants.TradeRequestTranCode tranCode)
		{
			FeedServer.SendRawRequest(new OrderReportHeader
			{
				TransCode = ((int)tranCode).ToString(),
				SessionId = Convert.ToString(Constants.SessionID)
			}.ToString());
		}
	}
}
