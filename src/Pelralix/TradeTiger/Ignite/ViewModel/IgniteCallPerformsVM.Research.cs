using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.OrderServices;
using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// The call performance screen's order preparation and tick handler of another version: nothing
    /// calls, names or wires these members, and they read another version's order and feed model.
    /// </summary>
    public partial class IgniteCallPerformsVM
    {
        private OrderInfo _objIgOrder = null;
        private Tick _objLiveTickData;

        public event IgniteOrderPlaceAgrsNew OnIgniteOrderPlaceNew;

        public void PlaceOrderMethod(bool isShortCut, Constants.IgOrderType orderType = Constants.IgOrderType.None, bool isSam = false)
        {
            try
            {
                // The results of any earlier attempt are cleared first, so a failed preparation
                // leaves no stale order to send.
                _objIgOrder = null;
                _objLiveTickData = null;

                if (Constants.IsNewOrderControl)
                {
                    // Orders are only allowed on calls with status 1 or 2. Anything else,
                    // including having no selection, shows the control error box.
                    if (OnIgniteOrderPlaceNew != null && SelectedIgniteCallPerf != null &&
                        (SelectedIgniteCallPerf.CallStatusID == 1 ||
                        SelectedIgniteCallPerf.CallStatusID == 2))
                    {
                        // _objLiveTickData was just set to null, so CreateIgOrder always receives
                        // a null tick here.
                        Tuple<IOrder, Tick> orderTickTuple = OrderBO.PlaceOrder(IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallById(SelectedIgniteCallPerf.IgniteCallID), _objLiveTickData, orderType, isShortCut, isSam);
                        if (orderTickTuple != null && orderTickTuple.Item1 != null)
                            OnIgniteOrderPlaceNew(orderTickTuple.Item1, orderTickTuple.Item2);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Trade order control error!!!\n[Please report this to TradeTigerSupport!]", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    }
                }
                else
                {
                    if (OnIgniteOrderPlace != null)
                    {
                        if (SelectedIgniteCallPerf != null &&
                            (SelectedIgniteCallPerf.CallStatusID == 1 ||
                            SelectedIgniteCallPerf.CallStatusID == 2))
                        {
                            // The enum is boxed, so PreparedObj always receives a non-null type
                            // here and takes the CheckOrder path for trade types 1–4.
                            if (PreparedObj((object)orderType))
                            {
                                OnIgniteOrderPlace(_objIgOrder);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
    }
}
