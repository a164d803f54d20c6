namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// The state of a hit list row as its StatusID holds it: pending until the hit runs.
    /// </summary>
    public enum HitStatus
    {
        PENDING = 0,
        RUNNING = 1
    }
}
