using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's KYC state that the KYC message (TradeTigerClient.ShowKYCMsg) reads to choose its buttons.
    /// </summary>
    internal static partial class Utils
    {
        /// <summary>
        /// Whether the client is amber-lamped (no position, non-margin). The terminal holds no lamping state of a
        /// client, so it is taken as flagged: the KYC message keeps showing the update choice.
        /// </summary>
        internal static bool IsAmberNdLampingWithOutPositionNonMargin(string customerId)
        {
            return true;
        }

        /// <summary>
        /// The KYC indicator the log-on stored for the user (UserInfo.KYC_INDICATOR); NA when it names no indicator.
        /// </summary>
        internal static Constants.KYCIndicator CheckKYCStatus(string customerId)
        {
            Constants.KYCIndicator indicator;
            return System.Enum.TryParse(UserInfo.KYC_INDICATOR, out indicator) ? indicator : Constants.KYCIndicator.NA;
        }

        /// <summary>
        /// The reply of the KYC web API for an action (validity, link, error text). The terminal holds no client of that
        /// API, so no reply is valid: (false, empty link, empty error), and no KYC link opens.
        /// </summary>
        internal static System.Tuple<bool, string, string> GetDataFromJson(APIAction action, string url)
        {
            return System.Tuple.Create(false, string.Empty, string.Empty);
        }
    }
}
