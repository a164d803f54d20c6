/*
 * Header contract: read-only Req and Digits, plus a settable ReqID string.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public interface IDFTHeader
    {
        long Req { get; }
        int Digits { get; }
        string ReqID { get; set; }
    }
}
