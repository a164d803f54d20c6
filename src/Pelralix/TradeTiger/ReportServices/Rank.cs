/*
 * Bindable rank row for one segment, holding turnover figures and the turnover of the next and
 * best rank. Each setter stores its value and raises PropertyChanged under its own name. Only the
 * two TOof properties also raise their Disp names, since only they have formatted counterparts,
 * which are computed on every read.
 */
using System;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class Rank : INotifyPropertyChanged
    {
        private String _Segment;
        private Decimal _PrevMnth;
        private Decimal _MTYesterday;
        private Decimal _Yesterday;
        private Decimal _TOofNextRankYesterday;
        private Decimal _TOofBestRankYesterday;

        public String Segment
        {
            get
            {
                return this._Segment;
            }
            set
            {
                this._Segment = value;
                // Segment has no display counterpart, so only its own name is raised.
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
                // PrevMnth, MTYesterday and Yesterday have no Disp property here, so only one name
                // is raised for each.
                this.RaisePropertyChanged("PrevMnth");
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
            }
        }
        public Decimal TOofNextRankYesterday
        {
            get
            {
                return this._TOofNextRankYesterday;
            }
            set
            {
                this._TOofNextRankYesterday = value;
                this.RaisePropertyChanged("TOofNextRankYesterday");
                // The second name refreshes bindings on DispTOofNextRankYesterday, which is
                // derived from this value.
                this.RaisePropertyChanged("DispTOofNextRankYesterday");
            }
        }
        public Decimal TOofBestRankYesterday
        {
            get
            {
                return this._TOofBestRankYesterday;
            }
            set
            {
                this._TOofBestRankYesterday = value;
                this.RaisePropertyChanged("TOofBestRankYesterday");
                // Raised for the same reason, for DispTOofBestRankYesterday.
                this.RaisePropertyChanged("DispTOofBestRankYesterday");
            }
        }
        /// <summary>
        /// Raises the event with this row as sender for whichever name is passed.
        /// </summary>
        private void RaisePropertyChanged(String PropertyName)
        {
            if(PropertyChanged != null)
            this.PropertyChanged((object)this, new PropertyChangedEventArgs(PropertyName));
        }
        /// <summary>
        /// The empty initial handler means raising needs no subscriber to be present.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public String DispTOofNextRankYesterday
        {
            get
            {
                // Applies DispOrZero and then FormatCurrency to the current value on each read, so
                // nothing is cached between reads.
                return Utility.FormatCurrency(Utility.DispOrZero(TOofNextRankYesterday));
            }
        }
        public String DispTOofBestRankYesterday
        {
            get
            {
                // Uses the same two steps as the next-rank display, applied to
                // TOofBestRankYesterday.
                return Utility.FormatCurrency(Utility.DispOrZero(TOofBestRankYesterday));
            }
        }
    }
}
