using System;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Members that the main window's CreateBlankMarketWatchWindow sets or hooks on a new watch.
    /// </summary>
    public partial class MarketWatchControl
    {
        /// <summary>True while the main window sets the new watch up, false once it is registered.</summary>
        public bool editorVisibility;

        /// <summary>Export to Excel of the watch's graph heads, asked for by the watch.</summary>
        public event Action OnExportToExcelGraphHeadReqt;

        /// <summary>
        /// Binds the watch's commands: Copy and Paste (Ctrl+C, Ctrl+V) copy its selected scrips and add the scrips last
        /// copied, as its menu's Copy and Paste do (its Delete key is handled by its key handler).
        /// </summary>
        public void BindCommands()
        {
            CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Copy, (sender, e) => CopyScrips()));
            CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, (sender, e) => PasteScripList()));
        }
    }
}
