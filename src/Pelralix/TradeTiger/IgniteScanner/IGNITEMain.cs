/*
 * Holds the saved scanner setup as a tree: IGNITEMain keeps ConditionSet groups, each set keeps
 * ConditionCollection scans, and each scan keeps its Condition rows. Every class here is marked
 * Serializable, with property-change handlers kept out of the stream. ConditionCollection
 * implements IEditableObject so a bound grid can snapshot a scan's conditions in BeginEdit and put
 * them back in CancelEdit.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Pelralix.TradeTiger.IgniteScanner
{
    [Serializable]
    public class IGNITEMain
    {
        public IGNITEMain()
        {
            // Starting with an empty collection lets callers add sets straight after construction.
            AllConditions = new ObservableCollection<ConditionSet>();
        }

        public long MentorUpdatedTime { get; set; }
        public long UserUpdatedTime { get; set; }
        public ObservableCollection<ConditionSet> AllConditions { get; set; }
    }

    [Serializable]
    public class ConditionSet
    {
        public ConditionSet()
        {
            ConditionList = new ObservableCollection<ConditionCollection>();
        }

        public ConditionSet(string tradeType)
        {
            ConditionList = new ObservableCollection<ConditionCollection>();
            Name = tradeType;
        }

        public string Name { get; set; }
        public string DisplayName
        {
            get
            {
                // Names longer than 32 characters are cut to their first 6 plus "...": a
                // 40-character name shows as 9 characters, while one of exactly 32 shows whole.
                // Name must be set before this is read.
                string tempName = this.Name;
                if (this.Name.Length > 32)
                {
                    tempName = this.Name.Substring(0, 6) + "...";
                }
                return tempName;
            }
        }
        public ObservableCollection<ConditionCollection> ConditionList { get; set; }
        public string Exchange { get; set; }
    }

    [Serializable]
    public class ConditionCollection : IEditableObject, INotifyPropertyChanged
    {
        #region Events


        /// <summary>
        /// Kept out of serialization, so Notify must allow for it being null after deserialization.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _myPropertyChangedHandler = null;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._myPropertyChangedHandler += value;
            }
            remove
            {
                this._myPropertyChangedHandler -= value;
            }
        }

        #endregion Events

        #region  Fields

        public ConditionCollection()
        {
            Conditions = new ObservableCollection<Condition>();
            _myPropertyChangedHandler = new PropertyChangedEventHandler(delegate { });
        }

        public string ScanId { get; set; }
        public ObservableCollection<Condition> Conditions { get; set; }
        public string Name { get; set; }
        public string DisplayName
        {
            get
            {
                string tempName = this.Name;
                // Same rule as ConditionSet.DisplayName: past 32 characters only the first 6 plus
                // "..." show.
                if (this.Name.Length > 32)
                {
                    tempName = this.Name.Substring(0, 6) + "...";
                }
                return tempName;
            }
        }
        string tradeType;
        public string TradeType
        {
            get { return tradeType; }
            set { tradeType = value; }
        }

        public string ScripCode { get; set; }
        /// <summary>The scan's logic, the kind of scan the scan list names (a scan built in the window has none).</summary>
        public string Logic { get; set; } = string.Empty;
        /// <summary>Whether the scan is registered: it holds the id the scan server gave it.</summary>
        public bool IsAdded { get { return !string.IsNullOrEmpty(ScanId); } }
        public string Exchange { get; set; }
        public bool Merge { get; set; }
        private bool isAllCriteria;
        public bool IsAllCriteria
        {
            get
            {
                return isAllCriteria;
            }
            set
            {
                isAllCriteria = value;
            }
        }
        private string timeFrame;
        public string TimeFrame
        {
            get { return timeFrame; }
            set { timeFrame = value; }
        }

        /// <summary>
        /// Snapshot taken by BeginEdit and consumed by CancelEdit; null when no edit is pending.
        /// </summary>
        public ObservableCollection<Condition> backupData;
        /// <summary>
        /// Of this class's properties only IsSelected raises a notification; changes to the others
        /// are not announced to bindings.
        /// </summary>
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                Notify("IsSelected");
            }
        }

        #endregion  Fields

        #region PrivateMethods

        public void Notify(string propertyName)
        {
            if (this._myPropertyChangedHandler != null)
            {
                _myPropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion PrivateMethods

        #region Public Methods

        /// <summary>
        /// Called when [Begin Edit]
        /// </summary>
        public void BeginEdit()
        {
            // Each condition is copied with Condition's copy constructor, which shares the Study
            // instances, so a Study renamed during the edit stays renamed after a cancel.
            backupData = new ObservableCollection<Condition>();
            for (int i = 0; i < Conditions.Count(); i++)
            {
                Condition item = new Condition(Conditions.ElementAt<Condition>(i));
                backupData.Add(item);
            }
        }

        /// <summary>
        /// Called when [Cancel Edit]
        /// </summary>
        public void CancelEdit()
        {
            // Needs BeginEdit to have run first; backupData is null otherwise, and again after a
            // cancel, so a second CancelEdit does nothing.
            if (backupData == null)
            {
                return;
            }
            Conditions.Clear();
            for (int i = 0; i < backupData.Count; i++)
            {
                // The snapshot is copied again rather than reinserted, so the grid receives fresh
                // Condition objects.
                Condition item = new Condition(backupData.ElementAt<Condition>(i));
                Conditions.Add(item);
            }
            // Cleared only here; EndEdit leaves it, so a later CancelEdit without a new BeginEdit
            // restores that older snapshot.
            backupData = null;
        }

        /// <summary>
        /// Called when [End Edit]
        /// </summary>
        public void EndEdit()
        {
        }

        #endregion Public Methods
    }
}
