/*
 * Holds the filter choices for a market summary result panel and raises PropertyChanged so a bound
 * UI can follow each change. Both constructors fill Condition with NONE plus the NSE, BSE and MCX
 * names and start with no market segment selected. The list constructor also builds a tree of
 * MarketSegment nodes from the exchanges it is given. Setting SelectedMarketSegment also rewrites
 * DisplaySelectedMarketSegment, so the display text always follows the selection. The handler
 * field is kept out of serialization, so listeners are not saved with the settings and must
 * subscribe again after deserializing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    [Serializable]
    public class ResultFilterSettings:IDOCFSettings, INotifyPropertyChanged
    {
        ObservableCollection<MarketSegment> marketSegment;
        string selectedMarketSegment;
        string displaySelectedMarketSegment;
        string selectedIndicesName;
        List<string> condition;
        string selectedcondition;
        string actionPrice;
        bool onlySubScrip;
        public ResultFilterSettings()
        {
            // MarketSegment is assigned before SelectedMarketSegment, but the
            // SelectedMarketSegment setter does not read it, so this order is not required.
            this.MarketSegment = new ObservableCollection<MarketSegment>();
            var exchanges = new List<string> { Constants.NONE, Exchange.NSE.ToString(), Exchange.BSE.ToString(), Exchange.MCX.ToString() };
            this.Condition = exchanges;
            // Runs the full SelectedMarketSegment setter, so DisplaySelectedMarketSegment is
            // filled here too: NONE is not EQUITY, so its last character is dropped.
            this.SelectedMarketSegment = Constants.NONE;
        }
        /// <summary>
        /// The exchanges list must not be null, because Count is read at once. An empty list leaves
        /// the tree empty. Any non-empty list puts an EQUITY node first, then one node for each
        /// item, so duplicate names give duplicate nodes. For example, ["NSE","MCX"] gives the top
        /// nodes EQUITY, NSE, COMMODITY and CURRENCY. Every node starts selected and expanded.
        /// </summary>
        public ResultFilterSettings(List<string> exchanges)
        {
            var list = new List<string> { Constants.NONE, Exchange.NSE.ToString(), Exchange.BSE.ToString(), Exchange.MCX.ToString() };
            this.Condition = list;
            this.SelectedMarketSegment = Constants.NONE;
            this.MarketSegment = new ObservableCollection<MarketSegment>();
            // EQUITY is added once, whatever the list holds, as long as it has at least one item.
            if (exchanges.Count > 0)
                MarketSegment.Add(new MarketSegment { Description = Constants.MarketSegment.EQUITY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>() });
            foreach (var item in exchanges)
            {
                // MCX does not get a node under its own name. It expands into the COMMODITY and
                // CURRENCY groups.
                if (item == Exchange.MCX.ToString())
                {
                    MarketSegment.Add(new MarketSegment
                    {
                        Description = Constants.MarketSegment.COMMODITY,
                        IsSelected = true,
                        IsExpanded = true,
                        Children = new ObservableCollection<MarketSegment>
                        { new MarketSegment{Description=Constants.MarketSegment.Gold,ParentDescription=Constants.MarketSegment.COMMODITY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()}
                        , new MarketSegment{Description=Constants.MarketSegment.Silver,ParentDescription=Constants.MarketSegment.COMMODITY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()},
                        new MarketSegment{Description=Constants.MarketSegment.Mentha,ParentDescription=Constants.MarketSegment.COMMODITY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()}
                    }
                    });
                    // CURRENCY reuses the three COMMODITY child names and adds three more, making
                    // six children. Each child's ParentDescription points to CURRENCY, so
                    // same-named children can be told apart from the COMMODITY ones.
                    MarketSegment.Add(new MarketSegment
                    {
                        Description = Constants.MarketSegment.CURRENCY,
                        IsSelected = true,
                        IsExpanded = true,
                        Children = new ObservableCollection<MarketSegment>
                        { new MarketSegment{Description=Constants.MarketSegment.Gold,ParentDescription=Constants.MarketSegment.CURRENCY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()}
                        , new MarketSegment{Description=Constants.MarketSegment.Silver,ParentDescription=Constants.MarketSegment.CURRENCY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()},
                        new MarketSegment{Description=Constants.MarketSegment.Mentha,ParentDescription=Constants.MarketSegment.CURRENCY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()},
                        new MarketSegment{Description=Constants.MarketSegment.NoEXPIRY,ParentDescription=Constants.MarketSegment.CURRENCY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()}
                        , new MarketSegment{Description=Constants.MarketSegment.CURRENCY_FUTURES,ParentDescription=Constants.MarketSegment.CURRENCY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()},
                        new MarketSegment{Description=Constants.MarketSegment.CURRENCY_OPTION_FUTURES,ParentDescription=Constants.MarketSegment.CURRENCY, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>()}
                    }
                    });
                }
                else
                  MarketSegment.Add(new MarketSegment { Description = item, IsSelected = true, IsExpanded = true, Children = new ObservableCollection<MarketSegment>() });
            }
        }
        /// <summary>
        /// Only replacing the whole collection raises this event. Adding or removing items is
        /// reported by the ObservableCollection's own CollectionChanged.
        /// </summary>
        public ObservableCollection<MarketSegment> MarketSegment
        {
            set
            {
                this.marketSegment = value;
                this.OnPropertyChanged("MarketSegment");
            }
            get
            {
                return this.marketSegment;
            }
        }

        public string SelectedMarketSegment
        {
            set
            {
                // The value is stored and announced before the display text is updated. A listener
                // that reacts to SelectedMarketSegment still sees the old
                // DisplaySelectedMarketSegment.
                this.selectedMarketSegment = value;
                this.OnPropertyChanged("SelectedMarketSegment");
                if (!this.selectedMarketSegment.IsNullOrEmpty())
                {
                    // Selecting EQUITY alone shows NONE and skips the trim. A null or empty value
                    // leaves the display text as it was.
                    if (selectedMarketSegment.Equals(Constants.MarketSegment.EQUITY))
                    {
                        this.DisplaySelectedMarketSegment = Constants.NONE;
                        return;
                    }
                }

                // Drops the last character for display, so "NSE," becomes "NSE". A one-character
                // value shows as an empty summary.
                if (!this.selectedMarketSegment.IsNullOrEmpty())
                    this.DisplaySelectedMarketSegment = selectedMarketSegment.Substring(0, selectedMarketSegment.Length - 1);
            }
            get
            {
                return this.selectedMarketSegment;
            }
        }

        public string DisplaySelectedMarketSegment
        {
            set
            {
                this.displaySelectedMarketSegment = value;
                this.OnPropertyChanged("DisplaySelectedMarketSegment");
            }
            get
            {
                return this.displaySelectedMarketSegment;
            }
        }

        public string SelectedIndicesName 
        { 
            set
            {
                // Null is stored as NONE, so after any assignment the getter never returns null.
                // Before the first assignment it still returns null, because no constructor sets
                // it.
                if (value == null)
                    this.selectedIndicesName = Constants.NONE;
                else
                    this.selectedIndicesName = value;
                this.OnPropertyChanged("SelectedIndicesName");
            }

            get
            {

                return this.selectedIndicesName;
            }
        }

        /// <summary>
        /// Replacing the list raises the event. Changing the List in place raises nothing, because
        /// List&lt;T&gt; has no change notification.
        /// </summary>
        public List<string> Condition
        {
            set
            {
                this.condition = value;
                this.OnPropertyChanged("Condition");
            }
            get
            {

                return this.condition;
            }
        }

        public string SelectedCondition 
        { 
            set
            {
                // Works like SelectedIndicesName: null becomes NONE, and the field is null until
                // it is first set.
                if (value == null)
                    this.selectedcondition = Constants.NONE;
                else
                    this.selectedcondition = value;
                this.OnPropertyChanged("SelectedCondition");
            }
            get
            {

                return this.selectedcondition;
            }
        }

        /// <summary>
        /// Stored as text as given, with no parsing or range check.
        /// </summary>
        public string ActionPrice
        {
            set
            {
                this.actionPrice = value;
                this.OnPropertyChanged("ActionPrice");
            }
            get
            {

                return this.actionPrice;
            }
        }

        public bool OnlySubScrip
        {
            set
            {
                this.onlySubScrip = value;
                this.OnPropertyChanged("OnlySubScrip");
            }
            get
            {

                return this.onlySubScrip;
            }
        }

        /// <summary>
        /// The filters a DOCF panel saves with its data (exchange, sector, future, limit, index,
        /// extra and no-condition filters).
        /// </summary>
        public string EXCFilter { get; set; }
        /// <summary>
        /// These auto-properties raise no PropertyChanged, unlike the properties above, so a view
        /// bound to them is not told when they change.
        /// </summary>
        public string SECFilter { get; set; }
        public string FUTFilter { get; set; }
        public string LMTFilter { get; set; }
        public string INDFilter { get; set; }
        public string EXTFilter { get; set; }
        public string NCFFilter { get; set; }

        /// <summary>
        /// The handlers sit in a field marked NonSerialized, reached through explicit add and
        /// remove accessors. This keeps subscribers out of binary serialization. After
        /// deserializing, the field is null until something subscribes.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedEvent;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Delegate.Combine and Remove build a new delegate each time. Removing a handler that
            // was never added leaves the list unchanged.
            add { this.propertyChangedEvent = (PropertyChangedEventHandler)Delegate.Combine(this.propertyChangedEvent, value); }
            remove { this.propertyChangedEvent = (PropertyChangedEventHandler)Delegate.Remove(this.propertyChangedEvent, value); }
        }

        public void OnPropertyChanged(string propName)
        {
            // With no subscribers the field is null and the call does nothing. Each notification
            // creates new event args holding the given property name.
            if (this.propertyChangedEvent != null)
            {
                this.propertyChangedEvent(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
