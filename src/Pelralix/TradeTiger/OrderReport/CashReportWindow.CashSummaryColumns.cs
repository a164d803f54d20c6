/*
 * Sets up the columns of the cash summary grid. It acts only when the grid already has columns and
 * one of them is ClientLogin. It can first reset the column order, visibility and widths, and then
 * it applies headers, locks editing and moving for the two leading columns, and gives four
 * brokerage and margin columns left-aligned text editors. The reset pass runs only when keepLayout
 * is false, so a caller can reapply headers and editors without overriding a layout the user has
 * arranged. Several columns take their visibility or header text from
 * CommonCriteriaOperator.IsExternalMarginAllowed, read each time the method runs. Any exception is
 * caught and logged through GeneralEvents.Reference, so a failure partway through leaves the
 * settings made up to that point in place.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.OrderReport
{
	public partial class CashReportWindow : UserControl, IComponentConnector
	{
		/// <summary>
		/// The grid must not be null; a null grid throws inside the try and is only logged.
		/// keepLayout defaults to false, so order, visibility and widths are reset on each call
		/// unless the caller asks to keep them.
		/// </summary>
		private void SetCashSummaryColumns(GridControl grid, bool keepLayout = false)
		{
			try
			{
				// An empty column collection means no columns have been generated yet, and the
				// method returns without changing anything.
				bool flag = grid.Columns.Count > 0;
				if (flag)
				{
					// ClientLogin acts as the marker that the summary's columns are present; when
					// the indexer returns null for it, no other column is touched.
					GridColumn gridColumn = grid.Columns["ClientLogin"];
					bool flag2 = gridColumn == null;
					if (!flag2)
					{
						// Skipping this block keeps the current order, visibility and widths,
						// while the headers and editors that follow are applied either way.
						bool flag3 = keepLayout;
						if (!flag3)
						{
							// VisibleIndex values start at 0 and follow the fixed sequence below:
							// ClientLogin first, ThirdLastOrderTime second, and so on. A column
							// read here without a null test must exist, because a null from the
							// indexer throws, stops the method at that point and sends the
							// exception to the log below.
							grid.Columns["ClientLogin"].VisibleIndex = 0;
							grid.Columns["ThirdLastOrderTime"].VisibleIndex = 1;
							grid.Columns["IntradayExposureAmount"].VisibleIndex = 2;
							grid.Columns["IntradayBuyBrokerage"].VisibleIndex = 3;
							grid.Columns["IntradaySellBrokerage"].VisibleIndex = 4;
							grid.Columns["IntradayBrokerage"].VisibleIndex = 5;
							grid.Columns["IntradayAvailableMargin"].VisibleIndex = 6;
							grid.Columns["IntradayStampDuty"].VisibleIndex = 7;
							grid.Columns["IntradayOtherTransactionCharges"].VisibleIndex = 8;
							// Columns tested for null before use may be absent from the bound
							// data. Only their VisibleIndex is set, so row order is not changed.
							if (grid.Columns["IntradayTotalMargin"] != null)
							{
								grid.Columns["IntradayTotalMargin"].VisibleIndex = 9;
							}
							// The indices from 10 onward are assigned whether or not
							// IntradayTotalMargin was present to take index 9.
							grid.Columns["IntradayTotalBrokerage"].VisibleIndex = 10;
							grid.Columns["IntradayMtm"].VisibleIndex = 11;
							grid.Columns["IntradayTotalLoss"].VisibleIndex = 12;
							grid.Columns["IntradayTotalProfit"].VisibleIndex = 13;
							grid.Columns["DefaultAmount"].VisibleIndex = 14;
							grid.Columns["HoldingValue"].VisibleIndex = 15;
							grid.Columns["FreeFunds"].VisibleIndex = 16;
							grid.Columns["OverallValue"].VisibleIndex = 17;
							grid.Columns["SettledBalance"].VisibleIndex = 18;
							grid.Columns["TotalValueSecurites"].VisibleIndex = 19;
							grid.Columns["TotalSharesSecurities"].VisibleIndex = 20;
							grid.Columns["SharesSecuitiesLimit"].VisibleIndex = 21;
							if (grid.Columns["AllowedInventorySecurities"] != null)
							{
								grid.Columns["AllowedInventorySecurities"].VisibleIndex = 22;
							}
							if (grid.Columns["UtilizedSharesValueSecuritites"] != null)
							{
								grid.Columns["UtilizedSharesValueSecuritites"].VisibleIndex = 23;
							}
							if (grid.Columns["UtilizedInventorySecuritites"] != null)
							{
								grid.Columns["UtilizedInventorySecuritites"].VisibleIndex = 24;
							}
							if (grid.Columns["TotalValueOptions"] != null)
							{
								grid.Columns["TotalValueOptions"].VisibleIndex = 25;
							}
							if (grid.Columns["SharesSecuitiesLimit"] != null)
							{
								grid.Columns["SharesSecuitiesLimit"].VisibleIndex = 26;
							}
							if (grid.Columns["SharesOptions"] != null)
							{
								grid.Columns["SharesOptions"].VisibleIndex = 27;
							}
							if (grid.Columns["UtilizedValueOptions"] != null)
							{
								grid.Columns["UtilizedValueOptions"].VisibleIndex = 28;
							}
							if (grid.Columns["UtilizedSharesOptions"] != null)
							{
								grid.Columns["UtilizedSharesOptions"].VisibleIndex = 29;
							}
							if (grid.Columns["CommodityTotalValue"] != null)
							{
								grid.Columns["CommodityTotalValue"].VisibleIndex = 30;
							}
							if (grid.Columns["UtilizedInventoryCommodity"] != null)
							{
								// UtilizedInventoryCommodity is only hidden here; this method
								// gives it no index, width or header.
								grid.Columns["UtilizedInventoryCommodity"].Visible = false;
							}
							// These columns are shown unconditionally, so a column the user had
							// hidden is shown again whenever the layout is reset.
							grid.Columns["ClientLogin"].Visible = true;
							grid.Columns["ThirdLastOrderTime"].Visible = true;
							grid.Columns["IntradayExposureAmount"].Visible = true;
							grid.Columns["IntradayBuyBrokerage"].Visible = true;
							grid.Columns["IntradaySellBrokerage"].Visible = true;
							grid.Columns["IntradayBrokerage"].Visible = true;
							grid.Columns["IntradayAvailableMargin"].Visible = true;
							grid.Columns["IntradayStampDuty"].Visible = true;
							grid.Columns["IntradayOtherTransactionCharges"].Visible = true;
							grid.Columns["IntradayTotalBrokerage"].Visible = true;
							grid.Columns["IntradayMtm"].Visible = true;
							grid.Columns["IntradayTotalLoss"].Visible = true;
							grid.Columns["IntradayTotalProfit"].Visible = true;
							grid.Columns["DefaultAmount"].Visible = true;
							grid.Columns["HoldingValue"].Visible = true;
							grid.Columns["FreeFunds"].Visible = true;
							grid.Columns["OverallValue"].Visible = true;
							grid.Columns["SettledBalance"].Visible = true;
							grid.Columns["TotalValueSecurites"].Visible = true;
							grid.Columns["TotalSharesSecurities"].Visible = true;
							grid.Columns["SharesSecuitiesLimit"].Visible = true;
							if (grid.Columns["UtilizedInventorySecuritites"] != null)
							{
								// The columns tied to external margin follow
								// CommonCriteriaOperator.IsExternalMarginAllowed as it stands at
								// call time, so a reset after that flag changes shows or hides
								// them to match it.
								grid.Columns["UtilizedInventorySecuritites"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							if (grid.Columns["UtilizedSharesValueSecuritites"] != null)
							{
								grid.Columns["UtilizedSharesValueSecuritites"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							if (grid.Columns["SharesOptions"] != null)
							{
								grid.Columns["SharesOptions"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							if (grid.Columns["AllowedInventorySecurities"] != null)
							{
								grid.Columns["AllowedInventorySecurities"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							if (grid.Columns["TotalValueOptions"] != null)
							{
								grid.Columns["TotalValueOptions"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							if (grid.Columns["UtilizedValueOptions"] != null)
							{
								grid.Columns["UtilizedValueOptions"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							if (grid.Columns["UtilizedSharesOptions"] != null)
							{
								grid.Columns["UtilizedSharesOptions"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							if (grid.Columns["CommodityTotalValue"] != null)
							{
								grid.Columns["CommodityTotalValue"].Visible = CommonCriteriaOperator.IsExternalMarginAllowed;
							}
							// BseFreeFunds and NseFreeFunds are read without a null test, so both
							// must exist. They are hidden in the reset layout but still get
							// headers below; the Visible test only skips writing false when the
							// value is already false.
							if (grid.Columns["BseFreeFunds"].Visible)
							{
								grid.Columns["BseFreeFunds"].Visible = false;
							}
							if (grid.Columns["NseFreeFunds"].Visible)
							{
								grid.Columns["NseFreeFunds"].Visible = false;
							}
							if (grid.Columns["SharesSecuitiesLimit"].Visible)
							{
								grid.Columns["SharesSecuitiesLimit"].Visible = false;
							}
							// IntradayTotalMargin is shown only when present, matching the null
							// tests used for its index and width.
							if (grid.Columns["IntradayTotalMargin"] != null)
							{
								grid.Columns["IntradayTotalMargin"].Visible = true;
							}
							// IntradayTotalLoss, IntradayTotalProfit and CommodityTotalValue are
							// given no width here, so they keep whatever width the grid already
							// had for them.
							grid.Columns["ClientLogin"].Width = 80d;
							grid.Columns["ThirdLastOrderTime"].Width = 120d;
							grid.Columns["IntradayExposureAmount"].Width = 140d;
							grid.Columns["IntradayBuyBrokerage"].Width = 80d;
							grid.Columns["IntradaySellBrokerage"].Width = 90d;
							grid.Columns["IntradayBrokerage"].Width = 80d;
							grid.Columns["IntradayAvailableMargin"].Width = 110d;
							grid.Columns["IntradayStampDuty"].Width = 90d;
							grid.Columns["IntradayOtherTransactionCharges"].Width = 90d;
							grid.Columns["IntradayTotalBrokerage"].Width = 90d;
							grid.Columns["IntradayMtm"].Width = 90d;
							grid.Columns["DefaultAmount"].Width = 110d;
							grid.Columns["HoldingValue"].Width = 90d;
							grid.Columns["FreeFunds"].Width = 120d;
							grid.Columns["OverallValue"].Width = 80d;
							grid.Columns["SettledBalance"].Width = 120d;
							grid.Columns["TotalValueSecurites"].Width = 110d;
							grid.Columns["TotalSharesSecurities"].Width = 130d;
							grid.Columns["SharesSecuitiesLimit"].Width = 80d;
							if (grid.Columns["UtilizedInventorySecuritites"] != null)
							{
								grid.Columns["UtilizedInventorySecuritites"].Width = 120d;
							}
							if (grid.Columns["UtilizedSharesValueSecuritites"] != null)
							{
								grid.Columns["UtilizedSharesValueSecuritites"].Width = 120d;
							}
							if (grid.Columns["SharesOptions"] != null)
							{
								grid.Columns["SharesOptions"].Width = 120d;
							}
							if (grid.Columns["AllowedInventorySecurities"] != null)
							{
								grid.Columns["AllowedInventorySecurities"].Width = 130d;
							}
							if (grid.Columns["TotalValueOptions"] != null)
							{
								grid.Columns["TotalValueOptions"].Width = 130d;
							}
							if (grid.Columns["UtilizedValueOptions"] != null)
							{
								grid.Columns["UtilizedValueOptions"].Width = 120d;
							}
							if (grid.Columns["UtilizedSharesOptions"] != null)
							{
								grid.Columns["UtilizedSharesOptions"].Width = 130d;
							}
							if (grid.Columns["IntradayTotalMargin"] != null)
							{
								grid.Columns["IntradayTotalMargin"].Width = 90d;
							}
						}
						// Headers are applied on every call that gets this far, including when
						// keepLayout is true, so display names stay correct in a preserved layout.
						grid.Columns["BseFreeFunds"].Header = "BSE Free Funds";
						grid.Columns["NseFreeFunds"].Header = "NseFreeFunds";
						grid.Columns["ClientLogin"].Header = "ClientLogin";
						grid.Columns["ThirdLastOrderTime"].Header = "Third Last Order Time";
						// Besides its header, IntradayExposureAmount gets a cell template looked
						// up by key through FindResource, which searches this control and its
						// ancestors. A missing key makes FindResource throw, which is then logged,
						// and a resource of another type gives null through the as cast.
						if (grid.Columns["IntradayExposureAmount"] != null)
						{
							grid.Columns["IntradayExposureAmount"].Header = "Exposure Amount";
							grid.Columns["IntradayExposureAmount"].CellTemplate = FindResource("ExposureAmountTemplate") as DataTemplate;
						}
						grid.Columns["IntradayBuyBrokerage"].Header = "Buy Brokerage";
						grid.Columns["IntradaySellBrokerage"].Header = "IntradaySellBrokerage";
						grid.Columns["IntradayBrokerage"].Header = "Brokerage";
						grid.Columns["IntradayAvailableMargin"].Header = "Available Margin";
						grid.Columns["IntradayStampDuty"].Header = "Stamp Duty";
						grid.Columns["IntradayOtherTransactionCharges"].Header = "Other Charges";
						grid.Columns["IntradayTotalBrokerage"].Header = "Total Brokerage";
						grid.Columns["IntradayMtm"].Header = "MTM";
						grid.Columns["IntradayTotalLoss"].Header = "Total Loss";
						grid.Columns["IntradayTotalProfit"].Header = "Total Profit";
						// CommodityTotalValue may be absent, as in the layout block.
						if (grid.Columns["CommodityTotalValue"] != null)
						{
							grid.Columns["CommodityTotalValue"].Header = "Commodity Total Value";
						}
						grid.Columns["DefaultAmount"].Header = "Default Amount";
						grid.Columns["HoldingValue"].Header = "Holding Value";
						grid.Columns["FreeFunds"].Header = "Free Funds";
						grid.Columns["OverallValue"].Header = "Overall Value";
						grid.Columns["SettledBalance"].Header = "Settled Balance";
						grid.Columns["TotalValueSecurites"].Header = "Total Value";
						grid.Columns["TotalSharesSecurities"].Header = "Total Shares";
						if (grid.Columns["AllowedInventorySecurities"] != null)
						{
							grid.Columns["AllowedInventorySecurities"].Header = "Allowed Inventory";
						}
						if (grid.Columns["UtilizedSharesValueSecuritites"] != null)
						{
							grid.Columns["UtilizedSharesValueSecuritites"].Header = "Utilized Value";
						}
						if (grid.Columns["UtilizedInventorySecuritites"] != null)
						{
							grid.Columns["UtilizedInventorySecuritites"].Header = "Utilized Inventory";
						}
						if (grid.Columns["TotalValueOptions"] != null)
						{
							grid.Columns["TotalValueOptions"].Header = "Options Total Value";
						}
						if (grid.Columns["SharesOptions"] != null)
						{
							grid.Columns["SharesOptions"].Header = "Shares";
						}
						if (grid.Columns["UtilizedValueOptions"] != null)
						{
							grid.Columns["UtilizedValueOptions"].Header = "Options Utilized Value";
						}
						if (grid.Columns["UtilizedSharesOptions"] != null)
						{
							grid.Columns["UtilizedSharesOptions"].Header = "Options Utilized Shares";
						}
						if (grid.Columns["SharesSecuitiesLimit"] != null)
						{
							// The header text depends on the flag: "Shares Securities Limit" when
							// IsExternalMarginAllowed is true and "Shares Limit" when it is false.
							grid.Columns["SharesSecuitiesLimit"].Header = CommonCriteriaOperator.IsExternalMarginAllowed ? "Shares Securities Limit" : "Shares Limit";
						}
						if (grid.Columns["IntradayTotalMargin"] != null)
						{
							grid.Columns["IntradayTotalMargin"].Header = "Total Margin";
						}
						// ClientLogin and ThirdLastOrderTime cannot be edited or dragged by the
						// user, so they keep the leading positions given to them in the reset
						// order.
						grid.Columns["ClientLogin"].AllowEditing = DefaultBoolean.False;
						grid.Columns["ThirdLastOrderTime"].AllowEditing = DefaultBoolean.False;
						grid.Columns["ClientLogin"].AllowMoving = DefaultBoolean.False;
						grid.Columns["ThirdLastOrderTime"].AllowMoving = DefaultBoolean.False;
						// Each of the four brokerage and margin columns gets its own new
						// TextEditSettings with left alignment on every call, replacing whatever
						// EditSettings the column had before.
						GridColumn buyBrokerageColumn = grid.Columns["IntradayBuyBrokerage"];
						TextEditSettings buyBrokerageSettings = new TextEditSettings();
						buyBrokerageSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
						buyBrokerageColumn.EditSettings = buyBrokerageSettings;
						GridColumn sellBrokerageColumn = grid.Columns["IntradaySellBrokerage"];
						TextEditSettings sellBrokerageSettings = new TextEditSettings();
						sellBrokerageSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
						sellBrokerageColumn.EditSettings = sellBrokerageSettings;
						GridColumn brokerageColumn = grid.Columns["IntradayBrokerage"];
						TextEditSettings brokerageSettings = new TextEditSettings();
						brokerageSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
						brokerageColumn.EditSettings = brokerageSettings;
						GridColumn availableMarginColumn = grid.Columns["IntradayAvailableMargin"];
						TextEditSettings availableMarginSettings = new TextEditSettings();
						availableMarginSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
						availableMarginColumn.EditSettings = availableMarginSettings;
						grid.Columns["ClientLogin"].Visible = false;
					}
				}
			}
			catch (Exception error)
			{
				// Only the message and stack trace are recorded under the given tag, and the
				// exception is not rethrown, so the caller sees no failure and the grid keeps the
				// settings already applied.
				GeneralEvents.Reference.LogException("OrderReport.Cash.GridCashSummary_MasterRowExpanding_2", error.Message + Environment.NewLine + error.StackTrace);
			}
		}
	}
}
