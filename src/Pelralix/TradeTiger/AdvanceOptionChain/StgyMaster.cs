/*
 * Holds a call token, a put token, an id and one IStrategy slot per strategy kind, with no
 * behaviour of its own. The 45 IStrategy slots line up one-to-one with the 45 Strategy cases that
 * StrategyFactory.GetStgyObject handles, for example StgyStrap with Strategy.strap and
 * StgySyntheticPut with Strategy.SyntheticPut. Every field is public and starts at zero or null,
 * and nothing in this class assigns them.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Windows;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class StgyMaster
    {
        /// <summary>
        /// The tokens and the id all default to 0, so a zero here cannot be told apart from a value
        /// that was never assigned.
        /// </summary>
        public int calltoken = 0;
        public int puttoken = 0;
        public int id = 0;
        /// <summary>
        /// Each strategy slot stays null until code outside this class stores an object in it, so
        /// readers must check for null before calling through any slot.
        /// </summary>
        public IStrategy StgyStraddle = null;
        public IStrategy StgyStrip = null;
        public IStrategy StgyStrap = null;
        public IStrategy Stgy1stkStrangle = null;
        public IStrategy Stgy2stkStrangle = null;
        public IStrategy Stgy3stkStrangle = null;
        public IStrategy Stgy1stkGuts = null;
        public IStrategy Stgy2stkGuts = null;
        public IStrategy Stgy3stkGuts = null;
        public IStrategy Stgy1stkIronButterfly = null;
        public IStrategy Stgy2stkIronButterfly = null;
        public IStrategy Stgy3stkIronButterfly = null;
        public IStrategy Stgy1stkIronCondor = null;
        public IStrategy Stgy2stkIronCondor = null;
        public IStrategy Stgy3stkIronCondor = null;
        public IStrategy StgyConvRevsal = null;
        public IStrategy StgyBox = null;
        public IStrategy Stgy1stkCallButterfly = null;
        public IStrategy Stgy2stkCallButterfly = null;
        public IStrategy Stgy3stkCallButterfly = null;
        public IStrategy Stgy1stkCallCondor = null;
        public IStrategy Stgy2stkCallCondor = null;
        public IStrategy Stgy3stkCallCondor = null;
        public IStrategy StgyCallLadder = null;
        public IStrategy Stgy1stkCallSpread = null;
        public IStrategy Stgy2stkCallSpread = null;
        public IStrategy Stgy3stkCallSpread = null;
        public IStrategy Stgy1by2CallRatioSpread = null;
        public IStrategy Stgy1by3CallRatioSpread = null;
        public IStrategy Stgy2by3CallRatioSpread = null;
        public IStrategy StgySyntheticCall = null;
        public IStrategy Stgy1stkPutButterfly = null;
        public IStrategy Stgy2stkPutButterfly = null;
        public IStrategy Stgy3stkPutButterfly = null;
        public IStrategy Stgy1stkPutCondor = null;
        public IStrategy Stgy2stkPutCondor = null;
        public IStrategy Stgy3stkPutCondor = null;
        public IStrategy StgyPutLadder = null;
        public IStrategy Stgy1stkPutSpread = null;
        public IStrategy Stgy2stkPutSpread = null;
        public IStrategy Stgy3stkPutSpread = null;
        public IStrategy Stgy1by2PutRatioSpread = null;
        public IStrategy Stgy1by3PutRatioSpread = null;
        public IStrategy Stgy2by3PutRatioSpread = null;
        public IStrategy StgySyntheticPut = null;
    }
}
