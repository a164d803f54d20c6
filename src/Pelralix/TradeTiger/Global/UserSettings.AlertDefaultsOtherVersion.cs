/*
 * Resets the alert-view display settings held on the static Reference instance to fixed defaults.
 * The time-based view is turned on, and the percentage view and sort order are turned off. Colors
 * and the font come from the SystemColors and SystemFonts defaults, and the up and down brushes
 * are built from those colors. Any exception is reported through GeneralEvents instead of being
 * thrown.
 */
using System;
using DevExpress.Xpf.Grid;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public partial class UserSettings
    {
        private void SetDefaultValues()
        {
            try
            {
                // The AN_ and FNA_ lists each get the same three flags: time view true, percentage
                // view false and sort order false.
                Reference.AN_ViewbyTime = true;
                Reference.AN_ViewbyPer = false;
                Reference.AN_Sortorder = false;
                Reference.FNA_ViewbyTime = true;
                Reference.FNA_ViewbyPer = false;
                Reference.FNA_Sortorder = false;
                Reference.ANUPColor = SystemColors.DefaultANUpColor;
                Reference.ANDownColor = SystemColors.DefaultANDownColor;
                Reference.ANBackgroundColor = SystemColors.DefaultBGColor;
                Reference.ANTextColor = SystemColors.DefaultTextColor;
                Reference.ANTextFont = SystemFonts.DefaultReportFont;
                // The brush copies the A, R, G and B channels of the ANUPColor value assigned just
                // above, so it must stay after that assignment or it would take the previous
                // color.
                Reference.ANUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Reference.ANUPColor.A, Reference.ANUPColor.R, Reference.ANUPColor.G, Reference.ANUPColor.B));
                Reference.ANDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Reference.ANDownColor.A, Reference.ANDownColor.R, Reference.ANDownColor.G, Reference.ANDownColor.B));

                UserSettings.Reference.AN_ViewbyTime = true;
                UserSettings.Reference.AN_ViewbyPer = false;
                UserSettings.Reference.AN_Sortorder = false;
                UserSettings.Reference.FNA_ViewbyTime = true;
                UserSettings.Reference.FNA_ViewbyPer = false;
                UserSettings.Reference.FNA_Sortorder = false;
                UserSettings.Reference.ANUPColor = SystemColors.DefaultANUpColor;
                UserSettings.Reference.ANDownColor = SystemColors.DefaultANDownColor;
                UserSettings.Reference.ANBackgroundColor = SystemColors.DefaultBGColor;
                UserSettings.Reference.ANTextColor = SystemColors.DefaultTextColor;
                UserSettings.Reference.ANTextFont = SystemFonts.DefaultReportFont;
                UserSettings.Reference.ANUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(UserSettings.Reference.ANUPColor.A, UserSettings.Reference.ANUPColor.R, UserSettings.Reference.ANUPColor.G, UserSettings.Reference.ANUPColor.B));
                UserSettings.Reference.ANDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(UserSettings.Reference.ANDownColor.A, UserSettings.Reference.ANDownColor.R, UserSettings.Reference.ANDownColor.G, UserSettings.Reference.ANDownColor.B));
            }
            catch (Exception ex)
            {
                // A failing assignment skips every later one and leaves the settings partly reset.
                // The error text is raised as a general event with this instance as sender, and
                // the method then returns normally.
                GeneralEvents.Reference.RaiseGeneralEvent(this, CommonFunctions.GetErrorFromException(ex));
            }
        }
    }
}
