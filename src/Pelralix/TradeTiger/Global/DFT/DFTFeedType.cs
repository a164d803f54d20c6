/*
 * Short-backed enum separating Feed (0) from Index (1) values.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    public enum DFTFeedType : short
    {
        Feed = 0,
        Index = 1
    }
}
