using Pelralix.TradeTiger.Tools;
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Serializable, but the event field is marked NonSerialized. Subscribers are therefore not
    /// saved with the object and are absent after it is deserialized.
    /// </summary>
    [Serializable]
    public partial class EquityIndex : IIndices, IIndexDetails, INotifyPropertyChanged
    {
        #region Variables
        private bool isIndexScrip;
        #endregion Variables

        #region Properties
        public string ExchShortName { get; set; }

        public string ScripCode { get; set; }

        public string IndexName { get; set; }

        public string Expiry { get; set; }

        /// <summary>
        /// Raises a notification only when the value actually changes, so repeated identical quote
        /// updates do not trigger screen refreshes.
        /// </summary>
        public bool IsIndexScrip
        {
            get { return isIndexScrip; }
            set
            {
                if (isIndexScrip != value)
                {
                    isIndexScrip = value;
                    OnPropertyChanged("IsIndexScrip");
                }
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(String PName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
        }
        #endregion Properties

        #region Variables
        private float indexValue;              // Index value
        private string changeInd;             // Index down or up  change indicator
        private float closeValue;              // Closing Index value
        private float openValue;              // Opening Index value
        private float highValue;              // Highest Value of the Index so far
        private float lowValue;              // Lowest Value of the Index so far
        private string advance;               // Advancing Scrips count
        private string decline;               // Declining Scrips count
        private string same;                  // Unchanged Scrips count
        private decimal eqTurnOver;                // Equity Turnover in Rupees
        private float foTurnOver;               // No of Contracts traded
        private string marketStatus;

        #endregion Variables

        #region Properties

        public float IndexValue
        {
            get { return indexValue; }
            set
            {
                // A float comparison with != treats NaN as always different from itself, so
                // assigning NaN raises a notification every time.
                if (indexValue != value)
                {
                    indexValue = value;
                    OnPropertyChanged("IndexValue");
                }
            }
        }            /// <summary>
                     /// Index Value
                     /// </summary>

        public string ChangeInd
        {
            get { return changeInd; }
            set
            {
                // The static Equals handles null on either side, so assigning null to a null field
                // raises nothing.
                if (!Equals(changeInd, value))
                {
                    changeInd = value;
                    OnPropertyChanged("ChangeInd");
                }
            }
        }               /// <summary>
                        /// Change indicator
                        /// </summary>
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
        }               /// <summary>
                        /// Close Value
                        /// </summary>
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
        }               /// <summary>
                        /// Open Value
                        /// </summary>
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
        }            /// <summary>
                     /// High Value
                     /// </summary>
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
        }          /// <summary>
                   /// Low Value
                   /// </summary>
        public string Advance
        {
            get { return advance; }
            set
            {
                if (!Equals(advance, value))
                {
                    advance = value;
                    OnPropertyChanged("Advance");
                }
            }
        }              /// <summary>
                       /// Advance count
                       /// </summary>
        public string Decline
        {
            get { return decline; }
            set
            {
                if (!Equals(decline, value))
                {
                    decline = value;
                    OnPropertyChanged("Decline");
                }
            }
        }             /// <summary>
                      /// decline count
                      /// </summary>
        public string Same
        {
            get { return same; }
            set
            {
                if (!Equals(same, value))
                {
                    same = value;
                    OnPropertyChanged("Same");
                }
            }
        }                 /// <summary>
                          /// same count
                          /// </summary>
        public decimal ËQTurnOver
        {
            get { return eqTurnOver; }
            set
            {
                if (!Equals(eqTurnOver, value))
                {
                    eqTurnOver = value;
                    OnPropertyChanged("ËQTurnOver");
                }
            }
        }           /// <summary>
                    /// turnover count
                    /// </summary>
        public float FOTurnOver
        {
            get { return foTurnOver; }
            set
            {
                if (foTurnOver != value)
                {
                    foTurnOver = value;
                    OnPropertyChanged("FOTurnOver");
                }
            }
        }           /// <summary>
                    /// turnover count
                    /// </summary>
        public string MarketStatus
        {
            get { return marketStatus; }
            set
            {
                if (!Equals(marketStatus, value))
                {
                    marketStatus = value;
                    OnPropertyChanged("MarketStatus");
                }
            }
        }
        #endregion Properties
    }
}
