/*
 * Shows one Ignite trigger alert and turns its buttons into events for the hosting view.
 * LoadIgniteAlertHitWindow stores either an equity call or a currency hit, chosen by the product
 * type, and builds the trigger caption. The click handlers then read that stored state: order
 * placing builds an OrderInfo or an IOrder from the equity call, depending on
 * Constants.IsNewOrderControl. Chart and confirmation clicks send a tuple tagged 0 for equity or 1
 * for currency. LoadIgniteAlertHitWindow therefore has to run before the buttons do anything
 * useful.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// Interaction logic for IgniteAlert.xaml
    /// </summary>
    public partial class IgniteAlert: UserControl
    {
        /// <summary>
        /// Matches the tuple the chart and confirmation clicks build: the int is 0 with only the
        /// call set for equity, or 1 with only the hit set for currency.
        /// </summary>
        public delegate void IgniteShowPopup(Tuple<int, IgniteCall, IgniteHitList> tuple, Constants.eAccessModule pType);

        /// <summary>
        /// Takes no arguments, because the Cancel click only signals the host and passes no alert
        /// data.
        /// </summary>
        public delegate void onCloseHandler();

        /// <summary>
        /// Raised with an OrderInfo only while Constants.IsNewOrderControl is false.
        /// </summary>
        public event IgniteOrderPlaceAgrs OnIgniteOrderPlace; // Orderplacing

        /// <summary>
        /// Raised with an IOrder and a null second argument only while Constants.IsNewOrderControl
        /// is true.
        /// </summary>
        public event IgniteOrderPlaceAgrsNew OnIgniteOrderPlaceNew; // Orderplacing - New Order Control

        public event OnIgniteShowChart OnIgniteShowChartHandler; //When show chart is clicked

        public event IgniteShowPopup OnIgniteShowPopup; //When showing order confirmation popup is clicked

        public event onCloseHandler CloseHandler; //when Alert has been closed


        /// <summary>
        /// Set only by an Equity load and read by both order builders and by the equity branches of
        /// the view handlers.
        /// </summary>
        private IgniteCall mIgniteCall;

        /// <summary>
        /// Set only by a Currency load; the order path never reads it.
        /// </summary>
        private IgniteHitList mIgniteHit;

        /// <summary>
        /// Picks which stored object the chart and confirmation clicks send; a product type other
        /// than Equity or Currency makes them raise nothing.
        /// </summary>
        private Constants.eIgniteProductType mIgniteProductType;

        #region INIT


       public IgniteAlert()
        {
            InitializeComponent();
        }


        #endregion INIT

        #region Load Ignite Hit Window


        /// <summary>
        /// Item1 is the call, Item2 the hit, Item3 the trigger and Item4 the product type; only the
        /// item matching the product type is read, and failures such as a null item are logged
        /// rather than thrown.
        /// </summary>
        public void LoadIgniteAlertHitWindow(Tuple<IgniteCall, IgniteHitList, Constants.eTrigger, Constants.eIgniteProductType> inParams)
        {
            try
            {
                mIgniteProductType = inParams.Item4;

                switch (mIgniteProductType)
                {
                    case Constants.eIgniteProductType.Equity: //EQUITY CUSTOMIZATION
                        mIgniteCall = inParams.Item1;
                        // For example, ActionTypeCode 0 gives TRIGGER_ID_CONST, the trigger text,
                        // STOCK_ID_CONST, then "scrip - " followed by BUY_CALL_CONST and ID_CONST;
                        // any other code uses SELL_CALL_CONST instead.
                        tbTriggerId.Text = string.Concat(Constants.TRIGGER_ID_CONST, inParams.Item3.ToString(), Constants.STOCK_ID_CONST,
                                                (mIgniteCall.ScripCode) + " - " + (mIgniteCall.ActionTypeCode == 0 ? Constants.BUY_CALL_CONST : Constants.SELL_CALL_CONST) + Constants.ID_CONST);
                        break;
                    case Constants.eIgniteProductType.Currency: //CURRENCY CUSTOMIZATION
                        mIgniteHit = inParams.Item2;
                        tbTriggerId.Text = string.Concat(Constants.TRIGGER_ID_CONST, inParams.Item3.ToString(), Constants.STOCK_ID_CONST, (mIgniteHit.ScripCode) + Constants.ID_CONST);
                        break;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.ErrorExtended(System.Reflection.MethodBase.GetCurrentMethod(), ex); }
        }


        #endregion Load Ignite Hit Window


        #region User Event - Order Placing

        /// <summary>
        /// Builds a market order for quantity 1 on the call's exchange; on an exception the error
        /// is logged and the partly filled object is still returned, so the result is never null.
        /// </summary>
        private OrderInfo GetNSEIgniteAlertInfo()
        {
            OrderInfo Ignite_alert_orderInfo = new OrderInfo();
            try
            {
                int actionTypeCode = mIgniteCall.ActionTypeCode;
                // ActionTypeCode values other than 0 or 1 leave TradeType at its default value.
                switch (actionTypeCode)
                {
                    case 0:
                        Ignite_alert_orderInfo.TradeType = Constants.OrderTradeType.B;
                        break;
                    case 1:
                        Ignite_alert_orderInfo.TradeType = Constants.OrderTradeType.S;
                        break;
                }
                Ignite_alert_orderInfo.CustomerID = mIgniteCall.ClientCode.ToString();
                Ignite_alert_orderInfo.ExchangeCode = mIgniteCall.ExchangeCode;
                Ignite_alert_orderInfo.ScripCode = mIgniteCall.ScripCode.ToString();
                Ignite_alert_orderInfo.Exchange = Constants.GetExchange(Ignite_alert_orderInfo.ExchangeCode);
                Ignite_alert_orderInfo.OrderType = 0;
                Ignite_alert_orderInfo.PriceType = Constants.OrderPriceType.Market;
                Ignite_alert_orderInfo.Quantity = 1;
                Ignite_alert_orderInfo.RecommendedLoginID = Constants.LoginID;
                Ignite_alert_orderInfo.Remarks = Constants.REMARKS_CONST;
                // The status follows the alert state, not the trade side: an activated alert gives
                // OrderTemplateBuy and any other state gives OrderTemplateSell, even for a sell
                // call.
                if ((CallStatuses)mIgniteCall.AlertStatusTypeCode == CallStatuses.Activated)
                {
                    Ignite_alert_orderInfo.Status = Constants.NewOrderStatus.OrderTemplateBuy;
                }
                else
                {
                    Ignite_alert_orderInfo.Status = Constants.NewOrderStatus.OrderTemplateSell;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.ErrorExtended(System.Reflection.MethodBase.GetCurrentMethod(), ex); }
            return Ignite_alert_orderInfo;
        }

        /// <summary>
        /// Returns null if GetOrderObject throws. If it returns null, the following setter throws,
        /// the error is logged, and null is returned, so subscribers must handle a null order.
        /// </summary>
        private IOrder GetNSEIgniteAlertInfoNew()  // New Control
        {
            IOrder orbIgniteAlert = null;
            try
            {
                orbIgniteAlert = OrderFactory.GetOrderObject(AlertToTrade.AppManager.GetExchange(mIgniteCall.Exchange), AdvOrderType.None, null, ProductType.Intraday);

                orbIgniteAlert.SetScripName(mIgniteCall.ScripName);
                // Unlike the older path, any code other than 0 becomes Sell here, including codes
                // other than 1.
                orbIgniteAlert.BuySell = mIgniteCall.ActionTypeCode == 0 ? BuySellType.Buy : BuySellType.Sell;
                orbIgniteAlert.RecommendedLoginID = Constants.LoginID;
                orbIgniteAlert.OrderNote = Constants.REMARKS_CONST;

                if ((CallStatuses)mIgniteCall.AlertStatusTypeCode == CallStatuses.Activated)
                {
                    orbIgniteAlert.RecommendedSource = RecommendedSource.IgniteBuy;
                }
                else
                    orbIgniteAlert.RecommendedSource = RecommendedSource.None;
            }
            catch (Exception ex)
            { GeneralEvents.Reference.ErrorExtended(System.Reflection.MethodBase.GetCurrentMethod(), ex); }
            return orbIgniteAlert;
        }

        /// <summary>
        /// A null call means no equity alert was loaded, so nothing is raised; the old or new order
        /// path is chosen again on each click.
        /// </summary>
        private void btnOrderType_Click(object sender, RoutedEventArgs e)
        {
            if (mIgniteCall == null)
                return;
            if (Constants.IsNewOrderControl)
            {
                if (OnIgniteOrderPlaceNew != null)
                    OnIgniteOrderPlaceNew(GetNSEIgniteAlertInfoNew(), null);
            }
            else
            {
                if (OnIgniteOrderPlace != null)
                    OnIgniteOrderPlace(GetNSEIgniteAlertInfo());
            }
        }


        #endregion User Event - Order Placing


        #region User Event


        /// <summary>
        /// Exceptions thrown by the subscriber are caught here and logged through the error event.
        /// </summary>
        private void btnViewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnIgniteShowChartHandler != null)
                {
                    switch (mIgniteProductType)
                    {
                        case Constants.eIgniteProductType.Equity: //EQUITY CUSTOMIZATION
                            OnIgniteShowChartHandler(new Tuple<int, IgniteCall, IgniteHitList>(0, mIgniteCall, null), Constants.eAccessModule.PopUpIgniteAlert);
                            break;
                        case Constants.eIgniteProductType.Currency: //CURRENCY CUSTOMIZATION
                            OnIgniteShowChartHandler(new Tuple<int, IgniteCall, IgniteHitList>(1, null, mIgniteHit), Constants.eAccessModule.PopUpIgniteAlert);
                            break;
                    }
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.Error(this, ExceptionUtility.FormatException(ex)); }
        }

        /// <summary>
        /// Has no try block, so an exception from the popup subscriber propagates to the WPF click
        /// dispatch.
        /// </summary>
        private void btnViewConfirmation_Click(object sender, RoutedEventArgs e)
        {
            if (OnIgniteShowPopup != null)
            {
                switch (mIgniteProductType)
                {
                    case Constants.eIgniteProductType.Equity: //EQUITY CUSTOMIZATION
                        OnIgniteShowPopup(new Tuple<int, IgniteCall, IgniteHitList>(0, mIgniteCall, null), Constants.eAccessModule.PopUpIgniteAlert);
                        break;
                    case Constants.eIgniteProductType.Currency: //CURRENCY CUSTOMIZATION
                        OnIgniteShowPopup(new Tuple<int, IgniteCall, IgniteHitList>(1, null, mIgniteHit), Constants.eAccessModule.PopUpIgniteAlert);
                        break;
                }
            }
        }


        /// <summary>
        /// Only notifies the host; the control does not hide or clear itself, and its stored alert
        /// stays in place.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (CloseHandler != null)
            {
                CloseHandler();
            }
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }


        #endregion User Event
    }
}
