namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The scrip search window's key, as MainWindow's window activation reads it (valued by its own name).
        /// </summary>
        public const string ScripSearch = "ScripSearch";
    }
}
