using System;
using A;

namespace Pelralix.TradeTiger.TS.Commodity
{
	public class OrderResponse
	{
		public bool IsParsed
		{
			get
			{
				return this.isParsed;
			}
			set
			{
				this.isParsed = value;
			}
		}

		public string ServerTime
		{
			get
			{
				return this.serverTime;
			}
			set
			{
				this.serverTime = value;
			}
		}

		public string OrderID
		{
			get
			{
				return this.orderId;
			}
			set
			{
				this.orderId = value;
			}
		}

		public string RMSCode
		{
			get
			{
				return this.rmsCode;
			}
			set
			{
				this.rmsCode = value;
			}
		}

		public string Status
		{
			get
			{
				return this.status;
			}
			set
			{
				this.status = value;
			}
		}

		public string ErrorMsg
		{
			get
			{
				return this.errorMsg;
			}
			set
			{
				this.errorMsg = value;
			}
		}

		public OrderResponse()
		{
		}

		public OrderResponse(string param)
		{
			string[] parts = LHCB.A(param, new char[]{'|'});
			JICB.A(this, false);
			try
			{
				OICB.A(this, parts[0]);
				NICB.A(this, parts[1]);
				MICB.A(this, parts[2]);
				LICB.A(this, parts[3]);
				KICB.A(this, parts[4]);
				JICB.A(this, true);
			}
			catch (Exception)
			{
				JICB.A(this, false);
			}
		}

		private bool isParsed;

		private string serverTime;

		private string orderId;

		private string rmsCode;

		private string status;

		private string errorMsg;
	}
}
