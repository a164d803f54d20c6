/*
 * Builds the login-time text messages sent to the trade and feed servers: a two-factor (OTP, TOTP
 * or PBDNT) request, and one secondary request per server. RequestTwoFactor picks a transaction
 * code from the request type, asks GetOrderreportHeader for a checksummed header, appends the
 * login ID, client IP, request type and an optional payload, and hands the finished string to
 * OnTwoFactorRequest subscribers. Every field is closed with Constants.MsgTerminator. All values
 * come from shared Constants state, so the session ID, login ID and client IP must be set before
 * any of these builders is called.
 */
using System;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public static class LoginRepository
    {
        #region Events

        /// <summary>
        /// On Login event
        /// </summary>
        public static Action<string, string, bool> OnLogin;

        /// <summary>
        /// OnTwoFactorRequest
        /// </summary>
        public static Action<Constants.TradeRequest, string> OnTwoFactorRequest;

        /// <summary>
        /// OnTOTPRegister
        /// </summary>
        public static Action OnTOTPRegister;

        #endregion

        #region Methods

        /// <summary>
        /// Two factor request for login
        /// </summary>
        public static void RequestTwoFactor(TwoFactorReqType ReqValidateType, string inputStr, bool isUnlockReq)
        {
            try
            {
                // Set before the message is built and left set even if a later step throws; true
                // for a login flow, false for an unlock flow.
                Constants.IsLoginReq = !isUnlockReq;
                string tokenName = ReqValidateType.ToString().ToUpper();
                string tranCode = string.Empty;
                // Only the three validate types depend on isUnlockReq for their code; for
                // GENERATEOTP and ACTIVATEOTP the flag only changes IsLoginReq.
                switch (ReqValidateType)
                {
                    case TwoFactorReqType.GENERATEOTP:
                        tranCode = ((int)Constants.TradeRequestTranCode.TwoStepOTPGenerationTranCode).ToString();
                        break;
                    case TwoFactorReqType.VALIDATEOTP:
                    case TwoFactorReqType.VALIDATETOTP:
                    case TwoFactorReqType.VALIDATEPBDNT:
                        if (isUnlockReq)
                            tranCode = ((int)Constants.TradeRequestTranCode.UnlockOTPTranCode).ToString();
                        else
                            tranCode = ((int)Constants.TradeRequestTranCode.TwoStepValidationTranCode).ToString();
                        break;
                    case TwoFactorReqType.ACTIVATEOTP:
                        tranCode = ((int)Constants.TradeRequestTranCode.PBDNTActivationTranCode).ToString();
                        break;
                    // Any other request type leaves tranCode empty, and the header is still built
                    // and sent with that empty code.
                    default:
                        break;
                }

                StringBuilder stbPrimReq = new StringBuilder();
                // If header creation fails it returns null, and StringBuilder.Append(object) adds
                // nothing for null, so the message then starts directly with the login ID.
                var header = GetOrderreportHeader(tranCode);
                stbPrimReq = stbPrimReq.Append(header);
                stbPrimReq = stbPrimReq.Append(Constants.GetLoginID).Append(Constants.MsgTerminator);
                stbPrimReq = stbPrimReq.Append(Constants.GetClientIP).Append(Constants.MsgTerminator);
                // Appending the enum writes its member name, for example "VALIDATETOTP", which the
                // server sees as the request type field.
                stbPrimReq = stbPrimReq.Append(ReqValidateType).Append(Constants.MsgTerminator);
                stbPrimReq = stbPrimReq.Append(Constants.SOURCE);
                // Only these three types carry the caller's input. For VALIDATETOTP with input
                // "123456" the tail becomes SOURCE, terminator, "00000123456", terminator.
                // GENERATEOTP and VALIDATEPBDNT send no payload, and inputStr is ignored for them.
                switch (ReqValidateType)
                {
                    case TwoFactorReqType.VALIDATEOTP:
                        stbPrimReq = stbPrimReq.Append(Constants.MsgTerminator).Append("INT").Append(inputStr);
                        break;
                    case TwoFactorReqType.VALIDATETOTP:
                        stbPrimReq = stbPrimReq.Append(Constants.MsgTerminator).Append("00000").Append(inputStr);
                        break;
                    case TwoFactorReqType.ACTIVATEOTP:
                        stbPrimReq = stbPrimReq.Append(Constants.MsgTerminator).Append(inputStr);
                        break;
                    default:
                        break;
                }
                //Trade Tiger Terminator
                stbPrimReq = stbPrimReq.Append(Constants.MsgTerminator);

                // The request is sent only through this event; with no subscriber it is built and
                // logged but goes nowhere.
                if (OnTwoFactorRequest != null)
                    OnTwoFactorRequest.Invoke(Constants.TradeRequest.TradeServerPrimReq, stbPrimReq.ToString());

                GeneralEvents.Reference.RaiseLogEventHandler(null, "Logon Secondary Data Request Sent to Server... Type of Password=>" + ReqValidateType);
            }
            catch (Exception ex)
            {
                // Failures are reported through the exception event and not rethrown, so callers
                // get no sign that the request was not raised.
                GeneralEvents.Reference.RaiseExceptionEventHandler(null, ex.ToString());
            }
        }

        

        /// <summary>
        /// Builds the order report header for a login request
        /// </summary>
        /// <param name="transCode"></param>
        /// <returns></returns>
        private static OrderReportHeader GetOrderreportHeader(string transCode)
        {
            try
            {
                // Header for login traffic: packet and filter "0", channel "INT", the current
                // session ID and the given transaction code.
                OrderReportHeader orderReport = new OrderReportHeader();
                orderReport.PacketNo = "0";
                orderReport.Filter = "0";
                orderReport.SessionId = Constants.SessionID.ToString();
                orderReport.ChannelId = "INT";
                orderReport.EndTime = "LGN 1.0";
                orderReport.TranCode = transCode;

                OrderReportHeader objOrderReport = orderReport;
                // The MD5 checksum is taken over the header's string form after every other field
                // is filled, so setting a field after this line would leave the checksum out of
                // step with it.
                orderReport.CheckSum = Utilities.Utilities.GetMD5Hash(objOrderReport.ToString());
                return orderReport;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler(null, ex.ToString());
                // Callers receive null on failure; RequestTwoFactor tolerates this because Append
                // skips null.
                return null;
            }
        }

        /// <summary>
        /// Builds the secondary request for the feed server
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public static string SetFeedServerSecondaryRequest(string connID)
        {
            // Field order: SOURCE, session ID, 2000, "2000|Terminator|", SOURCE, then login ID,
            // client IP and connID joined by the literal "|Terminator|", a terminator and "EOF".
            // For connID "7" the message ends with "|Terminator|7", a terminator and "EOF", with
            // no terminator after EOF.
            var stbSecReq = new StringBuilder();
            stbSecReq = stbSecReq.Append(Constants.SOURCE).Append(Constants.MsgTerminator);
            stbSecReq = stbSecReq.Append(Constants.SessionID).Append(Constants.MsgTerminator);
            // The same number is written twice, once alone and once joined to the literal
            // "|Terminator|".
            int msgLength = 2000;
            stbSecReq = stbSecReq.Append(msgLength).Append(Constants.MsgTerminator);
            stbSecReq = stbSecReq.Append(msgLength + "|Terminator|").Append(Constants.MsgTerminator);
            stbSecReq = stbSecReq.Append(Constants.SOURCE).Append(Constants.MsgTerminator);
            stbSecReq = stbSecReq.Append(Constants.LoginID).Append("|Terminator|").Append(Constants.ClientIP).Append("|Terminator|").Append(connID).Append(Constants.MsgTerminator).Append("EOF");
            return stbSecReq.ToString();
        }


        /// <summary>
        /// Builds the secondary request for the trade server
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public static string SetTradeServerSecondaryRequest(string connID)
        {
            // Unlike the feed request, this one carries no session ID or client IP: SOURCE, fixed
            // literal fields, GetLoginID, connID, then "EOF". Nothing is caught here, so any
            // exception from Constants reaches the caller.
            var stbTradeFirstReq = new StringBuilder();
            stbTradeFirstReq = stbTradeFirstReq.Append(Constants.SOURCE).Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("5000").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("2378|Terminator|").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("5000").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("5000").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("5000").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("5000").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("5000").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("5000").Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append(Constants.GetLoginID).Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append(connID).Append(Constants.MsgTerminator);
            stbTradeFirstReq = stbTradeFirstReq.Append("EOF");
            return stbTradeFirstReq.ToString();
        }
        #endregion
    }
}
