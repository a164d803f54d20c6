namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the layout handlers (MainWindow.Load_DropDownOpened, rbRemove_Click, EnableDisableLoadRemoveSettings) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Start of the question rbRemove_Click asks before it deletes a saved layout file; the file's name and
        /// LayoutQMarkText follow it.
        /// </summary>
        private const string RemoveLayoutText = "Do you want to remove the layout ";

        /// <summary>End of the remove-layout question of rbRemove_Click, after the file's name.</summary>
        private const string LayoutQMarkText = "?";
    }
}
