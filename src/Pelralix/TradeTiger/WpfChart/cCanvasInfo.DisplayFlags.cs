namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// How the panel is shown and shared: whether it has a canvas of its own or is laid over
    /// another panel, how many charts its row holds, and whether its crosshair readout is shown.
    /// </summary>
    public partial class cCanvasInfo
    {
        /// <summary>
        /// True for a panel drawn on a canvas of its own, false for an overlay drawn on its
        /// parent's canvas.
        /// </summary>
        public bool IsOwnCanvas { get; set; }

        /// <summary>
        /// Whether the panel's study is repainted when its changed settings are applied.
        /// </summary>
        public bool IsVisibilityEnabled { get; set; }

        /// <summary>
        /// The number of charts the panel's position holds (an overlay takes its parent's count).
        /// </summary>
        public int NoOfCharts { get; set; }

        /// <summary>
        /// The panel's busy flag, cleared once a new panel has been laid out.
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// Whether the crosshair readout of the panel's plots is filled in.
        /// </summary>
        public bool ShowCrossHair { get; set; }
    }
}
