namespace Pelralix.TradeTiger.Research
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Windows;
    using System.Windows.Threading;

    public static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate {
        };

        public static void Refresh(this UIElement uiElement)
        {
            try
            {
                // Invoking an empty delegate at Render priority blocks until the dispatcher has
                // processed pending work at Render priority and above, so layout and rendering
                // happen now.
                object result = uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
            }
            catch (Exception e)
            {
                // Failures go to the shared error channel with code "3101" concatenated directly
                // before the message.
                GeneralEvents.Reference.Invoke(null, string.Concat("3101", e.Message, "ExtensionMethods", e.StackTrace));
            }
        }

        /// <summary>
        /// The grid's column bound to the field, or null when the grid has none, so callers test
        /// it before use.
        /// </summary>
        public static DevExpress.Xpf.Grid.GridColumn GetColumnByFieldNameSafe(this DevExpress.Xpf.Grid.GridControl grid, string fieldName)
        {
            return grid.Columns.GetColumnByFieldName(fieldName);
        }
    }
}
