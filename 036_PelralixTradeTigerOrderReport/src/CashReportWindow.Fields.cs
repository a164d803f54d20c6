using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Fields of CashReportWindow that its pieces read under their obfuscated names and that no piece
    /// declares; each has the type its uses give.
    /// </summary>
    public partial class CashReportWindow
    {
        // The menu item being built: .2 and .3 make each cell-menu entry in it before adding it.
        BarButtonItem mm;
        // The second net-position cell-menu item (.3): given the same label as mm.
        BarButtonItem nr;
        // The two-step handshake of the sort events (.17): set while a sort is being copied between grids.
        bool mv;
        bool mw;
        // Set while a layout restore is under way: the window is enabled again, and sorts copied, only when it is clear (.16, .17).
        bool mx;
        // Expand and collapse flags of the order groups (.12).
        bool nj;
        bool nk;
        // Scroll events still to be skipped after a grid repaint (.17).
        int nl;
        // The configured workspace key under which the layout is restored (.14, .16).
        string mo;
        // The view focused when a column header is clicked (.19 gvOrders_ColumnHeaderClick); EndSorting focuses its first row.
        TableView ms;
        // Set when the report's column layout is to be saved: SaveColumnCustmization (kind d in CashReportWindow.CashPieces.19.Other) saves it and clears the flag.
        public bool IsColumnRefreshRequired { get; set; }
    }
}
