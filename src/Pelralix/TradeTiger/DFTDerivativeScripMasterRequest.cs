using System;

namespace Pelralix.TradeTiger
{
    public class DFTDerivativeScripMasterRequest
    {
        public Int16 Exchange;
        public Int64 req;
        public Int32 digits = 11;
        public Int32 Version;
        public Int64 sreq;
        public Int32 sdigits;
        public Int64 treq;
        public Int32 tdigits;

        /// <summary>
        /// Every field is set only for the listed exchange codes. Any other code keeps digits at
        /// 11, Version at 0, and the remaining req fields at 0.
        /// </summary>
        public DFTDerivativeScripMasterRequest(Int16 Exchange, Int32 Version)
        {
            this.Exchange = Exchange;
            // The cases differ only in treq: 60 for NFO and BFO, and 63 for CDE and the MCD, MCX
            // and NCO group.
            switch (Exchange)
            {
                case ((int)exchangeCodes.NFO):
                case ((int)exchangeCodes.BFO):
                {
                    req = 2047;
                    digits = 11;
                    this.Version = Version;
                    sreq = 7;
                    sdigits = 3;
                    treq = 60;
                    tdigits = 6;
                }
                    break;
                case ((int)exchangeCodes.CDE):
            {
                req = 2047;
                digits = 11;
                this.Version = Version;
                sreq = 7;
                sdigits = 3;
                treq = 63;
                tdigits = 6;
            }
                break;
                case ((int)exchangeCodes.MCD):
                case ((int)exchangeCodes.MCX):
                case ((int)exchangeCodes.NCO):
                {
                    req = 2047;
                    digits = 11;
                    this.Version = Version;
                    sreq = 7;
                    sdigits = 3;
                    treq = 63;
                    tdigits = 6;
                }
                    break;
            }

        }
    }
}
