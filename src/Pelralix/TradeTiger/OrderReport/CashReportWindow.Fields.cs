using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Fields of CashReportWindow that its methods read under their obfuscated names.
    /// </summary>
    public partial class CashReportWindow
    {
        // The menu item being built: OrderReportColumnChooserOption and the Load...Menu methods make each cell-menu entry in it before adding it.
        BarButtonItem mm;
        // The second net-position cell-menu item (LoadNetPositionReportGridCotextMenuSP): given the same label as mm.
        BarButtonItem nr;
        // The two-step handshake of the sort events (View_SortOrderColumnsChanged): set while a sort is being copied between grids.
        bool mv;
        bool mw;
        // Set while a layout restore is under way: the window is enabled again, and sorts copied, only when it is clear (the column-change handlers).
        bool mx;
        // Expand and collapse flags of the order groups (ExpandCollapseAllRow, gridOrderReport_MasterRowExpanded/Collapsed).
        bool nj;
        bool nk;
        // Scroll events still to be skipped after a grid repaint (gvOthers_ScrollChanged).
        int nl;
        // The configured workspace key under which the layout is restored (LoadColumnSnapShotLayout; DateTimeChanged filters by it).
        string mo;
        // The view focused when a column header is clicked (gvOrders_ColumnHeaderClick); EndSorting focuses its first row.
        TableView ms;
        // Set when the report's column layout is to be saved: SaveColumnCustmization (not compiled) saves it and clears the flag.
        public bool IsColumnRefreshRequired { get; set; }
    }
}
