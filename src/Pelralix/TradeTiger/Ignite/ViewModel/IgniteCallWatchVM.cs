using System.ComponentModel;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// One row of the Ignite call watch: the call itself, refreshed from each update received
    /// (UpdateIgniteCall), with the names of its ids looked up in the Ignite business objects.
    /// </summary>
    public class IgniteCallWatchVM : IgniteCall, IIgniteCallWatchVM, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public IgniteCallWatchVM() { }

        public IgniteCallWatchVM(IIgniteCallBase igniteCall)
        {
            UpdateIgniteCall(igniteCall);
        }

        public string TradeTypeName { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteTradeTypebyID(TradeID); } }
        public string AssetName { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteAssetNamebyID(AssetID); } }
        public string CallStatus { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteDetailStatusbyID(DetailStatusID); } }
        public string RecoType { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteRecoTypebyID(RecoID); } }
        public bool IsAlert { get; set; }
        public CIgniteCallAlert CallAlert { get; set; }
        /// <summary>
        /// Copy of the stored alert taken when the call alert window opens (null when the call had
        /// none), so Save can tell an unchanged alert.
        /// </summary>
        public CIgniteCallAlert OriginalCallAlert { get; set; }

        /// <summary>
        /// Takes every field of the received call; the price last shown becomes PreviousCMP, so
        /// the row can colour the move. The zone and trade log lists are replaced by the new ones.
        /// </summary>
        public void UpdateIgniteCall(IIgniteCallBase igniteCall)
        {
            if (igniteCall == null) return;
            PreviousCMP = CMP;
            IgniteCallID = igniteCall.IgniteCallID; AssetID = igniteCall.AssetID; TradeID = igniteCall.TradeID;
            DetailStatusID = igniteCall.DetailStatusID; CallStatusID = igniteCall.CallStatusID; Exchange = igniteCall.Exchange;
            ScripCode = igniteCall.ScripCode; ScripName = igniteCall.ScripName; RecoID = igniteCall.RecoID; CMP = igniteCall.CMP;
            RecoPrice = igniteCall.RecoPrice; TargetOne = igniteCall.TargetOne; TargetTwo = igniteCall.TargetTwo; StopLoss = igniteCall.StopLoss;
            ChartType = igniteCall.ChartType; TimeFrame = igniteCall.TimeFrame; InitDateTime = igniteCall.InitDateTime; UpdDateTime = igniteCall.UpdDateTime;
            InitDate = igniteCall.InitDate; UpdDate = igniteCall.UpdDate; ExitPrice = igniteCall.ExitPrice; InitiatedBy = igniteCall.InitiatedBy;
            UpdatedBy = igniteCall.UpdatedBy; Msg = igniteCall.Msg; EntryType = igniteCall.EntryType; UserName = igniteCall.UserName;
            ModuleID = igniteCall.ModuleID; FOScripName = igniteCall.FOScripName; OddEnhancer = igniteCall.OddEnhancer;
            EntryDateTime = igniteCall.EntryDateTime; TOneDateTime = igniteCall.TOneDateTime; TTwoDateTime = igniteCall.TTwoDateTime;
            SLDateTime = igniteCall.SLDateTime; ParentUpdatedFlag = igniteCall.ParentUpdatedFlag;
            if (!ReferenceEquals(igniteCall.LstIgniteDSDetail, LstIgniteDSDetail))
            {
                LstIgniteDSDetail.Clear();
                foreach (IgniteDSZoneDetail zone in igniteCall.LstIgniteDSDetail) LstIgniteDSDetail.Add(zone);
            }
            if (!ReferenceEquals(igniteCall.LstTradeLog, LstTradeLog))
            {
                LstTradeLog.Clear();
                foreach (IgniteTradeLog log in igniteCall.LstTradeLog) LstTradeLog.Add(log);
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
