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
		internal void InitPriceAlarm()
		{
			try
			{
				PriceAlertWindow = new PriceAlert.PriceAlertControl();
				PriceAlertWindow.OnClosingEvent += PriceAlarm_OnClosingEvent;
				PriceAlertWindow.OnOpenAddScrip += PriceAlarm_OnOpenAddScrip;
				PriceAlertWindow.OnAddClick += PriceAlarm_OnAddClick;
				PriceAlertWindow.OnDeleteClick += PriceAlarm_OnDeleteClick;
				PriceAlertWindow.OnAlertMsgSend += ResearchwindowAlert_OnAlertMsgSend;
				PriceAlertWindow.OnPriceAlertPopUP += PriceAlertWindow_OnPriceAlertPopUP;
				PriceAlertWindow.OnPriceAlertMultipleScripSubScription += PriceAlerWindow_OnPriceAlertMultipleScripSubScription;
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Ex);
			}
		}

		private void PriceAlertWindow_OnPriceAlertPopUP(string msgTittle, string msgBody, string scripName)
		{
			ShowPriceAlertPopUp(msgTittle, msgBody, scripName);
		}
    }
}
