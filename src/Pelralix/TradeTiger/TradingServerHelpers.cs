using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Helpers the general trading exchange (GETExchange.ParseData) reads for the open-order history.
    /// </summary>
    public static partial class AppHelper
    {
        /// <summary>
        /// The reply text whose UTF-8 bytes it carries one per character; bytes that are no UTF-8 read as replacement.
        /// </summary>
        public static string ConvertBytes2UTF8String(string value, char replacement)
        {
            var encoding = Encoding.GetEncoding("utf-8", new EncoderReplacementFallback(replacement.ToString()), new DecoderReplacementFallback(replacement.ToString()));
            return encoding.GetString(value.Select(c => (byte)c).ToArray());
        }

        /// <summary>
        /// The id the kept history starts with: the signed-in user's id.
        /// </summary>
        public static string GetIDWPF()
        {
            return Constants.UserId;
        }
    }

    /// <summary>
    /// The account the client is dealing for, as the kept history is keyed.
    /// </summary>
    public static partial class AppHelperWPF
    {
        /// <summary>
        /// The code of the account in use: the selected client.
        /// </summary>
        public static string CurrentProCode()
        {
            return UserInfo.SelectedClientId;
        }
    }

    /// <summary>
    /// The grids' broker configuration, reloaded when the server sends ReloadBrokerConfiguration.
    /// </summary>
    public static partial class CustomGrid
    {
        /// <summary>
        /// The last broker configuration message.
        /// </summary>
        public static string ConfigMsg { get; private set; }

        /// <summary>
        /// Takes the broker configuration message the server sent.
        /// </summary>
        public static void ReloadConfigMsg(string message)
        {
            ConfigMsg = message;
        }
    }
}
