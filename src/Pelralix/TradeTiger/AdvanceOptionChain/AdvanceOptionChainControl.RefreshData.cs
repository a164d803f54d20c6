/*
 * Refreshes one row of the option chain from a single instrument token: the header text is rebuilt
 * from the selected symbol and current prices, then the token is resolved to its call/put pair and
 * the matching row in StrategyCollection is overwritten. The pair maps, price structures, greeks,
 * strategy masters and custom strategy holders are all read from the shared comobj, so they must
 * be filled for a token before its row can update. Each strategy and greek value is computed only
 * when its grid column is visible; hidden columns get 0.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    using System;
    using System.Linq;
    using System.Windows.Controls;
    using static CCOmmon;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Interaction logic for AdvanceOptionChainControl.xaml
    /// </summary>
    public partial class AdvanceOptionChainControl : UserControl
    {
        /// <summary>
        /// tokenData is an object whose string form holds an integer token, for either the call or
        /// the put leg of a strike. Nothing is returned: the work shows up in tbDataRow.Text and in
        /// the properties of the matched CStrategy row.
        /// </summary>
        private void Refreshdata(object tokenData)
        {
            // The method does nothing at all while isConnected is false, not even the header text
            // update.
            if (this.isConnected)
            {
                // flagCurrency picks the header layout: false shows the cash price and the future
                // price, true shows only the future expiry and price.
                if (this.flagCurrency == false)
                {
                    // With symbol X, cash price 1234.5, expiry E and future price 1240 this yields
                    // "X 1,234.50 X E 1,240.00" (the separator depends on the current culture),
                    // assuming Constants.BlankSpace is a single space.
                    this.tbDataRow.Text = string.Concat(
                        Convert.ToString(this.cbSymbol.SelectedItem),
                        Constants.BlankSpace,
                        this.currentcashprice.ToString("N2"),
                        Constants.BlankSpace,
                        Convert.ToString(this.cbSymbol.SelectedItem),
                        Constants.BlankSpace,
                        Convert.ToString(this.currentfutexpiry),
                        Constants.BlankSpace,
                        this.currentprice.ToString("N2"));
                }
                else
                {
                    // The "#0.####" format keeps up to four decimals and drops trailing zeros, so
                    // 1.23456 shows as 1.2346 and 74.25 stays 74.25.
                    this.tbDataRow.Text = string.Concat(
                        Convert.ToString(this.cbSymbol.SelectedItem),
                        Constants.BlankSpace,
                        Convert.ToString(this.currentfutexpiry),
                        Constants.BlankSpace,
                        this.currentprice.ToString("#0.####"));
                }

                // Convert.ToInt32 throws FormatException if the trimmed text is not an integer,
                // and tokenData.ToString() throws NullReferenceException if tokenData is null, so
                // callers must pass a non-null numeric token.
                int token = Convert.ToInt32(tokenData.ToString().Trim());
                // These stay 0 when the token is found in neither the call map nor the put map.
                // The update below then goes ahead only if the price map happens to hold key 0.
                int callToken = 0;
                int putToken = 0;
                int callPutPairId = 0;

                // The call-side maps are checked first, so a token present in both the call and
                // put maps is treated as a call. Two separate dictionaries give the pair id and
                // the CallPutPair object, and both must contain the token or the indexer throws
                // KeyNotFoundException.
                if (this.comobj.kcalltokenVcallputpair.ContainsKey(token))
                {
                    callPutPairId = this.comobj.KCallTokenVCallputpairId[token];
                    callToken = token;
                    CallPutPair callPutPair = this.comobj.kcalltokenVcallputpair[token];
                    putToken = callPutPair.PutToken;
                }
                else if (this.comobj.KPutTokenVCallputpairId.ContainsKey(token))
                {
                    // Mirror of the call branch: the incoming token becomes the put leg and the
                    // call leg is taken from the stored pair.
                    callPutPairId = this.comobj.KPutTokenVCallputpairId[token];
                    putToken = token;
                    CallPutPair callPutPair = this.comobj.kputtokenVcallputpair[token];
                    callToken = callPutPair.CallToken;
                }

                // Local aliases for the shared comobj maps. They are read directly with no copy,
                // so values reflect whatever comobj holds at this moment.
                var prices = this.comobj.KtokenVPricestruct;
                var greeks = this.comobj.kTokenvGreeks;
                var holders = this.comobj.KcustomstgyidVCustomstgyholder;

                // Both legs need price data before anything is written. This check also guarantees
                // that the unguarded prices[callToken] and prices[putToken] lookups further down
                // succeed.
                if (prices.ContainsKey(callToken) && prices.ContainsKey(putToken))
                {
                    // The row is the first strategy whose call or put token equals the incoming
                    // token, not the resolved partner token. If no row matches, nothing is
                    // written.
                    CStrategy item = this.StrategyCollection.Where(strategy => strategy.CallToken == token || strategy.PutToken == token).FirstOrDefault();
                    if (item != null)
                    {
                        // Without a strategy master for this pair id the row is left untouched,
                        // including its plain price and greek fields, because every assignment
                        // sits inside this block.
                        if (this.comobj.KCallPutPairIdvStgyMaster.ContainsKey(callPutPairId))
                        {
                            StgyMaster stgyMaster = this.comobj.KCallPutPairIdvStgyMaster[callPutPairId];

                            // Each strategy column follows the same rule: when the column is
                            // visible its value is the strategy's LongDiff or ShortDiff, otherwise
                            // 0. Hiding a column therefore also skips that strategy's computation
                            // for every refresh.
                            item.LongStraddle = this.colStraddle.Visible ? stgyMaster.StgyStraddle.LongDiff() : 0;
                            item.ShortStraddle = this.colStraddle.Visible ? stgyMaster.StgyStraddle.ShortDiff() : 0;
                            item.Long1StrikeStrangle = this.colFirstStrangle.Visible ? stgyMaster.Stgy1stkStrangle.LongDiff() : 0;
                            item.Short1StrikeStrangle = this.colFirstStrangle.Visible ? stgyMaster.Stgy1stkStrangle.ShortDiff() : 0;
                            item.Long2StrikeStrangle = this.colSecondStrangle.Visible ? stgyMaster.Stgy2stkStrangle.LongDiff() : 0;
                            item.Short2StrikeStrangle = this.colSecondStrangle.Visible ? stgyMaster.Stgy2stkStrangle.ShortDiff() : 0;
                            item.Long3StrikeStrangle = this.colThirdStrangle.Visible ? stgyMaster.Stgy3stkStrangle.LongDiff() : 0;
                            item.Short3StrikeStrangle = this.colThirdStrangle.Visible ? stgyMaster.Stgy3stkStrangle.ShortDiff() : 0;
                            item.Long1StrikeGuts = this.colFirstGuts.Visible ? stgyMaster.Stgy1stkGuts.LongDiff() : 0;
                            item.Short1StrikeGuts = this.colFirstGuts.Visible ? stgyMaster.Stgy1stkGuts.ShortDiff() : 0;
                            item.Long2StrikeGuts = this.colSecondGuts.Visible ? stgyMaster.Stgy2stkGuts.LongDiff() : 0;
                            item.Short2StrikeGuts = this.colSecondGuts.Visible ? stgyMaster.Stgy2stkGuts.ShortDiff() : 0;
                            item.Long3StrikeGuts = this.colThirdGuts.Visible ? stgyMaster.Stgy3stkGuts.LongDiff() : 0;
                            item.Short3StrikeGuts = this.colThirdGuts.Visible ? stgyMaster.Stgy3stkGuts.ShortDiff() : 0;
                            item.LongCall1strikeBF = this.colFirstCallButterfly.Visible ? stgyMaster.Stgy1stkCallButterfly.LongDiff() : 0;
                            item.ShortCall1strikeBF = this.colFirstCallButterfly.Visible ? stgyMaster.Stgy1stkCallButterfly.ShortDiff() : 0;
                            item.LongCall2strikeBF = this.colSecondCallButterfly.Visible ? stgyMaster.Stgy2stkCallButterfly.LongDiff() : 0;
                            item.ShortCall2strikeBF = this.colSecondCallButterfly.Visible ? stgyMaster.Stgy2stkCallButterfly.ShortDiff() : 0;
                            item.LongCall3strikeBF = this.colThirdCallButterfly.Visible ? stgyMaster.Stgy3stkCallButterfly.LongDiff() : 0;
                            item.ShortCall3strikeBF = this.colThirdCallButterfly.Visible ? stgyMaster.Stgy3stkCallButterfly.ShortDiff() : 0;
                            item.LongIron1strikeBF = this.colFirstIronButterfly.Visible ? stgyMaster.Stgy1stkIronButterfly.LongDiff() : 0;
                            item.ShortIron1strikeBF = this.colFirstIronButterfly.Visible ? stgyMaster.Stgy1stkIronButterfly.ShortDiff() : 0;
                            item.LongIron2strikeBF = this.colSecondIronButterfly.Visible ? stgyMaster.Stgy2stkIronButterfly.LongDiff() : 0;
                            item.ShortIron2strikeBF = this.colSecondIronButterfly.Visible ? stgyMaster.Stgy2stkIronButterfly.ShortDiff() : 0;
                            item.LongIron3strikeBF = this.colThirdIronButterfly.Visible ? stgyMaster.Stgy3stkIronButterfly.LongDiff() : 0;
                            item.ShortIron3strikeBF = this.colThirdIronButterfly.Visible ? stgyMaster.Stgy3stkIronButterfly.ShortDiff() : 0;
                            item.Longcall1strikeCondor = this.colFirstCallCondor.Visible ? stgyMaster.Stgy1stkCallCondor.LongDiff() : 0;
                            item.Shortcall1strikeCondor = this.colFirstCallCondor.Visible ? stgyMaster.Stgy1stkCallCondor.ShortDiff() : 0;
                            item.Longcall2strikeCondor = this.colSecondCallCondor.Visible ? stgyMaster.Stgy2stkCallCondor.LongDiff() : 0;
                            item.Shortcal12strikeCondor = this.colSecondCallCondor.Visible ? stgyMaster.Stgy2stkCallCondor.ShortDiff() : 0;
                            item.Longcall3strikeCondor = this.colThirdCallCondor.Visible ? stgyMaster.Stgy3stkCallCondor.LongDiff() : 0;
                            item.Shortcall3strikeCondor = this.colThirdCallCondor.Visible ? stgyMaster.Stgy3stkCallCondor.ShortDiff() : 0;
                            item.LongIron1strikeCondor = this.colFirstIronCondor.Visible ? stgyMaster.Stgy1stkIronCondor.LongDiff() : 0;
                            item.ShortIron1strikeCondor = this.colFirstIronCondor.Visible ? stgyMaster.Stgy1stkIronCondor.ShortDiff() : 0;
                            item.LongIron2strikeCondor = this.colSecondIronCondor.Visible ? stgyMaster.Stgy2stkIronCondor.LongDiff() : 0;
                            item.ShortIron2strikeCondor = this.colSecondIronCondor.Visible ? stgyMaster.Stgy2stkIronCondor.ShortDiff() : 0;
                            item.LongIron3strikeCondor = this.colThirdIronCondor.Visible ? stgyMaster.Stgy3stkIronCondor.LongDiff() : 0;
                            item.ShortIron3strikeCondor = this.colThirdIronCondor.Visible ? stgyMaster.Stgy3stkIronCondor.ShortDiff() : 0;
                            item.LongSyntheticCall = this.colSyntheticCall.Visible ? stgyMaster.StgySyntheticCall.LongDiff() : 0;
                            item.ShortSyntheticCall = this.colSyntheticCall.Visible ? stgyMaster.StgySyntheticCall.ShortDiff() : 0;
                            item.Long1strikeBullSpread = this.colFirstCallSpread.Visible ? stgyMaster.Stgy1stkCallSpread.LongDiff() : 0;
                            item.Short1strikeBullSpread = this.colFirstCallSpread.Visible ? stgyMaster.Stgy1stkCallSpread.ShortDiff() : 0;
                            item.Long2strikeBullSpread = this.colSecondCallSpread.Visible ? stgyMaster.Stgy2stkCallSpread.LongDiff() : 0;
                            item.Short2strikeBullSpread = this.colSecondCallSpread.Visible ? stgyMaster.Stgy2stkCallSpread.ShortDiff() : 0;
                            item.Long3strikeBullSpread = this.colThirdCallSpread.Visible ? stgyMaster.Stgy3stkCallSpread.LongDiff() : 0;
                            item.Short3strikeBullSpread = this.colThirdCallSpread.Visible ? stgyMaster.Stgy3stkCallSpread.ShortDiff() : 0;

                            // Plain call-side market data (open interest, turnover, last traded
                            // time) is copied without any visibility check.
                            item.CallOI = prices[callToken].OI;
                            item.CallVol = prices[callToken].TurnOver;
                            item.Calllasttradedtime = prices[callToken].LastTradedTime;
                            // A greek is written only when its column is visible and the greeks
                            // map has an entry for the call token. A token that is priced but has
                            // no greeks yet shows 0 rather than throwing.
                            item.CallTheta = this.colCallTheta.Visible && greeks.ContainsKey(callToken) ? greeks[callToken].theta : 0;
                            item.CallVega = this.colCallVega.Visible && greeks.ContainsKey(callToken) ? greeks[callToken].vega : 0;
                            item.CallGamma = this.colCallGamma.Visible && greeks.ContainsKey(callToken) ? greeks[callToken].gamma : 0;
                            item.CallDelta = this.colCallDelta.Visible && greeks.ContainsKey(callToken) ? greeks[callToken].delta : 0;
                            item.CallSellVolatility = this.colCallSellerVolatility.Visible && greeks.ContainsKey(callToken) ? greeks[callToken].sellervolatility : 0;
                            item.CallBuyVolatility = this.colCallBuyerVolatility.Visible && greeks.ContainsKey(callToken) ? greeks[callToken].buyervolatility : 0;
                            item.CallLtpVolatility = this.colCallImpliedVolatility.Visible && greeks.ContainsKey(callToken) ? greeks[callToken].volatility : 0;
                            // Call bid/ask prices and quantities, change and last traded price are
                            // copied straight from the price structure.
                            item.CallSellerPrice = prices[callToken].sellerprice;
                            item.CallSellerqty = prices[callToken].sellerqty;
                            item.CallBuyerPrice = prices[callToken].buyerprice;
                            item.CallBuyerQty = prices[callToken].buyerqty;
                            item.CallChange = prices[callToken].PriceChange;
                            item.CallLTP = prices[callToken].ltp;
                            // The outer check already established that the put token is in the
                            // price map, so each of these conditions is true and the put values
                            // are always the real prices here.
                            item.PutLTP = prices.ContainsKey(putToken) ? prices[putToken].ltp : 0;
                            item.PutChange = prices.ContainsKey(putToken) ? prices[putToken].PriceChange : 0;
                            item.PutBuyerQty = prices.ContainsKey(putToken) ? prices[putToken].buyerqty : 0;
                            item.PutBuyerPrice = prices.ContainsKey(putToken) ? prices[putToken].buyerprice : 0;
                            item.PutSellerqty = prices.ContainsKey(putToken) ? prices[putToken].sellerqty : 0;
                            item.PutSellerPrice = prices.ContainsKey(putToken) ? prices[putToken].sellerprice : 0;
                            // Put greeks follow the same rule as the call side: the column must be
                            // visible and the greeks map must hold the put token, otherwise 0.
                            item.PutLtpVolatility = this.colPutImpliedVolatility.Visible && greeks.ContainsKey(putToken) ? greeks[putToken].volatility : 0;
                            item.PutBuyVolatility = this.colPutBuyerVolatility.Visible && greeks.ContainsKey(putToken) ? greeks[putToken].buyervolatility : 0;
                            item.PutSellVolatility = this.colPutSellerVolatility.Visible && greeks.ContainsKey(putToken) ? greeks[putToken].sellervolatility : 0;
                            item.PutDelta = this.colPutDelta.Visible && greeks.ContainsKey(putToken) ? greeks[putToken].delta : 0;
                            item.PutGamma = this.colPutGamma.Visible && greeks.ContainsKey(putToken) ? greeks[putToken].gamma : 0;
                            item.PutVega = this.colPutVega.Visible && greeks.ContainsKey(putToken) ? greeks[putToken].vega : 0;
                            item.PutTheta = this.colPutTheta.Visible && greeks.ContainsKey(putToken) ? greeks[putToken].theta : 0;
                            // This lookup is unguarded but cannot fail, because the outer
                            // condition required the put token to be present.
                            item.Putlasttradedtime = prices[putToken].LastTradedTime;
                            item.PutVol = prices.ContainsKey(putToken) ? prices[putToken].TurnOver : 0;
                            item.PutOI = prices.ContainsKey(putToken) ? prices[putToken].OI : 0;

                            // Put-side strategies use the same visible-or-zero rule as the
                            // call-side strategies above, only assigned Short before Long. The
                            // order has no effect because each pair reads the same strategy
                            // object.
                            item.Short3strikeBearSpread = this.colThirdPutSpread.Visible ? stgyMaster.Stgy3stkPutSpread.ShortDiff() : 0;
                            item.Long3strikeBearSpread = this.colThirdPutSpread.Visible ? stgyMaster.Stgy3stkPutSpread.LongDiff() : 0;
                            item.Short2strikeBearSpread = this.colSecondPutSpread.Visible ? stgyMaster.Stgy2stkPutSpread.ShortDiff() : 0;
                            item.Long2strikeBearSpread = this.colSecondPutSpread.Visible ? stgyMaster.Stgy2stkPutSpread.LongDiff() : 0;
                            item.Short1strikeBearSpread = this.colFirstPutSpread.Visible ? stgyMaster.Stgy1stkPutSpread.ShortDiff() : 0;
                            item.Long1strikeBearSpread = this.colFirstPutSpread.Visible ? stgyMaster.Stgy1stkPutSpread.LongDiff() : 0;
                            item.ShortSyntheticPut = this.colSyntheticPut.Visible ? stgyMaster.StgySyntheticPut.ShortDiff() : 0;
                            item.LongSyntheticPut = this.colSyntheticPut.Visible ? stgyMaster.StgySyntheticPut.LongDiff() : 0;
                            item.Short3strikeCondor = this.colThirdPutCondor.Visible ? stgyMaster.Stgy3stkPutCondor.ShortDiff() : 0;
                            item.Long3strikeCondor = this.colThirdPutCondor.Visible ? stgyMaster.Stgy3stkPutCondor.LongDiff() : 0;
                            item.Short2strikeCondor = this.colSecondPutCondor.Visible ? stgyMaster.Stgy2stkPutCondor.ShortDiff() : 0;
                            item.Long2strikeCondor = this.colSecondPutCondor.Visible ? stgyMaster.Stgy2stkPutCondor.LongDiff() : 0;
                            item.Short1strikeCondor = this.colFirstPutCondor.Visible ? stgyMaster.Stgy1stkPutCondor.ShortDiff() : 0;
                            item.Long1strikeCondor = this.colFirstPutCondor.Visible ? stgyMaster.Stgy1stkPutCondor.LongDiff() : 0;
                            item.Short3strikeBF = this.colThirdPutButterfly.Visible ? stgyMaster.Stgy3stkPutButterfly.ShortDiff() : 0;
                            item.Long3strikeBF = this.colThirdPutButterfly.Visible ? stgyMaster.Stgy3stkPutButterfly.LongDiff() : 0;
                            item.Short2strikeBF = this.colSecondPutButterfly.Visible ? stgyMaster.Stgy2stkPutButterfly.ShortDiff() : 0;
                            item.Long2strikeBF = this.colSecondPutButterfly.Visible ? stgyMaster.Stgy2stkPutButterfly.LongDiff() : 0;
                            item.Short1strikeBF = this.colFirstPutButterfly.Visible ? stgyMaster.Stgy1stkPutButterfly.ShortDiff() : 0;
                            item.Long1strikeBF = this.colFirstPutButterfly.Visible ? stgyMaster.Stgy1stkPutButterfly.LongDiff() : 0;
                            item.ShortBox = this.colBox.Visible ? stgyMaster.StgyBox.ShortDiff() : 0;
                            item.LongBox = this.colBox.Visible ? stgyMaster.StgyBox.LongDiff() : 0;
                            // Conversion takes the LongDiff and Reversal takes the ShortDiff of
                            // the same StgyConvRevsal object, and both are gated by the one
                            // colConvRev column.
                            item.Conversion = this.colConvRev.Visible ? stgyMaster.StgyConvRevsal.LongDiff() : 0;
                            item.Reversal = this.colConvRev.Visible ? stgyMaster.StgyConvRevsal.ShortDiff() : 0;
                            item.LongStrip = this.colStrip.Visible ? stgyMaster.StgyStrip.LongDiff() : 0;
                            item.ShortStrip = this.colStrip.Visible ? stgyMaster.StgyStrip.ShortDiff() : 0;
                            item.LongStrap = this.colStrap.Visible ? stgyMaster.StgyStrap.LongDiff() : 0;
                            item.ShortStrap = this.colStrap.Visible ? stgyMaster.StgyStrap.ShortDiff() : 0;
                            // In the ratio spreads, the first, second and third columns correspond
                            // to the 1by2, 1by3 and 2by3 strategies, not to strike distances.
                            item.LongCallRatio1by2 = this.colFirstCallRatio.Visible ? stgyMaster.Stgy1by2CallRatioSpread.LongDiff() : 0;
                            item.ShortCallRatio1by2 = this.colFirstCallRatio.Visible ? stgyMaster.Stgy1by2CallRatioSpread.ShortDiff() : 0;
                            item.LongCallRatio1by3 = this.colSecondCallRatio.Visible ? stgyMaster.Stgy1by3CallRatioSpread.LongDiff() : 0;
                            item.ShortCallRatio1by3 = this.colSecondCallRatio.Visible ? stgyMaster.Stgy1by3CallRatioSpread.ShortDiff() : 0;
                            item.LongCallRatio2by3 = this.colThirdCallRatio.Visible ? stgyMaster.Stgy2by3CallRatioSpread.LongDiff() : 0;
                            item.ShortCallRatio2by3 = this.colThirdCallRatio.Visible ? stgyMaster.Stgy2by3CallRatioSpread.ShortDiff() : 0;
                            item.LongPutRatio1by2 = this.colFirstPutRatio.Visible ? stgyMaster.Stgy1by2PutRatioSpread.LongDiff() : 0;
                            item.ShortPutRatio1by2 = this.colFirstPutRatio.Visible ? stgyMaster.Stgy1by2PutRatioSpread.ShortDiff() : 0;
                            item.LongPutRatio1by3 = this.colSecondPutRatio.Visible ? stgyMaster.Stgy1by3PutRatioSpread.LongDiff() : 0;
                            item.ShortPutRatio1by3 = this.colSecondPutRatio.Visible ? stgyMaster.Stgy1by3PutRatioSpread.ShortDiff() : 0;
                            item.LongPutRatio2by3 = this.colThirdPutRatio.Visible ? stgyMaster.Stgy2by3PutRatioSpread.LongDiff() : 0;
                            item.ShortPutRatio2by3 = this.colThirdPutRatio.Visible ? stgyMaster.Stgy2by3PutRatioSpread.ShortDiff() : 0;
                            item.LongCallLadder = this.colCallLadder.Visible ? stgyMaster.StgyCallLadder.LongDiff() : 0;
                            item.ShortCallLadder = this.colCallLadder.Visible ? stgyMaster.StgyCallLadder.ShortDiff() : 0;
                            item.LongPutLadder = this.colPutLadder.Visible ? stgyMaster.StgyPutLadder.LongDiff() : 0;
                            item.ShortPutLadder = this.colPutLadder.Visible ? stgyMaster.StgyPutLadder.ShortDiff() : 0;

                            // Each ratio is put divided by call and is produced only when both
                            // sides are positive. For example, put OI 3000 and call OI 1500 give
                            // 2, and a zero on either side gives 0 instead of a division by zero.
                            item.PutCallRatioOI = prices[putToken].OI > 0 && prices[callToken].OI > 0 ? prices[putToken].OI / prices[callToken].OI : 0;
                            item.PutCallRatioVol = prices[putToken].TurnOver > 0 && prices[callToken].TurnOver > 0 ? prices[putToken].TurnOver / prices[callToken].TurnOver : 0;

                            // There are three nested checks, and any failure gives 0. The column
                            // must be visible, the holders map must contain the column's Tag
                            // converted to a string, and that holder's map must contain this
                            // call/put pair id. A column whose Tag names no holder therefore shows
                            // 0 instead of throwing.
                            item.Customcol1Longdiff = this.colFirstCustomStrategy.Visible ? holders.ContainsKey(Convert.ToString(this.colFirstCustomStrategy.Tag)) ? holders[Convert.ToString(this.colFirstCustomStrategy.Tag)].kcallputidvsCustomstgy.ContainsKey(callPutPairId) ? holders[Convert.ToString(this.colFirstCustomStrategy.Tag)].kcallputidvsCustomstgy[callPutPairId].longdiff : 0 : 0 : 0;
                            // This is the same three-step lookup as the line above, but it reads
                            // Shortdiff. It is repeated for the second and third custom columns,
                            // each keyed by its own Tag.
                            item.Customcol1Shortdiff = this.colFirstCustomStrategy.Visible ? holders.ContainsKey(Convert.ToString(this.colFirstCustomStrategy.Tag)) ? holders[Convert.ToString(this.colFirstCustomStrategy.Tag)].kcallputidvsCustomstgy.ContainsKey(callPutPairId) ? holders[Convert.ToString(this.colFirstCustomStrategy.Tag)].kcallputidvsCustomstgy[callPutPairId].Shortdiff : 0 : 0 : 0;
                            item.Customcol2Longdiff = this.colSecondCustomStrategy.Visible ? holders.ContainsKey(Convert.ToString(this.colSecondCustomStrategy.Tag)) ? holders[Convert.ToString(this.colSecondCustomStrategy.Tag)].kcallputidvsCustomstgy.ContainsKey(callPutPairId) ? holders[Convert.ToString(this.colSecondCustomStrategy.Tag)].kcallputidvsCustomstgy[callPutPairId].longdiff : 0 : 0 : 0;
                            item.Customcol2Shortdiff = this.colSecondCustomStrategy.Visible ? holders.ContainsKey(Convert.ToString(this.colSecondCustomStrategy.Tag)) ? holders[Convert.ToString(this.colSecondCustomStrategy.Tag)].kcallputidvsCustomstgy.ContainsKey(callPutPairId) ? holders[Convert.ToString(this.colSecondCustomStrategy.Tag)].kcallputidvsCustomstgy[callPutPairId].Shortdiff : 0 : 0 : 0;
                            item.Customcol3Longdiff = this.colThirdCustomStrategy.Visible ? holders.ContainsKey(Convert.ToString(this.colThirdCustomStrategy.Tag)) ? holders[Convert.ToString(this.colThirdCustomStrategy.Tag)].kcallputidvsCustomstgy.ContainsKey(callPutPairId) ? holders[Convert.ToString(this.colThirdCustomStrategy.Tag)].kcallputidvsCustomstgy[callPutPairId].longdiff : 0 : 0 : 0;
                            item.Customcol3Shortdiff = this.colThirdCustomStrategy.Visible ? holders.ContainsKey(Convert.ToString(this.colThirdCustomStrategy.Tag)) ? holders[Convert.ToString(this.colThirdCustomStrategy.Tag)].kcallputidvsCustomstgy.ContainsKey(callPutPairId) ? holders[Convert.ToString(this.colThirdCustomStrategy.Tag)].kcallputidvsCustomstgy[callPutPairId].Shortdiff : 0 : 0 : 0;

                            // The previous LTP and OI for both legs are copied without visibility
                            // checks. Both keys are guaranteed present by the outer price check.
                            item.PrevCallLTP = prices[callToken].prevltp;
                            item.PrevPutLTP = prices[putToken].prevltp;
                            item.PrevCallOI = prices[callToken].prevoi;
                            item.PrevPutOI = prices[putToken].prevoi;
                        }
                    }

                    // This runs whenever both legs have prices, even if no row or strategy master
                    // was found. Execution can only reach this line when isConnected is already
                    // true.
                    this.isConnected = true;
                }
            }
        }
    }
}
#pragma warning restore 1591
