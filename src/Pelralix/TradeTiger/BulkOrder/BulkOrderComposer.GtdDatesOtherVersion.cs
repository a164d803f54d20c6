/*
 * Validates and fills order-entry settings for a bulk order grid: validity choices per exchange,
 * the list of GTD dates, market-status checks before upload, and per-row order checks. The GTD
 * path starts at LoadGTDDatesForExpiry, which uses the cached Constants.GTDDates when its first
 * entry matches the exchange date and otherwise calls RequestGTDDates. ShowGTDDates and
 * RefreshGTDDateList move the work onto the UI thread before LoadGTDDates or
 * LoadGTDDatesForSelectedScrip fill the date lists. The flag w is shared state: when set,
 * instrument and exchange come from the focused grid row and dates go into x instead of da. Both
 * loaders clear w when they finish, so it lasts for a single load.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Interaction logic for BulkOrderComposer.xaml
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {
        #region private methods
        /// <summary>
        /// Returns (true, null) when the date passes, (false, message) when a rule fails, and
        /// (false, null) after an exception, which ShowMessage has already reported. The range
        /// check is inclusive at both ends and compares only the date part of the entered value.
        /// </summary>
        private Tuple<bool, string> checkforGTCGTDEligibility(string dateOnGTC, string gtconoffState, DateTime gtdMinRange, DateTime gtdMaxRange)
        {
            try
            {
                // A null or empty date fails here, before parsing, so DateTime.Parse never sees
                // it.
                if (string.IsNullOrEmpty(dateOnGTC))
                {
                    return Tuple.Create(false, "Invalid date in date field.");
                }

                // DateTime.Parse uses the current culture, and text it cannot read throws into the
                // catch below.
                DateTime tempUserEnteredDate = DateTime.Parse(dateOnGTC);
                if (tempUserEnteredDate.Date < gtdMinRange || tempUserEnteredDate.Date > gtdMaxRange)
                {
                    return Tuple.Create(false, "Invalid date entered. Make the date fall within the allowed range.");
                }
                else if (HelperClass.IsNotEqual(gtconoffState, Convert.ToInt32(tempUserEnteredDate.ToString("yyyyMMdd"))))
                {
                    // The entered date is packed into a yyyyMMdd integer (year Y, month M, day D
                    // gives Y*10000 + M*100 + D) and passed to HelperClass.IsNotEqual with
                    // gtconoffState; this message is returned whenever that call returns true.
                    return Tuple.Create(false, "To place this order the validity must be GTD.");
                }
            }
            catch (Exception exp)
            {
                // Only the stack trace is appended to the shown text; the caller gets a null
                // message, so it must not rely on Item2 to tell the user what went wrong.
                ShowMessage("Error in checking GTC/GTD status " + exp.StackTrace);
                return Tuple.Create(false, (string)null);
            }
            return Tuple.Create(true, (string)null);
        }

        /// <summary>
        /// Only the first checked row among the visible rows decides the result. Its exchange,
        /// taken from ad, must have an acceptable market status; then the user's Yes or No on the
        /// confirmation box is returned. When no row is checked, it returns false without showing
        /// any message.
        /// </summary>
        private bool doValidate()
        {
            try
            {
                bool isValid = false;
                // Row indexes run from 0 to VisibleRowCount - 1, so an empty grid skips the loop
                // and falls through to the final false.
                for (int i = 0; i < gcBulkOrder.VisibleRowCount; i++)
                {
                    if (Convert.ToBoolean(gcBulkOrder.GetCellValue(i, "RecordChecked")))
                    {
                        // ToUpper makes the match case-insensitive. An exchange not listed here
                        // leaves isValid false and ends at the "Market is closed" message.
                        switch (ad.ToUpper())
                        {
                            case "BSE":
                                // BSE and NSE accept three states, Open, Closed and Pre_Open, and
                                // break out with isValid still false for any other state. Every
                                // other exchange below accepts only Open.
                                if (MarketData.MarketStatus[Constants.ExCode.BSEEquity] != Constants.Status.Open && MarketData.MarketStatus[Constants.ExCode.BSEEquity] != Constants.Status.Closed && MarketData.MarketStatus[Constants.ExCode.BSEEquity] != Constants.Status.Pre_Open)
                                    break;

                                isValid = true;
                                break;

                            case "NSE":
                                if (MarketData.MarketStatus[Constants.ExCode.NSEEquity] != Constants.Status.Open && MarketData.MarketStatus[Constants.ExCode.NSEEquity] != Constants.Status.Closed && MarketData.MarketStatus[Constants.ExCode.NSEEquity] != Constants.Status.Pre_Open)
                                {
                                    break;
                                }

                                isValid = true;
                                break;

                            case "NFO":
                                if (MarketData.MarketStatus[Constants.ExCode.NFUFutures] != Constants.Status.Open)
                                {
                                    break;
                                }

                                isValid = true;
                                break;

                            case "MCX":
                                if (MarketData.MarketStatus[Constants.ExCode.NCOMFutures] != Constants.Status.Open)
                                {
                                    break;
                                }

                                isValid = true;
                                break;

                            case "NCDEX":
                                if (MarketData.MarketStatus[Constants.ExCode.NCDEXFutures] != Constants.Status.Open)
                                {
                                    break;
                                }

                                isValid = true;
                                break;

                            case "CDS":
                                if (MarketData.MarketStatus[Constants.ExCode.NSECurrency] != Constants.Status.Open)
                                {
                                    break;
                                }

                                isValid = true;
                                break;

                            case "BFO":
                                if (MarketData.MarketStatus[Constants.ExCode.BSEDerivatives] != Constants.Status.Open)
                                {
                                    break;
                                }

                                isValid = true;
                                break;

                            case "BCD":
                                // Written as a positive test rather than the early-break form used
                                // above, but with the same effect: only Open sets isValid.
                                if (MarketData.MarketStatus[Constants.ExCode.BSECurrency] == Constants.Status.Open)
                                {
                                    isValid = true;
                                }
                                break;
                        }

                        // Reached on the first checked row whatever the outcome, so later checked
                        // rows are never examined.
                        if (isValid)
                        {
                            return MsgBox.ShowCusomMsgBox("Bulk Order Upload", LocalResources.Resources.BulkUploadConfirmation,
                                MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Question, MsgBox.SetButtonFocus.First) == MsgBox.MessageBoxResult.Yes;
                        }

                        // Shown for any exchange or status that left isValid false, including
                        // exchanges the switch does not list.
                        MsgBox.ShowCusomMsgBox("Upload Failed", "Market is closed. Orders cannot be uploaded now.", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                ShowMessage("Error in checking market status for upload " + exp.ToString());
            }

            // Covers three cases: no checked row, an exception, or a loop that ends without a
            // decision.
            return false;
        }

        /// <summary>
        /// Copies the cells of the last visible row into a new OrderEntryDataServices and returns
        /// what validateForOrderEntry says about it. Focus is moved first because every read below
        /// uses FocusedRowHandle.
        /// </summary>
        private bool ValidatingSingleOrderEntry()
        {
            try
            {
                // Focus moves to the last visible row (handles start at 0), with 0 as the floor.
                gvBulkOrder.FocusedRowHandle = Math.Max(gcBulkOrder.VisibleRowCount - 1, 0);

                OrderEntryDataServices orderEntryData = new OrderEntryDataServices();

                // Each cell is read twice, once for the null test and once for the value. A null
                // cell becomes an empty string so that later checks never see null.
                orderEntryData.EntryType = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "EntryType") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "EntryType"))).ToUpper() : string.Empty;

                orderEntryData.DisclosedQty = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "DiscoQty") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "DiscoQty"))) : string.Empty;

                orderEntryData.MinQty = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "MinQty") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "MinQty"))) : string.Empty;

                orderEntryData.SecurityName = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Security") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Security"))) : string.Empty;

                orderEntryData.Exchange = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Exchange") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Exchange"))) : string.Empty;

                orderEntryData.SLTriggerPrice = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TrigPrice") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TrigPrice"))) : string.Empty;

                orderEntryData.Expiry = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Expiry") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Expiry"))) : string.Empty;

                orderEntryData.Strike = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Strike") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Strike"))) : string.Empty;

                orderEntryData.Side = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Side") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Side"))) : string.Empty;

                orderEntryData.OrderType = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "OrderType") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "OrderType"))) : string.Empty;

                orderEntryData.Quantity = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Qty") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Qty"))) : string.Empty;

                orderEntryData.Price = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Price") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Price"))) : string.Empty;

                orderEntryData.Symbol = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Symbol") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Symbol"))) : string.Empty;

                orderEntryData.Instrument = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Instrument") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Instrument"))) : string.Empty;

                orderEntryData.Option = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Option") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Option"))) : string.Empty;

                orderEntryData.TimeOnOff = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TimeOn") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TimeOn"))) : string.Empty;

                orderEntryData.TimeOnOffStatus = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TimeOnStatus") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TimeOnStatus"))) : string.Empty;

                // EntryType and TransactionType are upper-cased like this; all other fields keep
                // the case they have in the grid.
                orderEntryData.TransactionType = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TransactionType") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "TransactionType"))).ToUpper() : string.Empty;

                orderEntryData.Remarks = gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Remarks") != null ? (Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Remarks"))) : string.Empty;

                // The result here is exactly the result of validateForOrderEntry; this method adds
                // no checks of its own.
                return validateForOrderEntry(orderEntryData);
            }
            catch (Exception exp)
            {
                // Errors are published through GeneralEvents rather than shown with ShowMessage,
                // and the method then returns false.
                GeneralEvents.Reference.Publish(this, Convert.ToString(exp));
            }

            return false;
        }

        private void RestoreGridLayout()
        {
            try
            {
                // The file name is joined to LayoutPath with a backslash, so LayoutPath is
                // expected without a trailing separator.
                StringBuilder layoutPath = new StringBuilder().Append(FoldersPath.Reference.LayoutPath).Append("\\BulkOrderGridLayout.xml");
                // When no saved layout exists, the grid keeps its current layout and no message is
                // shown.
                if (File.Exists(layoutPath.ToString()))
                {
                    gcBulkOrder.RestoreLayoutFromXml(layoutPath.ToString());
                }
            }
            catch (Exception exp)
            {
                ShowMessage("Error in restoring grid layout " + exp.Message);
            }
        }

        /// <summary>
        /// Takes the expiry as the second space-separated token of the instrument text returned by
        /// CheckForCmbExpiryVisibility. For example, "A B" gives "B", while a single token or empty
        /// text gives an empty expiry.
        /// </summary>
        private void LoadGTDDatesForExpiry()
        {
            string expiry;
            // RemoveEmptyEntries makes repeated spaces count as one separator.
            // LoadGTDDatesForSelectedScrip splits without this option, so the two can pick
            // different tokens from the same text.
            string[] parts = CheckForCmbExpiryVisibility().Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 1)
            {
                expiry = parts[1];
            }
            else
            {
                expiry = string.Empty;
            }

            // The first GTDDates entry is compared with the exchange date; when they match, the
            // entries after it are used as they are instead of being requested again.
            if (Constants.ExchangeTime.Date == DateTime.Parse(Constants.GTDDates[0]))
            {
                ShowGTDDates(expiry);
                return;
            }

            // Otherwise a fresh request is made, and this method does not fill any list itself on
            // this path.
            this.RequestGTDDates();
        }

        /// <summary>
        /// Fills cx with validity choices for the exchange selected in cj, selects index 0 (always
        /// DAY), and collapses cy, da and cz in every case. Exchanges not listed collapse cw and cx
        /// as well.
        /// </summary>
        private void LoadExpiryDetails()
        {
            try
            {
                // Clearing first keeps choices from a previously selected exchange out of the
                // list.
                cx.Items.Clear();
                cx.Visibility = System.Windows.Visibility.Visible;
                cw.Visibility = System.Windows.Visibility.Visible;

                // The cast throws when nothing is selected or the item is not an ExchangeName; the
                // catch below publishes that.
                var excode = Convert.ToString(((ExchangeName)cj.SelectedItem).Name);

                switch (excode)
                {
                    case "BSE":
                    case "NSE":
                        {
                            cx.Items.Add("DAY");
                            cx.Items.Add("IOC");
                            // GTD is offered for BSE and NSE only when the cn selection, compared
                            // case-insensitively, is CASH or DELIVERY.
                            if (Convert.ToString(cn.SelectedItem).ToUpper() == "CASH" || Convert.ToString(cn.SelectedItem).ToUpper() == "DELIVERY")
                            {
                                cx.Items.Add("GTD");
                            }

                            cx.SelectedIndex = 0;

                            cy.Visibility = System.Windows.Visibility.Collapsed;
                            da.Visibility = System.Windows.Visibility.Collapsed;
                            cz.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        break;

                    case "NFO":
                    case "BFO":
                    case "BCD":
                        {
                            cx.Items.Add("DAY");
                            cx.Items.Add("IOC");
                            cx.SelectedIndex = 0;

                            cy.Visibility = System.Windows.Visibility.Collapsed;
                            da.Visibility = System.Windows.Visibility.Collapsed;
                            cz.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        break;

                    case "MCX":
                        {
                            cx.Items.Add("DAY");
                            cx.Items.Add("IOC");
                            cx.SelectedIndex = 0;

                            cy.Visibility = System.Windows.Visibility.Collapsed;
                            da.Visibility = System.Windows.Visibility.Collapsed;
                            cz.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        break;

                    case "NCDEX":
                    case "MCXSX":
                    case "ICEX":
                    case "CDS":
                        {
                            // These exchanges get four choices, GTC and EOS among them, and here
                            // the index is set after the visibility changes instead of before;
                            // either order selects DAY.
                            cx.Items.Add("DAY");
                            cx.Items.Add("GTC");
                            cx.Items.Add("EOS");
                            cx.Items.Add("IOC");

                            cy.Visibility = System.Windows.Visibility.Collapsed;
                            da.Visibility = System.Windows.Visibility.Collapsed;
                            cz.Visibility = System.Windows.Visibility.Collapsed;
                            cx.SelectedIndex = 0;
                        }
                        break;

                    // Unknown exchanges hide cw and cx too, so no validity choice is shown at all.
                    default:
                        cw.Visibility = System.Windows.Visibility.Collapsed;
                        cx.Visibility = System.Windows.Visibility.Collapsed;
                        cy.Visibility = System.Windows.Visibility.Collapsed;
                        da.Visibility = System.Windows.Visibility.Collapsed;
                        cz.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Publish(this, "Error in loading order validity details" + exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Returns the instrument text only for NCDEX, CDS and BCD and an empty string for any
        /// other exchange or error. Callers treat an empty result as having no expiry.
        /// </summary>
        private string CheckForCmbExpiryVisibility()
        {
            try
            {
                string Instrument, SelectedExchange;

                // w picks the source: the ck text and the cj selection when false, or the focused
                // grid row's cells when true.
                if (!w)
                {
                    Instrument = ck.Text;
                    SelectedExchange = Convert.ToString(((ExchangeName)cj.SelectedItem).Name);
                }
                else
                {
                    Instrument = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Instrument"));
                    SelectedExchange = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, "Exchange"));
                }

                switch (SelectedExchange)
                {
                    case "NCDEX":
                    case "CDS":
                    case "BCD":
                        return Instrument;
                }

                // An empty string here makes both GTD loaders end up with no dates.
                return string.Empty;
            }
            catch(Exception exc)
            {
                GeneralEvents.Reference.Publish(this, "Error to check for cmbExpiry grid Visibility" + exc.Message + exc.StackTrace);

                return string.Empty;
            }
        }

        /// <summary>
        /// Loads the GTD dates that fall on or before the selected instrument's expiry into da, or
        /// into x when w is set. Unlike LoadGTDDates, it does not clear x first.
        /// </summary>
        private void LoadGTDDatesForSelectedScrip()
        {
            DateTime gtdDate = default(DateTime);
            try
            {
                // This split keeps empty tokens, so two spaces in a row put an empty string at
                // parts[1].
                string[] parts = CheckForCmbExpiryVisibility().Split(new char[] { ' ' });
                // An empty first token means there is no instrument text; the early return still
                // runs the finally block.
                if (parts[0].Trim().Length == 0 || parts == null)
                {
                    return;
                }

                // Text with a single token has no parts[1]; the resulting exception is caught
                // below and leaves da empty.
                string expiry = parts[1];
                da.Items.Clear();
                for (int i = 1; i <= 7; i++)
                {
                    string[] dateParts = Constants.GTDDates[i].Split(new char[] { '/' });
                    // Entries 1 to 7 are read as day/month/year: dateParts[0] is the day, [1] the
                    // month and [2] the year. Entry 0 is skipped because it is the date
                    // LoadGTDDatesForExpiry compares with the exchange date.
                    gtdDate = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[0]));
                    DateTime expiryDate = Convert.ToDateTime(expiry);
                    // The test is inclusive, so a GTD date equal to the expiry is kept. Each kept
                    // date is written back in dd/MM/yyyy form.
                    if (gtdDate.Date <= expiryDate.Date)
                    {
                        if (!w)
                        {
                            da.Items.Add(gtdDate.ToString("dd/MM/yyyy"));
                        }
                        else
                        {
                            x.Add(gtdDate.ToString("dd/MM/yyyy"));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Publish(this, "Error in loading GTD dates for the selected scrip" + exc.Message + " : " + exc.StackTrace);
            }
            finally
            {
                // Runs on every path, so da always ends with index 0 selected and w cleared, even
                // after an early return or an error.
                da.SelectedIndex = 0;
                w = false;
            }
        }

        /// <summary>
        /// LoadGTDDates touches da, so off the UI thread the call is queued on the Dispatcher;
        /// BeginInvoke returns before the load has run.
        /// </summary>
        private void ShowGTDDates(string expiry)
        {
            // Comparing the Dispatcher's thread with the current thread decides whether a direct
            // call is allowed.
            if (Dispatcher.Thread != Thread.CurrentThread)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    LoadGTDDates(expiry);
                }));
                return;
            }

            LoadGTDDates(expiry);
        }

        /// <summary>
        /// Same filtering as LoadGTDDatesForSelectedScrip, but the expiry is passed in. Both da and
        /// x are cleared before the seven entries are checked.
        /// </summary>
        private void LoadGTDDates(string expiry)
        {
            DateTime gtdDate = default(DateTime);
            try
            {
                da.Items.Clear();
                // x may be null, so it is cleared only when present. In the loop, x.Add is reached
                // only when w is true.
                if (x != null)
                {
                    x.Clear();
                }

                for (int i = 1; i <= 7; i++)
                {
                    string[] dateParts = Constants.GTDDates[i].Split(new char[] { '/' });
                    gtdDate = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[0]));
                    // An expiry that Convert.ToDateTime cannot parse throws on the first pass, so
                    // the catch publishes an error and no date is added.
                    DateTime expiryDate = Convert.ToDateTime(expiry);
                    if (gtdDate.Date <= expiryDate.Date)
                    {
                        if (!w)
                        {
                            da.Items.Add(gtdDate.ToString("dd/MM/yyyy"));
                        }
                        else
                        {
                            x.Add(gtdDate.ToString("dd/MM/yyyy"));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Publish(this, "Error in loading GTD dates" + exc.Message + " : " + exc.StackTrace);
            }
            finally
            {
                // Like the other loader, it leaves da at index 0 and clears w whether or not the
                // load succeeded.
                da.SelectedIndex = 0;
                w = false;
            }
        }
        #endregion private methods

        #region Internal methods
        /// <summary>
        /// Entry point for reloading the GTD list for the current scrip from any thread. Off the UI
        /// thread the load is queued, and exceptions raised inside it are handled by
        /// LoadGTDDatesForSelectedScrip itself.
        /// </summary>
        internal void RefreshGTDDateList()
        {
            try
            {
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        LoadGTDDatesForSelectedScrip();
                    }));
                }
                else
                {
                    LoadGTDDatesForSelectedScrip();
                }
            }
            catch (Exception exc)
            {
                // This catch covers only errors raised while queuing or during the direct call on
                // the UI thread.
                GeneralEvents.Reference.Publish(this, exc.Message);
            }
        }
        #endregion Internal methods
    }
}
