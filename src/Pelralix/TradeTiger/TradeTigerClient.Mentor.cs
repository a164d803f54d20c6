namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The member the ribbon's scanner and mentor items (MainWindow.MenuEdit_Click, rbMentor_Click) read.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Makes the ignite scanner window with its handlers wired (InitializeScannerWndw) when there is none yet; the
        /// one made stays, with the mentor mode (IsMentor) its callers set on it.
        /// </summary>
        public void InitializeMentor()
        {
            if (ScannerCondition == null)
            {
                InitializeScannerWndw();
            }
        }
    }
}
