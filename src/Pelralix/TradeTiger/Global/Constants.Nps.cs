using System.Configuration;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The key settings the NPS survey's request id is made of (MainWindow.GetNpsSurveyInfo): the appSettings
    /// values of these names (empty when unset).
    /// </summary>
    public partial class Constants
    {
        /// <summary>The appSettings value iGitAesKey; empty when unset.</summary>
        public static string iGitAesKey { get { return ConfigurationManager.AppSettings["iGitAesKey"] ?? string.Empty; } }

        /// <summary>The appSettings value iGitIVKey; empty when unset.</summary>
        public static string iGitIVKey { get { return ConfigurationManager.AppSettings["iGitIVKey"] ?? string.Empty; } }
    }
}
