namespace Pelralix.TradeTiger.Global
{
    public static partial class GlobalMethods
    {
        /// <summary>
        /// A message-board line of a master download (069 FeedServerExchanges.OnMasterCompletedUpdate): no file shows the
        /// board's side of it, so it is written to the log.
        /// </summary>
        public static void InsertMessage(string message)
        {
            GeneralEvents.Reference.Debug(message);
        }
    }
}
