using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// What UpdateCloseResearchCall's submit reads of the call it closes.
    /// </summary>
    public partial class AdvancedResearchCall
    {
        /// <summary>The ID the user entered when closing or updating the call.</summary>
        public string CallClosedBy { get; set; }

        /// <summary>
        /// Ends the call's update and gives the scrip codes of its legs, which the submit hands on through its
        /// OnResearchCall event; isHDPresent (every leg exits) does not change the list.
        /// </summary>
        public List<string> ExitCall(bool isHDPresent)
        {
            return ResearchDataList == null ? null : ResearchDataList.Select(leg => leg.ScripCode).ToList();
        }
    }
}
