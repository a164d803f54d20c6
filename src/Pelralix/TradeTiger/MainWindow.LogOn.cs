using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's home handlers (MainWindow.ExitBtn_Click, the language items, HomeMarketWatch_Click) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Brings the given document of the main dock site to the front (ExitBtn_Click passes null before the log-out,
        /// which leaves the dock site as it is).
        /// </summary>
        private void SetActiveLayoutDocument(ToolWindow document)
        {
            if (document != null)
                document.Activate();
        }

        /// <summary>
        /// The language menu items' choice (Lang_EN, Lang_HI, Lang_TA ...). The program has no language table or switch
        /// of the screens' texts (WpfChart.TradeTigerLanguage hands a text on in its own words), so the choice is
        /// logged and the texts stay as they are.
        /// </summary>
        private void OnLanguageChanged(string languageKey)
        {
            WriteLog.WriteLogEntry("Changed Language " + languageKey);
        }

        /// <summary>
        /// Hides the layout's anchor panels before a new MF watch window opens. The main window's dock site (MainWindow.xaml)
        /// holds no anchor panel, so there is nothing to hide.
        /// </summary>
        private static void HideLayoutAnchors(MainWindow window)
        {
        }

        /// <summary>
        /// A click on a scheme row of an MF watch (the right button; CreateBlankMFMarketWatchWindow calls it once for a
        /// new watch as if it were clicked): that watch becomes the one last focused, and the MF watch menus follow
        /// whether it holds schemes, as its add and remove handlers set them.
        /// </summary>
        private void tradeTigerMFMarketWatch_GotFocusonScrip(object sender, MFMarketDepthEventArgs e, MouseButtonEventArgs mouseEventArgs)
        {
            MFMarketWatchControl watch = sender as MFMarketWatchControl;
            if (watch != null)
            {
                Constants.LastFocusedMFMarketWatch = watch.Key;
                EnableDisableMFMktWatchMenus(watch.gridControl1.VisibleRowCount > 0);
            }
        }

        /// <summary>
        /// A left click or double click on an MF watch's row (the watch's CallMkData): the watch is focused as by a
        /// click on a scheme row.
        /// </summary>
        private void tradeTigerMFMarketWatch_GotFocusonMFWatch(object sender, MFMarketDepthEventArgs e, MouseButtonEventArgs mouseEventArgs)
        {
            tradeTigerMFMarketWatch_GotFocusonScrip(sender, e, mouseEventArgs);
        }

        /// <summary>
        /// The key under which an MF watch's scheme stands in the MF feed's ScripInMarketWatch map: its scrip code
        /// (the MF add-scrip window's MFCode, the code the watch's rows carry).
        /// </summary>
        private static string GetMarketWatchItem(MarketWatchItem item)
        {
            return item.ScripCode;
        }
    }
}
