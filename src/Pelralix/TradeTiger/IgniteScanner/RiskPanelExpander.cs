using System.Windows.Controls;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The scanner window's risk panel (expRiskPanel): an expander that the scan's save collapses
    /// (ScannerConditionDetWnd.btnSaveScan_Click reads IsCollapsed and calls Collapse).
    /// </summary>
    public class RiskPanelExpander : Expander
    {
        public bool IsCollapsed
        {
            get { return !IsExpanded; }
        }

        public void Collapse()
        {
            IsExpanded = false;
        }
    }
}
