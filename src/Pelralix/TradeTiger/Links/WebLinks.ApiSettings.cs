using System.Configuration;

namespace Pelralix.TradeTiger.Links
{
    /// <summary>
    /// Web pages the API settings screen opens. Their addresses come from the application settings
    /// of the same names; an unset one opens nothing.
    /// </summary>
    public static partial class WebLinks
    {
        public static string APIintegrationLink { get { return ConfigurationManager.AppSettings["APIintegrationLink"] ?? string.Empty; } }

        public static string linkUpdateProfile { get { return ConfigurationManager.AppSettings["linkUpdateProfile"] ?? string.Empty; } }

        public static string APIAlgoAPILink { get { return ConfigurationManager.AppSettings["APIAlgoAPILink"] ?? string.Empty; } }

        public static string LinkResearchDisclaimer { get { return ConfigurationManager.AppSettings["LinkResearchDisclaimer"] ?? string.Empty; } }
    }
}
