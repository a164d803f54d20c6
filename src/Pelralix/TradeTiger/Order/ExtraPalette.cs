namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The disclaimer window's data context (for OTDisclaimerWin, its one user): it tells
    /// the window when the session ends, so the window closes with it.
    /// </summary>
    public class ExtraPalette
    {
        public event System.Action LogEnded;
    }
}
