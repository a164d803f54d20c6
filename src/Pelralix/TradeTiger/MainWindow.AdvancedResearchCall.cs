using System.Collections.Generic;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the research call screen (CloseResearchCall) in the dock site, keyed and titled
        /// APP_ADV_RESEARCHCALL_TITLE as the main window's other research call opener titles it, and loads the call with the unique
        /// IDs of its research entries into it.
        /// </summary>
        internal void OpenResearchCallWindow(AdvancedResearchCall researchCall, List<string> lstResUnqID)
        {
            string key = Constants.APP_ADV_RESEARCHCALL_TITLE;
            OpenKeyToolWindow(key, () => new CloseResearchCall());
            ToolWindow toolWindow = dockSiteMain.ToolWindows[key];
            CloseResearchCall closeResearchCall = toolWindow != null ? toolWindow.Content as CloseResearchCall : null;
            if (closeResearchCall != null)
            {
                closeResearchCall.InitilizeCloseCallWindow(researchCall, lstResUnqID);
            }
        }
    }
}
