/*
 * A MarketWatchItem row with a Check flag, used by the relative strength pick lists; Check stays
 * false until set.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public class RSMarketWatchItem : MarketWatchItem
    {
        private Boolean check;
        public RSMarketWatchItem()
        {
        }

        public Boolean Check
        {
            get { return check; }
            set { check = value; }
        }

    }
}
