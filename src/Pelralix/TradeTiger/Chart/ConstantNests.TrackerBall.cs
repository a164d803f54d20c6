namespace Pelralix.TradeTiger.Chart
{
    public static partial class ConstantNests
    {
        /// <summary>Prefix of a failed opening of the price alert window from the chart.</summary>
        public static string IsOpenOrderToWatchListFailed = "IsOpenOrderToWatchListFailed";

        /// <summary>Prefix of a failed choice of the mouse pointer (tracker ball).</summary>
        public static string TrackerBallEvent = "TrackerBallEvent";

        /// <summary>The tool tip key of the tool window's mouse pointer button.</summary>
        public static string TrackerBallToolTip = "TrackerBallToolTip";

        /// <summary>The caller tag of a mouse pointer choice with no sender (a change of sequence).</summary>
        public static string OnSequenceChanged = "OnSequenceChanged";

        /// <summary>The sender text of a mouse pointer choice from the chart's mouse click.</summary>
        public static string TrackerFromMIMouseClick = "TrackerFromMIMouseClick";

        /// <summary>The caller tag of a mouse pointer choice from the tool bar.</summary>
        public static string TrackerSetupToolbar = "TrackerSetupToolbar";
    }
}
