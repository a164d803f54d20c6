using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal partial class AlphaDeliveryPicksModule
    {
        /// <summary>
        /// Whether the current input names the research or delivery picks module (the search that
        /// UpdateResult sends to GetResearchData with IsGettingEMail true): the module then shows
        /// even before any pick comes back.
        /// </summary>
        private bool IsGettingEMail
        {
            get
            {
                return this.InputData != null && this.InputData.Modules.Any(mods => mods.ModuleName == SS_Modules.RESEARCH || mods.ModuleName == SS_Modules.ALPHADELIVERYPICKS);
            }
        }
    }
}
