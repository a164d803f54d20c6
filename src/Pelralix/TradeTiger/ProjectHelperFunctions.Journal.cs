namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The helper the research ribbon's Generate Calls button (MainWindow.ToolsGenerateCalls_Click)
    /// loads the research selection centre through.
    /// </summary>
    internal static partial class ProjectHelperFunctions
    {
        /// <summary>
        /// Loads the research screen of the research type ("SelectionCenter") for the client: the client's research
        /// call screen opened in the main window's dock site (MainWindow.OpenResearchCallControlWindow); true when
        /// it is open.
        /// </summary>
        internal static bool LoadResearchSelectionCenter(TradeTigerClient client, string researchType)
        {
            if (client == null || MainWindow.Reference == null)
                return false;
            return MainWindow.Reference.OpenResearchCallControlWindow(client, researchType);
        }
    }
}
