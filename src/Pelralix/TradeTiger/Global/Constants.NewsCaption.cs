namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>The caption of the news screen's row column (NewsEvents' page header); as Constants' other captions, it holds its own name.</summary>
        public static string News = "News";
    }
}
