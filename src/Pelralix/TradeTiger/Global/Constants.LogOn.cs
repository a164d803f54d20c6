namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The key of the MF add-scheme (scheme picker) tool window, which the ribbon's Add Scheme item refreshes and
        /// brings up (MainWindow.MFAddScheme_Click); valued by its own name.
        /// </summary>
        public static string frmMFAddScheme = "frmMFAddScheme";
    }
}
