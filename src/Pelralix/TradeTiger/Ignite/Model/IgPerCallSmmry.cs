using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite.Model
{
    using System;

    [Serializable]
    public class IgPerCallSmmry : Notifier
    {
        public string Caption { get; set; }

        /// <summary>The group the summary row is shown under (per asset type, per hit list ...).</summary>
        public string Title { get; set; }

        private string val;
        public string Value
        {
            get { return val; }
            set
            {
                // Only Value is routed through NotifyPropertyChanged; Caption and summaryId
                // changes do not notify the view.
                NotifyPropertyChanged("Value", ref val, value);
            }
        }
        public int summaryId { get; set; }
    }
}
