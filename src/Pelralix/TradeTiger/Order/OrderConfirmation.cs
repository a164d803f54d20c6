/*
 * Builds the text shown when confirming an order, either from raw form values or from an existing
 * IOrder. Both constructors reduce the side to a short label in BuySellLongName, pick an
 * AdvOrderType, and turn zero prices into the market text or the not-set title. Both also place
 * the upper and lower bracket prices according to the side. Any exception during construction is
 * logged through GeneralEvents and swallowed. Properties assigned before the failure keep their
 * values and the rest stay null.
 */
#pragma warning disable 1591

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;

namespace Pelralix.TradeTiger.Order
{
    public class OrderConfirmation
    {
        /// <summary>
        /// Holds the side as it arrived: the raw long name in the first constructor, or the BuySell
        /// enum name in the second.
        /// </summary>
        public string BuySellType
        {
            get;
            set;
        }

        public AdvOrderType OrderType
        {
            get;
            set;
        }

        public Exchange Exchange
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the normalised side label. The first constructor can leave it null for a long name
        /// it does not map, and the second constructor does the same for a side other than Buy or
        /// Sell.
        /// </summary>
        public string BuySellLongName
        {
            get;
            set;
        }

        public string ScripName
        {
            get;
            set;
        }

        /// <summary>
        /// The second constructor fills this with the split-order text it is given, not with a
        /// quantity read from the order.
        /// </summary>
        public string Quantity
        {
            get;
            set;
        }

        public string DisclosedQty
        {
            get;
            set;
        }

        public string MarketType
        {
            get;
            set;
        }

        public string OrderPrice
        {
            get;
            set;
        }

        public string TriggerPrice
        {
            get;
            set;
        }

        /// <summary>
        /// The first constructor always sets this. The second sets it only for bracket and TSL
        /// order types.
        /// </summary>
        public string TrailingStart
        {
            get;
            set;
        }

        /// <summary>
        /// Holds either the target price text or Constants.OrderTitleNotSet when the target is
        /// zero.
        /// </summary>
        public string BookProfitPrice
        {
            get;
            set;
        }

        public string UpperPrice
        {
            get;
            set;
        }

        public string BKTSLPrice
        {
            get;
            set;
        }

        public string LowerPrice
        {
            get;
            set;
        }

        public string CustID
        {
            get;
            set;
        }

        public string CustName
        {
            get;
            set;
        }

        public string ScripCode
        {
            get;
            set;
        }

        public string Validity
        {
            get;
            set;
        }

        public string ValidityDate
        {
            get;
            set;
        }

