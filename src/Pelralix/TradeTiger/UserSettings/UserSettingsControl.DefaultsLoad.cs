/*
 * Resets groups of user preferences on the shared static currentSettings object to fixed default
 * values and mirrors those values into the settings dialog's controls. Most default-button
 * handlers overwrite one group of fields and then call the matching Load method, which copies the
 * fields into checkboxes, text boxes, numeric editors, color pickers and grids. The Load methods
 * can also be called alone to show the current values without resetting them. The fields must be
 * written before the Load call, because every Load method reads currentSettings at the moment it
 * runs. The general and market-watch resets also reassign the preview grid's row style and refresh
 * its data after the fields change.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace Pelralix.TradeTiger.UserSettings
{
	public partial class UserSettingsControl : UserControl
	{
		/// <summary>
		/// Restores the general-tab defaults on currentSettings, rebinds the layout-columns grid to
		/// a fresh collection from CommonControllerFile, and reapplies the preview row style before
		/// LoadGeneralSettings copies the values into the controls. The layout-column collection is
		/// bound straight to the grid and is not stored on currentSettings here.
		/// </summary>
		private void btnGeneralDef_Click(object sender, RoutedEventArgs e)
		{
			// Clearing the default layout name together with its flag leaves no default layout
			// selected, so the text box is empty and the checkbox unchecked after the reload.
			UserSettingsControl.currentSettings.DefaultLay = string.Empty;
			UserSettingsControl.currentSettings.IsDefaultLay = false;
			UserSettingsControl.currentSettings.IndicesOnTop = false;
			UserSettingsControl.currentSettings.HideRibbon = true;
			UserSettingsControl.currentSettings.ShowWhatsNew = 1;
			// Of these three display limits, only DOCFItm2Dip and TickQryItm2Disp have text boxes
			// that LoadGeneralSettings fills; ActnWtchItm2Dip is reset but not shown.
			UserSettingsControl.currentSettings.ActnWtchItm2Dip = 200;
			UserSettingsControl.currentSettings.DOCFItm2Dip = 5000;
			UserSettingsControl.currentSettings.TickQryItm2Disp = 200;
			UserSettingsControl.currentSettings.ShowTaskBar = false;
			UserSettingsControl.currentSettings.ShowMenuInMW = false;
			UserSettingsControl.currentSettings.IsHeatMapSpecific = false;
			UserSettingsControl.currentSettings.HeatMapUpdationInterval = 5;
			UserSettingsControl.currentSettings.ShowDisclaimer = true;
			// LoadGeneralSettings divides this value by 60 for display, so the default of 14400
			// appears as 240 in txtRepTime.
			UserSettingsControl.currentSettings.InactiveMinites = 14400;
			UserSettingsControl.currentSettings.IsInactiveMinitesDef = false;
			UserSettingsControl.currentSettings.ShowChart = true;
			UserSettingsControl.currentSettings.ShowBest5Bid = true;
			UserSettingsControl.currentSettings.GridHorzLines = false;
			UserSettingsControl.currentSettings.IsDefaultLay = false;
			UserSettingsControl.currentSettings.optionChainRange = 20m;
			UserSettingsControl.currentSettings.IsNewOptionChainLayout = true;
			UserSettingsControl.currentSettings.isRptActive = true;
			UserSettingsControl.currentSettings.OptimisedConfirmationInSecs = 1;
			// The default depends on the logged-in user: it is on only when UserInfo.UserId equals
			// Constants.User.Broker, and off for every other user.
			UserSettingsControl.currentSettings.IsOptimisedConfirmation = (UserInfo.UserId == Constants.User.Broker) ? true : false;
			UserSettingsControl.currentSettings.IsMsgScrollToEnd = false;
			UserSettingsControl.currentSettings.ShowIndicatorInMW = false;
			UserSettingsControl.currentSettings.ShowSeparateReportsWnd = false;
			UserSettingsControl.currentSettings.DoNotShowMsgOrderConfirmation = false;
			// The default depends on the user type: it is on for Constants.UserType.Dealer and off
			// for every other type.
			UserSettingsControl.currentSettings.IsPrintOnBottomMsgBoard = (Constants.CurrentUserType == Constants.UserType.Dealer) ? true : false;
			UserSettingsControl.currentSettings.IsShowDerExpiryType = false;
			this.gcLayoutColumns.ItemsSource = CommonControllerFile.Instance.GetLayoutColumnCollection();
			UserSettingsControl.currentSettings.TextFont = new System.Drawing.Font("Verdana", 11f, System.Drawing.FontStyle.Regular);
			// The row style is reassigned and the preview grid refreshed only after all the fields
			// above have been written, and before the controls are reloaded.
			this.gridView.RowStyle = GetGridRowStyle();
			this.gcMarketWatch.RefreshData();
			this.LoadGeneralSettings();
		}

		/// <summary>
		/// Copies the general-tab fields from currentSettings into their controls without changing
		/// any setting. IsTradeConfirmWindowActive is shown here but is not reset by
		/// btnGeneralDef_Click, so it keeps whatever value it had.
		/// </summary>
		private void LoadGeneralSettings()
		{
			// Integer division drops any remainder: 14400 gives 240, and 14459 also gives 240.
			int num = UserSettingsControl.currentSettings.InactiveMinites / 60;
			this.txtRepTime.Text = num.ToString();
			this.txtQryTickInterval.Text = UserSettingsControl.currentSettings.TickQryItm2Disp.ToString();
			this.txtGridLimit.Text = UserSettingsControl.currentSettings.DOCFItm2Dip.ToString();
			this.chkActiveRep.IsChecked = UserSettingsControl.currentSettings.isRptActive;
			this.chkEnableConfWnd.IsChecked = UserSettingsControl.currentSettings.IsTradeConfirmWindowActive;
			this.chkIndicesOnTop.IsChecked = UserSettingsControl.currentSettings.IndicesOnTop;
			this.chkhideribbon.IsChecked = UserSettingsControl.currentSettings.HideRibbon;
			// ShowWhatsNew is an int; Convert.ToBoolean on the boxed int is true for any nonzero
			// value, so 1 checks the box and 0 clears it.
			this.setwhatsnew.IsChecked = Convert.ToBoolean((object)UserSettingsControl.currentSettings.ShowWhatsNew);
			this.chkShowChart.IsChecked = UserSettingsControl.currentSettings.ShowChart;
			this.chkBest5Bid.IsChecked = UserSettingsControl.currentSettings.ShowBest5Bid;
			this.chkShowDisclaimer.IsChecked = UserSettingsControl.currentSettings.ShowDisclaimer;
			this.chkIsDefaultLay.IsChecked = UserSettingsControl.currentSettings.IsDefaultLay;
			this.txtDefaultLay.Text = UserSettingsControl.currentSettings.DefaultLay;
			this.chkShowMenuinMW.IsChecked = UserSettingsControl.currentSettings.ShowMenuInMW;
			this.chkShowTaskBar.IsChecked = UserSettingsControl.currentSettings.ShowTaskBar;
			this.cbGridHorzLines.IsChecked = UserSettingsControl.currentSettings.GridHorzLines;
			this.penOptionChainPrice.Value = UserSettingsControl.currentSettings.optionChainRange;
			// One flag drives two opposing checkboxes, so exactly one of the new and classic
			// option-chain choices is checked.
			this.chkNewOptionChain.IsChecked = UserSettingsControl.currentSettings.IsNewOptionChainLayout;
			this.chkClassicOptionChain.IsChecked = !UserSettingsControl.currentSettings.IsNewOptionChainLayout;
			this.chkOptimisedConfirm.IsChecked = UserSettingsControl.currentSettings.IsOptimisedConfirmation;
			this.chkMsgScrollToEnd.IsChecked = UserSettingsControl.currentSettings.IsMsgScrollToEnd;
			this.numOrderConfirmationTime.Value = UserSettingsControl.currentSettings.OptimisedConfirmationInSecs;
			this.chkShowIndicatorsMW.IsChecked = UserSettingsControl.currentSettings.ShowIndicatorInMW;
			this.chkShowSepWindowForRepMW.IsChecked = UserSettingsControl.currentSettings.ShowSeparateReportsWnd;
			this.chkShowConfOrderMsgColor.IsChecked = UserSettingsControl.currentSettings.DoNotShowMsgOrderConfirmation;
			this.chkPrintOnBottomMsgBoard.IsChecked = UserSettingsControl.currentSettings.IsPrintOnBottomMsgBoard;
			// As with the option-chain pair, a single flag sets two opposing checkboxes: "normal"
			// is checked when IsShowDerExpiryType is false, and "standard" when it is true.
			this.chkNormalAsTradingSymbol.IsChecked = !UserSettingsControl.currentSettings.IsShowDerExpiryType;
			this.chkStandardAsTradingSymbol.IsChecked = UserSettingsControl.currentSettings.IsShowDerExpiryType;
		}

		/// <summary>
		/// Copies the order-tab fields into their checkboxes and then writes a log line with two of
		/// the resulting states.
		/// </summary>
		private void LoadOrderSettings()
		{
			this.chkShowDelPosWndCB.IsChecked = UserSettingsControl.currentSettings.ShowAllTrades;
			this.chkCustId.IsChecked = UserSettingsControl.currentSettings.CustID;
			this.chkS2kID.IsChecked = UserSettingsControl.currentSettings.S2kID;
			this.chk_IsAdvOdr.IsChecked = UserSettingsControl.currentSettings.IsAdvanceOrderEnabled;
			this.chk_IsPreOrder.IsChecked = UserSettingsControl.currentSettings.IsPreOrderEnabled;
			this.chk_IsadminOrder.IsChecked = UserSettingsControl.currentSettings.IsAdminOrderEnabled;
			// These two settings are nullable; a null value is shown as checked through the ??
			// true fallback.
			this.ch_ShowFOTurnOverPosSummary.IsChecked = UserSettingsControl.currentSettings.ShowFOTurnOverSummary ?? true;
			this.ch_IsDynamicCashOrdRptorPB.IsChecked = UserSettingsControl.currentSettings.IsDynCashRptEnablePB ?? true;
			// The log reads the values back from the checkboxes just assigned, so it records what
			// the dialog shows, including the true fallback for a null setting.
			GeneralEvents.Reference.PublishMessageLog(null, "Dynamic cash report on PB: " + this.ch_IsDynamicCashOrdRptorPB.IsChecked.ToString() + ", advance order: " + this.chk_IsAdvOdr.IsChecked.ToString());
		}

		/// <summary>
		/// Restores the market-watch defaults: a fresh column collection, the base grid colors, a
		/// fixed font and the seven pivot colors. It then removes two columns, rebinds the grids,
		/// reloads the column edit templates and updates the preview and color pickers in place
		/// instead of calling a separate Load method.
		/// </summary>
		private void btnMktDefault_Click(object sender, RoutedEventArgs e)
		{
			UserSettingsControl.currentSettings.MktColumnCollection = CommonControllerFile.Instance.GetMkWatchColCollection();
			UserSettingsControl.currentSettings.BackgroundColor = Color.Black;
			UserSettingsControl.currentSettings.TextColor = Color.White;
			UserSettingsControl.currentSettings.UPColor = Color.Green;
			UserSettingsControl.currentSettings.DownColor = Color.Red;
			UserSettingsControl.currentSettings.TextFont = new System.Drawing.Font("Verdana", 11f, System.Drawing.FontStyle.Regular);
			UserSettingsControl.currentSettings.PivotResistance3Color = Color.DarkViolet;
			UserSettingsControl.currentSettings.PivotResistance2Color = Color.Fuchsia;
			UserSettingsControl.currentSettings.PivotResistance1Color = Color.Green;
			UserSettingsControl.currentSettings.PivotColor = Color.ForestGreen;
			UserSettingsControl.currentSettings.PivotSupport1Color = Color.DarkGoldenrod;
			UserSettingsControl.currentSettings.PivotSupport2Color = Color.Brown;
			UserSettingsControl.currentSettings.PivotSupport3Color = Color.Red;
			// The picker names are not in level order: resistance 3, 2 and 1 go to set1, set2 and
			// set3, the pivot to set5, support 1 to set8, support 2 to set7 and support 3 to set6.
			this.set1.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.PivotResistance3Color);
			this.set2.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.PivotResistance2Color);
			this.set3.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.PivotResistance1Color);
			this.set5.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.PivotColor);
			this.set8.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.PivotSupport1Color);
			this.set7.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.PivotSupport2Color);
			this.set6.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.PivotSupport3Color);
			// After the loop, num holds the index of the first column whose FieldName is
			// "RecentClose", or Count if no column matches. Removal happens after the loop because
			// changing the list during foreach would throw. For example, with [Symbol, LTP,
			// RecentClose], num is 2 and RecentClose is removed.
			int num = 0;
			foreach (MktWatchColumn column in UserSettingsControl.currentSettings.MktColumnCollection)
			{
				if (column.FieldName == "RecentClose")
				{
					break;
				}
				num++;
			}
			// num < Count skips the not-found case, where num equals Count. num > 0 means a match
			// at index 0 is left in place.
			if (num > 0 && num < UserSettingsControl.currentSettings.MktColumnCollection.Count)
			{
				UserSettingsControl.currentSettings.MktColumnCollection.RemoveAt(num);
			}
			// The same search runs again for "Turnover" on the list that has already lost
			// RecentClose, so num is counted against the shortened list.
			num = 0;
			foreach (MktWatchColumn column in UserSettingsControl.currentSettings.MktColumnCollection)
			{
				if (column.FieldName == "Turnover")
				{
					break;
				}
				num++;
			}
			if (num > 0 && num < UserSettingsControl.currentSettings.MktColumnCollection.Count)
			{
				UserSettingsControl.currentSettings.MktColumnCollection.RemoveAt(num);
			}
			// Setting ItemsSource to null first makes the grid rebind even when the same list
			// instance is assigned again, since assigning an identical value to a dependency
			// property raises no change. An empty collection leaves the grid bound to its previous
			// source.
			if (UserSettingsControl.currentSettings.MktColumnCollection.Count > 0)
			{
				this.gcMktColumns.ItemsSource = null;
				this.gcMktColumns.ItemsSource = UserSettingsControl.currentSettings.MktColumnCollection;
			}
			// The control-color collection is not reset by this handler; the existing list is only
			// rebound and its first row selected, and only when it has at least one entry.
			if (UserSettingsControl.currentSettings.ControlColorCollection.Count > 0)
			{
				this.clGr.ItemsSource = null;
				this.clGr.ItemsSource = UserSettingsControl.currentSettings.ControlColorCollection;
				this.clGr.SelectedIndex = 0;
			}
			// Copies the reset up and down colors into UICommon's static fields, where code
			// outside this control can read them.
			UICommon.UpColor = UserSettingsControl.currentSettings.UPColor;
			UICommon.DownColor = UserSettingsControl.currentSettings.DownColor;
			this.gridView.RowStyle = GetGridRowStyle();
			this.gcMarketWatch.RefreshData();
			// The chained assignment clears all six edit templates to null before each is looked
			// up again, so each assignment registers as a change even if the same template
			// instance comes back. TryFindResource returns null for a missing key, and the as cast
			// returns null for a resource that is not a ControlTemplate. Either way, that column
			// is left with no edit template.
			this.g_RecentClose.EditTemplate = this.g_perChange.EditTemplate = this.g_LTQ.EditTemplate = this.g_LTP.EditTemplate = this.g_TotalQty.EditTemplate = this.g_seq.EditTemplate = null;
			this.g_RecentClose.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktRecentClose") as ControlTemplate);
			this.g_perChange.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktperChange") as ControlTemplate);
			this.g_LTQ.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktLTQ") as ControlTemplate);
			this.g_LTP.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktLTP") as ControlTemplate);
			this.g_TotalQty.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktTotQty") as ControlTemplate);
			this.g_seq.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktseq") as ControlTemplate);
			this.RefreshMarketWatchPreview();
			// The four pickers are set last, from the colors already written to currentSettings,
			// converted from System.Drawing to WPF colors by ToMediaColor.
			this.prBackground.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.BackgroundColor);
			this.prText.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.TextColor);
			this.prDown.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.DownColor);
			this.prUp.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.UPColor);
		}

		/// <summary>
		/// Rebinds the market-watch column grid and reloads the same six edit templates as
		/// btnMktDefault_Click, without changing any setting or color picker. It finishes with a
		/// layout refresh instead of the preview refresh that the reset handler uses.
		/// </summary>
		private void LoadMarketWatchColumns()
		{
			if (UserSettingsControl.currentSettings.MktColumnCollection.Count > 0)
			{
				this.gcMktColumns.ItemsSource = null;
				this.gcMktColumns.ItemsSource = UserSettingsControl.currentSettings.MktColumnCollection;
			}
			this.g_RecentClose.EditTemplate = this.g_perChange.EditTemplate = this.g_LTQ.EditTemplate = this.g_LTP.EditTemplate = this.g_TotalQty.EditTemplate = this.g_seq.EditTemplate = null;
			this.g_RecentClose.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktRecentClose") as ControlTemplate);
			this.g_perChange.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktperChange") as ControlTemplate);
			this.g_LTQ.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktLTQ") as ControlTemplate);
			this.g_LTP.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktLTP") as ControlTemplate);
			this.g_TotalQty.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktTotQty") as ControlTemplate);
			this.g_seq.EditTemplate = (this.gcMarketWatch.TryFindResource("tempmktseq") as ControlTemplate);
			// The returned style is assigned to gridView.RowStyle.
			this.gridView.RowStyle = GetGridRowStyle();
			this.gcMarketWatch.RefreshData();
			this.RefreshMarketWatchLayout();
		}

		/// <summary>
		/// Restores the fund-category colors: a fresh ControlColorCollection and seventeen named
		/// color fields. The three-argument Color.FromArgb calls produce fully opaque colors.
		/// LoadControlColors rebinds only the collection; none of the seventeen fields is pushed
		/// into a control here.
		/// </summary>
		private void layColDefault_Click(object sender, RoutedEventArgs e)
		{
			UserSettingsControl.currentSettings.ControlColorCollection = CommonControllerFile.Instance.GetControlsColorCollection();
			UserSettingsControl.currentSettings.OpenEnded = Color.LightSkyBlue;
			UserSettingsControl.currentSettings.CloseEnded = Color.LightSalmon;
			UserSettingsControl.currentSettings.Growth = Color.FromArgb(192, 192, 255);
			UserSettingsControl.currentSettings.IncomeDividend = Color.FromArgb(192, 192, 0);
			UserSettingsControl.currentSettings.Debt = Color.FromArgb(255, 128, 0);
			UserSettingsControl.currentSettings.Equity = Color.Yellow;
			UserSettingsControl.currentSettings.EquityDebt = Color.White;
			UserSettingsControl.currentSettings.Gilt = Color.FromArgb(128, 128, 255);
			UserSettingsControl.currentSettings.FundofFunds = Color.Khaki;
			UserSettingsControl.currentSettings.MoneyMarket = Color.FromArgb(128, 64, 64);
			UserSettingsControl.currentSettings.FMP = Color.FromArgb(255, 255, 192);
			UserSettingsControl.currentSettings.Taxplanning = Color.FromArgb(0, 192, 0);
			UserSettingsControl.currentSettings.ShortTerm = Color.FromArgb(255, 224, 192);
			UserSettingsControl.currentSettings.Diversified = Color.Cyan;
			UserSettingsControl.currentSettings.Sector = Color.FromArgb(255, 192, 128);
			UserSettingsControl.currentSettings.MIP = Color.Magenta;
			UserSettingsControl.currentSettings.Index = Color.Pink;
			this.LoadControlColors();
		}

		/// <summary>
		/// Rebinds the color grid to currentSettings.ControlColorCollection and selects its first
		/// row. An empty collection leaves the grid and its selection as they were, which also
		/// keeps SelectedIndex = 0 from being applied to an empty list.
		/// </summary>
		private void LoadControlColors()
		{
			if (UserSettingsControl.currentSettings.ControlColorCollection.Count > 0)
			{
				this.clGr.ItemsSource = null;
				this.clGr.ItemsSource = UserSettingsControl.currentSettings.ControlColorCollection;
				this.clGr.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Clears the three order hotkeys to empty strings, sets every cash quantity and derivative
		/// lot to 1, and replaces the shortcut list with a fresh one from CommonControllerFile
		/// before reloading the shortcut tab.
		/// </summary>
		private void btnDefaultShorCuts_Click(object sender, RoutedEventArgs e)
		{
			UserSettingsControl.currentSettings.OrderKey1 = "";
			UserSettingsControl.currentSettings.OrderKey2 = "";
			UserSettingsControl.currentSettings.OrderKey3 = "";
			UserSettingsControl.currentSettings.OrderCashQty1 = 1;
			UserSettingsControl.currentSettings.OrderCashQty2 = 1;
			UserSettingsControl.currentSettings.OrderCashQty3 = 1;
			UserSettingsControl.currentSettings.OrderDerLot1 = 1;
			UserSettingsControl.currentSettings.OrderDerLot2 = 1;
			UserSettingsControl.currentSettings.OrderDerLot3 = 1;
			UserSettingsControl.currentSettings.ShortCutsColleciton = CommonControllerFile.Instance.GetShortCutsCollection();
			this.LoadShortCuts();
		}

		/// <summary>
		/// Loads the shortcut grid and the three order-key rows from currentSettings, and records
		/// which shortcut is being edited.
		/// </summary>
		private void LoadShortCuts()
		{
			List<ShortCuts> shortCutsColleciton = UserSettingsControl.currentSettings.ShortCutsColleciton;
			// editingShortCut is chosen before the empty-list check. It becomes the first shortcut
			// that passes IsEditableShortCut, or the default value when none passes or the list is
			// empty.
			this.editingShortCut = shortCutsColleciton.FirstOrDefault(UserSettingsControl.IsEditableShortCut);
			// As with the other grids, the null-then-list reassignment forces a rebind. An empty
			// list skips both the rebind and RefreshShortCutsGrid, but the key and quantity fields
			// below are still filled.
			if (UserSettingsControl.currentSettings.ShortCutsColleciton.Count > 0)
			{
				this.gc.ItemsSource = null;
				this.gc.ItemsSource = UserSettingsControl.currentSettings.ShortCutsColleciton;
				this.RefreshShortCutsGrid();
			}
			this.cmbOrderKey1.Text = UserSettingsControl.currentSettings.OrderKey1;
			this.cmbOrderKey2.Text = UserSettingsControl.currentSettings.OrderKey2;
			this.cmbOrderKey3.Text = UserSettingsControl.currentSettings.OrderKey3;
			this.txtCashQty1.Text = UserSettingsControl.currentSettings.OrderCashQty1.ToString();
			this.txtCashQty2.Text = UserSettingsControl.currentSettings.OrderCashQty2.ToString();
			this.txtCashQty3.Text = UserSettingsControl.currentSettings.OrderCashQty3.ToString();
			this.txtDerLot1.Text = UserSettingsControl.currentSettings.OrderDerLot1.ToString();
			this.txtDerLot2.Text = UserSettingsControl.currentSettings.OrderDerLot2.ToString();
			this.txtDerLot3.Text = UserSettingsControl.currentSettings.OrderDerLot3.ToString();
		}

		/// <summary>
		/// Turns off every research-call and watch subscription flag and turns on the research
		/// alert, research and beep flags. It also sets the alert duration, opacity and highlight
		/// duration before LoadResearchSettings recomputes the group "all" checkboxes.
		/// CallAlphaDelivery is not reset here, but it is still shown by LoadResearchSettings.
		/// </summary>
		private void btnResDefault_Click(object sender, RoutedEventArgs e)
		{
			UserSettingsControl.currentSettings.ResAlertDuration = 40;
			UserSettingsControl.currentSettings.ResAlertOpacity = 1.0;
			UserSettingsControl.currentSettings.ResHighlightDuration = 10;
			UserSettingsControl.currentSettings.CallBTST = false;
			UserSettingsControl.currentSettings.CallDerivativeCall = false;
			UserSettingsControl.currentSettings.CallIntraday = false;
			UserSettingsControl.currentSettings.CallMID = false;
			UserSettingsControl.currentSettings.CallMomentum = false;
			UserSettingsControl.currentSettings.CallPositional = false;
			UserSettingsControl.currentSettings.CallSmartTrade = false;
			UserSettingsControl.currentSettings.CallSmartTrade250 = false;
			UserSettingsControl.currentSettings.CallSmartTrade500 = false;
			UserSettingsControl.currentSettings.CallSmartTradeMega = false;
			UserSettingsControl.currentSettings.DerWatDerIdea = false;
			UserSettingsControl.currentSettings.DerWatPairTrade = false;
			UserSettingsControl.currentSettings.DerWatDerIdeaLinear = false;
			UserSettingsControl.currentSettings.CommInterCommSpread = false;
			UserSettingsControl.currentSettings.CommIntraday = false;
			UserSettingsControl.currentSettings.CommMomentum = false;
			UserSettingsControl.currentSettings.CommDTC = false;
			UserSettingsControl.currentSettings.CommPositional = false;
			UserSettingsControl.currentSettings.CurrPositional = false;
			UserSettingsControl.currentSettings.CurrDirectional = false;
			UserSettingsControl.currentSettings.CurrSpecialResearch = false;
			UserSettingsControl.currentSettings.CurrCrossCurrency = false;
			UserSettingsControl.currentSettings.CurrOptions = false;
			UserSettingsControl.currentSettings.CurrOptionsStrategy = false;
			UserSettingsControl.currentSettings.CurrSmartChart = false;
			UserSettingsControl.currentSettings.CurrIntraday = false;
			UserSettingsControl.currentSettings.CurrMomentum = false;
			UserSettingsControl.currentSettings.MWScrip = false;
			UserSettingsControl.currentSettings.ReportScrip = false;
			UserSettingsControl.currentSettings.DisableAllPopUp = false;
			UserSettingsControl.currentSettings.ShowResearchAlert = true;
			UserSettingsControl.currentSettings.EnableResearch = true;
			UserSettingsControl.currentSettings.BeepOnResAlert = true;
			UserSettingsControl.currentSettings.CallPremiumTechnicalView = false;
			this.LoadResearchSettings();
		}

		/// <summary>
		/// Copies the research flags into their checkboxes and then derives four group "all"
		/// checkboxes and the master disable box from those checkboxes. The derivation must come
		/// after the individual assignments because it reads the controls, not currentSettings.
		/// </summary>
		private void LoadResearchSettings()
		{
			this.txtResAlertOpacity.Value = Convert.ToDouble(UserSettingsControl.currentSettings.ResAlertOpacity);
			this.txtResAlertDuration.Value = Convert.ToDouble(UserSettingsControl.currentSettings.ResAlertDuration);
			this.chkMarketInsight.IsChecked = UserSettingsControl.currentSettings.CallMID;
			this.chkSmartTrade.IsChecked = UserSettingsControl.currentSettings.CallSmartTrade;
			this.chkBTST.IsChecked = UserSettingsControl.currentSettings.CallBTST;
			this.chkMomentum.IsChecked = UserSettingsControl.currentSettings.CallMomentum;
			this.chkPositional.IsChecked = UserSettingsControl.currentSettings.CallPositional;
			this.chkAlphaDelivery.IsChecked = UserSettingsControl.currentSettings.CallAlphaDelivery;
			this.chkDerivativeCall.IsChecked = UserSettingsControl.currentSettings.CallDerivativeCall;
			this.chkSmartTrade250.IsChecked = UserSettingsControl.currentSettings.CallSmartTrade250;
			this.chkSmartTrade500.IsChecked = UserSettingsControl.currentSettings.CallSmartTrade500;
			this.chkSmartTradeMega.IsChecked = UserSettingsControl.currentSettings.CallSmartTradeMega;
			this.chkIntradayFuture.IsChecked = UserSettingsControl.currentSettings.CallIntraday;
			this.chkDerIdea.IsChecked = UserSettingsControl.currentSettings.DerWatDerIdea;
			this.chkDerIdeaLinear.IsChecked = UserSettingsControl.currentSettings.DerWatDerIdeaLinear;
			this.chkPairTrade.IsChecked = UserSettingsControl.currentSettings.DerWatPairTrade;
			this.chkInterComm.IsChecked = UserSettingsControl.currentSettings.CommInterCommSpread;
			this.chkIntradayComm.IsChecked = UserSettingsControl.currentSettings.CommIntraday;
			this.chkMomtmComm.IsChecked = UserSettingsControl.currentSettings.CommMomentum;
			this.chkCommDTC.IsChecked = UserSettingsControl.currentSettings.CommDTC;
			this.chkPosiCom.IsChecked = UserSettingsControl.currentSettings.CommPositional;
			this.chkMWCompare.IsChecked = UserSettingsControl.currentSettings.MWScrip;
			this.chkReportCompare.IsChecked = UserSettingsControl.currentSettings.ReportScrip;
			this.chkCurrPosi.IsChecked = UserSettingsControl.currentSettings.CurrPositional;
			this.chkCurrDir.IsChecked = UserSettingsControl.currentSettings.CurrDirectional;
			this.chkCurrSpecialResearch.IsChecked = UserSettingsControl.currentSettings.CurrSpecialResearch;
			this.chkCurrCross.IsChecked = UserSettingsControl.currentSettings.CurrCrossCurrency;
			this.chkCurrOption.IsChecked = UserSettingsControl.currentSettings.CurrOptions;
			this.chkCurrStrategy.IsChecked = UserSettingsControl.currentSettings.CurrOptionsStrategy;
			this.chkCurrTechnical.IsChecked = UserSettingsControl.currentSettings.CurrSmartChart;
			this.chkCurrIntraday.IsChecked = UserSettingsControl.currentSettings.CurrIntraday;
			this.chkCurrMomentum.IsChecked = UserSettingsControl.currentSettings.CurrMomentum;
			this.chkPremiumTechView.IsChecked = UserSettingsControl.currentSettings.CallPremiumTechnicalView;
			this.chkDisableAllr.IsChecked = UserSettingsControl.currentSettings.DisableAllPopUp;
			this.chkDisableResearch.IsChecked = UserSettingsControl.currentSettings.ShowResearchAlert;
			this.chkEnbResearch.IsChecked = UserSettingsControl.currentSettings.EnableResearch;
			this.chkBeepOnResearch.IsChecked = UserSettingsControl.currentSettings.BeepOnResAlert;
			// flag ends true only if every CheckBox among the SmartTrade panel's children is
			// checked. The loop stops at the first unchecked one, and children that are not
			// checkboxes are skipped. A panel with no checkboxes yields true. IsChecked.Value
			// throws if a checkbox holds the indeterminate null state.
			bool flag = true;
			foreach (object child in this.SmartTrade.Children)
			{
				CheckBox checkBox = child as CheckBox;
				if (checkBox != null)
				{
					flag = checkBox.IsChecked.Value;
					if (!flag)
					{
						break;
					}
				}
			}
			this.chkSmartTradeAll.IsChecked = flag;
			// The same all-checked test is repeated for the derivative, commodity and currency
			// panels, with flag reset to true before each.
			flag = true;
			foreach (object child in this.DerWatches.Children)
			{
				CheckBox checkBox2 = child as CheckBox;
				if (checkBox2 != null)
				{
					flag = checkBox2.IsChecked.Value;
					if (!flag)
					{
						break;
					}
				}
			}
			this.chkDerWatchAll.IsChecked = flag;
			flag = true;
			foreach (object child in this.CommWatches.Children)
			{
				CheckBox checkBox3 = child as CheckBox;
				if (checkBox3 != null)
				{
					flag = checkBox3.IsChecked.Value;
					if (!flag)
					{
						break;
					}
				}
			}
			this.chkCommodoityWatchAll.IsChecked = flag;
			flag = true;
			foreach (object child in this.CurrWatches.Children)
			{
				CheckBox checkBox4 = child as CheckBox;
				if (checkBox4 != null)
				{
					flag = checkBox4.IsChecked.Value;
					if (!flag)
					{
						break;
					}
				}
			}
			this.chkCurrWatchAll.IsChecked = flag;
			// The master box is checked only when all four group boxes and both compare boxes are
			// checked. This overrides the DisableAllPopUp value assigned to chkDisableAllr earlier
			// in this method, and the tooltip is set to match the resulting state.
			if (this.chkSmartTradeAll.IsChecked.Value
				&& this.chkDerWatchAll.IsChecked.Value
				&& this.chkCommodoityWatchAll.IsChecked.Value
				&& this.chkMWCompare.IsChecked.Value
				&& this.chkReportCompare.IsChecked.Value
				&& this.chkCurrWatchAll.IsChecked.Value)
			{
				this.chkDisableAllr.IsChecked = true;
				this.chkDisableAllr.ToolTip = "Enable all alerts";
			}
			else
			{
				this.chkDisableAllr.IsChecked = false;
				this.chkDisableAllr.ToolTip = "Disable all alerts";
			}
			// Clears the shared Constants.IsResearchPreviousState flag every time the research tab
			// is loaded, whether from a reset or a plain load.
			Constants.IsResearchPreviousState = false;
		}

		/// <summary>
		/// Restores the alert duration, opacity and beep defaults and clears two pop-up disable
		/// flags. isDisabledTradeHunterPopUp is not reset but is still shown by LoadIgniteSettings.
		/// </summary>
		private void btnIgnite_Click(object sender, RoutedEventArgs e)
		{
			UserSettingsControl.currentSettings.IgAlertDuration = 40;
			UserSettingsControl.currentSettings.IgAlertOpacity = 1.0;
			UserSettingsControl.currentSettings.IsBeepOnIgAlert = true;
			UserSettingsControl.currentSettings.isDisabledAllPopUp = false;
			UserSettingsControl.currentSettings.isDisabledXltPopUp = false;
			this.LoadIgniteSettings();
		}

		private void LoadIgniteSettings()
		{
			this.numIgAlertDuration.Value = UserSettingsControl.currentSettings.IgAlertDuration;
			this.numIgAlertOpacity.Value = UserSettingsControl.currentSettings.IgAlertOpacity;
			this.chkIsBeepOnIgAlert.IsChecked = UserSettingsControl.currentSettings.IsBeepOnIgAlert;
			this.chkDisableAllIgnite.IsChecked = UserSettingsControl.currentSettings.isDisabledAllPopUp;
			this.chkDisableXLTWindow.IsChecked = UserSettingsControl.currentSettings.isDisabledXltPopUp;
			this.chkDODisableTHandler.IsChecked = UserSettingsControl.currentSettings.isDisabledTradeHunterPopUp;
			this.numIgAlertDuration.Value = Convert.ToDouble(UserSettingsControl.currentSettings.IgAlertDuration);
			this.numIgAlertOpacity.Value = Convert.ToDouble(UserSettingsControl.currentSettings.IgAlertOpacity);
		}

		/// <summary>
		/// Restores the dynamic-report defaults: up and down colors with matching WPF brushes,
		/// fonts, report row colors, the dynamic item list, and the per-segment limit, Ops, MTM and
		/// BPL flags. Only the two dynamic color pickers are updated directly here; the handler
		/// then calls Initialize instead of a group-specific Load method.
		/// </summary>
		private void btnDynamicRepDefault_Click(object sender, RoutedEventArgs e)
		{
			// The four-argument FromArgb gives an opaque pure green (alpha 255, green 255). The
			// brush on the next line is built channel by channel from this same color, so the two
			// stay identical.
			UserSettingsControl.currentSettings.DynamicUpColor = Color.FromArgb(255, 0, 255, 0);
			UserSettingsControl.currentSettings.DynamicUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(UserSettingsControl.currentSettings.DynamicUpColor.A, UserSettingsControl.currentSettings.DynamicUpColor.R, UserSettingsControl.currentSettings.DynamicUpColor.G, UserSettingsControl.currentSettings.DynamicUpColor.B));
			UserSettingsControl.currentSettings.DynamicDownColor = Color.Red;
			UserSettingsControl.currentSettings.DynamicDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(UserSettingsControl.currentSettings.DynamicDownColor.A, UserSettingsControl.currentSettings.DynamicDownColor.R, UserSettingsControl.currentSettings.DynamicDownColor.G, UserSettingsControl.currentSettings.DynamicDownColor.B));
			UserSettingsControl.currentSettings.DynamicTextFont = new System.Drawing.Font("Verdana", 11f, System.Drawing.FontStyle.Regular);
			UserSettingsControl.currentSettings.ReportMainColor1 = Color.Red;
			UserSettingsControl.currentSettings.ReportMainColor2 = Color.White;
			UserSettingsControl.currentSettings.ReportSubColor1 = Color.LightGray;
			UserSettingsControl.currentSettings.ReportSubColor2 = Color.Gainsboro;
			// GetDynamicItems is called on the CommonControllerFile type itself, unlike the other
			// collection defaults, which go through CommonControllerFile.Instance.
			UserSettingsControl.currentSettings.dynamicItems = CommonControllerFile.GetDynamicItems();
			UserSettingsControl.currentSettings.DynamicRep = true;
			UserSettingsControl.currentSettings.CashLmt = true;
			UserSettingsControl.currentSettings.CommLmt = true;
			UserSettingsControl.currentSettings.CurrLmt = true;
			UserSettingsControl.currentSettings.CashOps = false;
			UserSettingsControl.currentSettings.FnoOps = false;
			UserSettingsControl.currentSettings.CommOps = false;
			UserSettingsControl.currentSettings.CurrOps = false;
			UserSettingsControl.currentSettings.CashMtm = true;
			UserSettingsControl.currentSettings.FnoMtm = true;
			UserSettingsControl.currentSettings.CommMtm = true;
			UserSettingsControl.currentSettings.CurrMtm = true;
			UserSettingsControl.currentSettings.CashBPl = true;
			UserSettingsControl.currentSettings.FnoBpl = true;
			UserSettingsControl.currentSettings.CommBpl = true;
			UserSettingsControl.currentSettings.CurrBpl = true;
			UserSettingsControl.currentSettings.UPDynaColor = Color.Green;
			UserSettingsControl.currentSettings.DownDynaColor = Color.Red;
			this.cpDynamicUpColor.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.DynamicUpColor);
			this.cpDynamicDownColor.SelectedColor = ToMediaColor(UserSettingsControl.currentSettings.DynamicDownColor);
			// TextDynFont is a separate field from DynamicTextFont set above, and it defaults to
			// 10 points rather than 11.
			UserSettingsControl.currentSettings.TextDynFont = new System.Drawing.Font("Verdana", 10f);
			this.Initialize();
		}
	}
}
