using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Members of the bulk order composer that its page (BulkOrderComposer.xaml and its
    /// code-behind) reads, each in a plain working form.
    /// </summary>
    public partial class BulkOrderComposer
    {
        /// <summary>
        /// The segments the composer offers, in the order gvBulkOrder_CellValueChanged cycles
        /// through them when it looks an exchange code up.
        /// </summary>
        private static readonly string[] Segments = new string[]
        {
            UIConstants.NSEEquity, UIConstants.NSEFuture, UIConstants.BSEEquity, UIConstants.MCXComm,
            UIConstants.NCDEXComm, UIConstants.BSEFuture, UIConstants.NSECurrency, UIConstants.BSECurrency
        };

        /// <summary>The instruments (company names) of the segment last chosen (GetInstrumentData).</summary>
        private List<string> InstrumentList = new List<string>();

        /// <summary>
        /// The buy/sell values of the rows whose brokerage breakdown includes STT: the equity,
        /// delivery, F&amp;O and cover sides of the composer (EQConstants).
        /// </summary>
        private readonly List<string> SttSymbolList = new List<string>
        {
            EQConstants.EQIY_BUY, EQConstants.EQIY_SELL, EQConstants.EQIYDEL_BUY, EQConstants.EQIYDEL_SELL,
            EQConstants.FO_BUY, EQConstants.FO_SELL, EQConstants.CF_BUY, EQConstants.CF_SELL
        };

        /// <summary>
        /// The scrip codes on which STT is charged: those of the NSE and BSE cash and derivative
        /// masters.
        /// </summary>
        private IEnumerable<string> SttExchangeCodeList
        {
            get
            {
                return MarketData.NCScripmaster.Keys.Concat(MarketData.NFScripmaster.Keys)
                    .Concat(MarketData.BCScripmaster.Keys).Concat(MarketData.BFScripmaster.Keys);
            }
        }

        /// <summary>
        /// Sends the composed orders (Enter in the composer): the order check (IsAllValidated) takes the rows of the order
        /// grid that name a scrip and checks each (its refusal is shown and nothing goes out); the client hands over the
        /// chosen exchange's scrip master (OnLoadScripForOrder, back through UpdateTokenNumber under the exchange's code),
        /// whose scrip codes the orders carry; the rows go as one bulk order request (BulkOrderRequest) of the chosen
        /// exchange for the chosen account, through OnRequestSend; each
        /// sent row is marked Sent, and the request's orders are kept under its request number (pushedOrdersComm), where
        /// the reader of its replies (DispalyCashBulkOrder) finds them.
        /// </summary>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsAllValidated())
                {
                    return;
                }
                List<DataRow> rows = selectedOrderList;
                string exchangeCode = ExchangeCode;
                if (OnLoadScripForOrder != null)
                    OnLoadScripForOrder(this, exchangeCode);
                Dictionary<string, string> master;
                scripMasters.TryGetValue(exchangeCode, out master);
                string tranCode = ((int)Constants.TradeRequestTranCode.BulkOrderRequest).ToString();
                OrderReportHeader header = new OrderReportHeader
                {
                    TranCode = tranCode,
                    RequestNumber = RequestIDGenerator.getRequestID(tranCode, exchangeCode),
                    SessionId = Constants.SessionID.ToString(),
                    UserID = Constants.LoginID,
                };
                Func<string, string> tokenOf = scrip => { string token; return master != null && master.TryGetValue(scrip, out token) ? token : null; };
                BulkOrderRequestCommodity request = BulkOrderRow.ToRequest(rows, exchangeCode, tokenOf, Convert.ToString(cmbAccountID.Text), header);
                pushedOrdersComm[header.RequestNumber] = request.Orders;
                OrderRequestSend(request.ToString());
                rows.ForEach(r => r["OrderStatus"] = "Sent");
            }
            catch (Exception ex)
            {
                LoggerHandling(ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Offers the composer's segments in the segment list (az), which
        /// gvBulkOrder_CellValueChanged checks a found segment against, and their exchanges in the exchange list
        /// (ExchangeComboBox, BulkOrderRow.Exchanges), whose chosen item the send takes; the first (NSE cash) is chosen,
        /// as the first account is.
        /// </summary>
        private void SetInstruments_Price_Trigger()
        {
            try
            {
                az.ItemsSource = Segments.ToList();
                ExchangeComboBox.ItemsSource = BulkOrderRow.Exchanges;
                ExchangeComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                LoggerHandling(ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// The scrip master name (UIConstants) of a segment; empty for a segment the composer
        /// does not know. The currency alias shares the NSE currency master.
        /// </summary>
        private static string GetScripMasterName(string segment)
        {
            switch (segment)
            {
                case UIConstants.NSEEquity: return UIConstants.NSECashScrip;
                case UIConstants.NSEFuture: return UIConstants.NSEDerScrip;
                case UIConstants.BSEEquity: return UIConstants.BSECashScrip;
                case UIConstants.BSEFuture: return UIConstants.BSEDerScrip;
                case UIConstants.MCXComm: return UIConstants.MCXCommScrip;
                case UIConstants.NCDEXComm: return UIConstants.NCDEXCommScrip;
                case UIConstants.NSECurrency:
                case UIConstants.NSECurrencyAlias: return UIConstants.NSECurrencyScrip;
                case UIConstants.BSECurrency: return UIConstants.BSECurrencyScrip;
            }
            return string.Empty;
        }

        /// <summary>
        /// Loads the instruments of a segment (the company names of its scrip master) after the
        /// row's segment changed, and empties the row's instrument, which belonged to the
        /// segment before.
        /// </summary>
        private void GetInstrumentData(string segment, int rowHandle)
        {
            InstrumentList = ScripMasterDS.GetScrips(GetScripMasterName(segment)).Select(s => s.CompanyName).Distinct().ToList();
            gcBulkOrder.SetCellValue(rowHandle, UIConstants.Instrument, string.Empty);
        }

        /// <summary>
        /// After the row's scrip or product type changed (ae raised), its validity is chosen
        /// again: the order type goes back to not entered and Days is emptied; ae is lowered.
        /// </summary>
        private void UpdateGTDGTC(string segment, string instrument)
        {
            try
            {
                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.OrderType, UIConstants.P_NotEntry);
                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Days, string.Empty);
            }
            finally
            {
                ae = false;
            }
        }

        /// <summary>
        /// Sets the row's GTD range for its new scrip: from the first valid day
        /// (GetValidExpiryDates) up to the last valid day, or the scrip's expiry when that comes
        /// first (a contract's order cannot outlive it).
        /// </summary>
        private void SetGTD(string segment, string instrument)
        {
            Tuple<DateTime?, DateTime?> range = GetValidExpiryDates();
            DateTime min = range.Item1.HasValue ? range.Item1.Value : DateTime.Now.AddDays(1d);
            DateTime max = range.Item2.HasValue ? range.Item2.Value : DateTime.Now.AddDays(Constants.EQMYGTDMaxDays);
            DateTime? expiry = GetScripExpiry(segment, instrument);
            if (expiry.HasValue && expiry.Value < max)
            {
                max = expiry.Value;
            }
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MinGTDDate, min);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MaxGTDDate, max);
        }

        /// <summary>
        /// The expiry date of a segment's scrip named by its company name (derivative, commodity
        /// and currency scrips); null when it has none or it does not read as a date.
        /// </summary>
        private static DateTime? GetScripExpiry(string segment, string instrument)
        {
            ScripMaster scrip = ScripMasterDS.GetScrips(GetScripMasterName(segment)).FirstOrDefault(s => s.CompanyName == instrument);
            string expiry = scrip is DerScripMaster ? ((DerScripMaster)scrip).ExpiryDate
                : scrip is CommScripMaster ? ((CommScripMaster)scrip).ExpiryDate
                : scrip is CurrencyScripMaster ? ((CurrencyScripMaster)scrip).ExpiryDate : null;
            DateTime date;
            if (!string.IsNullOrEmpty(expiry) && DateTime.TryParse(expiry, out date))
            {
                return date.Date;
            }
            return null;
        }

        /// <summary>
        /// Empties the order details of a row whose exchange code was not found: order type,
        /// Days, SL price, disclosed quantity and expiry.
        /// </summary>
        private void ClearRowDetails(int rowHandle)
        {
            gcBulkOrder.SetCellValue(rowHandle, UIConstants.OrderType, string.Empty);
            gcBulkOrder.SetCellValue(rowHandle, UIConstants.Days, string.Empty);
            gcBulkOrder.SetCellValue(rowHandle, UIConstants.SL_Price, string.Empty);
            gcBulkOrder.SetCellValue(rowHandle, UIConstants.DisclosedQty, string.Empty);
            gcBulkOrder.SetCellValue(rowHandle, UIConstants.ExpirySchemaDate, string.Empty);
        }

        /// <summary>
        /// The MCX GTD cycle of the focused row's scrip: today's exchange date and the contract's
        /// expiry, each in Constants.DateTimeFormat, joined by Constants.DateSeparator; empty when
        /// the scrip has no expiry.
        /// </summary>
        private string GetCycleStartAndEndTime()
        {
            string instrument = Convert.ToString(gcBulkOrder.GetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Instrument));
            DateTime? expiry = GetScripExpiry(UIConstants.MCXComm, instrument);
            if (!expiry.HasValue)
            {
                return string.Empty;
            }
            return string.Concat(Constants.ExchangeTime.Date.ToString(Constants.DateTimeFormat), Constants.DateSeparator, expiry.Value.ToString(Constants.DateTimeFormat));
        }

        /// <summary>
        /// Sets an NCDEX GTD row's dates from the exchange's session details (x: the session's
        /// start and end): Days and MinGTDDate the next exchange day and MaxGTDDate the session
        /// end, when the next day comes before that end; otherwise nothing is set.
        /// </summary>
        private void ApplyCurrencySessionDetails()
        {
            DateTime end;
            if (x == null || x.Count < 2 || !DateTime.TryParse(Convert.ToString(x[1]), out end))
            {
                return;
            }
            DateTime next = Constants.ExchangeTime.AddDays(1d).Date;
            if (next < end.Date)
            {
                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.Days, next);
                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MinGTDDate, next);
                gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, UIConstants.MaxGTDDate, end);
                TargetOrderTable_NSEEQP.AcceptChanges();
            }
        }

        /// <summary>
        /// Brings the bulk order list stored in the window's resources (BulkData) into the data
        /// grid's table: each entry the table does not hold yet is added as a row with the entry
        /// as its instrument. A missing list adds nothing.
        /// </summary>
        private void Consoidatedata()
        {
            if (BulkData == null)
            {
                return;
            }
            foreach (object entry in BulkData)
            {
                string instrument = Convert.ToString(entry);
                if (TargetOrderTable_NSEEQPS.AsEnumerable().Any(r => Convert.ToString(r["Instrument"]) == instrument))
                {
                    continue;
                }
                DataRow row = TargetOrderTable_NSEEQPS.NewRow();
                row["Instrument"] = instrument;
                TargetOrderTable_NSEEQPS.Rows.Add(row);
            }
            TargetOrderTable_NSEEQPS.AcceptChanges();
        }
    }
}
