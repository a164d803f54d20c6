// Stand-in for the SMS gateway that the messenger's "Send SMS" goes through (Global's Utility.SendSMS,
// called by Messenger.OnSendSMSClick). The gateway is not available here, so
// nothing is sent: the answer says so, and the messenger reports it as it reports every send.
namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        public static string SendSMS(string contactNames, string message)
        {
            return "not sent to " + contactNames + ": no SMS gateway is available";
        }
    }
}
