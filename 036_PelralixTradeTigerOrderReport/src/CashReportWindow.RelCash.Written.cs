using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        /// <summary>
        /// The address the window's link opens (Hyperlink_Click hands it to LaunchWeb as the page and
        /// its title).
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// Raised by Hyperlink_Click to open LinkUrl in the browser (address, browser option, title,
        /// module). Optional: with nothing attached, the link does nothing.
        /// </summary>
        public event Action<string, Constants.BrowserOption, string, string> LaunchWeb;

        /// <summary>
        /// Redraws a grid beside the one that scrolled (gvOthers_ScrollChanged), so its rows are
        /// painted again at the new position.
        /// </summary>
        private void GridRePaint(GridControl grid)
        {
            if (grid != null)
            {
                grid.InvalidateVisual();
            }
        }
    }
}
