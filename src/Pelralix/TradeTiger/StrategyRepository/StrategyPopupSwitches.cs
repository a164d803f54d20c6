using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// Whether the strategy popup shows a call of a segment or scheme (StrategyPopup.CanOpenPopCall
    /// shows the call only when IsHideInUI returns true).
    /// </summary>
    public static class StrategyPopupSwitches
    {
        /// <summary>
        /// The segment's alert-popup switch of the repository's display settings; a segment with no
        /// switch is shown.
        /// </summary>
        public static bool IsHideInUI(this Constants.SegmentType segment)
        {
            DisplaySettings settings = StrategyMasterDatas.Reference.StrategyDisplaySettings;
            switch (segment)
            {
                case Constants.SegmentType.Cash:
                case Constants.SegmentType.Equity:
                    return settings.IsEqAlertPopup;
                case Constants.SegmentType.Derivatives:
                    return settings.IsFutAlertPopup;
                case Constants.SegmentType.Currency:
                    return settings.IsCurrAlertPopup;
                case Constants.SegmentType.Commodity:
                    return settings.IsCommAlertPopup;
                default:
                    return true;
            }
        }

        /// <summary>
        /// No setting holds a switch per scheme, so every scheme is shown.
        /// </summary>
        public static bool IsHideInUI(this Constants.Scheme scheme)
        {
            return true;
        }
    }
}
