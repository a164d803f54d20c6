/*
 * Holds a string payload and a flag saying whether it is compressed, as a data contract. Both
 * properties are serialized under their own names, and the constructor sets them together.
 */
using System.Runtime.Serialization;

namespace PrivoLin
{
    [DataContract]
    public class LoadBalancerRequest
    {
        private string _data;
        private bool _iscompressed;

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
        /// Deserialization skips this constructor, so both values then come only from the message.
        /// </summary>
        public LoadBalancerRequest(string data, bool isCompressed)
        {
            Data = data;
            Iscompressed = isCompressed;
        }
    }
}
