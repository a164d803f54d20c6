/*
 * Builds the "recently opened" grid inside a market-watch ribbon menu and opens a market watch
 * when one of its entries is clicked. SetRecentlyOpenedMarketWatch reads the names stored in
 * UserData.dicRecentlyOpenedMW under "MarketWatch" plus the given suffix. It resolves each
 * "token|exchange" entry against NCIndexMaster or BCIndexMaster and lays the matching scrip names
 * out three per row. The grid goes at index 1 of pf or pg, below a display-only header at index 0.
 * r1_Click passes the scrip name from the clicked item's header to OpenMarketWatchFromMenuItem.
 */
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : System.Windows.Window
	{
		private void SetRecentlyOpenedMarketWatch(string mw)
		{
			try
			{
				RibbonMenuItem ribbonMenuItem = null;
				RibbonMenuItem ribbonMenuItem2 = null;
				// For mw "MarketWatch" the key is "MarketWatchMarketWatch".
				string key = "MarketWatch" + mw;
				ribbonMenuItem = new RibbonMenuItem();
				ribbonMenuItem.Header = "rmi3";
				// An icon is set only when owi returns a non-empty resource key for the header
				// text.
				if (!string.IsNullOrEmpty(this.owi(ribbonMenuItem.Header.ToString())))
				{
					ribbonMenuItem.Icon = base.FindResource(this.owi(ribbonMenuItem.Header.ToString()));
				}
				// The header cannot take focus or mouse input, so it labels the section without
				// being clickable.
				ribbonMenuItem.Focusable = false;
				ribbonMenuItem.IsHitTestVisible = false;
				// Three equal star-width columns with one auto-height row; more rows are added as
				// entries overflow.
				Grid grid = new Grid();
				grid.ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = new GridLength(1.0, GridUnitType.Star)
				});
				grid.ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = new GridLength(1.0, GridUnitType.Star)
				});
				grid.ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = new GridLength(1.0, GridUnitType.Star)
				});
				grid.RowDefinitions.Add(new RowDefinition
				{
					Height = GridLength.Auto
				});
				if (UserData.dicRecentlyOpenedMW != null)
				{
					if (((Dictionary<string, object>)UserData.dicRecentlyOpenedMW).ContainsKey(key))
					{
						int num = 0;
						int num2 = 0;
						foreach (string name in (List<string>)((Dictionary<string, object>)UserData.dicRecentlyOpenedMW)[key])
						{
							// Each entry has its own try, so an entry whose token does not parse
							// or whose exchange part is missing is logged and skipped, and the
							// rest are still shown.
							try
							{
								if (name.Contains("|"))
								{
									IEnumerable<CashIndexMaster> enumerable;
									// "MarketWatch" looks up NCIndexMaster and gets r1_Click; any
									// other mw uses BCIndexMaster and rmi1_Click.
									if (mw == "MarketWatch")
									{
										enumerable = from i in MarketData.NCIndexMaster
										where i.Token == int.Parse(name.Split(new char[]
										{
											'|'
										})[0]) && i.Exchange == name.Split(new char[]
										{
											'|'
										})[1]
										orderby i.Scripname
										select i;
									}
									else
									{
										enumerable = from i in MarketData.BCIndexMaster
										where i.Token == int.Parse(name.Split(new char[]
										{
											'|'
										})[0]) && i.Exchange == name.Split(new char[]
										{
											'|'
										})[1]
										orderby i.Scripname
										select i;
									}
									// Entries with no match add nothing; with several matches, the
									// first by Scripname is used.
									if (enumerable != null && enumerable.Count<CashIndexMaster>() != 0)
									{
										CashIndexMaster cashIndexMaster = enumerable.First<CashIndexMaster>();
										ribbonMenuItem2 = new RibbonMenuItem();
										if (cashIndexMaster.Scripname.Trim().Contains("&"))
										{
											// The doubled "&" is written back onto the master
											// record itself, not only onto the header.
											cashIndexMaster.Scripname = cashIndexMaster.Scripname.Trim().Replace("&", "&&");
										}
										ribbonMenuItem2.Header = cashIndexMaster.Scripname;
										if (!string.IsNullOrEmpty(this.owi(cashIndexMaster.Scripname)))
										{
											ribbonMenuItem2.Icon = base.FindResource(this.owi(cashIndexMaster.Scripname));
										}
										if (mw == "MarketWatch")
										{
											ribbonMenuItem2.Click += this.r1_Click;
										}
										else
										{
											ribbonMenuItem2.Click += this.rmi1_Click;
										}
										// num is the column and num2 the row: after three items
										// num is 3, so the fourth item starts a new row at column
										// 0 and the fifth lands at column 1, row 1.
										if (num == 3)
										{
											num2++;
											num = 0;
											grid.RowDefinitions.Add(new RowDefinition
											{
												Height = GridLength.Auto
											});
										}
										Grid.SetColumn(ribbonMenuItem2, num++);
										Grid.SetRow(ribbonMenuItem2, num2);
										grid.Children.Add(ribbonMenuItem2);
									}
								}
							}
							catch (Exception ex3)
							{
								GeneralEvents.Reference.LogException(ex3.ToString());
							}
						}
					}
				}
				if (mw == "MarketWatch")
				{
					if (this.pf != null)
					{
						if (this.pf.Items != null)
						{
							// With more than one item, the old grid at index 1 is replaced. With
							// none, the header and grid are both inserted. With exactly one item,
							// the menu is left unchanged.
							if (this.pf.Items.Count > 1)
							{
								this.pf.Items.RemoveAt(1);
								this.pf.Items.Insert(1, grid);
							}
							else if (this.pf.Items.Count == 0)
							{
								if (ribbonMenuItem != null)
								{
									this.pf.Items.Insert(0, ribbonMenuItem);
								}
								this.pf.Items.Insert(1, grid);
							}
						}
					}
				}
				else if (this.pg != null && this.pg.Items != null)
				{
					if (this.pg.Items.Count > 1)
					{
						this.pg.Items.RemoveAt(1);
						this.pg.Items.Insert(1, grid);
					}
					else if (this.pg.Items.Count == 0)
					{
						if (ribbonMenuItem != null)
						{
							this.pg.Items.Insert(0, ribbonMenuItem);
						}
						this.pg.Items.Insert(1, grid);
					}
				}
			}
			catch (Exception ex4)
			{
				GeneralEvents.Reference.LogException(ex4.ToString());
			}
		}

		public void r1_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.pu.Label = "Normal Scanner";
				string scripname = string.Empty;
				// A null e marks a direct call where sender carries the scrip name as a string
				// rather than the menu item.
				if (e != null)
				{
					scripname = ((RibbonMenuItem)sender).Header.ToString();
				}
				else
				{
					scripname = (sender as string);
				}
				this.OpenMarketWatchFromMenuItem(scripname);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(ex.ToString());
			}
		}
	}
}
