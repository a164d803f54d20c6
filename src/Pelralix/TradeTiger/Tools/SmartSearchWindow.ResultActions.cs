/*
 * Turns a selected search-result row and a chosen action into a call to one of the SSUtility
 * callbacks. GetActionTypeFromIndex maps an action's position to an SS_ActionType for the current
 * module. ResultItemHandler converts the selected row into a MarketWatchItem through
 * GetUserItemFromListItem, then either hands that item to a callback or builds an IOrder with
 * CreateOrderForAction and passes it to OnPopupOrder. Scrip rows get a token and exchange code
 * from per-exchange token fields, where -1 means missing; other row types look their token up by
 * exchange and scrip name. Each method catches its own exceptions, logs them through
 * GeneralEvents.Reference, and returns None, null or nothing instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.XPath;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for SmartSearch.xaml
    /// </summary>
    public partial class SmartSearchWindow : Window
    {

        /// <summary>
        /// The same position means a different action in each module, so an index only has meaning
        /// together with the module. For example, index 1 gives Buy for Scrip but Sell for Dpsr,
        /// and index 4 gives Chart for Scrip but None for Dpsr. Any index or module without a case
        /// breaks out of the switch and falls through to None.
        /// </summary>
        private SS_ActionType GetActionTypeFromIndex(SS_ModuleType moduleType, int actionIndex)
        {
            try
            {
                switch (moduleType)
                {
                    // Scrip and CurrScrip share one list of five actions, so both show the same
                    // menu positions.
                    case (SS_ModuleType.Scrip):
                    case (SS_ModuleType.CurrScrip):
                        switch (actionIndex)
                        {
                            case (0):
                                return SS_ActionType.AddToMarketwatch;
                            case (1):
                                return SS_ActionType.Buy;
                            case (2):
                                return SS_ActionType.Sell;
                            case (3):
                                return SS_ActionType.SetAlert;
                            case (4):
                                return SS_ActionType.Chart;
                        }
                        break;
                    // Dpsr has no Buy entry, so Sell, SetAlert and Chart sit one position earlier
                    // than in the Scrip list, and only indexes 0 to 3 are valid.
                    case (SS_ModuleType.Dpsr):
                        switch (actionIndex)
                        {
                            case (0):
                                return SS_ActionType.AddToMarketwatch;
                            case (1):
                                return SS_ActionType.Sell;
                            case (2):
                                return SS_ActionType.SetAlert;
                            case (3):
                                return SS_ActionType.Chart;
                        }
                        break;
                    // Net positions swap Buy and Sell for SquareOff and AddToPosition at the same
                    // positions 1 and 2.
                    case (SS_ModuleType.NetPosition):
                        switch (actionIndex)
                        {
                            case (0):
                                return SS_ActionType.AddToMarketwatch;
                            case (1):
                                return SS_ActionType.SquareOff;
                            case (2):
                                return SS_ActionType.AddToPosition;
                            case (3):
                                return SS_ActionType.SetAlert;
                            case (4):
                                return SS_ActionType.Chart;
                        }
                        break;
                    // Order book rows put Cancel and Modify at positions 1 and 2. The other three
                    // actions keep the positions used by the Scrip list.
                    case (SS_ModuleType.OrderBook):
                        switch (actionIndex)
                        {
                            case (0):
                                return SS_ActionType.AddToMarketwatch;
                            case (1):
                                return SS_ActionType.Cancel;
                            case (2):
                                return SS_ActionType.Modify;
                            case (3):
                                return SS_ActionType.SetAlert;
                            case (4):
                                return SS_ActionType.Chart;
                        }
                        break;
                }
                // Reached for an unmatched module or for an index with no case, including negative
                // numbers, so callers must treat None as "do nothing".
                return SS_ActionType.None;
            }
            catch (Exception ex)
            {
                // The catch returns None, the same value as an unknown index, so a caller cannot
                // tell an error from an unmapped position.
                GeneralEvents.Reference.Write(">> GetActionTypeFromIndex : ", ex.Message + "\n" + ex.StackTrace);
                return SS_ActionType.None;
            }
        }
        /// <summary>
        /// Every action, including the order actions that later use the raw row, first needs the
        /// selected row to convert into a MarketWatchItem. A row that fails to convert stops the
        /// handler before any action runs. Each callback is checked for null before it is invoked,
        /// so an action nobody subscribed to does nothing and shows no message.
        /// </summary>
        private void ResultItemHandler(ListView resultItem, SS_ActionType action, SS_ModuleType moduleType)
        {
            try
            {
                MarketWatchItem marketItem = null;
                // With no selection there is nothing to convert, so the handler returns before any
                // lookup or message box.
                if (resultItem.SelectedItem == null)
                {
                    return;
                }
                // The conversion may already have shown an InvalidScrip message and returned null.
                // The handler then stops quietly, with no second message.
                marketItem = GetUserItemFromListItem(moduleType, resultItem.SelectedItem);
                if (marketItem == null)
                {
                    return;
                }
                switch (action)
                {
                    case SS_ActionType.AddToMarketwatch:
                        // The add-to-market-watch callback takes a list, so the single selected
                        // item is wrapped in a one-element list.
                        List<MarketWatchItem> addToMW = new List<MarketWatchItem>();
                        addToMW.Add(marketItem);
                        if (addToMW.Count() > 0)
                        {
                            if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnAddToMarketWatch != null)
                            {
                                Pelralix.TradeTiger.SmartSearch.SSUtility.OnAddToMarketWatch(addToMW);
                            }
                        }
                        break;
                    case SS_ActionType.Buy:
                    case SS_ActionType.Sell:

                        // Buy and Sell build the order from the converted MarketWatchItem, which
                        // supplies the exchange and ScripCode.
                        IOrder order = CreateOrderForAction(action, (object)marketItem);
                        // Plain FromSmartSearch is used for both Buy and Sell; the side is carried
                        // in the order itself.
                        OrderInvoke orderInvoke = OrderInvoke.FromSmartSearch;
                        if (order != null)
                        {
                            if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnPopupOrder != null)
                            {
                                Pelralix.TradeTiger.SmartSearch.SSUtility.OnPopupOrder(order, orderInvoke);
                            }
                        }
                        break;
                    case SS_ActionType.SquareOff:
                    case SS_ActionType.AddToPosition:

                        // Square-off and add-to-position pass the raw selected row, not
                        // marketItem, because the order needs the NetPosition's quantity, segment,
                        // owner and order flag. Passing marketItem would make the NetPosition cast
                        // yield null, and CreateOrderForAction would return null.
                        IOrder orderSqAdd = CreateOrderForAction(action, resultItem.SelectedItem);
                        // The invoke value tells the order popup which of the two position actions
                        // opened it.
                        OrderInvoke orderInvokeSqAdd = action == SS_ActionType.SquareOff ? OrderInvoke.FromSmartSearchForSquareOff : OrderInvoke.FromSmartSearchForAddToPosition;
                        if (orderSqAdd != null)
                        {
                            if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnPopupOrder != null)
                            {
                                Pelralix.TradeTiger.SmartSearch.SSUtility.OnPopupOrder(orderSqAdd, orderInvokeSqAdd);
                            }
                        }

                        break;
                    // Alerts and charts need only the converted item, so no order is built.
                    case SS_ActionType.SetAlert:
                        if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnSetAlert != null)
                        {
                            Pelralix.TradeTiger.SmartSearch.SSUtility.OnSetAlert(marketItem);
                        }
                        break;
                    case SS_ActionType.Chart:
                        if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnOpenChart != null)
                        {
                            Pelralix.TradeTiger.SmartSearch.SSUtility.OnOpenChart(marketItem);

                        }
                        break;

                    case SS_ActionType.Cancel:
                    case SS_ActionType.Modify:

                        // Cancel and Modify also pass the raw row, which must be an OrderReport,
                        // and both always use FromSmartSearch as the invoke value.
                        IOrder orderCanMod = CreateOrderForAction(action, resultItem.SelectedItem);
                        if (orderCanMod != null)
                        {
                            if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnPopupOrder != null)
                            {
                                Pelralix.TradeTiger.SmartSearch.SSUtility.OnPopupOrder(orderCanMod, OrderInvoke.FromSmartSearch);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(">> ResultItemHandler : ", ex.Message + "\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Converts a Scrip to a MarketWatchItem from the scrip's own token fields, without reading
        /// any UI state. A null scrip returns null with no message. For every listed exchange
        /// except Nse, a missing token (-1) shows the InvalidScrip information box and returns
        /// null. For example, an Nse scrip with CashToken -1 and FuturesToken 35 yields Token 35
        /// with EXCHANGE_NSE_FUT.
        /// </summary>
        private MarketWatchItem GetCommonMarket(Scrip scrip)
        {
            try
            {
                if (scrip == null)
                {
                    return null;
                }
                MarketWatchItem userItemCommon = new MarketWatchItem();
                switch ((Constants.Exchange)scrip.Exchange)
                {
                    // NSE falls back from cash to futures to options and takes the first token
                    // above -1. If none qualifies, no message is shown and the item keeps its
                    // default Token and Exchange.
                    case (Constants.Exchange.Nse):
                        if (scrip.CashToken > -1)
                        {
                            userItemCommon.Token = scrip.CashToken;
                            userItemCommon.Exchange = Constants.EXCHANGE_NSE;
                        }
                        else if (scrip.FuturesToken > -1)
                        {
                            userItemCommon.Token = scrip.FuturesToken;
                            userItemCommon.Exchange = Constants.EXCHANGE_NSE_FUT;
                        }
                        else if (scrip.OptionsToken > -1)
                        {
                            userItemCommon.Token = scrip.OptionsToken;
                            userItemCommon.Exchange = Constants.EXCHANGE_NSE_OPT;
                        }
                        break;
                    case (Constants.Exchange.Bse):
                        if (scrip.CashToken == -1)
                        {
                            // The user is told before null is returned, so a caller only needs to
                            // stop, not report.
                            CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                        userItemCommon.Token = scrip.CashToken;
                        userItemCommon.Exchange = Constants.EXCHANGE_NSE;
                        break;
                    case Constants.Exchange.Mcx:
                        if (scrip.FuturesToken == -1)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                        userItemCommon.Token = scrip.FuturesToken;
                        userItemCommon.Exchange = Constants.EXCHANGE_NSE_FUT;
                        break;
                    case Constants.Exchange.NseCurr:
                        if (scrip.OptionsToken == -1)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                        userItemCommon.Token = scrip.OptionsToken;
                        userItemCommon.Exchange = Constants.EXCHANGE_NSE_OPT;
                        break;
                    case Constants.Exchange.McxCurr:
                        if (scrip.McxCurrToken == -1)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                        userItemCommon.Token = scrip.McxCurrToken;
                        userItemCommon.Exchange = Constants.EXCHANGE_NSE_OPT;
                        break;
                    case Constants.Exchange.Foreign:
                        if (scrip.ForeignToken == -1)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                        userItemCommon.Token = scrip.ForeignToken;
                        userItemCommon.Exchange = Constants.EXCHANGE_NSE_OPT;
                        break;
                }
                // Every branch above sets only Token and Exchange; the name and display name
                // are always derived from them here. An exchange with no case reaches this point
                // with default values.
                userItemCommon.ExchangeName = Utility.GetExchangeName(userItemCommon.Exchange);
                userItemCommon.DisplayName = Utility.GetDisplayName(userItemCommon.Token, userItemCommon.ExchangeName);
                return userItemCommon;
            }
            catch (Exception ex)
            {
                // Exceptions, such as one thrown from the Utility lookups, also end in null, just
                // as a rejected token does.
                GeneralEvents.Reference.Write(">> GetCommonMarket : ", ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Does the same job as GetCommonMarket but picks currency exchange codes, and handles only
        /// Nse, Bse and Mcx. Any other exchange keeps the default Token and Exchange. There is no
        /// null check, so a null scrip throws at the switch, and the catch logs it and returns
        /// null.
        /// </summary>
        private MarketWatchItem GetCurrencyMarket(Scrip scrip)
        {
            try
            {
                MarketWatchItem userItemCurrency = new MarketWatchItem();
                switch ((Constants.Exchange)scrip.Exchange)
                {
                    case Constants.Exchange.Nse:
                        // Nse falls back from cash to currency futures. If neither token is above
                        // -1, no message is shown and the defaults remain.
                        if (scrip.CashToken > -1)
                        {
                            userItemCurrency.Token = scrip.CashToken;
                            userItemCurrency.Exchange = Constants.EXCHANGE_NSE_CURR;
                        }
                        else if (scrip.CurrencyFuturesToken > -1)
                        {
                            userItemCurrency.Token = scrip.CurrencyFuturesToken;
                            userItemCurrency.Exchange = Constants.EXCHANGE_NSE_CURR_FUT;
                        }
                        break;
                    case Constants.Exchange.Bse:
                        // Bse and Mcx reject a -1 token with the InvalidScrip box and a null
                        // result, as in GetCommonMarket.
                        if (scrip.CashToken == -1)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                        userItemCurrency.Token = scrip.CashToken;
                        userItemCurrency.Exchange = Constants.EXCHANGE_NSE_CURR;
                        break;
                    case Constants.Exchange.Mcx:
                        if (scrip.CurrencyFuturesToken == -1)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                        userItemCurrency.Token = scrip.CurrencyFuturesToken;
                        userItemCurrency.Exchange = Constants.EXCHANGE_NSE_CURR_FUT;
                        break;
                }
                // The name and display name are derived from Token and Exchange after the switch,
                // as in GetCommonMarket, so each branch sets only those two fields.
                userItemCurrency.ExchangeName = Utility.GetExchangeName(userItemCurrency.Exchange);
                userItemCurrency.DisplayName = Utility.GetDisplayName(userItemCurrency.Token, userItemCurrency.ExchangeName);
                return userItemCurrency;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(">> GetCurrencyMarket : ", ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Converts the selected row for ResultItemHandler according to the module. Unlike
        /// GetCommonMarket, for Nse and Bse scrips it reads the exchange selector of the first
        /// SmartSearchTabItem in nj.Items to choose between the cash and options tokens. Rows are
        /// cast with as, so a row of the wrong type becomes null, throws on first access, and is
        /// logged and turned into a null result. A module with no case leaves default Token and
        /// Exchange values.
        /// </summary>
        private MarketWatchItem GetUserItemFromListItem(SS_ModuleType moduleType, object source)
        {
            MarketWatchItem userItem;
            Scrip scrip;
            try
            {
                userItem = new MarketWatchItem();
                switch (moduleType)
                {
                    case (SS_ModuleType.Scrip):

                        // The row must be a Scrip for this module. Any other type becomes null
                        // here, and the switch below throws into the catch.
                        scrip = source as Scrip;

                        switch ((Constants.Exchange)scrip.Exchange)
                        {
                            case Constants.Exchange.Nse:

                                if (scrip.CashToken > -1)
                                {
                                    // The selector is looked up only when a cash token exists. If
                                    // there is no SmartSearchTabItem, or its first child is not a
                                    // CheckboxRadiobuttonsControl, the next access throws and the
                                    // method returns null.
                                    SmartSearchTabItem tmItems1 = (from tmItem in nj.Items.OfType<SmartSearchTabItem>() select tmItem).FirstOrDefault();
                                    CheckboxRadiobuttonsControl style = tmItems1.Children[0] as CheckboxRadiobuttonsControl;
                                    // A selector Exchange of 0 chooses the cash token, and any
                                    // other value chooses the options token. For example, with
                                    // Exchange 1, CashToken 22 and OptionsToken 40, the item gets
                                    // Token 40 with EXCHANGE_NSE_OPT.
                                    switch (style.Exchange)
                                    {
                                        case 0:
                                            userItem.Token = scrip.CashToken;
                                            userItem.Exchange = Constants.EXCHANGE_NSE;
                                            break;
                                        default:
                                            userItem.Token = scrip.OptionsToken;
                                            userItem.Exchange = Constants.EXCHANGE_NSE_OPT;
                                            break;
                                    }
                                }
                                else if (scrip.FuturesToken > -1)
                                {
                                    userItem.Token = scrip.FuturesToken;
                                    userItem.Exchange = Constants.EXCHANGE_NSE_FUT;
                                }
                                else if (scrip.OptionsToken > -1)
                                {
                                    userItem.Token = scrip.OptionsToken;
                                    userItem.Exchange = Constants.EXCHANGE_NSE_OPT;
                                }
                                break;
                            case Constants.Exchange.Bse:
                                // For Bse the selector is read on every call, before any token
                                // check, and its value decides which token field must be present.
                                SmartSearchTabItem tmItems2 = (from tmItem in nj.Items.OfType<SmartSearchTabItem>() select tmItem).FirstOrDefault();
                                CheckboxRadiobuttonsControl style1 = tmItems2.Children[0] as CheckboxRadiobuttonsControl;
                                if (style1.Exchange == 0)
                                {
                                    if (scrip.CashToken == -1)
                                    {
                                        CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                        return null;
                                    }
                                    userItem.Token = scrip.CashToken;
                                    userItem.Exchange = Constants.EXCHANGE_NSE;
                                }
                                else
                                {
                                    if (scrip.BseOptionsToken == -1)
                                    {
                                        CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                        return null;
                                    }
                                    userItem.Token = scrip.OptionsToken;
                                    userItem.Exchange = Constants.EXCHANGE_NSE_OPT;
                                }
                                break;
                            // The remaining exchanges follow the same rule as GetCommonMarket: a
                            // -1 token shows the InvalidScrip box and returns null.
                            case Constants.Exchange.Mcx:
                                if (scrip.FuturesToken == -1)
                                {
                                    CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                                userItem.Token = scrip.FuturesToken;
                                userItem.Exchange = Constants.EXCHANGE_NSE_FUT;
                                break;
                            case Constants.Exchange.NseCurr:
                                if (scrip.OptionsToken == -1)
                                {
                                    CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                                userItem.Token = scrip.OptionsToken;
                                userItem.Exchange = Constants.EXCHANGE_NSE_OPT;
                                break;
                            case Constants.Exchange.McxCurr:
                                if (scrip.McxCurrToken == -1)
                                {
                                    CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                                userItem.Token = scrip.McxCurrToken;
                                userItem.Exchange = Constants.EXCHANGE_NSE_OPT;
                                break;
                            case Constants.Exchange.Foreign:
                                if (scrip.ForeignToken == -1)
                                {
                                    CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                                userItem.Token = scrip.ForeignToken;
                                userItem.Exchange = Constants.EXCHANGE_NSE_OPT;
                                break;
                        }

                        break;

                    // Currency scrips repeat GetCurrencyMarket's rules inline and never read the
                    // selector. Exchanges other than Nse, Bse and Mcx keep the defaults.
                    case (SS_ModuleType.CurrScrip):

                        scrip = source as Scrip;

                        switch ((Constants.Exchange)scrip.Exchange)
                        {
                            case Constants.Exchange.Nse:
                                // Cash comes first, then currency futures. If neither qualifies,
                                // the item keeps its defaults and no message is shown.
                                if (scrip.CashToken > -1)
                                {
                                    userItem.Token = scrip.CashToken;
                                    userItem.Exchange = Constants.EXCHANGE_NSE_CURR;
                                }
                                else if (scrip.CurrencyFuturesToken > -1)
                                {
                                    userItem.Token = scrip.CurrencyFuturesToken;
                                    userItem.Exchange = Constants.EXCHANGE_NSE_CURR_FUT;
                                }
                                break;
                            case Constants.Exchange.Bse:
                                if (scrip.CashToken == -1)
                                {
                                    CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                                userItem.Token = scrip.CashToken;
                                userItem.Exchange = Constants.EXCHANGE_NSE_CURR;
                                break;
                            case Constants.Exchange.Mcx:
                                if (scrip.CurrencyFuturesToken == -1)
                                {
                                    CustomMessageBox.CustomMessageBox.Show(Global.Constants.InvalidScrip, MSGConstants.MSG_CAPTION_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                                userItem.Token = scrip.CurrencyFuturesToken;
                                userItem.Exchange = Constants.EXCHANGE_NSE_CURR_FUT;
                                break;
                        }

                        break;

                    // Dpsr, NetPosition and OrderBook rows carry an exchange and a scrip name but
                    // no token. The token is looked up from those two values, and the row's
                    // Exchange is copied unchanged.
                    case (SS_ModuleType.Dpsr):

                        // The row's exchange goes through Utility.GetExchange only for the token
                        // lookup. A row of another type is null here and throws into the catch.
                        Dpsr scripDpsr = (source as Dpsr);
                        userItem.Token = Utility.GetToken(Utility.GetExchange(scripDpsr.Exchange), scripDpsr.Scrip);
                        userItem.Exchange = scripDpsr.Exchange;
                        break;

                    case (SS_ModuleType.NetPosition):

                        NetPosition scripNetPosition = (source as NetPosition);
                        userItem.Token = Utility.GetToken(Utility.GetExchange(scripNetPosition.Exchange), scripNetPosition.Scrip);
                        userItem.Exchange = scripNetPosition.Exchange;

                        break;
                    case (SS_ModuleType.OrderBook):

                        // Order book rows carry the name in ScripName, while Dpsr and NetPosition
                        // rows use Scrip.
                        OrderReport scripOrderBook = (source as OrderReport);
                        userItem.Token = Utility.GetToken(Utility.GetExchange(scripOrderBook.Exchange), scripOrderBook.ScripName);
                        userItem.Exchange = scripOrderBook.Exchange;

                        break;
                }
                // The name and display name are always derived last from Token and Exchange,
                // so the branches above only need to set those two.
                userItem.ExchangeName = Utility.GetExchangeName(userItem.Exchange);
                userItem.DisplayName = Utility.GetDisplayName(userItem.Token, userItem.ExchangeName);

                return userItem;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(">> GetUserItemFromListItem : ", ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }

        #region Methods

        /// <summary>
        /// Get Market data for the selected Type
        /// </summary>
        /// <returns>Market data for the selected Type</returns>
        public List<MarketWatchItem> GetMarketItemsForAction()
        {
            // Gathers the selected items from the first SmartSearchTabItem: first from the
            // checkbox control in Children[0], then from the result control in Children[1], so the
            // list keeps that order. With no tab the list is returned empty. If either child is
            // missing or of another type, the cast gives null, the call throws, and the method
            // returns null.
            try
            {
                List<MarketWatchItem> marketItems = new List<MarketWatchItem>();
                SmartSearchTabItem tmItems = (from tmItem in nj.Items.OfType<SmartSearchTabItem>() select tmItem).FirstOrDefault();
                if (tmItems != null)
                {
                    // Both children are read by fixed position, so reordering the tab's children
                    // changes which cast fails.
                    CheckboxRadiobuttonsControl cttl = tmItems.Children[0] as CheckboxRadiobuttonsControl;
                    marketItems.AddRange(cttl.GetSelectedItems());
                    SmartSearchResultControl resultControl = tmItems.Children[1] as SmartSearchResultControl;
                    marketItems.AddRange(resultControl.GetSelectedItems());
                }
                return marketItems;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(">> GetMarketItemsForAction : ", ex.Message + "\n" + ex.StackTrace);
                // A null result means an error, which callers must tell apart from the empty list
                // returned when no tab exists.
                return null;
            }
        }

        /// <summary>
        /// Creates Order Object to open order window for the specified Item using the specified type
        /// </summary>
        /// <param name="marketItem">Selected Market Item</param>
        /// <param name="buySellType">Order Type</param>
        /// <returns>Order Object to open order window for the specified Item using the specified type</returns>
        private IOrder CreateOrderForAction(MarketWatchItem marketItem, BuySellType buySellType)
        {
            // Builds a Normal order for the item's exchange and sets only Scrip and BuySell on it.
            // A null marketItem throws in the inner block, which logs it and returns null.
            try
            {
                IOrder order = null;

                try
                {
                    // The inner catch logs the full ex.ToString() under its own tag and returns
                    // null, so the outer catch is rarely reached.
                    order = OrderFactory.CreateOrder(Utility.GetExchange(marketItem.Exchange), AdvOrderType.Normal, null);

                    order.Scrip = marketItem.ScripCode;
                    order.BuySell = buySellType;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Write(">> CreateOrderForAction1 : ", ex.ToString());
                    return null;
                }
                return order;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(">> CreateOrderForAction : ", ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Creates Order Object to open order window for the specified Item using the specified type
        /// </summary>
        /// <param name="action">Order actiontype </param>
        /// <param name="userItem">Selected Market Item</param>
        /// <returns>Order Object to open order window for the specified Item using the specified type</returns>
        private IOrder CreateOrderForAction(SS_ActionType action, object userItem)
        {
            // The type of userItem must match the action: MarketWatchItem for Buy and Sell,
            // NetPosition for SquareOff and AddToPosition, OrderReport for Cancel and Modify. A
            // mismatch makes the as-cast null, and the first property access throws into the inner
            // catch, which returns null. Any other action skips the switch and returns null
            // without logging.
            try
            {
                IOrder order = null;

                try
                {
                    switch (action)
                    {
                        case SS_ActionType.Buy:
                        case SS_ActionType.Sell:
                            {
                                MarketWatchItem marketItem = userItem as MarketWatchItem;
                                order = OrderFactory.CreateOrder(Utility.GetExchange(marketItem.Exchange), AdvOrderType.Normal, null);
                                order.Scrip = marketItem.ScripCode;
                                // The side follows the action directly, and no quantity or price
                                // is set for Buy and Sell.
                                order.BuySell = action == SS_ActionType.Buy ? BuySellType.Buy : BuySellType.Sell;
                                break;
                            }
                        case SS_ActionType.SquareOff:
                        case SS_ActionType.AddToPosition:
                            {
                                NetPosition scrip = userItem as NetPosition;
                                // The order is filled from the position so the popup opens with
                                // the position's segment, user, client and size already set.
                                order = OrderFactory.CreateOrder(Utility.GetExchange(scrip.Exchange), AdvOrderType.Normal, null);
                                order.Scrip = scrip.Scrip;
                                order.Segment = scrip.Segment;
                                order.UserId = Utility.GetUserId();
                                order.ClientId = Utility.GetClientId();
                                order.OrderType = OrderType.Normal;
                                // The sign of the net quantity shows the direction, so the order
                                // takes the absolute size and the side is chosen below. For
                                // example, a position of -75 gives an order quantity of 75.
                                order.Quantity = Math.Abs(scrip.Quantity);
                                // This reads order.Exchange from the newly created order, so it
                                // must stay after CreateOrder.
                                order.ProductType = Utility.GetStandardProductType(scrip.OrderFlag, order.Exchange, false);
                                order.Price = "0.00";
                                order.Validity = OrderValidity.NR;
                                // The owner is set only when the position has one, so an empty
                                // owner leaves the order's default.
                                if (!string.IsNullOrEmpty(scrip.Owner))
                                {
                                    order.Owner = Utility.GetForamttedOwner(scrip.Owner);
                                }
                                // Algo descriptions are copied only for users of type
                                // BrokerCommonlogin.
                                if (Utility.GetUserType() == Constants.User.BrokerCommonlogin)
                                {
                                    order.AlgoBSEScripDesc = Utility.AlgoBSEScripDesc;
                                    order.AlgoIndexDesc = Utility.AlgoIndexDesc;
                                }
                                // Square-off takes the side opposite to the position: Quantity 50
                                // gives Sell 50, and -50 gives Buy 50. A flat position of 0 is not
                                // above zero, so it becomes Buy.
                                if (action == SS_ActionType.SquareOff)
                                {
                                    if (scrip.Quantity > 0)
                                    {
                                        order.BuySell = BuySellType.Sell;
                                    }
                                    else
                                    {
                                        order.BuySell = BuySellType.Buy;
                                    }
                                }
                                else
                                {
                                    // Add-to-position takes the same side as the position: 50
                                    // gives Buy, -50 gives Sell, and 0 also gives Buy because of
                                    // the >= test.
                                    if (scrip.Quantity >= 0)
                                    {
                                        order.BuySell = BuySellType.Buy;
                                    }
                                    else
                                    {
                                        order.BuySell = BuySellType.Sell;
                                    }
                                }
                                break;
                            }
                        case SS_ActionType.Cancel:
                        case SS_ActionType.Modify:
                            {
                                OrderReport scrip = userItem as OrderReport;
                                // Modify and Cancel differ only in the OrderType. The report is
                                // converted with Utility.GetOrderReport, and the order is built by
                                // GetOrderObj with FromSmartSearch.
                                OrderType scripType = action == SS_ActionType.Modify ? OrderType.Modify : OrderType.Cancel;
                                order = GetOrderObj(scripType, Utility.GetOrderReport(scrip), OrderInvoke.FromSmartSearch);
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    // Failures inside the switch, including wrong-type rows and null results from
                    // the as-casts, are logged here with the full exception text, and the caller
                    // gets null.
                    GeneralEvents.Reference.Write(">> CreateOrderForAction1 : ", ex.ToString());
                    return null;
                }
                return order;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(">> CreateOrderForAction : ", ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }

        #endregion
    }
}
