/*
 * Generic websocket request envelope whose constructor stamps the action, token, fixed channel
 * 1001 and a generated request id around the caller's data.
 */
using System;
using System.Linq;
using A;

namespace Pelralix.TradeTiger.Global.DFT
{
    //Websocket packet to send request fromm TT
    internal class WSRequestStruct<T>
    {
        public short action;
        public string token;
        public short channel;
        public string reqId;
        public T data;
        public string userInput;

        public WSRequestStruct(TUD wSActionType, T data, string userInput="")
        {
            try
            {
                action = (short)wSActionType;
                token = ERD.SKAuTh;
                channel = 1001;
                // The request id is the MAC address, a hyphen, the login id, a pipe, then the
                // current time converted to a long.
                reqId = Utility.MacAddress() + "-" + UserInfo.LoginID + "|" + Utility.ConvertDateToLong(DateTime.Now).ToString();
                this.userInput = userInput;

                this.data = data;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException("WSRequestStruct:CTOR", ex);
            }
        }
    }
}
