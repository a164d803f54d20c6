using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        private void btnScroll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The presenter is taken as the first visual child of the grid view, so this
                // depends on the template. If that child is not a ScrollContentPresenter, the
                // click does nothing.
                ScrollContentPresenter scrollContentPresenter = VisualTreeHelper.GetChild(this.gvOtherReports, 0) as ScrollContentPresenter;
                if (scrollContentPresenter == null)
                {
                    return;
                }
                ScrollViewer scrollViewer = VisualTreeHelper.GetParent(scrollContentPresenter) as ScrollViewer;
                if (scrollViewer == null)
                {
                    return;
                }
                // One handler serves both paging buttons, and the button caption picks the
                // direction. Any caption other than the one compared here pages up.
                Button button = sender as Button;
                if (button == null || button.Content == null)
                {
                    return;
                }
                if (Convert.ToString(button.Content) == global::A.NEGB.A(79239))
                {
                    scrollViewer.PageDown();
                }
                else
                {
                    scrollViewer.PageUp();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(global::A.NEGB.A(79250), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
            }
        }
        private void chbSummary_CheckedChange(object sender, RoutedEventArgs e)
        {
            try
            {
                this.RefreshSummary();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(global::A.NEGB.A(63994), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
            }
        }
        private void gridEMFDetails_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Space)
                {
					// Space toggles the check mark on the focused row, but only in the two
					// fund-transfer report modes. Each mode has its own row type and backing list.
					ReportsName reportsName = this.ReportType;
					if (reportsName != ReportsName.cEMFWindow)
					{
						if (reportsName == ReportsName.cEMFDPWindow)
						{
							// While the list is still null nothing is toggled, but AC and
							// RefreshRow below still run.
							if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail != null)
							{
								EMFToDPDetail eMFToDPDetail = gridEMFDetails.CurrentItem as EMFToDPDetail;
								if (eMFToDPDetail != null)
								{
									eMFToDPDetail.IsChecked = !eMFToDPDetail.IsChecked;
								}
							}
						}
					}
					else if (RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail != null)
					{
						EMFDetail eMFDetail = gridEMFDetails.CurrentItem as EMFDetail;
						if (eMFDetail != null)
						{
							eMFDetail.IsChecked = !eMFDetail.IsChecked;
						}
					}
                    // AC runs after the toggle and before the row redraw, so the refreshed row
                    // shows the new state.
                    AC();
                    gridEMFDetails.RefreshRow(gvEMFDetails.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(global::A.NEGB.A(79303), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
            }
        }
        /// <summary>
        /// Menu options are updated before the summary refresh, so both reflect the same selection.
        /// </summary>
        private void gridOtherReports_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                this.UpdateSelectionOptions();
                this.RefreshSummary();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(global::A.NEGB.A(79370), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
            }
        }
        private void RefreshSummary()
        {
            try
            {
				// The summary exists only for the holding report, so the other modes skip it.
				if (this.ReportType == ReportsName.cHoldingWindow)
				{
					gridOtherReports.RefreshData();
				}
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(global::A.NEGB.A(63994), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
            }
        }
        /// <summary>
        /// The context menu and toolbar change between single and multiple selection. Single-row
        /// actions are hidden and have their shortcuts removed, and sell actions swap to their
        /// multi-row form.
        /// </summary>
        private void UpdateSelectionOptions()
        {
            try
            {
                if (this.ReportType == ReportsName.cDPHoldingWindow || this.ReportType == ReportsName.cHoldingWindow)
                {
                    // Zero or one selected row counts as the single view. Two or more switch the
                    // menu to multi-row mode.
                    bool isSummaryView = true;
                    if (gridOtherReports.SelectedItems.Count > 1)
                    {
                        isSummaryView = false;
                    }
                    foreach (IBarManagerControllerAction current in gvOtherReports.RowCellMenuCustomizations)
                    {
                        BarButtonItem menuItem = current as BarButtonItem;
                        if (menuItem != null)
                        {
                            // This item is matched by name and only has its caption changed.
                            // Dealers see the dynamic caption when the DynamicRep setting is on.
                            if (menuItem.Name == global::A.NEGB.A(49965))
                            {
                                if (UserInfo.UserId == Constants.User.Dealer)
                                {
                                    if (Global.UserSettings.GetInstance().DynamicRep)
                                    {
                                        menuItem.Content = global::A.NEGB.A(50007);
                                    }
                                    else
                                    {
                                        menuItem.Content = global::A.NEGB.A(49986);
                                    }
                                }
                                else
                                {
                                    menuItem.Content = global::A.NEGB.A(49986);
                                }
                            }
                            else
                            {
                                // Every other item needs a Tag that parses as a ReportOptions
                                // name. A missing or unknown tag throws, and the catch then skips
                                // the rest of the menu and the toolbar update below.
                                switch ((ReportOptions)Enum.Parse(typeof(ReportOptions), Convert.ToString(menuItem.Tag)))
                                {
                                    case ReportOptions.ScripDetails:
                                        menuItem.IsVisible = isSummaryView;
                                        if (isSummaryView)
                                        {
                                            // The shortcut is cleared when hidden, so Alt+R cannot
                                            // open scrip details for a multi-row selection.
                                            menuItem.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                        }
                                        else
                                        {
                                            menuItem.KeyGesture = null;
                                        }
                                        break;
                                    case ReportOptions.MarketDepth:
                                    case ReportOptions.Chart:
                                    case ReportOptions.Alert:
                                        menuItem.IsVisible = isSummaryView;
                                        break;
                                    case ReportOptions.SellCredit:
                                    case ReportOptions.MultiSellCredit:
                                        if (isSummaryView == false)
                                        {
                                            // The Tag is rewritten in place, and both the single
                                            // and multi values fall into this case. That lets the
                                            // item switch back and forth as the selection changes.
                                            menuItem.Tag = ReportOptions.MultiSellCredit;
                                        }
                                        else
                                        {
                                            menuItem.Tag = ReportOptions.SellCredit;
                                        }
                                        break;
                                    case ReportOptions.SellOrder:
                                    case ReportOptions.MultiSellOrder:
                                        if (isSummaryView == false)
                                        {
                                            menuItem.Tag = ReportOptions.MultiSellOrder;
                                        }
                                        else
                                        {
                                            menuItem.Tag = ReportOptions.SellOrder;
                                        }
                                        break;
                                    case ReportOptions.AddToMarketWatch:
                                        menuItem.IsVisible = isSummaryView;
                                        if (isSummaryView)
                                        {
                                            // Alt+A is cleared with the same rule as Alt+R above.
                                            menuItem.KeyGesture = new KeyGesture(Key.A, ModifierKeys.Alt);
                                        }
                                        else
                                        {
                                            menuItem.KeyGesture = null;
                                        }
                                        break;
                                    case ReportOptions.CorporateAction:
                                        menuItem.IsVisible = isSummaryView;
                                        break;
                                }
                            }
                        }
                    }
                }
                if (this.ReportType == ReportsName.cHoldingWindow)
                {
                    // Toolbar sell buttons follow the same single or multi switch as the menu, but
                    // only on the holding report. Here fewer than two rows count as single.
                    if (gridOtherReports.SelectedItems.Count < 2)
                    {
                        oh.Tag = ReportOptions.SellOrder;
                        og.Tag = ReportOptions.SellCredit;
                    }
                    else
                    {
                        oh.Tag = ReportOptions.MultiSellOrder;
                        og.Tag = ReportOptions.MultiSellCredit;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(global::A.NEGB.A(79459), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
            }
        }
    }
}
