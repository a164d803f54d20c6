/*
 * Provides the shared base for smart search result regions. Each region carries a header and a
 * list of modules, both assigned in the constructor through private setters, and raises property
 * change notices so a bound view can re-read it. Derived regions supply the expand state and the
 * search, clear, expand and auto-search operations, which callers drive through the abstract
 * internal members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    public abstract partial class SmartSearchRegion : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for PropertyChanged; the accessors below replace it as a whole instead
        /// of changing it in place.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        private string _header;
        private List<IModule> _modules;

        private Boolean _isHide = false;

        /// <summary>
        /// Plain flag with no change notice, so a bound view re-reads it only when some other
        /// notice prompts a refresh.
        /// </summary>
        public Boolean IsHide
        {
            get { return _isHide; }
            set { _isHide = value; }
        }

        public abstract Boolean IsExpand { get; set; }

        /// <summary>
        /// Implementations take a message string and return keyword matches; every region in this
        /// document returns null here, so callers must handle null.
        /// </summary>
        internal abstract List<KeywordDetail> GetAutoSearchResult(string topErrorMessage);

        internal abstract void SearchCommand(SmartSearchInput searchInput);

        internal abstract void ClearCommand();

        internal abstract void ExpandCommand(bool expand);

        /// <summary>
        /// The empty module list is created before the header is set, and derived constructors run
        /// after this one, so they can add their modules straight away.
        /// </summary>
        protected SmartSearchRegion(string header)
        {
            Modules = new List<IModule>();
            Header = header;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: read the current delegate, build a combined copy, and
                // publish it only if the field still holds what was read; if another thread
                // swapped it in between, CompareExchange returns the newer value and the loop
                // retries with it.
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                // Same retry loop for unsubscribing; Delegate.Remove yields null once the last
                // handler is gone, which OnPropertyChanged treats as having no subscribers.
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string PName)
        {
            if (_propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }
            private set
            {
                _header = value;
            }
        }

        /// <summary>
        /// The list reference stays fixed after construction, but callers can still add or remove
        /// modules through it.
        /// </summary>
        public List<IModule> Modules
        {
            get
            {
                return _modules;
            }
            private set
            {
                _modules = value;
            }
        }
    }
}
