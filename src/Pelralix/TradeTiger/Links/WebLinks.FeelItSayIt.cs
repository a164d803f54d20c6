using System.Configuration;
using System.Net;

namespace Pelralix.TradeTiger.Links
{
    /// <summary>
    /// The address the error report window posts its feedback to; from the application setting of the
    /// same name, as the other links (empty while none is set).
    /// </summary>
    public static partial class WebLinks
    {
        public static string LinkFeelItSayIt { get { return ConfigurationManager.AppSettings["LinkFeelItSayIt"] ?? string.Empty; } }
    }

    /// <summary>
    /// The request for a link's address.
    /// </summary>
    public static class WebLinkExtensions
    {
        public static WebRequest ConvertToWebRequest(this string link)
        {
            return WebRequest.Create(link);
        }
    }
}
