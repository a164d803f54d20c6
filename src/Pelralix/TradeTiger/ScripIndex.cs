using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// ScripIndex represents the properties of an Index.
    /// </summary>
    [Serializable]
    public partial class ScripIndex : IIndices, IScripDetails, INotifyPropertyChanged
    {
        #region Private members

        private bool isIndexScrip;
        private float indexValue;
        /// <summary>
        /// Starts as null, so the first assignment of null raises no notification; any non-null
        /// value does.
        /// </summary>
        private string changeInd = null;
        private float closeValue;
        private float openValue;
        private float highValue;
        private float lowValue;
        private long volume;
        private string scripIndexName;
        /// <summary>
        /// Kept apart from indexValue and notified under its own name, so updating one does not
        /// refresh bindings on the other.
        /// </summary>
        private float scripIndexValue;
        private string scripIndexChanged;
        private string marketStatus;

        #endregion

        #region Public members

        /// <summary>
        /// Defines the ExchsShortName of the main Index.
        /// </summary>
        /// <value>The ExchsShortName.</value>
        public string ExchShortName
        {
            // The auto-properties here raise no PropertyChanged, so changes to them after binding
            // do not reach the screens.
            get;
            set;
        }

        /// <summary>
        /// Defines the Scrip code of the main Index.
        /// </summary>
        /// <value>The Scrip Code.</value>
        public string ScripCode
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the Name of the main Index.
        /// </summary>
        /// <value>The Name.</value>
        public string IndexName
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the Expiry of the main index(in case of future).
        /// </summary>
        /// <value>The Expiry.</value>
        public string Expiry
        {
            get;
            set;
        }

        /// <summary>
        /// Defines if the IIndices object is Index Scrip.
        /// </summary>
        /// <value><c>true</c> if [is index scrip]; otherwise, <c>false</c>.</value>
        public bool IsIndexScrip
        {
            get
            {
                return isIndexScrip;
            }
            set
            {
                // Unlike the other setters, this one raises PropertyChanged on every assignment,
                // even when the value is unchanged, so setting the same flag twice notifies
                // listeners twice.
                isIndexScrip = value;
                OnPropertyChanged("IsIndexScrip");
            }
        }

        /// <summary>
        ///  Defines the IndexValue of the main Index.
        /// </summary>
        /// <value>The index value.</value>
        public float IndexValue
        {
            get
            {
                return indexValue;
            }
            set
            {
                // Skips the notification when the value is unchanged, so repeated identical feed
                // values do not refresh the screens. This is an exact float comparison; NaN never
                // equals itself, so assigning NaN raises the event every time.
                if (indexValue != value)
                {
                    indexValue = value;
                    OnPropertyChanged("IndexValue");
                }
            }
        }

        /// <summary>
        ///  Defines the ChangeInd(Change percent) of the main Index.
        /// </summary>
        /// <value>The change ind.</value>
        public string ChangeInd
        {
            get
            {
                return changeInd;
            }
            set
            {
                // String comparison by value; assigning null to a null field or an equal string
                // raises nothing.
                if (changeInd != value)
                {
                    changeInd = value;
                    OnPropertyChanged("ChangeInd");
                }
            }
        }

        /// <summary>
        ///  Defines the CloseValue of the main Index.
        /// </summary>
        /// <value>The close value.</value>
        public float CloseValue
        {
            get
            {
                return closeValue;
            }
            set
            {
                if (closeValue != value)
                {
                    closeValue = value;
                    OnPropertyChanged("CloseValue");
                }
            }
        }

        /// <summary>
        ///  Defines the OpenValue of the main Index.
        /// </summary>
        /// <value>The open value.</value>
        public float OpenValue
        {
            get
            {
                return openValue;
            }
            set
            {
                if (openValue != value)
                {
                    openValue = value;
                    OnPropertyChanged("OpenValue");
                }
            }
        }

        /// <summary>
        ///  Defines the HighValue of the main Index.
        /// </summary>
        /// <value>The high value.</value>
        public float HighValue
        {
            get
            {
                return highValue;
            }
            set
            {
                if (highValue != value)
                {
                    highValue = value;
                    OnPropertyChanged("HighValue");
                }
            }
        }

        /// <summary>
        ///  Defines the LowValue of the main Index.
        /// </summary>
        /// <value>The low value.</value>
        public float LowValue
        {
            get
            {
                return lowValue;
            }
            set
            {
                if (lowValue != value)
                {
                    lowValue = value;
                    OnPropertyChanged("LowValue");
                }
            }
        }

        /// <summary>
        /// Represents volume of an index
        /// </summary>
        public long Volume
        {
            get { return volume; }
            // Same change check as the float setters, done on a long, so the comparison is exact.
            set { if (volume != value) { volume = value; OnPropertyChanged("Volume"); } }
        }

        /// <summary>
        /// Auto-property with no notification, so bound screens do not see changes to this value
        /// until something else refreshes them.
        /// </summary>
        public float OiPercentage
        {
            get;
            set;
        }

        /// <summary>
        ///  Defines the ScripIndexName of the main Index.
        /// </summary>
        /// <value>The Scrip index name.</value>
        public string ScripIndexName
        {
            get
            {
                return scripIndexName;
            }
            set
            {
                if (scripIndexName != value)
                {
                    scripIndexName = value;
                    OnPropertyChanged("ScripIndexName");
                }
            }
        }

        /// <summary>
        ///  Defines the ScripIndexValue of the main Index.
        /// </summary>
        /// <value>The Scrip index value.</value>
        public float ScripIndexValue
        {
            get
            {
                return scripIndexValue;
            }
            set
            {
                if (scripIndexValue != value)
                {
                    scripIndexValue = value;
                    OnPropertyChanged("ScripIndexValue");
                }
            }
        }

        /// <summary>
        ///  Defines the ScripIndexChanged of the main Index.
        /// </summary>
        /// <value>The Scrip index changed.</value>
        public string ScripIndexChanged
        {
            get
            {
                return scripIndexChanged;
            }
            set
            {
                if (scripIndexChanged != value)
                {
                    scripIndexChanged = value;
                    OnPropertyChanged("ScripIndexChanged");
                }
            }
        }

        /// <summary>
        /// Defines the market status of Index
        /// </summary>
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

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ScripIndex"/> class.
        /// </summary>
        public ScripIndex()
        {

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The field target puts NonSerialized on the compiler-generated delegate field, so
        /// serializing a ScripIndex does not try to serialize the screens subscribed to it; after
        /// deserialization the event starts with no listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when someone has subscribed. The name passed must match the
        /// property name exactly, since bindings match on the string; a misspelt name updates
        /// nothing.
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
