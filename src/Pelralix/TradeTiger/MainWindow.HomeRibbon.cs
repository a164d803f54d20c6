/*
 * Handles the main window's Home ribbon commands: logging in and off, exiting, opening market
 * watch, chart and mutual fund windows, and switching colour themes and languages. Log-off
 * confirms unless called with a null or timeout sender, then shuts down the trading and feed
 * connections, heartbeats, user data, windows and activity tracking in sequence. It then queues
 * OnLogOffCompleted on the dispatcher. Chart opening uses the scrip selected in the last focused
 * market watch and falls back to a fixed cash-segment key. Each theme handler swaps resource
 * dictionaries, disables the menu items of the theme just chosen, saves the theme and refits the
 * order window and grids.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Opens the login window unless it is already visible or the network is down; in the
		/// second case an information box is shown first. Any exception is only logged, so the
		/// button state may already have changed when a later step fails.
		/// </summary>
		public void LogIn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (LoginWindow != null && LoginWindow.IsVisible)
				{
					return;
				}
				if (!Constants.IsNetworkAvailable)
				{
					CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Notifications_NoInternetConnection", Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					return;
				}
				// Auto server selection simply mirrors IsLDAvailable, and the value is copied into
				// the login window below.
				if (Constants.IsLDAvailable)
				{
					Constants.IsAutoServerSelection = true;
				}
				else
				{
					Constants.IsAutoServerSelection = false;
				}
				// The login button is disabled only in the plain case found by IsWelcomeScreenOff,
				// and only when multiple logins are not allowed; otherwise it stays clickable
				// while the login window is open.
				if (IsWelcomeScreenOff() && !Constants.IsMultipleLogin)
				{
					btnLogIn.IsEnabled = false;
				}
				// The application's main window is reset to this window before the login window is
				// shown.
				Application.Current.MainWindow = this;
				// The login window is made once and shown again on later clicks; it takes the
				// server selection mode just set.
				if (LoginWindow == null)
				{
					OpenLoginWindow(null, null);
				}
				LoginWindow.IsAutoServerSelection = Constants.IsAutoServerSelection;
				LoginWindow.Show();
				// Set only after Show returns, so an exception while creating or showing the
				// window leaves isFirstTime unchanged.
				isFirstTime = true;
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				WriteLog.WriteLogEntry(exception.ToString());
			}
		}

		/// <summary>
		/// True only when LD is unavailable, the user was neither auto-logged-in nor using one-time
		/// login, and no welcome screen is available. For example, with IsLDAvailable true the
		/// result is false whatever the welcome screen flag holds.
		/// </summary>
		private static bool IsWelcomeScreenOff()
		{
			if (!Constants.IsLDAvailable && !Constants.IsAutoLoggedIn && !Constants.IsOneTimeLogin)
			{
				return !Constants.IsWelcomScreenAvailable;
			}
			return false;
		}

		/// <summary>
		/// The answer defaults to Yes, so a null sender or the onTimeout sender skips the
		/// confirmation. Traced: with onTimeout as sender there is no question and teardown runs,
		/// and because the sender is not null the completion notice is still shown. With a null
		/// sender, the log-off runs with no message boxes at all.
		/// </summary>
		private void LogOff_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CustomMessageBox.CustomMessageBox.MessageBoxResult yes = CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes;
				if (sender != null && sender != (object)onTimeout)
				{
					yes = CustomMessageBox.CustomMessageBox.Show("Notifications_ConfirmLogoff", Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				}
				if (yes == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes || sender == (object)onTimeout)
				{
					// These flags are set before the servers are shut down, so code reacting to
					// the disconnection can see that it was intended.
					Constants.IsValidDisconnection = true;
					Constants.IsOneTimeLogin = false;
					// Auto-logged-in sessions have their values cleared, and the thread then waits
					// 1000 ms before the trading server is shut down.
					if (Constants.IsAutoLoggedIn)
					{
						ClearAllvalues();
						Thread.Sleep(1000);
					}
					TradeTigerClient.Reference.TradingServer.Shutdown();
					TradeTigerClient.Reference.FeedServer.CloseConnections();
					WriteLog.WriteLogEntry("LogOut_Click");
					// The feed user id is read here, before UserInfo.ClearUserInfo and EndSession
					// run, because the log-off link further down still needs it.
					string eFeedUserId = GetFeedUserId();
					StopHeartBeatTS();
					StopHeartBeatFS();
					Constants.CounterFSHeartBeat = 0;
					WriteClientTypeIntoSBLogdb(GetfrmLoginWin(frmName.frmMdLogin.ToString()));
					SaveRibbonState(ribbonMain.IsMinimized);
					if (sender != null)
					{
						CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Notifications_LogOff_TaskComplete", Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					}
					// The log-off web link is opened only for app ids other than TradeTigerV3, and
					// only when a link is configured.
					if (Constants.AppID != Constants.AppIDs.TradeTigerV3 && WebLinks.LogoffLink != null)
					{
						// RPFromEncrypt gets the configured link, the name "logintoken" and the
						// feed user id read earlier.
						WebLinks.OpenWebLink(this, RPFromEncrypt(WebLinks.LogoffLink, "logintoken", eFeedUserId), Methods.DecryptString("W{mM$'-*\"Jcp5=puq$w\""), WebLinks.OpenSecure);
					}
					Constants.NpsData = null;
					UserInfo.ClearUserInfo();
					EndSession();
					btnLogIn.IsEnabled = true;
					Constants.TSBrokerCode = string.Empty;
					ClearWindows();
					// The report-title handler is removed from the static DynamicView reference
					// before the control is dropped; otherwise that reference would keep calling
					// OnReportTitle after log-off.
					if (oDynamicRptControl != null)
					{
						OrderReport.DynamicView.Refference.OnDynamicReqsend -= new OrderReport.DynamicView.OnDynamicReqHandler(this.OnReportTitle);
						oDynamicRptControl = null;
					}
					// A session record with IsLogin false is logged before activity tracking is
					// disconnected.
					Global.UAT.UATSession uATSession = new Global.UAT.UATSession();
					uATSession.IsLogin = false;
					Global.UAT.UATLogger.Log(uATSession);
					Global.UAT.UserActivityTracking.Disconnect();
				}
				// This is queued outside the Yes branch, so OnLogOffCompleted runs even when the
				// user answers No.
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(OnLogOffCompleted));
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				WriteLog.WriteLogEntry(WpfChart.TradeTigerLanguage.GetLanguageTranslation("TS_FAT_Local1439") + exception.ToString());
			}
		}

		/// <summary>
		/// If the add-scrip window is visible, its selected sheet name is stored in
		/// dicRecentlyOpenedMW under the AddScripWindow key, adding a new entry or replacing the
		/// old one. Then the active layout document is cleared and LogOut runs.
		/// </summary>
		private void ExitBtn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				ToolWindow addScripWindow = IsVisibleDocWindow(dockSiteMain, Constants.AddScripWindow);
				if (addScripWindow != null)
				{
					AddScripControl content = (AddScripControl)addScripWindow.Content;
					string windowName = Constants.AddScripWindow;
					// When the dictionary is null, nothing is recorded and the exit still goes
					// ahead.
					if ((Dictionary<string, object>)UserData.dicRecentlyOpenedMW != null)
					{
						if (!((Dictionary<string, object>)UserData.dicRecentlyOpenedMW).ContainsKey(windowName))
						{
							Dictionary<string, object> dicRecentlyOpenedMW = UserData.dicRecentlyOpenedMW;
							AddUserData addUserData = new AddUserData();
							addUserData.SheetName = content.GetSelectedSheetName();
							dicRecentlyOpenedMW.Add(windowName, addUserData);
						}
						else
						{
							Dictionary<string, object> dicRecentlyOpenedMW = UserData.dicRecentlyOpenedMW;
							AddUserData addUserData = new AddUserData();
							addUserData.SheetName = content.GetSelectedSheetName();
							dicRecentlyOpenedMW[windowName] = addUserData;
						}
					}
				}
			}
			catch (Exception exception)
			{
				WriteLog.WriteLogEntry(WpfChart.TradeTigerLanguage.GetLanguageTranslation("TS_FAT_Local1398") + exception.ToString());
			}
			// These calls sit after the try/catch, so exit proceeds even if saving the sheet name
			// throws.
			SetActiveLayoutDocument(null);
			LogOut(this);
		}

		private void HomeMarketWatch_Click(object sender, RoutedEventArgs e)
		{
			ReportFormChangeInTabheader(ribbonMain, tabMarketWatch);
			CreateBlankMarketWatchWindow();
		}

		public void HomeChart_Click(object sender, RoutedEventArgs e)
		{
			// A true Graph entry in the user's module map shows the graph-disabled notice and
			// stops; a missing key or a false value lets the chart open.
			if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Graph) && UserInfo.DicModule[Constants.eAccessModule.Graph])
			{
				CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Notifications_GraphDisable", Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				return;
			}
			ReportFormChangeInTabheader(ribbonMain, tabChart);
			tabChart.Visibility = Visibility.Visible;
			OpenChartFromRibbon(nameof(btnHomeChart));
		}

		/// <summary>
		/// Builds a graph key either from the market watch item held in the field it or from a
		/// fixed cash-segment key, and then invokes the graph. The third InvokeGraph argument is
		/// true when InvokeFrom equals InvokeGraphForceFully. On the fallback path it is also true
		/// when graphs exist but none has the same InterSegment. Example: two open graphs, neither
		/// with InterSegment equal to Constants.Index, give a count of 0, so true is passed.
		/// </summary>
		public void OpenChartFromRibbon(string InvokeFrom)
		{
			try
			{
				GraphKey graphKey = new GraphKey();
				if (Constants.IsFocusNormalMarketWatch)
				{
					if (Constants.LastFocusedMarketWatch.Length != 0)
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
						{
							// The field it is replaced only when a normal market watch had focus
							// and its name is in the collection; otherwise the item from an
							// earlier call is used.
							it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
						}
					}
				}
				if (it != null && it.Exchange != null && it.ScripCode != null && TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
				{
					graphKey.ExchangeCode = it.Exchange;
					graphKey.Token = it.ScripCode;
					graphKey.InterSegment = Constants.Index;
					if (!string.IsNullOrEmpty(graphKey.ExchangeCode) && !string.IsNullOrEmpty(graphKey.Token))
					{
						if (!string.Equals(InvokeFrom, Constants.InvokeGraphForceFully))
						{
							TradeTigerClient.Reference.InvokeGraph(graphKey.ExchangeCode, graphKey.Token, false, false, false, false, null, null);
						}
						else
						{
							TradeTigerClient.Reference.InvokeGraph(graphKey.ExchangeCode, graphKey.Token, true, false, false, false, null, null);
						}
					}
				}
				else
				{
					InitiateCashSegmentGraphKey(graphKey);
					graphKey.InterSegment = Constants.Index;
					if (!string.IsNullOrEmpty(graphKey.ExchangeCode) && !string.IsNullOrEmpty(graphKey.Token))
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count > 0)
						{
							// Counts the open graphs that share the key's InterSegment, which is
							// always Constants.Index here.
							if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values.Count((GraphContainer O) => O.GraphKey.InterSegment == graphKey.InterSegment) == 0)
							{
								TradeTigerClient.Reference.InvokeGraph(graphKey.ExchangeCode, graphKey.Token, true, false, false, false, null, null);
							}
							else
							{
								TradeTigerClient.Reference.InvokeGraph(graphKey.ExchangeCode, graphKey.Token, false, false, false, false, null, null);
							}
						}
						else
						{
							TradeTigerClient.Reference.InvokeGraph(graphKey.ExchangeCode, graphKey.Token, false, false, false, false, null, null);
						}
					}
				}
				// Linking by scrip takes precedence over linking by exchange. It runs even when
				// the empty-string check above skipped InvokeGraph, in which case it receives
				// those empty values.
				if (Constants.isEnabledGraphLinkByScrip)
				{
					GraphLink.Communicator.SetGraphRealTimeValue(this, graphKey.ExchangeCode, graphKey.Token);
				}
				else if (Constants.isEnabledGraphLinkByExchange)
				{
					GraphLink.Communicator.OnLinkValueChanged(new Pelralix.TradeTiger.MarketWatch.MarketDepthEventArgs(graphKey.ExchangeCode, graphKey.Token, false));
				}
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				WriteLog.WriteLogEntry(ExceptionUtility.FormatExceptionMessage(exception));
			}
		}

		/// <summary>
		/// Fills the passed key in place with a fixed exchange code and token chosen by AppID; the
		/// caller reads them back from the same object.
		/// </summary>
		private static void InitiateCashSegmentGraphKey(GraphKey ObjGraphKey)
		{
			try
			{
				if (Constants.AppID == Constants.AppIDs.TradeTigerV3)
				{
					ObjGraphKey.ExchangeCode = Constants.NSE;
					ObjGraphKey.Token = "3045";
				}
				else
				{
					ObjGraphKey.ExchangeCode = "NC";
					ObjGraphKey.Token = "1034";
				}
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				WriteLog.WriteLogEntry(ExceptionUtility.FormatExceptionMessage(exception));
			}
		}

		private void HomeAdvancedWatchList_Click(object sender, RoutedEventArgs e)
		{
		}

		private void HomeScanner_Click(object sender, RoutedEventArgs e)
		{
		}

		private void HomeHotList_Click(object sender, RoutedEventArgs e)
		{
		}

		private void HomeMessenger_Click(object sender, RoutedEventArgs e)
		{
		}

		private void ChangeTitleImage(string Them)
		{
			AddStatusTableInfo(GetThemeSession());
		}

		/// <summary>
		/// Applies the black theme. The old dictionary is removed and the new one loaded before
		/// CurrentTheme is set and ChangeTheme runs. Then the Home and Settings items for this
		/// theme are disabled and the other three pairs enabled, so only the other themes can be
		/// chosen. After that the theme is saved, the order window is refit and the grids are
		/// refreshed.
		/// </summary>
		private void Black_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Themes.RemoveThemeResources("Black Theme");
				Themes.LoadThemeResources("Black Theme Resources");
				Themes.CurrentTheme = "DefaultThemeTR625";
				WriteLog.WriteLogEntry("Changed Theme Start Black");
				ChangeTheme();
				mniHomeBlack.IsEnabled = false;
				mniSettingsBlack.IsEnabled = false;
				mniHomeBlue.IsEnabled = true;
				mniSettingsBlue.IsEnabled = true;
				mniHomeSilver.IsEnabled = true;
				mniSettingsSilver.IsEnabled = true;
				mniHomeOrange.IsEnabled = true;
				mniSettingsOrange.IsEnabled = true;
				ChangeTitleImage("DefaultThemeTR625");
				Themes.SerializeTheme();
				// Only one of the two order windows is refit, chosen by IsNewOrderControl, and
				// only while that window has a parent container.
				if (Constants.IsNewOrderControl)
				{
					if (ToolWndOrderNew != null && ToolWndOrderNew.Parent != null)
					{
						// The window is sized to its parent before fading in. When the content is
						// not an IOrder, AdvOrderType.None is passed.
						ParameterHandler(ToolWndOrderNew, FloatSizingBehavior.FitToParent);
						IOrder content = ToolWndOrderNew.Content as IOrder;
						// GetValueOrDefault turns an unset central-order setting into false.
						this.FadeInControl(ToolWndOrderNew.Parent as ToolWindowContainer, (content != null) ? content.AdvOrderType : AdvOrderType.None, Global.UserSettings.Instance.IsCentralOrderWindow.GetValueOrDefault());
					}
				}
				else if (ToolWndOrder != null && ToolWndOrder.Parent != null)
				{
					ParameterHandler(ToolWndOrder, FloatSizingBehavior.FitToParent);
					this.FadeInControl(ToolWndOrder.Parent as ToolWindowContainer);
				}
				OrderPanelLayout();
			}
			catch (Exception exception)
			{
				WriteLog.WriteLogEntry(exception.ToString());
			}
		}

		/// <summary>
		/// Same sequence as the black theme, using the blue resource dictionaries and disabling the
		/// blue menu pair.
		/// </summary>
		private void Blue_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Themes.RemoveThemeResources("Blue Theme");
				Themes.LoadThemeResources("Blue Theme Resources");
				Themes.CurrentTheme = "DefaultThemeBlue";
				WriteLog.WriteLogEntry("Changed Theme Start Blue");
				ChangeTheme();
				mniHomeBlack.IsEnabled = true;
				mniSettingsBlack.IsEnabled = true;
				mniHomeBlue.IsEnabled = false;
				mniSettingsBlue.IsEnabled = false;
				mniHomeSilver.IsEnabled = true;
				mniSettingsSilver.IsEnabled = true;
				mniHomeOrange.IsEnabled = true;
				mniSettingsOrange.IsEnabled = true;
				ChangeTitleImage("DefaultThemeTR625");
				Themes.SerializeTheme();
				if (Constants.IsNewOrderControl)
				{
					if (ToolWndOrderNew != null && ToolWndOrderNew.Parent != null)
					{
						ParameterHandler(ToolWndOrderNew, FloatSizingBehavior.FitToParent);
						IOrder content = ToolWndOrderNew.Content as IOrder;
						this.FadeInControl(ToolWndOrderNew.Parent as ToolWindowContainer, (content != null) ? content.AdvOrderType : AdvOrderType.None, Global.UserSettings.Instance.IsShowCentralOrderWindow);
					}
				}
				else if (ToolWndOrder != null && ToolWndOrder.Parent != null)
				{
					ParameterHandler(ToolWndOrder, FloatSizingBehavior.FitToParent);
					this.FadeInControl(ToolWndOrder.Parent as ToolWindowContainer);
				}
				OrderPanelLayout();
			}
			catch (Exception exception)
			{
				WriteLog.WriteLogEntry(exception.ToString());
			}
		}

		/// <summary>
		/// The log entry is written before the resource swap here. Orange loads the same "Default
		/// Theme Resources" dictionary as Silver and differs only in the removed dictionary, the
		/// theme name and the disabled menu pair.
		/// </summary>
		private void Orange_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				WriteLog.WriteLogEntry("Changed Theme Start Orange");
				Themes.RemoveThemeResources("Orange Theme");
				Themes.LoadThemeResources("Default Theme Resources");
				Themes.CurrentTheme = "DefaultThemeOrange";
				ChangeTheme();
				mniHomeBlack.IsEnabled = true;
				mniSettingsBlack.IsEnabled = true;
				mniHomeBlue.IsEnabled = true;
				mniSettingsBlue.IsEnabled = true;
				mniHomeSilver.IsEnabled = true;
				mniSettingsSilver.IsEnabled = true;
				mniHomeOrange.IsEnabled = false;
				mniSettingsOrange.IsEnabled = false;
				ChangeTitleImage("DefaultThem40035");
				Themes.SerializeTheme();
				if (Constants.IsNewOrderControl)
				{
					if (ToolWndOrderNew != null && ToolWndOrderNew.Parent != null)
					{
						ParameterHandler(ToolWndOrderNew, FloatSizingBehavior.FitToParent);
						IOrder content = ToolWndOrderNew.Content as IOrder;
						this.FadeInControl(ToolWndOrderNew.Parent as ToolWindowContainer, (content != null) ? content.AdvOrderType : AdvOrderType.None, Global.UserSettings.Instance.IsShowCentralOrderWindow);
					}
				}
				else if (ToolWndOrder != null && ToolWndOrder.Parent != null)
				{
					ParameterHandler(ToolWndOrder, FloatSizingBehavior.FitToParent);
					this.FadeInControl(ToolWndOrder.Parent as ToolWindowContainer);
				}
				OrderPanelLayout();
			}
			catch (Exception exception)
			{
				WriteLog.WriteLogEntry(exception.ToString());
			}
		}

		/// <summary>
		/// Same sequence as Orange, with the silver theme name and the silver menu pair disabled.
		/// </summary>
		private void Silver_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				WriteLog.WriteLogEntry("Changed Theme Start Silver");
				Themes.RemoveThemeResources("Silver Theme");
				Themes.LoadThemeResources("Default Theme Resources");
				Themes.CurrentTheme = "DefaultTheme82950";
				ChangeTheme();
				mniHomeBlack.IsEnabled = true;
				mniSettingsBlack.IsEnabled = true;
				mniHomeBlue.IsEnabled = true;
				mniSettingsBlue.IsEnabled = true;
				mniHomeSilver.IsEnabled = false;
				mniSettingsSilver.IsEnabled = false;
				mniHomeOrange.IsEnabled = true;
				mniSettingsOrange.IsEnabled = true;
				ChangeTitleImage("DefaultTheme82950");
				Themes.SerializeTheme();
				if (Constants.IsNewOrderControl)
				{
					if (ToolWndOrderNew != null && ToolWndOrderNew.Parent != null)
					{
						ParameterHandler(ToolWndOrderNew, FloatSizingBehavior.FitToParent);
						IOrder content = ToolWndOrderNew.Content as IOrder;
						this.FadeInControl(ToolWndOrderNew.Parent as ToolWindowContainer, (content != null) ? content.AdvOrderType : AdvOrderType.None, Global.UserSettings.Instance.IsShowCentralOrderWindow);
					}
				}
				else if (ToolWndOrder != null && ToolWndOrder.Parent != null)
				{
					ParameterHandler(ToolWndOrder, FloatSizingBehavior.FitToParent);
					this.FadeInControl(ToolWndOrder.Parent as ToolWindowContainer);
				}
				OrderPanelLayout();
			}
			catch (Exception exception)
			{
				WriteLog.WriteLogEntry(exception.ToString());
			}
		}

		/// <summary>
		/// Refreshes the market watch, order book, trade book, net position and market depth grids
		/// so they pick up the new theme resources.
		/// </summary>
		private void OrderPanelLayout()
		{
			ThemeManager.RefreshMarketWatch();
			ThemeManager.RefreshOrderBook();
			ThemeManager.RefreshTradeBook();
			ThemeManager.RefreshNetPosition();
			ThemeManager.RefreshMarketDepth();
		}

		/// <summary>
		/// Each language item passes its own language code to OnLanguageChanged, which does the
		/// switch.
		/// </summary>
		private void TamilMenu_Click(object sender, RoutedEventArgs e)
		{
			OnLanguageChanged("Lang_TA");
		}

		private void EnglishMenu_Click(object sender, RoutedEventArgs e)
		{
			OnLanguageChanged("Lang_EN");
		}

		private void GujarathiMenu_Click(object sender, RoutedEventArgs e)
		{
			OnLanguageChanged("Lang_GJ");
		}

		private void HindiMenu_Click(object sender, RoutedEventArgs e)
		{
			OnLanguageChanged("Lang_HI");
		}

		private void MarathiMenu_Click(object sender, RoutedEventArgs e)
		{
			OnLanguageChanged("Lang_MR");
		}

		private void MalayalamMenu_Click(object sender, RoutedEventArgs e)
		{
			OnLanguageChanged("Lang_ML");
		}

		private void Feedbacks_Click(object sender, RoutedEventArgs e)
		{
		}

		private void RemoteSupport_Click(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Both window names use the index before it is incremented, so each click gets a new
		/// suffix; for example, index 3 gives names ending in "3" and leaves the index at 4. If
		/// creation throws, the index has still moved on.
		/// </summary>
		private void MFBlankWindow_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				HideLayoutAnchors(this);
				string str = string.Concat(Constants.MFMWNamePrefix, MFMarketWatchIndex.ToString());
				string str1 = string.Concat(Constants.MFMarketWatch, MFMarketWatchIndex.ToString());
				MFMarketWatchIndex++;
				MFMarketWatchControl toolWindowContainer = ModuleCommunicationHelper.ShowOrCreateMFMarketWatchWithName(this, str, str1, true);
				// The indexer assignment replaces an entry with the same name instead of throwing
				// as Add would.
				TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[str] = toolWindowContainer;
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				WriteLog.WriteLogEntry(exception.ToString());
			}
		}

		/// <summary>
		/// The add-scheme window is refreshed first, and then its state is managed with the flag
		/// true.
		/// </summary>
		private void MFAddScheme_Click(object sender, RoutedEventArgs e)
		{
			NSBase.RefreshWindow(this, Constants.frmMFAddScheme);
			bool flag = GlobalMethods.ManageWindowState(this, Constants.frmMFAddScheme, true);
		}
	}
}
