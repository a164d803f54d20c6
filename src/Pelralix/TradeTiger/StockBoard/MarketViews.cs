/*
 * Keeps MarketView items in an observable list, answers per-stock queries over it and upserts
 * items keyed on MarketViewId, passing any exception's message to GeneralEvents.Reference.Log
 * instead of rethrowing it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class MarketViews : ObservableCollection<MarketView>
    {
        /// <summary>
        /// The filter is lazy: it runs when the result is enumerated, so it sees later changes to
        /// the list.
        /// </summary>
        public IEnumerable<MarketView> GetMarketViewByStock(int scripcode)
        {
            return this.Where(e => e.ScripCode == scripcode && e.IsActive == 1);
        }
        public new void Add(MarketView item)
        {
            base.Add(item);
        }

        public void Update(MarketView item)
        {
            try
            {
                var view = this.FirstOrDefault(e => e.MarketViewId == item.MarketViewId);
                if (view == null)
                    Add(item);
                else
                    this[IndexOf(view)] = item;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(StockBoardStrings.MarketViewsProblemOnDefaultWithMessage, ex.Message);
            }
        }
    }
}
