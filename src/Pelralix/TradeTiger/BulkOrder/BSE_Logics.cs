namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The BSE order logic that the bulk order composer creates in its constructor
    /// (BulkOrderComposer.mBSELogic); the composer calls none of its members.
    /// </summary>
    public class BSE_Logics
    {
    }
}
