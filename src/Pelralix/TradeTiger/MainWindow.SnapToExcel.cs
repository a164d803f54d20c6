using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The notice that the snapshot-to-Excel menu items (mnuItemNewSnap_Click and the other snap items) show once a workbook is chosen, before the
    /// queued SnapToExcel opens it in Excel.
    /// </summary>
    internal static class ShowNDWindow
    {
        /// <summary>Tells on the message board that the chosen workbook is being opened.</summary>
        internal static void Display()
        {
            MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard("Snap to Excel: opening the workbook", Constants.ConnectGreenCOLOR);
        }
    }
}
