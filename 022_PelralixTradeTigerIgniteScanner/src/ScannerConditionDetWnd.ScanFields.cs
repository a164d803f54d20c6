using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.IgniteScanner
{
    // The window's mentor and modify flags, its left-hand study and its scan registration event, moved unchanged out of
    // ScannerConditionDetWnd.xaml.cs (its constructor piece, which stays out): ScannerConditionDetWnd.12 reads them.
    public partial class ScannerConditionDetWnd
    {
        public bool IsMentor = false;
        public static Study leftOperations = new Study();

        public event OnScanRegisterRequestHandler OnScanRegisterRequest;

        private bool isModify;
    }
}
