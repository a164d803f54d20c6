using Pelralix.TradeTiger.Research.Classes.Core;
using System;
using System.ComponentModel;
using System.Linq;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Research call master data that supports deep cloning.
    /// </summary>
    [Serializable]
    public partial class AdvancedResearchCall : IResearchCallMasterData, INotifyPropertyChanged, ICloneable
    {
        #region Default Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AdvancedResearchCall()
        {
        }

        #endregion

        #region IResearchData Members

        private string _MasterResearchID;
        /// <summary>
        /// ID of the call.
        /// </summary>
        public string MasterResearchID
        {
            get { return _MasterResearchID; }
            set 
            {
                _MasterResearchID = value;
                FirePropertyChanged("MasterResearchID");
            }
        }

        private string _RecommendationGroupId;
        /// <summary>
        /// The recommendation group the call belongs to; the research grids show a call's group
        /// section only while some call of the list shares it.
        /// </summary>
        public string RecommendationGroupId
        {
            get { return _RecommendationGroupId; }
            set
            {
                _RecommendationGroupId = value;
                FirePropertyChanged("RecommendationGroupId");
            }
        }

        private string _ProductType;
        /// <summary>
        /// Type of the product on which this call has been released. Ex. Equity, Option, Futures.. 
        /// </summary>
        public string ProductType
        {
            get { return _ProductType; }
            set 
            {
                _ProductType = value;
                FirePropertyChanged("ProductType");
            }
        }
        private string _CallName;
        /// <summary>
        /// Name of the strategy under which this call has been generated
        /// </summary>
        public string CallName
        {
            get { return _CallName; }
            set 
            {
                _CallName = value;
                FirePropertyChanged("CallName");
            }
        }

        private string _Source;
        /// <summary>
        /// Source of the call. Ex. Technical, Fundamental, Intra-day in case of Equity call.
        /// </summary>
        public string Source
        {
            get { return _Source; }
            set 
            {
                _Source = value;
                FirePropertyChanged("Source");
            }
        }

        private string _Rating;
        /// <summary>
        /// Level of risk with which this call has been rated. Ex. High Risk,Medium Risk,Low Risk.
        /// </summary>
        public string Rating
        {
            get { return _Rating; }
            set 
            {
                _Rating = value;
                FirePropertyChanged("Rating");
            }
        }

        private string _Message;
        /// <summary>
        /// Comments provided with the call upon its release.
        /// </summary>
        public string Message
        {
            get { return _Message; }
            set 
            {
                _Message = value;
                FirePropertyChanged("Message");
            }
        }
        private string _CreatedDateTime;
        /// <summary>
        /// Date when this call has been created.
        /// </summary>
        public string CreatedDateTime
        {
            get { return _CreatedDateTime; }
            set 
            {
                _CreatedDateTime = value;
                FirePropertyChanged("CreatedDateTime");
                // InitiatedDateTime is derived from CreatedDateTime and has no setter, so bound
                // views only refresh it through this extra notification.
                FirePropertyChanged("InitiatedDateTime");
            }
        }

        private string _UpdatedDateTime;
        /// <summary>
        /// Date when this call has been updated.
        /// </summary>
        public string UpdatedDateTime
        {
            get { return _UpdatedDateTime; }
            set
            {
                _UpdatedDateTime = value;
                FirePropertyChanged("UpdatedDateTime");
                // Same reason as for CreatedDateTime: DisplayUpdatedDateTime is computed from
                // UpdatedDateTime.
                FirePropertyChanged("DisplayUpdatedDateTime");
            }
        }

        public string DisplayUpdatedDateTime
        {
            get 
            { 
                // Convert.ToDateTime returns DateTime.MinValue for null and throws FormatException
                // for text it cannot parse. The pattern gives day, month abbreviation, two-digit
                // year and a 12-hour time with an AM/PM marker.
                DateTime varUpdatedDateTime = Convert.ToDateTime(UpdatedDateTime); return Global.Helper.FormatDate(ref varUpdatedDateTime, "dd-MMM-yy hh:mm tt"); 
            }
        }

        public string InitiatedDateTime
        {
            get
            {
                // Same conversion rules as DisplayUpdatedDateTime, applied to CreatedDateTime.
                DateTime varCreatedDateTime = Convert.ToDateTime(CreatedDateTime); return Global.Helper.FormatDate(ref varCreatedDateTime, "dd-MMM-yy hh:mm tt");
            }
        }

        private string _RecommendedBy;

        public string RecommendedBy
        {
            get { return _RecommendedBy; }
            set 
            {
                _RecommendedBy = value;
                FirePropertyChanged("RecommendedBy");
            }
        }
        private string _UpdatedBy;

        public string UpdatedBy
        {
            get { return _UpdatedBy; }
            set 
            {
                _UpdatedBy = value;
                FirePropertyChanged("UpdatedBy");
            }
        }

        private string _Status;
        /// <summary>
        /// Current status of the call. Ex. Active,Expired,Recommended,Squared-off.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set 
            {
                _Status = value;
                FirePropertyChanged("Status");
            }
        }

        private bool _IsUpdated;
        /// <summary>
        /// Indicated whether the call has been updated or not.
        /// </summary>
        public bool IsUpdated
        {
            get { return _IsUpdated; }
            set 
            {
                _IsUpdated = value;
                FirePropertyChanged("IsUpdated");
            }
        }
        private bool _HasActed;

        public bool HasActed
        {
            get { return _HasActed; }
            set
            {
                _HasActed = value;
                FirePropertyChanged("HasActed");
            }
        }

        /// <summary>
        /// Indicates the type of the target eg: public, single dealer,...
        /// </summary>
        private string _ReceiverType;

        public string ReceiverType
        {
            get { return _ReceiverType; }
            set
            {
                _ReceiverType = value;
                FirePropertyChanged("ReceiverType");
            }
        }

        /// <summary>
        /// Indicates details of the target eg: deal-001, BSE,...
        /// </summary>
        private string _ReceiverChannel;

        public string ReceiverChannel
        {
            get { return _ReceiverChannel; }
            set
            {
                _ReceiverChannel = value;
                FirePropertyChanged("ReceiverChannel");
            }
        }

        public string TimeFrame
        {
            get
            {
                // Returns String.Empty when the list has no items. With items, it returns the
                // first non-empty TimeFrame, or null if every item's TimeFrame is null or empty.
                if (ResearchDataList.FirstOrDefault() != null)
                    return (
                            from item in ResearchDataList
                            where !String.IsNullOrEmpty(item.TimeFrame)
                            select item.TimeFrame).FirstOrDefault();
                else
                    return String.Empty;
            }
        }
        #endregion

        #region Lists

        #region AdvanceData
        /// <summary>
        /// The lists start as empty instances, so readers do not need a null check until a setter
        /// assigns null.
        /// </summary>
        private BindingList<ResearchCallBaseData> _ResearchDataList = new BindingList<ResearchCallBaseData>();
        public BindingList<ResearchCallBaseData> ResearchDataList
        {
            get { return _ResearchDataList; }
            set 
            {
                if (_ResearchDataList != null && _ResearchDataList.Count > 0)
                    _ResearchDataList[0].PropertyChanged -= new PropertyChangedEventHandler(AdvancedResearchCall_PropertyChanged);
                _ResearchDataList = value;
                // Listeners are notified before the first item is hooked, so a handler that reads
                // Status during this notification sees no item wired yet.
                FirePropertyChanged("ResearchDataList");
                if (_ResearchDataList != null)
                {
                    if (_ResearchDataList.Count > 0)
                    {
                        // Removing before adding keeps the handler to one copy when the same list
                        // is assigned again. Only the first item is watched, so a Status change on
                        // the first item alone is raised as this call's Status.
                        _ResearchDataList[0].PropertyChanged -= new PropertyChangedEventHandler(AdvancedResearchCall_PropertyChanged);
                        _ResearchDataList[0].PropertyChanged += new PropertyChangedEventHandler(AdvancedResearchCall_PropertyChanged);
                    }
                }
            }
        }

        /// <summary>
        /// AdvancedResearchCall_PropertyChanged
        /// </summary>
        void AdvancedResearchCall_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Status is forwarded. Other property changes on the first item are ignored here.
            if (e.PropertyName.Equals("Status"))
                FirePropertyChanged("Status");
        }

        #endregion

        #region PairTrading
        /// <summary>
        /// Unlike ResearchDataList, items here are not watched, so their changes are not raised on
        /// this call.
        /// </summary>
        private BindingList<ResearchCallBaseDataPairTrading> _ResearchDataListPairTrading = new BindingList<ResearchCallBaseDataPairTrading>();
        public BindingList<ResearchCallBaseDataPairTrading> ResearchDataListPairTrading
        {
            get { return _ResearchDataListPairTrading; }
            set 
            {
                _ResearchDataListPairTrading = value;
                FirePropertyChanged("ResearchDataListPairTrading");
            }
        }
        #endregion

        #region CrossCurrency
        /// <summary>
        /// Items here are also not watched. Only reassigning the whole list raises a notification.
        /// </summary>
        private BindingList<ResearchCrossCurrencyBase> _ResearchDataListCrossCurrency = new BindingList<ResearchCrossCurrencyBase>();
        public BindingList<ResearchCrossCurrencyBase> ResearchDataListCrossCurrency
        {
            get { return _ResearchDataListCrossCurrency; }
            set 
            {
                _ResearchDataListCrossCurrency = value;
                FirePropertyChanged("ResearchDataListCrossCurrency");
            }
        }
        #endregion

        #endregion



        #region Explicit Members
        /// <summary>
        /// Clones this instance.
        /// </summary>
        public object Clone()
        {
            // Deep copy by round-tripping through BinaryFormatter, so every object reachable from
            // this call, including all three lists and their items, must be serializable or
            // Serialize throws.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize(stream, this);
            stream.Position = 0;
            // The result is a new graph with no shared references to this instance. Its
            // PropertyChanged has no subscribers because the event field is not serialized.
            object clonedObject = formatter.Deserialize(stream);
            stream.Close();
            return clonedObject;
        }
        #endregion

        /// <summary>
        /// Keeps subscribers, often UI objects that are not serializable, out of the binary stream
        /// used by Clone. This means a deserialized or cloned call starts with no listeners.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string info)
        {
            // Copes with no subscribers, which is always the case straight after construction or
            // Clone.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
