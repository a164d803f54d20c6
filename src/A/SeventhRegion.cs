/*
 * Builds a smart-search region from nine modules, the largest set in these regions, and runs them
 * in sequence over one input. PropertyChanged reports changes to listeners. RunAnalysis marks the
 * region as searched before the first module starts. RunAnalysis, ClearResult and SetShowNext all
 * close by announcing HasNext.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    internal class SeventhRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        /// <summary>
        /// Modules are added in this order, from XOJ to QLJ, and both loops below follow it.
        /// </summary>
        public SeventhRegion(string name) : base(name)
        {
            this.Modules.Add(new XOJ());
            this.Modules.Add(new RLJ());
            this.Modules.Add(new ROJ());
            this.Modules.Add(new TOJ());
            this.Modules.Add(new VOJ());
            this.Modules.Add(new WOJ());
            this.Modules.Add(new UOJ());
            this.Modules.Add(new SOJ());
            this.Modules.Add(new QLJ());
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
            // The using block disposes the enumerator even when a module throws. With nine
            // modules, a throw from the fifth, VOJ, leaves four unrun and HasNext unannounced.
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
            // ClearResult does not touch IsSearched. Only the modules are cleared before HasNext
            // is announced.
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
            // Because the field is assigned before the event, handlers reading HasNext see the
            // updated ShowNext.
            this.ShowNext = value;
            this.OnPropertyChanged("HasNext");
        }

        private bool isExpand;
    }
}
