using System.Data;
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Service called from charts to open OptionChain Window
        /// </summary>
        /// <param name="optInfo">SELECTED SCRIP DETAILS</param>
        public void OptionChainSelector(OptionChainInfo optInfo)
        {
            try
            {
                // The window key uses the current LastFocusedOptionChainNumber, so repeated
                // requests with the same number activate the existing window instead of creating
                // another.
                InsertOrActivateDataWindow("OptionChainWindow" + Constants.LastFocusedOptionChainNumber, optInfo);
            }
            catch (Exception E)
            {
                Logger.Logger.LogFatal(E.ToString());
            }
        }
        /// <summary>
        /// Service reqeust for OptionChain Window from charts
        /// </summary>
        public void ProcessOptionChainRequest(OptionChainInfo optInfo)
        {
            try
            {
                // The new layout takes every request. The segment-specific handling below applies
                // only to the old layout.
                if (UserInfo.IsNewOptionChainLayout == true)
                {
                    ShowNewOptionChainWindow(optInfo);
                }
                else if (optInfo.TapCode == Constants.EQUITY_EXCHANGE)
                {
                    DisableActiveWindow(optInfo);
                }
                else if (optInfo.TapCode == Constants.FUTURE_SEGMENT)
                {
                    var contract =
                        (DerScripMaster)UserInfo.GetContractDetails(Constants.FUTURE_SEGMENT, optInfo.Token);
                    // This one contract opens directly without the price lookup below.
                    if (contract != null && contract.Symbol.Trim() == "OMCX" && contract.Expiry.Trim() == "27MAY2019")
                    {
                        DisableActiveWindow(optInfo);
                        return;
                    }
                    // The symbol is looked up by token in the futures scrip master. If no entry
                    // matches, scripOnDisplay is null, and the ContainsKey call below then throws,
                    // which is caught and logged.
                    string scripOnDisplay =
                    TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Values.Where(item => item.Token == Convert.ToInt32(optInfo.Token))
                    .Select(item => item.Symbol)
                    .FirstOrDefault();

                    MarketWatchVO tick = null;
                    // A scrip already subscribed in a market watch can reuse its live quote.
                    // Otherwise a fresh tick is built and the window resolves the price itself.
                    if (AppData.Instance.MarketWatchScripSubscriptionList.ContainsKey(scripOnDisplay))
                    {
                        TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicMarketWatchVO.TryGetValue(scripOnDisplay, out tick);
                        if (tick != null)
                        {
                            // float.Parse throws on an empty or non-numeric LTP. That exception is
                            // caught by the outer handler and logged, and no window opens.
                            var lastTradePrice = float.Parse(tick.LTP);
                            // A zero or negative price is treated as no price. The request is
                            // logged and no window opens, for example when LTP is "0" before the
                            // first trade.
                            if (lastTradePrice > 0)
                            {
                                optInfo.LTP = lastTradePrice;
                                DisableActiveWindow(optInfo);
                            }
                            else
                            {
                                Logger.Logger.LogFatal("LTP was not found for scrip:" + optInfo.SelectedScripToken);
                            }
                        }
                    }
                    else
                    {
                        // For an unsubscribed scrip, a futures tick is built from the symbol and
                        // segment, and the window is opened by name with the selected scrip token.
                        // The MarketWatchVO mapped here is not passed on.
                        Tick mwTick = UIHelper.CreateTick(Constants.ExCode.NFE);
                        UIHelper.SetSymbol(mwTick, scripOnDisplay);
                        UIHelper.SetExchSegment(mwTick, Constants.FUTURE_SEGMENT);
                        tick = new MarketWatchVO();
                        UIHelper.MapTickToScripVO(tick, mwTick);
                        System.String windowName = "OptionChainWindow" + Constants.LastFocusedOptionChainNumber;
                        DisableActiveWindow(windowName, mwTick, optInfo.SelectedScripToken);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogFatal("Exception in function ProcessOptionChainRequest" + ex.ToString());
            }
        }
    }
}
