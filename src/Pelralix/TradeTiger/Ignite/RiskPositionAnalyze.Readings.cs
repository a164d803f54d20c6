using System.ComponentModel;
using System.Windows;
using GalaSoft.MvvmLight.Command;

namespace Pelralix.TradeTiger.Ignite
{
    // RiskPositionAnalyze's readings and its PropertyChanged event: RiskPositionAnalyzer.xaml creates the class as its
    // riskPosAnalyzer element.
    public partial class RiskPositionAnalyze : DependencyObject, INotifyPropertyChanged
    {
        #region Readings

        /// <summary> Gets or sets Save command. </summary>
        /// <value> A command to save data. </value>
        public RelayCommand<Window> SaveCommand { get; set; }

        /// <summary> Gets or sets Close command. </summary>
        /// <value> A command to close the window . </value>
        public RelayCommand<Window> CloseCommand { get; set; }

        /// <summary> Gets or sets the cc balance. </summary>
        /// <value> The cc balance. </value>
        public double CCBalance
        {
            get { return _cCBalance; }
            set
            {
                _cCBalance = value;
                RaisePropertyChanged("CCBalance");
            }
        }

        /// <summary> Gets or sets the trading style. </summary>
        /// <value> The trading style. </value>
        public string TradingStyle
        {
            get { return _tradingStyle; }
            set
            {
                _tradingStyle = value;
                RaisePropertyChanged("TradingStyle");
            }
        }

        private double _cCBalance;
        private string _tradingStyle = "Intraday";

        /// <summary> Gets or sets a value indicating whether this object is read only text. </summary>
        /// <value> True if this object is read only text, false if not. </value>
        public bool IsReadOnlyText
        {
            get { return _isReadOnlyText; }
            set
            {
                _isReadOnlyText = value;
                RaisePropertyChanged("IsReadOnlyText");
            }
        }

        private bool _isReadOnlyText;

        /// <summary> Gets or sets the button caption. </summary>
        /// <value> The button caption. </value>
        public string BtnCaption
        {
            get { return _btnCaption; }
            set
            {
                _btnCaption = value;
                RaisePropertyChanged("BtnCaption");
            }
        }

        private string _btnCaption;

        /// <summary> Gets or sets the save visible. </summary>
        /// <value> The save visible. </value>
        public Visibility SaveVisible
        {
            get { return _saveVisible; }
            set
            {
                _saveVisible = value;
                RaisePropertyChanged("SaveVisible");
            }
        }

        private Visibility _saveVisible;

        /// <summary> The plan name. </summary>
        public string planName;

        #endregion

        #region Events

        /// <summary> Event queue for all listeners interested in PropertyChanged events. </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> Raises the property changed event. </summary>
        /// <param name="info"> The information. </param>
        private void RaisePropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
