using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.MarketDepth;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        public void DepthPrmAndOldScrip(MarketDepthVO target)
        {
            try
            {
                // Normal depth windows update for any TL value. Strategy depth updates only when
                // TL is "M".
                if (DicMarketDepthCollection.ContainsKey(target.TkSymbol))
                {
                    DicMarketDepthCollection[target.TkSymbol].BuySellDepthData = new DepthVO { Exchange = target._Exchange, Token = target._Token, Symbol = target.TkSymbol, depth = target.Depth };
                }
                if (target.TL == "M")
                {
                    if (DicStgyMarketDepthCollection.ContainsKey(target.TkSymbol))
                    {
                        DicStgyMarketDepthCollection[target.TkSymbol].BuySellDepthData = new DepthVO { Exchange = target._Exchange, Token = target._Token, Symbol = target.TkSymbol, depth = target.Depth };
                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("DepthPrmAndOldScrip() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("DepthPrmAndOldScrip() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
    }
}
