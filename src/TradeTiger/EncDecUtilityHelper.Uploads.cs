using System.Configuration;
using System.Text;

namespace TradeTiger {
	/// <summary>
	/// The command ids of the exception log server's requests (Log.SendToServer): each is read from
	/// appSettings under its own name (empty when unset).
	/// </summary>
	internal static class ATFJCOMMANDIDS {
		/// <summary>The exception log upload's command id: appSettings "LOG_EXCEPTION".</summary>
		public static string LOG_EXCEPTION {
			get { return ConfigurationManager.AppSettings["LOG_EXCEPTION"] ?? string.Empty; }
		}
	}

	/// <summary>
	/// The request header of the exception log server's web requests (Log.SendToServer), whose bytes
	/// travel base64 as the request's trans code.
	/// </summary>
	internal static class EncDecUtilityHelper {
		/// <summary>The header of a web request: the ASCII bytes of its command id.</summary>
		public static byte[] GenerateWebRqstHeader(string commandId) {
			return Encoding.ASCII.GetBytes(commandId ?? string.Empty);
		}

		/// <summary>
		/// The header's authentication part. Nothing is added to it (AppLogger.SendExceptionLog
		/// sends the trans code alone), so the header is left as generated.
		/// </summary>
		public static void CreateRequestHeaderForAuth(byte[] header) {
		}
	}
}
