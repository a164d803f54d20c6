using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
		private void gridOrderReport_EndSorting(object sender, System.Windows.RoutedEventArgs e)
		{
			if (mv)
			{
				FocusFirstRowAfterSort();
			}
		}
		private void gridOtherReports_FilterChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
                CC();
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.gridOtherReports_FilterChanged", ex.ToString() + ": " + ex.StackTrace);
			}
		}
		private void gridOtherReports_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				if (this.ReportType == ReportsName.MCastingCancel)
				{
					// Stops after the first button with the matching name. Its caption depends on
					// the user access level and the dynamic flag.
					foreach (DevExpress.Xpf.Bars.IBarManagerControllerAction obj in this.gvOtherReports.RowCellMenuCustomizations)
					{
						if (obj is DevExpress.Xpf.Bars.BarButtonItem item)
						{
							if (item.Name == "barButtonMCastTherapyCancel")
							{
								if (UserInfo.UserId == Pelralix.TradeTiger.Global.Constants.User.TT_PLUS)
								{
									if (Global.UserSettings.GetInstance().DynamicRep == true)
										item.Content = "Publish Successes" /*strPublishSuccess*/;
									else
										item.Content = "Publish Details" /*strPublishDetails*/;
								}
								else
									item.Content = "Publish Details" /*strPublishDetails*/;

								break;
							}
						}
					}
				}

				// The DC step runs for MCasting and cross trade regardless of the caption change
				// above.
				if (this.ReportType == ReportsName.MCasting || this.ReportType == ReportsName.MCastingCrossTrade)
				{
                    DC();
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.gridOtherReports_MouseRightButtonDown", ex.ToString() + ": " + ex.StackTrace);
			}
		}
		private void gvOrders_ColumnHeaderClick(object sender, DevExpress.Xpf.Grid.ColumnHeaderClickEventArgs e)
		{
            ms = GetFocusedView();
			// Sets the flag that lets EndSorting refocus the first row.
			mv = true;
		}
		// MCast 
		private void gvOtherReports_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
		{
			// Only MCasting and cross trade react to focus changes in the other-reports view.
			if (this.ReportType == ReportsName.MCasting || this.ReportType == ReportsName.MCastingCrossTrade)
			{
                J();
			}
		}
		private void gvOthers_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
		{
			try
			{
				// Focus is kept exclusive across the bracket grids only while oe is checked.
				if (this.chkOrderGroup.IsChecked != true)
					return;

				if (sender is DevExpress.Xpf.Grid.TableView p)
				{
					if (p.Grid is DevExpress.Xpf.Grid.GridControl x)
					{
						switch (x.Name)
						{
							// Focusing a row in one bracket grid clears focus in the other two, so
							// at most one row stays focused.
							case /*ctrlName*/"gridBracketPending":

								if (this.gvPending.Grid != null)
								{
									this.gvExecuted.FocusedRow = null;
									this.gvOthers.FocusedRow = null;
								}

								break;

							case /*ctrlName*/"gridBracketInOrder":

								if (this.gvExecuted.Grid != null)
								{
									this.gvPending.FocusedRow = null;
									this.gvOthers.FocusedRow = null;
								}

								break;

							default:

								if (this.gvOthers.Grid != null)
								{
									this.gvPending.FocusedRow = null;
									this.gvExecuted.FocusedRow = null;
								}

								break;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.gvOthers_FocusedRowChanged", ex.ToString() + ": " + ex.StackTrace);
			}
		}
		private void FocusFirstRowAfterSort()
		{
			try
			{
				if (this.ms != null)
				{
					// Handle 0 is the first visible row after the sort.
					this.ms.FocusedRowHandle = 0;

					if (this.chkOrderGroup.IsChecked == true)
					{
						if (this.ms.Grid is DevExpress.Xpf.Grid.GridControl gc)
						{
							// Enum.Parse throws for grid names not in OrderReportGrids. The catch
							// logs it after the focus is already set.
							switch ((OrderReportGrids)System.Enum.Parse(typeof(OrderReportGrids), gc.Name))
							{
								case OrderReportGrids.gridBracketPending:
									// The other two bracket views are reset to the top, to match
									// the refocused first row.
									this.ScrollToTop(this.gvExecuted, 0d);
									this.ScrollToTop(this.gvOthers, 0d);
									break;

								case OrderReportGrids.gridBracketInOrder:
									this.ScrollToTop(this.gvPending, 0d);
									this.ScrollToTop(this.gvOthers, 0d);
									break;

								case OrderReportGrids.gridBracketTraded:
									this.ScrollToTop(this.gvPending, 0d);
									this.ScrollToTop(this.gvExecuted, 0d);
									break;

								default:
									break;
							}
						}
					}
				}
				else
				{
					// With no remembered view, the first grid with rows is used, in the order sd,
					// sx, tq.
					if (this.grdPending.VisibleRowCount > 0)
						this.gvPending.FocusedRowHandle = 0;
					else if (this.grdExecuted.VisibleRowCount > 0)
						this.gvExecuted.FocusedRowHandle = 0;
					else if (this.grdOthers.VisibleRowCount > 0)
						this.gvOthers.FocusedRowHandle = 0;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.FocusFirstRowAfterSort", ex.ToString() + ": " + ex.StackTrace);
			}
		}
		/// <summary>
		/// For DealerBook, views are tried in the order se, tr, sy, and the first one attached to a
		/// grid wins. Null means no view is attached.
		/// </summary>
		private DevExpress.Xpf.Grid.TableView GetFocusedView()
		{
			try
			{
				if (this.ReportType == ReportsName.DealerBook)
				{
					if (this.gvPending.Grid != null)
					{
						// Tag records the focused row handle at the moment of lookup.
						this.gvPending.Tag = this.gvPending.FocusedRowHandle;
						return this.gvPending;
					}
					else if (this.gvOthers.Grid != null)
					{
						this.gvOthers.Tag = this.gvOthers.FocusedRowHandle;
						return this.gvOthers;
					}
					else if (this.gvExecuted.Grid != null)
					{
						this.gvExecuted.Tag = this.gvExecuted.FocusedRowHandle;
						return this.gvExecuted;
					}
					else
						return null;
				}
				else
				{
					if (this.gvOtherReports.Grid != null)
					{
						this.gvOtherReports.Tag = this.gvOtherReports.FocusedRowHandle;
						return this.gvOtherReports;
					}
					else
						return null;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.GetFocusedView", ex.ToString() + ": " + ex.StackTrace);
				return null;
			}
		}
    }
}
