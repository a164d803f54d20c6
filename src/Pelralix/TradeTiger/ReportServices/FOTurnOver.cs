/*
 * Bindable row of turnover figures for one segment. Each numeric setter stores the value, then
 * raises PropertyChanged for its own name and for its matching Disp property, so bound display
 * text refreshes too. The Disp properties hold no state and format the current value on every
 * read. Segment has no display counterpart and raises only its own name.
 */
using System;
using System.Web;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class FOTurnOver : INotifyPropertyChanged
    {
        private String _Segment;
        private Decimal _PrevMnth;
        private Decimal _MTYesterday;
        private Decimal _Yesterday;
        private Decimal _TodayData;
        private Decimal _OverYesterday;
        private Decimal _OverMTD;

        public String Segment
        {
            get
            {
                return this._Segment;
            }
            set
            {
                this._Segment = value;
                // Segment is shown as is, so only its own name is raised.
                this.RaisePropertyChanged("Segment");
            }
        }
        public Decimal PrevMnth
        {
            get
            {
                return this._PrevMnth;
            }
            set
            {
                this._PrevMnth = value;
                this.RaisePropertyChanged("PrevMnth");
                // DispPrevMnth is computed from PrevMnth, so a binding on it would not refresh
                // unless this name is raised as well.
                this.RaisePropertyChanged("DispPrevMnth");
            }
        }
        public Decimal MTYesterday
        {
            get
            {
                return this._MTYesterday;
            }
            set
            {
                this._MTYesterday = value;
                this.RaisePropertyChanged("MTYesterday");
                this.RaisePropertyChanged("DispMTYesterday");
            }
        }
        public Decimal Yesterday
        {
            get
            {
                return this._Yesterday;
            }
            set
            {
                this._Yesterday = value;
                this.RaisePropertyChanged("Yesterday");
                this.RaisePropertyChanged("DispYesterday");
            }
        }
        public Decimal TodayData
        {
            get
            {
                return this._TodayData;
            }
            set
            {
                this._TodayData = value;
                this.RaisePropertyChanged("TodayData");
                this.RaisePropertyChanged("DispTodayData");
            }
        }
        public Decimal OverYesterday
        {
            get
            {
                return this._OverYesterday;
            }
            set
            {
                this._OverYesterday = value;
                this.RaisePropertyChanged("OverYesterday");
                this.RaisePropertyChanged("DispOverYesterday");
            }
        }
        public Decimal OverMTD
        {
            get
            {
                return this._OverMTD;
            }
            set
            {
                this._OverMTD = value;
                this.RaisePropertyChanged("OverMTD");
                this.RaisePropertyChanged("DispOverMTD");
            }
        }
        /// <summary>
        /// Raises the event with this object as sender, so a handler can tell which row changed.
        /// </summary>
        private void RaisePropertyChanged(String PropertyName)
        {
            if(PropertyChanged != null)
            this.PropertyChanged((object)this, new PropertyChangedEventArgs(PropertyName));
        }
        /// <summary>
        /// Starting the event with an empty handler lets it be raised when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public String DispPrevMnth
        {
            get
            {
                // The value goes through DispOrZero before FormatCurrency; the two overall figures
                // below use Round instead.
                return Utility.FormatCurrency(Utility.DispOrZero(PrevMnth));
            }
        }
        public String DispMTYesterday
        {
            get
            {
                return Utility.FormatCurrency(Utility.DispOrZero(MTYesterday));
            }
        }
        public String DispYesterday
        {
            get
            {
                return Utility.FormatCurrency(Utility.DispOrZero(Yesterday));
            }
        }
        public String DispTodayData
        {
            get
            {
                return Utility.FormatCurrency(Utility.DispOrZero(TodayData));
            }
        }
        public String DispOverYesterday
        {
            get
            {
                // Round takes its argument by ref, so the field is copied to a local first and the
                // stored value stays the same whatever Round does to it.
                Decimal _decimal = this.OverYesterday;
                return Utility.FormatCurrency(Utility.Round(ref _decimal,"#.##"));
            }
        }
        public String DispOverMTD
        {
            get
            {
                Decimal _decimal = this.OverMTD;
                // Same local copy as above, so OverMTD itself is not passed by ref.
                return Utility.FormatCurrency(Utility.Round(ref _decimal,"#.##"));
            }
        }
    }
}
