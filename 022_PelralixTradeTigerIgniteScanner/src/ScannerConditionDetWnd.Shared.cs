namespace Pelralix.TradeTiger.IgniteScanner
{
    public partial class ScannerConditionDetWnd
    {
        public static IGNITEMain igMain = null;
    }
}
