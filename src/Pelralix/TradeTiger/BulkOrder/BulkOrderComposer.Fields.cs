using System.Collections;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Fields of BulkOrderComposer that its members read; each has the type its uses give.
    /// </summary>
    public partial class BulkOrderComposer
    {
        // Raised while gvData_CellValueChanged rewrites the data grid's cells (an expiry date set from
        // the selected scrip, or a consolidation), lowered in its finally blocks.
        private bool IsUpdatingValues;

        // The bulk order list read back from the window's resources (EQConstants.BULK_ORDER_WINDOW)
        // before Consoidatedata consolidates it.
        private ArrayList BulkData;

        // Raised by gvBulkOrder_CellValueChanged just before it calls UpdateGTDGTC (after a changed
        // exchange code or product type); UpdateGTDGTC lowers it.
        private bool ae;

        // Raised while gvBulkOrder_CellValueChanged works out an MCX or NCDEX GTD order's session
        // dates, lowered in its finally blocks.
        private bool w;

        // The currency exchange's current time details, read from the window's resources
        // (UIConstants.NSECurExchangeCurrentTime) before ApplyCurrencySessionDetails reads them.
        private ArrayList x;

        // The BSE order logic, created in the constructor after SetOrderTypeList and before
        // SetInstrumentsList.
        private BSE_Logics mBSELogic;
    }
}
