namespace Pelralix.TradeTiger.Global
{
    public static partial class GlobalMethods
    {
        /// <summary>
        /// A message-board line of a master download (FeedServerExchanges.OnMasterCompletedUpdate): it goes on the main
        /// window's message board, as the connection's status lines do (MessageBoardControl.InsertInOrderConfirmationBoard).
        /// </summary>
        public static void InsertMessage(string message)
        {
            MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(message);
        }
    }
}
