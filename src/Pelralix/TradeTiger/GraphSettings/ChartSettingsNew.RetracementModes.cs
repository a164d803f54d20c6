using DashStyle = System.Drawing.Drawing2D.DashStyle;

namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew
    {
        /// <summary>
        /// The dash styles last picked in the free line and retracement line style combos
        /// (cmbFreeLineStyle_SelectionChanged and the retracement combo's handler set them).
        /// </summary>
        private DashStyle FreelineDashStyle = new DashStyle();
        private DashStyle RetracementLineDashStyle = new DashStyle();

        /// <summary>
        /// Whether the retracement and Fibonacci series OK buttons add a new value ("ADD") or
        /// replace the selected one ("EDIT"): the series lists' selection sets EDIT, the Add
        /// buttons and a finished edit set ADD, so the dialog starts in ADD.
        /// </summary>
        private string tempRetType = "ADD";
        private string tempFibType = "ADD";
    }
}
