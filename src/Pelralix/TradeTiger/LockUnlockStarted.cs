namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The state of the terminal's lock-unlock flow, which TradeTigerClient.UnlockProcess asks before it shows the
    /// unlock dialog. Nothing sets it, which keeps the lock in force: the flow never starts, so the dialog is
    /// not shown, MainWindow.IsUnlockSucces stays false and no after-unlock step runs.
    /// </summary>
    public sealed class LockUnlockStarted
    {
        public static readonly LockUnlockStarted Instance = new LockUnlockStarted();

        /// <summary>Whether the unlock flow may start for the client: never, so the lock stays in force.</summary>
        public bool IsLockUnlock(TradeTigerClient client)
        {
            return false;
        }

        /// <summary>The after-unlock step of one window: none, since no unlock is granted here.</summary>
        public void AfterUnlocked(MainWindow window, object toolWindow)
        {
        }

        /// <summary>The common after-unlock step: none, since no unlock is granted here.</summary>
        public void AfterUnlockCommon(MainWindow window)
        {
        }
    }
}
