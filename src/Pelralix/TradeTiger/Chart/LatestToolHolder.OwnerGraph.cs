using System;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The graph a tool holder belongs to, as the main window's saved-layout save (MainWindow.SaveLayout1_Click) sets it.
    /// </summary>
    public partial class LatestToolHolder
    {
        /// <summary>The graph whose tools the holder keeps; not written with the holder.</summary>
        [NonSerialized]
        public GraphContainer data;
    }
}
