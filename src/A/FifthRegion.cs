/*
 * Builds a smart-search region around a single EQJ module and passes analysis and clearing through
 * to it. PropertyChanged tells listeners when something changed. RunAnalysis marks the region as
 * searched before the module runs. RunAnalysis, ClearResult and SetShowNext each end by announcing
 * HasNext.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    internal class FifthRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        /// <summary>
        /// The module list is filled here, so every later RunAnalysis or ClearResult call reaches
        /// EQJ without any further setup.
        /// </summary>
        public FifthRegion(string name) : base(name)
        {
            this.Modules.Add(new EQJ());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising the event when nobody has subscribed, since invoking a
            // null delegate would throw.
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
            // If EQJ throws, control leaves before HasNext is announced, but IsSearched is already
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
