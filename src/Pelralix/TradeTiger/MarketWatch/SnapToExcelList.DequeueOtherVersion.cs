/*
 * Writes one market tick into an Excel worksheet as a single row, using the tick's exchange to
 * pick the row and a list of column headers to pick which tick field goes into each cell.
 * DequeueData first looks up the exchange string in eq, then fills an object array by matching
 * each header in eo against a fixed set of names, and finally assigns that array to the row range
 * in one interop call. Before writing, it checks excelApp through Try, and it calls
 * UpdateVolumeChangeColor on the same row. The boolean result is false only when Excel is
 * unavailable or an interop call throws.
 */
using System;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Excel = Microsoft.Office.Interop.Excel;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        #region public members

        /// <summary>
        /// Returns true both when the tick is written and when it is deliberately skipped, so a
        /// caller can treat false alone as an Excel failure. The tick itself is also changed when
        /// an "O/I" column is present, because OINum is recomputed.
        /// </summary>
        public bool DequeueData(Tick drFetchData)
        {
            // The exchange is compared as a string and must match an entry in eq exactly. Ticks
            // whose exchange is absent are ignored without touching Excel, and they still report
            // success.
            if (!eq.Contains(Convert.ToString(drFetchData.Exch)))
            {
                return true;
            }

            // The zero-based position in eq decides the target row. If eq holds the same exchange
            // more than once, IndexOf returns the first match, so all such ticks land on that one
            // row.
            var index = eq.IndexOf(Convert.ToString(drFetchData.Exch));

            // The array has ez slots, and its positions follow the order of eo. A header that
            // matches no case, including a null one, leaves its slot null.
            var dataToEnter = new object[ez];
            // The loop bound is eo.Count while the array length is ez, so slot i always
            // corresponds to header i.
            for (int i = 0; i < eo.Count; i++)
            {
                // Each header is compared as a string against the exact case labels below. The
                // match is case-sensitive and includes spaces and punctuation such as "O/I Per(%)"
                // and "Depth Total Active Buy Qty.".
                switch (Convert.ToString(eo[i]))
                {
                    case "ExToken":
                        dataToEnter[i] = drFetchData.ExToken;
                        break;
                    case "Exch":
                        dataToEnter[i] = drFetchData.Exch;
                        break;
                    case "Series":
                        dataToEnter[i] = drFetchData.SeriesName;
                        break;
                    case "Ticker":
                        dataToEnter[i] = drFetchData.Name;
                        break;
                    case "Open":
                        dataToEnter[i] = drFetchData.Open;
                        break;
                    case "High":
                        dataToEnter[i] = drFetchData.High;
                        break;
                    case "Low":
                        dataToEnter[i] = drFetchData.Low;
                        break;
                    case "Last":
                        dataToEnter[i] = drFetchData.Last;
                        break;
                    case "Volume":
                        dataToEnter[i] = drFetchData.Vol;
                        break;
                    case "Change":
                        dataToEnter[i] = drFetchData.Change;
                        break;
                    case "Percent":
                        dataToEnter[i] = drFetchData.Per;
                        break;
                    case "Avg Price":
                        dataToEnter[i] = drFetchData.AvgPrice;
                        break;
                    case "TradedQty":
                        dataToEnter[i] = drFetchData.TotalTradedQty;
                        break;
                    case "Time":
                        // Only this column is converted with Convert.ToString before storing, so
                        // the cell receives the text form of Time rather than the raw value.
                        dataToEnter[i] = Convert.ToString(drFetchData.Time);
                        break;
                    case "Turnover":
                        dataToEnter[i] = drFetchData.TurnOver;
                        break;
                    case "Bid Price":
                        dataToEnter[i] = drFetchData.Bid;
                        break;
                    case "Ask Price":
                        dataToEnter[i] = drFetchData.Ask;
                        break;
                    case "Bid Qty":
                        dataToEnter[i] = drFetchData.BidSize;
                        break;
                    case "Ask Qty":
                        dataToEnter[i] = drFetchData.AskSize;
                        break;
                    case "O/I":
                        // OINum is derived as a side effect before the cell is filled. OI is
                        // formatted with no decimals, parsed back as a long and cast to float, so
                        // an OI of 1234.6 becomes "1235", then 1235, then 1235f. The cell itself
                        // still receives the unrounded OI.
                        drFetchData.OINum = (float)Convert.ToInt64(drFetchData.OI.ToString("F0"));
                        dataToEnter[i] = drFetchData.OI;
                        break;
                    case "Prev Close":
                        dataToEnter[i] = drFetchData.Close;
                        break;
                    case "Pre O/I":
                        dataToEnter[i] = drFetchData.PreOI;
                        break;
                    case "O/I Per(%)":
                        dataToEnter[i] = drFetchData.OIPer;
                        break;
                    case "Lower Ckt":
                        dataToEnter[i] = drFetchData.LowCktLmt;
                        break;
                    case "Upper Ckt":
                        dataToEnter[i] = drFetchData.HighCktLmt;
                        break;
                    case "VTT":
                        dataToEnter[i] = drFetchData.Vol;
                        break;
                    case "Ltq":
                        dataToEnter[i] = drFetchData.LTQ;
                        break;
                    case "DayRange":
                        dataToEnter[i] = drFetchData.Day;
                        break;
                    case "FiftyTwoWRange":
                        dataToEnter[i] = drFetchData.Wk52H;
                        break;
                    case "AtTheMoney":
                        dataToEnter[i] = drFetchData.AtTheMoney;
                        break;
                    case "DaysVolume":
                        dataToEnter[i] = drFetchData.DaysVolume;
                        break;
                    case "BSMDelta":
                        dataToEnter[i] = drFetchData.BSMDelta;
                        break;
                    case "BSMGamma":
                        dataToEnter[i] = drFetchData.BSMGamma;
                        break;
                    case "BSMTheta":
                        dataToEnter[i] = drFetchData.BSMTheta;
                        break;
                    case "BSMVega":
                        dataToEnter[i] = drFetchData.BSMVega;
                        break;
                    case "ILBSID":
                        dataToEnter[i] = drFetchData.InventoryLiquidityPercentage;
                        break;
                    case "ILCurrBenDth":
                        dataToEnter[i] = drFetchData.ILCurrentBenchDepth;
                        break;
                    case "ILOrdHitRt":
                        dataToEnter[i] = drFetchData.InventoryLiquidityHitRate;
                        break;
                    case "ILMinBenDth":
                        dataToEnter[i] = drFetchData.ILMinBenchDepth;
                        break;
                    case "ILMaxBenDth":
                        dataToEnter[i] = drFetchData.ILMaxBenchDepth;
                        break;
                    case "ILMineBenDth":
                        dataToEnter[i] = drFetchData.ILMineBenchDepth;
                        break;
                    case "Implied Volatility":
                        dataToEnter[i] = drFetchData.Iv;
                        break;
                    case "PQPercPriorityQty":
                        dataToEnter[i] = drFetchData.PQPriorityQty;
                        break;
                    case "PQUniTCKSPrd":
                        dataToEnter[i] = drFetchData.PQUnitChkSpread;
                        break;
                    case "PQLotSize":
                        dataToEnter[i] = drFetchData.PQLotSize;
                        break;
                    case "PQMaxOdrVal":
                        dataToEnter[i] = drFetchData.PQMaxOrderValue;
                        break;
                    case "PQATS":
                        dataToEnter[i] = drFetchData.PQAtomicTickSpread;
                        break;
                    case "OB Rel Fac":
                        dataToEnter[i] = drFetchData.ObRelaxationFac;
                        break;
                    case "PQMaxOrdQty":
                        dataToEnter[i] = drFetchData.PQMaxOrderQty;
                        break;
                    case "Active Buy Data":
                        dataToEnter[i] = drFetchData.ActiveBuyTableData;
                        break;
                    case "Liquidity Type":
                        dataToEnter[i] = drFetchData.LiquidityType;
                        break;
                    case "Normal Close":
                        dataToEnter[i] = drFetchData.NormalClose;
                        break;
                    case "Snap Time":
                        dataToEnter[i] = drFetchData.SnapTime;
                        break;
                    case "SnapQuoteMode":
                        dataToEnter[i] = drFetchData.SnapQuoteMode;
                        break;
                    case "WeightedPrice":
                        dataToEnter[i] = drFetchData.WeightedPrice;
                        break;
                    case "MarketOpenTime":
                        dataToEnter[i] = drFetchData.MarketOpenTime;
                        break;
                    case "PreOpenPrice":
                        dataToEnter[i] = drFetchData.PreOpenPrice;
                        break;
                    case "PreOpenChangePercentage":
                        dataToEnter[i] = drFetchData.PreOpenQty;
                        break;
                    case "CircuitLimitType":
                        dataToEnter[i] = drFetchData.CircuitLimitType;
                        break;
                    case "CAOpen":
                        dataToEnter[i] = drFetchData.CAOpen;
                        break;
                    case "CAClose":
                        dataToEnter[i] = drFetchData.CAClose;
                        break;
                    case "CAHigh":
                        dataToEnter[i] = drFetchData.CAHigh;
                        break;
                    case "CALow":
                        dataToEnter[i] = drFetchData.CALow;
                        break;
                    case "BATU":
                        dataToEnter[i] = drFetchData.BATU;
                        break;
                    case "SATU":
                        dataToEnter[i] = drFetchData.SATU;
                        break;
                    case "OBATU":
                        dataToEnter[i] = drFetchData.OBATU;
                        break;
                    case "OSATU":
                        dataToEnter[i] = drFetchData.OSATU;
                        break;
                    case "Depth Buyer Count":
                        dataToEnter[i] = drFetchData.DepthBuyerCount;
                        break;
                    case "Depth Seller Count":
                        dataToEnter[i] = drFetchData.DepthSellerCount;
                        break;
                    case "Depth Active Buy":
                        dataToEnter[i] = drFetchData.ActiveBuy;
                        break;
                    case "Depth Active Sell":
                        dataToEnter[i] = drFetchData.ActiveSell;
                        break;
                    case "Depth Total Active Buy Qty.":
                        dataToEnter[i] = drFetchData.TotalActiveBuy;
                        break;
                    case "Depth Total Active Sell Qty.":
                        dataToEnter[i] = drFetchData.TotalActiveSell;
                        break;
                    case "Depth PQ Highest Bid":
                        dataToEnter[i] = drFetchData.PQHighestBid;
                        break;
                    case "Depth PQ Strongest Bid":
                        dataToEnter[i] = drFetchData.PQStrongestBid;
                        break;
                    case "Depth PQ Strongest Bid Qty.":
                        dataToEnter[i] = drFetchData.PQStrongestBidQty;
                        break;
                    case "Depth PQ Lowest Offer":
                        dataToEnter[i] = drFetchData.PQLowestOffer;
                        break;
                    case "Depth PQ Strongest Offer":
                        dataToEnter[i] = drFetchData.PQStrongestOffer;
                        break;
                    case "Depth PQ Strongest Offer Qty.":
                        dataToEnter[i] = drFetchData.PQStrongestOfferQty;
                        break;
                    case "Depth PQ Bestfive Buy Rate":
                        dataToEnter[i] = drFetchData.PQBestFiveBuyRate;
                        break;
                    case "Depth PQ Bestfive Buy Qty.":
                        dataToEnter[i] = drFetchData.PQBestFiveBuyQty;
                        break;
                    case "Depth PQ Bestfive Buy Orders":
                        dataToEnter[i] = drFetchData.PQBestFiveBuyOrders;
                        break;
                }
            }

            // When ez is zero the array is empty and there is nothing to place. Excel is not
            // touched, GetColumnNameForExcel is not called, and the method falls through to return
            // true.
            if (ez != 0)
            {
                // The result is used as the column letters of the right edge of the row range. It
                // is built from the starting column "A" and the slot count ez, so the range width
                // follows the array length.
                string endCellRange = GetColumnNameForExcel("A", ez);
                try
                {
                    // A null excelApp or a false result from Try stops the write before any
                    // worksheet access, and the method reports false without building the range.
                    if (excelApp == null || !Try(excelApp))
                    {
                        return false;
                    }
                    // The range covers one row, from column A to endCellRange. The row is index +
                    // 9, so the first exchange in eq (index 0) goes to row 9, and index 3 goes to
                    // row 12.
                    range = worksheet.Range["A" + (index + 9).ToString(), endCellRange + (index + 9).ToString()];
                    // The colour update runs on the same row number before the values are written.
                    // It runs even when fc later blocks the value write.
                    UpdateVolumeChangeColor(drFetchData, index + 9);
                    // The values are written only when fc is false and Try succeeds again on this
                    // second check. When fc is true, the method still returns true although the
                    // row's values were left unchanged.
                    if (!fc && excelApp != null && Try(excelApp))
                    {
                        // Type.Missing fills the optional argument of the parameterised Value
                        // property. The one-dimensional array fills the single-row range from left
                        // to right in one COM call, instead of one call per cell.
                        range.Value[Type.Missing] = dataToEnter;
                    }
                }
                catch (COMException)
                {
                    // A failed interop call is reported as false instead of propagating. By then,
                    // UpdateVolumeChangeColor may already have changed the row.
                    return false;
                }
                catch (TargetInvocationException)
                {
                    // Exceptions raised through reflection-based invocation during the Excel calls
                    // are treated the same way as COM failures and reported as false.
                    return false;
                }
            }
            // Success here covers three outcomes: the row was written, fc suppressed the write
            // after the colour update, or ez was zero and Excel was not used.
            return true;
        }
        #endregion
    }
}
