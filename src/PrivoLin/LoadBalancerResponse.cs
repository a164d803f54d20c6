/*
 * Returns an error code together with a string payload and its compression flag, in the same
 * data-contract shape as the request type plus ErrorCode. All three properties simply wrap fields,
 * and the constructor sets them together.
 */
using System.Runtime.Serialization;

namespace PrivoLin
{
    [DataContract]
    public class LoadBalancerResponse
    {
        private string _data;
        private bool _iscompressed;
        private int _errorCode;

        [DataMember]
        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        [DataMember]
        public bool Iscompressed
        {
            get
            {
                return _iscompressed;
            }
            set
            {
                _iscompressed = value;
            }
        }

         /// <summary>
         /// No Order is given here, so the serializer writes these three members alphabetically:
         /// Data, ErrorCode, Iscompressed.
         /// </summary>
         [DataMember]
        public int ErrorCode
        {
            get
            {
                return _errorCode;
            }
            set
            {
                _errorCode = value;
            }
        }

        public LoadBalancerResponse(int errorCode, string data, bool isCompressed)
        {
            ErrorCode = errorCode;
            Data = data;
            Iscompressed = isCompressed;
        }
    }
}
