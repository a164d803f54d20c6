/*
 * Pairs a transaction code string with a string array of values, both plain settable properties.
 */
namespace Pelralix.Chat
{
    public class MessengerData
    {
        private string transcode;
        private string[] value;
        public string TransCode { get { return transcode; } set { transcode = value; } }
        public string[] Value { get { return value; } set { this.value = value; } }

        public MessengerData()
        { 
        }
    }
}
