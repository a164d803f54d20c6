/*
 * Holds a request whose fields, except Parameter, are filled once from session-wide values when
 * the object is built and are read-only to callers afterwards. The constructor copies the login,
 * customer code, DP id and fixed codes, so a request built before those globals change keeps the
 * old values. Parameter is the only property with a public setter and stays null until a caller
 * sets it.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.ReportServices
{
	internal class DFTRequest : IDFTRequest
	{
		private string loginId;
		private long custId;
		private short channelCode;
		private short actionType;
		private string dpId;
		private string dpClientId;
		private string pan;
		private string deviceId;
		private string parameter;

		/// <summary>
		/// Reads UserInfo and Utility at construction time; Convert.ToInt64 throws if ClientCode
		/// cannot convert to a 64-bit integer, so no half-filled request is produced.
		/// </summary>
		public DFTRequest()
		{
			this.LoginId = UserInfo.LoginID;
			this.CustId = System.Convert.ToInt64(Utility.ClientCode);
			this.ActionType = 1001;
			// The enum value is cast to short to fit the ChannelCode field.
			this.ChannelCode = (short)Pelralix.TradeTiger.Global.DFT.ChannelCodeNew.TT;
			this.DPId = UserInfo.DP_ID1;
			// DPClientId and PAN start as empty strings, not null.
			this.DPClientId = string.Empty;
			this.PAN = string.Empty;
			// DeviceId is stored as the text "2", not as a number.
			this.DeviceId = 2.ToString();
		}

		public string LoginId
		{
			get
			{
				return this.loginId;
			}
			private set
			{
				this.loginId = value;
			}
		}

		public long CustId
		{
			get
			{
				return this.custId;
			}
			private set
			{
				this.custId = value;
			}
		}

		public short ChannelCode
		{
			get
			{
				return this.channelCode;
			}
			private set
			{
				this.channelCode = value;
			}
		}

		public short ActionType
		{
			get
			{
				return this.actionType;
			}
			private set
			{
				this.actionType = value;
			}
		}

		public string DPId
		{
			get
			{
				return this.dpId;
			}
			private set
			{
				this.dpId = value;
			}
		}

		public string DPClientId
		{
			get
			{
				return this.dpClientId;
			}
			private set
			{
				this.dpClientId = value;
			}
		}

		public string PAN
		{
			get
			{
				return this.pan;
			}
			private set
			{
				this.pan = value;
			}
		}

		public string DeviceId
		{
			get
			{
				return this.deviceId;
			}
			private set
			{
				this.deviceId = value;
			}
		}

		/// <summary>
		/// No default is set here, so Parameter is null until assigned.
		/// </summary>
		public string Parameter
		{
			get
			{
				return this.parameter;
			}
			set
			{
				this.parameter = value;
			}
		}
	}
}
