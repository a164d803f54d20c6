using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using static Pelralix.TradeTiger.Global.GeneralEvents;
using Pelralix.TradeTiger.Order;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Interaction logic for BulkOrderComposer.xaml
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {
        public event OnLoggerHandler OnLogger;

        public event OnMarketDepthHandler OnMarketDepth;

        public event OnRequestMarketPriceHanlder OnMarketPriceRequest;

        public event OnOrderConfirmationDisplayHanlder OnOrderConfirmationDisplay;

        public event OnOrderConformationHandler OnOrderCoformation;

        public event OnRequestSendHandler OnRequestSend;

        public event OnAddScripHandler OnAddScripOpen;

        public event OnLoadScripForOrderHandler OnLoadScripForOrder;

        /// <summary>
        /// Loads a batch for bulk placement. Returns false for a null order, a null list or an
        /// empty list. The list is copied, so later changes by the caller do not reach the grid.
        /// </summary>
        public bool InitilizeOrderBook(OrderInfo orderBook, List<OrderInfo> orderList, bool isSqrOff)
        {
            try
            {
                if (orderBook == null)
                {
                    return false;
                }

                if (orderList == null)
                {
                    return false;
                }
                if (orderList.Count == 0)
                {
                    return false;
                }

                _currentOrderInformation = orderBook;
                _executedOrderList = orderList.ToList();

                // Segments 1 and 5 load through the admin path only when the user is not a trader
                // and this is not a square-off. Every other case loads from the order list
                // directly.
                if ((orderBook.Segment == "1") || (orderBook.Segment == "5"))
                {
                    if ((UserInfo.UserType == UserType.TRADER) | isSqrOff)
                    {
                        if (FillBulkOrderFromDataBase())
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        if (FillBulkOrderByAdmin())
                        {
                            return true;
                        }
                        return false;
                    }

                }
                else
                {
                    if (FillBulkOrderFromDataBase())
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogError(this, "InitilizeOrderBook : " + E.Message + " : " + E.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Same as InitilizeOrderBook but with no current order and no routing by segment or role.
        /// A null or empty list returns false.
        /// </summary>
        public bool InitilizeOrderBookNew(List<OrderInfo> orderList)
        {
            try
            {
                if (orderList == null || orderList.Count == 0)
                {
                    return false;
                }
                _executedOrderList = orderList.ToList();
                if (FillBulkOrderFromDataBase())
                {
                    return true;
                }
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogError(this, "InitilizeOrderBookNew : " + E.Message + " : " + E.StackTrace);
                return false;
            }
            return false;
        }

        /// <summary>
        /// An order is valid only when its exchange appears both in the exchange combo items (by
        /// their long name, the exchange's name) and in the series list for that exchange. Exchanges not listed here, and a blank exchange, give
        /// false. A null order is caught and also gives false.
        /// </summary>
        public bool CheckExchangeForOrderBook(OrderInfo orderbook)
        {
            try
            {
                bool ValidOrder = false;
                string HyphenRemovedSegment = orderbook.Exchange;
                if (!(string.IsNullOrWhiteSpace(HyphenRemovedSegment)))
                {
                    switch (HyphenRemovedSegment)
                    {
                        case Exchanges.NSE:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _nseSeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                        case Exchanges.BSE:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _bseSeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                        case Exchanges.NCOM:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _ncomSeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                        case Exchanges.CDS:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _cdsSeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                        case Exchanges.NFO:
                        case Exchanges.UNO:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _derivativeSeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                        case Exchanges.NCDEX:
                        case Exchanges.MCX:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _commoditySeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                        case Exchanges.BCD:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _bcdSeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                        case Exchanges.BFO:
                            {
                                if (ExchangeComboBox.ItemsSource.OfType<ExchangeName>().Any(p => p.ExchLongName == HyphenRemovedSegment)
                                    && _bfoSeriesList.OfType<string>().Any(p => p == HyphenRemovedSegment))
                                {
                                    ValidOrder = true;
                                }
                                break;
                            }
                    }
                }
                return ValidOrder;
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogMessage(E.ToString());
                return false;
            }
        }
    }
}
