/*
 * Decodes web responses whose fields arrive as Base64 strings. TTWebResponse uses its setters to
 * turn errorCode and transCode into ints and resData and resType into byte arrays. DFTWebResponse
 * decodes only resData. AppRequest and the DFT request and response types are plain string
 * carriers.
 */
using System;
using System.Windows.Forms;
using System.Management;

using System.Linq;
using System.Net.Security;

namespace Pelralix.TradeTiger.Global
{
    public class TTWebResponse
    {
        public string errorCode
        {
            get { return this.errorCodel.ToString(); }
            set
            {
                // Decodes, reverses and reads four bytes as an int, so on a little-endian machine
                // the last four decoded bytes are read big-endian. For example, 00 00 00 01 is
                // reversed to 01 00 00 00 and read as 1, and the getter then returns "1". Fewer
                // than four bytes throws ArgumentException, and invalid Base64 throws
                // FormatException.
                byte[] buffer = Convert.FromBase64String(value);
                Array.Reverse(buffer);
                this.errorCodel = BitConverter.ToInt32(buffer, 0);
            }
        }
        private int errorCodel;
        /// <summary>
        /// Setter only: the decoded bytes are read back through the ResData field.
        /// </summary>
        public string resData
        {
            set
            {
                byte[] buffer = Convert.FromBase64String(value);
                this.ResData = buffer;
            }
        }
        public byte[] ResData;
        public byte[] ResType;
        public string resType
        {
            set
            {
                byte[] buffer = Convert.FromBase64String(value);
                ResType = buffer;
            }
        }
        public string transCode
        {
            get { return this.transCodel.ToString(); }
            set
            {
                // Same decoding as errorCode.
                byte[] buffer = Convert.FromBase64String(value);
                Array.Reverse(buffer);
                this.transCodel = BitConverter.ToInt32(buffer, 0);
            }
        }
        private int transCodel;
    }
    public class AppRequest
    {
        public string transCode;
        public string apiKey;
        public string reqData;
        public string reqID;
    }
    public class DFTRequestParent
    {
        public DFTRequest DFTRequest;
        public string ReqID;
    }
    public class DFTRequest
    {
        public string skReq;
    }
    public class DFTResponse
    {
        public string skRes { get; set; }
        public string skResType { get; set; }
    }
    public class DFTWebResponse
    {
        public string errorCode { get; set; }
        public string stat { get; set; }
        /// <summary>
        /// Setter only, as in TTWebResponse: the decoded bytes land in ResData.
        /// </summary>
        public string resData
        {
            set
            {
                byte[] buffer = Convert.FromBase64String(value);
                this.ResData = buffer;
            }
        }
        public byte[] ResData;
        public string reqID { get; set; }
        public string transCode { get; set; }
    }
}
