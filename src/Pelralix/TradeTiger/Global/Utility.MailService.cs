using System.ServiceModel;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The mail service the tools send their mails through, and the caption of their messages (read
    /// as Global.Functions by the tools, the name GraphDataItem also gives Utility).
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// A client on the endpoint the program's configuration gives for IMailService.
        /// </summary>
        public static MailServiceClient GetMailServiceClient()
        {
            return new MailServiceClient();
        }

        /// <summary>
        /// Closes the client; a faulted one is aborted, and one that is already closed (or null) is
        /// left as it is, so callers may close twice.
        /// </summary>
        public static void CloseMailServiceClient(MailServiceClient client)
        {
            if (client == null || client.State == CommunicationState.Closed)
            {
                return;
            }
            if (client.State == CommunicationState.Faulted)
            {
                client.Abort();
                return;
            }
            try
            {
                client.Close();
            }
            catch (CommunicationException)
            {
                client.Abort();
            }
            catch (System.TimeoutException)
            {
                client.Abort();
            }
        }

        /// <summary>
        /// The caption of the messaging screens' message boxes.
        /// </summary>
        public static string GetMessagingSystemsResources()
        {
            return Constants.MessageBoxCaption;
        }
    }
}
