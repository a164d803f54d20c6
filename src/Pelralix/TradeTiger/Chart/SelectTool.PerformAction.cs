namespace Pelralix.TradeTiger.Chart
{
    public partial struct SelectTool
    {
        /// <summary>Clicks made on the selected tool so far; Escape puts a single click back to none.</summary>
        public static int ClickCount { get; set; }
    }
}
