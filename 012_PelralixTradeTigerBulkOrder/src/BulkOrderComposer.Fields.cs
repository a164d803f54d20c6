using System.Collections;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Fields of BulkOrderComposer that its pieces read and that no piece declares; each has the type
    /// its uses give.
    /// </summary>
    public partial class BulkOrderComposer
    {
        // Raised while gvData_CellValueChanged rewrites the data grid's cells (an expiry date set from
        // the selected scrip, or a consolidation), lowered in its finally blocks.
        private bool IsUpdatingValues;

        // The bulk order list read back from the window's resources (EQConstants.BULK_ORDER_WINDOW)
        // before Consoidatedata consolidates it.
        private ArrayList BulkData;
    }
}
