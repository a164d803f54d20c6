/*
 * Small holder classes for MainWindow that keep the values a predicate or action needs in public
 * fields, which must be set before any method on the instance runs. The option helpers select
 * derivative scrips by expiry, instrument type and option type, and test their strikes against the
 * live tick's last traded price. NearestStrikeFinder narrows the strikes to the closest one above
 * or below a target and writes the chosen symbol back into the shared OptionStrikeFilter. The
 * other holders match cash scrips, derivatives, tool windows and graph containers by key or name,
 * or look up and activate docked tool windows through the owner's dock site.
 */
using A;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Media;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Pelralix.TradeTiger.Research;
using System.Timers;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Pelralix.PridaNia.Global;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the tick and expiry for one strike search, plus the upper and lower strike names
        /// that NearestStrikeFinder overwrites each time it finds a closer strike.
        /// </summary>
        private sealed class OptionStrikeFilter
        {
            public Tick tick;

            public string upperStrikeName;

            public string lowerStrikeName;

            public string expiryDate;

            /// <summary>
            /// Returns true only when the expiry matches exactly and both the instrument type and
            /// the option type equal their string-table entries; no price test is applied.
            /// </summary>
            internal bool IsMatchingOption(KeyValuePair<string, DerScripMaster> e)
            {
                if (e.Value.ExpiryDate.Equals(expiryDate) && e.Value.InstrumentType == StringTable.Get(50389))
                {
                    return e.Value.OptionType == StringTable.Get(142184);
                }
                return false;
            }

            /// <summary>
            /// Accepts either of two instrument types, and the price test is inclusive: with a last
            /// traded price of 100, strikes of 100 and 105 pass and 95 fails. The price is read
            /// from the tick on every call, so it follows whatever tick the field holds at that
            /// moment.
            /// </summary>
            internal bool IsStrikeAtOrAbovePrice(KeyValuePair<string, DerScripMaster> e)
            {
                if (e.Value.ExpiryDate.Equals(expiryDate)
                    && (e.Value.InstrumentType == StringTable.Get(205444) || e.Value.InstrumentType == StringTable.Get(171319))
                    && e.Value.OptionType == StringTable.Get(142184))
                {
                    float lastPrice = tick.LastTradedPrice;
                    return lastPrice <= e.Value.StrikePrice;
                }
                return false;
            }

            /// <summary>
            /// Mirrors the test above with a different pair of instrument types: with a last traded
            /// price of 100, strikes of 100 and 95 pass and 105 fails.
            /// </summary>
            internal bool IsStrikeAtOrBelowPrice(KeyValuePair<string, DerScripMaster> e)
            {
                if (e.Value.ExpiryDate.Equals(expiryDate)
                    && (e.Value.InstrumentType == StringTable.Get(205449) || e.Value.InstrumentType == StringTable.Get(171324))
                    && e.Value.OptionType == StringTable.Get(142184))
                {
                    float lastPrice = tick.LastTradedPrice;
                    return lastPrice >= e.Value.StrikePrice;
                }
                return false;
            }
        }

        /// <summary>
        /// Keeps a running best strike across repeated calls. nearestStrike must be seeded before
        /// the first call with a value beyond every candidate (large for FindNearestAbove, small
        /// for FindNearestBelow), otherwise strikes past the seed are ignored.
        /// </summary>
        private sealed class NearestStrikeFinder
        {
            public double targetPrice;

            public double nearestStrike;

            public OptionStrikeFilter filter;

            /// <summary>
            /// Both comparisons are strict. With target 100 and seed 200, strikes 110, 105 and 100
            /// in turn leave nearestStrike at 105 and upperStrikeName set to that scrip's symbol;
            /// 100 is skipped because it is not above the target.
            /// </summary>
            internal void FindNearestAbove(DerScripMaster e)
            {
                if (targetPrice < e.StrikePrice && e.StrikePrice < nearestStrike)
                {
                    nearestStrike = e.StrikePrice;
                    filter.upperStrikeName = e.Symbol;
                }
            }

            /// <summary>
            /// Runs the same search downward: a strike equal to the target is never chosen, and
            /// each closer strike overwrites lowerStrikeName on the shared filter.
            /// </summary>
            internal void FindNearestBelow(DerScripMaster e)
            {
                if (targetPrice > e.StrikePrice && e.StrikePrice > nearestStrike)
                {
                    nearestStrike = e.StrikePrice;
                    filter.lowerStrikeName = e.Symbol;
                }
            }
        }

        private sealed class CapturedText
        {
            public string Value;
        }

        private sealed class CashScripKeyMatcher
        {
            public string key;

            /// <summary>
            /// Compares the dictionary key, not any field of the scrip, using ordinal string
            /// equality.
            /// </summary>
            internal bool IsMatch(KeyValuePair<string, CashScripMaster> e)
            {
                return e.Key == key;
            }
        }

        private sealed class DerivativeNameMatcher
        {
            public string name;

            /// <summary>
            /// Matches on the derivative's Name value rather than its dictionary key, so any entry
            /// whose Name equals the field matches.
            /// </summary>
            internal bool IsMatch(KeyValuePair<string, DerScripMaster> e)
            {
                return e.Value.Name == name;
            }
        }

        private sealed class ToolWindowNameMatcher
        {
            public string name;

            internal bool IsMatch(ToolWindow e)
            {
                return e.Name == name;
            }
        }

        private sealed class SecondToolWindowNameMatcher
        {
            public string name;

            internal bool IsMatch(ToolWindow e)
            {
                return e.Name == name;
            }
        }

        private sealed class GraphNameMatcher
        {
            public string name;

            /// <summary>
            /// Compares the container's Tag through ToString, so every container searched needs a
            /// non-null Tag.
            /// </summary>
            internal bool IsMatch(GraphContainer e)
            {
                return e.Tag.ToString() == name;
            }

            internal bool IsSameName(GraphContainer e)
            {
                return e.Tag.ToString() == name;
            }
        }

        private sealed class ToolWindowStateReader
        {
            public MainWindow owner;

            public string key;

            /// <summary>
            /// Indexes the dock site's tool windows by key. Any exception raised by the lookup is
            /// caught and logged with a string-table prefix instead of reaching the caller.
            /// </summary>
            internal void Read()
            {
                try
                {
                    bool isOpen = owner.dockSiteMain.ToolWindows[key].IsOpen;
                }
                catch (Exception ex)
                {
                    Logger.Logger.GetInstance.WriteError(StringTable.Get(205469) + ex?.ToString());
                }
            }
        }

        private sealed class ToolWindowActivator
        {
            public ToolWindow window;

            public MainWindow owner;

            public string key;

            /// <summary>
            /// Looks the window up by key, keeps it in the window field and activates it. There is
            /// no Contains check or catch here, so lookup failures propagate to the caller.
            /// </summary>
            internal void Activate()
            {
                window = owner.dockSiteMain.ToolWindows[key];
                window.Activate(true);
            }
        }

        private sealed class ToolWindowVisibility
        {
            public MainWindow owner;

            public string key;

            public bool activate;

            /// <summary>
            /// Checks Contains first so an unknown key does nothing, then passes the activate flag
            /// to Activate; any exception is logged with a string-table prefix.
            /// </summary>
            internal void Apply()
            {
                try
                {
                    if (owner.dockSiteMain.ToolWindows.Contains(key))
                    {
                        owner.dockSiteMain.ToolWindows[key].Activate(activate);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.GetInstance.WriteError(StringTable.Get(205482) + ex?.ToString());
                }
            }

            internal void ApplyAgain()
            {
                try
                {
                    if (owner.dockSiteMain.ToolWindows.Contains(key))
                    {
                        owner.dockSiteMain.ToolWindows[key].Activate(activate);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.GetInstance.WriteError(StringTable.Get(205482) + ex?.ToString());
                }
            }
        }

        private sealed partial class WindowKeyContext
        {
            public MainWindow owner;

            public string key;
        }
    }
}
