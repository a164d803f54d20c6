using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>The web terminal's screens (MainWindow.ToolsRsrchWatch_Click).</summary>
    public static class WebTerminalActivity
    {
        /// <summary>Opens the research page of the logged-in client (WebLinks.LinkResearchAfterLogin), titled by the research type.</summary>
        public static void OpenResearchScreen(Window owner, Constants.ResearchType researchType)
        {
            WebLinks.OpenBrowserWindow(owner, WebLinks.LinkResearchAfterLogin, researchType.ToString(), WebLinks.OpenSecure);
        }
    }
}
