/*
 * Response record derived from DFTResponse that carries an error code, request id, transaction
 * codes and a payload. The payload arrives as Base64 text through resData and is kept only as the
 * decoded bytes in ResData.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	public class DFTWebResponseNew : DFTResponse
	{
		private string _errorCode;
		public byte[] ResData;
		private string _reqID;
		private string _transCode;
		private string _subTCode;

		public DFTWebResponseNew()
		{
		}

		public string errorCode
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

		public string resData
		{
			set
			{
				// FromBase64String throws on text that is not valid Base64, and ResData then keeps
				// its earlier value.
				byte[] bytes = System.Convert.FromBase64String(value);
				this.ResData = bytes;
			}
		}

		public string reqID
		{
			get
			{
				return _reqID;
			}
			set
			{
				_reqID = value;
			}
		}

		public string transCode
		{
			get
			{
				return _transCode;
			}
			set
			{
				_transCode = value;
			}
		}

		public string subTCode
		{
			get
			{
				return _subTCode;
			}
			set
			{
				_subTCode = value;
			}
		}
	}
}
