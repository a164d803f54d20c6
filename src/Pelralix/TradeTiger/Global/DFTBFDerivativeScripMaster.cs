/*
 * Holds one derivative scrip record with its expiry list, and turns the numeric instrument and
 * option codes in that data into text labels. Both lookups switch on the code and return an empty
 * string for any code that has no case. If anything throws, they log it and return empty. The two
 * tables give the same label for each code as the matching lookups in DFTDerivativeScripMaster.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTBFDerivativeScripMaster : ScripMaster
    {
        public string ScripSymbol;
        public Int16 ScripType;
        public string GroupName;
        public string ScripName;
        /// <summary>
        /// Each entry holds one expiry, its lot size and the code groups listed for that expiry.
        /// </summary>
        public DFTDerExpiryStruct[] ExpiryDetails;
        /// <summary>
        /// Codes 0 to 4 each have a label; any other value, including a negative one, gives an
        /// empty string.
        /// </summary>
        public string GetInstrumentType(Int16 val)
        {
            string ret = string.Empty;
            try
            {
                switch (val)
                {
                    case 0:
                        ret = "EQFUT";
                        break;
                    case 1:
                        ret = "EQOPT";
                        break;
                    case 2:
                        ret = "INDFUT";
                        break;
                    case 3:
                        ret = "INDOPT";
                        break;
                    case 4:
                        ret = "USDFUT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTBFDerivativeScripMaster::GetInstrumentType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }
        public string GetOptionType(Int16 val)
        {
            string ret = string.Empty;
            try
            {
                switch (val)
                {
                    case 0:
                        ret = "EQFUT";
                        break;
                    // Codes 1 and 6 share the call label, and code 0 returns the same text that
                    // instrument code 0 does.
                    case 1:
                    case 6:
                        ret = "CE";
                        break;
                    case 2:
                        ret = "PE";
                        break;
                    case 3:
                        ret = "CX";
                        break;
                    case 4:
                        ret = "PX";
                        break;
                    case 5:
                        ret = "FUT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTBFDerivativeScripMaster::GetOptionType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }
    }
}
