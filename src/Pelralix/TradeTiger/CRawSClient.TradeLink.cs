using System.Text;
using Pelralix.RawSocket;

namespace Pelralix.TradeTiger
{
    public partial class CRawSClient
    {
        /// <summary>The text of a reply whose end has not come yet.</summary>
        private readonly StringBuilder reply = new StringBuilder();

        /// <summary>
        /// Joins what the link hands on (OnDataIn, cut at its EOL) into whole replies, as the feed link (CRawClient) joins
        /// its messages: a part without its end is kept, the part that ends a reply completes it. Returns the whole reply's
        /// fields, split on '|' as the feed link splits its messages (Name=Value pairs, header first); null while the
        /// reply is not whole.
        /// </summary>
        public string[] TakeReply(DataInEventArgs e)
        {
            lock (reply)
            {
                reply.Append(e.Text);
                if (!e.EOL)
                {
                    return null;
                }
                string text = reply.ToString();
                reply.Clear();
                return text.Split('|');
            }
        }
    }
}
