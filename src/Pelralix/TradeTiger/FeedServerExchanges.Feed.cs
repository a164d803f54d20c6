using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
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
                // TL is "M". Each open window of the scrip (GetMarketDepthWindows) keeps its exchange and tick and
                // shows the depth's levels, on the interface thread.
                foreach (MarketDepthControl depthWindow in GetMarketDepthWindows(target._Exchange, target._Token))
                {
                    DepthVO depth = depthWindow.BuySellDepthData;
                    depth.depth = target.Depth;
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => depthWindow.BuySellDepthData = depth));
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
