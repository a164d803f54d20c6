using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>Opens the web pages of a tool report (MainWindow.ToolsPatternFinder_Click).</summary>
    public static class CommonWebBrowser
    {
        /// <summary>Opens each link of the tool report under its title, through the program's browser opener.</summary>
        public static void InitiateOpenToolReport(Window owner, List<string> links, string title, string option)
        {
            foreach (string link in links)
                WebLinks.OpenBrowserWindow(owner, link, title, option);
        }
    }
}
