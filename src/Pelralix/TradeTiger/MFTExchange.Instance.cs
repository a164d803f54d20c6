using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.MutualFund;

namespace Pelralix.TradeTiger
{
    public partial class MFTExchange
    {
        private static MFTExchange instance;

        /// <summary>
        /// The one MFTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the mutual-fund trade link).
        /// </summary>
        public static MFTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new MFTExchange();
            }
            return instance;
        }

        /// <summary>
        /// Asks the trading server for the nominee list of the customer that a terms-and-conditions reply
        /// names: the nominee request (code 1631) that the mutual-fund report window sends, for that
        /// customer, on the primary trading link.
        /// </summary>
        private void SendGetNamineeList(TermsnConditionResponce termsnConditionResponce)
        {
            var header = new OrderReportHeader();
            header.SessionID = Constants.SessionID.ToString();
            header.TransactionCode = Convert.ToString((int)Constants.TradeRequestTranCode.MFNomineeDetails);
            header.RequestID = Constants.GenerateRequestID(Convert.ToString((int)Constants.TradeRequestTranCode.MFNomineeDetails), Constants.CONST_EXCHANGE_MFUND);
            header.ChannelID = "101";
            header.MessageID = Constants.CONST_MESSAGE_ID;
            header.RecordCount = Constants.CONST_MESSAGE_ID;
            header.LogIdentifier = "";
            header.ActionName = Constants.CONST_EXCHANGE_MFUND;
            var namineeRequest = new NamineeRequest();
            namineeRequest.OrderReportHeader = header;
            namineeRequest.CustomerCode = termsnConditionResponce.CustomerId;
            TradeTigerClient.Reference.TradingServer.SendToPrimary(namineeRequest.ToString());
        }
    }
}
