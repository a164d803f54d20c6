namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// One row of the Ignite hit list watch, made from the hit list record it shows.
    /// </summary>
    public partial class IgniteHitListVM : IgniteHitList
    {
        public IgniteHitListVM() { }

        /// <summary>
        /// A chart command was received for the row (the watch then keeps the row's windows
        /// from opening or closing); whether the row's scrip is subscribed.
        /// </summary>
        public bool IsIchartCmdReceived { get; set; }
        public bool IsSubscribed { get; set; }

        /// <summary>
        /// The hit level alert window: set on save, cleared on cancel; the alert saved
        /// (HLAlert), and a copy of the stored alert taken when the window opened (CurHLAlert,
        /// null when the row had none).
        /// </summary>
        public bool IsAlertWindowOpen { get; set; }
        public CIgniteHLAlert HLAlert { get; set; }
        public CIgniteHLAlert CurHLAlert { get; set; }

        public IgniteHitListVM(IIgniteHitList hitList)
        {
            HitListID = hitList.HitListID; TradeID = hitList.TradeID; AssetID = hitList.AssetID; StatusID = hitList.StatusID;
            Exchange = hitList.Exchange; ScripCode = hitList.ScripCode; ScripName = hitList.ScripName; ChartType = hitList.ChartType;
            UserName = hitList.UserName; Msg = hitList.Msg; Remarks = hitList.Remarks; InitDateTime = hitList.InitDateTime;
            UpdDateTime = hitList.UpdDateTime; InitDate = hitList.InitDate; UpdDate = hitList.UpdDate; InitBy = hitList.InitBy;
            UpdBy = hitList.UpdBy; UpdateFlag = hitList.UpdateFlag; CMP = hitList.CMP; PreviousCMP = hitList.PreviousCMP;
        }
    }

    /// <summary>
    /// One entry of an XLT call's log, as the call log window lists it.
    /// </summary>
    public class XltCallLogs
    {
        public int XltCallID { get; set; }
        public int CallID { get; set; }
    }
}
