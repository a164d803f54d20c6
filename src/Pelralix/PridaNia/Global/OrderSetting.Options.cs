using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global
{
    // The members OrderSetting and the order-settings screen (OrderSettingVM) read.
    public partial class OrderSetting
    {
        bool aEnabled;
        int aValue;
        bool bEnabled;
        int bValue;
        bool deferredBuyOrder;
        bool deferredSellOrder;
        bool isSTopLoss;
        string orderType;
        string productType;
        string validDays;

        /// <summary>Whether the buy quantity options are enabled (set with IsBuyOrder).</summary>
        public bool AEnabled
        {
            get { return this.aEnabled; }
            set { if (this.aEnabled != value) { this.aEnabled = value; this.NotifyPropertyChanged("AEnabled"); } }
        }

        /// <summary>The chosen buy quantity option: 0 while none applies, 1 once one is chosen.</summary>
        public int AValue
        {
            get { return this.aValue; }
            set { if (this.aValue != value) { this.aValue = value; this.NotifyPropertyChanged("AValue"); } }
        }

        /// <summary>Whether the sell quantity options are enabled (set with IsSellOrder).</summary>
        public bool BEnabled
        {
            get { return this.bEnabled; }
            set { if (this.bEnabled != value) { this.bEnabled = value; this.NotifyPropertyChanged("BEnabled"); } }
        }

        /// <summary>The chosen sell quantity option, as AValue for the buy side.</summary>
        public int BValue
        {
            get { return this.bValue; }
            set { if (this.bValue != value) { this.bValue = value; this.NotifyPropertyChanged("BValue"); } }
        }

        /// <summary>Buy orders deferred; cleared when IsBuyOrder is turned off.</summary>
        public bool DeferredBuyOrder
        {
            get { return this.deferredBuyOrder; }
            set { if (this.deferredBuyOrder != value) { this.deferredBuyOrder = value; this.NotifyPropertyChanged("DeferredBuyOrder"); } }
        }

        /// <summary>Sell orders deferred; cleared when IsSellOrder is turned off.</summary>
        public bool DeferredSellOrder
        {
            get { return this.deferredSellOrder; }
            set { if (this.deferredSellOrder != value) { this.deferredSellOrder = value; this.NotifyPropertyChanged("DeferredSellOrder"); } }
        }

        /// <summary>True for the two options segments, where the price is a stop-loss (square-off) price.</summary>
        public bool IsSTopLoss
        {
            get { return this.isSTopLoss; }
            set { if (this.isSTopLoss != value) { this.isSTopLoss = value; this.NotifyPropertyChanged("IsSTopLoss"); } }
        }

        /// <summary>The default order type the settings screen gives each segment.</summary>
        public string OrderType
        {
            get { return this.orderType; }
            set { if (this.orderType != value) { this.orderType = value; this.NotifyPropertyChanged("OrderType"); } }
        }

        /// <summary>The default product type the settings screen gives each segment.</summary>
        public string ProductType
        {
            get { return this.productType; }
            set { if (this.productType != value) { this.productType = value; this.NotifyPropertyChanged("ProductType"); } }
        }

        /// <summary>The default validity in days the settings screen gives each segment.</summary>
        public string ValidDays
        {
            get { return this.validDays; }
            set { if (this.validDays != value) { this.validDays = value; this.NotifyPropertyChanged("ValidDays"); } }
        }

        /// <summary>Writes the segment's settings to the general log (OrderSettingRef logs each loaded setting).</summary>
        public void Print()
        {
            GeneralEvents.Reference.Log(null, "OrderSetting " + SettingExchang + " :: IsBuyOrder " + IsBuyOrder + " IsBuyPreQty " + IsBuyPreQty + " BuyPreQty " + BuyPreQty
                + " IsBuyQtyonTradeValue " + IsBuyQtyonTradeValue + " BuyQtyonTradeValue " + BuyQtyonTradeValue + " IsBuyStockPrice " + IsBuyStockPrice + " BuyBands " + LstBuyStockPrice.Count
                + " | IsSellOrder " + IsSellOrder + " IsSellPreQty " + IsSellPreQty + " SellPreQty " + SellPreQty
                + " IsSellQtyonTradeValue " + IsSellQtyonTradeValue + " SellQtyonTradeValue " + SellQtyonTradeValue + " IsSellStockPrice " + IsSellStockPrice + " SellBands " + LstSellStockPrice.Count);
        }
    }
}
