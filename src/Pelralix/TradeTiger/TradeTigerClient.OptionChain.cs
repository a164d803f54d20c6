using System.Collections.Generic;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.OptionChain;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>The tool window whose option chain shows the scrip (its key or selected scrip code); null when none.</summary>
        private ToolWindow FindToolWindow(IEnumerable<ToolWindow> windows, string scripCode)
        {
            foreach (ToolWindow window in windows)
            {
                OptionChainControl optionChain = window.Content as OptionChainControl;
                if (optionChain != null && (optionChain.Key == scripCode || optionChain.selectedScripCode == scripCode))
                    return window;
            }
            return null;
        }
    }
}
