namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// Constants of the WPF chart's data. A study's key is the name of its GraphType, so
    /// FundamentalIndicator parses its key back into one.
    /// </summary>
    public static class MyConstant
    {
        public enum GraphType
        {
            FUNDAMENTAL, ADRBUYSELL, MACDBUYSELL, SRSIBUYSELL, CCIBUYSELL
        }

        /// <summary>
        /// The WPF chart's interval kinds; the names are the ones its callers use.
        /// </summary>
        public enum GraphIntervalType
        {
            None, Minutes, Days, Daily, Weekly, Monthly, Quaterly, Yearly, OneD, FiveD, TDY, Max
        }
    }
}
