using Microsoft.Windows.Controls.Ribbon;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCStrategyWatch
    {
        /// <summary>The ribbon tab the watch was opened from (MainWindow's research tab), as its opener hands it over.</summary>
        public RibbonTab OwnerRibbonTab { get; private set; }

        /// <summary>
        /// Takes the ribbon tab the watch is opened from (MainWindow.Create*ToolWindow calls it with ResearchTab before
        /// the watch is docked).
        /// </summary>
        public void SetData(RibbonTab ownerTab)
        {
            OwnerRibbonTab = ownerTab;
        }
    }
}
