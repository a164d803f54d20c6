namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The panel's chart colours as saved with the layout: the text of each brush, read back
    /// through a BrushConverter when the layout is loaded.
    /// </summary>
    public partial class SerializedCanvasInfo
    {
        /// <summary>
        /// The chart's fore colour.
        /// </summary>
        public string GraphColor { get; set; }

        /// <summary>
        /// The chart's second fore colour.
        /// </summary>
        public string GraphColor2 { get; set; }

        /// <summary>
        /// The chart's first down colour.
        /// </summary>
        public string GraphColorDown1 { get; set; }
    }
}
