/*
 * Builds a smart-search region from six modules and runs each one over the same input, then clears
 * them together. PropertyChanged notifies listeners of changes. IsSearched is set before any
 * module runs. HasNext is announced after analysis, after clearing and after ShowNext changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    internal class FirstRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        /// <summary>
        /// RunAnalysis and ClearResult visit the modules in the order they are added here, so HOJ
        /// always goes first and NLJ last.
        /// </summary>
        public FirstRegion(string name) : base(name)
        {
            this.Modules.Add(new HOJ());
            this.Modules.Add(new GOJ());
            this.Modules.Add(new FOJ());
            this.Modules.Add(new EOJ());
            this.Modules.Add(new IOJ());
            this.Modules.Add(new NLJ());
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
                // IsExpand is announced on every assignment, even one that repeats the current
                // value.
                this.isExpand = value;
                this.OnPropertyChanged("IsExpand");
            }
        }

        internal override void RunAnalysis(SmartSearchInput input)
        {
            this.IsSearched = true;
            // Changing Modules while this loop runs makes the List enumerator throw. A module that
            // throws ends the loop, so the modules after it are skipped.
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
            // HasNext is announced after every module has been cleared, so a handler never sees a
            // partly cleared region.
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
