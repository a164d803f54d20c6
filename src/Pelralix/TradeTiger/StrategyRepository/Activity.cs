/*
 * Groups three pieces of activity data: a list of monthly Summary items, one StrategyReport held
 * under the name LstTrade, and a list of StrategyCall items. The constructor creates none of them,
 * so each is null until assigned.
 */
#region Using Directives

using System.Collections.ObjectModel;

using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class Activity : Notifier
    {
        #region PUBLIC PROPERITES

        public Activity()
        {
        }

        /// <summary>
        ///     Gets/Sets LstSummary
        /// </summary>
        public ObservableCollection<Summary> LstSummary { get; set; }

        /// <summary>
        ///     Gets/Sets LstTrade
        /// </summary>
        public StrategyReport LstTrade { get; set; }

        /// <summary>
        ///     Gets/Sets LstStrategyCall
        /// </summary>
        public ObservableCollection<StrategyCall> LstStrategyCall { get; set; }

        #endregion
    }
}
