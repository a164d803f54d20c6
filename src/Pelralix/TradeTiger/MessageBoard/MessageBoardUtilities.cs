using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.MessageBoard
{
    /// <summary>
    /// Dispatcher-safe setters the research banner uses on its browser host from any thread.
    /// </summary>
    public static class Utilities
    {
        public static void SetVisibility(UIElement element, Visibility visibility)
        {
            if (element == null) return;
            if (element.Dispatcher.CheckAccess()) element.Visibility = visibility;
            else element.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => element.Visibility = visibility));
        }

        public static void SetWebBrowserSource(WebBrowser browser, Uri source)
        {
            if (browser == null || source == null) return;
            if (browser.Dispatcher.CheckAccess()) browser.Source = source;
            else browser.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => browser.Source = source));
        }

        /// <summary>The link as an absolute address, or null where it is none.</summary>
        public static Uri GetUri(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri) ? uri : null;
        }
    }

    /// <summary>Keeps a browser from raising script error dialogs.</summary>
    public static class ScriptErrorHelper
    {
        public static void DisableScriptErrors(WebBrowser browser)
        {
            ResearchMessageControl.HideScriptErrors(browser, true);
        }
    }
}
