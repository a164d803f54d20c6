/*
 * Declares a fixed set of named option strategy kinds and a contract that strategy implementations
 * fulfil. The contract has two parameterless methods that return doubles and two read-only
 * properties that return string lists. Nothing here ties an enum value to an implementation.
 */
using System.Collections.Generic;
using Pelralix.PridaNia.Global;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Members take implicit integer values from 0 in declaration order, so inserting or reordering
    /// one renumbers every later member and shifts any stored or compared integer value.
    /// </summary>
    public enum Strategy
    {
        OneStrikeCallCondor,
        TwoStrikeCallCondor,
        ThreeStrikeCallCondor,
        OneStrikePutCondor,
        TwoStrikePutCondor,
        ThreeStrikePutCondor,
        OneStrikeCallButterfly,
        TwoStrikeCallButterfly,
        ThreeStrikeCallButterfly,
        OneStrikePutButterfly,
        TwoStrikePutButterfly,
        ThreeStrikePutButterfly,
        OneStrikeIronCondor,
        TwoStrikeIronCondor,
        ThreeStrikeIronCondor,
        OneStrikeIronButterfly,
        TwoStrikeIronButterfly,
        ThreeStrikeIronButterfly,
        OneStrikeGuts,
        TwoStrikeGuts,
        ThreeStrikeGuts,
        Straddle,
        OneStrikeStrangle,
        TwoStrikeStrangle,
        ThreeStrikeStrangle,
        Box,
        SyntheticCall,
        SyntheticPut,
        OneStrikeCallSpread,
        TwoStrikeCallSpread,
        ThreeStrikeCallSpread,
        OneStrikePutSpread,
        TwoStrikePutSpread,
        ThreeStrikePutSpread,
        CallSpread1by2,
        CallSpread1by3,
        CallSpread2by3,
        PutSpread1by2,
        PutSpread1by3,
        PutSpread2by3,
        /// <summary>
        /// These two members are lowercase, so references must use that exact casing.
        /// </summary>
        strap,
        strip,
        CallLadder,
        PutLadder,
        ConversionReversal,
    }

    /// <summary>
    /// Each strategy gives long and short price differences and the leg text of each side.
    /// </summary>
    public interface IStrategy
    {
        double LongDiff();
        double ShortDiff();

        /// <summary>
        /// The property has only a getter, but it returns a mutable List, so a caller can still
        /// change the contents unless the implementation hands out a copy.
        /// </summary>
        List<string> StrategyTT { get; }
        List<string> StrategyLTT { get; }
    }
}
