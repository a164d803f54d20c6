using System;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// What the main window's alert window maker (MainWindow.InitializeAlertWindow) and its dialog manager
    /// (DialogManagerAlert) call on the alert window: the fired alert it shows, the place it opens in, and the trade its
    /// buttons ask for.
    /// </summary>
    public partial class AlertWindow
    {
        /// <summary>
        /// Takes the fired alert's record (OpenAlertList.CheckAlerts: [0] its id, [1] its chart key, [2] its tool data,
        /// [3] its price condition, [4] its tool condition, [5] its trigger time): the chart key's fields go in joined by
        /// '_', as Window_Loaded reads them. An open alert window of the same alert takes the record and is returned (no
        /// new window is shown); null when none, and this window takes it.
        /// </summary>
        public AlertWindow UpdateViewResult(string[] data)
        {
            AlertWindow open = Application.Current.Windows.OfType<AlertWindow>().FirstOrDefault(w => w != this && w.IsVisible && w.UniqueId == data[0]);
            AlertWindow view = open ?? this;
            view.UniqueId = data[0];
            view.GraphKey = (data[1] ?? string.Empty).Replace('$', '_');
            view.ToolKey = data[2];
            view.PriceCondition = data[3];
            view.ToolCondition = data[4];
            view.TriggeredDateTime = data[5];
            view.ChartEnability = !string.IsNullOrEmpty(data[1]);
            if (open != null)
                open.Activate();
            return open;
        }

        /// <summary>
        /// The place and size the window opens in (InitializeAlertWindow pins it to the bottom-right of the work area).
        /// </summary>
        public Rect InitialRestoreBounds
        {
            get { return new Rect(Left, Top, Width, Height); }
            set
            {
                Left = value.Left;
                Top = value.Top;
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// The trade of the window's Buy, Sell and Short Sell (OnOrderClickNew): the order window of the alert's scrip (the
        /// alert order's, else the chart key's exchange and scrip) opens on that side through the program's order event
        /// (GeneralEvents.RaiseOnOrder), as the price alert pop-up's trade does.
        /// </summary>
        internal void OpenAlertOrder(Tuple<IOrder, Tick> order, AlertOrderInfo aoi)
        {
            Constants.OrderTradeType side = order.Item1.BuySell != BuySellType.Sell ? Constants.OrderTradeType.B
                : order.Item1.IsSAM ? Constants.OrderTradeType.SS : Constants.OrderTradeType.S;
            MarketWatchItem scrip = new MarketWatchItem();
            scrip.Exchange = aoi != null ? aoi.Exchange : _exchange;
            scrip.ScripCode = aoi != null ? aoi.Segment : _scripCode;
            scrip.Symbol = scrip.ScripName = _tradingSymbol;
            GeneralEvents.Reference.RaiseOnOrder(side, Constants.NewOrderStatus.Normal, scrip);
        }
    }
}
