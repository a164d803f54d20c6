/*
 * Turns a commodity limit-statement message into a two-column table of segment names and values,
 * and keeps a derived Total row up to date. ProcessReport reads header names from a message whose
 * field 9 is LIMIT_HEADER and stores them through Variables. It then reads the values that follow
 * into the static fetchdata array, which is rebuilt on every message. Under a lock it refills
 * dtMXLimitStatement with one row per name from index 1 and sets the Total row to half the sum of
 * the values, leaving out index 2. UpdateMTM later edits fetchdata and two named rows with a
 * market value and Bpl, then recomputes the same Total, so it has an effect only after
 * ProcessReport has filled fetchdata.
 */
using System.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants; 

using System;
namespace Pelralix.TradeTiger.OrderReport
{
    public class MXLimitstatement : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly MXLimitstatement OBJMXLimitMasterHolder = new MXLimitstatement();
        /// <summary>
        /// The key this report is registered under in the order report utility (RequestUtility
        /// .ProcessAddIntoHashtablePreRequest).
        /// </summary>
        public static string strReportKey = "RnCMXLimitstatement";

        /// <summary>
        /// Rows matched by the Total lookup in the last ProcessReport call; they are written there
        /// and not read anywhere else in this class.
        /// </summary>
        DataRow[] rlNetPosition;
        /// <summary>
        /// Values of the last parsed message, matched by index to the stored header names. Being
        /// static, it is shared by every instance and read later by UpdateMTM; it is null from the
        /// reset at the start of ProcessReport until the new allocation, and stays null when the
        /// message reports no records.
        /// </summary>
        static object[] fetchdata;
        public MXLimitstatement()
        {

        }

