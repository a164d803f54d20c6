using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's home handlers (MainWindow.8.xaml.cs: exit, languages, MF watch) read that no piece declares,
    /// written from their calls.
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
        /// The language menu items' choice (Lang_EN, Lang_HI, Lang_TA ...). No file holds a language table or a switch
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
    }
}
