// Closures of MainWindow's tool window and scrip filters, written against another version (LogWriter, MarketDepth_frm, GraphWindow, CommScripMaster.PermittedToTrade, IgniteScanner.ConditionCollection/ConditionSet); not compiled.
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
using ConditionCollection = Pelralix.TradeTiger.IgniteScanner.ConditionCollection;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		private sealed partial class JZT
		{
			internal void FocusWindow()
			{
				try
				{
					// The indexer is used without a key check, so a missing key throws and ends up
					// in the log below rather than reaching the caller.
					if (this.cdu.dockSiteMain[this.cdv] != null)
					{
						(this.cdu.dockSiteMain[this.cdv] as ToolWindow).Focus();
					}
				}
				catch (Exception exception1)
				{
					Exception exception = exception1;
					// This log label does not match the method name; it is what a log search has
					// to look for.
					LogWriter.WriteLine(string.Concat("LoadShowOptionCal=", exception));
				}
			}
		}

		private sealed class MarketDepthRefresher
		{
			public MainWindow Owner;

			public string WindowKey;

			public MarketDepthRefresher()
			{
			}

			internal void Refresh()
			{
				try
				{
					// The as-cast yields null both when the stored window is not a market depth
					// form and when it is null, so only a real MarketDepth_frm is refreshed.
					if ((this.Owner.dockSiteMain[this.WindowKey] as MarketDepth_frm) != null)
					{
						(this.Owner.dockSiteMain[this.WindowKey] as MarketDepth_frm).FillDepthData();
					}
				}
				catch (Exception exception1)
				{
					Exception exception = exception1;
					LogWriter.WriteLine(string.Concat("CalMarketDepth=", exception));
				}
			}
		}

		private sealed class SpanHeaderUpdater
		{
			public MainWindow Owner;

			public string WindowKey;

			public string HeaderText;

			public SpanHeaderUpdater()
			{
			}

			internal void UpdateHeader()
			{
				try
				{
					// ContainsKey guards only against a missing key. If the stored window is null
					// or is not a ToolWindow, the cast yields null and the exception is logged.
					if (this.Owner.dockSiteMain.ContainsKey(this.WindowKey))
					{
						(this.Owner.dockSiteMain[this.WindowKey] as ToolWindow).Title = this.HeaderText + "  ";
						(this.Owner.dockSiteMain[this.WindowKey] as ToolWindow).TabText = (this.Owner.dockSiteMain[this.WindowKey] as ToolWindow).Title;
					}
				}
				catch (Exception exception1)
				{
					Exception exception = exception1;
					LogWriter.WriteLine(string.Concat("UpdateSpanHeader=", exception));
				}
			}
		}

		private sealed class TodaysCallWindowLoader
		{
			public MainWindow Owner;

			public string WindowKey;

			public bool IsReport;

			public TodaysCallWindowLoader()
			{
			}

			internal void Load()
			{
				try
				{
					// The statement control is created lazily by DockCreatedNotify, so it must
					// exist before its Tag is set or it is placed in a tool window below.
					if (TodaysCallTextviewer_frm.GetInstance().UCTodaysCallStatement == null)
					{
						TodaysCallTextviewer_frm.GetInstance().DockCreatedNotify();
					}
					// Tag is refreshed on every load, even when the window already exists, so the
					// control always points at the current research tab.
					TodaysCallTextviewer_frm.GetInstance().UCTodaysCallStatement.Tag = this.Owner.ResearchTab;
					// A new window is created only when none is registered under WindowKey;
					// otherwise the existing one is reused and given the current control, so
					// repeated loads never add a duplicate key.
					if (!this.Owner.dockSiteMain.ContainsKey(this.WindowKey))
					{
						ToolWindow toolWindow = new ToolWindow()
						{
							Content = TodaysCallTextviewer_frm.GetInstance().UCTodaysCallStatement
						};
						// The window is stored in the owner's shared jt field, so whatever jt held
						// before is replaced by this window.
						this.Owner.jt = toolWindow;
						ToolWindow toolWindow1 = this.Owner.jt;
						KeyEventHandler keyEventHandler = new KeyEventHandler(this.Owner.ToolWindow_KeyUp);
						toolWindow1.KeyUp += keyEventHandler;
						(this.Owner.jt as ToolWindow).IsExternalizable = new bool?(true);
						(this.Owner.jt as ToolWindow).IsDetachable = new bool?(true);
						(this.Owner.jt as ToolWindow).IsSelectable = new bool?(true);
						(this.Owner.jt as ToolWindow).CanClose = new bool?(true);
						(this.Owner.jt as ToolWindow).CanAutoHide = new bool?(true);
						(this.Owner.jt as ToolWindow).CanPin = new bool?(false);
						(this.Owner.jt as ToolWindow).IsLinkable = new bool?(true);
						(this.Owner.jt as ToolWindow).IsOptionsEnabled = new bool?(true);
						(this.Owner.jt as ToolWindow).ToolTipTitle = this.WindowKey;
						(this.Owner.jt as ToolWindow).Tag = this.WindowKey;
						(this.Owner.jt as ToolWindow).PaintTheme = default(PaintTheme);
						(this.Owner.jt as ToolWindow).Title = "TodaysCallTextviewer";
						// The window is registered without an explicit key, so the key it is filed
						// under must come from the window itself; the Tag and tooltip are set to
						// WindowKey just above this.
						this.Owner.dockSiteMain.Add(this.Owner.jt);
					}
					else
					{
						this.Owner.jt = this.Owner.dockSiteMain[this.WindowKey] as ToolWindow;
						(this.Owner.jt as ToolWindow).Title = "TodaysCallTextviewer";
						(this.Owner.jt as ToolWindow).Content = TodaysCallTextviewer_frm.GetInstance().UCTodaysCallStatement;
					}
					// In report mode the window keeps whatever placement it already has; otherwise
					// it is floated to the fixed spot below.
					if (!this.IsReport)
					{
						// The floating window is sized from the message board's current docked
						// height, so it lines up with that panel; its left edge sits 5 units left
						// of the work area's midpoint, and its top is 205 units above the bottom.
						// With a 1920x1040 work area that gives a 910-wide window at (965, 835).
						Size size = DockSite.GetControlSize(this.Owner.MessageBoardToolwindow);
						(this.Owner.jt as ToolWindow).Title = "TodaysCallTextviewer";
						(this.Owner.jt as ToolWindow).Float(new Point(WorkAreaCalculations.GetWidth() - (WorkAreaCalculations.GetWidth() / 2 - 5), WorkAreaCalculations.GetHeight() - 205), new Size(WorkAreaCalculations.GetWidth() / 2 - 50, size.Height));
					}
				}
				catch (Exception exception)
				{
					LogWriter.WriteLine(string.Concat("ResearchTabTodaysCall=", exception));
				}
			}
		}

		private sealed class GraphContainerResolver
		{
			public GraphContainer Container;

			public GraphBaseContainer BaseContainer;

			public GraphContainerResolver()
			{
			}

			internal void Resolve()
			{
				// This assumes a fixed nesting of GraphContainer, then GraphWindow, then
				// UserControl, then GraphBaseContainer. A missing level makes a middle cast null
				// and throws NullReferenceException; only the last cast can quietly leave
				// BaseContainer null.
				this.BaseContainer = ((this.Container.Content as GraphWindow).Content as UserControl).Content as GraphBaseContainer;
			}
		}

		private sealed class ScripNameFilter
		{
			public string Name;

			public ScripNameFilter()
			{
			}

			internal bool MatchesName(KeyValuePair<string, DerScripMaster> e)
			{
				return e.Value.Name == this.Name;
			}

			internal bool HasName(KeyValuePair<string, DerScripMaster> e)
			{
				return e.Value.Name == this.Name;
			}

			/// <summary>
			/// A name match is accepted for FULL or LONLY, compared without regard to case. A null
			/// PermittedToTrade is rejected here, not thrown on.
			/// </summary>
			internal bool MatchesName(CurrencyScripMaster e)
			{
				if (!string.Equals(e.Name, this.Name))
				{
					return false;
				}
				if (e.PermittedToTrade == null)
				{
					return false;
				}
				if (e.PermittedToTrade.ToUpper() != "FULL")
				{
					return e.PermittedToTrade.ToUpper() == "LONLY";
				}
				return true;
			}

			/// <summary>
			/// Unlike MatchesName, this comparison is case-sensitive, so "full" fails here but
			/// passes MatchesName.
			/// </summary>
			internal bool HasName(CurrencyScripMaster e)
			{
				if (!string.Equals(e.Name, this.Name))
				{
					return false;
				}
				if (e.PermittedToTrade != "FULL")
				{
					return e.PermittedToTrade == "LONLY";
				}
				return true;
			}

			internal bool MatchesName(CommScripMaster e)
			{
				if (!(e.Name == this.Name))
				{
					return false;
				}
				if (e.PermittedToTrade != "FULL")
				{
					return e.PermittedToTrade == "LONLY";
				}
				return true;
			}
		}

		private sealed class OptionScripFilter
		{
			public OptionChainInfo OptionChain;

			public OptionScripFilter()
			{
			}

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

			internal bool IsMatch(DerScripMaster e)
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

			internal bool Matches(CurrencyScripMaster e)
			{
				if (e.PermittedToTrade.ToUpper() != "FULL")
				{
					return false;
				}
				if (e.InstrumentName.ToUpper() != "OPTIDX")
				{
					return false;
				}
				// Name is read through a cast to DerScripMaster, which throws InvalidCastException
				// unless the currency record is also a DerScripMaster.
				return ((DerScripMaster)e).Name == this.OptionChain.ToString();
			}

			internal bool IsMatch(CurrencyScripMaster e)
			{
				if (e.PermittedToTrade.ToUpper() != "FULL")
				{
					return false;
				}
				if (e.InstrumentName.ToUpper() != "OPTIDX")
				{
					return false;
				}
				return ((DerScripMaster)e).Name == this.OptionChain.ToString();
			}

			internal bool Matches(CommScripMaster e)
			{
				if (e.PermittedToTrade == null)
				{
					return false;
				}
				if (e.PermittedToTrade.ToUpper() != "FULL")
				{
					return false;
				}
				return e.Name == this.OptionChain.ToString();
			}
		}

		private sealed class ConditionMenuMatcher
		{
			public RoutedEventArgs Args;

			public Func<ConditionCollection, bool> MenuFilter;

			public Func<ConditionCollection, bool> RibbonFilter;

			public ConditionMenuMatcher()
			{
			}

			/// <summary>
			/// A match needs both the condition name to equal the clicked item's header and the
			/// display name to equal its parent menu's header. Both comparisons are trimmed and
			/// ignore case, so the same condition name under two parents stays distinct.
			/// </summary>
			internal bool MatchesMenuItem(ConditionCollection e)
			{
				if (e.ConditionName.Trim().ToUpper() == (this.Args.Source as MenuItem).Header.ToString().Trim().ToUpper())
				{
					return e.DisplayName.Trim().ToUpper() == ((this.Args.Source as MenuItem).Parent as MenuItem).Header.ToString().Trim().ToUpper();
				}
				return false;
			}

			/// <summary>
			/// Ribbon items are matched on the condition name alone, with no parent check.
			/// </summary>
			internal bool MatchesRibbonItem(ConditionCollection e)
			{
				return e.ConditionName.Trim().ToUpper() == (this.Args.Source as RibbonMenuItem).Header.ToString().Trim().ToUpper();
			}
		}

		private sealed class ScannerConditionMenuMatcher
		{
			public RoutedEventArgs Args;

			public Func<ConditionCollection, bool> MenuFilter;

			public Func<ConditionCollection, bool> RibbonFilter;

			public ScannerConditionMenuMatcher()
			{
			}

			internal bool MatchesMenuItem(ConditionCollection e)
			{
				if (e.ConditionName.Trim().ToUpper() == (this.Args.Source as MenuItem).Header.ToString().Trim().ToUpper())
				{
					return e.DisplayName.Trim().ToUpper() == ((this.Args.Source as MenuItem).Parent as MenuItem).Header.ToString().Trim().ToUpper();
				}
				return false;
			}

			internal bool MatchesRibbonItem(ConditionCollection e)
			{
				return e.ConditionName.Trim().ToUpper() == (this.Args.Source as RibbonMenuItem).Header.ToString().Trim().ToUpper();
			}
		}

		private sealed class AlertConditionMenuMatcher
		{
			public RoutedEventArgs Args;

			public Func<ConditionCollection, bool> MenuFilter;

			public Func<ConditionCollection, bool> RibbonFilter;

			public AlertConditionMenuMatcher()
			{
			}

			internal bool MatchesMenuItem(ConditionCollection e)
			{
				if (e.ConditionName.Trim().ToUpper() == (this.Args.Source as MenuItem).Header.ToString().Trim().ToUpper())
				{
					return e.DisplayName.Trim().ToUpper() == ((this.Args.Source as MenuItem).Parent as MenuItem).Header.ToString().Trim().ToUpper();
				}
				return false;
			}

			internal bool MatchesRibbonItem(ConditionCollection e)
			{
				return e.ConditionName.Trim().ToUpper() == (this.Args.Source as RibbonMenuItem).Header.ToString().Trim().ToUpper();
			}
		}

		private sealed partial class BAU
		{
			public ConditionSet cfe;

			public MainWindow cff;

			public string cfg;

			public RoutedEventHandler cfh;

			public RoutedEventHandler cfi;

			public RoutedEventHandler cfj;

			public RoutedEventHandler cfk;

			public BAU()
			{
			}
		}
	}
}
