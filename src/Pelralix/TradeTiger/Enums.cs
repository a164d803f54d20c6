/*
 * Declares two enums: where settings are opened from, and codes with explicit, non-sequential
 * numeric values.
 */
namespace Pelralix.TradeTiger
{
    public enum SettingsInvoke
    {
        None = 0,
        Ribbon = 1,
        Order = 2
    }

    public enum DFTExcCode
    {
        NC = 11,
        BC = 21,
        NF =12,
        BF =22,
        MX =32,
        RM =33,
        RN =13,
        MF =5,
        CM =100,
    }
}
