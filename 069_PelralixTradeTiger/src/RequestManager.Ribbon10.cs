namespace Pelralix.TradeTiger
{
    /// <summary>The user's module rights as the trade hunter's settings read them.</summary>
    public class RequestManager
    {
        public static RequestManager Reference { get; } = new RequestManager();

        /// <summary>The restriction value of the module; no file gives one, so none (empty).</summary>
        public string GetModuleRestrictValue(string module)
        {
            return string.Empty;
        }

        /// <summary>The user's right to the module; no file grants it, so it is refused (false).</summary>
        public bool GetHasRight(string module, bool defaultValue)
        {
            return false;
        }
    }
}
