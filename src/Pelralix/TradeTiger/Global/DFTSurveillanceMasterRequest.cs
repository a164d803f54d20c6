/*
 * Holds the exchange, version and a fixed req value of 7 for a surveillance-master request.
 * SurveillanceDescription.DFTSurveillanceReq converts an instance to bytes and sends it as its
 * request body.
 */
namespace Pelralix.TradeTiger.Global
{
    public class DFTSurveillanceMasterRequest
    {
        public short Exchange;
        public long req;
        public int Version;
        public int digits = 3;
        public DFTSurveillanceMasterRequest(short Exchange,int Version)
        {
            this.Exchange = Exchange;
            this.Version = Version;
            this.req = 7;
        }
        public long GetNumberOfColumnsForReq()
        {
            long retVal = 0;
            try
            {
                // Runs 63 passes and shifts after each one, while only the first digits passes set
                // bit 0. With digits = 3 the result is 0xE000000000000000, with bits 61 to 63 set.
                for (int i=0; i < 8 * 7 + 7; i++)
                {
                    if (i < digits)
                    {
                        retVal |= 1;
                    }
                  
                    retVal <<= 1;

                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.Write(null, "Email:Jordan_Lee"+"Column" + ex.Message + "###" + ex.StackTrace);
            }
            return retVal;
        }
    }
}
