/*
 * Builds a PE band retrieve request for one scrip symbol; the constructor sets req to 7 and digits
 * to 3 directly, without calling GetNumberOfColumnsForReq.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTPEBandRetrieveRequest
    {
        public string LogInID;
        public Int16 ChannelCode = 1001;
        public string ScripSymbol;
        public Int64 req;
        public Int32 digits;

        public DFTPEBandRetrieveRequest(string ScripSymbol)
        {
            this.LogInID = "TESTUSER";
            this.ScripSymbol = ScripSymbol;
            this.req = 7;
            this.digits = 3;
        }
        /// <summary>
        /// Uses a fixed count of 3 instead of the digits field; the first three of 63 passes add 1
        /// before each shift, which leaves bits 63 to 61 set.
        /// </summary>
        public Int64 GetNumberOfColumnsForReq()
        {
            Int64 ret = 0L;
            try
            {
                for (int i = 0; i < 63; i++)
                {
                    if (i < 3)
                        ret += 1;
                    ret <<= 1;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, this, "DFTPEBandRetrieveRequest::GetNumberOfColumnsForReq::" + ex.StackTrace);
            }
            return ret;
        }
    }
}
