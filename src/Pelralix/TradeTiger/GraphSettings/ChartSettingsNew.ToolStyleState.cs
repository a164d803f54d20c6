using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Members of the settings window that its handlers (the zone style and alert delete handlers
    /// among them) read. The one-letter names are the obfuscated names the handlers use.
    /// </summary>
    public partial class ChartSettingsNew
    {
        /// <summary>Mode of the Fibonacci time-series entry panel: "Add" when the panel opens
        /// (btnAddTimeSeries_Click).</summary>
        private string ab = "Add";

        /// <summary>Mode the time-series OK/Enter handler reads: "Add" appends the typed value,
        /// the insert mode inserts it at the selected item; Cancel and OK set it back to "Add".</summary>
        private string ah = "Add";

        /// <summary>Border dash style picked for the time-measure tool (cmbTimeLineStyle).</summary>
        private System.Drawing.Drawing2D.DashStyle G = System.Drawing.Drawing2D.DashStyle.Solid;

        /// <summary>Border dash style picked for the rectangle tool (cmbRectangleToolLineStyle).</summary>
        private System.Drawing.Drawing2D.DashStyle H = System.Drawing.Drawing2D.DashStyle.Solid;

        /// <summary>Border dash style picked for the price-measure tool (cmbMeasureLineStyle).</summary>
        private System.Drawing.Drawing2D.DashStyle J = System.Drawing.Drawing2D.DashStyle.Solid;

        /// <summary>Border dash style picked for the demand zone (cmbDzBorderStyle_SelectionChanged).</summary>
        private System.Drawing.Drawing2D.DashStyle L = System.Drawing.Drawing2D.DashStyle.Solid;

        /// <summary>Border dash style picked for the supply zone (cmbSzBorderStyle_SelectionChanged).</summary>
        private System.Drawing.Drawing2D.DashStyle M = System.Drawing.Drawing2D.DashStyle.Solid;

        /// <summary>Alerts of the tool that the delete button (btnDelete_Click) also drops when it
        /// removes a selected alert from the tool.</summary>
        private List<AlertList> z = new List<AlertList>();

        /// <summary>Set when the price-measure tool's colour opacity was changed last (cleared by
        /// the rectangle's).</summary>
        private bool JB;

        /// <summary>Set when the rectangle tool's colour opacity was changed last (cleared by the
        /// price-measure tool's).</summary>
        private bool MB;

        /// <summary>The tool whose line style the user changed last: tempDashStyle, shared by the
        /// style combos, belongs to it.</summary>
        private Constants.ToolType? lineStyleChangedTool;

        /// <summary>The tool whose line thickness the user changed last: tempThickness, shared by
        /// the thickness spinners, belongs to it.</summary>
        private Constants.ToolType? lineThicknessChangedTool;

        /// <summary>
        /// Marks the tool whose line style is being changed, before its combo's handler stores the
        /// style (one tool at a time, as the style flags of ChartSettingsNew.ToolsLineStyledChanged).
        /// </summary>
        private void UpdateToolLineStyle(Constants.ToolType toolType)
        {
            lineStyleChangedTool = toolType;
        }

        /// <summary>
        /// Marks the tool whose line thickness is being changed, before its spinner's handler stores
        /// the thickness (one tool at a time, as ChartSettingsNew.ToolLineThicknessChanged).
        /// </summary>
        private void UpdateToolThickness(Constants.ToolType toolType)
        {
            lineThicknessChangedTool = toolType;
        }

        /// <summary>
        /// Lets only numeric keys reach the entry box, through the part's TextBox.IsNumericKey
        /// (digits and editing keys; the flag lets one decimal point through).
        /// </summary>
        private void ValidateNumericKey(TextBox textBox, KeyEventArgs e, bool allowDecimal)
        {
            textBox.IsNumericKey(e, allowDecimal);
        }
    }
}
