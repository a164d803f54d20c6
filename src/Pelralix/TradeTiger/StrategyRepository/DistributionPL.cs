/*
 * Empty Notifier subclass with no fields; Summary keeps these in LstDistributionPL.
 */
#region Using Directives

using System.Windows;

using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class DistributionPL : Notifier
    {
        public DistributionPL()
        {
        }
    }
}
