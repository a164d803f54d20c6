/*
 * Builds the column descriptions for several limit and turnover report grids. Each description is
 * a set of ReportColumnStructure entries whose field key, display name, header alignment and group
 * come from TSResource.GetEnglishResource lookups. Four of the methods replace the shared
 * dataTransactionItemFieldsColl array, so the last one called decides what that array holds; the
 * commodity statement method instead refills the separate commoditylimitstatementgridcolumns list.
 * The two fixed layouts hard-code their entries, while the three list-driven methods turn each
 * caller-supplied column string into one entry in list order, choosing alignment, group or display
 * name by comparing the string against resource values. The list-driven methods catch any
 * exception and raise OnErrorEvent with a resource prefix plus the exception text instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class NewReportColumns
    {
        #region NetTurnOverDetailsColumns

        /// <summary>
        /// Lays out a fixed 18-column turnover grid in which array position and OrdinalPosition are
        /// set independently. Across the 18 entries OrdinalPosition takes each value from 0 to 17
        /// exactly once, so a new column needs a free number or a shift of the others. There is no
        /// try/catch here, so a failing resource lookup propagates to the caller.
        /// </summary>
        public void CreateNetTurnOverDetailsColumns()
        {
            // Replaces whatever array an earlier Create call left in the shared field. The literal
            // size must match the number of entries filled below, because writing index 18 or
            // beyond would throw IndexOutOfRangeException.
            dataTransactionItemFieldsColl = new ReportColumnStructure[18];

            // Each slot gets a fresh ReportColumnStructure before any property is set, so every
            // entry starts from a new instance's defaults rather than from an earlier layout's
            // entry.
            for (int i = 0; i < dataTransactionItemFieldsColl.Length; i++)
            {
                dataTransactionItemFieldsColl[i] = new ReportColumnStructure();
            }

            // Entry 0 has OrdinalPosition 1 and entry 1 has OrdinalPosition 0, so their order by
            // position is the reverse of their array order. This entry also uses different
            // resource IDs for PropertyField and PropertyName, whereas entries 1 and 2 reuse one
            // ID for both.
            dataTransactionItemFieldsColl[0].PropertyField = TSResource.GetEnglishResource(15337);
            dataTransactionItemFieldsColl[0].PropertyName = TSResource.GetEnglishResource(15356);
            dataTransactionItemFieldsColl[0].GroupName = TSResource.GetEnglishResource(3842);
            dataTransactionItemFieldsColl[0].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[0].Visible = true;
            dataTransactionItemFieldsColl[0].OrdinalPosition = 1;

            dataTransactionItemFieldsColl[1].PropertyField = TSResource.GetEnglishResource(20);
            dataTransactionItemFieldsColl[1].PropertyName = TSResource.GetEnglishResource(20);
            dataTransactionItemFieldsColl[1].GroupName = TSResource.GetEnglishResource(3842);
            dataTransactionItemFieldsColl[1].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[1].Visible = true;
            dataTransactionItemFieldsColl[1].OrdinalPosition = 0;

            dataTransactionItemFieldsColl[2].PropertyField = TSResource.GetEnglishResource(12969);
            dataTransactionItemFieldsColl[2].PropertyName = TSResource.GetEnglishResource(12969);
            dataTransactionItemFieldsColl[2].GroupName = TSResource.GetEnglishResource(3842);
            dataTransactionItemFieldsColl[2].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[2].Visible = true;
            dataTransactionItemFieldsColl[2].OrdinalPosition = 2;

            dataTransactionItemFieldsColl[3].PropertyField = TSResource.GetEnglishResource(15377);
            dataTransactionItemFieldsColl[3].PropertyName = TSResource.GetEnglishResource(15400);
            dataTransactionItemFieldsColl[3].GroupName = TSResource.GetEnglishResource(3842);
            dataTransactionItemFieldsColl[3].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[3].Visible = true;
            dataTransactionItemFieldsColl[3].OrdinalPosition = 3;

            // From here most entries use header alignment 10122 with IsNumericField true. The
            // group switches between 3866 and 3855 from entry to entry, so each column's group has
            // to be checked on its own rather than by range.
            dataTransactionItemFieldsColl[4].PropertyField = TSResource.GetEnglishResource(9278);
            dataTransactionItemFieldsColl[4].PropertyName = TSResource.GetEnglishResource(14646);
            dataTransactionItemFieldsColl[4].GroupName = TSResource.GetEnglishResource(3866);
            dataTransactionItemFieldsColl[4].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[4].IsNumericField = true;
            dataTransactionItemFieldsColl[4].Visible = true;
            dataTransactionItemFieldsColl[4].OrdinalPosition = 9;

            // Entry 5, like entry 8, sets no IsNumericField, so it keeps whatever value a new
            // ReportColumnStructure starts with even though it shares group 3855 with numeric
            // entries.
            dataTransactionItemFieldsColl[5].PropertyField = TSResource.GetEnglishResource(9522);
            dataTransactionItemFieldsColl[5].PropertyName = TSResource.GetEnglishResource(15425);
            dataTransactionItemFieldsColl[5].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[5].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[5].Visible = true;
            dataTransactionItemFieldsColl[5].OrdinalPosition = 10;

            dataTransactionItemFieldsColl[6].PropertyField = TSResource.GetEnglishResource(9543);
            dataTransactionItemFieldsColl[6].PropertyName = TSResource.GetEnglishResource(14855);
            dataTransactionItemFieldsColl[6].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[6].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[6].IsNumericField = true;
            dataTransactionItemFieldsColl[6].Visible = true;
            dataTransactionItemFieldsColl[6].OrdinalPosition = 11;

            dataTransactionItemFieldsColl[7].PropertyField = TSResource.GetEnglishResource(9323);
            dataTransactionItemFieldsColl[7].PropertyName = TSResource.GetEnglishResource(14678);
            dataTransactionItemFieldsColl[7].GroupName = TSResource.GetEnglishResource(3866);
            dataTransactionItemFieldsColl[7].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[7].IsNumericField = true;
            dataTransactionItemFieldsColl[7].Visible = true;
            dataTransactionItemFieldsColl[7].OrdinalPosition = 12;

            dataTransactionItemFieldsColl[8].PropertyField = TSResource.GetEnglishResource(9566);
            dataTransactionItemFieldsColl[8].PropertyName = TSResource.GetEnglishResource(15450);
            dataTransactionItemFieldsColl[8].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[8].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[8].Visible = true;
            dataTransactionItemFieldsColl[8].OrdinalPosition = 13;

            // Entries 9 and 10 pair IsNumericField true with header alignment 10140, the value the
            // leading text columns use, while the other numeric entries here use 10122.
            dataTransactionItemFieldsColl[9].PropertyField = TSResource.GetEnglishResource(9589);
            dataTransactionItemFieldsColl[9].PropertyName = TSResource.GetEnglishResource(14874);
            dataTransactionItemFieldsColl[9].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[9].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[9].IsNumericField = true;
            dataTransactionItemFieldsColl[9].Visible = true;
            dataTransactionItemFieldsColl[9].OrdinalPosition = 14;

            dataTransactionItemFieldsColl[10].PropertyField = TSResource.GetEnglishResource(9680);
            dataTransactionItemFieldsColl[10].PropertyName = TSResource.GetEnglishResource(15477);
            dataTransactionItemFieldsColl[10].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[10].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[10].IsNumericField = true;
            dataTransactionItemFieldsColl[10].Visible = true;
            // OrdinalPosition 5 places this entry between entry 11 (position 4) and entry 13
            // (position 6), even though it sits before both in the array.
            dataTransactionItemFieldsColl[10].OrdinalPosition = 5;

            dataTransactionItemFieldsColl[11].PropertyField = TSResource.GetEnglishResource(9614);
            dataTransactionItemFieldsColl[11].PropertyName = TSResource.GetEnglishResource(15494);
            dataTransactionItemFieldsColl[11].GroupName = TSResource.GetEnglishResource(3866);
            dataTransactionItemFieldsColl[11].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[11].IsNumericField = true;
            dataTransactionItemFieldsColl[11].Visible = true;
            dataTransactionItemFieldsColl[11].OrdinalPosition = 4;

            dataTransactionItemFieldsColl[12].PropertyField = TSResource.GetEnglishResource(9637);
            dataTransactionItemFieldsColl[12].PropertyName = TSResource.GetEnglishResource(15519);
            dataTransactionItemFieldsColl[12].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[12].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[12].IsNumericField = true;
            dataTransactionItemFieldsColl[12].Visible = true;
            dataTransactionItemFieldsColl[12].OrdinalPosition = 8;

            dataTransactionItemFieldsColl[13].PropertyField = TSResource.GetEnglishResource(9654);
            dataTransactionItemFieldsColl[13].PropertyName = TSResource.GetEnglishResource(15540);
            dataTransactionItemFieldsColl[13].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[13].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[13].IsNumericField = true;
            dataTransactionItemFieldsColl[13].Visible = true;
            dataTransactionItemFieldsColl[13].OrdinalPosition = 6;

            dataTransactionItemFieldsColl[14].PropertyField = TSResource.GetEnglishResource(9669);
            dataTransactionItemFieldsColl[14].PropertyName = TSResource.GetEnglishResource(15557);
            dataTransactionItemFieldsColl[14].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[14].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[14].IsNumericField = true;
            dataTransactionItemFieldsColl[14].Visible = true;
            dataTransactionItemFieldsColl[14].OrdinalPosition = 7;

            dataTransactionItemFieldsColl[15].PropertyField = TSResource.GetEnglishResource(9105);
            dataTransactionItemFieldsColl[15].PropertyName = TSResource.GetEnglishResource(15570);
            dataTransactionItemFieldsColl[15].GroupName = TSResource.GetEnglishResource(3866);
            dataTransactionItemFieldsColl[15].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[15].IsNumericField = true;
            dataTransactionItemFieldsColl[15].Visible = true;
            dataTransactionItemFieldsColl[15].OrdinalPosition = 15;

            dataTransactionItemFieldsColl[16].PropertyField = TSResource.GetEnglishResource(9130);
            dataTransactionItemFieldsColl[16].PropertyName = TSResource.GetEnglishResource(10509);
            dataTransactionItemFieldsColl[16].GroupName = TSResource.GetEnglishResource(3866);
            dataTransactionItemFieldsColl[16].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[16].IsNumericField = true;
            dataTransactionItemFieldsColl[16].Visible = true;
            dataTransactionItemFieldsColl[16].OrdinalPosition = 16;

            // The last entry reuses field ID 2004, which is also the first column of
            // CreateIntradayLimitColumns. It is the only entry in this layout created with Visible
            // false.
            dataTransactionItemFieldsColl[17].PropertyField = TSResource.GetEnglishResource(2004);
            dataTransactionItemFieldsColl[17].PropertyName = TSResource.GetEnglishResource(13699);
            dataTransactionItemFieldsColl[17].GroupName = TSResource.GetEnglishResource(3842);
            dataTransactionItemFieldsColl[17].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[17].Visible = false;
            dataTransactionItemFieldsColl[17].OrdinalPosition = 17;

        }
        #endregion

        #region CashIntradayLimitColumns

        /// <summary>
        /// Builds one column per string in the caller's list, keeping list order, and uses each
        /// string as both PropertyField and PropertyName. A null list throws at the Count read
        /// before the field is assigned, so the catch raises an error event and the previous array
        /// stays in place.
        /// </summary>
        public void CreateCashIntradayLimitColumns(List<string> CashOrderReportColumnsNew)
        {

            try
            {
                // Sized to the list so arrayindex never runs past the end. An empty list yields an
                // empty array, and duplicate strings yield duplicate columns with identical
                // settings.
                dataTransactionItemFieldsColl = new ReportColumnStructure[CashOrderReportColumnsNew.Count];

                for (int i = 0; i < dataTransactionItemFieldsColl.Length; i++)
                {
                    dataTransactionItemFieldsColl[i] = new ReportColumnStructure();
                }
                // arrayindex follows the foreach position, tying each array slot to the list entry
                // at the same index.
                int arrayindex = 0;

                foreach (string temp in CashOrderReportColumnsNew)
                {

                    dataTransactionItemFieldsColl[arrayindex].PropertyField = temp;
                    dataTransactionItemFieldsColl[arrayindex].PropertyName = temp;

                    // Seven resource values mark a column as numeric. Matching uses exact,
                    // case-sensitive string ==, and every comparison calls GetEnglishResource
                    // again for each list string. For example, a string equal to resource 4350
                    // gets alignment 10122, group 3855 and IsNumericField true.
                    if (temp == TSResource.GetEnglishResource(10091) || temp == TSResource.GetEnglishResource(10102) || temp == TSResource.GetEnglishResource(10111) || temp == TSResource.GetEnglishResource(15597) || temp == TSResource.GetEnglishResource(12217) || temp == TSResource.GetEnglishResource(4350) || temp == TSResource.GetEnglishResource(15604))
                    {
                        dataTransactionItemFieldsColl[arrayindex].HeaderAlign = TSResource.GetEnglishResource(10122);
                        dataTransactionItemFieldsColl[arrayindex].GroupName = TSResource.GetEnglishResource(3855);
                        dataTransactionItemFieldsColl[arrayindex].IsNumericField = true;
                    }
                    else if (temp == TSResource.GetEnglishResource(10133))
                    {
                        // A string equal to resource 10133 gets the same alignment as the numeric
                        // set but group 3866, and its IsNumericField is left unset.
                        dataTransactionItemFieldsColl[arrayindex].HeaderAlign = TSResource.GetEnglishResource(10122);
                        dataTransactionItemFieldsColl[arrayindex].GroupName = TSResource.GetEnglishResource(3866);
                    }
                    else
                    {
                        // Every other string falls back to alignment 10140 and group 3842, so a
                        // column string not named above still gets an entry, with these settings.
                        dataTransactionItemFieldsColl[arrayindex].HeaderAlign = TSResource.GetEnglishResource(10140);
                        dataTransactionItemFieldsColl[arrayindex].GroupName = TSResource.GetEnglishResource(3842);
                    }
                    // Advanced only after all properties of the current slot are set, so it always
                    // points at the next unfilled slot.
                    arrayindex++;
                }
            }
            catch (Exception ex)
            {
                // The message is resource 15615 followed by ex.ToString(). If a lookup fails
                // partway through the loop, the array already assigned stays partly filled: slots
                // before the failure have their settings, and later ones carry only fresh-instance
                // defaults.
                OnErrorEvent(this, new TTErrorEventArgs(TSResource.GetEnglishResource(15615) + ex.ToString()));
            }
        }

        #endregion

        #region CommLimitStatementReportColumns

        /// <summary>
        /// Unlike the other list-driven methods, this fills the separate
        /// commoditylimitstatementgridcolumns list rather than the shared array. Known field
        /// strings are mapped to a separate display name instead of the string being reused as its
        /// own name.
        /// </summary>
        public void CreateCommLimitStatementReportColumns(List<string> CashOrderReportColumnsNew)
        {

            try
            {

                // The list is created on the first call and cleared and refilled on later calls.
                // Any holder of that list instance therefore sees the new columns, and a call
                // never appends to the previous layout.
                if (commoditylimitstatementgridcolumns == null)
                {
                    commoditylimitstatementgridcolumns = new List<ReportColumnStructure>();
                }
                else
                {
                    commoditylimitstatementgridcolumns.Clear();
                }

                foreach (string temp in CashOrderReportColumnsNew)
                {
                    // Each string yields a new entry keyed by the string itself; only PropertyName
                    // depends on which case matches.
                    ReportColumnStructure F = new ReportColumnStructure();
                    F.PropertyField = temp;

                    // Nine field strings have fixed display names. If two of the tested resource
                    // IDs return the same text, the earlier branch wins.
                    if (temp == TSResource.GetEnglishResource(15718))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(15870);
                    }
                    else if (temp == TSResource.GetEnglishResource(15725))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(11265);
                    }
                    else if (temp == TSResource.GetEnglishResource(15732))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(15925);
                    }
                    else if (temp == TSResource.GetEnglishResource(15759))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(15978);
                    }
                    else if (temp == TSResource.GetEnglishResource(15786))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(16031);
                    }
                    else if (temp == TSResource.GetEnglishResource(4350))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(16042);
                    }
                    else if (temp == TSResource.GetEnglishResource(15803))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(16069);
                    }
                    else if (temp == TSResource.GetEnglishResource(15822))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(16124);
                    }
                    else if (temp == TSResource.GetEnglishResource(15841))
                    {
                        F.PropertyName = TSResource.GetEnglishResource(16149);
                    }
                    else
                    {
                        // Unmatched strings get the text of resource 1841 placed before the field
                        // string; a field string X becomes that text followed by X.
                        F.PropertyName = TSResource.GetEnglishResource(1841) + temp;
                    }
                    // Alignment 10122 and group 3855 apply to every entry whichever branch
                    // matched. IsNumericField, Visible and OrdinalPosition are left at their
                    // defaults.
                    F.HeaderAlign = TSResource.GetEnglishResource(10122);
                    F.GroupName = TSResource.GetEnglishResource(3855);



                    // An entry is added only after all its properties are set, so an exception
                    // mid-loop leaves the list holding just the fully built entries before the
                    // failure.
                    commoditylimitstatementgridcolumns.Add(F);
                }
            }
            catch (Exception ex)
            {
                // Uses the same message prefix 16204 as the currency method, so the prefix alone
                // does not separate the two. The appended ex.ToString() carries the stack trace.
                OnErrorEvent(this, new TTErrorEventArgs(TSResource.GetEnglishResource(16204) + ex.ToString()));
            }
        }


        #endregion

        #region CurrencyLimitStatementReportColumns

        /// <summary>
        /// Has the same loop shape as the cash method and writes into the shared array. Its name
        /// table is close to the commodity one but differs: 15718 maps to 16278 rather than 15870,
        /// 16245 takes the place of 15732, 15803 and 15604 both map to 16384, and there is no 15841
        /// case.
        /// </summary>
        public void CreateCurrencyLimitStatementReportColumns(List<string> CashOrderReportColumnsNew)
        {
            try
            {
                // A null list throws here before the assignment, so the earlier array survives and
                // only the error event signals the failure.
                dataTransactionItemFieldsColl = new ReportColumnStructure[CashOrderReportColumnsNew.Count];

                for (int i = 0; i < dataTransactionItemFieldsColl.Length; i++)
                {
                    dataTransactionItemFieldsColl[i] = new ReportColumnStructure();
                }

                int arrayindex = 0;

                // Slots are filled in list order; arrayindex is advanced only at the end of each
                // pass.
                foreach (string temp in CashOrderReportColumnsNew)
                {
                    dataTransactionItemFieldsColl[arrayindex].PropertyField = temp;

                    if (temp == TSResource.GetEnglishResource(15718))
                    {
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(16278);
                    }
                    else if (temp == TSResource.GetEnglishResource(15725))
                    {
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(11265);
                    }
                    else if (temp == TSResource.GetEnglishResource(16245))
                    {
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(16331);
                    }
                    else if (temp == TSResource.GetEnglishResource(15759))
                    {
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(15978);
                    }
                    else if (temp == TSResource.GetEnglishResource(15786))
                    {
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(16031);
                    }
                    else if (temp == TSResource.GetEnglishResource(4350))
                    {
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(16042);
                    }
                    else if (temp == TSResource.GetEnglishResource(15803) || temp == TSResource.GetEnglishResource(15604))
                    {
                        // Two different field strings share one display name here.
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(16384);
                    }
                    else if (temp == TSResource.GetEnglishResource(15822))
                    {
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(16124);
                    }
                    else
                    {
                        // The fallback mirrors the commodity method: the text of resource 1841
                        // followed by the raw field string.
                        dataTransactionItemFieldsColl[arrayindex].PropertyName = TSResource.GetEnglishResource(1841) + temp;
                    }

                    // Set after the name branches, so every entry, matched or not, gets alignment
                    // 10122 and group 3855. IsNumericField is never set in this method.
                    dataTransactionItemFieldsColl[arrayindex].HeaderAlign = TSResource.GetEnglishResource(10122);
                    dataTransactionItemFieldsColl[arrayindex].GroupName = TSResource.GetEnglishResource(3855);
                    arrayindex++;
                }
            }
            catch (Exception ex)
            {
                // After a failure mid-loop, later slots hold only the defaults from the fill loop.
                OnErrorEvent(this, new TTErrorEventArgs(TSResource.GetEnglishResource(16204) + ex.ToString()));
            }
        }

        #endregion


        #region IntradayLimitColumns

        /// <summary>
        /// Fixed seven-column layout that sets only PropertyField, HeaderAlign, GroupName and, for
        /// the last four entries, IsNumericField. PropertyName, Visible and OrdinalPosition stay at
        /// the defaults of a new ReportColumnStructure. There is no try/catch, so a failing
        /// resource lookup propagates to the caller.
        /// </summary>
        public void CreateIntradayLimitColumns()
        {
            // Replaces the shared array. The literal 7 must track the number of entries filled
            // below.
            dataTransactionItemFieldsColl = new ReportColumnStructure[7];

            for (int i = 0; i < dataTransactionItemFieldsColl.Length; i++)
            {
                dataTransactionItemFieldsColl[i] = new ReportColumnStructure();
            }

            // The first three fields reuse IDs 2004, 20 and 15377 from the turnover layout, with
            // the alignment 10140 and group 3842 used there for the leading columns.
            dataTransactionItemFieldsColl[0].PropertyField = TSResource.GetEnglishResource(2004);
            dataTransactionItemFieldsColl[0].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[0].GroupName = TSResource.GetEnglishResource(3842);

            dataTransactionItemFieldsColl[1].PropertyField = TSResource.GetEnglishResource(20);
            dataTransactionItemFieldsColl[1].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[1].GroupName = TSResource.GetEnglishResource(3842);

            dataTransactionItemFieldsColl[2].PropertyField = TSResource.GetEnglishResource(15377);
            dataTransactionItemFieldsColl[2].HeaderAlign = TSResource.GetEnglishResource(10140);
            dataTransactionItemFieldsColl[2].GroupName = TSResource.GetEnglishResource(3842);

            // Entries 3 and 4 share group 3866 and entries 5 and 6 share group 3855, all four
            // numeric with alignment 10122.
            dataTransactionItemFieldsColl[3].PropertyField = TSResource.GetEnglishResource(1368);
            dataTransactionItemFieldsColl[3].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[3].GroupName = TSResource.GetEnglishResource(3866);
            dataTransactionItemFieldsColl[3].IsNumericField = true;

            dataTransactionItemFieldsColl[4].PropertyField = TSResource.GetEnglishResource(16437);
            dataTransactionItemFieldsColl[4].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[4].GroupName = TSResource.GetEnglishResource(3866);
            dataTransactionItemFieldsColl[4].IsNumericField = true;

            dataTransactionItemFieldsColl[5].PropertyField = TSResource.GetEnglishResource(16454);
            dataTransactionItemFieldsColl[5].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[5].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[5].IsNumericField = true;

            // This is the highest index the array allows. Adding a column means raising the size
            // at the top first, or the new index throws IndexOutOfRangeException.
            dataTransactionItemFieldsColl[6].PropertyField = TSResource.GetEnglishResource(16467);
            dataTransactionItemFieldsColl[6].HeaderAlign = TSResource.GetEnglishResource(10122);
            dataTransactionItemFieldsColl[6].GroupName = TSResource.GetEnglishResource(3855);
            dataTransactionItemFieldsColl[6].IsNumericField = true;
        }
        #endregion
    }
}
