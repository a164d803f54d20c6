namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The window factory's state as the unlock flow reads it: whether the browser screen has had its first load.
    /// False until set.
    /// </summary>
    public sealed class WindowFactoryUi
    {
        public static readonly WindowFactoryUi Instance = new WindowFactoryUi();

        /// <summary>Whether the browser screen has had its first load.</summary>
        public bool BrowserScreenfirstload { get; set; }
    }
}
