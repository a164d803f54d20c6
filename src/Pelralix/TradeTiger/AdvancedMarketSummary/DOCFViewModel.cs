/*
 * Builds the starting state for a screen that works per exchange. It turns each entry of
 * Constants.lstVExchange into a name, drops BFO, MCD, MCX and NFO, and uses the remaining names to
 * create one DOCFSetting and one DOCFExchange each, plus the ResultFilterSettings. It then links
 * the shared DOCFData object to this state: oResult gets the Settings collection, and oFilter gets
 * each filter from RFSettings.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class DOCFViewModel
    {
        DOCFView _dv;

        public DOCFView dv
        {
            get { return _dv; }
            set { _dv = value; }
        }
        /// <summary>
        /// Holds the data passed on from this view model. The constructor fills its oResult and
        /// oFilter members, so they depend on Settings and RFSettings being created first.
        /// </summary>
        public DOCFData DOCFDataObj = new DOCFData();
        private ObservableCollection<DOCFSetting> _Settings;
        private ObservableCollection<DOCFResultItem> _Results; // Result items
        private ResultFilterSettings _RFSettings;
        private ObservableCollection<DOCFExchange> _Exchanges;
        private ObservableCollection<DOCFExchange> _Sectors;
        private ObservableCollection<DOCFExchange> _Indexes;
        private Object _SelectedSector;
        private Object _SelectedIndex;

        public ObservableCollection<DOCFSetting> Settings
        {
            get { return _Settings; }
            set { _Settings = value; }
        }
        public ObservableCollection<DOCFResultItem> Results
        {
            get { return _Results; }
            private set { _Results = value; }
        }
        public ResultFilterSettings RFSettings
        {
            get { return _RFSettings; }
            set { _RFSettings = value; }
        }
        public ObservableCollection<DOCFExchange> Exchanges
        {
            get { return _Exchanges; }
            private set { _Exchanges = value; }
        }
        public ObservableCollection<DOCFExchange> Sectors
        {
            get { return _Sectors; }
            private set { _Sectors = value; }
        }
        public ObservableCollection<DOCFExchange> Indexes
        {
            get { return _Indexes; }
            private set { _Indexes = value; }
        }

        public Object SelectedSector
        {
            get { return _SelectedSector; }
            set { _SelectedSector = value; }
        }

        public Object SelectedIndex
        {
            get { return _SelectedIndex; }
            set { _SelectedIndex = value; }
        }

        private float _Rate;

        public float Rate
        {
            get { return _Rate; }
            set { _Rate = value; }
        }


        private ObservableCollection<ResultSet> _ocResulSet;

        public ObservableCollection<ResultSet> ocResulSet
        {
            get { return _ocResulSet; }
            set { _ocResulSet = value; }
        }


        public DOCFViewModel()
        {
            // Names are kept as strings so that the enum values below can be matched through their
            // ToString form.
            var ltExchanges = new List<string>();
            foreach (var item in Constants.lstVExchange)
            {
                ltExchanges.Add(item.ToString());
            }
            // Remove drops only the first match, so a name listed twice in lstVExchange would keep
            // one copy. For example, entries A, NFO, B leave A, B.
            if (ltExchanges.Contains(Exchange.BFO.ToString()))
            {
                ltExchanges.Remove(Exchange.BFO.ToString());
            }
            if (ltExchanges.Contains(Exchange.MCD.ToString()))
            {
                ltExchanges.Remove(Exchange.MCD.ToString());
            }
            if (ltExchanges.Contains(Exchange.MCX.ToString()))
            {
                ltExchanges.Remove(Exchange.MCX.ToString());
            }
            if (ltExchanges.Contains(Exchange.NFO.ToString()))
            {
                ltExchanges.Remove(Exchange.NFO.ToString());
            }

            this.Settings = new ObservableCollection<DOCFSetting>();

            // Settings and Exchanges are built from the same filtered list, so both hold one item
            // per exchange in the same order.
            foreach (var item in ltExchanges)
            {
                Settings.Add(new DOCFSetting(item));
            }
            this.Results = new ObservableCollection<DOCFResultItem>();
            this.Exchanges = new ObservableCollection<DOCFExchange>();
            foreach (var item in ltExchanges)
            {
                this.Exchanges.Add(new DOCFExchange(item));
            }
            this.Sectors = new ObservableCollection<DOCFExchange>();

            // oResult now refers to the same collection instance as Settings, so adding items to
            // Settings also shows through oResult. Assigning a new collection to Settings later
            // does not update oResult.
            this.DOCFDataObj.oResult = this.Settings;


            // The field has no initializer, so this check always creates an empty collection
            // during construction.
            if (ocResulSet==null)
            {
                this.ocResulSet = new ObservableCollection<ResultSet>();
            }

            // The filter settings get the same reduced exchange list, so the removed exchanges do
            // not appear in them either.
            this.RFSettings = new ResultFilterSettings(ltExchanges);
            // All seven filters are moved from RFSettings to oFilter one by one, so a new filter
            // added to both types needs its own line here.
            DOCFDataObj.oFilter.EXCFilter = this.RFSettings.EXCFilter;
            DOCFDataObj.oFilter.SECFilter = this.RFSettings.SECFilter;
            DOCFDataObj.oFilter.FUTFilter = this.RFSettings.FUTFilter;
            DOCFDataObj.oFilter.LMTFilter = this.RFSettings.LMTFilter;
            DOCFDataObj.oFilter.INDFilter = this.RFSettings.INDFilter;
            DOCFDataObj.oFilter.EXTFilter = this.RFSettings.EXTFilter;
            DOCFDataObj.oFilter.NCFFilter = this.RFSettings.NCFFilter;
        }
    }
}
