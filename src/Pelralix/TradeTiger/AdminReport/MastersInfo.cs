using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The report grids' cell settings that AdminReportRep's column setup (AR_SetPeriodColAtrribute and the other AR_Set…ColAtrribute steps) takes for its result columns ("Grid
    /// Result text Alignment"): a right-aligned text cell, to which the caller gives its mask.
    /// </summary>
    internal static class MastersInfo
    {
        internal static TextEditSettings ControlStyle()
        {
            return new TextEditSettings { HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right };
        }

        /// <summary>
        /// Puts the settings on the column with their mask in force: the numeric mask the caller set
        /// ("f3") formats the shown value as well as the edited one.
        /// </summary>
        internal static void EditSettingsWithMaskBehavior(this GridColumn column, TextEditSettings settings)
        {
            settings.MaskType = MaskType.Numeric;
            settings.MaskUseAsDisplayFormat = true;
            column.EditSettings = settings;
        }
    }
}
