using System;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The F&amp;O turnover store's figures of a rank row (FOTurnOverDataStorage): buy and sell value and volume
    /// and the turnover; each setter raises its own name, as the row's other amounts do. The static setters are the
    /// store's way to fill a row.
    /// </summary>
    public partial class Rank
    {
        private Decimal _BuyValue;
        private Decimal _SellValue;
        private Decimal _BuyVolume;
        private Decimal _SellVolume;
        private Decimal _Turnover;

        public Decimal BuyValue
        {
            get { return this._BuyValue; }
            set { this._BuyValue = value; this.RaisePropertyChanged("BuyValue"); }
        }
        public Decimal SellValue
        {
            get { return this._SellValue; }
            set { this._SellValue = value; this.RaisePropertyChanged("SellValue"); }
        }
        public Decimal BuyVolume
        {
            get { return this._BuyVolume; }
            set { this._BuyVolume = value; this.RaisePropertyChanged("BuyVolume"); }
        }
        public Decimal SellVolume
        {
            get { return this._SellVolume; }
            set { this._SellVolume = value; this.RaisePropertyChanged("SellVolume"); }
        }
        public Decimal Turnover
        {
            get { return this._Turnover; }
            set { this._Turnover = value; this.RaisePropertyChanged("Turnover"); }
        }

        public static void SetSegment(Rank row, String segment) { row.Segment = segment; }
        public static void SetBuyValue(Rank row, Decimal value) { row.BuyValue = value; }
        public static void SetSellValue(Rank row, Decimal value) { row.SellValue = value; }
        public static void SetBuyVolume(Rank row, Decimal value) { row.BuyVolume = value; }
        public static void SetSellVolume(Rank row, Decimal value) { row.SellVolume = value; }
        public static void SetTurnover(Rank row, Decimal value) { row.Turnover = value; }
    }
}
