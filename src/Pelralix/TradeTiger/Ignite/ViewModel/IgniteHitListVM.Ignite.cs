namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public partial class IgniteHitListVM
    {
        /// <summary>
        /// The entry slots of a hit list watch row, as IgniteHitsVM.HitsMapping fills them: the entry point and its
        /// three modifications, each with its data, its quantity and price for the alert ("qty_price") and the
        /// caption of what the data is (IgniteCaptionCollection).
        /// </summary>
        public string EntryPoint { get; set; }
        public string EntryPointForAlert { get; set; }
        public string EntryPointCaption { get; set; }
        public string ModifiedEntryPoint1 { get; set; }
        public string ModifiedEntryPointForAlert1 { get; set; }
        public string ModifiedEntryPointCaption1 { get; set; }
        public string ModifiedEntryPoint2 { get; set; }
        public string ModifiedEntryPointForAlert2 { get; set; }
        public string ModifiedEntryPointCaption2 { get; set; }
        public string ModifiedEntryPoint3 { get; set; }
        public string ModifiedEntryPointForAlert3 { get; set; }
        public string ModifiedEntryPointCaption3 { get; set; }
    }

    /// <summary>
    /// The captions of an entry slot's data in the hit list watch (IgniteHitsVM.HitsMapping): an order id, a
    /// position id, a modified position id or a modified order id.
    /// </summary>
    public static class IgniteCaptionCollection
    {
        public const string OrderID = "Order ID";
        public const string PositionID = "Position ID";
        public const string ModifiedPositionID = "Modified Position ID";
        public const string ModifiedOrderID = "Modified Order ID";
    }
}
