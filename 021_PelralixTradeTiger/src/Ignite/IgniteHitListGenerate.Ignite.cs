namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The places of the program an exception is logged for, written from
    /// IgniteHitListGenerate.UserControl_PreviewKeyDown (a key handled by a user control that the launcher opens);
    /// its log label is the member's name (Utility.GetDescription).
    /// </summary>
    public enum Exception_Log
    {
        USER_CNTRL_LAUNCHER
    }
}
