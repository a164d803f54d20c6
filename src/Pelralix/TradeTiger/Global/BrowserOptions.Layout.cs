namespace Pelralix.TradeTiger.Global
{
    /// <summary>The docked page's layout key and title, whether it takes focus, and the message posted to the page once it loads.</summary>
    public partial class BrowserOptions
    {
        public string LayoutKey { get; set; }
        public string LayoutTitle { get; set; }
        public bool OnFocus { get; set; }
        public string Message { get; private set; }
        public string MessageTargetOrigin { get; private set; }

        /// <summary>Keeps the message the page receives once it loads and the origin it is posted to.</summary>
        public void SetMessage(string message, string targetOrigin)
        {
            Message = message;
            MessageTargetOrigin = targetOrigin;
        }
    }
}
