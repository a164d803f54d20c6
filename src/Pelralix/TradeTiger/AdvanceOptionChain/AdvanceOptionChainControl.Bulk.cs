using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class AdvanceOptionChainControl
    {
        /// <summary>The call/put pairs added to the chain, in the order they came.</summary>
        public List<dualScrip> AddedScrips { get; } = new List<dualScrip>();

        /// <summary>
        /// Adds the call/put pairs to the chain; a pair whose call token is already in it is not
        /// added again.
        /// </summary>
        public void AddScript(List<dualScrip> dualScrips)
        {
            if (dualScrips == null)
            {
                return;
            }
            foreach (dualScrip pair in dualScrips)
            {
                if (!AddedScrips.Exists(p => p.scripCode1 == pair.scripCode1))
                {
                    AddedScrips.Add(pair);
                }
            }
        }
    }
}
