using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// View model of the Ignite call watch: the rows of the calls held by the Ignite business
    /// objects, loaded by id when a download completes, with the filter lists of the screen.
    /// </summary>
    public partial class IgniteCallsVM : IIgniteCalls
    {
        private readonly ObservableCollectionEx<IgniteCallWatchVM> igniteCalls = new ObservableCollectionEx<IgniteCallWatchVM>();

        public IgniteCallWatchVM SelectedIgniteCall { get; set; }
        public IgniteAssetType SelectedAsset { get; set; }
        public IgniteCallTradeType SelectedTradeType { get; set; }
        public IgniteDetailCallStatus SelectedCallStatus { get; set; }
        public Visibility SetupdateVisib { get; set; } = Visibility.Collapsed;
        public ObservableCollectionEx<IgniteCallWatchVM> IgniteCalls { get { return igniteCalls; } }
        public List<IgniteAssetType> IgniteAsset { get; set; } = new List<IgniteAssetType>();
        public List<IgniteCallTradeType> IgniteTrade { get; set; } = new List<IgniteCallTradeType>();
        public List<IgniteDetailCallStatus> IgniteCallStatus { get; set; } = new List<IgniteDetailCallStatus>();
        public Constants.eAccessModule eProdType { get; set; }

        public event IgniteOrderPlaceAgrs OnIgniteOrderPlace;
        public event IgniteShowPopupAgrs OnIgniteShowPopup;
        public event IgniteSetAlertAgrs OnIgniteSetAlert;

        /// <summary>
        /// Each id found among the held calls updates its row, or adds one when the call watch
        /// has none yet; an id no longer held removes its row. updateFlag 0 is a full load: rows
        /// whose id is not in the list are dropped first.
        /// </summary>
        public void LoadCalls(List<int> lstIds, int updateFlag)
        {
            if (lstIds == null) return;
            if (updateFlag == 0)
                foreach (IgniteCallWatchVM row in igniteCalls.Where(r => !lstIds.Contains(r.IgniteCallID)).ToList()) igniteCalls.Remove(row);
            foreach (int id in lstIds)
            {
                IgniteCall call = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallbyID(id)?.FirstOrDefault();
                IgniteCallWatchVM row = igniteCalls.FirstOrDefault(r => r.IgniteCallID == id);
                if (call == null)
                {
                    if (row != null) igniteCalls.Remove(row);
                }
                else if (row == null) igniteCalls.Add(new IgniteCallWatchVM(call));
                else row.UpdateIgniteCall(call);
            }
        }

        /// <summary>
        /// Loads the calls of the ids as LoadCalls does; no ids ask for the full call list: every call the business objects
        /// hold (the XLT call watch's builder, TradeTigerClient.LoadXltPicksCalls, asks so when it opens).
        /// </summary>
        public void GetIgniteCalls(List<int> lstIds, int updateFlag)
        {
            LoadCalls(lstIds ?? IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCalls().Select(call => call.IgniteCallID).ToList(), updateFlag);
        }

        public Visibility PopUpEnable { get; set; } = Visibility.Collapsed;
        public int CallCountMIS { get; set; }
        public int CallCountLIS { get; set; }
        public int CallCountSIS { get; set; }

        /// <summary>
        /// The selected row's state: the call held for its id (null when none is held) and its
        /// call status (0 open, 1 closed, as the performance rows read it).
        /// </summary>
        public CallIgnite ICallIgnite
        {
            get
            {
                if (SelectedIgniteCall == null) return null;
                return new CallIgnite { CallStored = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallById(SelectedIgniteCall.IgniteCallID), CallStatus = SelectedIgniteCall.CallStatusID, eOpenCallStr = (eCallType)SelectedIgniteCall.CallStatusID };
            }
        }

        /// <summary>
        /// The exit (or chosen) order of the selected call, against its recommendation
        /// (RecoID 0 long, 1 short), through the order rights as the other scanner screens.
        /// </summary>
        public void GetNewOrderMenu(bool isShortCut, Constants.IgOrderType orderType, bool isSam)
        {
            if (SelectedIgniteCall == null) return;
            PriceDetails pDetails = new PriceDetails { Exchange = SelectedIgniteCall.Exchange, ScripCode = SelectedIgniteCall.ScripCode.ToString(), ScripName = SelectedIgniteCall.ScripName };
            OrderServices.OrderTypeRights.PlaceOrder(pDetails, SelectedIgniteCall.RecoID == 0 ? BuySellType.SELL : BuySellType.BUY, orderType, isSam);
        }

        public void PlaceOrder(object obj) { GetNewOrderMenu(false, Constants.IgOrderType.E, false); }

        public void PlaceAlertOrder(object obj)
        {
            if (SelectedIgniteCall != null) OnIgniteSetAlert?.Invoke(SelectedIgniteCall.IsAlert ? SetAlert.Modify : SetAlert.Create, SelectedIgniteCall);
        }

        public void DisplayXltSheetPopUp(object obj, Constants.eAccessModule pType)
        {
            if (SelectedIgniteCall != null) OnIgniteShowPopup?.Invoke(SelectedIgniteCall, pType);
        }

        /// <summary>The selected row takes the call held now for its id.</summary>
        public void UpdateCall(object obj)
        {
            if (SelectedIgniteCall != null) SelectedIgniteCall.UpdateIgniteCall(IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallById(SelectedIgniteCall.IgniteCallID));
        }

        public void SaveCall(object obj, Constants.eAccessModule pType) { UpdateCall(obj); }

        /// <summary>The grid's layout is saved under its name, where RestoreGridLayout reads it.</summary>
        public void SaveGridData(GridControl grid) { grid.SaveLayoutToXml(IgniteGlobalMethods.GridLayoutPath(grid.Name)); }
    }

    /// <summary>Call types of a call watch row, by its call status id (OP open, CL closed).</summary>
    public enum eCallType { OP, CL, OC }

    /// <summary>The selected call watch row's held call and status (IgniteCallsVM.ICallIgnite).</summary>
    public class CallIgnite
    {
        public IgniteCall CallStored { get; set; }
        public int CallStatus { get; set; }
        public eCallType eOpenCallStr { get; set; }
    }
}
