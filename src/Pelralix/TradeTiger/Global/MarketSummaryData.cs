namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using GeneraFunctions = Pelralix.TradeTiger.Global.Utility;

    /// <summary>
    /// Grid row for the market summary. Each setter raises PropertyChanged so bound Windows Forms
    /// grids refresh.
    /// </summary>
    public class MarketSummaryData : INotifyPropertyChanged
    {
        String _scripCode;
        String _scripName;

        float _ltPrice;
        decimal _turnOver;
        long _volume;
        float _percentChange;
        bool _isParsed;

        /// <summary>
        /// DataBlock to hold multiple Market Data
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="scripName"></param>
        /// <param name="ltp"></param>
        /// <param name="turnOver"></param>
        /// <param name="volume"></param>
        /// <param name="perChange"></param>
        public MarketSummaryData(String scripCode, String scripName,
            String ltp, String turnOver, String volume, String perChange)
        {
            this.IsParsed = false;
            try
            {
                this.ScripCode = scripCode;
                this.ScripName = scripName;
                // Price and percent go through CalculateValue with 2 as its second argument.
                // Turnover goes through CalculateTurnOver with the same argument.
                this.LTPrice = GeneraFunctions.CalculateValue(Convert.ToString(ltp), 2);
                this.TurnOver = GeneraFunctions.CalculateTurnOver(Convert.ToString(turnOver), 2);
                // The volume string goes through Convert.ToInt64 directly, so text with a decimal
                // point throws.
                this.Volume = Convert.ToInt64(volume);
                this.PercentChange = GeneraFunctions.CalculateValue(Convert.ToString(perChange), 2);
                this.IsParsed = true;
            }
            catch (Exception)
            {
                // IsParsed is set to false here, inside the catch, so the flag separates failed
                // rows from good ones. Fields after the failing one keep their
                // defaults.
                this.IsParsed = false;
            }
        }

        public MarketSummaryData()
        {
        }

        /// <summary>
        /// Property - ScripCode
        /// </summary>
        public String ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value;  OnPropertyChanged("ScripCode"); }
        }

        /// <summary>
        /// Property - ScripName
        /// </summary>
        public String ScripName
        {
            get { return _scripName; }
            set { _scripName = value; OnPropertyChanged("ScripName"); }
        }

        /// <summary>
        /// Property - LTPrice
        /// </summary>
        public float LTPrice
        {
            get { return _ltPrice; }
            set { _ltPrice = value; OnPropertyChanged("LTPrice"); }
        }

        /// <summary>
        /// Property - TurnOver
        /// </summary>
        public decimal TurnOver
        {
            get { return _turnOver; }
            set { _turnOver = value; OnPropertyChanged("TurnOver"); }
        }

        /// <summary>
        /// Property - Volume
        /// </summary>
        public long Volume
        {
            get { return _volume; }
            set { _volume = value; OnPropertyChanged("Volume"); }
        }

        /// <summary>
        /// Property - PercentChange
        /// </summary>
        public float PercentChange
        {
            get { return _percentChange; }
            set { _percentChange = value; OnPropertyChanged("PercentChange"); }
        }

        /// <summary>
        /// Property - IsParsed
        /// </summary>
        public bool IsParsed
        {
            get { return _isParsed; }
            set { _isParsed = value; OnPropertyChanged("IsParsed"); }
        }

        /// <summary>
        /// The handler is read twice, so a subscriber removed between the check and the call could
        /// cause a null reference. Raise this event on the UI thread when the object is bound.
        /// </summary>
        private void OnPropertyChanged(String propName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
