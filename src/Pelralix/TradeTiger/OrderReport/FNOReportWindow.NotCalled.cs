// Members of FNOReportWindow that nothing calls, names or wires. This file is not compiled: its members read
// names that nothing declares.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindow : UserControl
    {
		/// <summary>
		/// Sets up the pane for the current xBasicReportType: it binds the view model, shows the
		/// pending-data warning, applies the one-shot filter and styles the grid. Any exception is
		/// logged and swallowed, so a failure part-way leaves the remaining steps undone.
		/// </summary>
		private void DownloadCompleted() {
			try {
				GlobalDataModule.IsDetailsDialogOpen = true;
				GlobalDataModule.IsOtherOptionsOpen = true;

				this.ReportOpenInvoke();

				#region cfn
				// Back office users and dealers always get SegregateControl(false). Clients get it
				// only when advanced orders are enabled or separate report windows are turned off.
				if (UserInfo.UserId == Constants.User.BackOffice || UserInfo.UserId == Constants.User.Dealer
					|| (UserInfo.UserId == Constants.User.Client
					&& (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled || !Global.UserSettings.GetInstance().ShowSeparateReportsWnd))) { this.SegregateControl(false); }
				#endregion cfn

				#region GetReportMode
				this.GetReportMode();
				#endregion GetReportMode

				#region NFOD 
				if (this.xBasicReportType == ReportsName.NFOrder) {
					#region nfod
					this.xHostObject = LinksModuleDLL.GetOrderValueObject();
					// The handler is attached every time this branch runs with a freshly fetched
					// host object.
					this.xHostObject.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HostObjectPropertyChanged);
					int myStockOrder = RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Columns.Count;
					int iStockOrderCount = RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Rows.Count; 
					// The table has a schema (columns) but no rows yet. Only the back office user
					// sees the balloon.
					if (myStockOrder > 0 && iStockOrderCount == 0) {
						if (UserInfo.UserId == Constants.User.BackOffice) {
							PresentationControls.ProvideBallonMsg(GlobalDataModule.tsDataSetObj, "Your order is being forwarded to exchange", BrushColor.WrongIndication);
						}
					}
					this.SwitchToNFOReporting();
					this.SetTableViewStyle();
					this.InitializeTimer();
					// mFilter is a one-shot value. It is copied into the view model and then
					// cleared, so later reloads do not reapply it.
					if (!string.IsNullOrEmpty(mFilter)) {
						var vmi = this.xHostObject as NFOrderVM; if (vmi != null) { vmi.OrdMsgExchange = mFilter; }
						this.mFilter = string.Empty;
					}
					this.OnAfterReportDataBind();
					this.ReportOpenInvoke(this.xHostObject);
					#endregion nfod
				}
				#endregion NFOD

				#region UT

				else if (this.xBasicReportType == ReportsName.TurnOver) {
					#region ut
					// Same pending-data check as NFOrder, but made against the net position table
					// before the turnover host object is fetched.
					if (RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Columns.Count > 0)  {
						if (RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Count == 0) {
							if (UserInfo.UserId == Constants.User.BackOffice) {
								PresentationControls.ProvideBallonMsg(GlobalDataModule.tsDataSetObj, "Your order is being forwarded to exchange", BrushColor.WrongIndication);
							}
						}
					}
					this.xHostObject = LinksModuleDLL.GetTurnOverValueObject();
					this.ReportOpenInvoke(this.xHostObject);
					this.InitializeTimer();
					this.SwitchReportListByExchange(this.ReportType, null);
					this.SetTableViewStyle();
					// One-shot filter, consumed and cleared exactly as in the NFOrder branch.
					if (!string.IsNullOrEmpty(mFilter)) {
						var vmi = this.xHostObject as TurnOverVM; if (vmi != null) { vmi.TurnType = mFilter; }
						this.mFilter = string.Empty;
					}
					this.OnAfterReportDataBind();
					this.SetRePositionAddToMarketWatch();
					// Only the TurnOver branch builds the row/cell menu here.
					this.AddButtons();  
					#endregion ut
				}
				#endregion UT

				#region ULM
				else if (this.xBasicReportType == ReportsName.ULWiseMargin) {
					#region ULM
					// Pending-data check against the UL-wise margin table; the balloon is shown to
					// back office users only.
					if (RequestUtilityNew.ObjRequestUtilityNew.oNFULWiseMargin.dtNFULWiseMarginReport.Columns.Count >  0) { 
					if (RequestUtilityNew.ObjRequestUtilityNew.oNFULWiseMargin.dtNFULWiseMarginReport.Rows.Count == 0) {
						if (UserInfo.UserId == Constants.User.BackOffice) {
						PresentationControls.ProvideBallonMsg(GlobalDataModule.tsDataSetObj, "Your order is being forwarded to exchange", BrushColor.WrongIndication);
					       }
					}
					}
					this.xHostObject = LinksModuleDLL.GetULWiseMarginValueObject();
					this.ReportOpenInvoke(this.xHostObject);
					this.SwitchReportListByExchange(this.ReportType, null);
					this.SetTableViewStyle();
					this.InitializeTimer();
					// One-shot filter mapped onto UlType, then cleared.
					if (!string.IsNullOrEmpty(mFilter)) {
						var vmi = this.xHostObject as UlMarginVM; if (vmi != null) { vmi.UlType = mFilter; }
						this.mFilter = string.Empty;
					}
					this.OnAfterReportDataBind();
					this.SetRePositionAddToMarketWatch();
					this.UpdateHeaderAndFooter();   
					#endregion ULM
				}
				#endregion ULM
				#region SOA
				else if (this.xBasicReportType == ReportsName.StatementOfAccount || this.xBasicReportType == ReportsName.TradeAccBook) {
					this.SegregateControl(false);
					this.SetRePositionAddToMarketWatch();
					this.UpdateHeaderAndFooter();  
				}
				#endregion SOA
				#region OB or TB
				else if (this.xBasicReportType == ReportsName.OrderBook || this.xBasicReportType == ReportsName.TradeBook) {
					this.UpdateHeaderAndFooter();
					this.SetTableViewStyle();
				}
				#endregion OB or TB
				#region default
				else {
					this.UpdateHeaderAndFooter();
				}
				#endregion default
				this.ConfigVisibleMore();
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.DC.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}

		#region ApplyDisColSet
		/// <summary>
		/// Reapplies the saved column set and sort. It does nothing when mSortCol is null or, after
		/// trimming, does not pass IsValidColumnSet.
		/// </summary>
		private void ApplyDisColSet() {
			try {
				if (mSortCol != null) {
					if (mSortCol.Trim().IsValidColumnSet()) {
						if (this.ReportType == ReportsName.NFOrder) {
							this.gvNFOrder.ApplySortList(mSortCol.Trim());
							// The grid filter is cleared and disabled before RefreshData.
							// ApplyFilter then reapplies any pending shortcut filter.
							this.gvNFOrder.FilterCriteria = null;
							this.gvNFOrder.IsFilterEnabled = false;
							this.gvNFOrder.RefreshData();
							this.ApplyFilter();
							this.ApplyGridColumns(this.gvNFOrder, true);
							this.GetReportMode();
							this.SetTableViewConfig(this.gvNFOrder);
							this.SetTableViewStyle();
						}
						else {
							// For TurnOver with RetainTurnOverFilter set, the user's filter is
							// captured before it is cleared and restored after the refresh. For
							// every other report the filter stays cleared.
							CriteriaOperator savedFilter = null;
							if (this.ReportType == ReportsName.TurnOver) {
								if (GlobalDataModule.RetainTurnOverFilter) {
									savedFilter = this.gvDetailsReport.FilterCriteria;
								}
							}
							this.gvDetailsReport.ApplySortList(mSortCol.Trim());
							this.gvDetailsReport.FilterCriteria = null;
							this.gvDetailsReport.IsFilterEnabled = false;
							this.gvDetailsReport.RefreshData();
							if (savedFilter != null) {
								this.gvDetailsReport.FilterCriteria = savedFilter;
								// OnAfterReportDataBind runs here only when a saved filter was
								// restored.
								this.OnAfterReportDataBind();
							}
							this.gvDetailsReport.View.MoveFirstRow();
							this.ApplyGridColumns(this.gvDetailsReport, true);
							this.SetTableViewConfig(this.gvDetailsReport);
							if (this.ReportType == ReportsName.Positions) {
								// colAction is added only once, because of the null check, and it
								// starts hidden. Captions are reassigned so that the new column
								// gets one.
								if (this.gvDetailsReport.Columns["colAction"] == null) {
									GridColumnCollection columns = this.gvDetailsReport.Columns;
									GridColumn actionColumn = new GridColumn();
									actionColumn.FieldName = "colAction";
									columns.Add(actionColumn);
									this.gvDetailsReport.Columns["colAction"].Visible = false;
									this.AssignColumnCaptions();
								}
								if (this.gvDetailsReport.Columns["colAction"] != null) {
									// The cell template is set on every call, including when the
									// column already existed.
									this.gvDetailsReport.Columns["colAction"].CellTemplate = this.FindResource("ActionCellTemplate") as DataTemplate;
								}
							}
							this.SetRePositionAddToMarketWatch();
						}
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.ADCS.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
		#endregion ApplyDisColSet

		#region ApplyFilter
		private void ApplyFilter() {
			try {
				// The shortcut filter is also one-shot. It is cleared after use, so the next
				// ApplyFilter call does nothing until it is set again.
				if (!string.IsNullOrEmpty(RptFilterFromShorcuts)) {
						this.SmartFiltering(RptFilterFromShorcuts);
						this.RptFilterFromShorcuts = string.Empty;
				}
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.AF.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
		#endregion ApplyFilter
		
		#region AddButtons
		private void AddButtons() {
			try {
				// The menu is cleared first so that repeated calls do not add duplicate items.
				this.gvOtherReports.RowCellMenuCustomizations.Clear();
				// xButtonItem is reused as a scratch field. Each item gets a new instance, so
				// earlier menu entries keep their own settings.
				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "Download &2 Excel";
				xButtonItem.Tag = ReportOptions.ExportToExcel;
				xButtonItem.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Alt);
				// Every item shares btnItemClick_Click, which tells the items apart by their
				// ReportOptions Tag.
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "&Preview 2 Excel";
				xButtonItem.Tag = ReportOptions.QuickExportToExcel;
				xButtonItem.KeyGesture = new KeyGesture(Key.Q, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				// The client details export is left out of the menu for the LocationUI user type.
				if (UserInfo.UserType != Constants.UserType.LocationUI) {
					xButtonItem = new BarButtonItem();
					xButtonItem.Content = "Detailed &1";
					xButtonItem.ToolTip = "Download Client Details Report";
					xButtonItem.Tag = ReportOptions.DetailsWithOption;
					xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
					this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);
				}
				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "&Summary 3";
				xButtonItem.Tag = ReportOptions.Summary;
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "Client &5";
				xButtonItem.Tag = ReportOptions.ClientSummary;
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "P&rint Preview 6";
				xButtonItem.Tag = ReportOptions.Print;
				xButtonItem.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "S&ave 7";
				xButtonItem.Tag = ReportOptions.Save;
				xButtonItem.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.ToolTip = "&Graphs"; 
				// Statement of account and trade account book always show "Show graphs". Other
				// reports show "Show Dynamic Reports" only when DynamicRep is enabled for the
				// client.
				if (this.ReportType == ReportsName.StatementOfAccount || this.ReportType == ReportsName.TradeAccBook) {
					xButtonItem.Content = "Show graphs";
				}
				else if (Global.UserSettings.GetInstance().DynamicRep) {
					xButtonItem.Content = "Show Dynamic Reports";
				}
				else {
					xButtonItem.Content = "Show graphs";
				}
				xButtonItem.Tag = ReportOptions.ShowGraphs;
				xButtonItem.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				// The separator sets Power Grid apart from the export, print and save items above
				// it.
				BarItemLinkSeparator id = new BarItemLinkSeparator();
				this.gvOtherReports.RowCellMenuCustomizations.Add(id);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "&Power Grid ...";
				xButtonItem.Tag = ReportOptions.ShowCustomReport;
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.AB.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
		#endregion AddButtons
		private void SetDetailsGridTableViewStyle(GridControl pGridControl) {
			try {
				// A null mDisplayColumnSet throws here. The exception is logged and the remaining
				// styling steps are skipped.
				pGridControl.ApplySortList(this.mDisplayColumnSet.Trim());
				this.AssignSortIcon(pGridControl, true);
				this.SetTableViewConfig(pGridControl);
				this.RefineSortOrder(pGridControl);
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.SGTS.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}

		private void XMargincalculate() {
			this.xHostObject.MarginCalculate(0);
		}

        /// <summary>
        /// The fno_ on filter click.
        /// </summary>
        private void FNo_OnFilterClick()
        {
            try
            {
                switch (this.GetCurrForm())
                {
                    case ReportsName.FNO:
                        NFOrderVM fnoRptData = this.xHostObject as NFOrderVM;
                        if (fnoRptData != null)
                        {
                            // An empty or null ix keeps whatever customer the model already holds.
                            if (!string.IsNullOrEmpty(this.ix))
                            {
                                fnoRptData.CustID = this.ix;
                            }
                            // The FNO reset also puts the scrip name and option type back to
                            // "ALL"; the UL and turnover branches only reset the selected scrip.
                            fnoRptData.ScripName = "ALL";
                            fnoRptData.OptType = "ALL";
                            // MoveCurrentToFirst returns false on an empty scrip view, so
                            // SelectedScrip is left untouched when there are no scrips.
                            if (fnoRptData.ScripView.MoveCurrentToFirst())
                            {
                                fnoRptData.SelectedScrip = fnoRptData.ScripView.CurrentItem as SortScrip;
                            }
                        }

                        // Clears the FNO grid's own filter; the turnover branch clears no grid
                        // filter, and the default branch clears lw.
                        this.GCFNOOrderGS.FilterString = null;

                        break;

                    case ReportsName.UL:
                        UlMarginVM ulRptData = this.xHostObject as UlMarginVM;
                        if (ulRptData != null)
                        {
                            if (!string.IsNullOrEmpty(this.ix))
                            {
                                ulRptData.CustID = this.ix;
                            }
                            
                            if (ulRptData.ScripView.MoveCurrentToFirst())
                            {
                                ulRptData.SelectedScrip = ulRptData.ScripView.CurrentItem as SortScrip;
                            }
                        }

                        this.GCFNOGS.FilterString = null;
                        break;

                    case ReportsName.TODAYTRADES:
                        TurnOverVM turnOverRptData = this.xHostObject as TurnOverVM;
                        if (turnOverRptData != null)
                        {
                            if (!string.IsNullOrEmpty(this.ix))
                            {
                                turnOverRptData.CustID = this.ix;
                            }
                            
                            if (turnOverRptData.ScripView.MoveCurrentToFirst())
                            {
                                turnOverRptData.SelectedScrip = turnOverRptData.ScripView.CurrentItem as SortScrip;
                            }
                        }

                        break;

                    default:
                        // Any other report falls back to clearing the lw filter.
                        this.GCFNOGS.FilterString = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                // ix is a one-shot customer id. It is cleared in finally so the next filter reset,
                // successful or not, falls back to the model's current customer.
                this.ix = null;
            }
        }

        /// <summary>
        /// The fno_ on report process.
        /// </summary>
        /// <param name="customMessage">
        /// The custom message.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool FNo_OnReportProcess(string customMessage, string tradingSymbolName)
        {
            CustomMessageBox.MessageBoxResult ret = CustomMessageBox.Show(customMessage, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OK | CustomMessageBox.MessageBoxButton.Cancel, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
            // Returns false only for No or Cancel, so any other dialog result counts as
            // confirmation. The trading symbol argument does not affect the result.
            if ((ret == CustomMessageBox.MessageBoxResult.No) || (ret == CustomMessageBox.MessageBoxResult.Cancel))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The report header command.
        /// </summary>
        /// <param name="option">
        /// The option.
        /// </param>
        /// <param name="objTableView">
        /// The obj table view.
        /// </param>
        private void ReportHeaderCommand(ReportOptions option, bool? IsSelected, TableView objTableView)
        {
            try
            {
                // The view's grid is cast directly; a view not attached to a GridControl throws
                // here and reaches the outer catch.
                GridControl gridControl = (GridControl)objTableView.Grid;

                switch (option)
                {
                    case ReportOptions.MULTISELECT:
                        // A null selection is treated like a checked one. The first column is
                        // cleared and an expanded group row is collapsed.
                        if (!IsSelected.HasValue || IsSelected.Value)
                        {
                            try
                            {
                                // iy stays raised only while the cell is being written, so
                                // handlers that fire from SetCellValue can tell the change came
                                // from here. The finally block lowers it even if the write throws.
                                this.iy = true;
                                gridControl.SetCellValue(objTableView.FocusedRowHandle, gridControl.Columns[0], false);

                                if (gridControl.IsGroupRowExpanded(objTableView.FocusedRowHandle, null))
                                {
                                    gridControl.CollapseGroupRow(objTableView.FocusedRowHandle, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
                            }
                            finally
                            {
                                this.iy = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                // Compares with Equals(true), so a null or non-bool cell counts as
                                // unchecked and gets set. A null cell value would make the call
                                // itself throw, which the inner catch logs.
                                if (!gridControl.GetCellValue(objTableView.FocusedRowHandle, gridControl.Columns[0]).Equals(true))
                                {
                                    // iz marks the programmatic check the same way iy marks the
                                    // uncheck, and the finally block always resets it.
                                    this.iz = true;
                                    gridControl.SetCellValue(objTableView.FocusedRowHandle, gridControl.Columns[0], true);

                                    if (!gridControl.IsGroupRowExpanded(objTableView.FocusedRowHandle, null))
                                    {
                                        gridControl.ExpandGroupRow(objTableView.FocusedRowHandle, null);
                                    }
                                }
                                else if (gridControl.IsGroupRowExpanded(objTableView.FocusedRowHandle, null))
                                {
                                    gridControl.CollapseGroupRow(objTableView.FocusedRowHandle, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
                            }
                            finally
                            {
                                this.iz = false;
                            }
                        }
                        

                        break;

                    case ReportOptions.All:
                    case ReportOptions.None:

                        // All and None share one path; the Value of IsSelected decides which state
                        // is applied to the grid le.
                        this.OnAllCheckExecuted(this.GCFNOOrderGS, IsSelected.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// The fill customer list.
        /// </summary>
        private void FillCustomerList()
        {
            try
            {
                // An already filled list is not rebuilt; only the selected customer is restored.
                if (this.CBAdminUserInfo.Items.Count > 0)
                {
                    this.SetCustomerListIndex();
                    return;
                }

                // The combo must be filled on its own UI thread. From another thread the work is
                // marshalled synchronously through FillCustomerListOnDispatcher.
                if (this.CBAdminUserInfo.Dispatcher.Thread != Thread.CurrentThread)
                {
                    object op = this.CBAdminUserInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.FillCustomerListOnDispatcher));
                }
                else
                {
                    // ItemsSource is set to null first so a reassignment of the same collection is
                    // picked up again.
                    this.CBAdminUserInfo.ItemsSource = null;
                    this.CBAdminUserInfo.ItemsSource = UserInfo.ClientListObserver;
                    this.CBAdminUserInfo.DisplayMemberPath = "DisplayName";
                    this.CBAdminUserInfo.SelectedValuePath = "CustId";

                    if (UserInfo.SelectedClient == null)
                    {
                        // With no client chosen yet, the first client becomes the default. On an
                        // empty client list the index throws and the catch logs it.
                        UserInfo.SelectedClient = UserInfo.ClientListObserver[0];
                    }

                    // The selected value is the CustId, matching SelectedValuePath, not the
                    // display name.
                    this.CBAdminUserInfo.SelectedItemValue = UserInfo.SelectedClient.CustId;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", ex.ToString());
            }
        }

        private void HeaderCheckReports()
	    {
		    try
		    {
			    // The selection is cleared and editing switched off before the filter refresh, so
			    // rows hidden by the new filter cannot stay selected or editable.
			    this.GCFNOGS.SelectedItems.Clear();
			    this.GCFNOGS.View.AllowEditing = false;
			    this.RefreshFilterReports();
		    }
		    catch(Exception ex)
		    {
				    GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
		    }
	    }

        /// <summary>
        /// The sending request to engine.
        /// </summary>
        private void SendingRequestToEngine()
        {
            try
            {
                // Nothing is serialized when no rows are visible or the report's UI status is not
                // ON.
                if (this.GCFNOGS.VisibleRowCount == 0)
                    return;

                if (MyTemplates.GetUIStatus(MyTemplates.ClassTemplate, this.GetCurrForm()) != Constants.ReportStatus.ON)
                {
                    return;
                }
                
                switch(this.GetCurrForm())
                {
                    // Only the turnover and UL reports are serialized here; FNO falls through
                    // without any action.
                    case ReportsName.TODAYTRADES:
                        if (this.GCFNOGS.ItemsSource == null)
                            return;

                        // Serialization runs synchronously on the grid's dispatcher, so this call
                        // blocks until the report is written.
                        object op = this.GCFNOGS.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.SerializeTodayTradesReport));
                        break;

	                case ReportsName.UL:
	                    if (this.GCFNOGS.ItemsSource == null)
	                        return;

	                    object dispat = this.GCFNOGS.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.SerializeUlReport));
	                    break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// The uat new.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        private void UATNew(Constants.eUserAction request)
        {
            try
            {
                UATNewReport obj = new UATNewReport();
                // The report type is recorded under the current report's enum name.
                obj.ReportType = this.GetCurrForm().ToString();
                obj.UserAction = request;
                UserLayoutConfiguration.UaOperation(obj);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

		private void LinkTimer()
		{
			// Reads the current interval, adds one second to it, and writes the result back. Each
			// call therefore moves the timer forward by one more second, for example from 5s to
			// 6s.
			TimeSpan interval = xHostObject.tm;
			global::A.RNHB.B(xHostObject, global::A.XEIB.A(ref interval, global::A.YEIB.A(1.0)));
		}

		/// <summary>
		/// Sets up the total summary of the net position report grid
		/// </summary>
		private void SetSummaryGridControl()
		{
			// Enable Summary Feature
			global::A.RTHB.A(global::A.EZGB.A(this.GCFNOGS), true);
			// Clearing Total Summary Info
			global::A.EYHB.A(global::A.FYHB.A(this.GCFNOGS));
			// handling empty DataTable
			if (((PreRequest)global::A.TFGB.A().oNFNetPostion).dtNFNetPostionReport.Rows.Count > 0)
			{
				// clear pervious Total Summary in case of group-setting changes
				global::A.EFIB.A(this.GCFNOGS);
				// Adding Grand Summary Feature
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(4304)), global::A.NEGB.A(3596));
				// Every net position total is added as a Custom summary item, so each figure comes
				// from a custom summary calculation, not from a plain column sum. The same text is
				// passed to each one through CFIB.
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(4350)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(14234)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(20613)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(20644)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(14278)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(14261)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(9306)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(9355)), global::A.NEGB.A(3596));
				// Refresh and display Grand Total
				global::A.BFIB.A(this.GCFNOGS);
			}
		}

		/// <summary>
		/// Builds the grand totals for the margin grid. Unlike the net position summary, these
		/// three columns use plain Sum items, so the grid adds the values itself without a custom
		/// summary calculation.
		/// </summary>
		private void SetSummaryMaintainaceGridControl()
		{
			// Enable Summary Feature
			global::A.RTHB.A(global::A.EZGB.A(this.GCFNOGS), true);
			// Clearing Total Summary Info
			global::A.EYHB.A(global::A.FYHB.A(this.GCFNOGS));
			// handling empty DataTable
			if (((PreRequest)global::A.TFGB.A().oNFULWiseMargin).dtNFULWiseMarginReport.Rows.Count > 0)
			{
				// clear pervious Total Summary in case of group-setting changes
				global::A.EFIB.A(this.GCFNOGS);
				// Adding Grand Summary Feature
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Sum, global::A.NEGB.A(15069)), global::A.NEGB.A(64465));
				// The items are added only when the margin table has rows. With an empty table the
				// summary list stays cleared and no total row is shown.
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Sum, global::A.NEGB.A(15042)), global::A.NEGB.A(64465));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Sum, global::A.NEGB.A(15004)), global::A.NEGB.A(64465));

				// Refresh and display Grand Total
				global::A.BFIB.A(this.GCFNOGS);
			}
		}

		/// <summary>
		/// Resets the order report grid
		/// </summary>
		private void SetOrderReportingComboBox()
		{
			// clear the grid's data source
			global::A.MTHB.A(this.GCFNOOrderGS, null);
			// set Mulitple Columns for combobox selection
			DataGridView(false);
		}

		/// <summary>
		/// Clears the group column before the grid is filled again. The loop runs once for each row
		/// count reported by VVHB for the order grid.
		/// </summary>
		private void SetGroupsOrderReporting()
		{
			//Before populating the group column disable it.
			for (int index = 0; index < global::A.VVHB.A(this.GCFNOOrderGS); index++)
			{
				// Each row has its own try block, so one failing row is logged and the loop moves
				// on to the remaining rows.
				try
				{
					// The visibility value is read as text for each row and compared against a
					// fixed string. Only rows that pass both checks are cleared through BXHB.
					string visible = global::A.UEGB.A(global::A.GXHB.A(this.GCFNOOrderGS, index, global::A.NEGB.A(189)));
					if (global::A.DXHB.A(this.GCFNOOrderGS, index, null))
					{
						if (global::A.ZFGB.A(visible, global::A.NEGB.A(218)))
						{
							global::A.BXHB.A(this.GCFNOOrderGS, index, null);
						}
					}
				}
				catch (System.Exception exp)
				{
					global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(64474), global::A.IFGB.A(exp.Message, global::A.NEGB.A(1664), exp.StackTrace));
				}
			}
		}

        public void SaveBracketLayout(GridControl gcBracket)
        {
            try
            {
                GeneralController.SaveGridLayout(gcBracket, this.ReportName);
                WritePrivileageLayout(Constants.eUserAction.LOSS_BUY_SELL_OPEN_LAYOUT);
            }
            catch (Exception exp)
            {
                GeneralEvents.LogException(GeneralEvents.Reference, "FNOReportWindow[SaveBracketLayout]ex.Message=" + exp.Message + " => ", exp.StackTrace);
            }
        }

    private int GetFocusedRowHandle_GridControl()
    {
      // int.MinValue is returned when reading the handle fails. It is not a valid row handle.
      int rowHandle = int.MinValue;
      try
      {
        if (ReportType == ReportsName.Net_Position)
        {
          rowHandle = lf.FocusedRowHandle;
        }
        else
        {
          rowHandle = gvOtherReports.FocusedRowHandle;
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][GetFocusedRowHandle_GridControl]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
      return rowHandle;
    }

        private void SelectedRowsTradeOrder(GridControl gcmain)
        {
            bool? nn = null;
            try
            {
                EnumerableRowCollection<DataRow> rows = preRequest.dtNFOrderReport.AsEnumerable();
                // Collects the OrderIds of rows flagged IsSelect in the backing table before the
                // grid is touched, so the loop below can first clear every flag and then restore
                // selection from this list. Rows whose IsSelect is DBNull or not a bool are
                // skipped.
                List<string> selectedorders = rows.Where(row => (row["IsSelect"] is bool) && ((bool) row["IsSelect"] == true)).Select(row => row["OrderId"] as string).ToList();
                lock (gcmain)
                {
                    // First half of each pass clears selection on row i, second half re-selects it
                    // only if it is still pending ("P") and its OrderId was selected before.
                    // Clearing must come first in the pass or a re-selected row would be
                    // unselected again.
                    for (int i = 0; i < gcmain.VisibleRowCount; i++)
                    {
                        try
                        {
                            nn = Convert.ToBoolean(gcmain.GetCellValue(i, "IsSelect"));
                            if (nn.HasValue)
                            {
                                if (nn.Value)
                                {
                                    // iy is raised only while the grid is being unselected and set
                                    // back to false right after, so code that reads it can tell
                                    // this programmatic change from a user edit.
                                    iy = true;
                                    gcmain.UnselectRow(i);
                                    gcmain.SetCellValue(i, "IsSelect", false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.ResetCell :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
                        }
                        iy = false;
                        try
                        {
                            // Any status other than "P" skips re-selection, so executed or
                            // cancelled orders stay unselected even if they were ticked before. A
                            // null Status also ends up unselected, because neither test matches.
                            if (gcmain.GetCellValue(i, "Status") != null && gcmain.GetCellValue(i, "Status").ToString() != "P")
                                continue;
                            if (gcmain.GetCellValue(i, "Status") != null && gcmain.GetCellValue(i, "Status").ToString().Equals("P"))
                            {
                                // The cast makes Contains compare with object equality, so an
                                // OrderId cell holding a non-string value never matches a string
                                // from the list.
                                if (((IEnumerable<object>)selectedorders).Contains(gcmain.GetCellValue(i, "OrderId")))
                                {
                                    // iz marks programmatic re-selection the same way iy marks
                                    // clearing; both are reset in finally so an exception cannot
                                    // leave either raised.
                                    iz = true;
                                    gcmain.SelectRow(i);
                                    gcmain.SetCellValue(i, "IsSelect", true);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.SelectRows :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
                        }
                        iz = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.SelectRows :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
            finally
            {
                iy = false;
                iz = false;
            }
        }

        private List<MarketWatchItem> CreatingMarketWatchItemsFromRows(GridControl grid)
        {
            List<MarketWatchItem> gridRecords = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < grid.VisibleRowCount; i++)
                {
                    // Reads cells by position, not by name: column 1 is the exchange code and
                    // column 0 is the instrument type, so the table's column order must not
                    // change. One bad row ends the whole loop and returns the items built so far.
                    DataRow row = ((DataRowView)grid.GetRow(i)).Row;
                    MarketWatchItem mItem = new MarketWatchItem();
                    mItem.ExchangeCode = row.ItemArray[1].ToString();
                    mItem.Exchange = Helper.GetExchange(mItem.ExchangeCode);
                    mItem.InstType = row[0].ToString();
                    mItem.ScripCode = Helper.GetScripCode(mItem.ExchangeCode, mItem.InstType);
                    gridRecords.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.CreatingMarketWatchItems :",
                    ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
            return gridRecords;
        }

        private List<MarketWatchItem> CreatingMarketWatchItemsFromSecondPair(GridControl grid)
        {
            List<MarketWatchItem> gridRecords = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < grid.VisibleRowCount; i++)
                {
                    DataRow row = ((DataRowView)grid.GetRow(i)).Row;
                    MarketWatchItem mItem = new MarketWatchItem();
                    // Same as the method above but for the second pair of columns: column 3 is the
                    // exchange and column 2 is the instrument type.
                    mItem.ExchangeCode = row.ItemArray[3].ToString();
                    mItem.Exchange = Helper.GetExchange(mItem.ExchangeCode);
                    mItem.InstType = row[2].ToString();
                    mItem.ScripCode = Helper.GetScripCode(mItem.ExchangeCode, mItem.InstType);
                    gridRecords.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.CreatingMarketWatchItems :",
                    ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
            return gridRecords;
        }

        private void DeleteSnapshotLayout(GridControl grid)
        {
            try
            {
                if (grid == null)
                    return;
                // The saved layout is deleted only when the reports folder exists or can be
                // created. Sorting is cleared only after the delete succeeds; if the delete
                // throws, sorting is left as it is.
                if (Helper.CheckAndCreateDirectory(FoldersPath.Reference.ReportsFolderPath))
                {
                    if (!string.IsNullOrWhiteSpace(ie))
                    {
                        File.Delete(ie);
                        grid.ClearSorting();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.DeleteSnapshotLayout :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// If id is set, the saved snapshot file is deleted and the default layout is applied once.
        /// Otherwise the layout is reset only when it has been changed by the user.
        /// </summary>
        private void SnapShotRestoreAction()
        {
            try
            {
                if (Helper.CheckAndCreateDirectory(FoldersPath.Reference.ReportsFolderPath))
                {
                    if (id != null)
                    {
                        File.Delete(id);
                        ResetToDefaultLayout();
                        return;
                    }
                }
                if (IsLayoutModified)
                    ResetToDefaultLayout();
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.SnapShotRestoreAction :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps the window Header to a segment name by comparing it with message texts. When no
        /// header matches, when the AppID is not one of the three listed, or when an exception
        /// occurs, an empty string is returned.
        /// </summary>
        private string SegmentCheck()
        {
            var sgmt = string.Empty;

            try
            {
                if (Header.Equals(TtGlobal.GetMessageWithoutCode(54548)) ||
                    Header.Equals(TtGlobal.GetMessageWithoutCode(367)) ||
                    Header.Equals(TtGlobal.GetMessageWithoutCode(378)))
                {
                    sgmt = Constants.SegmentType.NSECM.ToString();
                }
                else if (Header.Equals(TtGlobal.GetMessageWithoutCode(50294)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(19874)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(19889)))
                {
                    sgmt = Constants.SegmentType.NSEFO.ToString();
                }
                else if (Header.Equals(TtGlobal.GetMessageWithoutCode(50340)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(41663)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(50325)))
                {
                    sgmt = Constants.SegmentType.BSEFO.ToString();
                }
                else if (Header.Equals(TtGlobal.GetMessageWithoutCode(52477)))
                {
                    // This header gives a different segment text for each application build.
                    switch (Constants.AppID)
                    {
                        case Constants.AppIDs.TTIJL:
                            sgmt = TtGlobal.GetMessageWithoutCode(54571);
                            break;

                        case Constants.AppIDs.TT2:
                            sgmt = TtGlobal.GetMessageWithoutCode(54594);
                            break;

                        case Constants.AppIDs.PelraLix:
                            sgmt = TtGlobal.GetMessageWithoutCode(54635);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
            }

            return sgmt;
        }

        /// <summary>
        /// Returns false only when the terminal is not locked. When it is locked, it asks for a
        /// layout restore unless a layout is already loading or sendReport is false, and returns
        /// true so the caller stops. An exception also returns true, which leans toward blocking
        /// the caller.
        /// </summary>
        private bool LayoutLoadingCheck(bool sendReport = true)
        {
            try
            {
                if (!Constants.IsTerminalLocked) return false;

                if (!Constants.IsLayoutLoading && sendReport)
                    ReportServicesInvokeCommands.Reference.SendReports(GeneralEvents.Reference, TTModules.RestoreLayout);

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
                return true;
            }
        }

        /// <summary>
        /// Method validates current qualifier code to confirm user permissions on action click method.
        /// In this method active id has been checked with current qualifier code.
        /// </summary>
        /// <param name="qualifier">Data Source</param>
        /// <param name="isentrychange">This flag is to identify if the method has being used on entry canged event</param>
        /// <param name="frmMsg">Message to display to confirm user permission for the action</param>
        /// <returns>True: qualifier code is zero or the check failed, False: Otherwise</returns>
        private bool IsCurrStatusValid(DataRow qualifier, bool isentrychange = false, string frmMsg = @"Square off")
        {
            try
            {

                var qualifierCode =
                   TtGlobal.GetIntFromString(Convert.ToString(ReportName != ReportsName.Tradebook
                       ? qualifier[TtGlobal.GetMessageWithoutCode(2213)]
                       : qualifier[TtGlobal.GetMessageWithoutCode(9614)]));

                if (qualifierCode != 0) return false;
                // During an entry change the block is silent; only a click action shows the
                // message built around frmMsg.
                if (!isentrychange)
                {
                    CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(54700) + frmMsg + TtGlobal.GetMessageWithoutCode(1841), TtGlobal.GetMessageWithoutCode(52620),
                                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
                return true;
            }
        }

        /// <summary>
        /// Method to check the status if the order is cancelliable in the border cast.
        /// </summary>
        /// <param name="order">Order status</param>
        /// <returns>False: if the order is already deleted, cancelled or rejected, True: otherwise</returns>
        private bool CheckForCancelRequestPending(string order)
        {
            try
            {
                if (order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(1368)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(450)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(389)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(55548)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(55567)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(406)))
                {
                    var e = CustomMessageBox.CustomMessageBox.Show(order + TtGlobal.GetMessageWithoutCode(55586), TtGlobal.GetMessageWithoutCode(52103),
                                                             CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                             CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                    RefreshData();
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55653), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the order may be cancelled or modified. Calls that do not come from a
        /// click action always pass. A traded order whose track status is neither Delivered nor
        /// RMS_OrderId_Generated passes only when it is not an Advance or Normal book type.
        /// Deleted, partially traded, open and waiting-for-open orders always pass. Every other
        /// case shows the cancel or modify message, refreshes the report and returns false.
        /// </summary>
        private bool CheckForKOEligibility(OrderType orderType, DataRow dr, OrderInvoke invkType = OrderInvoke.ClickAction)
        {
            // These initial values are overwritten before they are read whenever the method gets
            // past the invocation check.
            var currsts = OrderCurrentStatus.Deleted;
            var advsts = AdvOrderType.Normal;
            var ordursts = OrderTrackStatus.Rejected;

            if (invkType != OrderInvoke.ClickAction) return true;

            currsts = FNOReportsQualifierClass.OrderStatusCls.CheckOrderCurrentStatus(Convert.ToString(dr[TtGlobal.GetMessageWithoutCode(276)]));
            advsts = FNOReportsQualifierClass.FnoBookTypeIdCls.CheckFnOBookType(dr, true);
            ordursts = OrderServicesDataTransfer.Reference.checkOrderTrackStatusCode(Convert.ToString(dr[TtGlobal.GetMessageWithoutCode(7915)]).ToUpper());

            var isTradedPending = currsts == OrderCurrentStatus.Traded
                                  && ordursts != OrderTrackStatus.Delivered
                                  && ordursts != OrderTrackStatus.RMS_OrderId_Generated;

            if (isTradedPending)
            {
                if (advsts != AdvOrderType.Advance && advsts != AdvOrderType.Normal) return true;
            }
            else if (currsts == OrderCurrentStatus.Deleted
                     || currsts == OrderCurrentStatus.PartiallyTraded
                     || currsts == OrderCurrentStatus.Open
                     || currsts == OrderCurrentStatus.WaitingForOpen)
            {
                return true;
            }

            // Order types other than Cancel and OrderModify get no message and no refresh but are
            // still refused.
            switch (orderType)
            {
                case OrderType.Cancel:
                    var e =
                        CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(33431),
                                                         TtGlobal.GetMessageWithoutCode(52620),
                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                         CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    RefreshData();
                    break;

                case OrderType.OrderModify:
                    var e2 =
                        CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(33733),
                                                         TtGlobal.GetMessageWithoutCode(52620),
                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                         CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    RefreshData();
                    break;
            }

            return false;
        }

        /// <summary>
        /// Method asks the user to confirm when matching trades exist
        /// </summary>
        /// <returns>False: user declined or the check failed, True: otherwise</returns>
        private bool IsProceedConfirmed()
        {
            try
            {
                // The user is asked only when the trade book has rows matching the filter; No or
                // Cancel stops, and a failed check also returns false.
                if (ReportServicesDataTransfer.Reference.GetReportTable(ReportsName.Tradebook).Select(TtGlobal.GetMessageWithoutCode(55722)).Length != 0)
                {
                    var e = CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(55753), Constants.AppTitle,
                                                             CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                             CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                    if (e == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || e == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, "", TtGlobal.GetMessageWithoutCode(56841) + ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Method is used to check Trigger Order edit check
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool DenyTriggerOrderEditAlert(DataRow e)
        {
            try
            {
                var scrip = ReportName != ReportsName.OrderBook
                    ? Convert.ToString(e[TtGlobal.GetMessageWithoutCode(15337)])
                    : Convert.ToString(e[TtGlobal.GetMessageWithoutCode(2004)]);

                // A missing value in either field refuses silently; a symbol with no token found
                // shows the message and refuses.
                if (Convert.ToString(e[TtGlobal.GetMessageWithoutCode(20)]).IsEmptyOrNullString() || scrip.IsEmptyOrNullString())
                {
                    return false;
                }

                if (TtGlobal.GetTokenFromSymbol(e[TtGlobal.GetMessageWithoutCode(20)].ToString(), scrip).IsEmptyOrNullString())
                {
                    CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(33899), TtGlobal.GetMessageWithoutCode(52620), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, "", TtGlobal.GetMessageWithoutCode(56841) + ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                return false;
            }
        }

        private void BtnItemDesigner()
        {
            try
            {
                // The menu is cleared first so repeated calls do not add duplicate items.
                this.gvOtherReports.RowCellMenuCustomizations.Clear();

                // ib is reused for each item and ends up pointing at the last one added. All the
                // items share one click handler and tell themselves apart by Tag.
                this.xButtonItem = new BarButtonItem();
                this.xButtonItem.Content = "Design";
                this.xButtonItem.Tag = ReportOptions.Design;
                this.xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                this.gvOtherReports.RowCellMenuCustomizations.Add(this.xButtonItem);

                this.xButtonItem = new BarButtonItem();
                this.xButtonItem.Content = "Preview";
                this.xButtonItem.Tag = ReportOptions.Preview;
                this.xButtonItem.KeyGesture = new KeyGesture(Key.V, System.Windows.Input.ModifierKeys.Alt);
                this.xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                this.gvOtherReports.RowCellMenuCustomizations.Add(this.xButtonItem);

                this.gvOtherReports.RowCellMenuCustomizations.Add(new BarItemLinkSeparator());

                this.xButtonItem = new BarButtonItem();
                this.xButtonItem.Name = "HideToShow";
                // This caption follows the Dealer rule in LoadReportComboEvents: both duplicate
                // reports always read "Detail Wise". Other reports depend on DynamicRep only, not
                // on the user type.
                this.xButtonItem.Content = (((ReportType != ReportsName.DuplicateConfirmation) && ReportType != ReportsName.DuplicateSTT ?
                                                                                        ((UserInfo.SettingsPB.DynamicRep) ? "Static Reports" : "Detail Wise")
                                                                                        : ("Detail Wise")
        ));
                this.xButtonItem.Tag = ReportOptions.HideToShow;
                this.xButtonItem.KeyGesture = new KeyGesture(Key.G, System.Windows.Input.ModifierKeys.Alt);
                this.xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                this.gvOtherReports.RowCellMenuCustomizations.Add(this.xButtonItem);

            }
            catch (Exception ex)
            {
                TradeTiger.Global.GeneralEvents.Reference("", (ex.Message + (" -- " + ex.StackTrace)));
            }
        }
    }
}
