using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Display row for one pre-order. Its flat properties feed the list columns and sorting, and
    /// Order keeps the full order that gets loaded.
    /// </summary>
    public class PrevOrder
    {
        Exchange _exchange;
        public Exchange Exchange
        {
            set { _exchange = value; }
            get { return _exchange; }
        }

        String _sScripName;
        public String ScripName
        {
            set { _sScripName = value; }
            get { return _sScripName; }
        }

        String _sCustomerID;
        public String CustomerID
        {
            set { _sCustomerID = value; }
            get { return _sCustomerID; }
        }

        BuySellType _BuySell;
        public BuySellType BuySell
        {
            set { _BuySell = value; }
            get { return _BuySell; }
        }

        int _Quantity;
        public int Quantity
        {
            set { _Quantity = value; }
            get { return _Quantity; }
        }

        decimal _OrderPrice;
        public decimal OrderPrice
        {
            set { _OrderPrice = value; }
            get { return _OrderPrice; }
        }

        AdvOrderType _AdvOrderType;
        public AdvOrderType AdvOrderType
        {
            set { _AdvOrderType = value; }
            get { return _AdvOrderType; }
        }

        OrderServices.IOrder _oOrder;
        public OrderServices.IOrder Order
        {
            set { _oOrder = value; }
            get { return _oOrder; }
        }
    }
}
