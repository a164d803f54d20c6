using A;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Microsoft.Windows.Controls.Ribbon;
using NSpring.Logging;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.XPath;


namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		internal sealed partial class c
		{
			internal bool IsAnnouncementNews(OtherNews e)
			{
				// The Is…News helpers filter by condition code. Numbered pairs are identical and
				// serve different views.
				return NVFB.A(e) == Constants.HeckylConditionCode.Announcement;
			}

			internal long NewsSortKey1(OtherNews e)
			{
				// All NewsSortKey methods return the same OVFB.A value, so every news view sorts
				// on one key.
				return OVFB.A(e);
			}

			internal long NewsSortKey2(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsDividendNews1(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.Dividend;
			}

			internal long NewsSortKey3(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey4(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsDividendNews2(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.Dividend;
			}

			internal long NewsSortKey5(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey6(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsBonusNews1(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.Bonus;
			}

			internal long NewsSortKey7(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey8(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsBonusNews2(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.Bonus;
			}

			internal long NewsSortKey9(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey10(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsResultsNews1(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.Results;
			}

			internal long NewsSortKey11(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey12(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsResultsNews2(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.Results;
			}

			internal long NewsSortKey13(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey14(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsBoardMeetingNews1(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.BoardMeeting;
			}

			internal long NewsSortKey15(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey16(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal bool IsBoardMeetingNews2(OtherNews e)
			{
				return NVFB.A(e) == Constants.HeckylConditionCode.BoardMeeting;
			}

			internal long NewsSortKey17(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long NewsSortKey18(OtherNews e)
			{
				return OVFB.A(e);
			}

			internal long BulkDealSortKey1(BulkDeal e)
			{
				return PVFB.A(e);
			}

			internal long BulkDealSortKey2(BulkDeal e)
			{
				return PVFB.A(e);
			}

			internal long BulkDealSortKey3(BulkDeal e)
			{
				return PVFB.A(e);
			}

			internal long BulkDealSortKey4(BulkDeal e)
			{
				return PVFB.A(e);
			}

			internal long EarningSortKey1(EarningData e)
			{
				return QVFB.A(e);
			}

			internal long EarningSortKey2(EarningData e)
			{
				return QVFB.A(e);
			}

			internal long EarningSortKey3(EarningData e)
			{
				return QVFB.A(e);
			}

			internal long EarningSortKey4(EarningData e)
			{
				return QVFB.A(e);
			}

			internal long CorpActionSortKey1(CorpActionData e)
			{
				return RVFB.A(e);
			}

			internal long CorpActionSortKey2(CorpActionData e)
			{
				return RVFB.A(e);
			}

			internal long CorpActionSortKey3(CorpActionData e)
			{
				return RVFB.A(e);
			}

			internal long CorpActionSortKey4(CorpActionData e)
			{
				return RVFB.A(e);
			}

			internal long BrokerageSortKey1(BrokerageRpt e)
			{
				return SVFB.A(e);
			}

			internal long BrokerageSortKey2(BrokerageRpt e)
			{
				return SVFB.A(e);
			}

			internal long BrokerageSortKey3(BrokerageRpt e)
			{
				return SVFB.A(e);
			}

			internal long BrokerageSortKey4(BrokerageRpt e)
			{
				return SVFB.A(e);
			}

			internal bool IsVisibleSearchParam(SS_Params e)
			{
				// Series, Exchange and InstrumentType are hidden. The variant below keeps Series
				// visible.
				return e != SS_Params.Series && e != SS_Params.Exchange && e != SS_Params.InstrumentType;
			}

			internal bool IsVisibleSearchParamIncludingSeries(SS_Params e)
			{
				return e != SS_Params.Exchange && e != SS_Params.InstrumentType;
			}

			internal LMT<string, string> ToScripPair(PortFolioGreeksWatchControl.MarketWatchItemWithQty e)
			{
				// The struct is copied again before the second ref call, so a change made by
				// DNDB.A through ref does not reach VVFB.A.
				PortFolioGreeksWatchControl.MarketWatchItemWithQty item = e;
				string first = DNDB.A(ref item);
				item = e;
				return new LMT<string, string>(first, VVFB.A(ref item));
			}

			internal bool IsLastFocusedStrategyWatch2(ToolWindow e)
			{
				return SDDB.A(e) == Constants.LastFocusedStgyMarketWatch;
			}

			internal bool IsLastFocusedStrategyWatch3(ToolWindow e)
			{
				return SDDB.A(e) == Constants.LastFocusedStgyMarketWatch;
			}
		}

		private sealed class ToggleClosure
		{
			public MainWindow window;

			public bool isEnabled;

			internal void Run()
			{
				try
				{
					YQU.A(window.ll, isEnabled);
				}
				catch (Exception ex)
				{
					// Failures are logged without the exception text, unlike ExitClosure and
					// WebBrowserClosure.
					WBU.A().F(ADU.A(74929));
				}
			}
		}

		private sealed class StatusClosure
		{
			public MainWindow window;

			public string text;

			public Brush brush;

			public string toolTip;

			internal void Run()
			{
				try
				{
					RHY.A(window.ake, text);
					NYAB.A(window.ake, brush);
					MYAB.A(window.ake, toolTip);
				}
				catch (Exception ex)
				{
					WBU.A().F(ADU.A(74998));
				}
			}
		}

		private sealed class ExitClosure
		{
			public MainWindow window;

			public bool launchConnector;

			internal void Run()
			{
				try
				{
					// TXU.B runs first. The connector is launched only if that call does not
					// throw, because an exception skips to the log.
					TXU.B(window);
					if (launchConnector)
					{
						// The launch path is EEU.A of XDU.A joined with a fixed suffix by plain
						// string concatenation, with no separator added.
						HPU.A(EEU.A(XDU.A()) + ADU.A(203278));
					}
				}
				catch (Exception ex)
				{
					WBU.A().F(ADU.A(203309) + ex);
				}
			}
		}

		private sealed class ScripFilterClosure
		{
			public string searchText;
			public WatchListClosure watchList;
			/// <summary>
			/// A fresh token closure is built per scrip so the inner predicate compares against
			/// this scrip alone. Watch list Items must be non-null before filtering runs.
			/// </summary>
			internal bool Matches(CommScripMaster e)
			{	
				ScripTokenClosure tokenClosure = new ScripTokenClosure();
				tokenClosure.scrip = e;
				// A scrip qualifies only if all of these hold: its symbol equals the search text
				// ignoring case, no item already in the watch list has the same token, and JKAB.A
				// matches neither excluded value. The watch-list check runs for every candidate,
				// so cost grows with list length times scrip count.
				return string.Equals(EKU.A(tokenClosure.scrip), searchText, StringComparison.OrdinalIgnoreCase) && watchList.Items.Where(new Func<MarketWatchItem, bool>(tokenClosure.Matches)).Count() == 0 && JKAB.A(tokenClosure.scrip) != ADU.A(171319) && JKAB.A(tokenClosure.scrip) != ADU.A(171324);
			}
		}

		private sealed class ScripTokenClosure
		{
			public CommScripMaster scrip;
			internal bool Matches(MarketWatchItem e)
			{
				return ALU.A(this.scrip) == EYU.A(e);
			}
		}

		private sealed class SymbolClosure
		{
			public string searchText;

			internal bool Matches(CommScripMaster e)
			{
				return string.Equals(EKU.A(e), searchText, StringComparison.OrdinalIgnoreCase);
			}
		}

		private sealed class GraphKeyClosure
		{
			public GraphKey key;
			public GraphKeyClosure() { }
			internal bool Matches(GraphContainer e)
			{
				// Graph containers match by PAV.A of their key, not by reference equality of the
				// keys.
				return PAV.A(HVV.A(e)) == PAV.A(this.key);
				
			}
		}

		private sealed class BrowserClosure
		{
			public MainWindow window;

			public string url;

			public string title;

			public string parameter;

			public bool flag;

			internal void Run()
			{
				// The IsGeckoBrowEnabled flag picks between C and B with the same four arguments.
				if (Constants.IsGeckoBrowEnabled)
				{
					window.C(url, title, parameter, flag);
				}
				else
				{
					window.B(url, title, parameter, flag);
				}
			}
		}

		private sealed class WebBrowserClosure
		{
			public MainWindow window;
			public string url;
			public string title;
			internal void Run()
			{
				try
				{
					// The new window replaces BrowserWindow on the main window, so the earlier
					// reference is lost to this field.
					this.window.BrowserWindow = new ToolWindow();
					WebBrowser webBrowser = new WebBrowser();
					webBrowser.PreviewKeyDown += window.BrowserFrame_PreviewKeyDown;
					// new Uri throws on a relative or malformed url. The catch below logs it, and
					// no window is docked.
					webBrowser.Navigate(new Uri(url));
					SGBB.A(window, webBrowser, true);
					window.BrowserWindow.Content = webBrowser;
					window.BrowserWindow.Tag = webBrowser;
					EBW.A(window.BrowserWindow, title);
					// Titles matching the ADU.A(17829) value keep their full text as the window
					// name. All others are shortened to a prefix plus their first word, so they
					// line up with ResearchTitleClosure lookups.
					if (!ZTV.A(title, ADU.A(17829)))
					{
						BBW.A(window.BrowserWindow, ADU.A(86925) + title.Split(' ')[0]);
					}
					else
					{
						BBW.A(window.BrowserWindow, title);
					}
					// The window is registered with the dock host before it is placed in the
					// content area and before the two final calls act on it. Keep this order when
					// adding steps.
					RBW.A(HDV.A(window.dockSiteMain), window.BrowserWindow);
					RGBB.A(window.BrowserWindow, window.tabbedMdiContainer, Direction.Content);
					PCW.A(window.BrowserWindow);
					PYU.A(window.BrowserWindow);
				}
				catch (Exception ex)
				{
					WBU.A().F(ADU.A(203320) + ex);
				}
			}
		}

		private sealed class PageClosure
		{
			public MainWindow window;

			public string url;

			public string title;

			public string parameter;

			internal void Run()
			{
				window.D(url, title, parameter);
			}
		}

		private sealed class MenuItemClosure
		{
			public RibbonMenuItem menuItem;

			public FileNameClosure fileFilter;
			internal void OnClick(object e, RoutedEventArgs args)
			{
				// Tag and Header must be non-null, because ToString on null throws inside the
				// click handler.
				QRX.B(this.fileFilter.window, this.menuItem.Tag.ToString(), this.menuItem.Header.ToString(), "");
				// Marks the routed event handled so parent ribbon items do not process the same
				// click.
				ZXAB.A(args, true);
				ZAAB.B(this.fileFilter.window, true);
			}
		}

		private sealed class DirectoryClosure
		{
			public MainWindow window;
			public DirectoryInfo directory;
			internal void Run()
			{
				this.window.C(this.directory);
			}
		}

		private sealed class MarketWatchListClosure
		{
			public string response;
			public MainWindow window;
			internal void Run()
			{
				// A null response, missing payload, or empty ResData all show and log the same
				// message. Only an empty ResData can additionally trigger the NSZ.A path.
				if (response == null)
				{
					NHU.A(ADU.A(203331), ABV.A());
					WBU.A().D(ADU.A(203331));
					return;
				}
				DFTResponse jsonResponse = JsonParser.ConverToObject<DFTResponse>(response);
				if (JOV.A(jsonResponse) == null)
				{
					NHU.A(ADU.A(203331), ABV.A());
					WBU.A().D(ADU.A(203331));
					return;
				}
				// The payload is passed through IOV.A with WebServiceRequest.DftAES before it is
				// parsed a second time as DFTWebResponse.
				DFTWebResponse dFTWebResponse = JsonParser.ConverToObject<DFTWebResponse>(IOV.A(WebServiceRequest.DftAES, JOV.A(jsonResponse)));
				if (dFTWebResponse.ResData == null)
				{
					NHU.A(ADU.A(203331), ABV.A());
					WBU.A().D(ADU.A(203331));
					// Only this specific server message triggers NSZ.A and the extra log line.
					// Other failure messages stop after the generic notice.
					if (dFTWebResponse.Msg == ADU.A(55151))
					{
						NSZ.A();
						WBU.A().D(ADU.A(55160));
					}
				}
				else
				{
					int size = 0;
					// size receives a value from the converter but is not read afterwards. The
					// result may be null, and that case is handled below.
					window.hg = BSConverter.ConvertToStruct<ResRetMarketWatch[]>(dFTWebResponse.ResData, ref size, null, false, 4, 2, true, true);
					// The two fixed menu entries are added before the server-supplied names, so
					// they come first in the menu.
					window.B(ADU.A(88387), window.RbnmnuitmMain);
					window.B(ADU.A(88402), window.RbnmnuitmMain);
					// The shared name list is reset before refilling, so repeated loads do not
					// duplicate names.
					SWU.A(Constants.listForGMWData);
					if (window.hg != null)
					{
						// Each market name is added both to the shared list and as a ribbon item,
						// in response order.
						for (int i = 0; i < window.hg.Length; i++)
						{
							Constants.listForGMWData.Add(window.hg[i].MktName);
							QHU.A().B(window.hg[i].MktName, window.RbnmnuitmMain);
						}
					}
				}
			}
		}

		private sealed class RibbonItemClosure
		{
			public MainWindow window;

			public RibbonMenuItem menuItem;
			internal void OnClick(object e, RoutedEventArgs args)
			{
				TIBB.A(window, menuItem);
				ZXAB.A(args, true);
			}

			internal void OnAlternateClick(object e, RoutedEventArgs args)
			{
				TIBB.A(window, menuItem);
				ZXAB.A(args, true);
			}

		}
	}
}
