using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    // SmartSearchRegion's IsVisible: nothing calls, names or binds it.
    public abstract partial class SmartSearchRegion : INotifyPropertyChanged
    {
        public Visibility IsVisible
        {
            get
            {
                // The trade header gets its own rule because its visibility also depends on
                // terminal lock state, not just module state.
                if (Header == LanguageConstants.TradeModuleHeader)
                {
                    // With the terminal locked and an order search module holding a DPSR,
                    // NETPOSITION, ORDERBOOK or REPORTS entry, this test is false and the region
                    // stays visible even when IsHide is set or no module is enabled.
                    if (!Modules.Any(module => (module as OrderSearchModule) != null && (module as OrderSearchModule).Modules.Any(m => m.ModuleId == SS_Modules.DPSR || m.ModuleId == SS_Modules.NETPOSITION || m.ModuleId == SS_Modules.ORDERBOOK || m.ModuleId == SS_Modules.REPORTS)) || !Constants.IsTerminalLocked)
                    {
                        // Otherwise the region is visible only while it is not hidden and at least
                        // one module is either of the Order type or enabled.
                        if (!Modules.Any(module => module.Type == SmartModuleType.Order || module.IsEnabled) || IsHide)
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    return Visibility.Visible;
                }
                // Every other header uses only module state and IsHide. An empty module list
                // always collapses the region.
                if (!Modules.Any(module => module.Type == SmartModuleType.Order || module.IsEnabled) || IsHide)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
    }
}
