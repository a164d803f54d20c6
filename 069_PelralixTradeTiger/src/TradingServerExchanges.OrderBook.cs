using Pelralix.TradeTiger.MessageBoard;

namespace Pelralix.TradeTiger
{
    public partial class TradingServerExchanges
    {
        /// <summary>
        /// The message board lines the segment links' report error handlers write.
        /// </summary>
        private static class MessageBoardService
        {
            /// <summary>
            /// Writes a report error text as a line of the message board's order confirmation board.
            /// </summary>
            public static void AppendMessageBoard(MessageBoardControl board, string message)
            {
                board.InsertInOrderConfirmationBoard(message);
            }
        }
    }
}
