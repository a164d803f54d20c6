/*
 * Request and response shapes for web calls, as plain public fields with no logic except in
 * ResponseString. TTWebRequest wraps an AppRequest. CreateMarketWatch and RetMarketWatch carry
 * market-watch create and fetch requests, and ResRetMarketWatch carries the fetched list. The
 * consent pair carries a customer id and an error code with a message.
 */
using System.Windows.Forms;
using System.Management;

using System.Collections.Generic;
using System.Net.Security;

namespace Pelralix.TradeTiger.Global
{
    public class TTWebRequest
    {
        public AppRequest AppRequest;
    }
    public class CreateMarketWatch
    {
        public long CustomerID;        
        public string LoginId;
        public string MktWatchName;
        public string ScripList;
        public short ScripListCount;
        public short ScripLimitCount;
        public short Channelcode;
        public short ActionFlag;
        public string Data;
    }
    public class RetMarketWatch
    {
        public string LoginId;
        public string MktWatchName;
        public short Channelcode;
        public long Req;
        public int Digits;
    }
    public class MCXOptionConsentMsgReq
    {
        public long CustId;
    }
    public class MCXOptionConsentMsgRes
    {
        public short Errorcode;
        public string Message;
    }
    public class ResRetMarketWatch
    {
        public short Exchange;    
        public string MktName;
        public string MktScripList;
        public int ScripListCount;
        public string Data;
    }
    public class ResponseString
    {
        public string errorCode;
        public string resData;
        /// <summary>
        /// The field initializer runs before this body, so dic already exists here. Each new
        /// instance starts with the same three entries, each holding a price as a float and a price
        /// pair as "a/b" text. Adding any of those keys again throws ArgumentException.
        /// </summary>
        public ResponseString()
        {
            dic.Add("HDFCBANK__ETI_EQ", new SubClass1() { SC1Field3 = 34.54f, SC1Field2 = "34.54/34.55" });
            dic.Add("ICICIBANK__ETI_EQ", new SubClass1() { SC1Field3 = 78f, SC1Field2 = "78.00/78.25" });
            dic.Add("SBIN__ETI_EQ", new SubClass1() { SC1Field3 = 78f, SC1Field2 = "78.00/78.25" });
        }
        public Dictionary<string,SubClass1> dic = new Dictionary<string, SubClass1>();
        public string scripcode;
        public float LTP;
        public long LTQ;
        public string transCode;
    }
    /// <summary>
    /// SClass2 starts null; nothing here creates it.
    /// </summary>
    public class SubClass1
    {
        public  int SC1Field1;
        public  string SC1Field2;
        public float SC1Field3;
        public SubClass2 SClass2;
    }
    public class SubClass2
    {
        public  int SC2Field1;
        public  string SC2Field2;
        public  float SC2Field3;
    }

}
