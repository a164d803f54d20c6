using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The shared handling of the reports windows' column-header menus: a window hands a right-click on its grid's
    /// group panel on to it (CashReportWindow.gvPending_ShowGridMenu), and whoever handles the
    /// column-header menus listens to ColumnHeaderMenu.
    /// </summary>
    public static class EventHandlerInReportsWindow
    {
        /// <summary>Raised with the window, its grid and the menu for each column-header menu handed on.</summary>
        public static event Action<object, object, object> ColumnHeaderMenu;

        /// <summary>Hands the column-header menu of the window's grid on to ColumnHeaderMenu.</summary>
        public static void InvokeHandlingForColumnHeaderMenuEvent(object window, object grid, object menu)
        {
            ColumnHeaderMenu?.Invoke(window, grid, menu);
        }
    }
}
