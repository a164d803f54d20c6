using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class TopBarControlNew
    {
        /// <summary>
        /// The window that holds the bar, for its callers (btnAlwaysOnTop_Click, btnReset_Click,
        /// btnEdit_Click): the bar is a window of its own (TopBarWindow), so it is the bar itself.
        /// </summary>
        internal Window GetDefferedParentWindow()
        {
            return this;
        }
    }

    /// <summary>
    /// The feed requests of the bar's indices, as TopBarControlNew.btnReset_Click makes them ("Unsubscribe, write the XML,
    /// then subscribe again").
    /// </summary>
    internal static class GenericOperations
    {
        /// <summary>
        /// Subscribes (isSubscribe true) or unsubscribes (false) the live feed of each index through the bar's handler
        /// (CHandler.GetLiveData, for the TopBar module); the owner and the last flag are not read.
        /// </summary>
        internal static void CreateScripInBackGround(Window owner, IEnumerable<IIndices> indices, bool isSubscribe, bool isIndices)
        {
            foreach (IIndices index in indices)
                CHandler.Instance.GetLiveData(index, isSubscribe);
        }
    }

    /// <summary>
    /// The bar's indices setting, opened by TopBarControlNew.btnEdit_Click ("Edit Indices"): the bar's settings window
    /// (TopBarSettingWnd) shown as a dialog owned by the given window, as TradeTigerClient's EditTopBar shows it.
    /// </summary>
    internal class IndicesSetting
    {
        internal IndicesSetting(Window owner)
        {
            TopBarSettingWnd settingWindow = new TopBarSettingWnd();
            settingWindow.Owner = owner;
            settingWindow.ShowDialog();
        }
    }
}
