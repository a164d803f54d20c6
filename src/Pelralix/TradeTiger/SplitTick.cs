using System;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The payloads of the feed link's raw packets (FeedServerExchanges.PutInByteQ) split into their messages: the
    /// feed's text messages, each ended by EOT as on the text link, each integrated as one message of a combined packet
    /// (CRawClient.IntegrateSplitMessage). The payloads wait in a queue that one background thread empties.
    /// </summary>
    internal sealed class SplitTick
    {
        internal static readonly SplitTick Instance = new SplitTick();

        private readonly CQueue<byte[]> transactions = new CQueue<byte[]>("SplitTick");

        private SplitTick()
        {
            new Thread(SplitTransactions) { IsBackground = true, Name = "SplitTick" }.Start();
        }

        internal void AddTransactionToQueue(byte[] transaction)
        {
            transactions.EnQueue(transaction);
        }

        private void SplitTransactions()
        {
            while (true)
            {
                byte[] transaction = transactions.DeQueue();
                try
                {
                    foreach (string message in Encoding.Default.GetString(transaction).Split(new[] { Constants.EOT }, StringSplitOptions.RemoveEmptyEntries))
                        CRawClient.IntegrateSplitMessage(message);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FatalError("SplitTick " + ex);
                }
            }
        }
    }
}
