/*
 * Holds six string values for a research screen's filter and announces each change through
 * INotifyPropertyChanged so that bound controls can refresh. Every setter stores the value first
 * and then calls NotifyPropertyChanged with its property's name.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.Research.Controls
{
    public class FilteredObject : INotifyPropertyChanged
    {
        private string _scripName;
        private string _buySellType;
        private string _sectorName;

        /// <summary>
        /// Subscribing an empty delegate means PropertyChanged is never null, which
        /// NotifyPropertyChanged relies on when it invokes the event without a check.
        /// </summary>
        public FilteredObject()
        {
            //Dummy statement to avoid warning.
            PropertyChanged += delegate { };
        }

        public string ScripName
        {
            get { return _scripName; }
            // No equality check is made, so assigning the same value again still raises
            // PropertyChanged.
            set { _scripName = value; NotifyPropertyChanged("ScripName"); }
        }

        public string BuySellType
        {
            get { return _buySellType; }
            set { _buySellType = value; NotifyPropertyChanged("BuySellType"); }
        }

        public string SectorName
        {
            get { return _sectorName; }
            set { _sectorName = value; NotifyPropertyChanged("SectorName"); }
        }

        // The stock ideas screen's filter: the chosen security, exchange and track record.
        private string _cmbLookUpSecurityId;
        private string _cmbLookUpExchangeId;
        private string _txtkBTrackRecord;

        public string CmbLookUpSecurityId
        {
            get { return _cmbLookUpSecurityId; }
            set { _cmbLookUpSecurityId = value; NotifyPropertyChanged("CmbLookUpSecurityId"); }
        }

        public string CmbLookUpExchangeId
        {
            get { return _cmbLookUpExchangeId; }
            set { _cmbLookUpExchangeId = value; NotifyPropertyChanged("CmbLookUpExchangeId"); }
        }

        public string TxtkBTrackRecord
        {
            get { return _txtkBTrackRecord; }
            set { _txtkBTrackRecord = value; NotifyPropertyChanged("TxtkBTrackRecord"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter passes its name as a hand-written literal, and it must match the property's
        /// name exactly, since listeners such as data bindings identify the changed property by
        /// that string.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
