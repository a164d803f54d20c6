using System.Collections.Generic;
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
    public class IgniteCallsVM : IIgniteCalls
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
    }
}
