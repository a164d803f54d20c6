/*
 * Names two channel codes, PWD_TRD as 1 and TT as 1001.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public enum ChannelCodeNew
    {
        PWD_TRD = 1,
        TT = 1001
    }
}
