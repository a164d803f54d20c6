/*
 * Sends request structures to the risk-management server through DFTWebClient.PostREST at
 * Configuration.RiskMgmtServerAddress: report requests, EDIS requests, a DP quantity check and a
 * sole-allocation margin query. The EDIS and margin methods pass each response through getStatus.
 * When it passes, they decode the response data into a structure array and use its first element.
 * Every method catches exceptions and logs them through GeneralEvents, and those that return a
 * value then return null. SendReportRequest never reads its response; it registers its request id
 * with PublishReports, which matches incoming results against that id.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.DFT;
    using System;

    public static class DFTReq
    {
        public static void SendReportRequest(ReportsName reportsName, object state)
        {
            try
            {
                // Only the two EMF reports are handled; any other report name returns without
                // sending or logging.
                if ((reportsName != ReportsName.EMFColateralRpt) && (reportsName != ReportsName.EMFHoldingRpt))
                {
                    return;
                }
                EMFHoldingColateralReqStructure structure = new EMFHoldingColateralReqStructure(reportsName);
                if (state == null)
                {
                    // With no state, the caller code depends on whether the current user is a
                    // dealer or a client. Any non-null state is used through its ToString.
                    structure.CALLER = (Pelralix.TradeTiger.Global.Caller.Current == Constants.User.Dealer) ? Pelralix.TradeTiger.Global.Constants.dealerCode : Pelralix.TradeTiger.Global.Constants.clientCode;
                }
                else
                {
                    structure.CALLER = state.ToString();
                }
                // GetDFTRequest also stores this id per report, replacing any earlier one, so
                // Publish accepts only a result carrying this latest id.
                structure.DFTRequestID = PublishReports.GetDFTRequest(reportsName);
                DFTWebClient.PostREST(RESTConstants.CheckInfo, structure, Configuration.RiskMgmtServerAddress, EMFHoldingColateralReqStructure.Serialize(structure));
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("Error while SendReportRequest," + "Exception-", exception.Message + ",Stack Trace-" + exception.StackTrace);
            }
        }

        public static EDISVerifyOTPRespStruct SendEDISGenTxnReqIdReq(EDISScripDetail edisScripDetail)
        {
            try
            {
                if (edisScripDetail == null)
                {
                    return null;
                }
                EDISGenTxnReqIdReqStruct structure = new EDISGenTxnReqIdReqStruct {
                    Scrip_Code = edisScripDetail.ScripCode,
                    ISIN = edisScripDetail.ISIN,
                    SCRIP_NAME = edisScripDetail.ScripName,
                    USER_ID = edisScripDetail.UserId,
                    Caller = edisScripDetail.Caller
                };
                // The EDIS operations differ only by the structure sent and by the EDISOTPType
                // name passed as the last argument.
                DFTWebResponse response = DFTWebClient.PostREST(RESTConstants.EDIS, structure, Configuration.RiskMgmtServerAddress, EDISOTPType.GenTxnReqId.ToString());
                int offset = 0;
                if (getStatus(response))
                {
                    // Only element 0 of the decoded array is returned. An empty or null array
                    // raises an exception here, and the catch below turns it into null, the same
                    // result as a failed status.
                    return BSConverter.ConvertToStructProp<EDISVerifyOTPRespStruct[]>(response.ResData, ref offset, null, 4, 2, false, true, true)[0];
                }
                return null;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("Error while SendEDISGenTxnReqIdReq," + "Exception-", exception.Message + ",Stack Trace-" + exception.StackTrace);
                return null;
            }
        }

        public static EDISVerifyOTPRespStruct SendEDISGenTPinReq()
        {
            try
            {
                EDISGenTPinReqStruct s = new EDISGenTPinReqStruct();
                DFTWebResponse response = DFTWebClient.PostREST(RESTConstants.EDIS, s, Configuration.RiskMgmtServerAddress, EDISOTPType.TPinGen.ToString());
                int offset = 0;
                if (getStatus(response))
                {
                    return BSConverter.ConvertToStructProp<EDISVerifyOTPRespStruct[]>(response.ResData, ref offset, null, 4, 2, false, true, true)[0];
                }
                return null;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("Error while SendEDISGenTPinReq," + "Exception-", exception.Message + ",Stack Trace-" + exception.StackTrace);
                return null;
            }
        }

        public static EDISVerifyOTPRespStruct SendEDISVerifyOTPReq(int otpNo)
        {
            try
            {
                // The OTP travels as an int, so an OTP such as "0123" arrives as 123.
                EDISVerifyOTPReqStruct structure = new EDISVerifyOTPReqStruct {
                    OTP_NO = otpNo
                };
                DFTWebResponse response = DFTWebClient.PostREST(RESTConstants.EDIS, structure, Configuration.RiskMgmtServerAddress, EDISOTPType.Verify.ToString());
                int offset = 0;
                if (getStatus(response))
                {
                    return BSConverter.ConvertToStructProp<EDISVerifyOTPRespStruct[]>(response.ResData, ref offset, null, 4, 2, false, true, true)[0];
                }
                return null;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("Error while SendEDISVerifyOTPReq," + "Exception-", exception.Message + ",Stack Trace-" + exception.StackTrace);
                return null;
            }
        }

        public static EDISVerifyOTPRespStruct SendEDISCheckDPQtyReq(Pelralix.TradeTiger.Global.ExchangeCode exchange, int scripCode, string scripName, long qty)
        {
            try
            {
                EDISCheckDPQtyReqStruct structure = new EDISCheckDPQtyReqStruct {
                    Qty = qty,
                    Scrip_Code = scripCode,
                    SCRIP_NAME = scripName,
                    Segment = exchange
                };
                // Unlike the other EDIS calls, this one posts to the CheckInfo endpoint, the same
                // one SendReportRequest uses, with CheckQty naming the operation.
                DFTWebResponse response = DFTWebClient.PostREST(RESTConstants.CheckInfo, structure, Configuration.RiskMgmtServerAddress, EDISOTPType.CheckQty.ToString());
                int offset = 0;
                if (getStatus(response))
                {
                    return BSConverter.ConvertToStructProp<EDISVerifyOTPRespStruct[]>(response.ResData, ref offset, null, 4, 2, false, true, true)[0];
                }
                return null;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("Error while SendEDISCheckDPQtyReq," + "Exception-", exception.Message + ",Stack Trace-" + exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Asks the margin endpoint for sole-allocation figures and returns nothing. Its only
        /// effect is the BlockEnough call when funds fall short.
        /// </summary>
        internal static void SoleAllocationRequest()
        {
            try
            {
                SoleAllocationStruct s = new SoleAllocationStruct();
                DFTWebResponse response = DFTWebClient.PostREST(RESTConstants.Margin, s, Configuration.RiskMgmtServerAddress, null);
                int offset = 0;
                if (getStatus(response))
                {
                    SoleAllocationResponse[] sArray = BSConverter.ConvertToStructProp<SoleAllocationResponse[]>(response.ResData, ref offset, null, 4, 2, false, true, true);
                    if ((sArray != null) && (sArray.Length > 0))
                    {
                        if (!sArray[0].IsNullOrEmpty())
                        {
                            // Only a positive InsuffFunds triggers BlockEnough. A value of 0 or
                            // less, or a first element that IsNullOrEmpty reports as empty,
                            // changes nothing. For example, 1500.0 calls BlockEnough with that
                            // response, while 0.0 does not.
                            if (sArray[0].InsuffFunds > 0.0)
                            {
                                BTPRiskMarginRepo.BlockEnough(sArray[0]);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("Error While  SoleAllocationResponse process" + " Exception-", exception.Message + ",Stack Trace-" + exception.StackTrace);
            }
        }

        /// <summary>
        /// Decides whether a response counts as success. A null response fails, a StatusCode that
        /// parses to an ErrorCode other than Success fails after logging, and anything else passes.
        /// </summary>
        private static bool getStatus(Pelralix.TradeTiger.Global.DFTWebResponse response)
        {
            int offset = 0;
            if (response == null)
            {
                return false;
            }
            ErrorCode result;
            // A StatusCode that does not parse at all counts as success, so "abc" returns true.
            // Enum.TryParse also accepts numeric text, so "7" parses even if 7 is not a named
            // ErrorCode, and then fails.
            if (Enum.TryParse<ErrorCode>(response.StatusCode, out result) && (result != ErrorCode.Success))
            {
                // The error body is decoded from the start of ResData with its own offset. The log
                // shows its Status when decoding yields an object and "NA" otherwise.
                GenericErrorRes res = BSConverter.ConvertToStructProp<GenericErrorRes>(response.ResData, ref offset, null, 4, 2, false, true, true);
                if (res != null)
                {
                    GeneralEvents.Reference.WriteLog("DFTReq-", res.Status + " ReferenceNumber-" + response.ReferenceNumber + " Status-" + response.StatusCode);
                }
                else
                {
                    GeneralEvents.Reference.WriteLog("DFTReq-", "NA ReferenceNumber-" + response.ReferenceNumber + " Status-" + response.StatusCode);
                }
                return false;
            }
            return true;
        }
    }
}
