/*
 * Configures the columns of ti and turns its rows into MarketWatchItem objects for other parts of
 * the program. Init hides a fixed set of columns, renames headers, aligns cells and sorts by
 * AdviceDateTime, newest first, while SetMWTemplates attaches templates and a style looked up by
 * resource key. FetchResearchData builds one MarketWatchItem from the focused row. AddResearch
 * runs from a context-menu item, turns visible or selected rows into a list and raises it through
 * OnAddScrip or OnAddScripAdvMktSummary. Both readers branch on currentProductType, matched in
 * upper case against CAPITAL and DERIVATIVE, and that choice decides whether rows are cast to
 * SimpleResearchCall, ResearchCallBaseData or AdvancedResearchCall. Each method catches its own
 * exceptions; FetchResearchData returns null instead of logging, and the others log them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Research.Controls
{
	/// <summary>
	/// Interaction logic for UCResearchWat.xaml
	/// </summary>
	public partial class UCResearchWat : UserControl
	{
		/// <summary>
		/// Looks up two control templates and one style by resource key and assigns them to the
		/// Scripname, Symbol and ResearchCallId columns. A column missing from ti.Columns is
		/// skipped. Any exception is logged with its message and source, and the assignments after
		/// the failing step are not made.
		/// </summary>
		private void SetMWTemplates()
		{
			try
			{

				// The as cast gives null when the resource is not a ControlTemplate, and that null
				// is then assigned as the column's template.
				var template = ti.FindResource("STTemplate") as ControlTemplate;
				if (ti.Columns["Scripname"] != null)
				{
					ti.Columns["Scripname"].DisplayTemplate = template;
				}
				var myThemeStyle = ti.FindResource("MyTheme") as Style;
				if (ti.Columns["ResearchCallId"] != null)
				{
					ti.Columns["ResearchCallId"].CellStyle = myThemeStyle;
				}

				var temp = ti.FindResource("MWTemplateheader") as ControlTemplate;
				if (ti.Columns["Symbol"] != null)
				{
					ti.Columns["Symbol"].DisplayTemplate = temp;
				}
			}
			catch (Exception _e)
			{
				GeneralEvents.Reference.OnAppLog(this, "UCResearchWat.SetMWTemplates : " + _e.Message + " : " + _e.Source);
			}
		}

		/// <summary>
		/// Returns a MarketWatchItem for the focused row. It returns null when the focused handle
		/// is negative, when the view is gridView but the product type is not CAPITAL, when ti.View
		/// is not a GridViewBase, or when anything throws, because the catch discards the exception
		/// without logging it.
		/// </summary>
		public MarketWatchItem FetchResearchData()
		{
			MarketWatchItem item = null;
			try
			{
				GridViewBase view = ti.View as GridViewBase;
				// gridView rows are SimpleResearchCall and rows under any other view are
				// ResearchCallBaseData; both give their ScripCode.
				if (view == gridView)
				{
					// ToUpper makes the match case-insensitive, so "capital" also takes this
					// branch; a null currentProductType throws here and the method returns null.
					if (currentProductType.ToUpper().Equals("CAPITAL"))
					{
						var index = gridView.FocusedRowHandle;
						// A negative handle means no data row is focused, for example when a group
						// row has focus, so item stays null.
						if (index >= 0)
						{
							SimpleResearchCall rItem = (SimpleResearchCall)ti.GetRow(index);
							item = new MarketWatchItem();
							// Symbol and ScripCode are both taken from the row's ScripCode, the
							// second as its string form.
							item.Symbol = rItem.ScripCode;
							item.ScripCode = rItem.ScripCode.ToString();
							item.Exchange = rItem.Exchange;
							item.Product = rItem.ProductType;
						}
					}
				}
				else
				{
					// Since view came from an as cast, this test is false only when ti.View is
					// null or not a GridViewBase, and then null is returned.
					if (view is GridViewBase)
					{
						var index = ((DevExpress.Xpf.Grid.GridViewBase)(view)).FocusedRowHandle;
						if (index >= 0)
						{
							ResearchCallBaseData rItem = (ResearchCallBaseData)ti.GetRow(index);
							item = new MarketWatchItem();
							item.Symbol = rItem.ScripCode;
							item.ScripCode = rItem.ScripCode.ToString();
							item.Exchange = rItem.Exchange;
							// Here Product is the control's currentProductType as stored, not a
							// value read from the row as in the CAPITAL branch.
							item.Product = currentProductType;
						}
					}
				}
			}
			catch { item = null; }
			return item;
		}

		/// <summary>
		/// flag true takes every visible row (CAPITAL) or the selection or all rows (DERIVATIVE);
		/// flag false takes the selected rows. pType "PTH_FAVOURITE" sends the list to OnAddScrip,
		/// any other value to OnAddScripAdvMktSummary.
		/// </summary>
		private void AddResearch(bool flag, string pType, object sender)
		{
			try
			{
				// Items are collected here and raised at most once, at the end. Each branch has
				// its own try, so if a row fails to cast part-way through, the items gathered
				// before it are still sent.
				List<MarketWatchItem> ricList = new List<MarketWatchItem>();
				MarketWatchItem newItem;
				// The menu item must sit in a ContextMenu whose origination element is a
				// GridControl; if any link in that chain is missing, the method returns without
				// raising anything.
				var clickedItem = sender as MenuItem;
				if (clickedItem == null)
				{
					return;
				}

				var parent = ItemsControl.ItemsControlFromItemContainer(clickedItem) as ContextMenu;
				if (parent == null)
				{
					return;
				}

				var parentView = GridControl.GetOriginationElement(parent) as GridControl;
				if (parentView == null)
				{
					return;
				}

				// For a product type other than CAPITAL or DERIVATIVE, neither inner branch runs,
				// the list stays empty and no event fires.
				if (flag)
				{
					// The CAPITAL branches read rows through ti, not through parentView, so the
					// grid the menu was opened on is consulted only in the DERIVATIVE cases.
					if (currentProductType.ToUpper().Equals("CAPITAL"))
					{
						try
						{
							// Visible indexes 0..VisibleRowCount-1 are mapped to row handles so rows
							// are read in display order; group rows, whose handles are negative, are
							// skipped.
							for (int i = 0; i < ti.VisibleRowCount; i++)
							{
								int rowHandle = ti.GetRowHandleByVisibleIndex(i);
								if (rowHandle < 0)
								{
									continue;
								}
								// The cast throws for a row that is not a SimpleResearchCall; the
								// catch logs it and ends the loop, keeping the items already
								// added.
								SimpleResearchCall rItem = (SimpleResearchCall)ti.GetRow(rowHandle);
								newItem = new MarketWatchItem();
								newItem.Symbol = rItem.ScripCode;
								newItem.ScripCode = rItem.ScripCode.ToString();
								newItem.Exchange = rItem.Exchange;
								newItem.Product = rItem.ProductType;
								ricList.Add(newItem);
							}
						}
						catch (Exception _e)
						{
							GeneralEvents.Reference.OnAppLog(this, _e.Message);
						}
					}
					else if (currentProductType.ToUpper().Equals("DERIVATIVE"))
					{
						try
						{
							// With a TableView only the selected rows are taken, even though flag
							// is true. Each one is an AdvancedResearchCall whose ResearchDataList
							// is expanded into one item per entry, so two selected calls with
							// three entries each give six items.
							if (parentView.View is DevExpress.Xpf.Grid.TableView)
							{
								foreach (int i in ((DevExpress.Xpf.Grid.TableView)(parentView.View)).GetSelectedRowHandles())
								{
									// ToList copies the entries into a new list before
									// enumeration, so the loop walks that copy rather than
									// ResearchDataList itself.
									IEnumerator newItms = ((AdvancedResearchCall)parentView.GetRow(i)).ResearchDataList.ToList().GetEnumerator();
									while (newItms.MoveNext())
									{
										ResearchCallBaseData rItem = (ResearchCallBaseData)newItms.Current;
										newItem = new MarketWatchItem();
										newItem.Symbol = rItem.ScripCode;
										newItem.ScripCode = rItem.ScripCode.ToString();
										newItem.Exchange = rItem.Exchange;
										newItem.Product = currentProductType;
										ricList.Add(newItem);
									}
								}
							}
							else
							{
								// Under any other view, every visible data row of parentView is
								// taken, and negative group-row handles are skipped as in the
								// CAPITAL loop.
								for (int i = 0; i < parentView.VisibleRowCount; i++)
								{
									int rowHandle = parentView.GetRowHandleByVisibleIndex(i);
									if (rowHandle < 0)
									{
										continue;
									}
									ResearchCallBaseData rItem = (ResearchCallBaseData)parentView.GetRow(rowHandle);
									newItem = new MarketWatchItem();
									newItem.Symbol = rItem.ScripCode;
									newItem.ScripCode = rItem.ScripCode.ToString();
									newItem.Exchange = rItem.Exchange;
									newItem.Product = currentProductType;
									ricList.Add(newItem);
								}
							}
						}
						catch (Exception _e)
						{
							GeneralEvents.Reference.OnAppLog(this, _e.Message);
						}

					}
				}
				else
				{
					if (currentProductType.ToUpper().Equals("CAPITAL"))
					{
						try
						{
							// The handles come from gridView's selection, while the rows are
							// fetched with ti.GetRow.
							foreach (int i in gridView.GetSelectedRowHandles())
							{
								SimpleResearchCall rItem = (SimpleResearchCall)ti.GetRow(i);
								newItem = new MarketWatchItem();
								newItem.Symbol = rItem.ScripCode;
								newItem.ScripCode = rItem.ScripCode.ToString();
								newItem.Exchange = rItem.Exchange;
								newItem.Product = rItem.ProductType;
								ricList.Add(newItem);
							}
						}
						catch (Exception _e)
						{
							GeneralEvents.Reference.OnAppLog(this, _e.Message);
						}
					}
					else if (currentProductType.ToUpper().Equals("DERIVATIVE"))
					{
						try
						{
							// As in the flag-true TableView path, each selected call adds one item
							// per entry of its ResearchDataList.
							if (parentView.View is DevExpress.Xpf.Grid.TableView)
							{
								foreach (int i in ((DevExpress.Xpf.Grid.TableView)(parentView.View)).GetSelectedRowHandles())
								{
									IEnumerator newItms = ((AdvancedResearchCall)parentView.GetRow(i)).ResearchDataList.ToList().GetEnumerator();
									while (newItms.MoveNext())
									{
										ResearchCallBaseData rItem = (ResearchCallBaseData)newItms.Current;
										newItem = new MarketWatchItem();
										newItem.Symbol = rItem.ScripCode;
										newItem.ScripCode = rItem.ScripCode.ToString();
										newItem.Exchange = rItem.Exchange;
										newItem.Product = currentProductType;
										ricList.Add(newItem);
									}
								}
							}
							else
							{
								var itms = ((DevExpress.Xpf.Grid.TableView)(parentView.View)).GetSelectedRowHandles();
								ResearchCallBaseData rItem = (ResearchCallBaseData)parentView.GetRow(itms[0]);
								newItem = new MarketWatchItem();
								newItem.Symbol = rItem.ScripCode;
								newItem.ScripCode = rItem.ScripCode.ToString();
								newItem.Exchange = rItem.Exchange;
								newItem.Product = currentProductType;
								ricList.Add(newItem);


							}
						}
						catch (Exception _e)
						{
							// Errors in this branch go to Logger.LogError rather than to OnAppLog
							// as in the other inner branches.
							Logger.Logger.LogError(GeneralEvents.Reference, "UCResearchWat.AddResearch : error while adding derivative calls", _e);
						}
					}

				}

				// An empty list is never sent, so the two events only ever get at least one item.
				if (ricList.Count() > 0)
				{
					// string.Equals is ordinal and case-sensitive, so only the exact text
					// PTH_FAVOURITE goes to OnAddScrip. A null pType throws here, and the outer
					// catch logs it.
					if (pType.Equals("PTH_FAVOURITE"))
					{
						// When the event has no subscribers, the collected list is simply dropped.
						if (OnAddScrip != null)
						{
							OnAddScrip("ADD_SCRIPS", ricList);
						}
					}
					else
					{
						if (OnAddScripAdvMktSummary != null)
						{
							OnAddScripAdvMktSummary("ADD_SCRIPS", ricList);
						}
					}
				}

			}
			catch (Exception _e)
			{
				Logger.Logger.LogError(GeneralEvents.Reference, "UCResearchWat.AddResearch : error while adding research calls", _e);

			}
		}

		/// <summary>
		/// Hides a fixed set of columns, gives others readable headers, sets the horizontal
		/// alignment of cell editors and adds a descending AdviceDateTime sort. Each step runs only
		/// when ti.Columns has that name, and the first exception is logged and stops every step
		/// after it.
		/// </summary>
		private void Init()
		{
			try
			{
				// Setting ShowInColumnChooser to false as well as Visible to false keeps these
				// columns from being shown again through the column chooser.
				if (ti.Columns["Subscripion"] != null)
				{
					ti.Columns["Subscripion"].Visible = false;
					ti.Columns["Subscripion"].ShowInColumnChooser = false;
				}

				if (ti.Columns["ExchangeToken"] != null)
				{
					ti.Columns["ExchangeToken"].Visible = false;
					ti.Columns["ExchangeToken"].ShowInColumnChooser = false;
				}

				if (ti.Columns["ViewChart"] != null)
				{
					ti.Columns["ViewChart"].Visible = false;
					ti.Columns["ViewChart"].ShowInColumnChooser = false;
				}

				if (ti.Columns["EventScripAlert"] != null)
				{
					ti.Columns["EventScripAlert"].Visible = false;
					ti.Columns["EventScripAlert"].ShowInColumnChooser = false;
				}

				if (ti.Columns["BuySell"] != null)
				{
					ti.Columns["BuySell"].Visible = false;
					ti.Columns["BuySell"].ShowInColumnChooser = false;
				}

				if (ti.Columns["DealingVolume"] != null)
				{
					ti.Columns["DealingVolume"].Visible = false;
					ti.Columns["DealingVolume"].ShowInColumnChooser = false;
				}
				if (ti.Columns["OrderBook"] != null)
				{
					ti.Columns["OrderBook"].Visible = false;
					ti.Columns["OrderBook"].ShowInColumnChooser = false;
				}
				if (ti.Columns["NOSubPos"] != null)
				{
					ti.Columns["NOSubPos"].Visible = false;
					ti.Columns["NOSubPos"].ShowInColumnChooser = false;
				}
				if (ti.Columns["NetPosQty"] != null)
				{
					ti.Columns["NetPosQty"].Visible = false;
					ti.Columns["NetPosQty"].ShowInColumnChooser = false;
				}

				if (ti.Columns["StockNews"] != null)
				{
					ti.Columns["StockNews"].Visible = false;
					ti.Columns["StockNews"].ShowInColumnChooser = false;
				}

				if (ti.Columns["GetFlash"] != null)
				{
					ti.Columns["GetFlash"].Visible = false;
					ti.Columns["GetFlash"].ShowInColumnChooser = false;
				}

				if (ti.Columns["ProductType"] != null)
				{
					ti.Columns["ProductType"].Visible = false;
					ti.Columns["ProductType"].ShowInColumnChooser = false;
				}

				if (ti.Columns["OpenInterest"] != null)
				{
					ti.Columns["OpenInterest"].Visible = false;
					ti.Columns["OpenInterest"].ShowInColumnChooser = false;
				}

				if (ti.Columns["OI_Change"] != null)
				{
					ti.Columns["OI_Change"].Visible = false;
					ti.Columns["OI_Change"].ShowInColumnChooser = false;
				}

				if (ti.Columns["OptionType"] != null)
				{
					ti.Columns["OptionType"].Visible = false;
					ti.Columns["OptionType"].ShowInColumnChooser = false;
				}

				if (ti.Columns["AlertBuy"] != null)
				{
					ti.Columns["AlertBuy"].Visible = false;
					ti.Columns["AlertBuy"].ShowInColumnChooser = false;
				}

				if (ti.Columns["AlertSell"] != null)
				{
					ti.Columns["AlertSell"].Visible = false;
					ti.Columns["AlertSell"].ShowInColumnChooser = false;
				}

				if (ti.Columns["StatusDesc"] != null)
				{
					ti.Columns["StatusDesc"].Visible = false;
					ti.Columns["StatusDesc"].ShowInColumnChooser = false;
				}

				if (ti.Columns["ExitPrice"] != null)
				{
					ti.Columns["ExitPrice"].Visible = false;
					ti.Columns["ExitPrice"].ShowInColumnChooser = false;
				}

				if (ti.Columns["HighPrice"] != null)
				{
					ti.Columns["HighPrice"].Visible = false;
					ti.Columns["HighPrice"].ShowInColumnChooser = false;
				}

				if (ti.Columns["LowPrice"] != null)
				{
					ti.Columns["LowPrice"].Visible = false;
					ti.Columns["LowPrice"].ShowInColumnChooser = false;
				}

				if (ti.Columns["OpenPrice"] != null)
				{
					ti.Columns["OpenPrice"].Visible = false;
					ti.Columns["OpenPrice"].ShowInColumnChooser = false;
				}

				if (ti.Columns["ClosePrice"] != null)
				{
					ti.Columns["ClosePrice"].Visible = false;
					ti.Columns["ClosePrice"].ShowInColumnChooser = false;
				}

				if (ti.Columns["BidPrice"] != null)
				{
					ti.Columns["BidPrice"].Visible = false;
					ti.Columns["BidPrice"].ShowInColumnChooser = false;
				}

				if (ti.Columns["AskPrice"] != null)
				{
					ti.Columns["AskPrice"].Visible = false;
					ti.Columns["AskPrice"].ShowInColumnChooser = false;
				}

				if (ti.Columns["LotSize"] != null)
				{
					ti.Columns["LotSize"].Visible = false;
					ti.Columns["LotSize"].ShowInColumnChooser = false;
				}

				if (ti.Columns["ResearchCallId"] != null)
				{
					ti.Columns["ResearchCallId"].Header = "Call ID";
				}

				if (ti.Columns["ResearchCallDetail"] != null)
				{
					ti.Columns["ResearchCallDetail"].Header = "Call Detail";
				}

				if (ti.Columns["SubmitDate"] != null)
				{
					ti.Columns["SubmitDate"].Header = "Submit Date";
				}

				if (ti.Columns["TargetPrice"] != null)
				{
					ti.Columns["TargetPrice"].Header = "Target Price";
				}

				if (ti.Columns["Rating"] != null)
				{
					ti.Columns["Rating"].Header = "Rating";
				}

				if (ti.Columns["CriticalValues"] != null)
				{
					ti.Columns["CriticalValues"].Header = "Critical Value";
				}

				if (ti.Columns["ValidDate"] != null)
				{
					ti.Columns["ValidDate"].Header = "Valid Date";
				}

				// EditSettings is read without a null check, so a column without edit settings
				// throws here and the columns after it stay unconfigured.
				if (ti.Columns["AdviceTime"] != null)
				{
					ti.Columns["AdviceTime"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
					ti.Columns["AdviceTime"].Header = "Advice Time";
				}

				if (ti.Columns["StrikeRate"] != null)
				{
					ti.Columns["StrikeRate"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
					ti.Columns["StrikeRate"].Header = "Strike Rate";
				}

				if (ti.Columns["Scripname"] != null)
				{
					ti.Columns["Scripname"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				if (ti.Columns["SecurityCode"] != null)
				{
					ti.Columns["SecurityCode"].Header = "CODE";
					ti.Columns["SecurityCode"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				if (ti.Columns["Message"] != null)
				{
					ti.Columns["Message"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				if (ti.Columns["ResearchCallDetail"] != null)
				{
					ti.Columns["ResearchCallDetail"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				if (ti.Columns["Exchange"] != null)
				{
					ti.Columns["Exchange"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				if (ti.Columns["EntryPrice"] != null)
				{
					ti.Columns["EntryPrice"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				if (ti.Columns["StopLoss"] != null)
				{
					ti.Columns["StopLoss"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				// TargetPrice already got this header above; this block adds left alignment,
				// unlike the right alignment given to the other price columns.
				if (ti.Columns["TargetPrice"] != null)
				{
					ti.Columns["TargetPrice"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left;
					ti.Columns["TargetPrice"].Header = "Target Price";
				}

				if (ti.Columns["LastPrice"] != null)
				{
					ti.Columns["LastPrice"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				if (ti.Columns["Change"] != null)
				{
					ti.Columns["Change"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
				}

				// Rating and CriticalValues are set again here and explicitly made visible and
				// listed in the column chooser, whatever their earlier state.
				if (ti.Columns["Rating"] != null)
				{
					ti.Columns["Rating"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
					ti.Columns["Rating"].Visible = true;
					ti.Columns["Rating"].ShowInColumnChooser = true;
					ti.Columns["Rating"].Header = "Rating";
				}

				if (ti.Columns["CriticalValues"] != null)
				{
					ti.Columns["CriticalValues"].Header = "Critical Value";
					ti.Columns["CriticalValues"].EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
					ti.Columns["CriticalValues"].Visible = true;
					ti.Columns["CriticalValues"].ShowInColumnChooser = true;
				}

				// AddRange appends to the sort entries already in ti.SortInfo rather than
				// replacing them; Descending puts the newest AdviceDateTime first.
				if (ti.Columns["AdviceDateTime"] != null)
				{
					ti.SortInfo.AddRange(new GridSortInfo[] { new GridSortInfo("AdviceDateTime", System.ComponentModel.ListSortDirection.Descending) });
				}


			}
			catch (Exception _e)
			{
				Logger.Logger.LogError(GeneralEvents.Reference, "UCResearchWat.Init : error while setting up the research grid", _e);
			}
		}
	}
}
