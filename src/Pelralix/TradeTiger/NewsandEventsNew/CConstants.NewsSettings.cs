using System.Configuration;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class CConstants
    {
        /// <summary>The news version a listed headline shows when it stands alone (NewsController.ShowAllNews); appSettings "AN_DefaultVersion", empty when unset.</summary>
        public static string AN_DefaultVersion = ConfigurationManager.AppSettings["AN_DefaultVersion"] ?? string.Empty;

        /// <summary>The exchange the news filter takes when none is chosen (NewsController.DynamicQueryFilter); appSettings "AN_DefaultExchange", empty when unset.</summary>
        public static string AN_DefaultExchange = ConfigurationManager.AppSettings["AN_DefaultExchange"] ?? string.Empty;

        /// <summary>The exchange choice that filters the news to the DPSR scrips (NewsController.DynamicQueryFilter); appSettings "AN_News", empty when unset.</summary>
        public static string AN_News = ConfigurationManager.AppSettings["AN_News"] ?? string.Empty;
    }
}
