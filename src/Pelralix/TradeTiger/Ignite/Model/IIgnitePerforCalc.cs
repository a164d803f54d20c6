/*
 * Exposes read-only decimal profit-or-loss and returns, computed by implementers.
 */
namespace Pelralix.TradeTiger.Ignite.Model
{
    public interface IIgnitePerforCalc
    {
        decimal ProfitLoss
        {
            get;
        }
        decimal Returns
        {
            get;
        }
    }
}
