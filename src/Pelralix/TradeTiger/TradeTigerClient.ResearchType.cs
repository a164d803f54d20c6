namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The research screen the ribbon last asked for: "SelectionCenter" when the Generate Calls button
        /// (MainWindow.ToolsGenerateCalls_Click) opens the research selection centre.
        /// </summary>
        internal string researchType;
    }
}
