using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// A node of the strategy subscription tree (group, strategy, index, scrip) with its check
    /// state and the nodes it links to.
    /// </summary>
    [Serializable]
    public class CheckItemBase : Notifier
    {
        private static readonly Dictionary<Type, DateTime> lastUpdatedTimes = new Dictionary<Type, DateTime>();

        protected bool? isChecked = false;

        public virtual bool? IsChecked
        {
            get { return isChecked; }
            set { NotifyPropertyChanged("IsChecked", ref isChecked, value); }
        }

        /// <summary>The nodes this one belongs to (an index's strategies, a scrip's indexes).</summary>
        public List<CheckItemBase> GreenBullet { get; set; }

        /// <summary>The nodes that belong to this one.</summary>
        public List<CheckItemBase> RedBullet { get; set; }

        public List<CheckItemBase> Parent { get; set; }
        public List<CheckItemBase> Indexes { get; set; }
        public List<CheckItemBase> ScripDetails { get; set; }

        /// <summary>
        /// Gives every index of the item the item's check state.
        /// </summary>
        protected void UpdateIndexes(CheckItemBase item, CheckItemBase source)
        {
            foreach (CheckItemBase index in item.Indexes)
            {
                if (!ReferenceEquals(index, source))
                    index.IsChecked = item.IsChecked;
            }
        }

        /// <summary>
        /// Notes when a node of the given kind last changed.
        /// </summary>
        protected void SetLastUpdatedTime(Type type)
        {
            lock (lastUpdatedTimes)
                lastUpdatedTimes[type] = DateTime.Now;
        }
    }

    /// <summary>
    /// A group of strategies of the settings tree; it knows which of its strategies is selected.
    /// </summary>
    [Serializable]
    public class StrategyGroup : CheckItemBase
    {
        public Strategy SelectedStrategy { get; private set; }

        public void SetSelected(Strategy strategy)
        {
            SelectedStrategy = strategy;
        }
    }

    /// <summary>
    /// Property names the tree nodes notify under.
    /// </summary>
    public static class KeyName
    {
        public const string ScripName = "ScripName";
    }
}
