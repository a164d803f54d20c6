namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The head of a news request: the start marker, the news module code and the session, ahead
    /// of the request's own fields.
    /// </summary>
    public class HeaderRequest
    {
        public override string ToString()
        {
            return CConstants.StartDelimeter + CConstants.NewsModule + CConstants.Seperator + CConstants.SessionID + CConstants.DataDelimeter;
        }
    }
}
