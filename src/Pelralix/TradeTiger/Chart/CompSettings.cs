using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Chart settings shared by every chart: the tool menu list each new chart template copies.
    /// Null until it is loaded.
    /// </summary>
    public static class CompSettings
    {
        public static ObservableCollection<ToolMenus> CompMenuInfo { get; set; }
    }

    /// <summary>
    /// Error reports of the chart screens, handed on to the program's event/log channel.
    /// </summary>
    public static class GlobalUI
    {
        public static void ShowErrorDialog(GeneralEvents events, object owner, string message)
        {
            events.ShowError(owner, message);
        }
    }
}
