/*
 * Plain data shapes for a dormancy exchange: a client request, an admin request, and a response
 * whose data nests the client code, UIN and an authorization block.
 */
namespace Pelralix.TradeTiger.Global
{
    public class DormancyReq
    {
        public DormancyReq()
        { }

        private string _ClientCode;
        public string ClientCode
        {
            get { return _ClientCode; }
            set { _ClientCode = value; }
        }
        public string encryptedKey { get; set; }
    }

    public class DormancyAdminReq
    {
        public DormancyAdminReq()
        { }

        private string _User;
        /// <summary>
        /// Username reads and writes the differently named _User field.
        /// </summary>
        public string Username
        {
            get { return _User; }
            set { _User = value; }
        }
        public string customerId { get; set; }
    }

    public class DormancyResponse
    {
        public DormancyResponse()
        { }

        /// <summary>
        /// Both are plain strings rather than a bool or a collection.
        /// </summary>
        public string success;
        public string errors;
        public DormancyData data;

    }

    public class DormancyData
    {
        public DormancyData()
        { }

        public string ClientCode;
        public string UIN;
        /// <summary>
        /// Reached as response.data.AuthorizeResponse; no constructor fills any level, so each may
        /// be null.
        /// </summary>
        public DormancyAuthorizeResponse AuthorizeResponse;
    }

    public class DormancyAuthorizeResponse
    {
        public DormancyAuthorizeResponse()
        { }

        public string Url;
        public string Code;
        public string State;
    }
}
