/*
 * Parses the currency limit-statement message into dtNCCurLimitStatement in the same two passes as
 * the commodity report, but stores and reads its header through Variables.SetCurrencyData and
 * GetCurrencyData. ProcessReport fills the static fetchdata array from the fields after the
 * header, rebuilds the table with one name-and-value row for each index from 1, and sets the Total
 * row to half the sum of all values except index 2. It then completes the user request when the
 * download and user checks pass. Finally it sends the call margin and payout from the first row of
 * the NF net-position report to UpdateFramework. The MTM hook for this report,
 * ProcessUpdateMTMCurr, changes nothing.
 */
using System.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

using System;
namespace Pelralix.TradeTiger.OrderReport
{
    public class NCCurrencyLimit : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NCCurrencyLimit OBJNCUtilityMasterHolder = new NCCurrencyLimit();
        /// <summary>
        /// The key this report is registered under in the order report utility (RequestUtility
        /// .ProcessAddIntoHashtablePreRequest).
        /// </summary>
        public static string strReportKey = "RnCNCCurrencyLimitstatement";

        private DataRow[] rlNetPosition;
        /// <summary>
        /// Values of the last parsed message, matched by index to the currency header; being
        /// static, it is shared by every instance, and in this class only ProcessReport writes it.
        /// </summary>
        private static object[] fetchdata;
        public NCCurrencyLimit()
        {

        }

        /// <summary>
        /// Without LIMIT_HEADER in field 9 the header pass is skipped, and the value pass reads
        /// from the current dataColumnNunmberStart against the currency header already stored.
        /// </summary>
        protected override void ProcessReport(string[] inData)
        {
            try
            {
                rowData.Clear();
                fetchdata = null;

                // A no-records reply completes the request and returns with the table unchanged
                // and fetchdata null.
                if (Message_Conversion.MessageConversion_MTLS(inData[1]) == NO_RECORD_FOUND)
                {
                    isRequestDownloaded = isRequest.isRequested;
                    ConvertToUserRequestState(GetUserRequest());
                    return;
                }

                int j = 0;
                if (inData[9] == "LIMIT_HEADER")
                {
                    // Field 9 is LIMIT_HEADER itself and becomes currency header name 0, which
                    // pairs with value slot 0.
                    dataColumnNunmberStart = 9;
                    recordcount = 0;
                    for (int i = dataColumnNunmberStart; i < inData.GetLength(0); i++)
                    {
                        if (inData[i].IndexOf("$") < 0)
                        {
                            // Empty header fields are kept as empty names, so the names stay
                            // aligned with the values.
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
                            var strUnit = Data.StringFunction.GetColumn(inData[i], inData[i].IndexOf("$"), 3);
                            if (!string.IsNullOrEmpty(strUnit))
                            {
                                rowData.Add(strUnit);
                            }
                            recordcount++;
                            // Values start right after the $ field. Example: names at fields 9 to
                            // 11 and $ at 12 give recordcount 4 and a start of 13.
                            dataColumnNunmberStart += recordcount;
                            // Stored before the value pass so the array below is sized from this
                            // message's names.
                            Variables.SetCurrencyData(rowData);
                            GeneralEvents.Reference.WriteLog("Currency limit statement received");
                            break;
                        }
                    }
                }
                int rowdata = 0;
                // Sized to the stored currency header; values beyond the last header field are not
                // read.
                recordcount = Variables.GetCurrencyData().Length;
                fetchdata = new object[recordcount];
                // A $ field fills the current slot without moving on, so a plain field after it
                // takes that slot. The loop ends at the end of inData or once every slot is
                // filled, and slots it never reaches stay null.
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


                // Clearing, refilling and the Total update happen under a single lock on the
                // table.
                lock (dtNCCurLimitStatement)
                {
                    dtNCCurLimitStatement.Rows.Clear();
                    // Slot 0 pairs with the LIMIT_HEADER name and is left out; each row's name
                    // comes from the currency header at the same index.
                    for (int i = 1; i < fetchdata.GetLength(0); i++)
                    {
                        dtNCCurLimitStatement.Rows.Add(new object[] { Variables.GetCurrencyData()[i].ToString(), fetchdata[i] });
                    }



                    if (fetchdata[0] != null)
                    {
                        decimal totalMarginuilisedAmt = 0.0m;
                        // Example: values 10, 4, 6 and 8 at indexes 1 to 4 skip the 4 at index 2,
                        // sum to 24, and put 12 in the Total row.
                        for (int i = 1; i <= fetchdata.GetLength(0) - 1; i++)
                        {
                            if (i != 2)//iem 2 Is Udesused margin
                                totalMarginuilisedAmt += Utility.ToDecimal(Convert.ToString(fetchdata[i]));
                        }
                        rlNetPosition = dtNCCurLimitStatement.Select("SegmentID = 'Total'");
                        if (rlNetPosition.Length > 0)
                        {
                            rlNetPosition[0][1] = (totalMarginuilisedAmt / 2).ToString();
                        }
                    }
                }

                ReportData.LastNseFnoRequestID = string.Empty;


                // The request is completed only when ReportData reports the limit statement as
                // downloaded and the user id equals Constants.User.TS; IsNewReport selects the
                // grid-view conversion.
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

                // These run after every parsed message, whatever the checks above decided.
                CalculateBrokerageNCCUR();
                AddClient(GetUserRequest());
            }
            catch (Exception ex)
            {
                // Pipe-separated error text: description, stack trace, 0, then the exception
                // message; the request is then still completed under the same checks, with the
                // plain state conversion.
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
        protected override void ProcessConfirmation(string[] fetchData)
        {

        }

        /// <summary>
        /// Returns the same table whatever indx is.
        /// </summary>
        public override DataTable GetReport(int indx)
        {
            return dtNCCurLimitStatement;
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
        private void CalculateBrokerageNCCUR()
        {
            try
            {

                // The values come from row 0 of the NF net-position report held by
                // RequestUtilityNew, not from this report's table. An empty report skips the
                // update, and a value TryParse cannot read is passed on as 0.
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Count != 0)
                {
                    double ifCallMargin = 0;
                    var parseCallMargin = double.TryParse(Convert.ToString(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows[0]["CallMargin_Currency"]), out ifCallMargin);
                    double ifPayOutAmount = 0;
                    var parsePayAmount = double.TryParse(Convert.ToString(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows[0]["PayoutAmount_Currency"]), out ifPayOutAmount);

                    UpdateFramework(this, ifCallMargin, ifPayOutAmount);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionMessage(this, "Limit statement brokerage update failed" + Constants.Pipe + ex.StackTrace + ex.Message);

            }

        }

        /// <summary>
        /// Accepts MTM values for the currency report but leaves fetchdata and the table unchanged.
        /// </summary>
        public void ProcessUpdateMTMCurr(double marketValue, double Bpl)
        {
        }
    }
}
