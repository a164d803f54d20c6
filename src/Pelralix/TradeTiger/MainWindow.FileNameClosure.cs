/*
 * Nested holder classes of MainWindow that carry state for predicates: one keeps a list of market
 * watch items, and the other keeps a window reference and a set of names and tests files against
 * those names by the part of the file name before its first dot.
 */
using A;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Microsoft.Windows.Controls.Ribbon;
using NSpring.Logging;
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
		private sealed class WatchListClosure
		{
			public List<MarketWatchItem> Items;
		}

		private sealed class FileNameClosure
		{
			public MainWindow window;

			/// <summary>
			/// Compared by exact, case-sensitive string equality with the leading file-name
			/// segment, so listing the same name twice changes nothing.
			/// </summary>
			public string[] names;

			internal bool Matches(FileInfo e)
			{
				// Only the text before the first dot counts, so "layout.backup.xml" is checked as
				// "layout", a name without a dot is checked whole, and ".config" is checked as an
				// empty string.
				return names.Contains(e.Name.Split('.')[0]);
			}
		}

	}
}
