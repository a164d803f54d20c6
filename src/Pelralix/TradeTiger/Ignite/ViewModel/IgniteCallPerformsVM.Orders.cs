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
        public void ProcessData(Tick currentTick)
        {
            try
            {
                if (currentTick == null)
                    return;
                if (_igniteCallPers == null)
                    return;
                // Invoke is synchronous, so the caller waits until the UI thread has applied the
                // prices. The LTP and LTQ setters run on the UI thread because the collection is
                // bound to the view.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                {
                    // A tick matches a call when the call's token text equals the tick token and
                    // the upper-cased exchange equals the tick's segment. Several calls can share
                    // one scrip, so all of them are updated.
                    IList<IgniteCallPerformanceVM> items = _igniteCallPers.Where(ins => ins.Token.ToString() == currentTick.Token && ins.exchange.ToUpper() == currentTick.ExchangeSegment).ToList();
                    if (items == null || items.Count == 0)
                        return;
                    foreach (IgniteCallPerformanceVM item in items)
                    {
                        try
                        {
                            item.LTP = currentTick.LastTradedPrice;
                            item.LTQ = currentTick.LastTradedQunatity;
                        }
                        catch (Exception tex)
                        {
                            GeneralEvents.Reference.OnApplicationError(this, tex.ToString());
                        }
                    }
                });

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
            }
        }

        public void PlaceOrderMethod(object obj)
        {
            try
            {
                if (OnIgniteOrderPlace != null)
                {
                    OnIgniteOrderPlace(PreparedObj());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        /// <summary>
        /// This builds a market-price order for quantity 1 under the MISCALLS folio, with no scrip
        /// set. The caller's handler must fill in the instrument.
        /// </summary>
        private OrderInfo PreparedObj()
        {
            OrderInfo objClientOrder = new OrderInfo();
            try
            {
                objClientOrder.SharedInfoType = Constants.OrderType.Limit;
                objClientOrder.PriceType = Constants.OrderPriceType.Market;
                objClientOrder.Quantity = 1;
                objClientOrder.SubBroker = Constants.LoginID;
                objClientOrder.FolioNo = "MISCALLS";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
            }
            return objClientOrder;
        }
    }
}
