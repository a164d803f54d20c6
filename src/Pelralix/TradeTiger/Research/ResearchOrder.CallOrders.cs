using System;
using System.Collections.Generic;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel; 
using Pelralix.TradeTiger.Tools;
using AdvOrderType = Pelralix.TradeTiger.Global.AdvOrderType;
using Constants = Pelralix.TradeTiger.Global.Constants;
using AdvMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Research
{
    public sealed partial class ResearchOrder
    {
        private static volatile ResearchOrder m_ResearchOrder;
        private static object _sync = new object(); 

        public static ResearchOrder ResearchOrderRef
        {
            get
            {
                // Double-checked lock: the volatile field lets the unlocked first read see a fully
                // built instance, and the second check inside the lock stops two threads each
                // creating one.
                if (m_ResearchOrder == null)
                {
                    lock (_sync)
                    {
                        if (m_ResearchOrder == null)
                        {
                            m_ResearchOrder = new ResearchOrder();
                        }
                    }
                }
                return m_ResearchOrder;
            }
        }

        /// <summary>
        /// Returns true, meaning do not trade, for unknown exchange codes, for inactive currency,
        /// commodity or BSE derivative segments, for scrips with no name in the scrip master, and
        /// for any exception.
        /// </summary>
        private bool IsScriptBlocked(string exchange, string scripCode)
        {
            try
            {
                switch (exchange)
                {
                    case "NC":
                    case "NSE":
                        // Cash and NSE derivative segments are checked only against the scrip
                        // master; their segment status is not consulted here.
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("NSE", scripCode));
                    case "BC":
                    case "BSE":
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("BSE", scripCode));
                    case "NF":
                    case "NFO":
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("NFO", scripCode));
                    case "RN":
                    case "CDS":
                        if (Constants.CurrencyStatus != Constants.TradeStatus.Active)
                            return true;
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("CDS", scripCode));
                    case "MX":
                    case "MCX":
                    case "MCXSX":
                        if (Constants.McxStatus != Constants.TradeStatus.Active)
                            return true;
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("MCX", scripCode));
                    case "NX":
                    case "NCDEX":
                    case "NCDEXCOMM":
                        if (Constants.NcdexStatus != Constants.TradeStatus.Active)
                            return true;
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("NCDEX", scripCode));
                    case "BSEFO":
                    case "BFO":
                    case "BF":
                        if (Constants.BseFoStatus != Constants.TradeStatus.Active)
                            return true;
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("BFO", scripCode));
                    case "BR":
                    case "BCD":
                        if (Constants.BseCurrencyStatus != Constants.TradeStatus.Active)
                            return true;
                        return Utility.IsNullOrEmpty(MarketData.GetScripName("BCD", scripCode));
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return true;
            }
        }

        internal MarketWatchItem CreateMarketWatchItem(SimpleResearchCall resCall)
        {
            MarketWatchItem item = new MarketWatchItem();
            item.Exchange = resCall.Exchange;
            item.ExchangeValue = Utility.GetExchangeCode(resCall.Exchange);
            item.ScripName = resCall.ScripName;
            item.ScripCode = resCall.ScripCode;
            if (IsScriptBlocked(item.Exchange, item.ScripCode))
            {
                var confirmation = AdvMessageBox.Show("SameScript", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                return null;
            }
            return item;
        }

        internal MarketWatchItem CreateMarketWatchItem(ResearchCallBaseData resCall)
        {
            MarketWatchItem item = new MarketWatchItem();
            item.Exchange = resCall.Exchange;
            item.ExchangeValue = Utility.GetExchangeCode(resCall.Exchange);
            item.ScripName = resCall.ScripName;
            item.ScripCode = resCall.ScripCode;
            // The blocked check here is given item.Segment, not the exchange code, so the result
            // depends on what Segment holds for a freshly built item.
            if (IsScriptBlocked(item.Segment, item.ScripCode))
            {
                var confirmation = AdvMessageBox.Show("SameScript", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                return null;
            }
            return item;
        }

        /// <summary>
        /// Whether an order of the given trade type agrees with the side of a research call (its OrderTradeType text,
        /// BUY or SELL, read as RecommendationTypes.GetOrderTypeForRecom reads it): buy orders on a buy call, sell
        /// orders on a sell call. A call of any other side allows none.
        /// </summary>
        internal bool IsOrderAllowed(string callSide, Constants.OrderTradeType ordType)
        {
            Constants.OrderTradeType side = ResearchUtility.RecommendationTypes.GetOrderTypeForRecom(callSide ?? string.Empty);
            if (side == Constants.OrderTradeType.B)
                return ordType == Constants.OrderTradeType.B || ordType == Constants.OrderTradeType.BM || ordType == Constants.OrderTradeType.BMP || ordType == Constants.OrderTradeType.BUY;
            if (side == Constants.OrderTradeType.S)
                return ordType == Constants.OrderTradeType.S || ordType == Constants.OrderTradeType.SM || ordType == Constants.OrderTradeType.SS || ordType == Constants.OrderTradeType.SMP || ordType == Constants.OrderTradeType.SELL;
            return false;
        }

        /// <summary>
        /// Opens the order entry for a research call (a simple call or one leg of an advanced call) through
        /// OrderTypeRights.PlaceOrder, which keeps its own session and rights checks: the call's scrip, exchange, price
        /// (CMP), quantity, first target and first stop loss go into the price details. A scrip that IsScriptBlocked
        /// refuses opens nothing.
        /// </summary>
        internal void PlaceCallOrder(IResearchCallBaseData resCall, BuySellType buySell, Constants.IgOrderType ordTradeType, bool isSam)
        {
            try
            {
                if (resCall == null || IsScriptBlocked(resCall.Exchange, resCall.ScripCode))
                    return;
                decimal price, target, stopLoss;
                int quantity;
                PriceDetails priceDetails = new PriceDetails();
                priceDetails.ScripCode = resCall.ScripCode;
                priceDetails.Exchange = resCall.Exchange;
                priceDetails.ScripName = resCall.ScripName;
                priceDetails.BuySell = buySell;
                if (decimal.TryParse(resCall.CMP, out price))
                    priceDetails.MarketPrice = price;
                if (int.TryParse(resCall.Quantity, out quantity))
                    priceDetails.Quantity = quantity;
                if (decimal.TryParse(resCall.Target1, out target))
                    priceDetails.TargetOne = target;
                if (decimal.TryParse(resCall.StopLoss1, out stopLoss))
                    priceDetails.StopLoss = stopLoss;
                OrderTypeRights.PlaceOrder(priceDetails, buySell, ordTradeType, isSam);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
