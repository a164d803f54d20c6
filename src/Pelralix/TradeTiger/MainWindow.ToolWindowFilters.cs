/*
 * Nested helper classes that each keep one or more values in public fields and expose predicate
 * methods that test a dictionary entry, scrip record or ribbon item against those values. Callers
 * must assign the fields before any predicate runs, because every comparison reads them directly
 * and most call a method on them or on the element. Matches are exact string comparisons, except
 * where the code upper-cases one side first.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// A single shared instance is built once in the static constructor and exposed as
		/// Instance, so its key test can be handed out without allocating a new object for each
		/// use.
		/// </summary>
		[Serializable]
		private sealed class ToolWindowKeyFilter<T> where T : ToolWindow
		{
			public static readonly ToolWindowKeyFilter<T> Instance;

			public static Func<KeyValuePair<string, Tuple<string, string>>, bool> MarketDepthFilter;

			static ToolWindowKeyFilter()
			{
				Instance = new MainWindow.ToolWindowKeyFilter<T>();
			}

			public ToolWindowKeyFilter()
			{
			}

			/// <summary>
			/// Ordinal, case-sensitive test, so a key of "marketdepth" returns false.
			/// </summary>
			internal bool IsMarketDepthKey(KeyValuePair<string, Tuple<string, string>> e)
			{
				return e.Key == "MarketDepth";
			}
		}

		private sealed class IndexOptionFilter
		{
			public OptionChainInfo OptionChain;

			public IndexOptionFilter()
			{
			}

			/// <summary>
			/// All three conditions must hold. Trade permission and instrument are upper-cased
			/// before comparing, so "full" and "optidx" pass. Name must equal the chain's ToString
			/// text exactly, with case counting. A null PermittedToTrade or InstrumentName throws
			/// rather than returning false.
			/// </summary>
			internal bool Matches(DerScripMaster e)
			{
				if (e.PermittedToTrade.ToUpper() != "FULL")
				{
					return false;
				}
				if (e.InstrumentName.ToUpper() != "OPTIDX")
				{
					return false;
				}
				return e.Name == this.OptionChain.ToString();
			}
		}

		private sealed class IndexOptionChainFilter
		{
			public OptionChainInfo OptionChain;

			public IndexOptionChainFilter()
			{
			}

			/// <summary>
			/// Same three tests, in the same order, as IndexOptionFilter.Matches.
			/// </summary>
			internal bool Matches(DerScripMaster e)
			{
				if (e.PermittedToTrade.ToUpper() != "FULL")
				{
					return false;
				}
				if (e.InstrumentName.ToUpper() != "OPTIDX")
				{
					return false;
				}
				return e.Name == this.OptionChain.ToString();
			}
		}

		private sealed class ToolWindowKeyMatcher<TWindow> where TWindow : ToolWindow
		{
			public TWindow Window;

			public ToolWindowKeyMatcher()
			{
			}

			/// <summary>
			/// Uses the static string.Equals, so a null key gives false instead of throwing. Window
			/// must be set first.
			/// </summary>
			internal bool Matches(KeyValuePair<string, Tuple<string, string>> e)
			{
				return string.Equals(this.Window.ToString(), e.Key);
			}
		}

		private sealed class SegmentWindowCheck
		{
			public bool IsOpen;

			public MainWindow Owner;

			public SegmentWindowCheck()
			{
			}

			/// <summary>
			/// IsOpen holds the answer after the call; read it only after Check has run.
			/// </summary>
			internal void Check()
			{
				this.IsOpen = this.Owner.dockSiteMain.ContainsKey("EQT");
			}
		}

		/// <summary>
		/// Each MatchesKey/HasKey pair is identical; the overload is chosen by the dictionary's
		/// value type.
		/// </summary>
		private sealed class ScripCodeFilter
		{
			public string ScripCode;

			public ScripCodeFilter()
			{
			}

			internal bool MatchesKey(KeyValuePair<string, CashScripMaster> e)
			{
				return e.Key == this.ScripCode;
			}

			internal bool HasKey(KeyValuePair<string, CashScripMaster> e)
			{
				return e.Key == this.ScripCode;
			}

			internal bool MatchesKey(KeyValuePair<string, CurrencyScripMaster> e)
			{
				return e.Key == this.ScripCode;
			}

			internal bool HasKey(KeyValuePair<string, CurrencyScripMaster> e)
			{
				return e.Key == this.ScripCode;
			}

			internal bool MatchesKey(KeyValuePair<string, CommScripMaster> e)
			{
				return e.Key == this.ScripCode;
			}
		}

		private sealed class CommodityScripCodeFilter
		{
			public List<string> ScripCodes;

			public CommodityScripCodeFilter()
			{
			}

			/// <summary>
			/// Only ScripCodes[0] is consulted, and only the record side is upper-cased. Record
			/// "gold" becomes "GOLD" and matches a list entry "GOLD", but never "gold". An empty
			/// list throws ArgumentOutOfRangeException.
			/// </summary>
			internal bool Matches(CommScripMaster e)
			{
				if (e.ScripCode.ToUpper() == this.ScripCodes[0])
				{
					return true;
				}
				return false;
			}
		}

		private sealed class RibbonMenuPairMatcher
		{
			public RibbonMenuItem FirstItem;

			public RibbonMenuItem SecondItem;

			public RibbonMenuPairMatcher()
			{
			}

			/// <summary>
			/// Headers are compared by their ToString text, so a null Header on either item throws.
			/// </summary>
			internal bool MatchesFirst(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.FirstItem.Header.ToString();
			}

			internal bool MatchesSecond(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.SecondItem.Header.ToString();
			}
		}

		private sealed class RibbonMenuTripleMatcher
		{
			public RibbonMenuItem FirstItem;

			public RibbonMenuItem SecondItem;

			public RibbonMenuItem ThirdItem;

			public RibbonMenuTripleMatcher()
			{
			}

			/// <summary>
			/// Each "Again" method repeats its counterpart's comparison exactly.
			/// </summary>
			internal bool MatchesFirst(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.FirstItem.Header.ToString();
			}

			internal bool MatchesFirstAgain(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.FirstItem.Header.ToString();
			}

			internal bool MatchesSecond(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.SecondItem.Header.ToString();
			}

			internal bool MatchesSecondAgain(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.SecondItem.Header.ToString();
			}

			internal bool MatchesThird(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.ThirdItem.Header.ToString();
			}

			internal bool MatchesThirdAgain(RibbonMenuItem e)
			{
				return e.Header.ToString() == this.ThirdItem.Header.ToString();
			}
		}

	}
}
