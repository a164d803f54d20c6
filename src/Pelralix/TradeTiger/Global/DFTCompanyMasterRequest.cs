/*
 * Builds a company master request whose req mask is computed once, in the constructor, from
 * digits.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTCompanyMasterRequest
    {
        public Int16 exchange = 100;
        public Int64 req;
        public int Version;
        /// <summary>
        /// Field initializers run before the constructor body, so req is built with 4; changing
        /// digits later does not update req.
        /// </summary>
        public int digits = 4;
        public DFTCompanyMasterRequest(int Version)
        {
            this.Version = Version;
            this.req = GetNumberOfColumnsForReq();
        }
        /// <summary>
        /// Each of 63 passes shifts left once, after adding 1 on the first digits passes, so the
        /// bit from pass i ends at position 63 − i; with digits 4, bits 63 to 60 are set.
        /// </summary>
        public Int64 GetNumberOfColumnsForReq()
        {
            Int64 ret = 0L;
            try
            {
                for (int i = 0; i < 63; i++)
                {
                    if (i < this.digits)
                        ret += 1;
                    ret <<= 1;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTCompanyMasterRequest::GetNumberOfColumnsForReq::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }
    }
}
