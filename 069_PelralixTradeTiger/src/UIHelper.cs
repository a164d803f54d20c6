using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The order windows' helper that MainWindow's order-window openers (MainWindow.50.Moved.cs) call, with the members
    /// they use, written from their calls.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Whether the order the shortcut asks for may be placed (OpenOrderWindowFromShortCutNew): a SAM order only where
        /// the product has SAM (Segregation.IsSAMEnabled). Item2 is the reason to show; empty shows none.
        /// </summary>
        public static Tuple<bool, string> CheckForIgniteOrderAvailablityWithAacced(Constants.IgOrderType ignOrdType, bool isSAM)
        {
            if (isSAM && !Segregation.IsSAMEnabled)
            {
                return new Tuple<bool, string>(false, string.Empty);
            }
            return new Tuple<bool, string>(true, string.Empty);
        }
    }
}
