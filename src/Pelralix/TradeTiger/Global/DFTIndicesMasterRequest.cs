/*
 * Builds an indices master request for a given exchange code, with its req mask computed once in
 * the constructor.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTIndicesMasterRequest
    {
        public Int16 Exchange;
        public Int64 req;
        public int Version;
        /// <summary>
        /// Its initializer runs before the constructor body, so req is built with 5; a later change
        /// leaves req as it was.
        /// </summary>
        public int digits = 5;

        public DFTIndicesMasterRequest(Int16 Exchange, int Version)
        {
            this.Exchange = Exchange;
            this.Version = Version;
            req = GetNumberOfColumnsForReq();
        }

        /// <summary>
        /// Adds 1 on the first digits of 63 passes and shifts left on every pass, so with digits 5,
        /// bits 63 to 59 end up set and all lower bits are clear.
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
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTIndicesMasterRequest::GetNumberOfColumnsForReq::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }
    }
}
