namespace Pelralix.TradeTiger.Links
{
    /// <summary>The transaction status and EMF dashboard pages of the ITI site, each the appSettings value of its name.</summary>
    public static partial class WebLinks
    {
        /// <summary>The ITI site's address, whose pages the clients' report items open.</summary>
        public static string GetITIUrl() => Link();

        /// <summary>The ITI site's dealer address, whose pages the RMS users' report items open.</summary>
        public static string GetITIDealerUrl() => Link();

        /// <summary>The transaction status page of the site at site: its address and the page's path.</summary>
        public static string GetTransactionUrl(string site) => site + Link();

        /// <summary>The EMF dashboard page of the site at site: its address and the page's path.</summary>
        public static string GetEMFDashboardUrl(string site) => site + Link();
    }
}
