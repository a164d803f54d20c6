using System.ComponentModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class DOCFView
    {
        /// <summary>
        /// The setting of the tab being edited; the condition builder reads it.
        /// </summary>
        internal DOCFSetting _cSetting;

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
