using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>The main window's docked web pages that the cash report openers show.</summary>
    internal static partial class HelperMethods
    {
        /// <summary>Whether a document window of that key is open.</summary>
        internal static bool CheckAndOpenHomePage(ToolWindowCollection documentWindows, string key)
        {
            return documentWindows.IsToolWindowOpen(key);
        }

        /// <summary>Brings the open document window of that key to the front (activate); returns whether one is open.</summary>
        internal static bool ActivateLayoutDocument(MainWindow window, string key, bool activate)
        {
            ToolWindow document = window.dockSiteMain.DocumentWindows.FirstOrDefault(w => w.Key == key);
            if (document != null && activate)
                document.Activate();
            return document != null;
        }

        /// <summary>The options of a page opened with no settings of its own.</summary>
        internal static BrowserOptions GetDefaultBrowserOptions()
        {
            return new BrowserOptions();
        }

        /// <summary>Opens the options' page under its layout title, as the web links open theirs.</summary>
        internal static void ShowBrowserWindow(Window owner, string option, BrowserOptions options, object host, bool isPopup)
        {
            WebLinks.OpenLinkInNewWindow(owner, options.Url, options.LayoutTitle, option);
        }

        /// <summary>Opens the Digio e-sign page (WebLinks.DigioEsign) for the DP to pledge.</summary>
        internal static void OpenDigioEsign(Window owner)
        {
            WebLinks.OpenLinkInNewWindow(owner, WebLinks.DigioEsign, "Digio e-sign", WebLinks.OpenSecure);
        }
    }
}
