/*
 * Handles the bulk order composer's check boxes, editors, grid cells and links.
 * chkSelectAllOrder_Click needs one scrip radio button and one trading rules radio button. It
 * builds a DataTable.Select filter from the matching constants and sets the enabled column on
 * every row of TargetOrderTable_NSEEQPS that matches. gvData_CellValueChanged reacts to edits in
 * the validity date and instrument columns by filling or clearing dependent cells of the focused
 * row, chosen by that row's symbol, and raises IsUpdatingValues around its longer branches.
 * tbBrokerageLink_Click runs only in the back-office application: it calls SetSelectedRows first,
 * then turns the single selected bulk order row into brokerage details for a child window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net.Cache;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

using DevExpress.Xpf.Grid;


using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Markup;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Interaction logic for BulkOrderComposer.xaml
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {

        /// <summary>
        /// Handles the Click event of the chkSelectAllOrder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void chkSelectAllOrder_Click(object sender, RoutedEventArgs e)
        {
            // Check condition for a scrip radio button and a trading rules radio button selected, if not display message and return
            if (!((rdoScripFOBuy.IsChecked == true || rdoScripFOSell.IsChecked == true || rdoScripEquityBuy.IsChecked == true ||
                     rdoScripEquitySell.IsChecked == true || rdoScripEquityDelBuy.IsChecked == true ||
                     rdoScripEquityDelSell.IsChecked == true || rdoScripCFBuy.IsChecked == true ||
                     rdoScripCFSell.IsChecked == true) &&
                  (rdoTradingRulesBuy.IsChecked == true || rdoTradingRulesSell.IsChecked == true || rdoTradingRulesDisable.IsChecked == true)
                   ))
            {
                /// Check chkSelect box is checked or not if checked then we are unchecking and displaying warning message 
                if (chkSelectAllOrder.IsChecked == true)
                {
                    // The box is unticked before the message so it never stays ticked without a
                    // full selection, and the return skips the row update; when the box is being
                    // cleared without a full selection, control falls through and the filter below
                    // is built with the empty parts.
                    chkSelectAllOrder.IsChecked = false;
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.SQUREOFF_AMO_SELECT, MessageInfo.Title, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return;
                }
            }

            // Both parts stay empty when no radio button in their group is checked, which only
            // happens when the guard above lets an untick through.
            string FOScrip = string.Empty;
            string tradingRulesScrip = string.Empty;


            /// checks Which radio button selected and based on that we will assign values to our local variable
            if (rdoScripFOBuy.IsChecked == true)
            {
                // The else-if chain takes the first checked scrip button in this order, so at most
                // one scrip constant goes into the filter.
                FOScrip = EQConstants.FO_BUY;
            }
            else if (rdoScripFOSell.IsChecked == true)
            {
                FOScrip = EQConstants.FO_SELL;
            }
            else if (rdoScripEquityBuy.IsChecked == true)
            {
                FOScrip = EQConstants.EQIY_BUY;
            }
            else if (rdoScripEquitySell.IsChecked == true)
            {
                FOScrip = EQConstants.EQIY_SELL;
            }
            else if (rdoScripEquityDelBuy.IsChecked == true)
            {
                FOScrip = EQConstants.EQIYDEL_BUY;
            }
            else if (rdoScripEquityDelSell.IsChecked == true)
            {
                FOScrip = EQConstants.EQIYDEL_SELL;
            }
            else if (rdoScripCFBuy.IsChecked == true)
            {
                FOScrip = EQConstants.CF_BUY;
            }
            else if (rdoScripCFSell.IsChecked == true)
            {
                FOScrip = EQConstants.CF_SELL;
            }

            // These three checks are separate ifs rather than an else-if chain, so if more than
            // one trading rules button were checked the last one tested (Disable) would win.
            if (rdoTradingRulesBuy.IsChecked == true)
            {
                tradingRulesScrip = EQConstants.TR_BUY;
            }
            if (rdoTradingRulesSell.IsChecked == true)
            {
                tradingRulesScrip = EQConstants.TR_SELL;
            }
            if (rdoTradingRulesDisable.IsChecked == true)
            {
                tradingRulesScrip = EQConstants.OMS_TR_DISABLE;
            }

            // The expression is prefix, scrip constant, middle, trading rules constant and suffix
            // joined in that order, and DataTable.Select reads it in DataColumn expression syntax;
            // an empty part still leaves the prefix, middle and suffix around nothing.
            StringBuilder filter = new StringBuilder();
            filter.Append(EQConstants.FILTER_PREFIX).Append(FOScrip).Append(EQConstants.FILTER_MIDDLE).Append(tradingRulesScrip).Append(EQConstants.FILTER_SUFFIX);

            // Select returns the matching rows as an array, so no match means the loop does
            // nothing; writing a column marks each changed row as modified in the table.
            var drones = TargetOrderTable_NSEEQPS.Select(Convert.ToString(filter));
            foreach (DataRow dr in drones)
            {
                string rdoName = EQConstants.IS_ENABLED;
                // Writes true when the box is ticked and false otherwise, so unticking clears the
                // same set of rows that ticking set.
                dr[rdoName] = chkSelectAllOrder.IsChecked == true;
            }

        }


        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbLookUpEditScrip control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void cmbLookUpEditScrip_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // On every scrip change the lot editor's text is reset to DEFAULT_EXCHANGE_SYMBOL;
                // any exception is shown with its full ToString text, stack trace included.
                spinLot.Text = EQConstants.DEFAULT_EXCHANGE_SYMBOL;
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the SpinEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void SpinEdit_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The handler expects to be attached to a DevExpress SpinEdit; for any other sender
            // the as cast gives null.
            var spin = sender as DevExpress.Xpf.Editors.SpinEdit;


            // The symbol of the focused bulk order row picks the key handling: only CF_BUY or
            // CF_SELL get decimal keys, so an empty cell, which Convert.ToString turns into an
            // empty string, gets integer keys.
            if (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, EQConstants.SYMBOL)).Trim() != EQConstants.CF_BUY &&
               Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, EQConstants.SYMBOL)).Trim() != EQConstants.CF_SELL)
            {
                spin.HandleIntegerSpinKeys(e);
                return;
            }

            spin.HandleDecimalSpinKeys(e);
        }

        /// <summary>
        /// Gets or sets the c info.
        /// </summary>
        /// <value>The c info.</value>
        public CultureInfo CInfo
        {
            // The value lives in the dependency property system under CInfoProperty so bindings
            // and styles can supply it; the getter casts, so only a CultureInfo or null can be
            // stored there.
            get { return (CultureInfo)GetValue(CInfoProperty); }
            set { SetValue(CInfoProperty, value); }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the lstSelectedCustomer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void lstSelectedCustomer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the CellValueChanged event of the gvData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.Xpf.Grid.CellValueChangedEventArgs"/> instance containing the event data.</param>
        private void gvData_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            ///checks wether previous Column fieldname is ValidityDate
            if (e.Column == gcData.Columns[EQConstants.VALIDITYDATE])
            {

                // Every case, the default included, clears INSTRUMENT, so an edit to the validity
                // date always blanks the focused row's instrument whatever its symbol; the focused
                // row is written, not the row carried in the event args.
                switch (Convert.ToString(gcData.GetCellValue(gvData.FocusedRowHandle, EQConstants.SYMBOL)))
                {
                    case EQConstants.FO_BUY:
                    case EQConstants.EQIY_BUY:
                    case EQConstants.FO_SELL:
                    case EQConstants.EQIY_SELL:
                    default:
                        gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.INSTRUMENT, string.Empty);
                        break;

                }
                // Returning here keeps a validity date edit from reaching the instrument branch
                // below.
                return;
            }

            ///checks wether previous Column fieldname is Instrument
            if (e.Column == gcData.Columns[EQConstants.INSTRUMENT])
            {
                // The focused row's symbol decides how an instrument edit fills the expiry, strike
                // and validity cells.
                switch (Convert.ToString(gcData.GetCellValue(gvData.FocusedRowHandle, EQConstants.SYMBOL)))
                {

                    case EQConstants.FO_BUY:
                    case EQConstants.FO_SELL:

                        // The trimmed new value is compared with CALL upper-cased; for FO rows
                        // only a CALL instrument fills expiry and strike, and any other instrument
                        // clears the validity date.
                        if (Convert.ToString(e.Value).Trim() == EQConstants.CALL.ToUpper())
                        {
                            // GetValidExpiryDates gives a pair of nullable values: the first goes
                            // to the expiry column and the second to the strike price column.
                            var dates = GetValidExpiryDates();

                            // Check the condition of expirydate null == true
                            //else condition set expirydate as the next date
                            if (dates.Item1 == null)
                            {
                                // With no first value, expiry falls back to the day after the
                                // local machine's DateTime.Today, not the exchange time used in
                                // the delivery branches.
                                gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.EXPIRYDATE, DateTime.Today.AddDays(1));
                            }
                            else
                            {
                                /// set Expirydate to table
                                gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.EXPIRYDATE, dates.Item1.Value);
                            }

                            if (dates.Item2 == null)
                            {
                                // With no second value, the strike price column also receives a
                                // DateTime, 29 days after the local date.
                                gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.STRIKEPRICE, DateTime.Today.AddDays(29));
                            }
                            else
                            {
                                gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.STRIKEPRICE, dates.Item2.Value);
                            }
                            // AcceptChanges commits every pending change in
                            // TargetOrderTable_NSEEQPS and sets each row back to unchanged, not
                            // only the edited row.
                            TargetOrderTable_NSEEQPS.AcceptChanges();

                            break;
                        }

                        // Reached only by FO rows whose instrument is not CALL.
                        gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.VALIDITYDATE, string.Empty);
                        break;

                    case EQConstants.EQIYDEL_BUY:

                        // For delivery buy rows, anything but PUT clears the validity date; this
                        // compare trims but does not upper-case, unlike the CALL compare above.
                        if (Convert.ToString(e.Value).Trim() != EQConstants.PUT)
                        {
                            gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.VALIDITYDATE, string.Empty);
                            break;
                        }

                        try
                        {
                            // IsUpdatingValues stays raised while the cells are written, and the
                            // finally block clears it on a break, a throw or a normal end.
                            IsUpdatingValues = true;
                            // The scrip text is split on the characters of SPACE with empty
                            // entries dropped, and the second word is read as the expiry; text
                            // with fewer than two words leaves every cell unchanged and shows no
                            // message.
                            var expriedDates = GetSelectedScripText().Split(EQConstants.SPACE.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            /// checks length
                            if (expriedDates.Count() > 1)
                            {
                                ///Get expiry Dates from Todate
                                if (Constants.ExchangeTime.AddDays(1).Date <= DateTime.ParseExact(expriedDates[1], EQConstants.EXPIRYDATEFORMAT, CultureInfo.InvariantCulture).Date)
                                {
                                    // Applies only when the exchange day after today is on or
                                    // before the parsed expiry. That next exchange day is turned
                                    // into text in the current culture, adjusted by
                                    // IncreaseMinutesByConfigWeekends with the expiry format,
                                    // parsed back and cut to its date. It is computed again for
                                    // the expiry column, and the strike column gets the parsed
                                    // expiry itself.
                                    gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.VALIDITYDATE, Convert.ToDateTime(Constants.ExchangeTime.AddDays(1).Date.ToString().IncreaseMinutesByConfigWeekends(EQConstants.EXPIRYDATEFORMAT)).Date);
                                    gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.EXPIRYDATE, Convert.ToDateTime(Constants.ExchangeTime.AddDays(1).Date.ToString().IncreaseMinutesByConfigWeekends(EQConstants.EXPIRYDATEFORMAT)).Date);
                                    gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.STRIKEPRICE, DateTime.ParseExact(expriedDates[1], EQConstants.EXPIRYDATEFORMAT, CultureInfo.InvariantCulture));
                                    TargetOrderTable_NSEEQPS.AcceptChanges();
                                }
                                else
                                {
                                    // The parsed expiry is earlier than the next exchange day, so
                                    // the cells are left unchanged and the user is asked for a
                                    // valid date.
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.EnterValidDate, MessageInfo.Title, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                }

                            }

                        }
                        catch (Exception ex)
                        {
                            // A second word that does not match EXPIRYDATEFORMAT makes ParseExact
                            // throw, and that lands here as a message box.
                            CustomMessageBox.CustomMessageBox.Show(Convert.ToString(ex));
                        }
                        finally
                        {
                            IsUpdatingValues = false;
                        }


                        break;

                    case EQConstants.EQIYDEL_SELL:

                        if (Convert.ToString(e.Value).Trim() != EQConstants.PUT)
                        {
                            gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.VALIDITYDATE, string.Empty);
                            break;
                        }


                        try
                        {
                            IsUpdatingValues = true;
                            // FindResource throws when the key is not found in the resource lookup
                            // chain, and the as cast leaves BulkData null if the resource is not
                            // an ArrayList; Consoidatedata runs only after BulkData has been
                            // fetched again.
                            BulkData = FindResource(EQConstants.BULK_ORDER_WINDOW) as ArrayList;
                            Consoidatedata();

                        }
                        catch (Exception ex)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Convert.ToString(ex));
                        }
                        finally
                        {
                            IsUpdatingValues = false;
                        }

                        break;

                    case EQConstants.CF_BUY:
                    case EQConstants.CF_SELL:
                        // Instrument edits on CF rows leave the dependent cells as they are.
                        break;

                    default:
                        // Any other symbol has its validity date cleared on an instrument edit.
                        gcData.SetCellValue(gvData.FocusedRowHandle, EQConstants.VALIDITYDATE, string.Empty);
                        break;

                }

            }

        }

        /// <summary>
        /// Tbs the brokerage link_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void tbBrokerageLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selection is taken again first, so the count checks below see the rows
                // selected now rather than a list left from an earlier click.
                SetSelectedRows();
                // Outside the back-office application the handler does nothing.
                if (Constants.ApplicationName == EQConstants.BACKOFFICE)
                {
                    // With no visible rows the brokerage message is shown and nothing is built.
                    if (gcBulkOrder.VisibleRowCount <= 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.BrokerageTaxes, MessageInfo.BrokerageTaxesTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }
                    // Exactly one selected row is required, so the loop runs at most once; zero or
                    // several rows bring the single-row message.
                    if (selectedRowHandlesList.Count == 1)
                    {
                        BrokerageTaxes brokerageTaxes = new BrokerageTaxes();
                        var brokerageDetailsCollection = new List<BrokerageDtls>();
                        BrokerageDtls brokerageContrCollectoin = null;
                        foreach (var rowHandle in selectedRowHandlesList)
                        {
                            string symbol = Convert.ToString(gcBulkOrder.GetCellValue(rowHandle, EQConstants.SYMBOL)); string exchangeSymbol1 = Convert.ToString(gcBulkOrder.GetCellValue(rowHandle, EQConstants.EXCHANGECODE));
                            // A blank quantity cell becomes an empty string, which Convert.ToInt32
                            // rejects with a FormatException; that is only logged by the catch
                            // below, so the user sees nothing.
                            int qty = Convert.ToInt32(Convert.ToString(gcBulkOrder.GetCellValue(rowHandle, EQConstants.IS_QTY)));
                            string token = Convert.ToString(gcBulkOrder.GetCellValue(rowHandle, EQConstants.TOKENNO)).Trim();
                            string buySell = Convert.ToString(gcBulkOrder.GetCellValue(rowHandle, EQConstants.BUY_SELL)).Trim();

                            // A row is kept only if it has a positive quantity, an exchange code
                            // that is non-blank and neither the default nor the custom symbol, a
                            // buy/sell value in SttSymbolList, and a token in SttExchangeCodeList
                            // other than OMS_TR_DISABLE; failing any test leaves the list empty.
                            if (qty > 0)
                            {
                                if (!string.IsNullOrWhiteSpace(exchangeSymbol1) && exchangeSymbol1 != EQConstants.DEFAULT_EXCHANGE_SYMBOL && exchangeSymbol1 != EQConstants.EXCHANGE_SYMBOL_CUSTOM)
                                {
                                    if (SttSymbolList.Contains(buySell))
                                    {
                                        if (SttExchangeCodeList.Contains(token))
                                        {
                                            if (token != EQConstants.OMS_TR_DISABLE)
                                            {
                                                // The symbol is matched against the Exchange enum
                                                // names NFO and NSE and swapped for its exchange
                                                // constant; any other symbol is passed on unchanged.
                                                if (symbol == Exchange.NFO.ToString()) { symbol = EQConstants.NFO_EXCHNAGE; } else if (symbol == Exchange.NSE.ToString()) { symbol = EQConstants.NSE_EXCHNAGE; }
                                                brokerageContrCollectoin = new BrokerageDtls();
                                                brokerageContrCollectoin.exchange = symbol;
                                                // The detail's exchange gets the symbol, and its
                                                // token field gets the EXCHANGECODE cell value read
                                                // above.
                                                brokerageContrCollectoin.orderprice = Convert.ToDecimal(Convert.ToString(gcBulkOrder.GetCellValue(rowHandle, EQConstants.SYMBOL_PRICE)));
                                                // When SYMBOL_PRICE converts to zero, the price
                                                // falls back to IS_SHOW_PRICE; for example, a row
                                                // with price 0 and show price 250 is costed at 250.
                                                if (brokerageContrCollectoin.orderprice == 0)
                                                {
                                                    brokerageContrCollectoin.orderprice = Convert.ToDecimal(Convert.ToString(gcBulkOrder.GetCellValue(rowHandle, EQConstants.IS_SHOW_PRICE)));
                                                }
                                                // Only an exact, trimmed match of SELL_MARKET stays
                                                // SELL_MARKET; every other buy/sell value becomes
                                                // BOBJECT.
                                                brokerageContrCollectoin.buy_sell = ((buySell == EQConstants.SELL_MARKET) ? EQConstants.SELL_MARKET : EQConstants.BOBJECT);
                                                brokerageContrCollectoin.qty = qty;
                                                brokerageContrCollectoin.token = exchangeSymbol1;
                                                brokerageDetailsCollection.Add(brokerageContrCollectoin);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (brokerageDetailsCollection.Count > 0)
                        {
                            // The built list is handed to GeneralEvents with its shared Reference
                            // to open the brokerage child window.
                            GeneralEvents.NotifyOpenChildWindow(GeneralEvents.Reference, brokerageDetailsCollection);

                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.BrokerageTaxes, MessageInfo.BrokerageTaxesTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        }
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.ALLOW_SINGLE_ROW, MessageInfo.BrokerageTaxesTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Asterisk, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the selection, conversions or window opening is written to
                // the error log under BROKERAGE_CALCUTAION and is not shown to the user.
                GeneralEvents.Reference.WriteErrorLog(EQConstants.BROKERAGE_CALCUTAION, ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Handles the ClickEvent event of the hpNote control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void hpNote_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows the bulk order notes under the TTTITLE caption; a failure is only logged
                // under NOTEBULKORDER.
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.NotesBulkOrder, EQConstants.TTTITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(EQConstants.NOTEBULKORDER, ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Takes the order grid's selected rows into selectedRowHandlesList, which the brokerage
        /// breakdown (tbBrokerageLink_Click) walks right after calling this.
        /// </summary>
        private void SetSelectedRows()
        {
            // ToList builds a new list on each call and replaces the old one, so later selection
            // changes in the grid do not alter it until the next call.
            selectedRowHandlesList = gvBulkOrder.GetSelectedRowHandles().ToList();
        }

        /// <summary>
        /// The text of the scrip chosen in the scrip look-up (cmbLookUpEditScrip), which the
        /// data grid splits on spaces to read the scrip's expiry date.
        /// </summary>
        private string GetSelectedScripText()
        {
            // Convert.ToString returns the editor's displayed text, so whether an expiry can be
            // read depends on that text having a space-separated second word.
            return Convert.ToString(cmbLookUpEditScrip.Text);
        }




    }

}
