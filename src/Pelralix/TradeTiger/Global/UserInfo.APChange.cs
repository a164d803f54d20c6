namespace Pelralix.TradeTiger.Global
{
    public static partial class UserInfo
    {
        /// <summary>
        /// The user's authorised person (sub-broker) details the feedback screen sends to the mail service:
        /// the sub-broker's ID, account ID and login ID, joined with the program's delimiter.
        /// </summary>
        public static string GetAPChangeDetails()
        {
            return string.Join(Constants.Delimiter, SubBrokerID, SubBrokerAccountID, SubBrokerLoginID);
        }
    }
}
