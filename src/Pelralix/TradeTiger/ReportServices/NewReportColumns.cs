/*
 * Builds arrays of ReportColumnStructure column definitions from a caller-supplied list of column
 * names and stores the result in the field B, which each call replaces. The DPSR builder gives
 * every listed name a type and width. For recognised names it also sets a display name, an edit
 * flag and a view position, then appends nine fixed columns after the listed ones. The
 * limit-statement builder sets only each column's name and display label. Both methods catch any
 * exception and pass its message and stack trace to LogError, so a failure leaves B in whatever
 * state it had reached.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.ReportServices
{
    public partial class NewReportColumns
    {
        /// <summary>
        /// Fills B with one entry per name in CashOrderReportColumnsNew, in list order, followed by
        /// nine fixed entries. The array is sized Count + 9 because the loop leaves count equal to
        /// Count, so the fixed entries at count through count + 8 land exactly on the last nine
        /// slots. For a three-name list, B has 12 entries and the fixed ones occupy indices 3 to
        /// 11.
        /// </summary>
        public void CreateCashDPSRReportColumns(List<string> CashOrderReportColumnsNew)
        {
            try
            {
                // If the list itself is null, reading Count throws before B is assigned, so the
                // catch runs and B keeps the array from any earlier call.
                B = new ReportColumnStructure[CashOrderReportColumnsNew.Count + 9];
                // Every slot is constructed up front because the loop and the fixed-column block
                // below write properties straight into B[count] and B[count + n] without checking
                // for null.
                for (int i = 0; i < B.Length; i++)
                {
                    B[i] = new ReportColumnStructure();
                }
                // count is the write position in B; once the loop ends it equals the number of
                // names, which the fixed block below relies on.
                int count = 0;
                foreach (string i in CashOrderReportColumnsNew)
                {
                    B[count].ColumnName = i;
                    // These comparisons are case-sensitive, unlike the switch below, which
                    // upper-cases the name. So "OrBrCode" gets STRING with width 80, while
                    // "orbrcode" falls through to the NUMERIC branch. Only these three names set
                    // ColIsActvieInReport; every other entry keeps whatever the constructor gives
                    // it.
                    if (i == "TradeOrderBranch" || i == "OrBrCode" || i == "TradeOrderBranchBuy")
                    {
                        B[count].ColumnType = "STRING";
                        B[count].ColumnWidth =
                            "80";
                        B[count].ColIsActvieInReport = true;
                    }
                    else if (i == "OrSubBrCode" ||
                        i == "ORGINATION" || i == "TEAM" || i == "TRADEPURPOSE" ||
                        i == "NATURE OF HOLD")
                    {
                        // "NATURE OF HOLD" is matched with its spaces, so a name written as
                        // "NATUREOFHOLD" takes the NUMERIC branch instead. For example, "TEAM"
                        // gets STRING with width 100 here, then DisplayName "TEAM", editable and
                        // view position 3 from the switch.
                        B[count].ColumnType = "STRING";
                        B[count].ColumnWidth = "100";
                    }
                    else
                    {
                        // Any name not matched above is typed NUMERIC with width 70, including
                        // names the switch recognises, such as "SCRIPNAME", "DPMASTER" or
                        // "ORDERREMARK".
                        B[count].ColumnType = "NUMERIC";
                        B[count].ColumnWidth = "70";
                    }
                    // The switch compares the upper-cased name, so every case label is written in
                    // upper case.
                    switch (i.ToUpper())
                    {
                        // Names with no case here keep the DisplayName, IsColEditable and
                        // DisplayForView the constructor gave them; "OrBrCode", for example, gets
                        // a type and width above but no display name. A null entry in the list
                        // makes ToUpper throw. Control then jumps to the catch, and the remaining
                        // slots keep only their constructed defaults.
                        case "SCRIPNAME":
                            B[count].DisplayName = "SCRIPNAME";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 0;
                            break;
                        case "MKTTYPE":
                            B[count].DisplayName = "MKTTYPE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 1;
                            break;
                        // The label matches the input spelling "ORGINATION", but the column is
                        // displayed as "ORIGINATION". ColumnName keeps the incoming text
                        // unchanged.
                        case "ORGINATION":
                            B[count].DisplayName = "ORIGINATION";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 2;
                            break;
                        case "TEAM":
                            B[count].DisplayName = "TEAM";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 3;
                            break;
                        case "NATURE OF HOLD":
                            B[count].DisplayName = "NATURE OF HOLD";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 5;
                            break;
                        case "SLOCATION":
                            B[count].DisplayName = "SLOCATION";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 6;
                            break;
                        case "DPMASTER":
                            B[count].DisplayName = "DPMASTER";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 8;
                            break;
                        case "FINCLEARINGPLACE":
                            B[count].DisplayName = "FIN CLEARING PLACE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 9;
                            break;
                        // The view positions are not assigned in case order; TRADEPURPOSE gets 4
                        // although it is listed after FINCLEARINGPLACE with 9. Reordering the
                        // cases changes nothing, because each upper-cased name can match at most
                        // one label.
                        case "TRADEPURPOSE":
                            B[count].DisplayName = "TRADE PURPOSE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 4;
                            break;
                        // Only DisplayName differs from the input here, gaining underscores.
                        // ColumnName still holds the name as it arrived, in whatever case the
                        // caller used.
                        case "DEPOSITORYPARTICIPANTFOR":
                            B[count].DisplayName = "DEPOSITORY_PARTICIPANT_FOR";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 12;
                            break;
                        case "BFNAME":
                            B[count].DisplayName = "BFNAME";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 13;
                            break;
                        case "SFNAME":
                            B[count].DisplayName = "SF Name";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 14;
                            break;
                        case "ORDERREMARK":
                            B[count].DisplayName = "ORDER REMARK";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 15;
                            break;
                        case "CEMETCLEARINGTYPE":
                            B[count].DisplayName = "CEMETCLEARINGTYPE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 16;
                            break;
                        case "ORGCODE":
                            B[count].DisplayName = "ORGCODE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 17;
                            break;
                        case "REFERENCECODE":
                            B[count].DisplayName = "ReferenceCode";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 18;
                            break;
                        case "DPACCOUNTNO":
                            B[count].DisplayName = "DPACCOUNTNO";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 19;
                            break;
                        case "RMSIDSELLERBROKERORBUYERBROKER":
                            B[count].DisplayName = "RMSIDSELLERBROKERORBUYERBROKER";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 22;
                            break;
                        case "INAVATARORIGCODE":
                            B[count].DisplayName = "INAVATARORIGCODE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 21;
                            break;
                        case "POACCOUNTNO":
                            B[count].DisplayName = "POACCOUNTNO";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 25;
                            break;
                        case "EXCHCHARGES":
                            B[count].DisplayName = "EXCHCHARGES";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 20;
                            break;
                        case "UPICODE":
                            B[count].DisplayName = "UPICODE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 24;
                            break;
                        case "GENERATION_TYPE":
                            B[count].DisplayName = "GENERATION_TYPE";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 26;
                            break;
                        // Because of the upper-casing, this label matches the input in any casing,
                        // such as "tb_AutoNumberIBT". The column is then displayed in the mixed
                        // case given below.
                        case "TB_AUTONUMBERIBT":
                            B[count].DisplayName = "TB_AutoNumberIBT";
                            B[count].IsColEditable = true;
                            B[count].DisplayForView = 27;
                            break;
                    }
                    count++;
                }
                // After the loop count equals the list length, so these nine entries fill slots
                // Count to Count + 8. If the loop ended by an exception, this block is skipped
                // entirely. None of the nine sets ColIsActvieInReport, and they are not run
                // through the type, width or switch logic above.
                B[count].ColumnName = "Add";
                B[count].DisplayName = "Add";
                B[count].ColumnType = "STRING";
                B[count].ColumnWidth = "80";
                B[count].IsColEditable = true;
                B[count].DisplayForView = 7;
                B[count + 1].ColumnName = "Loc";
                B[count + 1].DisplayName = "Loc";
                B[count + 1].ColumnType = "STRING";
                B[count + 1].ColumnWidth = "80";
                B[count + 1].IsColEditable = true;
                B[count + 1].DisplayForView = 10;
                B[count + 2].ColumnName = "NATUREOFHOLD";
                B[count + 2].DisplayName = "NATUREOFHOLD";
                B[count + 2].ColumnType = "STRING";
                B[count + 2].ColumnWidth = "80";
                B[count + 2].IsColEditable = true;
                B[count + 2].DisplayForView = 11;
                // GENERATIONTYPE is the only fixed entry typed NUMERIC with width 70, the same
                // values the loop gives unrecognised names. The other eight are STRING with width
                // 80.
                B[count + 3].ColumnName = "GENERATIONTYPE";
                B[count + 3].DisplayName = "GENERATIONTYPE";
                B[count + 3].ColumnType = "NUMERIC";
                B[count + 3].ColumnWidth = "70";
                B[count + 3].IsColEditable = true;
                B[count + 3].DisplayForView = 20;
                B[count + 4].ColumnName = "ORDERTAG";
                B[count + 4].DisplayName = "ORDERTAG";
                B[count + 4].ColumnType = "STRING";
                B[count + 4].ColumnWidth = "80";
                B[count + 4].IsColEditable = true;
                B[count + 4].DisplayForView = 20;
                B[count + 5].ColumnName = "Strategy";
                B[count + 5].DisplayName = "Strategy";
                B[count + 5].ColumnType = "STRING";
                B[count + 5].ColumnWidth = "80";
                B[count + 5].IsColEditable = true;
                B[count + 5].DisplayForView = 21;
                B[count + 6].ColumnName = "TerminalDetails";
                B[count + 6].DisplayName = "TerminalDetails";
                B[count + 6].ColumnType = "STRING";
                B[count + 6].ColumnWidth = "80";
                B[count + 6].IsColEditable = true;
                B[count + 6].DisplayForView = 22;
                B[count + 7].ColumnName = "LatestMarketval";
                B[count + 7].DisplayName = "LatestMarketval";
                B[count + 7].ColumnType = "STRING";
                B[count + 7].ColumnWidth = "80";
                B[count + 7].IsColEditable = true;
                B[count + 7].DisplayForView = 23;
                // Amcflag is the one fixed entry whose IsColEditable is set to false; every other
                // fixed entry is editable.
                B[count + 8].ColumnName = "Amcflag";
                B[count + 8].DisplayName = "Amcflag";
                B[count + 8].ColumnType = "STRING";
                B[count + 8].ColumnWidth = "80";
                B[count + 8].IsColEditable = false;
                B[count + 8].DisplayForView = 23;
            }
            catch (System.Exception err)
            {
                // The message and the stack trace from Helper.GetStackTrace go to LogError with an
                // empty third argument. Nothing is rethrown, so callers get no error back and
                // cannot assume B is complete after the call.
                LogError(new Pelralix.TradeTiger.ReportServices.ErrorInfoStructure(
                    "NewReportColumns.CreateCashReportColumns", err.Message, "", Helper.GetStackTrace(err)));
            }
        }
        /// <summary>
        /// Fills B with exactly one entry per name and adds no extra columns. Only ColumnName and
        /// DisplayName are set; type, width, edit flag and view position stay as the constructor
        /// leaves them. Matching is case-sensitive: "PAYINVALUE" is shown as "PAYIN VALUE", while
        /// "payinvalue" falls to the default and is shown unchanged.
        /// </summary>
        public void CreateCashLimitStatementReportColumns(List<string> CashOrderReportColumnsNew)
        {
            try
            {
                // As in the DPSR builder, a null list throws here before B is replaced, and the
                // previous array survives.
                B = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
                for (int i = 0; i < B.Length; i++)
                {
                    B[i] = new ReportColumnStructure();
                }
                int count = 0;
                foreach (string i in CashOrderReportColumnsNew)
                {
                    B[count].ColumnName = i;
                    // Unlike the DPSR builder, a null name does not throw here. It skips the
                    // switch and goes to the else branch below.
                    if (i != null)
                    {
                        switch (i)
                        {
                            // These labels cover only exact upper-case spellings. Any other
                            // spelling reaches the default branch, which displays the name as
                            // given.
                            case "BFTRANDATE":
                                B[count].DisplayName = "BF TRANSACTION DATE";
                                break;
                            case "SFTRANDATE":
                                B[count].DisplayName = "SF TRANSACTION DATE";
                                break;
                            case "DATE":
                                B[count].DisplayName = "DATE";
                                break;
                            case "DPID":
                                B[count].DisplayName = "DPID";
                                break;
                            case "ORDERLEVEL":
                                B[count].DisplayName = "ORDER LEVEL";
                                break;
                            case "CPDPFLAG":
                                B[count].DisplayName = "CPDP FLAG";
                                break;
                            case "PAYINVALUE":
                                B[count].DisplayName = "PAYIN VALUE";
                                break;
                            case "PAYOUTVALUE":
                                B[count].DisplayName = "PAYOUT VALUE";
                                break;
                            case "LEDGEROPENINGBALANCE":
                                B[count].DisplayName = "LEDGERS OPENING BALANCE";
                                break;
                            case "LIGHEROPENINGBALANCE":
                                B[count].DisplayName = "LIGHE OPENING BALANCE";
                                break;
                            case "RMSSETTID":
                                B[count].DisplayName = "RMS SETT ID";
                                break;
                            case "SABFFOB":
                                B[count].DisplayName = "SA BF FOB";
                                break;
                            case "SASFFOB":
                                B[count].DisplayName = "SA SF FOB";
                                break;
                            case "SAMODIFIEDON":
                                B[count].DisplayName = "SA MODIFIED ON";
                                break;
                            case "SANMODIFIEDON":
                                B[count].DisplayName = "SAN MODIFIED ON";
                                break;
                            case "PLACEID":
                                B[count].DisplayName = "PLACE ID";
                                break;
                            case "PLVENDTRADEYN":
                                B[count].DisplayName = "PLVENDTRADEYN";
                                break;
                            case "SANTRANSFERCOST":
                                B[count].DisplayName = "SANTRANSFER COST";
                                break;
                            // For a non-null name, "" + i yields the same text as i, so unlisted
                            // columns are displayed under their own name.
                            default:
                                B[count].DisplayName = "" + i;
                                break;
                        }
                    }
                    else
                    {
                        // Concatenating null with "" yields an empty string, so a null entry ends
                        // up with a null ColumnName and an empty DisplayName rather than an
                        // exception.
                        B[count].DisplayName = "" + i;
                    }
                    // count is only the write index. It ends equal to the list length, which
                    // exactly fills B.
                    count++;
                }
            }
            catch (System.Exception err)
            {
                // The error is logged and swallowed here as well. If the loop stopped partway, B
                // holds constructed entries whose ColumnName and DisplayName were never set.
                LogError(new Pelralix.TradeTiger.ReportServices.ErrorInfoStructure(
                     "NewReportColumns.CreateCashLimitStatementReportColumns", err.Message, "",
                     Helper.GetStackTrace(err)));
            }
        }
    }
}
