/*
 * Builds a smart-search region holding one YOJ module that receives the region's analysis and
 * clear requests. PropertyChanged tells listeners about changes. RunAnalysis sets IsSearched
 * before YOJ runs. Every analysis, clear and ShowNext change finishes by announcing HasNext.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    internal class SecondRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        public SecondRegion(string name) : base(name)
        {
            this.Modules.Add(new YOJ());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The setter stores the value and then announces IsExpand, so any handler that reads
        /// IsExpand sees the new state.
        /// </summary>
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
            using (List<IModule>.Enumerator enumerator = this.Modules.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.RunAnalysis(input, false);
                }
            }
            this.OnPropertyChanged("HasNext");
        }

        /// <summary>
        /// Clearing only reaches YOJ and leaves IsSearched as it was. HasNext is announced once YOJ
        /// has been cleared.
        /// </summary>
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
            // The announcement names HasNext, not ShowNext, so listeners of HasNext re-read it
            // after ShowNext changes.
            this.OnPropertyChanged("HasNext");
        }

        private bool isExpand;
    }
}
