/*
 * Builds the shared _lstReportColumn array of ReportColumnStructure entries from a list of column
 * keys: one entry per key, in input order, followed by three fixed trailing entries. Each key
 * first gets a sub-grid name and display name by exact comparison against a few Ids.s263 lookups,
 * with a fallback pair for all other keys. Its trimmed, upper-cased form then sets a parameter, a
 * fixed grid index and whether the column is included in the grid. Known keys take grid indexes 0
 * to 39, the trailing entries take 40 to 42, and unknown keys become their own parameter and stay
 * out of the grid. Any exception is logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using DevExpress.Data.Filtering;
using Pelralix.TradeTiger.ReportServices;
namespace Pelralix.TradeTiger.OrderReport
{
    public partial class NewReportColumns
    {
        /// <summary>
        /// Replaces _lstReportColumn with a new array sized to the key count plus three, and fills
        /// it in place. Nothing is returned, so callers read the result from the field afterwards.
        /// Duplicate keys are not merged: each one yields its own entry, and all of them carry the
        /// same grid index.
        /// </summary>
        public void CreateFNOOrderReportColumns(List<string> CashOrderReportColumnsNew)
        {
            // A null list throws at Count before the field is reassigned, so the previous array is
            // kept. A failure after the allocation leaves the new, partly filled array in the
            // field.
            try
            {
                // Creating Report Columns Array
                _lstReportColumn = new ReportColumnStructure[CashOrderReportColumnsNew.Count + 3];

                // Populating with ReportColumnStructure
                for (int i = 0; i < _lstReportColumn.Length; i++)
                {
                    // Puts an instance in every slot, including the three trailing ones, before
                    // any field is written by index below.
                    _lstReportColumn[i] = new ReportColumnStructure();
                }

                // Serves as both the write position and the count of processed keys. After the
                // loop it equals CashOrderReportColumnsNew.Count, which is the first of the three
                // slots reserved for the trailing entries.
                int intColumnIndex = 0;
                #region Creating new structure
                foreach (string str in CashOrderReportColumnsNew)
                {
                    // The raw key is stored exactly as given, with no trim and no case change.
                    _lstReportColumn[intColumnIndex].strDisplayOptions = str;
                    #region Creating Report Column

                    #region SubGrids
                    // These are exact, case-sensitive comparisons on the untrimmed key. A key with
                    // stray spaces or different casing can still match a case in the switch below,
                    // yet fall through to the fallback sub-grid branch here.
                    if (
                            // RecentActivity
                            str == Ids.s263(10091)

                            // Trigger
                            || str == Ids.s263(10102)

                            // SLTrigger
                            || str == Ids.s263(10111))
                    {
                        // All three keys in this group share one sub-grid name and one display
                        // name.
                        _lstReportColumn[intColumnIndex].strSubGridName = Ids.s263(10122);
                        _lstReportColumn[intColumnIndex].strDisplayName = Ids.s263(3855);
                        // This is the only branch that sets blnSubGrid. The other two branches
                        // leave it at whatever value the new instance started with.
                        _lstReportColumn[intColumnIndex].blnSubGrid = true;
                    }

                    // BasketItem
                    else if (str == Ids.s263(10133))
                    {
                        // Uses the same sub-grid name as the group above but a different display
                        // name, and blnSubGrid is not set here.
                        _lstReportColumn[intColumnIndex].strSubGridName = Ids.s263(10122);
                        _lstReportColumn[intColumnIndex].strDisplayName = Ids.s263(3866);
                    }
                    else
                    {
                        // Covers every key not matched above. The third trailing entry reuses this
                        // same sub-grid name and display-name pair.
                        _lstReportColumn[intColumnIndex].strSubGridName = Ids.s263(10140);
                        _lstReportColumn[intColumnIndex].strDisplayName = Ids.s263(3842);
                    }
                    #endregion

                    #region Not Include
                    // Matching is on the trimmed, upper-cased key, so " userid " and "UserID" both
                    // reach the USERID case. ToUpper uses the current culture. Every branch writes
                    // to the slot at intColumnIndex, so the grid index comes from the key, not
                    // from the key's position in the list.
                    switch (str.Trim().ToUpper())
                    {
                        #region Master Grid

                        // Each master-grid case sets a fixed intGridIndex that does not depend on
                        // input order. For example, the input ["OrderStatus", "UserID"] puts index
                        // 30 in slot 0 and index 1 in slot 1.
                        case "CONTROL": // Control
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(20);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 0;
                            break;
                        case "USERID": // UserID
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(12692);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 1;
                            break;
                        case "MTHORDERID": // MTH Order ID
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13268);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 2;
                            break;
                        case "EXCHORDERID": // Exchange Order ID
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13285);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 3;
                            break;
                        case "INFORMATION": // Information
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13306);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 4;
                            break;
                        case "DATETIME": // DateTime
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13325);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 5;
                            break;
                        case "USERORDERID": // User Order ID
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13348);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 6;
                            break;
                        case "EXCHANGE": // Exchange
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13373);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 7;
                            break;
                        case "INSTRUMENTID": // Instrument ID
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13398);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 8;
                            break;
                        case "TRADINGSYMBOL": // TradingSymbol
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13419);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 9;
                            break;
                        // The entries from here to LTINSTRUMENTID fill consecutive indexes 10 to
                        // 13, continuing the sequence without gaps.
                        case "HTIDENTIFIERNAME": // High TradingSymbol
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13448);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 10;
                            break;
                        case "LTIDENTIFIERNAME": // Low TradingSymbol
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13475);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 11;
                            break;
                        case "HTINSTRUMENTID": // High Instrument ID
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13502);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 12;
                            break;
                        case "LTINSTRUMENTID": // Low Instrument ID
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13537);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 13;
                            break;
                        case "ORDERTYPE": // Order Type
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13564);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 14;
                            break;
                        case "ORDERQTYPE": // Qualifier
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13587);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 15;
                            break;
                        case "EXPIRYDATE": // Expiry
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13624);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 16;
                            break;
                        case "FOWPRICE": // 52 Week High
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13651);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 17;
                            break;
                        // The assignment order is swapped in this case and the next three, which
                        // has no effect because the fields are independent.
                        case "FOWDATE": // FOW Date
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13672);
                            _lstReportColumn[intColumnIndex].intGridIndex = 18;
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            break;
                        case "TRADETIME": // Trade Time
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(12955);
                            _lstReportColumn[intColumnIndex].intGridIndex = 19;
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            break;
                        case "HITOHID": // 52 Week Low
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(12962);
                            _lstReportColumn[intColumnIndex].intGridIndex = 20;
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            break;
                        case "LITOLID": // Week Low Date
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(12969);
                            _lstReportColumn[intColumnIndex].intGridIndex = 21;
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            break;
                        // The index sequence continues at 22 after the four cases above, which
                        // take 18 to 21.
                        case "ORDERSIDE": // Side
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13699);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 22;
                            break;
                        case "TRIGGERPRICE": // Trigger Price
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13720);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 23;
                            break;
                        case "LIMITPRICE": // LimitPrice
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13745);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 24;
                            break;
                        case "ORDERLOTSIZE": // LotSize
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13776);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 25;
                            break;
                        case "ORDERQUANTITY": // Qty
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13799);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 26;
                            break;
                        // These two keys differ only by the NEW prefix and map to adjacent indexes
                        // 26 and 27.
                        case "NEWORDERQUANTITY": // RemQty
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13822);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 27;
                            break;
                        case "MTHFILLQTY": // MTH FillQty
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13847);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 28;
                            break;
                        case "ORDERMODIFYCOUNT": // Mdfcnt
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13864);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 29;
                            break;
                        case "ORDERSTATUS": // Status
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13883);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 30;
                            break;
                        case "COMPLETIONTIME": // Completion Time
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13902);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 31;
                            break;
                        // This is the last case with blnIncludeInGrid set to true. Every case from
                        // CONTROL up to here, indexes 0 to 32, goes into the grid.
                        case "AVGPRICE": // AvgPrice
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13931);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = true;
                            _lstReportColumn[intColumnIndex].intGridIndex = 32;
                            break;
                        // From here through ORDERSFLAG, the entries still get a parameter and
                        // indexes 33 to 39, but blnIncludeInGrid is false.
                        case "DIVQTY": // DIV Qty
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13948);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            _lstReportColumn[intColumnIndex].intGridIndex = 33;
                            break;
                        case "RATIOFACTOR1": // Ratio Factor1
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13961);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            _lstReportColumn[intColumnIndex].intGridIndex = 34;
                            break;
                        case "RATIOFACTOR2": // Ratio Factor2
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(13982);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            _lstReportColumn[intColumnIndex].intGridIndex = 35;
                            break;
                        case "BONUSFACTOR1": // Bonus Factor1
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(14007);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            _lstReportColumn[intColumnIndex].intGridIndex = 36;
                            break;
                        case "BONUSFACTOR2": // Bonus Factor2
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(14026);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            _lstReportColumn[intColumnIndex].intGridIndex = 37;
                            break;
                        case "CIDENTIFIER": // CIDentifier
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(14049);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            _lstReportColumn[intColumnIndex].intGridIndex = 38;
                            break;
                        // This key's parameter lookup number lies well outside the range used by
                        // the neighbouring cases, unlike the mostly ascending numbers above.
                        case "ORDERSFLAG": // SI Flag
                            _lstReportColumn[intColumnIndex].strParameter = Ids.s263(10720);
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            _lstReportColumn[intColumnIndex].intGridIndex = 39;
                            break;

                        #endregion

                        // Any unrecognised key, including a key that matched only a sub-grid
                        // comparison above, ends up here.
                        default:
                            // The untrimmed original key becomes the parameter, and intGridIndex
                            // is not assigned in this branch.
                            _lstReportColumn[intColumnIndex].strParameter = str;
                            _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;
                            break;
                    }
                    #endregion
                    #endregion

                    // Advances to the next slot. The loop visits each key once, so after the last
                    // key the index lands exactly on the first reserved trailing slot.
                    intColumnIndex = intColumnIndex + 1;
                }
                #endregion

                #region Adding Additional Rows
                // The first trailing entry uses one lookup as both its display option and its
                // parameter. With five keys the array has length 8, the loop fills slots 0 to 4,
                // and the trailing entries go into slots 5, 6 and 7.
                _lstReportColumn[intColumnIndex].strDisplayOptions = Ids.s263(7963);
                _lstReportColumn[intColumnIndex].strParameter = Ids.s263(7963);
                _lstReportColumn[intColumnIndex].strDisplayName = Ids.s263(14072);
                _lstReportColumn[intColumnIndex].strSubGridName = Ids.s263(10140);
                // The trailing entries continue the fixed numbering at 40, 41 and 42, right after
                // the highest master-grid index, 39.
                _lstReportColumn[intColumnIndex].intGridIndex = 40;
                // All three trailing entries are excluded from the grid.
                _lstReportColumn[intColumnIndex].blnIncludeInGrid = false;

                // The second trailing entry shares its display name with the first. It differs
                // only in its display option and parameter, which again match each other.
                _lstReportColumn[intColumnIndex + 1].strDisplayOptions = Ids.s263(14093);
                _lstReportColumn[intColumnIndex + 1].strParameter = Ids.s263(14093);
                _lstReportColumn[intColumnIndex + 1].strDisplayName = Ids.s263(14072);
                _lstReportColumn[intColumnIndex + 1].strSubGridName = Ids.s263(10140);
                _lstReportColumn[intColumnIndex + 1].intGridIndex = 41;
                _lstReportColumn[intColumnIndex + 1].blnIncludeInGrid = false;

                // The third trailing entry takes the fallback display name used for ordinary keys
                // instead of the name shared by the two entries above.
                _lstReportColumn[intColumnIndex + 2].strDisplayOptions = Ids.s263(14102);
                _lstReportColumn[intColumnIndex + 2].strParameter = Ids.s263(14102);
                _lstReportColumn[intColumnIndex + 2].strDisplayName = Ids.s263(3842);
                _lstReportColumn[intColumnIndex + 2].strSubGridName = Ids.s263(10140);
                // The last slot is index Count + 2, which is the final element of the array
                // allocated with Count + 3.
                _lstReportColumn[intColumnIndex + 2].intGridIndex = 42;
                _lstReportColumn[intColumnIndex + 2].blnIncludeInGrid = false;
                #endregion
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, after a lookup prefix. The stack trace is
                // dropped, and the caller continues with whatever _lstReportColumn currently
                // holds.
                logger.Error(Ids.s263(14113) + ex.Message);
            }
        }

    }
}
