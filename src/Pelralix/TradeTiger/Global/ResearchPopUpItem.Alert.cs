namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The members of a research pop-up item that the research alert pop-up (MainForm) and the research task-bar
    /// notifier read.
    /// </summary>
    public partial class ResearchPopUpItem
    {
        /// <summary>The call type (the derivative type shows its own strip).</summary>
        public string CallType { get; set; }
        /// <summary>The result of a closed call.</summary>
        public string Result { get; set; }
        /// <summary>The action the call recommends.</summary>
        public string Action { get; set; }
        /// <summary>Why the call was made.</summary>
        public string Rationale { get; set; }
        /// <summary>Whether the alert flashes.</summary>
        public bool ShouldFlash { get; set; }
        /// <summary>The call's time frame.</summary>
        public string Duration { get; set; }
        /// <summary>The heading of the alert.</summary>
        public string Title { get; set; }
        /// <summary>The status the call was last updated to.</summary>
        public string LastUpdatedStatus { get; set; }
        /// <summary>The status this alert stands for.</summary>
        public string AlertStatus { get; set; }
        /// <summary>When the call closed.</summary>
        public string CallCloseDate { get; set; }
        /// <summary>The segments the call recommends.</summary>
        public System.Collections.Generic.List<string> Segements { get; set; }
        /// <summary>The scrip of the call.</summary>
        public string ScripCode { get; set; }
        /// <summary>The call's id.</summary>
        public string CallId { get; set; }
        /// <summary>The entry price.</summary>
        public string CallEntryPrice { get; set; }
        /// <summary>The call's validity.</summary>
        public string CallEndDate { get; set; }
        /// <summary>The price above which to buy.</summary>
        public string CallBuyAbove { get; set; }

        // Read by the research task-bar notifier.
        /// <summary>The research code of the call.</summary>
        public string ResearchCode { get; set; }
        /// <summary>The note under the pop-up.</summary>
        public string PopupFooterText { get; set; }
        /// <summary>Whether the call is a watch-list item.</summary>
        public bool IsWatchListItem { get; set; }
        /// <summary>The order price of the call.</summary>
        public string OrderPrice { get; set; }
        /// <summary>When the call was made, as shown.</summary>
        public string CallTime { get; set; }
        /// <summary>The call's segment.</summary>
        public string Segment { get; set; }
        /// <summary>The name the pop-up shows.</summary>
        public string DisplayName { get; set; }
        /// <summary>The code of the open call.</summary>
        public string OpenCallCode { get; set; }
        /// <summary>The code of the close.</summary>
        public string CloseCallCode { get; set; }
        /// <summary>When the call was made.</summary>
        public System.DateTime CallDateTime { get; set; }
        /// <summary>When the call was updated.</summary>
        public System.DateTime UpdateDateTime { get; set; }
        /// <summary>The result code of a closed call.</summary>
        public string ResultCode { get; set; }
        /// <summary>The call's remarks.</summary>
        public string Remarks { get; set; }
        /// <summary>The order of the call.</summary>
        public string OrderID { get; set; }
        /// <summary>The description lines.</summary>
        public System.Collections.Generic.List<string> DescriptionItems { get; set; }
        /// <summary>The booked price.</summary>
        public string BookedPrice { get; set; }
    }
}
