/*
 * Keeps NewsView items observable, filters them by scrip code, and adds or upserts them. Update
 * and Insert catch any exception and pass its message to GeneralEvents.Reference.Log.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class NewsViews : ObservableCollection<NewsView>
    {
        public IEnumerable<NewsView> GetNewsViewByScripCode(int scripCode)
        {
            return this.Where(n => n.ScripCode == scripCode);
        }

        public IEnumerable<int> GetNewsType(int scripCode)
        {
            // Yields one NewsTypeId per matching item with no Distinct, so two items of one type
            // give that id twice. Like the other query, it is evaluated lazily.
            return this.Where(e => e.ScripCode == scripCode).Select(e => e.NewsTypeId);
        }

        public new void Add(NewsView item)
        {
            base.Add(item);
        }

        public void Update(NewsView item)
        {
            try
            {
                var view = this.FirstOrDefault(e => e.NewsViewId == item.NewsViewId);
                if (view == null)
                    Add(item);
                else
                    this[IndexOf(view)] = item;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(StockBoardStrings.NewsViewsProblemOnDefaultWithMessage, ex.Message);
            }
        }

        /// <summary>
        /// Unlike Update, this appends without looking for an existing NewsViewId, so duplicates
        /// can build up and a later Update replaces only the first.
        /// </summary>
        public void Insert(NewsView item)
        {
            try
            {
                Add(item);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(StockBoardStrings.NewsViewsProblemOnDefaultWithMessage, ex.Message);
            }
        }
    }
}
