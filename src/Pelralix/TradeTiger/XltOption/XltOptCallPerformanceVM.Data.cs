using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.XltOption
{
    public class XltOptPerfFileter
    {
        public DateTime FromDate;
        public DateTime ToDate;
        public int StrategyID;
        public string InitiatedBy;
        public int StatusID;
        public int AssetID;
    }

    public class XltOptPerCallSummary : Notifier
    {
        string _Value;
        string _Description;
        int _DescriptionId;
        /// <summary>
        /// Only Value raises change notification, so updating Description or DescriptionId after
        /// binding won't refresh the UI.
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public string Value
        {
            get { return _Value; }
            set { NotifyPropertyChanged("Value", ref _Value, value); }
        }

        public int DescriptionId
        {
            get { return _DescriptionId; }
            set { _DescriptionId = value; }
        }
        
    }
}
