using System.Configuration;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The setup the program runs as, for the derivative details reports' acknowledgements.
    /// </summary>
    public static class NewApp
    {
        /// <summary>The setup name: appSettings "Setupname" (empty when unset).</summary>
        public static string GetSetupname()
        {
            return ConfigurationManager.AppSettings["Setupname"] ?? string.Empty;
        }
    }
}
