/*
 * Builds a smart-search region from two modules, JOJ then IOJ, and runs both over the same input.
 * It clears them together and reports changes through PropertyChanged. RunAnalysis sets IsSearched
 * before either module runs. All three update methods finish by announcing HasNext.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    internal class ThirdRegion : SmartSearchRegion, INotifyPropertyChanged
    {
        public ThirdRegion(string name) : base(name)
        {
            // JOJ is added first, so it is analysed and cleared before IOJ.
            this.Modules.Add(new JOJ());
            // This IOJ is a separate instance from the one FirstRegion creates.
            this.Modules.Add(new IOJ());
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
            using (List<IModule>.Enumerator enumerator = this.Modules.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // If JOJ throws, IOJ is never reached and HasNext is not announced.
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
            // HasNext is announced once both modules are cleared. IsSearched keeps its value.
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
