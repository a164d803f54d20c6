using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// One aggregate open interest row of UCAggregateOI: the figures of a message record, and the
    /// price fields the live feed updates. The scrip master entry supplies the token (ScripCode).
    /// </summary>
    public class OIData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private decimal ltp, prevLTP, openPrice;

        public string LC { get; set; }
        public object ScripCode { get; set; }
        public string Token { get { return Convert.ToString(ScripCode); } }
        public string LinkingFuturesToken { get; set; }
        public decimal PrevCOI { get; set; }
        public decimal PrevPOI { get; set; }
        public decimal NetPrevOI { get; set; }
        public decimal NetDeltaOI { get; set; }
        public decimal PrevPCR { get; set; }
        public decimal ExpPCR { get; set; }
        public decimal COIVol { get; set; }
        public decimal POIVol { get; set; }
        public decimal NetOIVol { get; set; }
        public decimal LTP { get { return ltp; } set { ltp = value; OnPropertyChanged("LTP"); } }
        public decimal PrevLTP { get { return prevLTP; } set { prevLTP = value; OnPropertyChanged("PrevLTP"); } }
        public decimal OpenPrice { get { return openPrice; } set { openPrice = value; OnPropertyChanged("OpenPrice"); } }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
