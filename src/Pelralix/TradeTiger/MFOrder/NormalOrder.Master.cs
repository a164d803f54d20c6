using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MFOrder
{
    /// <summary>
    /// What the MF exchange's handlers (FeedServerExchanges: the scheme master completed, a scheme's tick) hand the
    /// order screen.
    /// </summary>
    public partial class NormalOrder
    {
        /// <summary>The MF scheme master, by scheme code, the screen's schemes are chosen from.</summary>
        public Dictionary<string, MFMaster> MasterScrips { get; private set; }

        /// <summary>The last tick of a scheme the feed gave the screen.</summary>
        public MFTick LastTick { get; private set; }

        /// <summary>Takes the MF scheme master.</summary>
        public void SetMasterScrip(Dictionary<string, MFMaster> masterScrips)
        {
            MasterScrips = masterScrips;
        }

        /// <summary>Takes a scheme's tick.</summary>
        public void UpdateTicker(MFTick tick)
        {
            LastTick = tick;
        }
    }
}
