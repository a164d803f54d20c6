namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Fields of FNOReportWindow that its pieces read under their obfuscated names and that no piece
    /// declares; each has the type its uses give.
    /// </summary>
    public partial class FNOReportWindow
    {
        // The customer the report is filtered to; an empty one keeps the model's own (.2).
        string ix;
        // Set when the query came from a column header click; sort changes then come in pairs (.10, .9).
        bool il;
        // The first of such a pair of sort changes has been seen (.9).
        bool im;
        // Set around the grid's own unselect (iy) and select (iz) calls, so the selection handlers skip them (.12).
        bool iy;
        bool iz;
        // One double click to be consumed without opening the details (.10).
        bool ig;
    }
}
