using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The text conversion that the stay-signed-in and auto-login requests (MainWindow.BuildStaySignInRequest, AutoLogIn) use to take the
    /// session ID from the request header.
    /// </summary>
    public static class Utf
    {
        /// <summary>
        /// The session ID of a header: the header text's length in UTF-8 bytes (Constants.SessionID is an int).
        /// </summary>
        public static int ConvertTo_UTF8(string value)
        {
            return Encoding.UTF8.GetByteCount(value ?? string.Empty);
        }
    }

    /// <summary>
    /// Reads the exchange segments of a saved sign-in (StayLoggedIn.Segments) for Constants.ExchangeSegments.
    /// </summary>
    public sealed class SegmentParser
    {
        /// <summary>The one parser.</summary>
        public static readonly SegmentParser Instance = new SegmentParser();

        /// <summary>
        /// The saved segments as the comma-separated list Constants.ExchangeSegments holds, each trimmed, empty ones dropped.
        /// </summary>
        public string Parse(string segments)
        {
            if (string.IsNullOrEmpty(segments))
            {
                return string.Empty;
            }
            string[] parts = segments.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim();
            }
            return string.Join(",", parts);
        }
    }
}
