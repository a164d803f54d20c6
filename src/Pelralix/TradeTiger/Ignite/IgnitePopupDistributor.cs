using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Keeps one Ignite call popup a module, shows it on the call asked for, keeps the prices of
    /// its calls current and hands its chart and settings requests on to the client.
    /// </summary>
    public class IgnitePopupDistributor
    {
        private readonly Dictionary<eAccessModule, IgniteCallPopup> popups = new Dictionary<eAccessModule, IgniteCallPopup>();

        public event OnIgniteShowChart OnIgniteShowChart;

        public event OpenIgniteUserSettings OpenIgniteSettings;

        private IgniteCallPopup GetPopup(eAccessModule pType)
        {
            IgniteCallPopup popup;
            if (!popups.TryGetValue(pType, out popup))
            {
                popup = new IgniteCallPopup(pType);
                popup.OnIgniteShowChart += (call, module) => OnIgniteShowChart?.Invoke(call, module);
                popup.OnOpenIgniteUserSettingsArgs += () => OpenIgniteSettings?.Invoke();
                popups[pType] = popup;
            }
            return popup;
        }

        /// <summary>Shows the module's popup when it holds the call (by id, or by scrip and exchange when the id is 0).</summary>
        public void ShowIgniteCallPopup(string exchange, string scripName, eAccessModule pType, int igniteCallId)
        {
            IgniteCallPopup popup = GetPopup(pType);
            if (popup.MovetoParticularItem(exchange, scripName, igniteCallId))
                popup.ShowPopUp();
        }

        /// <summary>Moves every open popup onto the updated call.</summary>
        public void UpdateIgniteRecord(string exchange, string scripName, int igniteCallId)
        {
            foreach (IgniteCallPopup popup in popups.Values)
                popup.MovetoParticularItem(exchange, scripName, igniteCallId);
        }

        /// <summary>Sets the price of the popup calls of the scrip.</summary>
        public void UpdateFeed(int tradingSymbol, double ltp)
        {
            foreach (IgniteCallPopup popup in popups.Values)
                foreach (IgniteCall call in popup.IgnitePopupCalls.SourceCollection.OfType<IgniteCall>().Where(c => c.ScripCode == tradingSymbol))
                    call.CMP = (float)ltp;
        }
    }
}
