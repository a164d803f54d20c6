/*
 * Filters, scroll-syncs and cross-focuses the order report grids, and checks the shared order
 * report table for normal rows with particular UCC values. OpenATCReport turns a list of order IDs
 * into an OR filter and applies it to the pending, executed and other grids. SyncBracketScroll
 * reads the vertical offset of one grid's view and passes it through ScrollToOffset to the other
 * two views, both going through GetScrollViewer. TableView_MouseDown takes the trading symbol of
 * the clicked row and focuses the matching normal row in a master grid. All methods except the
 * scroll-changed handler catch exceptions and log them.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
	
	public partial class CashReportWindow : System.Windows.Controls.UserControl
	{

		#region WinMethods

		/// <summary>
		/// Returns true at the first row whose ORIGINAL is "N" and UCC is "806029", and false for
		/// an empty table or no match; Convert.ToString turns a null cell into text that never
		/// matches.
		/// </summary>
		private bool HasNormalOrderForFirstCode()
		{
			try
			{
				foreach (System.Data.DataRow p in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows)
				{
					if (System.Convert.ToString(p["ORIGINAL"]) == "N" /*NORMAL*/)
					{
						if (System.Convert.ToString(p["UCC"]) == "806029")
							return true;
					}
				}
				return false;
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.HasNormalOrderForFirstCode", ex.ToString() + ": " + ex.StackTrace);
				// A failed scan returns true, so callers treat it the same as a found row.
				return true;
			}
		}


		/// <summary>
		/// Same scan as HasNormalOrderForFirstCode, matching UCC "806040" instead.
		/// </summary>
		private bool HasNormalOrderForSecondCode()
		{
			try
			{
				foreach (System.Data.DataRow p in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows)
				{
					if (System.Convert.ToString(p["ORIGINAL"]) == "N" /*NORMAL*/)
					{
						if (System.Convert.ToString(p["UCC"]) == "806040")
							return true;
					}
				}
				return false;
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.HasNormalOrderForSecondCode", ex.ToString() + ": " + ex.StackTrace);
				return true;
			}
		}

		// TASK_ATC
		public void OpenATCReport(string[] orderId)
		{
			try
			{
				// clear the filters.
				this.grdPending.FilterString = null;
				this.grdExecuted.FilterString = null;
				this.grdOthers.FilterString = null;

				System.Text.StringBuilder filterString = new System.Text.StringBuilder();

				// Null or empty IDs are skipped, and each remaining ID adds a clause ending in "
				// OR "; for {"A", "", "B"} this builds "[ORDER_ID] = 'A' OR [ORDER_ID] = 'B' OR ".
				foreach (string x in orderId)
				{
					if (!string.IsNullOrEmpty(x))
						filterString.Append(string.Concat("[ORDER_ID] = '", x, "' OR "));
				}

				// TrimEnd removes any trailing run of space, 'O' and 'R' characters, not the
				// literal " OR ". In the example it stops at the closing quote and leaves
				// "[ORDER_ID] = 'A' OR [ORDER_ID] = 'B'".
				this.grdPending.FilterCriteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(filterString.ToString().TrimEnd(" OR ".ToCharArray()));

				this.grdExecuted.FilterCriteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(filterString.ToString());

				this.grdOthers.FilterCriteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(filterString.ToString());
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.OpenATCReport", ex.ToString() + ": " + ex.StackTrace);
			}
		}



		#endregion

		#region Methods

		/// <summary>
		/// Marking the routed ScrollChanged event handled keeps it from bubbling to handlers
		/// further up the element tree.
		/// </summary>
		private void grdBracket_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
		{
			e.Handled = true;
		}


		/// <summary>
		/// The case is chosen by the grid control's name, but the offset is read from the matching
		/// view. For example, "gridBracketPending" at offset 120 moves gvExecuted and gvOthers to
		/// 120. Names outside the three cases do nothing.
		/// </summary>
		private void SyncBracketScroll(DevExpress.Xpf.Grid.GridControl e)
		{
			try
			{
				switch (e.Name)
				{
					case /*ctrlName*/"gridBracketPending":
						if (this.GetScrollViewer(this.gvPending) is System.Windows.Controls.ScrollViewer p)
						{
							this.ScrollToOffset(this.gvExecuted, p.VerticalOffset);
							this.ScrollToOffset(this.gvOthers, p.VerticalOffset);
						}
						break;

					case /*ctrlName*/"gridBracketInOrder":
						if (this.GetScrollViewer(this.gvExecuted) is System.Windows.Controls.ScrollViewer s)
						{
							this.ScrollToOffset(this.gvPending, s.VerticalOffset);
							this.ScrollToOffset(this.gvOthers, s.VerticalOffset);
						}
						break;

					case /*ctrlName*/"gridBracketTraded":
						if (this.GetScrollViewer(this.gvOthers) is System.Windows.Controls.ScrollViewer x)
						{
							this.ScrollToOffset(this.gvPending, x.VerticalOffset);
							this.ScrollToOffset(this.gvExecuted, x.VerticalOffset);
						}
						break;

					default:
						break;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.SyncBracketScroll", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		private void ScrollToOffset(DevExpress.Xpf.Grid.TableView e, double p)
		{
			try
			{
				// When no scroll viewer is found the call does nothing.
				if (this.GetScrollViewer(e) is System.Windows.Controls.ScrollViewer s)
				{
					s.ScrollToVerticalOffset(p);
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.ScrollToOffset", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		/// <summary>
		/// The symbol is taken from the clicked view's focused row and is left empty if the grid
		/// has no TRADING_SYMBOL column. With order grouping checked, the row's ORDERGROUP selects
		/// the master grid; otherwise grdPending is used.
		/// </summary>
		private void TableView_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				DevExpress.Xpf.Grid.GridControl gridMaster = null;

				if (sender is DevExpress.Xpf.Grid.TableView tv)
				{
					string tradeID = string.Empty;

					if (tv.Grid is DevExpress.Xpf.Grid.GridControl gc)
					{
						if (gc.ItemsSource != null)
						{
							if (gc.Columns["TRADING_SYMBOL"] != null)
								tradeID = System.Convert.ToString(gc.GetCellValue(tv.FocusedRowHandle, "TRADING_SYMBOL"));

							if (this.chkOrderGroup.IsChecked == true)
							{
								string orderGroup = System.Convert.ToString(gc.GetCellValue(tv.FocusedRowHandle, "ORDERGROUP"));

								Pelralix.TradeTiger.Global.OrderGroup group;
								// Enum.Parse throws on empty or unknown group text, so the catch
								// logs the error and no row is focused.
								group = (Pelralix.TradeTiger.Global.OrderGroup)System.Enum.Parse(typeof(Pelralix.TradeTiger.Global.OrderGroup), orderGroup);

								gridMaster = this.SelectTabletoBindGird(group /*group*/);
							}
							else
							{
								gridMaster = this.grdPending;
							}

							// Stops at the first normal row whose TRADEX_TRADE_ID equals the
							// symbol; if nothing matches, the master grid's focus stays as it was.
							for (int i = 0; i < gridMaster.VisibleRowCount; i++)
							{
								if (System.Convert.ToString(gridMaster.GetCellValue(i, "ORIGINAL")) == "N" /*NORMAL*/)
								{
									if (System.Convert.ToString(gridMaster.GetCellValue(i, "TRADEX_TRADE_ID")) == tradeID)
									{
										if (gridMaster.View is DevExpress.Xpf.Grid.TableView tableView)
										{
											tableView.FocusedRowHandle = i;
										}
										break;
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.TableView_MouseDown", ex.ToString() + ": " + ex.StackTrace);
			}
		}







		/// <summary>
		/// Only columns already in gridOtherReports at call time lose filtering.
		/// </summary>
		private void DisableColumnFilters()
		{
			try
			{
				foreach (DevExpress.Xpf.Grid.GridColumn column in this.gridOtherReports.Columns)
				{
					column.AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.DisableColumnFilters", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		#endregion

	}
}
