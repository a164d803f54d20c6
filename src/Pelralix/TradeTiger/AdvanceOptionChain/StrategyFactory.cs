/*
 * Turns a Strategy value into a newly built IStrategy, choosing the concrete class and its leading
 * arguments by the case and passing token and objccommon through unchanged. Each call builds a
 * fresh object and keeps no state between calls, and the static method uses no instance members.
 * Several call and put cases pass identical arguments, so the object built is not told which side
 * was asked for. A value with no matching case gives back null.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{               
    public class StrategyFactory
    {
        /// <summary>
        /// The constructor does nothing; GetStgyObject is static, so callers need no instance of
        /// this class.
        /// </summary>
        public StrategyFactory()
        {            
        }

        /// <summary>
        /// Neither token nor objccommon is checked here; each is forwarded as given to whichever
        /// constructor the switch picks.
        /// </summary>
        public static IStrategy GetStgyObject(Strategy stgy, int token, CCOmmon objccommon)
        {            
            // Stays null when stgy matches no case, since the switch has no default branch.
            IStrategy strategyobj = null;
            switch (stgy)
            {
                // The first argument is the strike count, 1 to 3, taken from the One, Two or Three
                // in the case name; false marks the plain condor, as opposed to the iron form
                // further down.
                case Strategy.OneStrikeCallCondor:
                    strategyobj = new Condor(1, false, token, objccommon);
                    break;
                case Strategy.TwoStrikeCallCondor:
                    strategyobj = new Condor(2, false, token, objccommon);
                    break;
                case Strategy.ThreeStrikeCallCondor:
                    strategyobj = new Condor(3, false, token, objccommon);
                    break;
                // Put condors reuse the call condor's arguments exactly, so OneStrikePutCondor and
                // OneStrikeCallCondor both build Condor(1, false, ...).
                case Strategy.OneStrikePutCondor:
                    strategyobj = new Condor(1, false, token, objccommon);
                    break;
                case Strategy.TwoStrikePutCondor:
                    strategyobj = new Condor(2, false, token, objccommon);
                    break;
                case Strategy.ThreeStrikePutCondor:
                    strategyobj = new Condor(3, false, token, objccommon);
                    break;

                // Butterfly follows the same pattern as Condor: strike count first, then false for
                // the plain, non-iron form.
                case Strategy.OneStrikeCallButterfly:
                    strategyobj = new Butterfly(1, false, token, objccommon);
                    break;
                case Strategy.TwoStrikeCallButterfly:
                    strategyobj = new Butterfly(2, false, token, objccommon);
                    break;
                case Strategy.ThreeStrikeCallButterfly:
                    strategyobj = new Butterfly(3, false, token, objccommon);
                    break;
                // The put butterfly cases pass the same arguments as the call butterfly cases
                // above.
                case Strategy.OneStrikePutButterfly:
                    strategyobj = new Butterfly(1, false, token, objccommon);
                    break;
                case Strategy.TwoStrikePutButterfly:
                    strategyobj = new Butterfly(2, false, token, objccommon);
                    break;
                case Strategy.ThreeStrikePutButterfly:
                    strategyobj = new Butterfly(3, false, token, objccommon);
                    break;
                // Iron condor reuses Condor with the flag set to true.
                case Strategy.OneStrikeIronCondor:
                    strategyobj = new Condor(1, true, token, objccommon);
                    break;
                case Strategy.TwoStrikeIronCondor:
                    strategyobj = new Condor(2, true, token, objccommon);
                    break;
                case Strategy.ThreeStrikeIronCondor:
                    strategyobj = new Condor(3, true, token, objccommon);
                    break;
                // Iron butterfly reuses Butterfly with the flag set to true.
                case Strategy.OneStrikeIronButterfly:
                    strategyobj = new Butterfly(1, true, token, objccommon);
                    break;
                case Strategy.TwoStrikeIronButterfly:
                    strategyobj = new Butterfly(2, true, token, objccommon);
                    break;
                case Strategy.ThreeStrikeIronButterfly:
                    strategyobj = new Butterfly(3, true, token, objccommon);
                    break;

                // Guts takes only the strike count, with no iron flag.
                case Strategy.OneStrikeGuts:
                    strategyobj = new Guts(1, token, objccommon);
                    break;
                case Strategy.TwoStrikeGuts:
                    strategyobj = new Guts(2, token, objccommon);
                    break;
                case Strategy.ThreeStrikeGuts:
                    strategyobj = new Guts(3, token, objccommon);
                    break;
                // Straddle's first argument selects the variant: 0 here for the straddle, 1 for
                // strap and 2 for strip further down. Reordering these numbers changes which
                // variant is built.
                case Strategy.Straddle:
                    strategyobj = new Straddle(0, token, objccommon);
                    break;
                // Strangle takes the strike count 1 to 3 as its first argument, unlike Straddle
                // just above, whose first argument picks a variant.
                case Strategy.OneStrikeStrangle:
                    strategyobj = new Strangle(1, token, objccommon);
                    break;
                case Strategy.TwoStrikeStrangle:
                    strategyobj = new Strangle(2, token, objccommon);
                    break;
                case Strategy.ThreeStrikeStrangle:
                    strategyobj = new Strangle(3, token, objccommon);
                    break;
                // Box and Synthetic take no leading number, only the token and the common object.
                case Strategy.Box:
                    strategyobj = new BOX(token, objccommon);
                    break;
                case Strategy.SyntheticCall:
                    strategyobj = new Synthetic(token, objccommon);
                    break;
                // SyntheticPut builds the same Synthetic(token, objccommon) as SyntheticCall.
                case Strategy.SyntheticPut:
                    strategyobj = new Synthetic(token, objccommon);
                    break;
                // Spread receives only the strike count, with no separate argument for
                // call or put.
                case Strategy.OneStrikeCallSpread:                    
                    strategyobj = new Spread(1, token, objccommon);                   
                    break;
                case Strategy.TwoStrikeCallSpread:
                    strategyobj = new Spread(2, token, objccommon);
                    break;
                case Strategy.ThreeStrikeCallSpread:
                    strategyobj = new Spread(3, token, objccommon);
                    break;
                case Strategy.OneStrikePutSpread:
                    strategyobj = new Spread(1, token, objccommon);
                    break;
                case Strategy.TwoStrikePutSpread:
                    strategyobj = new Spread(2, token, objccommon);
                    break;
                case Strategy.ThreeStrikePutSpread:
                    strategyobj = new Spread(3, token, objccommon);
                    break;                
                // RatioSpread's first argument follows the order 1by2, 1by3, 2by3 rather than any
                // figure in the ratio name: CallSpread1by3 passes 2 and CallSpread2by3 passes 3.
                case Strategy.CallSpread1by2:
                    strategyobj = new RatioSpread(1, token, objccommon);
                    break;
                case Strategy.CallSpread1by3:
                    strategyobj = new RatioSpread(2, token, objccommon);
                    break;
                case Strategy.CallSpread2by3:
                    strategyobj = new RatioSpread(3, token, objccommon);
                    break;        
                // Put ratio spreads use the same numbers 1, 2 and 3 as the call ratio spreads, so
                // PutSpread1by2 and CallSpread1by2 build the same RatioSpread(1, ...).
                case Strategy.PutSpread1by2:
                    strategyobj = new RatioSpread(1, token, objccommon);
                    break;
                case Strategy.PutSpread1by3:
                    strategyobj = new RatioSpread(2, token, objccommon);
                    break;
                case Strategy.PutSpread2by3:
                    strategyobj = new RatioSpread(3, token, objccommon);
                    break;
                case Strategy.strap:
                    strategyobj = new Straddle(1, token, objccommon);
                    break;
                case Strategy.strip:
                    strategyobj = new Straddle(2, token, objccommon);
                    break;
                // Both ladder kinds build Ladder from the token and the common object alone.
                case Strategy.CallLadder:
                    strategyobj = new Ladder(token, objccommon);
                    break;
                case Strategy.PutLadder:
                    strategyobj = new Ladder(token, objccommon);
                    break;
                // ConvReversal, like Box, is built from the token and the common object alone.
                case Strategy.ConversionReversal:
                    strategyobj = new ConvReversal(token, objccommon);
                    break;

            }
            // A null return means stgy had no case above, so callers need to handle null before
            // using the result.
            return strategyobj;
        }       
    }
}
