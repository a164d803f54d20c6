using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// FeedServer's reconnect of its request link and its feed sign-in, which CRawClient's connect and disconnect
    /// handlers call.
    /// </summary>
    public partial class FeedServer
    {
        /// <summary>
        /// Opens the request (secondary) link again; CRawClient calls it when that link dropped or failed to connect.
        /// </summary>
        internal void Reconnect()
        {
            try
            {
                SecondarySocketInitialize();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends the feed server's sign-in of the session on the primary link (or the secondary), in the layout of
        /// the feed requests (ChartSettingsNew's BuiltRequestString): "T=T", the session id, the LogOn code, the
        /// password, "T" and the connection id, joined by RequestSplit and ended by RequestEnd.
        /// </summary>
        internal void SendFeedServerAuth(string password, bool isSecondary)
        {
            try
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
                buffer.Append((int)Constants.RequestTranCode.LogOn).Append(Constants.RequestSplit).Append(password).Append(Constants.RequestSplit);
                buffer.Append("T").Append(Constants.RequestSplit);
                buffer.Append(ConnId).Append(Constants.RequestEnd);
                (isSecondary ? SecClient : PrimClient).SendRequest(buffer.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }
    }
}
