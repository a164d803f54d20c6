/*
 * Builds a smart-search region from eight modules and feeds each one the same search input. It
 * clears them in one pass and reports changes through PropertyChanged. RunAnalysis sets IsSearched
 * first, then runs the modules and announces HasNext. ClearResult and SetShowNext also end by
 * announcing HasNext.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    internal class FourthRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        /// <summary>
        /// The order of these eight additions is the order in which RunAnalysis and ClearResult
        /// call the modules, from IQJ to NOJ.
        /// </summary>
        public FourthRegion(string name) : base(name)
        {
            this.Modules.Add(new IQJ());
            this.Modules.Add(new QOJ());
            this.Modules.Add(new POJ());
            this.Modules.Add(new OOJ());
            this.Modules.Add(new LOJ());
            this.Modules.Add(new MOJ());
            this.Modules.Add(new KOJ());
            this.Modules.Add(new NOJ());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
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
            // Each module gets the same input and the constant false. If the third module, POJ,
            // throws, the last five never run and HasNext is not announced.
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
            // ShowNext is stored before the event fires, so a handler reacting to HasNext already
            // sees the new value.
            this.ShowNext = value;
            this.OnPropertyChanged("HasNext");
        }

        private bool isExpand;
    }
}
