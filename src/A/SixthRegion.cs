/*
 * Builds a smart-search region holding one FQJ module and forwards analysis and clearing to it.
 * PropertyChanged keeps listeners informed. IsSearched becomes true before FQJ runs. HasNext is
 * announced after analysis, after clearing and after SetShowNext.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    internal class SixthRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        /// <summary>
        /// The module is added once here. RunAnalysis and ClearResult then work on this same FQJ
        /// instance for the life of the region.
        /// </summary>
        public SixthRegion(string name) : base(name)
        {
            this.Modules.Add(new FQJ());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override bool IsExpand
        {
            get
            {
                return this.isExpand;
            }
            set
            {
                this.isExpand = value;
                this.OnPropertyChanged("IsExpand");
            }
        }

        internal override void RunAnalysis(SmartSearchInput input)
        {
            this.IsSearched = true;
            // A throw from FQJ stops the method before HasNext is announced, but IsSearched stays
            // true.
            using (List<IModule>.Enumerator enumerator = this.Modules.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.RunAnalysis(input, false);
                }
            }
            this.OnPropertyChanged("HasNext");
        }

        internal override void ClearResult()
        {
            using (List<IModule>.Enumerator enumerator = this.Modules.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.ClearResult();
                }
            }
            this.OnPropertyChanged("HasNext");
        }

        internal override void SetShowNext(bool value)
        {
            this.ShowNext = value;
            this.OnPropertyChanged("HasNext");
        }

        private bool isExpand;
    }
}
