/*
 * Handles edits in the bulk order grid. A changed cell on the focused row causes follow-up writes
 * to related columns of that row: the exchange code is filled from the chosen instrument, the
 * instrument and segment are looked up from a typed exchange code, cover orders are reset, and GTD
 * date limits are set from the order type. A shown-editor handler marks the event handled for rows
 * whose Status cell is true. DispalyCashBulkOrder matches order responses by position to the items
 * stored in pushedOrdersComm under the request ID, updates their grid rows, and logs the order IDs
 * it collected.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Interaction logic for BulkOrderComposer.xaml
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// Branches on the edited column. Every branch reads and writes
        /// gvBulkOrder.FocusedRowHandle rather than e.RowHandle, so it acts on whichever row has
        /// focus. Any exception is shown to the user as its full text in a message box.
        /// </summary>
        private void gvBulkOrder_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Negative row handles are skipped, except the single value -999998, which is let
                // through. A null value is also ignored, so clearing a cell to null triggers none
                // of the follow-up writes below.
                if ((e.RowHandle < 0 && e.RowHandle != -999998) || e.Value == null)
                    return;
                // A new segment reloads the instrument data for the row. It also resets OrderType
                // to P_NotEntry, so an order type picked for the old segment is not carried over.
                if (e.Column == gcBulkOrder.Columns[UIConstants.Segment])
                {
                    GetInstrumentData(Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment)), gvBulkOrder.FocusedRowHandle);
                    gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.OrderType, UIConstants.P_NotEntry);
                }
                else if (e.Column == gcBulkOrder.Columns[UIConstants.Instrument])
                {
                    // Maps the row's segment to its scrip master table and looks up the exchange
                    // code of the chosen instrument. An empty instrument stops here and leaves the
                    // Exchange cell untouched.
                    string selectedSegmentText = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment));
                    string exchangeCode = string.Empty;
                    string selectedInstrument = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Instrument));
                    if (selectedInstrument.Length == 0)
                        return;
                    // A segment that matches no case leaves exchangeCode empty. If the row then
                    // holds a non-empty exchange, the comparison below clears it. Both currency
                    // names share the NSE currency table.
                    switch (selectedSegmentText)
                    {
                        case UIConstants.NSEEquity:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.NSECashScrip, selectedInstrument);
                            break;
                        case UIConstants.NSEFuture:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.NSEDerScrip, selectedInstrument);
                            break;
                        case UIConstants.BSEEquity:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.BSECashScrip, selectedInstrument);
                            break;
                        case UIConstants.BSEFuture:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.BSEDerScrip, selectedInstrument);
                            break;
                        case UIConstants.MCXComm:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.MCXCommScrip, selectedInstrument);
                            break;
                        case UIConstants.NCDEXComm:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.NCDEXCommScrip, selectedInstrument);
                            break;
                        case UIConstants.NSECurrency:
                        case UIConstants.NSECurrencyAlias:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.NSECurrencyScrip, selectedInstrument);
                            break;
                        case UIConstants.BSECurrency:
                            exchangeCode = ScripMasterDS.GetExchangeCode(UIConstants.BSECurrencyScrip, selectedInstrument);
                            break;
                    }

                    // The follow-up work runs only when the code actually changes: the Exchange
                    // cell is written, ae is set, and the GTD/GTC settings are refreshed.
                    // Reselecting the same instrument therefore does nothing.
                    if (exchangeCode != Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Exchange)))
                    {
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Exchange, exchangeCode);
                        ae = true;
                        UpdateGTDGTC(selectedSegmentText, selectedInstrument);
                        SetGTD(selectedSegmentText, selectedInstrument);
                    }
                }
                else if (e.Column == gcBulkOrder.Columns[UIConstants.BuySell])
                {
                    // e.Value is lower-cased before the comparison, so this branch matches only if
                    // UIStaticDefaultValue.Cover is itself lower case. Only the cover choice
                    // resets MebtType and puts the Warning marker into the stop-loss, disclosed
                    // quantity and expiry cells; other choices leave the row as it is.
                    if (Convert.ToString(e.Value).ToLower() == UIStaticDefaultValue.Cover)
                    {
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MebtType, string.Empty);
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.SL_Price, UIStaticDefaultValue.Warning);
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.DisclosedQty, UIStaticDefaultValue.Warning);
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.ExpirySchemaDate, UIStaticDefaultValue.Warning);
                    }
                }
                else if (e.Column == gcBulkOrder.Columns[UIConstants.Exchange])
                {
                    // Works the other way from the Instrument branch: it finds which segment's
                    // scrip table holds the typed exchange code, starting from the row's current
                    // segment. originalSegment is kept so the segment can be restored if nothing
                    // is found.
                    string orderType = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment));
                    string exchange = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Exchange));
                    string selectedITEM = string.Empty;
                    string originalSegment = orderType;
                    if (exchange.Length == 0) return;
                    // Eight passes cover the eight tables, one per distinct segment case. Each
                    // miss moves orderType to the next segment in a fixed cycle: NSE equity, NSE
                    // future, BSE equity, MCX, NCDEX, BSE future, NSE currency, BSE currency, then
                    // back to NSE equity. For example, starting at BSE equity with a code held
                    // only in the NSE currency table, the passes miss at BSE equity, MCX, NCDEX
                    // and BSE future, then hit on the fifth pass. A segment matching no case makes
                    // every pass a no-op, so nothing is found.
                    for (int i = 0; i < 8; i++)
                    {
                        switch (orderType)
                        {
                            case UIConstants.NSEEquity:
                                CashScripMaster selNSEEquityScripRow = (CashScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.NSECashScrip, exchange);
                                if (selNSEEquityScripRow != null) selectedITEM = selNSEEquityScripRow.CompanyName;
                                else orderType = UIConstants.NSEFuture;
                                break;
                            case UIConstants.NSEFuture:
                                DerScripMaster selNSEFutScripRow = (DerScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.NSEDerScrip, exchange);
                                if (selNSEFutScripRow != null) selectedITEM = selNSEFutScripRow.CompanyName;
                                else orderType = UIConstants.BSEEquity;
                                break;
                            case UIConstants.BSEEquity:
                                CashScripMaster selBSEEquityScripRow = (CashScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.BSECashScrip, exchange);
                                if (selBSEEquityScripRow != null) selectedITEM = selBSEEquityScripRow.CompanyName;
                                else orderType = UIConstants.MCXComm;
                                break;
                            case UIConstants.MCXComm:
                                CommScripMaster selMCXComScripRow = (CommScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.MCXCommScrip, exchange);
                                if (selMCXComScripRow != null) selectedITEM = selMCXComScripRow.CompanyName;
                                else
                                    orderType = UIConstants.NCDEXComm;
                                break;
                            case UIConstants.NCDEXComm:
                                CommScripMaster selNCDMCXComScripRow = (CommScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.NCDEXCommScrip, exchange);
                                if (selNCDMCXComScripRow != null) selectedITEM = selNCDMCXComScripRow.CompanyName;
                                else
                                    orderType = UIConstants.BSEFuture;
                                break;
                            case UIConstants.BSEFuture:
                                DerScripMaster selBSEFutScripRow = (DerScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.BSEDerScrip, exchange);
                                if (selBSEFutScripRow != null) selectedITEM = selBSEFutScripRow.CompanyName;
                                else orderType = UIConstants.NSECurrency;
                                break;
                            case UIConstants.NSECurrency:
                            case UIConstants.NSECurrencyAlias:
                                CurrencyScripMaster selNSECurIndexScripRow = (CurrencyScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.NSECurrencyScrip, exchange);
                                if (selNSECurIndexScripRow != null) selectedITEM = selNSECurIndexScripRow.CompanyName;
                                else orderType = UIConstants.BSECurrency;
                                break;
                            case UIConstants.BSECurrency:
                                CurrencyScripMaster selBSECurIndexScripRow = (CurrencyScripMaster)ScripMasterDS.GetScripMasterCompanyRow(UIConstants.BSECurrencyScrip, exchange);
                                if (selBSECurIndexScripRow != null) selectedITEM = selBSECurIndexScripRow.CompanyName;
                                else
                                    orderType = UIConstants.NSEEquity;
                                break;
                        }
                        // On the first hit, orderType still names the segment that matched. The
                        // match is kept only if that segment appears in az.ItemsSource; otherwise
                        // the company name is dropped and the row is treated as not found.
                        if (!string.IsNullOrEmpty(selectedITEM))
                        {
                            if (!((IList)az.ItemsSource).Contains(orderType))
                                selectedITEM = string.Empty;
                            break;
                        }
                    }
                    // Not found: the row details are cleared, the segment the user had is put
                    // back, the exchange is blanked, and quantity, lot size and tick size get the
                    // Warning marker. When found, the segment cell is switched to the one that
                    // matched.
                    if (string.IsNullOrEmpty(selectedITEM))
                    {
                        ClearRowDetails(gvBulkOrder.FocusedRowHandle);
                        if (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment)) != originalSegment)
                        {
                            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment, originalSegment);
                        }
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Exchange, "");
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.BO_Quantity, UIStaticDefaultValue.Warning);
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.LotSize, UIStaticDefaultValue.Warning);
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.TickSize, UIStaticDefaultValue.Warning);
                    }
                    else if (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment)) != orderType)
                    {
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment, orderType);
                    }
                    // Runs in both outcomes. The Instrument cell becomes the found company name,
                    // or empty when nothing matched, and it is written only if it differs from the
                    // current value.
                    if (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Instrument)) != selectedITEM)
                    {
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Instrument, selectedITEM);
                    }
                }
                else if (e.Column == gcBulkOrder.Columns[UIConstants.OrderType])
                {
                    // Order type rules depend on the segment. Equity, MCX and NCDEX compute GTD
                    // limits. The two currency segments leave the row unchanged. Any other segment
                    // clears Days.
                    string orderType = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment));

                    switch (orderType)
                    {
                        case UIConstants.NSEEquity:
                        case UIConstants.BSEEquity:
                            // Both sides are lowered, so the GTD match ignores case. A null date
                            // from GetValidExpiryDates falls back to tomorrow for the minimum and
                            // to Constants.EQMYGTDMaxDays days from now for the maximum.
                            // AcceptChanges then commits the pending row changes of
                            // TargetOrderTable_NSEEQP.
                            if (Convert.ToString(e.Value).ToLower() == UIStaticDefaultValue.GTDOrder.ToLowerInvariant())
                            {
                                Tuple<DateTime?, DateTime?> eqTimeFrame = GetValidExpiryDates();
                                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MinGTDDate,
                                    eqTimeFrame.Item1.HasValue ? eqTimeFrame.Item1.Value : DateTime.Now.AddDays(1d));
                                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MaxGTDDate,
                                    eqTimeFrame.Item2.HasValue ? eqTimeFrame.Item2.Value : DateTime.Now.AddDays(Constants.EQMYGTDMaxDays));
                                TargetOrderTable_NSEEQP.AcceptChanges();
                            }
                            else
                            {
                                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Days, string.Empty);
                            }
                            break;
                        case UIConstants.MCXComm:
                            // Only e.Value is lowered here, so UIStaticDefaultValue.GTDOrderText
                            // must already be lower case to match. Any other order type clears
                            // Days and leaves the case early.
                            if (Convert.ToString(e.Value).ToLower() != UIStaticDefaultValue.GTDOrderText)
                            {
                                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Days, string.Empty);
                                break;
                            }
                            try
                            {
                                // w is true only while the GTD dates are computed; the finally
                                // block resets it even if parsing throws.
                                w = true;
                                // The cycle string is split on every DateSeparator character,
                                // dropping empty pieces. The second piece, parsed with
                                // DateTimeFormat in the invariant culture, is the cycle end used
                                // below.
                                string[] sessionDetails = GetCycleStartAndEndTime().Split(Constants.DateSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (sessionDetails.Count() > 0)
                                {
                                    // GTD is allowed only when the day after the exchange time is
                                    // before the cycle end date. For example, with exchange day 10
                                    // and cycle end day 28, Days and MinGTDDate become day 11 and
                                    // MaxGTDDate becomes the parsed cycle end. Otherwise an
                                    // information message is shown and no dates are set.
                                    if (Constants.ExchangeTime.AddDays(1d).Date < DateTime.ParseExact(sessionDetails[1], Constants.DateTimeFormat, CultureInfo.InvariantCulture).Date)
                                    {
                                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Days,
                                            Convert.ToDateTime(string.Concat(Constants.ExchangeTime.AddDays(1d).Date.ToShortDateString(), Constants.DateTimeFormat)).Date);
                                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MinGTDDate,
                                            Convert.ToDateTime(string.Concat(Constants.ExchangeTime.AddDays(1d).Date.ToShortDateString(), Constants.DateTimeFormat)).Date);
                                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MaxGTDDate,
                                            DateTime.ParseExact(sessionDetails[1], Constants.DateTimeFormat, CultureInfo.InvariantCulture));
                                        TargetOrderTable_NSEEQP.AcceptChanges();
                                    }
                                    else
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.ConfermationMessage, Constants.ApplicationTitle,
                                            CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                            CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                CustomMessageBox.CustomMessageBox.Show(Convert.ToString(ex));
                            }
                            finally
                            {
                                w = false;
                            }
                            break;
                        // NCDEX GTD uses the same early exit for non-GTD values. It then loads the
                        // NSECurExchangeCurrentTime resource into x, which is null if the resource
                        // is not an ArrayList, before ApplyCurrencySessionDetails runs. w is set
                        // for the duration, as in the MCX case.
                        case UIConstants.NCDEXComm:
                            if (Convert.ToString(e.Value).ToLower() != UIStaticDefaultValue.GTDOrderText)
                            {
                                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Days, string.Empty);
                                break;
                            }
                            try
                            {
                                w = true;
                                x = FindResource(UIConstants.NSECurExchangeCurrentTime) as ArrayList;
                                ApplyCurrencySessionDetails();
                            }
                            catch (Exception ex)
                            {
                                CustomMessageBox.CustomMessageBox.Show(Convert.ToString(ex));
                            }
                            finally
                            {
                                w = false;
                            }
                            break;
                        case UIConstants.NSECurrency:
                        case UIConstants.BSECurrency:
                            break;
                        default:
                            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Days, string.Empty);
                            break;
                    }
                }
                else if (e.Column == gcBulkOrder.Columns[UIConstants.Days])
                {
                    // Editing Days clears OrderType for every segment except MCX and NCDEX, which
                    // keep their order type together with the chosen day.
                    string orderType = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment));
                    switch (orderType)
                    {
                        case UIConstants.NSEEquity:
                        case UIConstants.NSEFuture:
                        case UIConstants.BSEEquity:
                        case UIConstants.BSEFuture:
                            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.OrderType, string.Empty);
                            break;
                        case UIConstants.MCXComm:
                        case UIConstants.NCDEXComm:
                            break;
                        default:
                            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.OrderType, string.Empty);
                            break;
                    }
                }
                else if (e.Column == gcBulkOrder.Columns[UIConstants.ProductType])
                {
                    // A product type change sets ae and refreshes the GTD/GTC settings for the
                    // row's current segment and instrument, the same refresh the Instrument branch
                    // runs on an exchange change.
                    string orderType = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Segment));
                    string instrument = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Instrument));
                    ae = true;
                    UpdateGTDGTC(orderType, instrument);
                }
                else if (e.Column == gcBulkOrder.Columns[UIConstants.BO_Quantity])
                {
                    // SeriesInstrumentType tracks whether quantity still holds the Warning marker:
                    // NotApplicable while it does, Applicable once any other value is entered.
                    if (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.BO_Quantity)) == UIStaticDefaultValue.Warning)
                    {
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.SeriesInstrumentType, UIStaticDefaultValue.NotApplicable);
                    }
                    else
                    {
                        gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.SeriesInstrumentType, UIStaticDefaultValue.Applicable);
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(Convert.ToString(ex));
            }
        }
        /// <summary>
        /// Marks the editor event handled for rows whose Status cell is true. The Status value is
        /// cast straight to bool, so a null or non-bool cell throws. That exception is logged
        /// rather than shown, and the event stays unhandled.
        /// </summary>
        private void gvBulkOrder_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                int FocusedRowHandle = e.RowHandle;
                if ((bool)gcBulkOrder.GetCellValue(FocusedRowHandle, UIConstants.Status))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Responses are paired with the stored items purely by index: response i belongs to
        /// tBulkOrderItemComm[i]. A request ID not found in pushedOrdersComm is ignored.
        /// </summary>
        public void DispalyCashBulkOrder(List<OrderResponse> ordersReponse, string requestID)
        {
            try
            {
                if (!pushedOrdersComm.ContainsKey(requestID)) return;
                List<BulkorderItemComm> tBulkOrderItemComm = pushedOrdersComm[requestID];
                string[] tArrResponse = new string[ordersReponse.Count];
                for (int i = 0; i < ordersReponse.Count; i++)
                {
                    string owner = string.Empty;
                    // Tag, SKOrderID and ExchangeOrderID are read as name=value text, and the part
                    // after the first '=' is taken. For example, a Tag of "X=Y" gives owner "Y".
                    if (!string.IsNullOrEmpty(ordersReponse[i].Tag))
                    {
                        owner = ordersReponse[i].Tag.Split('=')[1];
                    }
                    // Without an owner, the grid row at the item's RowIndex is updated with the
                    // returned order IDs. With an owner, only the Status of the matching row in
                    // TargetOrderTable_NSEEQP is set to Open-Pending; a filter that finds no row
                    // changes nothing.
                    if (string.IsNullOrEmpty(owner))
                    {
                        UpdateGridData(ordersReponse[i].SKOrderID.Split('=')[1],
                            ordersReponse[i].ExchangeOrderID.Split('=')[1],
                            tBulkOrderItemComm[i].ExchangeOrderID,
                            tBulkOrderItemComm[i].RowIndex);
                    }
                    else
                    {
                        DataRow[] drCommBulkRows = TargetOrderTable_NSEEQP.Select(string.Concat(UIConstants.RowKeyFilter, tBulkOrderItemComm[i].RowIndex, UIConstants.FilterSuffix));
                        if (drCommBulkRows.Length != 0) drCommBulkRows[0][GlobalConstants.FID_HEAD_Status] = "Open-Pending";
                    }
                    // The order ID is collected for the log whichever path was taken above. When
                    // au is set, it is also called once per response with the item's symbol and
                    // quantity.
                    tArrResponse[i] = ordersReponse[i].SKOrderID.Split('=')[1];
                    if (au != null)
                    {
                        au(string.Concat(GlobalConstants.OrderConfirmationPrefix, tBulkOrderItemComm[i].ScripSymbol,
                            GlobalConstants.OrderConfirmationSeparator, tBulkOrderItemComm[i].OrderQty), CommonUtility.Language);
                    }
                }

                // The collected IDs are logged once per request, joined with '|'. For example, IDs
                // 101 and 102 give "101|102".
                if (ordersReponse.Count > 0)
                {
                    var bulkOrder = new UATBulkOrder_Data
                    {
                        ReqID = requestID,
                        SKOrderID = string.Join("|", tArrResponse)
                    };
                    UATLogger.LogBulkOrderUserAction(bulkOrder);
                }
            }
            catch (Exception ex)
            {
                // An exception, such as more responses than stored items, stops the loop. The
                // remaining responses and the UAT log entry are then skipped, and the error is
                // logged with the method name in front.
                GeneralEvents.Reference.LogException(this, "DispalyCashBulkOrder" + Convert.ToString(ex));
            }
        }
    }
}
