/*
 * Contract for automatic order defaults, split into a buy side and a sell side. Each side has an
 * enable flag, a preset quantity with its flag, a trade-value amount with its flag, and a flag
 * plus a list of IOrderStockPrice price bands, each band carrying its own quantity.
 * IsSameAsBuyOrder sits between the two sides. Each band list is changed through its own Add,
 * Edit, Remove and Clear methods.
 */
using System;
using System.Collections.ObjectModel;
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// I am considering BUY and SELL order differently
    /// this is generally won't come in case of buy and sell.
    /// </summary>
    public interface IOrderSetting
    {
        bool IsVisible { get; set; }

        #region Buy Order

        bool IsBuyOrder { get; set; }
        bool IsBuyPreQty { get; set; }
        Int32 BuyPreQty { get; set; }
        bool IsBuyQtyonTradeValue { get; set; }
        decimal BuyQtyonTradeValue { get; set; }
        bool IsBuyStockPrice { get; set; }
        /// <summary>
        /// The label, exchange, order type, product type and valid-days members appear only here,
        /// with no sell-side counterparts, so both sides share them.
        /// </summary>
        String lblMktPrice { get; set; }
        String lblQty { get; set; }
        String LblName { get; set; }
        Constants.SettingsExchanges SettingExchang { get; set; }
        String OrderType { get; set; }
        String ProductType { get; set; }
        String ValidDays { get; set; }

        /// <summary>
        /// Read-only single band, kept apart from the band list below.
        /// </summary>
        IOrderStockPrice OrderBuyStockPrice { get; }

        /// <summary>
        /// There is no setter, so callers cannot swap the collection; its contents can still change
        /// through the methods below or through the collection's own methods, and as an
        /// ObservableCollection it raises CollectionChanged either way.
        /// </summary>
        ObservableCollection<IOrderStockPrice> LstBuyStockPrice { get; }

        #endregion Buy Order

        #region same as Buy order
        /// <summary>
        /// A single flag with no matching sell-side data; the sell members below keep their own
        /// values whatever this flag holds.
        /// </summary>
        bool IsSameAsBuyOrder { get; set; }
        #endregion//same as Buy order

        #region Sell Order

        bool IsSellOrder { get; set; }
        bool IsSellPreQty { get; set; }
        Int32 SellPreQty { get; set; }
        bool IsSellQtyonTradeValue { get; set; }
        decimal SellQtyonTradeValue { get; set; }
        bool IsSellStockPrice { get; set; }
        /// <summary>
        /// The sell side mirrors the buy side: a read-only single band plus a getter-only
        /// observable list.
        /// </summary>
        IOrderStockPrice OrderSellStockPrice { get; }
        ObservableCollection<IOrderStockPrice> LstSellStockPrice { get; }

        #endregion Sell Order

        #region Buy Stock Price
        /// <summary>
        /// Buy-band editing; the contract fixes no rule for duplicates or for an Edit of an item
        /// that is not in the list.
        /// </summary>
        void AddBuyStockPrice(IOrderStockPrice orderStockPrice);
        void EditBuyStockPrice(IOrderStockPrice orderStockPrice);
        void RemoveBuyStockPrice(IOrderStockPrice orderStockPrice);
        void ClearBuyStockPrice();
        #endregion//Buy Stock Price

        #region Sell Stock Price

        void AddSellStockPrice(IOrderStockPrice orderStockPrice);
        void EditSellStockPrice(IOrderStockPrice orderStockPrice);
        void RemoveSellStockPrice(IOrderStockPrice orderStockPrice);
        void ClearSellStockPrice();

        #endregion Sell Stock Price
    }
}
