/*
 * Holds a list of Calls. The constructor does not create it, so LstCalls is null until assigned.
 */
#region Using Directives

using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class Trade : Notifier
    {
        #region PUBLIC PROPERITES

        public Trade()
        {
           
        }

        /// <summary>
        ///     Gets/Sets LstCalls
        /// </summary>
        public ObservableCollection<Calls> LstCalls { get; set; }

        #endregion
    }
}
