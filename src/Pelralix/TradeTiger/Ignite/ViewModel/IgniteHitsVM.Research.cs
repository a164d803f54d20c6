using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using static Pelralix.TradeTiger.Ignite.Model.IgniteBusinessObjects;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite.Model;
using System.Windows.Threading;
using System.Data;
using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;


namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// View model for the hit list screen: holds the hits, keeps their prices current from ticks
    /// and raises events that the view handles to open popups, charts, alerts, reports and order
    /// windows.
    /// </summary>
    public partial class IgniteHitsVM : Notifier
    {
        private IgniteHitListVM selectedIgniteHL;

        public IgniteHitListVM SelectedIgniteHL
        {
            get { return selectedIgniteHL; }
            set
            {
                NotifyPropertyChanged("SelectedIgniteHL", ref selectedIgniteHL, value);
            }
        }

        private IgniteOrderPlaceAgrsNew onIgniteOrderPlaceNew;

        public event IgniteOrderPlaceAgrsNew OnIgniteOrderPlaceNew
        {
            add { lock (this) { onIgniteOrderPlaceNew = (IgniteOrderPlaceAgrsNew)Delegate.Combine(onIgniteOrderPlaceNew, value); } }
            remove { lock (this) { onIgniteOrderPlaceNew = (IgniteOrderPlaceAgrsNew)Delegate.Remove(onIgniteOrderPlaceNew, value); } }
        }

        /// <summary>
        /// Builds an order request from the hit using the call price as the limit price. BuySell
        /// defaults to 1 here and the caller sets the real side. On error, Item1 is null.
        /// </summary>
        private Tuple<IgniteCall, Tick> GetIgniteOrderCall(IgniteHitListVM selectedHH)
        {
            try
            {
                var igCall = new IgniteCall();

                igCall.Symbol = selectedHH.Symbol;

                igCall.ScripCode = selectedHH.ScripCode;

                igCall.Exchange = selectedHH.Exchange;

                igCall.CallPrice = selectedHH.CMP;

                igCall.Hits = selectedHH.HitsId;

                igCall.BuySell = 1;

                igCall.Price = selectedHH.CMP.ToString();

                igCall.IsHitsOrder = 0;

                return Tuple.Create(igCall, default(Tick));
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, $"GetIgniteOrderCall -> {Ex.Message}");
                return Tuple.Create(default(IgniteCall), default(Tick));
            }
        }

        /// <summary>
        /// Orders go through only when the new order control is enabled, someone has subscribed,
        /// and the selected hit is RUNNING; in every other case the call does nothing.
        /// </summary>
        public void PlaceOrderMethod(bool isShortCut, BuySellType buySell, Constants.IgOrderType orderType = Constants.IgOrderType.NEW)
        {
            try
            {
                if (Constants.IsNewOrderControl)
                {
                    if (onIgniteOrderPlaceNew != null)
                    {
                        if (SelectedIgniteHL != null && SelectedIgniteHL.StatusID == (int)HitStatus.RUNNING)
                        {
                            var Ighitlist = GetIgniteOrderCall(SelectedIgniteHL);
                            // In IgniteCall, a buy is 0 and a sell is 1.
                            if (buySell == BuySellType.Buy)
                                Ighitlist.Item1.BuySell = 0;
                            else
                                Ighitlist.Item1.BuySell = 1;

                            var Instance = OrderBO.PlaceOrder(Ighitlist.Item1, null, orderType, isShortCut, false);

                            // The placement result is passed on to subscribers only when it
                            // returned an order object in Item1.
                            if (Instance.Item1 != null)
                            {
                                onIgniteOrderPlaceNew(Instance.Item1, Instance.Item2);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }
    }
}
