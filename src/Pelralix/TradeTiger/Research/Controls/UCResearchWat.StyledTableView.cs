using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// What the research watch's grid settings (SetResearchGridAppearanceSettings) read.
    /// </summary>
    public partial class UCResearchWat : UserControl
    {
        /// <summary>
        /// A second research view that takes the same "gridStyle" as the main one. It stays null
        /// until a view is set; SetResearchGridAppearanceSettings checks it for null and skips it.
        /// </summary>
        private TableView ss;
    }
}