        /// <summary>
        /// Parses one message in two passes over inData: the header pass runs only when field 9 is
        /// LIMIT_HEADER and sets dataColumnNunmberStart, while the value pass always runs from that
        /// offset. Without a header, the offset and the stored header are not changed here, so the
        /// values they already hold are used.
        /// </summary>
        protected override void ProcessReport(string[] inData)
        {
            try
            {
                // rowData collects this message's header names and must start empty, or names from
                // an earlier message would shift every index.
                rowData.Clear();
                fetchdata = null;

                // A no-records reply marks the request as answered and returns before any parsing,
                // leaving fetchdata null so UpdateMTM does nothing.
                if (Message_Conversion.MessageConversion_MTLS(inData[1]) == NO_RECORD_FOUND)
                {
                    isRequestDownloaded = isRequest.isRequested;
                    ConvertToUserRequestState(GetUserRequest());
                    return;
                }

                int j = 0;
                if (inData[9] == "LIMIT_HEADER")
                {
                    // Field 9 holds LIMIT_HEADER itself, so it is stored as header name 0 and
                    // pairs with value slot 0, which the table leaves out.
                    dataColumnNunmberStart = 9;
                    recordcount = 0;
                    for (int i = dataColumnNunmberStart; i < inData.GetLength(0); i++)
                    {
                        // Empty header fields are kept as empty names and counted, so the names stay
                        // aligned with the values and the start offset matches the raw field
                        // positions.
                        if (inData[i].IndexOf("$") < 0)
                        {
                            if (!string.IsNullOrEmpty(inData[i]))
                            {
                                rowData.Add(inData[i]);
                            }
                            else
                            {
                                rowData.Add(string.Empty);
                            }
                            j++;
                            recordcount++;
                        }
                        else
                        {
                            // The first field containing $ ends the header; the text GetColumn
                            // takes from it at the $ position with argument 3 is added as the last
                            // name when it is not empty.
                            var strUnit = Data.StringFunction.GetColumn(inData[i], inData[i].IndexOf("$"), 3);
                            if (!string.IsNullOrEmpty(strUnit))
                            {
                                rowData.Add(strUnit);
                            }
                            recordcount++;
                            // Values begin right after the $ field. Example: names at fields 9 to
                            // 13 and the $ field at 14 give recordcount 6 and a start of 9 + 6 =
                            // 15.
                            dataColumnNunmberStart += recordcount;
                            // The header is stored before the value pass so that GetFieldCount
                            // below counts this message's names.
                            Variables.SetData(rowData);
                            GeneralEvents.Reference.WriteLog("Commodity limit statement received");
                            break;
                        }
                    }
                }
                int rowdata = 0;
                recordcount = Data.StringFunction.GetFieldCount(Variables.GetData());
                // The array is sized to the number of stored header fields; values beyond the
                // last header field are not read.
                fetchdata = new object[recordcount];
                // The loop ends at the end of inData or when every slot is filled, whichever comes
                // first; slots it never reaches stay null. A plain field fills the current slot
                // and moves on, but a $ field writes into the current slot without moving on, so a
                // plain field after it overwrites that slot.
                for (int i = dataColumnNunmberStart; i < inData.GetLength(0) && rowdata < fetchdata.Length; i++)
                {
                    if (inData[i].IndexOf("$") < 0)
                    {
                        if (!string.IsNullOrEmpty(inData[i]))
                        {
                            fetchdata[rowdata] = inData[i];
                        }
                        else
                        {
                            fetchdata[rowdata] = NIL_AS_STRING;
                        }
                        rowdata++;
                        recordcount++;
                    }
                    else
                    {
                        var strUnit = Data.StringFunction.GetColumn(inData[i], inData[i].IndexOf("$"), 3);
                        if (!string.IsNullOrEmpty(strUnit))
                        {
                            fetchdata[rowdata] = strUnit;
                        }
                        else
                        {
                            fetchdata[rowdata] = NIL_AS_STRING;
                        }
                        recordcount++;
                    }
                }


                // Clearing, refilling and the Total update all happen under one lock on the table,
                // so code that also locks on it never sees it half built.
                lock (dtMXLimitStatement)
                {
                    dtMXLimitStatement.Rows.Clear();
                    // Index 0 is left out because it pairs with the LIMIT_HEADER name; each row
                    // takes the header name at the same index as its value.
                    for (int i = 1; i < fetchdata.GetLength(0); i++)
                    {
                        dtMXLimitStatement.Rows.Add(new object[] { DataRowNoAsColumns(Variables.GetData(), i).ToString(), fetchdata[i] });
                    }


                    // Slot 0 is written by the first field the value pass reads, so it is null
                    // only when that pass read nothing, for example when the start offset is
                    // already past the end of inData.
                    if (fetchdata[0] != null)
                    {
                        decimal totalMarginuilisedAmt = 0.0m;
                        // Example: values 100, 40 and 60 at indexes 1 to 3 skip the 40 at index 2,
                        // sum to 160, and put 80 in the Total row.
                        for (int i = 1; i <= fetchdata.GetLength(0) - 1; i++)
                        {
                            if (i != 2)//iem 2 Is Udesused margin
                                totalMarginuilisedAmt += Utility.ToDecimal(Convert.ToString(fetchdata[i]));
                        }
                        rlNetPosition = dtMXLimitStatement.Select("SegmentID = 'Total'");
                        if (rlNetPosition.Length > 0)
                        {
                            rlNetPosition[0][1] = (totalMarginuilisedAmt / 2).ToString();
                        }
                    }
                }

                ReportData.LastNseFnoRequestID = string.Empty;


                // The user request moves to its finished state only when ReportData reports the
                // limit statement as downloaded and the user id equals Constants.User.TS;
                // IsNewReport selects the grid-view conversion instead of the plain state
                // conversion.
                if (ReportData.RMSLimitStatementDownloaded())
                {
                    if (UserInfo.UserId == Constants.User.TS)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        if (Constants.IsNewReport)
                        {
                            ConvertToUserGridViewRequest(GetUserRequest());
                        }
                        else
                        {
                            ConvertToUserRequestState(GetUserRequest());
                        }

                    }
                }
                // The brokerage and client updates run after every parsed message, whatever the
                // download and user checks above decided.
                CalculateBrokerageMXL();
                AddClient(GetUserRequest());
            }
            catch (Exception ex)
            {
                // The error text is pipe-separated: description, stack trace, 0, then the
                // exception message. The same download and user checks then still complete the
                // request, always with the plain state conversion.
                GeneralEvents.Reference.OnExceptionMessage(this, "Limit statement processing failed" + Constants.Pipe + ex.StackTrace + Constants.Pipe + "0" + Constants.Pipe + ex.Message);
                if (ReportData.RMSLimitStatementDownloaded())
                {
                    if (UserInfo.UserId == Constants.User.TS)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        ConvertToUserRequestState(GetUserRequest());
                    }

                }
            }
        }

        /// <summary>
        /// Confirmation messages are ignored by this report.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData)
        {

        }

        /// <summary>
        /// Update MTM from OrderBook
        /// </summary>
        /// <param name="marketValue"></param>
        /// <param name="Bpl"></param>
        public void ProcessUpdateMTM(double marketValue, double Bpl)
        {
            try
            {
                UpdateMTM(marketValue, Bpl);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionMessage(this, "Limit statement MTM update failed" + Constants.Pipe + ex.StackTrace);
            }
        }
        /// <summary>
        /// Update Price from Network message
        /// </summary>
        /// <param name="tick"></param>
        protected override void ProcessUpdatePrice(Tick tick)
        {

        }

        /// <summary>
        /// Update Brokers latest limit statement
        /// </summary>
        private void CalculateBrokerageMXL()
        {
            try
            {

                // Only row 0 of the MCX limit table is read, and an empty table skips the update.
                // A value TryParse cannot read comes out as 0 and is passed on to UpdateFramework
                // as 0.
                if (ReportData.Userrms.dtMXLimit.Rows.Count != 0)
                {
                    double ifCallMargin = 0;
                    var parseCallMargin = double.TryParse(Convert.ToString(ReportData.Userrms.dtMXLimit.Rows[0]["CallMargin_Mcx"]), out ifCallMargin);
                    double ifPayOutAmount = 0;
                    var parsePayAmount = double.TryParse(Convert.ToString(ReportData.Userrms.dtMXLimit.Rows[0]["PayoutAmount_Mcx"]), out ifPayOutAmount);

                    UpdateFramework(this, ifCallMargin, ifPayOutAmount);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionMessage(this, "Limit statement brokerage update failed" + Constants.Pipe + ex.StackTrace + ex.Message);

            }
        }

        /// <summary>
        /// Update Total EXPenditure MarketValue, Bpl from Network,MTM tick
        /// </summary>
        /// <param name="marketValue"></param>
        /// <param name="Bpl"></param>
        private void UpdateMTM(double marketValue, double Bpl)
        {
            try
            {

                decimal totalMarginuilisedAmt = 0.0m;
                if (fetchdata != null)
                {
                    if (fetchdata[0] != null)
                    {
                        if (fetchdata[1] != null)
                        {
                            if (!string.IsNullOrEmpty(Convert.ToString(fetchdata[1])))
                            {
                                DataRow[] drUpdatedColumscallMargin = dtMXLimitStatement.Select("SegmentID = 'DELL_CALL_MARGIN_MCX'");
                                DataRow[] drUpdatedColumspayout = dtMXLimitStatement.Select("SegmentID = 'DELL_PAYOUT_MCX'");
                                if (drUpdatedColumscallMargin.Length > 0)
                                {
                                    // The call-margin row shows the market value as given,
                                    // negative or not, while slot 6 keeps it only when it is
                                    // negative.
                                    drUpdatedColumscallMargin[0][1] = marketValue.ToString();
                                }
                                if (drUpdatedColumscallMargin.Length > 0)
                                {
                                    if (drUpdatedColumspayout.Length > 0)
                                    {
                                        drUpdatedColumspayout[0][1] = Bpl.ToString();
                                    }
                                    // Bpl goes into slot 7 even when the payout row is missing.
                                    // Writing slots 6 and 7 changes only fetchdata: the table rows
                                    // built from those slots keep their earlier values, and only
                                    // the two named rows and Total are edited in the table.
                                    fetchdata[7] = Bpl.ToString();
                                    totalMarginuilisedAmt = 0.0m;
                                    // Example: a marketValue of -250 puts "-250" in slot 6 and
                                    // sets isLimitUPdateCom on the RequestUtility holder, while a
                                    // marketValue of 300 puts NIL_AS_STRING there and leaves the
                                    // flag alone.
                                    if (marketValue < 0)
                                    {
                                        fetchdata[6] = marketValue.ToString();
                                        RequestUtility.OBJRequestMastyerHolder.isLimitUPdateCom = true;
                                    }
                                    else
                                    {
                                        fetchdata[6] = NIL_AS_STRING;
                                    }
                                    if (fetchdata[0] != null)
                                    {
                                        // The sum covers only slots 1 to 7, skipping 2, so values
                                        // past slot 7 are left out of this Total, unlike in
                                        // ProcessReport. Example: slots 1, 3, 4, 5, 6 and 7
                                        // holding 100, 60, 20, 20, -250 and 100 sum to 50, and
                                        // Total becomes 25.
                                        for (int i = 1; i <= 7; i++)
                                        {
                                            if (i != 2)//iem 2 Is Udesused margin
                                                totalMarginuilisedAmt += Utility.ToDecimal(Convert.ToString(fetchdata[i]));
                                        }
                                    }
                                    DataRow[] dr = dtMXLimitStatement.Select("SegmentID = 'Total'");
                                    if (dr.Length > 0)
                                    {
                                        dr[0][1] = (totalMarginuilisedAmt / 2).ToString();
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionMessage(this, "Limit statement total update failed" + Constants.Pipe + ex.StackTrace);

            }
        }

        /// <summary>
        /// Returns the same table whatever indx is.
        /// </summary>
        public override DataTable GetReport(int indx)
        {
            return dtMXLimitStatement;
        }

    }
}
