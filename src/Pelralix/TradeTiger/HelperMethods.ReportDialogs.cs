using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>The main window's report dialogs and tabs that the transaction and EMF report items show.</summary>
    internal static partial class HelperMethods
    {
        /// <summary>Brings the advance order layout's tab of that key (a document window of the main window) to the front.</summary>
        internal static void ShowAdvOrderTab(string windowKey, string tabKey)
        {
            ActivateLayoutDocument(MainWindow.Reference, tabKey, true);
        }

        /// <summary>Makes owner the owner of the report dialog, so that it opens over the main window.</summary>
        internal static void OpenWindowModuleReload(Window window, Window owner)
        {
            window.Owner = owner;
        }
    }
}
