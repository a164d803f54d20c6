/*
 * Holds one market-summary condition: its name, id, result columns, format string and interval
 * settings. It is plain data with no behaviour, filled and read by the summary control. It has two
 * sets of members: properties backed by explicit fields, and auto-properties below them. These
 * sets share no storage, even where names look alike.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class ConditionItem
    {
        #region Variables
        private string _conditionName;
        private int _conditionID;
        private bool _isIntervalAvail;
        private List<string> _diffPercentage;
        private List<XColumn> _columnList;
        private string _format;
        private TimeIntervalType _intervalType;
        #endregion

        #region Constructor
        /// <summary>
        /// After construction, IsIntervalAvail is true and ColumnList is an empty list, so callers
        /// can add columns at once. DiffPercentage, FormatString and every list-typed auto-property
        /// stay null until set.
        /// </summary>
        public ConditionItem()
        {
            _isIntervalAvail = true;
            _columnList = new List<XColumn>();
        }
        #endregion

        #region Properties
        public string ConditionName
        {
            get { return _conditionName; }
            set { this._conditionName = value; }
        }
        public int ConditionID
        {
            get { return _conditionID; }
            set { this._conditionID = value; }
        }
        public bool IsIntervalAvail
        {
            get { return _isIntervalAvail; }
            set { _isIntervalAvail = value; }
        }
        /// <summary>
        /// Unlike ColumnList, this list is not created by the constructor, so reading it before
        /// assignment gives null.
        /// </summary>
        public List<string> DiffPercentage
        {
            get { return _diffPercentage; }
            set { _diffPercentage = value; }
        }
        public List<XColumn> ColumnList
        {
            get { return _columnList; }
            set { _columnList = value; }
        }

        public string FormatString
        {
            get { return _format; }
            set { this._format = value; }
        }

        public TimeIntervalType IntervalType
        {
            get { return _intervalType; }
            set { _intervalType = value; }
        }

        // The members below are the condition as AdvanceMarketSummary's own members read and fill it;
        // each has the type those uses give.
        public string Name { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// This is separate storage from ConditionID: setting one leaves the other at its old value
        /// (0 by default), so code must set whichever one its readers use.
        /// </summary>
        public int ConditionId { get; set; }
        public int ItemCode { get; set; }
        public string ItemName { get; set; }
        public int RowValue { get; set; }
        public string Condition { get; set; }
        public string Interval { get; set; }
        public bool RequireParameter { get; set; }
        public bool IsJustSubmited { get; set; }
        /// <summary>
        /// IntervalType, TimeInterval and TimeInterValUsed are three independent values; changing
        /// one does not update the others.
        /// </summary>
        public TimeIntervalType TimeInterval { get; set; }
        public TimeIntervalType TimeInterValUsed { get; set; }
        public Pelralix.TradeTiger.Global.Constants.MarketSummaryType EnumMarketSummaryType { get; set; }
        public List<string> LTPFilter { get; set; }
        public List<string> ConditionButtonImage { get; set; }
        #endregion
    }
}
