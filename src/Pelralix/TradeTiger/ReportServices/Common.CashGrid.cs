using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public static partial class Common
    {
        /// <summary>
        /// Makes a report window the active form (true) or lets it go (false): on Escape the cash report window
        /// (CashReportWindow.UserControl_PreviewKeyDown) lets go of the keyboard focus.
        /// </summary>
        public static void CallFormActivity(GeneralEvents events, System.Windows.UIElement window, ReportsName report, bool active)
        {
            if (window == null)
                return;
            if (active)
                window.Focus();
            else
                Keyboard.ClearFocus();
        }
    }
}
