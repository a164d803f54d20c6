using System;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.SheruAmibroker.Internal;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// The chain's greeks of one option tick: the call/put pair, the future's
    /// LTP and the days to expiry go to the program's greeks model (OptionGreeksCalculator,
    /// which finds the volatility from the LTP) and its result comes back as CCOmmon.greeks.
    /// </summary>
    public class FoGreeksCal
    {
        public CCOmmon.greeks GetGreeks(MarketWatchVO objMarketWatchVO, CCOmmon comobj)
        {
            int token = Convert.ToInt32(objMarketWatchVO.Tick.Token);
            bool isCall = comobj.kcalltokenVcallputpair.ContainsKey(token);
            CCOmmon.CallPutPair pair = isCall ? comobj.kcalltokenVcallputpair[token] : comobj.kputtokenVcallputpair[token];
            var g = new Pelralix.TradeTiger.SheruAmibroker.greeks();
            g.token = token;
            g.strikeprice = pair.StrikePrice;
            g.futtoken = pair.FutToken;
            g.expiry = pair.Expiry;
            g.underlying = pair.Symbol;
            g.Ltp = objMarketWatchVO.Tick.LTP;
            g.spotprice = comobj.KFuttokenvLTP.ContainsKey(pair.FutToken) ? comobj.KFuttokenvLTP[pair.FutToken] : 0;
            g.daysrem = pair.Expiry != null && comobj.KExpiryVDaysRemaining.ContainsKey(pair.Expiry) ? comobj.KExpiryVDaysRemaining[pair.Expiry] : 0;
            g.interestrate = CCOmmon.customGreeksSetting.InterestRate;
            g.optiontype = isCall ? "EUROPEAN" : "PE";
            g = new OptionGreeksCalculator().CalcGreeksCall(g);
            CCOmmon.greeks greek = new CCOmmon.greeks();
            greek.token = token;
            greek.strikeprice = g.strikeprice;
            greek.underlying = g.underlying;
            greek.futtoken = g.futtoken;
            greek.expiry = g.expiry;
            greek.daysrem = (int)g.daysrem;
            greek.optiontype = isCall ? "CE" : "PE";
            greek.Ltp = g.Ltp;
            greek.spotprice = g.spotprice;
            greek.interestrate = g.interestrate;
            greek.volatility = g.volatility;
            greek.delta = g.delta;
            greek.gamma = g.gamma;
            greek.theta = g.theta;
            greek.vega = g.vega;
            greek.rho = g.rho;
            greek.CalcValue = g.CalcValue;
            greek.vanna = g.vanna;
            greek.volga = g.volga;
            greek.dvegadtime = g.dvegadtime;
            return greek;
        }
    }
}
