namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class Earnings
    {
        /// <summary>Whether the earnings pane's scrips are to be subscribed, as CorporateActions.IsSubscribeCA is for its pane.</summary>
        public bool IsSubscribeEarnings;

        /// <summary>Whether the earnings pane is showing (set when the News tab opens it).</summary>
        public bool IsWndVisible;
    }
}
