namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Fields of FNOReportWindow that its methods read under their obfuscated names.
    /// </summary>
    public partial class FNOReportWindow
    {
        // The customer the report is filtered to; an empty one keeps the model's own (Initialize, LoadReportComboEvents).
        string ix;
        // Set when the query came from a column header click; sort changes then come in pairs (gvOrders_ColumnHeaderClick, View_SortOrderColumnsChanged).
        bool il;
        // The first of such a pair of sort changes has been seen (View_SortOrderColumnsChanged).
        bool im;
        // Set around the grid's own unselect (iy) and select (iz) calls, so the selection handlers skip them.
        bool iy;
        bool iz;
        // One double click to be consumed without opening the details (gvOrders_MouseDoubleClick, TableView_MouseDoubleClick).
        bool ig;
    }
}
