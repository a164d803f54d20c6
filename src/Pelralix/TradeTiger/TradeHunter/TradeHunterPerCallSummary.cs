/*
 * Holds one description-and-value row for a per-call summary. Only changes to Value are reported
 * through the Notifier base. Description and DescriptionId setters just assign their fields.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// This is the sample data's populated from the View Model (TradeHunterPerCallSummaryVM)
    /// </summary>
    public class TradeHunterPerCallSummary : Global.Notifier
    {
        private string _Value;
        private string _Description;
        private int _DescriptionId;

        #region Public Declarations

        // For display specific Details
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
            }
        }

        public string Value
        {
            get { return _Value; }
            set
            {
                NotifyPropertyChanged("Value", ref _Value, value);
            }
        }

        /// <summary>
        /// An integer key kept alongside the description text; setting it raises no change notice.
        /// </summary>
        public int DescriptionId
        {
            get { return _DescriptionId; }
            set
            {
                _DescriptionId = value;
            }
        }
        #endregion
    }
}
