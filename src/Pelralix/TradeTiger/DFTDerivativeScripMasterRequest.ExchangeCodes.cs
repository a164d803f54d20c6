using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The exchange codes DFTDerivativeScripMasterRequest switches on. The numbers are those of
    /// Global's ExchangeCode (NSEFO, BSEFO, NSECURR, MCXCURR, MCX, NCDEX), grouped as
    /// DFTOtherScripMasterRequest groups them (12 and 22; 13; 32, 33 and 42).
    /// </summary>
    public enum exchangeCodes : short
    {
        NFO = (short)ExchangeCode.NF,
        BFO = (short)ExchangeCode.BF,
        CDE = (short)ExchangeCode.RN,
        MCD = (short)ExchangeCode.RM,
        MCX = (short)ExchangeCode.MX,
        NCO = (short)ExchangeCode.NX
    }
}
