/*
 * Builds a scrip master request with three masks, req, sreq and treq, each paired with a digit
 * count. The two-argument constructor fills them from a fixed table keyed by exchange code. Codes
 * without a case keep masks of 0 and digit counts of 6. GetNumberOfColumnsForReq is a separate
 * helper that the constructor does not call.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTOtherScripMasterRequest
    {
        public Int16 Exchange;
        public Int64 req;
        public Int64 sreq;
        public Int64 treq;
        public int Version;
        public int digits = 6;
        public int sdigits = 6;
        public int tdigits = 6;

        /// <summary>
        /// Leaves Exchange, Version and all three masks at 0, with each digit count at 6.
        /// </summary>
        public DFTOtherScripMasterRequest() { }

        public DFTOtherScripMasterRequest(Int16 Exchange, int Version)
        {
            this.Exchange = Exchange;
            this.Version = Version;
            // Codes 12 and 22 share one row, and codes 32, 33 and 42 share another. In that last
            // row, req and sreq have every bit below their digit counts set, since 2047 is 2^11 −
            // 1 and 15 is 2^4 − 1.
            switch (Exchange)
            {
                case 12:
                case 22:
                    req = 1031;
                    sreq = 7;
                    treq = 30;
                    digits = 11;
                    sdigits = 3;
                    tdigits = 4;
                    break;
                case 13:
                    req = 1807;
                    sreq = 7;
                    treq = 59;
                    digits = 11;
                    sdigits = 3;
                    tdigits = 6;
                    break;
                case 32:
                case 33:
                case 42:
                    req = 2047;
                    sreq = 15;
                    treq = 59;
                    digits = 11;
                    sdigits = 4;
                    tdigits = 6;
                    break;
            }
        }

        /// <summary>
        /// Takes the count as an argument instead of reading digits; the first that many of 63
        /// passes add 1 before each shift, so a count of 3 leaves bits 63 to 61 set.
        /// </summary>
        public Int64 GetNumberOfColumnsForReq(int numberOfColumnsReqeustuires)
        {
            Int64 ret = 0L;
            try
            {
                for (int i = 0; i < 63; i++)
                {
                    if (i < numberOfColumnsReqeustuires)
                        ret += 1;
                    ret <<= 1;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTOtherScripMasterRequest::GetNumberOfColumnsForReq::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }
    }
}
