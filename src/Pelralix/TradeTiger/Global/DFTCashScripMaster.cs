/*
 * Holds one scrip record as plain fields and builds the request for a scrip master download, where
 * req is a bit mask computed once in the constructor from digits.
 */
namespace Pelralix.TradeTiger.Global
{
    public class DFTCashScripMaster
    {
        public int ScripCode;
        public string ScripSymbol;
        public string InstType;
        public int TickSize;
        public char DelDeActFlag;
        public string IndexString;
        public short ScripType;
        public string GroupName;
        public string ScripName;
        public string Sector;
        public string IndexGroup;
        public string SurvIndCode;
    }

    public class DFTCashScripMasterRequest
    {
        public short Exchange;
        public long req;
        public int Version;
        /// <summary>
        /// The initializer runs before the constructor body, so req is built from 12; changing
        /// digits afterwards does not update req.
        /// </summary>
        public int digits = 12;
        public DFTCashScripMasterRequest(short Exchange, int Version)
        {
            this.Exchange = Exchange;
            this.Version = Version;
            req = GetNumberOfColumnsForReq();
        }

        public long GetNumberOfColumnsForReq()
        {
            long no_of_columns = 0;
            try
            {
                // Each of the 63 passes sets the low bit while i is below digits, then shifts
                // left. With digits at 12 the twelve set bits end at bits 52 to 63, so the top bit
                // is set and the long is negative.
                for (int i = 0; i < 63; i++)
                {
                    if (i < digits)
                    {
                        no_of_columns = no_of_columns | 1;    //column added
                    }
                    no_of_columns = no_of_columns << 1;
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.LogError("GetNumberOfColumnsForReq", ex);
            }
            return no_of_columns;
        }
    }
}
