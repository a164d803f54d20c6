using System.Configuration;
using System.Windows;

namespace Pelralix.TradeTiger.Links
{
    /// <summary>Web links whose address template (the appSettings value of the link's name) is filled with values.</summary>
    public static class WebLinksParam
    {
        /// <summary>The tax report page of user, its template filled with the user and the password.</summary>
        public static string LinkTaxRptByPelralix(string user, string password) =>
            string.Format(ConfigurationManager.AppSettings[nameof(LinkTaxRptByPelralix)] ?? string.Empty, user, password);
    }

    /// <summary>The Gecko browser pane opener; it hands the address to the program's browser.</summary>
    public class GeckoBrowser
    {
        public static GeckoBrowser Reference { get; } = new GeckoBrowser();

        /// <summary>Opens url under title in the browser (toolWndKey names the pane; options are not used).</summary>
        public void CreateGeckoBrowserWindow(Window owner, string url, string title, string toolWndKey, object options)
        {
            WebLinks.OpenBrowserWindow(owner, url, title, WebLinks.OpenSecure);
        }
    }
}
