namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Puts the messages of the client's screens (a scanner's order confirmations) on the main window's message board.
    /// </summary>
    internal static class TTMessagesHandler
    {
        /// <summary>Shows message in the order confirmation board of the message board; sender is the screen it came from.</summary>
        internal static void SendMBMessage(string message, object sender)
        {
            MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(message);
        }
    }
}
