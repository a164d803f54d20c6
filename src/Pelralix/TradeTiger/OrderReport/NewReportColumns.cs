using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Linq.Expressions;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class NewReportColumns
    {
        private NewReportColumns()
        {
        }

        /// <summary>
        /// Created eagerly when the type is first used, so every caller shares this one instance
        /// and the column arrays it holds.
        /// </summary>
        private static NewReportColumns instance = new NewReportColumns();

        public event OnLoggerHandler OnLogger;

        /// <summary>
        /// Failures in the Create methods are reported only through this event and never thrown, so
        /// without a subscriber they are silently dropped.
        /// </summary>
        public void RaiseOnLogger(string msg)
        {
            if (OnLogger != null)
            {
                // The instance is passed as the sender, and the message is passed as given,
                // without adding a prefix.
                OnLogger(this, msg);
            }
        }

        /// <summary>
        /// This is the only way to get an instance, because the constructor is private.
        /// </summary>
        public static NewReportColumns getInstanceNewReportColumns
        {
            get { return instance; }
        }

        public ReportColumnStructure[] CashOrderReportColumns { get; set; }
        public ReportColumnStructure[] CashNetPositionReportColumns { get; set; }
        public ReportColumnStructure[] CashDRSRReportColumns { get; set; }
        public ReportColumnStructure[] CashLimitStatementReportColumns { get; set; }
        public ReportColumnStructure[] CashUnSettlePositionReportColumns { get; set; }
        public ReportColumnStructure[] FNOOrderReportColumns { get; set; }
        public ReportColumnStructure[] FNONetPositionReportColumns { get; set; }
        public ReportColumnStructure[] FNOULWiseMarginReportColumns { get; set; }
        public ReportColumnStructure[] CashNetTurnOverReportDeailsColumns { get; set; }
        public ReportColumnStructure[] CashNetTurnOverReportDeailsAdminColumns { get; set; }
        public ReportColumnStructure[] CashIntradayLimitColumns { get; set; }
        /// <summary>
        /// Unlike the other column sets, this list can only be assigned from inside the class.
        /// </summary>
        public List<ReportColumnStructure> CommLimitStatementColumns { get; private set; }
        public ReportColumnStructure[] CommULWiseReportColumns { get; set; }
        public ReportColumnStructure[] CashIntraLimitColumns { get; set; }
        public ReportColumnStructure[] CashIntraLimitAdminColumns { get; set; }
        public ReportColumnStructure[] CashOrderDetailsColumns { get; set; }
        public ReportColumnStructure[] CashTradeDetailsColumns { get; set; }
        public ReportColumnStructure[] FNOOrderDetailsColumns { get; set; }
        public ReportColumnStructure[] FNOTradeDetailsColumns { get; set; }
        public ReportColumnStructure[] MXOrderDetailsColumns { get; set; }
        public ReportColumnStructure[] MXTradeDetailsColumns { get; set; }
        public ReportColumnStructure[] CashTrailsRep { get; set; }
        public ReportColumnStructure[] CashOrderDetilsRep { get; set; }
        public ReportColumnStructure[] CashTradeDetilsRep { get; set; }
        public ReportColumnStructure[] CashOrder { get; set; }
        public ReportColumnStructure[] FoOrder { get; set; }
        public ReportColumnStructure[] DerOrderDetails { get; set; }
        public ReportColumnStructure[] DerTradeDetails { get; set; }
        public ReportColumnStructure[] CurrencyLimitStatementColumns { get; set; }
        public ReportColumnStructure[] ClientAvalLimitColumns { get; set; }

        /// <summary>
        /// Builds one column per name, in list order, using each name as both its header and its
        /// bound field.
        /// </summary>
        public void CreateCashOrderReportColumns(List<string> CashOrderReportColumnsNew)
        {
            try
            {
                // The array is sized from the list. An empty list gives an empty array. A null
                // list throws at Count before anything is assigned, so the property keeps its
                // previous value.
                CashOrderReportColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];

                // Every slot is filled before the loop, so the loop only sets properties and never
                // meets a null element.
                for (int i = 0; i < CashOrderReportColumns.Length; i++)
                {
                    CashOrderReportColumns[i] = new ReportColumnStructure();
                }

                // j follows the foreach position, so column j always matches the j-th name.
                // Duplicate names give duplicate columns.
                int j = 0;
                foreach (string strMRColumn in CashOrderReportColumnsNew)
                {
                    CashOrderReportColumns[j].ColumnHeader = strMRColumn;
                    CashOrderReportColumns[j].FieldName = strMRColumn;
                    // Only these codes get right alignment with isFormatCheck set. All other
                    // columns keep isFormatCheck at the default of ReportColumnStructure.
                    if (strMRColumn.Equals("8194") || strMRColumn.Equals("8201") || strMRColumn.Equals("8214"))
                    {
                        CashOrderReportColumns[j].FormatField = "string";
                        CashOrderReportColumns[j].HorizontalAlignment = "Right";
                        CashOrderReportColumns[j].isFormatCheck = true;
                    }
                    else if (strMRColumn.Equals("8237"))
                    {
                        CashOrderReportColumns[j].FormatField = "string";
                        CashOrderReportColumns[j].HorizontalAlignment = "Center";
                    }
                    else
                    {
                        CashOrderReportColumns[j].FormatField = "string";
                        CashOrderReportColumns[j].HorizontalAlignment = "Left";
                    }
                    // If an exception happens part way, the array is already assigned, so the
                    // columns after the failing one stay blank.
                    j++;
                }
            }
            catch (Exception ex)
            {
                // The exception is caught and logged, not rethrown, so callers cannot tell from
                // the call whether it succeeded.
                RaiseOnLogger("CashOrderReportColumns :" + Pelralix.TradeTiger.ReportServices.Utilities.GetExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Same layout as the order report, except that two more codes are right-aligned and marked
        /// for format checking.
        /// </summary>
        public void CreateCashNetPositionReportColumns(List<string> CashOrderReportColumnsNew)
        {
            try
            {
                CashNetPositionReportColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];

                for (int i = 0; i < CashNetPositionReportColumns.Length; i++)
                {
                    CashNetPositionReportColumns[i] = new ReportColumnStructure();
                }

                int j = 0;
                foreach (string strMRColumn in CashOrderReportColumnsNew)
                {
                    CashNetPositionReportColumns[j].ColumnHeader = strMRColumn;
                    CashNetPositionReportColumns[j].FieldName = strMRColumn;
                    // Two more codes, 8630 and 8579, join the right-aligned, format-checked group
                    // here.
                    if (strMRColumn.Equals("8194") || strMRColumn.Equals("8201") || strMRColumn.Equals("8214") || strMRColumn.Equals("8630") || strMRColumn.Equals("8579"))
                    {
                        CashNetPositionReportColumns[j].FormatField = "string";
                        CashNetPositionReportColumns[j].HorizontalAlignment = "Right";
                        CashNetPositionReportColumns[j].isFormatCheck = true;
                    }
                    else if (strMRColumn.Equals("8237"))
                    {
                        CashNetPositionReportColumns[j].FormatField = "string";
                        CashNetPositionReportColumns[j].HorizontalAlignment = "Center";
                    }
                    else
                    {
                        CashNetPositionReportColumns[j].FormatField = "string";
                        CashNetPositionReportColumns[j].HorizontalAlignment = "Left";
                    }
                    j++;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger("CashOrderReportColumns :" + Pelralix.TradeTiger.ReportServices.Utilities.GetExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Builds the listed columns, then appends four fixed summary columns after them. Here
        /// FieldName is set only for names that the switch recognises.
        /// </summary>
        public void CreateCashDPSRReportColumns(List<string> CashOrderReportColumnsNew)
        {
            try
            {
                // The four extra slots hold the fixed columns added after the loop. For example,
                // with 10 names the array has 14 slots: 0–9 for the names and 10–13 for the fixed
                // columns.
                CashDRSRReportColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count + 4];

                for (int i = 0; i < CashDRSRReportColumns.Length; i++)
                {
                    CashDRSRReportColumns[i] = new ReportColumnStructure();
                }

                int j = 0;
                foreach (string strMRColumn in CashOrderReportColumnsNew)
                {
                    // Only the header is set from the name here. Unlike the other two builders,
                    // FieldName is assigned in the switch below.
                    CashDRSRReportColumns[j].ColumnHeader = strMRColumn;
                    if (strMRColumn.Equals("8194") || strMRColumn.Equals("8201") || strMRColumn.Equals("8214"))
                    {
                        CashDRSRReportColumns[j].FormatField = "string";
                        CashDRSRReportColumns[j].HorizontalAlignment = "Right";
                        CashDRSRReportColumns[j].isFormatCheck = true;
                    }
                    else if (strMRColumn.Equals("8237"))
                    {
                        CashDRSRReportColumns[j].FormatField = "string";
                        CashDRSRReportColumns[j].HorizontalAlignment = "Center";
                    }
                    else
                    {
                        CashDRSRReportColumns[j].FormatField = "string";
                        CashDRSRReportColumns[j].HorizontalAlignment = "Left";
                    }

                    // This switch gives each known name its bound field and a fixed summary index.
                    // Names that are not listed get a header and alignment but no FieldName or
                    // summary settings from this method.
                    switch (strMRColumn)
                    {
                        case "Serial No.":
                            CashDRSRReportColumns[j].FieldName = "Serial No.";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            // The summary indices set here are 0–6, 8, 9 and 12–19. The fixed
                            // columns below take the gaps at 7, 10, 11 and 20. If a name appears
                            // twice in the list, the same index is assigned twice.
                            CashDRSRReportColumns[j].intSummeriseIndex = 0;
                            break;
                        case "Client ID":
                            CashDRSRReportColumns[j].FieldName = "Client ID";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 1;
                            break;
                        case "BP ID":
                            CashDRSRReportColumns[j].FieldName = "BP ID";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 2;
                            break;
                        case "Status Code":
                            CashDRSRReportColumns[j].FieldName = "Status Code";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 3;
                            break;
                        case "RMS Code":
                            CashDRSRReportColumns[j].FieldName = "RMS Code";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 4;
                            break;
                        case "Client Name":
                            CashDRSRReportColumns[j].FieldName = "Client Name";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 5;
                            break;
                        case "ALEID":
                            CashDRSRReportColumns[j].FieldName = "ALEID";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 6;
                            break;
                        case "Group":
                            CashDRSRReportColumns[j].FieldName = "Group";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 8;
                            break;
                        case "Sub Group":
                            CashDRSRReportColumns[j].FieldName = "Sub Group";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 9;
                            break;
                        case "Branch":
                            CashDRSRReportColumns[j].FieldName = "Branch";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 12;
                            break;
                        case "Jurdiction Cd":
                            CashDRSRReportColumns[j].FieldName = "Jurdiction Cd";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 13;
                            break;
                        case "Branch Cd":
                            CashDRSRReportColumns[j].FieldName = "Branch Cd";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 14;
                            break;
                        case "EBA":
                            CashDRSRReportColumns[j].FieldName = "EBA";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 15;
                            break;
                        case "TAG":
                            CashDRSRReportColumns[j].FieldName = "TAG";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 16;
                            break;
                        case "PIN Code":
                            CashDRSRReportColumns[j].FieldName = "PIN Code";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 17;
                            break;
                        case "Address 1":
                            CashDRSRReportColumns[j].FieldName = "Address 1";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 18;
                            break;
                        case "Address 2":
                            CashDRSRReportColumns[j].FieldName = "Address 2";
                            CashDRSRReportColumns[j].isForceSummerise = true;
                            CashDRSRReportColumns[j].intSummeriseIndex = 19;
                            break;

                    }

                    j++;

                }

                // After the loop, j equals the number of names, so j through j+3 are exactly the
                // four extra slots reserved above. These four columns are always added, even when
                // the list is empty.
                CashDRSRReportColumns[j].ColumnHeader = "9991";
                // Header and bound field are different here, so the header text does not give the
                // data field.
                CashDRSRReportColumns[j].FieldName = "10000";
                CashDRSRReportColumns[j].HorizontalAlignment = "Right";
                CashDRSRReportColumns[j].FormatField = "string";
                CashDRSRReportColumns[j].isForceSummerise = true;
                CashDRSRReportColumns[j].intSummeriseIndex = 7;
                // This one is placed at summary index 10, between Sub Group at 9 and the next
                // fixed column at 11.
                CashDRSRReportColumns[j + 1].ColumnHeader = "10003";
                CashDRSRReportColumns[j + 1].FieldName = "10003";
                CashDRSRReportColumns[j + 1].HorizontalAlignment = "Right";
                CashDRSRReportColumns[j + 1].FormatField = "string";
                CashDRSRReportColumns[j + 1].isForceSummerise = true;
                CashDRSRReportColumns[j + 1].intSummeriseIndex = 10;
                CashDRSRReportColumns[j + 2].ColumnHeader = "10022";
                CashDRSRReportColumns[j + 2].FieldName = "10022";
                CashDRSRReportColumns[j + 2].HorizontalAlignment = "Right";
                CashDRSRReportColumns[j + 2].FormatField = "string";
                CashDRSRReportColumns[j + 2].isForceSummerise = true;
                CashDRSRReportColumns[j + 2].intSummeriseIndex = 11;
                CashDRSRReportColumns[j + 3].ColumnHeader = "10041";
                // The last fixed column also binds to a field different from its header. It is the
                // only fixed column aligned Left, and it takes summary index 20, the highest used
                // here.
                CashDRSRReportColumns[j + 3].FieldName = "10203";
                CashDRSRReportColumns[j + 3].HorizontalAlignment = "Left";
                CashDRSRReportColumns[j + 3].FormatField = "string";
                CashDRSRReportColumns[j + 3].isForceSummerise = true;
                CashDRSRReportColumns[j + 3].intSummeriseIndex = 20;
            }
            catch (Exception ex)
            {
                // On failure, the array stays assigned but may be partly filled, and the fixed
                // columns may be missing.
                RaiseOnLogger("CashDPSRReportColumns :" + Pelralix.TradeTiger.ReportServices.Utilities.GetExceptionMessage(ex));
            }
        }
    }
}
