using System;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Members that the main window's CreateBlankMarketWatchWindow sets or hooks on a new watch and that no piece
    /// declares, written from that call.
    /// </summary>
    public partial class MarketWatchControl
    {
        /// <summary>True while the main window sets the new watch up, false once it is registered.</summary>
        public bool editorVisibility;

        /// <summary>Export to Excel of the watch's graph heads, asked for by the watch.</summary>
        public event Action OnExportToExcelGraphHeadReqt;

        /// <summary>Binds the watch's commands: its grid and menus are bound by its XAML handlers, so nothing more is bound.</summary>
        public void BindCommands()
        {
        }
    }
}
