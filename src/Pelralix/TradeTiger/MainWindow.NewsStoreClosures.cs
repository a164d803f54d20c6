// Closures of MainWindow's news and menu matchers that nothing calls; those that call obfuscated proxies that nothing declares (OVFB, NVFB ...) or members of another MainWindow version (ake, RbnmnuitmMain) are in another uncompiled file.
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
			/// <summary>
			/// Each entry is passed through ADU.A and compared with a shortcut's value in
			/// IsReservedShortcut. The raw number is never compared directly. Order does not
			/// matter, because any match returns true.
			/// </summary>
			private static readonly int[] ReservedShortcutKeys =
			{
				160108, 160115, 143418, 15320, 118776, 157472, 160672, 18518, 155295, 160691,
				160714, 160737, 155386, 160793, 155405, 160828, 203002, 160847, 160890, 160911,
				160950, 160975, 161002, 161031, 160764, 18608, 161056, 161089, 161122, 160651,
				160612, 160577, 160550, 160535, 155810, 155831, 160522, 160497, 160472, 160455,
				160440, 160402, 160423, 161149, 161176, 161187
			};

			internal IEnumerable<NewsDataStore> NewsStores1(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores2(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores3(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores4(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores5(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores6(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores7(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores8(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores9(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores10(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<EarningData> EarningStores1(ObservableCollection<EarningData> e)
			{
				return e;
			}

			internal IEnumerable<EarningData> EarningStores2(ObservableCollection<EarningData> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores11(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores12(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores13(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal IEnumerable<NewsDataStore> NewsStores14(ObservableCollection<NewsDataStore> e)
			{
				return e;
			}

			internal SS_Params GetSearchParamKey(KeyValuePair<SS_Params, object> e)
			{
				return e.Key;
			}

			internal object GetSearchParamValue(KeyValuePair<SS_Params, object> e)
			{
				return e.Value;
			}

			internal bool IsNamedMenuItem1(RibbonMenuItem e)
			{
				return XZU.A(e) == ADU.A(88271);
			}

			internal bool IsNamedMenuItem2(RibbonMenuItem e)
			{
				return XZU.A(e) == ADU.A(88271);
			}

			internal bool IsNamedMenuItem3(RibbonMenuItem e)
			{
				return XZU.A(e) == ADU.A(88271);
			}

			internal bool IsLastFocusedStrategyWatch1(ToolWindow e)
			{
				return XZU.A(e) == Constants.LastFocusedStgyMarketWatch;
			}

			internal string GetGraphName(KeyValuePair<string, GraphContainer> e)
			{
				return e.Key;
			}

			/// <summary>
			/// Linear scan over all reserved entries, calling ADU.A once per entry on each call.
			/// Returns false when nothing matches, including when HVDB.A yields a value no entry
			/// resolves to.
			/// </summary>
			internal bool IsReservedShortcut(ShortCuts e)
			{
				foreach (int key in ReservedShortcutKeys)
				{
					if (HVDB.A(e) == ADU.A(key))
					{
						return true;
					}
				}
				return false;
			}
		}

		private sealed class ResearchTitleClosure
		{
			public string title;

			internal bool Matches(ToolWindow e)
			{
				// Only the first space-separated word of the title is used, so two titles sharing
				// a first word resolve to the same window name. A null title throws here.
				return XZU.A(e) == ADU.A(86889) + title.Split(' ')[0];
			}
		}

	}
}
