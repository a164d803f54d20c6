/*
 * Enumerates two transfer kinds, each pinned to a fixed integer value, zero or one.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    public enum FundTransferType
    {
        Curr = 0,
        Comm = 1,
    }
}
