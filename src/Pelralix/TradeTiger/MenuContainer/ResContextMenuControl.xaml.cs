using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.MenuContainer
{
    /// <summary>The context menu of a research call row (cmResearch), with the items the research watches show, hide and wire.</summary>
    public partial class ResContextMenuControl : UserControl
    {
        public ResContextMenuControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows or hides the menu's items in the order the research watches pass them: the three
        /// call actions, the separator below them, add scrip, add all scrips, save layout, remove
        /// layout and save report. The callers pass three more visibilities after these (always
        /// collapsed, collapsed, visible) for items this menu does not hold; they are not used.
        /// </summary>
        public void ChangeContextMenu(Visibility actOnCall, Visibility updateCall, Visibility closeCall, Visibility callSeparator,
            Visibility addScrip, Visibility addAllScrip, Visibility saveLayout, Visibility removeLayout, Visibility saveReport,
            Visibility tenth, Visibility eleventh, Visibility twelfth)
        {
            mnuItemActOnCall.Visibility = actOnCall;
            mnuItemUpdateCall.Visibility = updateCall;
            mnuItemCloseCall.Visibility = closeCall;
            sepCallItems.Visibility = callSeparator;
            mnuAddScrip.Visibility = addScrip;
            mnuAddAllScrip.Visibility = addAllScrip;
            mnuSaveLayout.Visibility = saveLayout;
            mnuRemoveLayout.Visibility = removeLayout;
            mnuItemSaveReport.Visibility = saveReport;
        }
    }
}
