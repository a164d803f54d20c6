/*
 * Header contract with a read-only Req and Digits and a settable ReqID string.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    public interface IDFTHeader
    {
        long Req { get; }
        int Digits { get; }
        string ReqID { get; set; }

    }
}
