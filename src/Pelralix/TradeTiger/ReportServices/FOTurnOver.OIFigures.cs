using System;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The F&amp;O turnover store's figures of a segment row (FOTurnOverDataStorage, FOTurnOverWrapper): the base
    /// values PCR, OIChange and OI the data brings, the live OpenInterest an update brings, and the two percentages
    /// computed from them (PCRPercentage, Volume); each setter raises its own name, as the row's other amounts do.
    /// The static setters are the store's way to fill a row.
    /// </summary>
    public partial class FOTurnOver
    {
        private Decimal _PCR;
        private Decimal _OIChange;
        private Decimal _OI;
        private Decimal _OpenInterest;
        private Decimal _PCRPercentage;
        private Decimal _Volume;

        public Decimal PCR
        {
            get { return this._PCR; }
            set { this._PCR = value; this.RaisePropertyChanged("PCR"); }
        }
        public Decimal OIChange
        {
            get { return this._OIChange; }
            set { this._OIChange = value; this.RaisePropertyChanged("OIChange"); }
        }
        public Decimal OI
        {
            get { return this._OI; }
            set { this._OI = value; this.RaisePropertyChanged("OI"); }
        }
        public Decimal OpenInterest
        {
            get { return this._OpenInterest; }
            set { this._OpenInterest = value; this.RaisePropertyChanged("OpenInterest"); }
        }
        public Decimal PCRPercentage
        {
            get { return this._PCRPercentage; }
            set { this._PCRPercentage = value; this.RaisePropertyChanged("PCRPercentage"); }
        }
        public Decimal Volume
        {
            get { return this._Volume; }
            set { this._Volume = value; this.RaisePropertyChanged("Volume"); }
        }

        public static void SetSegment(FOTurnOver row, String segment) { row.Segment = segment; }
        public static void SetPCR(FOTurnOver row, Decimal value) { row.PCR = value; }
        public static void SetOIChange(FOTurnOver row, Decimal value) { row.OIChange = value; }
        public static void SetOI(FOTurnOver row, Decimal value) { row.OI = value; }
        public static void SetOpenInterest(FOTurnOver row, Decimal value) { row.OpenInterest = value; }
        public static void SetPCRPercentage(FOTurnOver row, Decimal value) { row.PCRPercentage = value; }
        public static void SetVolume(FOTurnOver row, Decimal value) { row.Volume = value; }
    }
}
