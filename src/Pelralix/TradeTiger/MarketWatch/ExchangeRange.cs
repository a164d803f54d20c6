/*
 * Colours one Excel worksheet cell by comparing two fields of a Tick, for a row fixed at
 * construction and a column letter passed on each call. The ValueTypes member chosen decides which
 * pair of fields is compared and which of the up, down or background colours from
 * MKTSettings.Reference is applied. A failure during lookup or colouring is logged through
 * GeneralEvents rather than thrown, so callers get no sign that the cell was left as it was.
 */
#region using directives

using System;
using System.Drawing;
using System.Reflection;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

using Excel = Microsoft.Office.Interop.Excel;

#endregion

namespace Pelralix.TradeTiger.MarketWatch
{
    #region ExchangeRange

    class ExchangeRange
    {
        #region exchange Range Initialization
        readonly Excel.Worksheet _oWorkSheet;
        /// <summary>
        /// Row number appended to the column letters to form the cell address.
        /// </summary>
        private int _iRow;
        public ExchangeRange(Excel.Worksheet oWorkSheet, int iRow)
        {
            _oWorkSheet = oWorkSheet;
            _iRow = iRow;
        }
        #endregion

        #region Exchange Range
        /// <summary>
        /// Selects the comparison ExchangeMethod applies; the sheet column is passed separately and
        /// is not derived from these members.
        /// </summary>
        public enum ValueTypes
        {
            LastTradedPrice,
            NetChageAmount,
            NetChangePercentage,
            Price,

            Volume,
            AskPrice
        }
        #endregion

        #region ExchangeMethod
        internal void ExchangeMethod(ValueTypes type, string column, Tick exchange)
        {
            try
            {
                // The address is the column letters followed by the row, so column "C" with row 12
                // gives "C12"; Missing.Value fills get_Range's optional second cell, making this a
                // single-cell range.
                Excel.Range rangeToExchange = _oWorkSheet.get_Range(column + _iRow.ToString(), Missing.Value);

                switch (type)
                {
                    case ValueTypes.LastTradedPrice:
                        // Above PrevDayClose gives UPColor, below gives DownColor, and equal falls
                        // back to the background; for example, LastTradedPrice 101 against
                        // PrevDayClose 100 is coloured up.
                        if (exchange.LastTradedPrice > exchange.PrevDayClose)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.UPColor);
                        }
                        else if (exchange.LastTradedPrice < exchange.PrevDayClose)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.DownColor);
                        }
                        else
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.BackgroundColor);
                        }
                        break;
                    case ValueTypes.NetChageAmount:
                        // PriceChange is compared with ClosePrice in the same three-way up, down
                        // or background pattern.
                        if (exchange.PriceChange > exchange.ClosePrice)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.UPColor);
                        }
                        else if (exchange.PriceChange < exchange.ClosePrice)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.DownColor);
                        }
                        else
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.BackgroundColor);
                        }
                        break;
                    case ValueTypes.NetChangePercentage:
                        // PerChange is compared with PrevOI in the same three-way pattern.
                        if (exchange.PerChange > exchange.PrevOI)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.UPColor);
                        }
                        else if (exchange.PerChange < exchange.PrevOI)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.DownColor);
                        }
                        else
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.BackgroundColor);
                        }
                        break;
                    case ValueTypes.Price:
                        // ClosePrice above Open is up, below is down, equal is background.
                        if (exchange.ClosePrice > exchange.Open)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.UPColor);
                        }
                        else if (exchange.ClosePrice < exchange.Open)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.DownColor);
                        }
                        else
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.BackgroundColor);
                        }
                        break;
                    case ValueTypes.Volume:
                        // Only two outcomes here: an exact match gives UPColor and any other value
                        // resets to the background, so DownColor is never applied in this case.
                        if (exchange.LastTradedPrice == exchange.PriceConversionFactor)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.UPColor);
                        }
                        else
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.BackgroundColor);
                        }
                        break;
                    case ValueTypes.AskPrice:
                        // An exact match with BidPrice1 gives DownColor and anything else resets
                        // to the background, so UPColor is never applied in this case.
                        if (exchange.LastTradedPrice == exchange.BidPrice1)
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.DownColor);
                        }
                        else
                        {
                            rangeToExchange.Interior.Color = ColorTranslator.ToOle(MKTSettings.Reference.BackgroundColor);
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the exception does not reach the caller.
                GeneralEvents.Reference.LogException(this, ex.Message);
            }
        }
        #endregion
    }
    #endregion
}
