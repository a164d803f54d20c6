/*
 * Data contract carrying an ISP type and login id, each serialized under its property name.
 */
using System.Runtime.Serialization;

namespace CyneDor
{
	[DataContract]
	public class ServerRequest
	{
		string _ispType;
		string _loginId;

		[DataMember]
		public string ISPType
		{
			get { return _ispType; }
			set { _ispType = value; }
		}

		[DataMember]
		public string LoginId
		{
			get { return _loginId; }
			set { _loginId = value; }
		}

	}
}
