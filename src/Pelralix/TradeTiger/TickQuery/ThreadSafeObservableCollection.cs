using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TickQuery
{
    /// <summary>
    /// The tick rows: changed from the listener thread and cleared from the screen, one change at a
    /// time; bound views are told on their own threads (ObservableCollectionEx).
    /// </summary>
    public class ThreadSafeObservableCollection<T> : ObservableCollectionEx<T>
    {
        private readonly object sync = new object();

        protected override void InsertItem(int index, T item) { lock (sync) base.InsertItem(index, item); }

        protected override void SetItem(int index, T item) { lock (sync) base.SetItem(index, item); }

        protected override void RemoveItem(int index) { lock (sync) base.RemoveItem(index); }

        public void ClearAll() { lock (sync) Clear(); }
    }
}
