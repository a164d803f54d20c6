/*
 * Two-factor result: SUCCESS is 1, each failure a negative value.
 */
namespace Pelralix.TradeTiger.Global
{
    public enum TwoFactorResp
    {
        High_ERROR = -3,
        NONVER_ERROR = -2,
        ERROR = -1,
        SUCCESS = 1
    }
}
