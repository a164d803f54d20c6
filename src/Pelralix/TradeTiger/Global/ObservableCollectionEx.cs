/*
 * Extends the framework's observable collection so that every change reaches subscribers as a
 * Reset notification, with subscribers held in a private non-serialized field instead of the base
 * event. The bulk methods write straight into the inner item list, which skips per-item
 * notifications, and then raise Count, indexer and one Reset notification. Notification visits
 * each subscriber separately, queues it to its dispatcher's thread when needed, and logs any
 * exception instead of letting it reach the caller.
 */
using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    [Serializable()]
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Marked non-serialized so subscribers are left out when the collection is serialized, and
        /// a deserialized instance starts with none.
        /// </summary>
        [NonSerialized()]
        private NotifyCollectionChangedEventHandler _collectionChanged;

        public ObservableCollectionEx() : base()
        { }

        public ObservableCollectionEx(IEnumerable<T> collection) : base(collection)
        { }

        /// <summary>
        /// Replaces the base event storage, so subscribers attach only to this field and are
        /// reached only through the override below.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { _collectionChanged += value; }
            remove { _collectionChanged -= value; }
        }

        /// <summary>
        /// The incoming arguments are not forwarded; each subscriber gets a new Reset, so it must
        /// re-read the whole collection.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            using (BlockReentrancy())
            {
                try
                {
                    NotifyCollectionChangedEventHandler handler = _collectionChanged;

                    if (handler != null)
                    { 
                        // Each subscriber runs in its own try block, so one that throws is logged
                        // and the rest are still notified.
                        foreach (NotifyCollectionChangedEventHandler handlerItem in handler.GetInvocationList())
                        {
                            try
                            {
                                // Static handlers have a null target and handlers on
                                // non-dispatcher objects fail this cast, so both run synchronously
                                // on the calling thread.
                                System.Windows.Threading.DispatcherObject dispObject = handlerItem.Target as System.Windows.Threading.DispatcherObject;
                                // A handler whose target is a dispatcher object on another thread
                                // is queued to that thread and receives Reset.
                                if (dispObject != null && !dispObject.CheckAccess())
                                {
                                    // BeginInvoke returns immediately, so a queued handler can run
                                    // after later changes; Reset makes it rebuild from the current
                                    // collection instead of applying a stale item delta.
                                    dispObject.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, handlerItem, this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                                }
                                else
                                {
                                    NotifyCollectionChangedEventArgs resetArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                                    handlerItem(this, resetArgs);
                                }
                            }
                            catch (Exception ex)
                            {
                                Diag.logEvent(GeneralEvents.Reference, this, ex.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Diag.logEvent(GeneralEvents.Reference, this, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Adding through Items bypasses InsertItem, so no per-item events fire; adding three items
        /// yields one Reset instead of three Add events, and an empty input still raises all three
        /// notifications.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            foreach (var itm in collection)
            {
                this.Items.Add(itm);
            }

            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void RemoveRange(IEnumerable<T> collection)
        {
            foreach (var itm in collection)
            {
                // Remove drops only the first equal element and returns false for an absent one,
                // which is ignored; a value listed twice removes two occurrences.
                var temp = this.Items.Remove(itm);
            }

            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Replace(T item)
        {
            // Clears everything else first, so replacing with d turns [a, b, c] into [d].
            ReplaceRange(new T[] { item });
        }

        public void ReplaceRange(IEnumerable<T> collection)
        {
            this.Items.Clear();

            foreach (var itm in collection)
            {
                this.Items.Add(itm);
            }

            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
