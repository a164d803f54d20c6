using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CUCommon;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Members of the bulk order composer that its order check (IsAllValidated, which the send runs first) reads and that
    /// each in a plain working form over the composer's own order grid.
    /// </summary>
    public partial class BulkOrderComposer
    {
        /// <summary>The grid whose rows the check walks: the composer's order grid (gcBulkOrder, bound to TargetOrderTable_NSEEQP).</summary>
        private GridControl BulkOrderList
        {
            get { return gcBulkOrder; }
        }

        /// <summary>The rows the send takes (those that name a scrip), as UpdateModelList last found them.</summary>
        private List<DataRow> selectedOrderList = new List<DataRow>();

        /// <summary>The side and the exchange of the rows checked so far; each check starts them empty.</summary>
        private string transactionType = string.Empty;
        private string exchange = string.Empty;

        /// <summary>
        /// The products a row may name: the check reads a row's product under Product, which the composer's table does not
        /// hold (its ProductType cell only resets the row's validity), so a row names none and goes as a plain order of the
        /// bulk request (BulkorderItemComm carries no product).
        /// </summary>
        private readonly List<string> productTypeList = new List<string> { string.Empty };

        /// <summary>The sides a row may take: BUY, or SELL (a row's IsBuy read as a side).</summary>
        private readonly List<string> transactionTypeList = new List<string> { "BUY", "SELL" };

        /// <summary>The validities of the composer's rows: a day order, or GTD when the row's GTDActive is set.</summary>
        private readonly List<string> validityTypeList = new List<string> { "DAY", "GTD" };

        /// <summary>The scrip a currency row's tick size is read from.</summary>
        private object scripObject;
        private CurrencyScripMaster currencyScripMaster;

        /// <summary>The short name of the chosen exchange (ExchangeComboBox), empty when none is chosen: the exchange of the bulk request.</summary>
        private string ExchangeCode
        {
            get
            {
                ExchangeName chosen = ExchangeComboBox.SelectedItem as ExchangeName;
                return chosen != null && chosen.ExchShortName != null ? chosen.ExchShortName : string.Empty;
            }
        }

        /// <summary>
        /// The exchange of a row of the order grid: the code of its segment's exchange (Segments and BulkOrderRow.Exchanges
        /// stand in one order); a row that names no segment goes on the chosen exchange (ExchangeCode).
        /// </summary>
        private string RowExchange(int rowHandle)
        {
            int segment = Array.IndexOf(Segments, Convert.ToString(BulkOrderList.GetCellValue(rowHandle, UIConstants.Segment)));
            return segment < 0 ? ExchangeCode : BulkOrderRow.Exchanges[segment].ExchShortName;
        }

        /// <summary>The text of a number cell of a row; a cell the composer leaves empty (no disclosed quantity, no trigger) reads as 0.</summary>
        private string NumberCell(int rowHandle, string column)
        {
            string text = Convert.ToString(BulkOrderList.GetCellValue(rowHandle, column));
            return text.Length == 0 ? "0" : text;
        }

        /// <summary>Starts a check: the rows of the order grid that name a scrip are the ones to send, with no side or exchange taken yet.</summary>
        private void UpdateModelList()
        {
            selectedOrderList = TargetOrderTable_NSEEQP.Rows.Cast<DataRow>().Where(r => !string.IsNullOrEmpty(Convert.ToString(r["Instrument"]))).ToList();
            transactionType = string.Empty;
            exchange = string.Empty;
        }

        /// <summary>The instrument type of the exchange's scrip of that name (FUTCOM, FUTCUR ...); null for a scrip the masters do not hold.</summary>
        private string GetInstrumentType(string exchangeCode, string symbol)
        {
            object scrip = Common.GetScripMaster(exchangeCode, Common.GetScripKey(exchangeCode, symbol));
            return scrip is DerScripMaster ? ((DerScripMaster)scrip).InstrumentType
                : scrip is CommScripMaster ? ((CommScripMaster)scrip).InstrumentType
                : scrip is CurrencyScripMaster ? ((CurrencyScripMaster)scrip).InstrumentType : null;
        }

        /// <summary>The lot size of the exchange's scrip of that name; 0 for a scrip without one.</summary>
        private long GetLotSize(string exchangeCode, string symbol)
        {
            object scrip = Common.GetScripMaster(exchangeCode, Common.GetScripKey(exchangeCode, symbol));
            return scrip is DerScripMaster ? ((DerScripMaster)scrip).LotSize
                : scrip is CommScripMaster ? ((CommScripMaster)scrip).LotSize
                : scrip is CurrencyScripMaster ? (long)((CurrencyScripMaster)scrip).LotSize : 0L;
        }

        /// <summary>
        /// A GTD date of a cash row: it must read as a date within the allowed range (both days included); else false
        /// with the message to show.
        /// </summary>
        private Tuple<bool, string> ValidateGtdDate(string gtdDate, string exchangeCode, DateTime fromDate, DateTime toDate)
        {
            DateTime date;
            if (!DateTime.TryParse(gtdDate, out date))
            {
                return Tuple.Create(false, "Invalid date in date field.");
            }
            if (date.Date < fromDate.Date || date.Date > toDate.Date)
            {
                return Tuple.Create(false, "Invalid date entered. Make the date fall within the allowed range.");
            }
            return Tuple.Create(true, (string)null);
        }

        /// <summary>
        /// A disclosed quantity must be at least a tenth of the order's quantity, no more than it and a multiple of the lot
        /// size (the composer's disclosed-quantity rules); a refusal is shown and gives false.
        /// </summary>
        private bool ValidateDisclosedQty(long disclosedQty, long qty, long lotSize, string exchangeCode)
        {
            string message = disclosedQty > qty ? "Disclosed quantity cannot be more than the quantity."
                : disclosedQty * 10 < qty ? "Disclosed quantity must be at least 10% of the quantity."
                : lotSize > 0 && disclosedQty % lotSize != 0 ? "Disclosed quantity must be a multiple of the lot size - " + lotSize + "." : null;
            if (message != null)
            {
                CustomMessageBox.CustomMessageBox.Show(message, Constants.ProductName);
            }
            return message == null;
        }

        /// <summary>
        /// The activation of the BTPlus product after its terms (BTPlusTnC) are accepted: a trial offer that its provider
        /// grants, whose rule the program does not know, so it refuses.
        /// </summary>
        private bool ActivateBTPlus()
        {
            return false;
        }

        /// <summary>The BTPlus terms' accept action: the acceptance goes to the log (the activation itself is ActivateBTPlus).</summary>
        private void OnBTPlusActivated()
        {
            GeneralEvents.Reference.WriteLog("BulkOrderComposer", "BTPlus terms accepted");
        }
    }
}
