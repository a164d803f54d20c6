using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// A node click of a research watch (TodaysCalls, StrategyWatch, CommWatch): the clicked element's DataContext is
        /// the research call it shows, which is opened as the watches' OnUpdateCall opens it.
        /// </summary>
        private void OnResearchNodeClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            AdvancedResearchCall researchCall = element != null ? element.DataContext as AdvancedResearchCall : null;
            if (researchCall != null)
            {
                this.OnResearchNodeClick(researchCall);
            }
        }

        /// <summary>
        /// A research watch's OnUpdateCall: opens the call in the research call screen of the dock site. A locked
        /// terminal asks for the unlock first and tries again only if the unlock succeeded.
        /// </summary>
        private void OnResearchNodeClick(AdvancedResearchCall researchCall)
        {
            this.OnResearchCloseCall(researchCall, new List<string>());
        }

        /// <summary>
        /// A research watch's OnCloseCall: opens the call, with the unique IDs of its research entries, in the research
        /// call screen of the dock site. A locked terminal asks for the unlock first (as ToolsGenerateCalls_Click does) and
        /// tries again only if the unlock succeeded.
        /// </summary>
        private void OnResearchCloseCall(AdvancedResearchCall researchCall, List<string> lstResUnqID)
        {
            if (Constants.IsTerminalLocked)
            {
                this.UnlockProcess(Constants.MessageToUnlockPin);
                if (MainWindow.Reference.IsUnlockSucces)
                {
                    this.OnResearchCloseCall(researchCall, lstResUnqID);
                }
                return;
            }
            MainWindow.Reference.OpenResearchCallWindow(researchCall, lstResUnqID);
        }
    }
}
