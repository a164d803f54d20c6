using Pelralix.TradeTiger.Tools;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Serializable in the same way as EquityIndex: subscribers are not kept across serialization.
    /// </summary>
    [Serializable]
    public partial class ContractIndex : IIndices, IScripDetails, INotifyPropertyChanged
    {
        #region Variables
        private bool isIndexScrip;
        private float indexValue;
        private string changeInd;
        private float closeValue;
        private float openValue;
        private float highValue;
        private float lowValue;          // Lowest Value of the Index so far
        private long volume;
        private float oiPercentage;
        private string scripIndexName;
        private float scripIndexValue;
        private string scripIndexChanged;
        private string marketStatus;

        #endregion Variables     

        #region Properties


        public string ExchShortName { get; set; }

        public string ScripCode { get; set; }

        public string IndexName { get; set; }

        public string Expiry { get; set; }

        /// <summary>
        /// Unlike the other setters, this one notifies even when the value is unchanged.
        /// </summary>
        public bool IsIndexScrip
        {
            get { return isIndexScrip; }
            set { isIndexScrip = value; OnPropertyChanged("IsIndexScrip"); }
        }

        public float IndexValue
        {
            get { return indexValue; }
            set
            {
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
                if (!Equals(changeInd, value))
                {
                    changeInd = value;
                    OnPropertyChanged("ChangeInd");
                }
            }
        }          /// <summary>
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

        public long Volume
        {
            get { return volume; }
            set
            {
                if (volume != value)
                {
                    volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }         /// <summary>
                  /// Trade Qty
                  /// </summary>

        public float OiPercentage
        {
            get { return oiPercentage; }
            set
            {
                if (oiPercentage != value)
                {
                    oiPercentage = value;
                    OnPropertyChanged("OiPercentage");
                }
            }
        }             /// <summary>
                      /// Change %
                      /// </summary>

        public string ScripIndexName
        {
            get { return scripIndexName; }
            set
            {
                if (!Equals(scripIndexName, value))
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
        }             /// <summary>
                      /// Scrip Change %
                      /// </summary>

        public string ScripIndexChanged
        {
            get { return scripIndexChanged; }
            set
            {
                if (!Equals(scripIndexChanged, value))
                {
                    scripIndexChanged = value;
                    OnPropertyChanged("ScripIndexChanged");
                }
            }
        }             /// <summary>
                      /// Scrip Change %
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

        #region PropertyChanged Event Implementation

        /// <summary>
        /// NonSerialized keeps bound screen objects out of the serialized graph.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(String PName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
        }

        #endregion PropertyChanged Event Implementation
    }

    /// <summary>
    /// Same shape as EquityIndex, but it has a single TurnOver in place of separate equity and
    /// F&amp;O turnover, and it adds Volume and OI.
    /// </summary>
    [Serializable]
    public partial class CommodityIndex : IIndices, IIndexDetails, INotifyPropertyChanged
    {
        #region Variables
        private bool isIndexScrip;
        private float indexValue;
        private string changeInd;
        private float closeValue;
        private float openValue;
        private float highValue;
        private float lowValue;         
        private string advance;               // Advancing Scrips count
        private string decline;               // Declining Scrips count
        private string same;                  // Unchanged Scrips count
        private decimal turnOver;                // Equity Turnover in Rupees        
        private string marketStatus;

        #endregion Variables

        #region Properties

        public string ExchShortName { get; set; }

        public string ScripCode { get; set; }

        public string IndexName { get; set; }

        public string Expiry { get; set; }

        /// <summary>
        /// Notifies on every assignment, including an assignment of the same value.
        /// </summary>
        public bool IsIndexScrip
        {
            get { return isIndexScrip; }
            set
            {
                isIndexScrip = value;
                OnPropertyChanged("IsIndexScrip");
            }
        }

        public float IndexValue
        {
            get { return indexValue; }
            set
            {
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
        }             /// <summary>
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
        }                 /// <summary>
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
        }              /// <summary>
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
        }            /// <summary>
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
        public decimal Volume { get; set; }

        public decimal OI { get; set; }

        public decimal TurnOver
        {
            get { return turnOver; }
            set
            {
                if (!Equals(turnOver, value))
                {
                    turnOver = value;
                    OnPropertyChanged("TurnOver");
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

        #region PropertyChanged Event Implementation

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(String PName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
        }

        #endregion PropertyChanged Event Implementation
    }

}
