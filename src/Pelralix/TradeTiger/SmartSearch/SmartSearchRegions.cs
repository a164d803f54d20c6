/*
 * Defines three smart search regions that differ mainly in the modules their constructors add. A
 * search expands the region, passes the same input to each module in the order it was added, then
 * raises a change notice so the view re-reads visibility; clear empties each module the same way.
 * Each class keeps its own event and raise method, which hide the base ones, and lists
 * INotifyPropertyChanged again so that interface subscribers attach to the derived event.
 * Expanding goes through Expand before notifying.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal class OtherRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        /// <summary>
        /// Separate from the base field: this class's event and OnPropertyChanged hide the base
        /// members. Handlers added through a SmartSearchRegion-typed reference go to the base event
        /// and are not raised by the methods here, while handlers added through
        /// INotifyPropertyChanged or this type are stored in this field.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;
        private Boolean _isExpand = false;

        /// <summary>
        /// Modules go into the list the base constructor created; this order is the order Search
        /// and Clear visit them, quote before news.
        /// </summary>
        public OtherRegion(string header)
            : base(header)
        {
            this.Modules.Add(new QuoteModule());
            this.Modules.Add(new NewsModule());
        }

        /// <summary>
        /// Same compare-and-swap subscription loop as the base class, but over this class's own
        /// field.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        public void OnPropertyChanged(string PName)
        {
            if (_propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        /// <summary>
        /// The setter notifies under the name IsVisible, not IsExpand, and does so even when the
        /// value is unchanged.
        /// </summary>
        public override Boolean IsExpand
        {
            get
            {
                return _isExpand;
            }
            set
            {
                _isExpand = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Ignores the message and returns null rather than an empty list.
        /// </summary>
        internal override List<KeywordDetail> GetAutoSearchResult(string topErrorMessage)
        {
            return null;
        }

        /// <summary>
        /// Setting IsExpand already raises IsVisible once; the second notice after the loop lets
        /// bindings re-read once every module has run. Each module gets the same input with false
        /// as its second argument.
        /// </summary>
        internal override void SearchCommand(SmartSearchInput searchInput)
        {
            IsExpand = true;
            foreach (IModule module in Modules)
            {
                module.Search(searchInput, false);
            }
            OnPropertyChanged("IsVisible");
        }

        /// <summary>
        /// Clears the modules but leaves IsExpand as it was, then notifies so that visibility is
        /// evaluated again.
        /// </summary>
        internal override void ClearCommand()
        {
            foreach (IModule module in Modules)
            {
                module.Clear();
            }
            OnPropertyChanged("IsVisible");
        }

        /// <summary>
        /// Hands the change to Expand, then raises IsVisible; _isExpand is not written here, so
        /// IsExpand keeps its earlier value unless Expand sets it.
        /// </summary>
        internal override void ExpandCommand(bool expand)
        {
            this.Expand(expand);
            OnPropertyChanged("IsVisible");
        }
    }

    /// <summary>
    /// Behaves like OtherRegion, with a single investment module.
    /// </summary>
    internal class ClientRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        /// <summary>
        /// Hides the base handler field just as OtherRegion does, so subscribers are split between
        /// the two events in the same way.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;
        private Boolean _isExpand = false;

        public ClientRegion(string header)
            : base(header)
        {
            this.Modules.Add(new InvestmentModule());
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        public void OnPropertyChanged(string PName)
        {
            if (_propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        /// <summary>
        /// As in OtherRegion, setting this raises IsVisible rather than IsExpand.
        /// </summary>
        public override Boolean IsExpand
        {
            get
            {
                return _isExpand;
            }
            set
            {
                _isExpand = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Returns null and leaves the message unused.
        /// </summary>
        internal override List<KeywordDetail> GetAutoSearchResult(string topErrorMessage)
        {
            return null;
        }

        /// <summary>
        /// Expands first, searches the one module, then raises IsVisible a second time after the
        /// search.
        /// </summary>
        internal override void SearchCommand(SmartSearchInput searchInput)
        {
            IsExpand = true;
            foreach (IModule module in Modules)
            {
                module.Search(searchInput, false);
            }
            OnPropertyChanged("IsVisible");
        }

        /// <summary>
        /// Leaves the expand state untouched while clearing.
        /// </summary>
        internal override void ClearCommand()
        {
            foreach (IModule module in Modules)
            {
                module.Clear();
            }
            OnPropertyChanged("IsVisible");
        }

        internal override void ExpandCommand(bool expand)
        {
            this.Expand(expand);
            OnPropertyChanged("IsVisible");
        }
    }

    /// <summary>
    /// Adds a terminal lock state that is announced again after each search and clear.
    /// </summary>
    internal class TradeTigerRegion: SmartSearchRegion, INotifyPropertyChanged
    {
        private PropertyChangedEventHandler _propertyChanged;
        private Boolean _isExpand = false;

        public TradeTigerRegion(string header)
            : base(header)
        {
            // Order search runs first, then address, then logged client, on each search and clear.
            this.Modules.Add(new OrderSearchModule());
            this.Modules.Add(new AddressModule());
            this.Modules.Add(new LoggedClientModule());
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        public void OnPropertyChanged(string PName)
        {
            if (_propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        public override Boolean IsExpand
        {
            get
            {
                return _isExpand;
            }
            set
            {
                _isExpand = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Computed on every read from Constants.IsTerminalLocked with no stored copy, so a bound
        /// view sees a change only when IsTerminalLock is raised, which happens in the
        /// parameterless OnPropertyChanged.
        /// </summary>
        public Boolean IsTerminalLock
        {
            get
            {
                if (Constants.IsTerminalLocked)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Unlike the other regions, this one ends with the parameterless OnPropertyChanged, which
        /// announces IsTerminalLock as well as IsVisible.
        /// </summary>
        internal override void SearchCommand(SmartSearchInput searchInput)
        {
            IsExpand = true;
            foreach (IModule module in Modules)
            {
                module.Search(searchInput, false);
            }
            OnPropertyChanged();
        }

        internal override List<KeywordDetail> GetAutoSearchResult(string topErrorMessage)
        {
            return null;
        }

        /// <summary>
        /// Refreshes the lock state along with visibility after the modules are cleared.
        /// </summary>
        internal override void ClearCommand()
        {
            foreach (IModule module in Modules)
            {
                module.Clear();
            }
            OnPropertyChanged();
        }

        /// <summary>
        /// Raises IsTerminalLock and then IsVisible as two separate events.
        /// </summary>
        internal void OnPropertyChanged()
        {
            OnPropertyChanged("IsTerminalLock");
            OnPropertyChanged("IsVisible");
        }

        /// <summary>
        /// Raises only IsVisible, so expanding does not announce a lock change that happened since
        /// the last search or clear.
        /// </summary>
        internal override void ExpandCommand(bool expand)
        {
            this.Expand(expand);
            OnPropertyChanged("IsVisible");
        }
    }
}