        /// <summary>
        /// The targetPrice argument feeds BookProfitPrice. The newOrderStatus argument is used only
        /// to choose between the two bracket order types.
        /// </summary>
        public OrderConfirmation(Constants.OrderTradeType type, string exchange, string buySellLongName, string scripName, string qty, string disclosedQty, string marketType, string orderPrice, string triggerPrice, decimal trailingPrice, string targetPrice, string upperPrice, string bKTSLPrice, string lowerPrice, string custId, string scripCode, string validity, string validityDate, Constants.NewOrderStatus newOrderStatus, string custName)
        {
            try
            {
                // Maps the form's long side names to "BUY" or "SELL". For example, "Sell-Lend"
                // gives "SELL" and "Buy-Net" gives "BUY". Any other string leaves BuySellLongName
                // null, which the price placement below treats like a buy.
                if (buySellLongName == "Sell-Cover")
                {
                    this.BuySellLongName = "SELL";
                }
                else if (buySellLongName == "Buy-Cover")
                {
                    this.BuySellLongName = "BUY";
                }
                else if (buySellLongName == "Buy-Borrow" || buySellLongName == "Buy-Net")
                {
                    this.BuySellLongName = "BUY";
                }
                else if (buySellLongName == "Sell-Lend")
                {
                    this.BuySellLongName = "SELL";
                }
                else if (buySellLongName == "Sell-Normal")
                {
                    this.BuySellLongName = "SELL";
                }

                // A bracket order becomes BracketTSL when it is being modified or carries a
                // trailing value. For example, a new bracket with trailingPrice 0 stays
                // BracketOrder, and one with 1.5 becomes BracketTSL. Every type other than
                // trailing stop loss and bracket maps to Normal.
                if (type == Constants.OrderTradeType.TrailingStopLossOrder)
                {
                    OrderType = AdvOrderType.TrailingStopLoss;
                }
                else if (type == Constants.OrderTradeType.BracketOrder)
                {
                    if (newOrderStatus == Constants.NewOrderStatus.Modify || trailingPrice != 0)
                    {
                        OrderType = AdvOrderType.BracketTSL;
                    }
                    else
                    {
                        OrderType = AdvOrderType.BracketOrder;
                    }
                }
                else
                {
                    OrderType = AdvOrderType.Normal;
                }

                this.Exchange = exchange.GetExchangeById();
                // Keeps the unmapped name, so for "Sell-Cover" BuySellType is "Sell-Cover" while
                // BuySellLongName is "SELL".
                this.BuySellType = buySellLongName;
                this.ScripName = scripName;
                this.Quantity = qty;
                this.DisclosedQty = disclosedQty;

                // A price that parses to zero is shown as the market text in both fields. A price
                // of "101.5" keeps the passed market type and the price string.
                if (orderPrice.ParseToDecimal() == 0)
                {
                    this.MarketType = Constants.MarketTypeMarket;
                    this.OrderPrice = Constants.MarketTypeMarket;
                }
                else
                {
                    this.MarketType = marketType;
                    this.OrderPrice = orderPrice;
                }

                this.TriggerPrice = triggerPrice;

                if (targetPrice.ParseToDecimal() == 0)
                {
                    this.BookProfitPrice = Constants.OrderTitleNotSet;
                }
                else
                {
                    this.BookProfitPrice = targetPrice;
                }

                // Sell keeps upper and lower as passed. Every other label swaps them. Only the
                // value that ends up in LowerPrice is replaced by the market text when it is zero.
                // For example, a buy with upper "110" and lower "95" shows UpperPrice "95" and
                // LowerPrice "110".
                if (this.BuySellLongName == "SELL" || this.BuySellLongName == "SELL")
                {
                    this.UpperPrice = upperPrice;

                    this.BKTSLPrice = bKTSLPrice;

                    if (lowerPrice.ParseToDecimal() == 0)
                    {
                        this.LowerPrice = Constants.MarketTypeMarket;
                    }
                    else
                    {
                        this.LowerPrice = lowerPrice;
                    }
                }
                else
                {
                    this.UpperPrice = lowerPrice;

                    this.BKTSLPrice = bKTSLPrice;

                    if (upperPrice.ParseToDecimal() == 0)
                    {
                        this.LowerPrice = Constants.MarketTypeMarket;
                    }
                    else
                    {
                        this.LowerPrice = upperPrice;
                    }
                }

                // Convert.ToString on a decimal uses the current culture. A zero trailing value is
                // stored as "0" rather than being blanked.
                this.TrailingStart = Convert.ToString(trailingPrice);

                this.CustID = custId;

                this.ScripCode = scripCode;

                this.Validity = validity;

                this.ValidityDate = validityDate;

                this.CustName = custName;
            }
            catch (Exception ex)
            {
                // Logging here swallows the exception, so the caller gets a partly filled object
                // instead of an error.
                GeneralEvents.Reference.WriteLogFileOnError(this, "OrderConfirmation()." + "Description: " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// trailStartPrice is the fallback used when the order's own displayed trailing start is
        /// zero. splitOrderDetails goes straight into Quantity.
        /// </summary>
        public OrderConfirmation(OrderServices.IOrder order, decimal trailStartPrice, string splitOrderDetails)
        {
            try
            {
                // Only the Buy and Sell cases set BuySellLongName; any other side leaves it
                // null.
                switch (order.BuySell)
                {
                    // Normal product gives the enum name "Buy". BTST and STBT append "-" and the
                    // product description. Any other product gives "BUY" in capitals.
                    case Global.BuySellType.Buy:
                        {
                            if (order.ProductType == ProductType.Normal)
                            {
                                this.BuySellLongName = order.BuySell.ToString();
                            }
                            else if (order.ProductType == ProductType.BTST)
                            {
                                this.BuySellLongName = order.BuySell.ToString() + "-" + ProductType.BTST.GetDescription();
                            }
                            else if (order.ProductType == ProductType.STBT)
                            {
                                this.BuySellLongName = order.BuySell.ToString() + "-" + ProductType.STBT.GetDescription();
                            }
                            else
                            {
                                this.BuySellLongName = "BUY";
                            }

                            break;
                        }

                    case Global.BuySellType.Sell:
                        {
                            if (order.ProductType == ProductType.Normal)
                            {
                                // A normal-product sell flagged IsSAM is labelled "BUY". Otherwise
                                // it gets the enum name "Sell".
                                if (order.IsSAM)
                                {
                                    this.BuySellLongName = "BUY";
                                }
                                else
                                {
                                    this.BuySellLongName = order.BuySell.ToString();
                                }
                            }
                            else if (order.ProductType == ProductType.BTST)
                            {
                                this.BuySellLongName = order.BuySell.ToString() + "-" + ProductType.BTST.GetDescription();
                            }
                            else if (order.ProductType == ProductType.STBT)
                            {
                                this.BuySellLongName = order.BuySell.ToString() + "-" + ProductType.STBT.GetDescription();
                            }
                            else
                            {
                                this.BuySellLongName = "SELL";
                            }

                            break;
                        }
                }

                // The order's own advanced type is copied as-is, unlike the first constructor,
                // which derives it from the trade type.
                this.OrderType = order.AdvOrderType;

                this.Exchange = order.Exchange;

                this.BuySellType = order.BuySell.ToString();

                this.ScripName = order.ScripName;

                this.Quantity = splitOrderDetails;

                int disQty = order.DisclosedQty;

                this.DisclosedQty = Convert.ToString(disQty);

                // A zero price shows the market text. Any other price sets MarketType to the Limit
                // enum name and shows the decimal's own string.
                if (order.OrderPrice == 0)
                {
                    this.MarketType = Constants.MarketTypeMarket;
                    this.OrderPrice = Constants.MarketTypeMarket;
                }
                else
                {
                    this.MarketType = OrderPriceType.Limit.ToString();
                    this.OrderPrice = order.OrderPrice.ToString();
                }

                // The trigger price is always stored as its numeric string, so zero shows as "0".
                this.TriggerPrice = order.TriggerPrice.ToString();

                // Only the order types below fill BKTSLPrice, UpperPrice, LowerPrice,
                // TrailingStart or BookProfitPrice. Any other type leaves those properties null.
                switch (this.OrderType)
                {
                    case AdvOrderType.Bracket:
                    case AdvOrderType.BracketTSL:

                        if (order is IBracketOrder bracketOrder)
                        {
                            this.BKTSLPrice = bracketOrder.ChildSLPrice.ToString();

                            // The upper and lower prices can be null. A null price is shown as
                            // Constants.Zero instead of being converted.
                            string targetPriceStr = bracketOrder.UpperPrice != null ? Convert.ToString(bracketOrder.UpperPrice) : Constants.Zero;
                            string lowerPriceStr = bracketOrder.LowerPrice != null ? Convert.ToString(bracketOrder.LowerPrice) : Constants.Zero;

                            // For a buy the high target is the upper price and the low target
                            // the lower price. Every other side swaps them. A target of zero on
                            // the lower side shows as the market text, while a null target shows
                            // the zero constant.
                            if (order.BuySell == Global.BuySellType.Buy)
                            {
                                // Example for a buy with upper 120 and lower 0: UpperPrice is
                                // "120" and LowerPrice is the market text. For a sell with the
                                // same prices, UpperPrice is "0" and LowerPrice is "120".
                                this.UpperPrice = targetPriceStr;

                                if (bracketOrder.LowerPrice != null)
                                {
                                    this.LowerPrice = bracketOrder.LowerPrice == 0 ? Constants.MarketTypeMarket : lowerPriceStr;
                                }
                                else
                                {
                                    this.LowerPrice = Constants.Zero;
                                }
                            }
                            else
                            {
                                this.UpperPrice = lowerPriceStr;

                                if (bracketOrder.UpperPrice != null)
                                {
                                    this.LowerPrice = bracketOrder.UpperPrice == 0 ? Constants.MarketTypeMarket : targetPriceStr;
                                }
                                else
                                {
                                    this.LowerPrice = Constants.Zero;
                                }
                            }
                        }

                        // This test is separate from the IBracketOrder test above, so the trailing
                        // start is set even if the bracket prices were not. For example, a
                        // displayed trailing start of 0 with trailStartPrice 2.5 gives "2.5".
                        if (order is IBracketTSLOrder trailingOrder)
                        {
                            this.TrailingStart = (trailingOrder.DisplayTrailingStartPrice == 0 ? trailStartPrice : trailingOrder.DisplayTrailingStartPrice).ToString();
                        }
                        else
                        {
                            this.TrailingStart = Constants.Zero;
                        }

                        break;

                    // A cover order fills only BKTSLPrice, and only when it implements
                    // IBracketOrder.
                    case AdvOrderType.Cover:

                        // An order that does not implement IBracketOrder leaves BKTSLPrice null.
                        if (order is IBracketOrder ocoOrder)
                        {
                            this.BKTSLPrice = ocoOrder.ChildSLPrice.ToString();
                        }

                        break;

                    case AdvOrderType.TSL:

                        // A TSL order that does not implement ITSLOrder leaves both
                        // BookProfitPrice and TrailingStart null.
                        if (order is ITSLOrder tSLOrder)
                        {
                            // A zero target shows the not-set title. The trailing start uses the
                            // same zero fallback as the bracket case.
                            if (tSLOrder.TargetPrice == 0)
                            {
                                this.BookProfitPrice = Constants.OrderTitleNotSet;
                            }
                            else
                            {
                                this.BookProfitPrice = tSLOrder.TargetPrice.ToString();
                            }

                            this.TrailingStart = (tSLOrder.DisplayTrailingStartPrice == 0 ? trailStartPrice : tSLOrder.DisplayTrailingStartPrice).ToString();
                        }

                        break;
                }
                // Without a client id only the channel code is shown; otherwise the display is
                // "channel | client id".
                if (string.IsNullOrEmpty(order.CustomerID))
                {
                    this.CustID = order.ChannelCode;
                }
                else
                {
                    this.CustID = order.ChannelCode + " | " + order.CustomerID;
                }

                // The scrip code comes from the GetScripCode extension on the order, not from a
                // stored property.
                this.ScripCode = order.GetScripCode();

                // The validity is stored as its ToString text.
                this.Validity = order.Validity.ToString();

                this.CustName = order.CustomerName;

                // ValidityDate is set only when the order's GTD date is non-empty and contains the
                // zero constant; in every other case it stays null.
                if (!string.IsNullOrEmpty(order.GTDDate))
                {
                    if (order.GTDDate.Contains(Constants.Zero))
                    {
                        // assign validity date as same in case of MCX exchange
                        if (order.Exchange == Exchange.MCX)
                        {
                            this.ValidityDate = order.GTDDate;
                        }
                        else
                        {
                            // Convert.ToDateTime parses with the current culture and then
                            // reformats with Constants.DateFormat3. This step runs last, so a
                            // parse failure caught below loses only ValidityDate.
                            this.ValidityDate = Convert.ToDateTime(order.GTDDate).ToString(Constants.DateFormat3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Properties assigned before the failure keep their values, and the ones not yet
                // reached stay null.
                GeneralEvents.Reference.WriteLogFileOnError(this, "OrderConfirmation()." + "Description: " + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}

#pragma warning restore 1591
