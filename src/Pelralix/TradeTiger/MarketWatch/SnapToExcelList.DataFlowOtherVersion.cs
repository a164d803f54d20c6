#region using directives

using System;
using System.Globalization;
using System.Linq;

using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

using Excel = Microsoft.Office.Interop.Excel;
using DevExpress.Xpf.Grid;

#endregion

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        #region Value_Color
        private void Value_Color(Tick tick, int iRow)
        {
            try
            {
                // Colouring is skipped when turned off or when the tick's exchange is not
                // recognised, so those rows keep whatever fill they already had.
                if (Constants.IsSnapColorDisabled) return;
                if (Helper.GetExchangeID(tick.Exchange) < 0) return;
                var exchangeRange = new ExchangeRange(worksheet, iRow);

                // Each coloured field is found by its position in eo plus two, as column A holds
                // the exchange id; for example, LastTradedPrice at index 2 becomes column 4 for
                // GetColumnName, giving a cell such as D plus the row number.
                if (eo.Contains(TagsValue.LastTradedPrice))
                    exchangeRange.ExchangeMethod(ExchangeRange.ValueTypes.LastTradedPrice, GetColumnName(string.Empty, eo.IndexOf(TagsValue.LastTradedPrice) + 2), tick);

                if (eo.Contains(TagsValue.NetChageAmount))
                    exchangeRange.ExchangeMethod(ExchangeRange.ValueTypes.NetChageAmount, GetColumnName(string.Empty, eo.IndexOf(TagsValue.NetChageAmount) + 2), tick);

                if (eo.Contains(TagsValue.NetChagePercentage))
                    exchangeRange.ExchangeMethod(ExchangeRange.ValueTypes.NetChangePercentage, GetColumnName(string.Empty, eo.IndexOf(TagsValue.NetChagePercentage) + 2), tick);

                if (eo.Contains(TagsValue.Price))
                    exchangeRange.ExchangeMethod(ExchangeRange.ValueTypes.Price, GetColumnName(string.Empty, eo.IndexOf(TagsValue.Price) + 2), tick);

                if (eo.Contains(TagsValue.Volume))
                    exchangeRange.ExchangeMethod(ExchangeRange.ValueTypes.Volume, GetColumnName(string.Empty, eo.IndexOf(TagsValue.Volume) + 2), tick);

                if (eo.Contains(TagsValue.AskPrice))
                    exchangeRange.ExchangeMethod(ExchangeRange.ValueTypes.AskPrice, GetColumnName(string.Empty, eo.IndexOf(TagsValue.AskPrice) + 2), tick);

            }
            catch (Exception ex)
            {
                // Any error while colouring one row is logged and dropped, so one bad tick does
                // not stop the remaining rows from updating.
                GeneralEvents.Reference.LogException(this, string.Format("Error updating changed range {0}", ex.Message, ex.StackTrace));
            }
        }


        #endregion

        internal void StartListening()
        {
            ex = true;
        }

        internal void StopListening()
        {
            // While listening is off, the exchanges of all current ticks are collected again so
            // ChangeListIfRequired can compare them with the new set.
            ex = false;
            eq.Clear();
            foreach (var tick in myWatchItems)
            {
                eq.Add(tick.Exchange);
            }
            ChangeListIfRequired();
        }

        #region Update_Feild_From_Datagrid
        private void Update_Feild_From_Datagrid()
        {
            eo.Clear();
            // The grid's "Exchange" column is written to A1 as "Exchange Id", so only the
            // remaining columns are counted here and placed from column B onward.
            int filedCount = marketWatchControl1.grdView.Columns.Count - 1;
            var oPhyResult = new string[filedCount];
            worksheet.Range[@"A1".ToString(CultureInfo.InvariantCulture), @"A1".ToString(CultureInfo.InvariantCulture)].Value = "Exchange Id";
            foreach (var column in marketWatchControl1.grdView.Columns.Where(column => column.FieldName != "Exchange"))
            {
                // Headers are placed in the same order as the fields are added to eo, whatever
                // the visible position of each column.
                oPhyResult[eo.Count] = column.Header.ToString();
                // The position of a field in eo sets its sheet column: index 0 maps to column 2 in
                // Value_Color, so eo must be rebuilt whenever the grid's columns change.
                eo.Add(column.FieldName);
            }

            ez = filedCount;
            Start_Sanping();
        }
        #endregion

        private void Start_Data_Flow()
        {
            marketWatchControl1._MarketWatchBal.StartDataFlow();
        }

        #region Stop_Sanping
        private void Stop_Sanping()
        {
            marketWatchControl1.StopDataFlow();
        }
        #endregion

        #region Get_Columns_to_List
        private void Get_Columns_to_List()
        {
            // Appends without clearing eo, so calling this after Update_Feild_From_Datagrid would
            // give duplicate fields and shift the column mapping.
            foreach (var column in marketWatchControl1.grdView.Columns.Where(column => column.FieldName != "Exchange"))
            {
                eo.Add(column.FieldName);
            }
        }
        #endregion
        private void Unwire_Live_Data()
        {
            marketWatchControl1.IsSnapStopped = true;
        }
    }
}
