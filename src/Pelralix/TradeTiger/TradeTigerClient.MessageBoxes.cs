/*
 * Shows modal information boxes from any thread and, for one user type, sets up the F&O turnover
 * summary feed and its window. Both message-box helpers compare the dispatcher's thread with the
 * calling thread and, when they differ, marshal the call onto the main window's dispatcher with a
 * synchronous Invoke, so the caller waits for the delegate to finish. Any exception is logged at
 * debug level and swallowed, so callers never see a failure. The summary method checks the user
 * type, then the license, then the display setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.NewsandEventsNew;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		public void MessageBoxInfo(string Message)
		{

			try
			{
				// WPF controls may only be touched on their owning thread, so a call from a worker
				// thread must go through the dispatcher.
				if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
				{
					MainWindow.Reference.Dispatcher.Invoke(() =>
					{
						CustomMessageBox.CustomMessageBox.Show(Message, MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					}, DispatcherPriority.Normal);
				}
				else
				{
					CustomMessageBox.CustomMessageBox.Show(Message, MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				}
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_MessageBoxInfo_" + exception.ToString());
			}
		}

		/// <summary>
		/// Returns true only when the user picks Yes. No, any other result and any exception all
		/// return false.
		/// </summary>
		public bool MessageBoxInfoYesNo(string Message)
		{
			try
			{
				// Starting at No means that any result other than Yes leaves the method returning
				// false.
				CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.MessageBoxResult.No;
				bool flag = false;

				if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
				{
					// The lambda writes the captured local, and because Invoke is synchronous the
					// value is set before the check below reads it.
					MainWindow.Reference.Dispatcher.Invoke(() =>
					{
						messageBoxResult = CustomMessageBox.CustomMessageBox.Show(Message, MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					}, DispatcherPriority.Normal);
				}
				else
				{
					messageBoxResult = CustomMessageBox.CustomMessageBox.Show(Message, MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				}
				if (messageBoxResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
				return flag;
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_MessageBoxInfoYesNo_" + exception.ToString());
				// A failure is reported to the caller the same way as a No answer.
				return false;
			}
		}

		/// <summary>
		/// Runs only when Constants.MyUser matches one specific user value and the license prompt
		/// built from the F&amp;O turnover license codes succeeds. It subscribes the summary feed
		/// first, then creates the window only if the user setting enables it.
		/// </summary>
		public void CreateFOTOverSummaryWindow()
		{
			if (Constants.MyUser == Constants.User.PRIYAM)
			{
				if (Utilities.Utils.askSubscribeLicense(Utilities.Utils.GetFOTurnOverLicenseCodes()))
				{
					AddAndSubscribeNotification(Constants.TradeRequestTranCode.FEED_REQ_FOR_FOTURNOVERWINDOW_SUMMARY);
					if (Global.UserSettings.Reference.ShowFOTurnOverSummary == true)
					{
						// BeginInvoke queues the work and returns at once, but the 3000 ms sleep
						// runs inside the queued delegate on the dispatcher thread, which stays
						// busy for that time before the tool window is created.
						var fo = MainWindow.Reference.Dispatcher.BeginInvoke((Action)delegate() {
							System.Threading.Thread.Sleep(3000);
							MainWindow.Reference.CreateFOTurnOverSummaryToolWindow();
						}, DispatcherPriority.Normal);
					}
				}
			}
		}
	}
}
