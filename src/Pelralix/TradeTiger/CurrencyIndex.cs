using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Holds the same values as ScripIndex apart from volume, adding a collection of child currency
    /// indices.
    /// </summary>
    [Serializable]
    public partial class CurrencyIndex : IIndices , INotifyPropertyChanged
    {
        #region Properties - Private memmbers

        private bool isIndexScrip;
        private float indexValue;
        private string changeInd = null;
        private float closeValue;
        private float openValue;
        private float highValue;
        private float lowValue;
        private string scripIndexName;
        private float scripIndexValue;
        private string scripIndexChanged;
        private string marketStatus;
        /// <summary>
        /// Null until assigned; readers of CurrecnyChild must handle null.
        /// </summary>
        private ObservableCollection<CurrencyChildIndices> currecnyChild;
       
        #endregion

        #region Public Properties

        /// <summary>
        /// Auto-properties raise no PropertyChanged, so screens bound to them are not told of later
        /// changes.
        /// </summary>
        public string ExchShortName
        {
            get;
            set;
        }

        public string ScripCode
        {
            get;
            set;
        }


        public string IndexName
        {
            get;
            set;
        }

    
        public string Expiry
        {
            get;
            set;
        }

        public bool IsIndexScrip
        {
            get { return isIndexScrip; }
            // Notifies on every assignment, even when the value is unchanged.
            set { isIndexScrip = value; OnPropertyChanged("IsIndexScrip"); }
        }

        public float IndexValue
        {
            get { return indexValue; }
            set
            {
                // Exact float comparison skips notification for repeated values; NaN compares
                // unequal to itself and always notifies.
                if (indexValue != value)
                {
                    indexValue = value;
                    OnPropertyChanged("IndexValue");
                }
            }
        }

        public string ChangeInd
        {
            get { return changeInd; }
            set
            {
                if (changeInd != value)
                {
                    changeInd = value;
                    OnPropertyChanged("ChangeInd");
                }

            }
        }

        public float CloseValue
        {
            get { return closeValue; }
            set
            {
                if (closeValue != value)
                {
                    closeValue = value;
                    OnPropertyChanged("CloseValue");
                }
            }

        }

        public float OpenValue
        {
            get { return openValue; }
            set
            {
                if (openValue != value)
                {
                    openValue = value;
                    OnPropertyChanged("OpenValue");
                }
            }
        }

        public float HighValue
        {
            get { return highValue; }
            set
            {
                if (highValue != value)
                {
                    highValue = value;
                    OnPropertyChanged("HighValue");
                }
            }
        }

        public float LowValue
        {
            get { return lowValue; }
            set
            {
                if (lowValue != value)
                {
                    lowValue = value;
                    OnPropertyChanged("LowValue");
                }
            }
        }


        public string ScripIndexName
        {
            get { return scripIndexName; }
            set
            {
                if (scripIndexName != value)
                {
                    scripIndexName = value;
                    OnPropertyChanged("ScripIndexName");
                }
            }
        }

        public float ScripIndexValue
        {
            get { return scripIndexValue; }
            set
            {
                if (scripIndexValue != value)
                {
                    scripIndexValue = value;
                    OnPropertyChanged("ScripIndexValue");
                }
            }
        }

        public string ScripIndexChanged
        {
            get { return scripIndexChanged; }
            set
            {
                if (scripIndexChanged != value)
                {
                    scripIndexChanged = value;
                    OnPropertyChanged("ScripIndexChanged");
                }
            }
        }

        public string MarketStatus
        {
            get { return marketStatus; }
            set
            {
                if (marketStatus != value)
                {
                    marketStatus = value;
                    OnPropertyChanged("MarketStatus");
                }
            }
        }

        public ObservableCollection<CurrencyChildIndices> CurrecnyChild
        {
            get { return currecnyChild; }
            // Compares by reference, so replacing the collection with a different instance holding
            // the same items still notifies, and changes inside the same collection are reported
            // by the ObservableCollection itself, not by this property.
            set { if (!ReferenceEquals(currecnyChild, value)) { currecnyChild = value; OnPropertyChanged("CurrecnyChild"); } }
        }

        #endregion

        #region Constructor

        public CurrencyIndex()
        {

        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribed listeners out of the
        /// serialized data; a deserialized instance has no subscribers until screens attach again.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when there are subscribers; the name must match a property
        /// name for bindings to react.
        /// </summary>
        public void OnPropertyChanged(string PName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        #endregion
    }
}
