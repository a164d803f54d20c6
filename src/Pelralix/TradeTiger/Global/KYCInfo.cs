/*
 * Carries two message shapes: KYCInfo, the KYC hand-shake request with payload, submission id,
 * encryption settings and switch-request fields, and GenerateAccessToken, an access-token reply
 * with token, lifetime and type. Every value, including the GCM flag, IV size and expiry, is held
 * as a string, so nothing is parsed or checked here.
 */
namespace Pelralix.TradeTiger.Global
{
    public class KYCInfo
    {
        public KYCInfo()
        { }

        private string _payLoad;
        public string payLoad
        {
            get { return _payLoad; }
            set { _payLoad = value; }
        }
        private string _uniqueSubmissionID;
        public string uniqueSubmissionID
        {
            get { return _uniqueSubmissionID; }
            set { _uniqueSubmissionID = value; }
        }

        /// <summary>
        /// Kept as text; this class does no conversion to a flag.
        /// </summary>
        private string _IsGCMEncryption;
        public string IsGCMEncryption
        {
            get { return _IsGCMEncryption; }
            set { _IsGCMEncryption = value; }
        }

        /// <summary>
        /// The IV size is text and is not checked to be numeric or positive.
        /// </summary>
        private string _SizeOfIV;
        public string SizeOfIV
        {
            get { return _SizeOfIV; }
            set { _SizeOfIV = value; }
        }

        /// <summary>
        /// The fields of the switch (KYC hand-shake) request.
        /// </summary>
        public string Data { get; set; }
        public string body { get; set; }
        public string producttype { get; set; }
        public string messageNumber { get; set; }

    }
    public class GenerateAccessToken
    {
        public GenerateAccessToken()
        { }

        private string _access_token;
        public string access_token
        {
            get { return _access_token; }
            set { _access_token = value; }
        }

        /// <summary>
        /// Any arithmetic on the lifetime needs a parse first, which fails on empty or non-numeric
        /// text.
        /// </summary>
        private string _expires_in;
        public string expires_in
        {
            get { return _expires_in; }
            set { _expires_in = value; }
        }

        private string _token_type;
        public string token_type
        {
            get { return _token_type; }
            set { _token_type = value; }
        }
    }
}
