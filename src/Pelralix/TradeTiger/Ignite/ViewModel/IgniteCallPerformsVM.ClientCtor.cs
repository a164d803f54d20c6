namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>The shared call-performance view models that the client's builders publish.</summary>
    public partial class IgniteCallPerformsVM
    {
        /// <summary>The Ignite (CBR) call performance, published by TradeTigerClient.CreateIgniteCallPerform.</summary>
        public static IgniteCallPerformsVM IgnitePerformInstance;

        /// <summary>The XLT (XBR) call performance, published by TradeTigerClient.CreateXltCallPerform.</summary>
        public static IgniteCallPerformsVM XltPerformInstance;
    }
}
