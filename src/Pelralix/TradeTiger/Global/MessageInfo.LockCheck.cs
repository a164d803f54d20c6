namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Message names that the terminal lock (MainWindow.LockUnLock_Click) reads from MessageInfo, valued by their own names
    /// as MessageInfo's other message names are.
    /// </summary>
    public partial class MessageInfo
    {
        public static string LockAppMsg = "LockAppMsg";
        public static string TerminalLockDue2Inactivity = "TerminalLockDue2Inactivity";
        public static string TerminalUnlocked = "TerminalUnlocked";
    }
}
