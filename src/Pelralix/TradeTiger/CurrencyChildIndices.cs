namespace Pelralix.TradeTiger
{
    using A;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;

    [Serializable]
    public class CurrencyChildIndices : INotifyPropertyChanged
    {
        /// <summary>
        /// Handlers are not serialized, so a deserialized copy starts with no subscribers and must
        /// be re-subscribed.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler PropertyChangedEvent;
        private bool isIndexScrip;
        private float indexValue;
        private string changeInd;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                while (true)
                {
                    PropertyChangedEventHandler comparand = handler;
                    // Delegate.Combine builds a new invocation list instead of changing the old
                    // one, so a reader holding the previous list never sees a half-built one.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    // The swap only succeeds if no other thread changed the field since it was
                    // read; otherwise the fresh value comes back and the loop retries with it.
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, handler3, comparand);
                    if (ReferenceEquals(handler, comparand))
                    {
                        return;
                    }
                }
            }
            remove
            {
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                while (true)
                {
                    PropertyChangedEventHandler comparand = handler;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, handler3, comparand);
                    if (ReferenceEquals(handler, comparand))
                    {
                        return;
                    }
                }
            }
        }

        public void OnPropertyChanged(string PName)
        {
            if (this.PropertyChangedEvent != null)
            {
                // The handler is read into a local before the call, but the null check reads the
                // field again, so an unsubscribe between the two reads can leave this null.
                PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
                propertyChangedEvent(this, new PropertyChangedEventArgs(PName));
            }
        }

        public string ExchShortName { get; set; }

        public string ScripCode { get; set; }

        public string IndexName { get; set; }

        public bool IsIndexScrip
        {
            get
            {
                return this.isIndexScrip;
            }
            set
            {
                if (this.isIndexScrip != value)
                {
                    this.isIndexScrip = value;
                    this.OnPropertyChanged(ADU.A(190489));
                }
            }
        }

        public float IndexValue
        {
            get
            {
                return this.indexValue;
            }
            set
            {
                // Equal values raise nothing, so repeated ticks with the same value do not trigger
                // a screen refresh. Exact float comparison means any bit difference counts as a
                // change.
                if (this.indexValue != value)
                {
                    this.indexValue = value;
                    this.OnPropertyChanged(ADU.A(190514));
                }
            }
        }

        public string ChangeInd
        {
            get
            {
                return this.changeInd;
            }
            set
            {
                // String comparison is by value, so assigning an equal text raises no event; null
                // against a string counts as a change.
                if (this.changeInd != value)
                {
                    this.changeInd = value;
                    this.OnPropertyChanged(ADU.A(190535));
                }
            }
        }
    }
}
