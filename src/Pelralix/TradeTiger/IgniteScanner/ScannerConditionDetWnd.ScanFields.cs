using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.IgniteScanner
{
    // The window's mentor and modify flags, its left-hand study and its scan registration event: the window's closures
    // (ScannerConditionDetWnd.DRR.A among them) read them.
    public partial class ScannerConditionDetWnd
    {
        public bool IsMentor = false;
        public static Study leftOperations = new Study();

        public event OnScanRegisterRequestHandler OnScanRegisterRequest;

        private bool isModify;
    }
}
