/*
 * Describes one server entry as a data contract of five strings: user type, server type, name, IP
 * and primary port. Each is a plain field wrapper filled by the constructor. The explicit Order
 * values make the serialized member sequence follow the constructor's parameter order instead of
 * the alphabetical default.
 */
using System.Runtime.Serialization;

namespace PrivoLin
{
    [DataContract]
    public class ServerDetails
    {
        private string _userType;
        private string _serverType;
        private string _serverName;
        private string _serverIP;
        private string _portprimary;

        /// <summary>
        /// Order 0 puts UserType first. Without Order values the serializer would sort members
        /// alphabetically, starting with PortPrimary and ending with UserType.
        /// </summary>
        [DataMember(Order = 0)]
        public string UserType
        {
            get
            {
                return _userType;
            }
            set
            {
                _userType = value;
            }
        }

        [DataMember(Order = 1)]
        public string ServerType
        {
            get
            {
                return _serverType;
            }
            set
            {
                _serverType = value;
            }
        }

        [DataMember(Order = 2)]
        public string ServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                _serverName = value;
            }
        }

        [DataMember(Order = 3)]
        public string ServerIP
        {
            get
            {
                return _serverIP;
            }
            set
            {
                _serverIP = value;
            }
        }

        /// <summary>
        /// The port is held as a string, so nothing here checks that it is numeric or within the
        /// port range.
        /// </summary>
        [DataMember(Order = 4)]
        public string PortPrimary
        {
            get
            {
                return _portprimary;
            }
            set
            {
                _portprimary = value;
            }
        }

        public ServerDetails(string userType, string serverType, string serverName, string serverIP, string portPrimary)
        {
            UserType = userType;
            ServerType = serverType;
            ServerName = serverName;
            ServerIP = serverIP;
            PortPrimary = portPrimary;
        }
    }
}
