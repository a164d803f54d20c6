using Pelralix.TradeTiger.Global.DFT;
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
	public class SessionValidatorRequest
	{
		public string MacAddress;
		public string loginID;
		public long custID;
		public short ChannelID;

		public SessionValidatorRequest()
		{
			try
			{
				MacAddress = BackendInfo.MachineAddress;
				loginID = LocalCache.Instance.Get<string>(CacheKey.LoginID);
				// A blank customer ID, or one that fails TryParse, leaves custID at 0.
				if (!string.IsNullOrWhiteSpace(LocalCache.Instance.Get<string>(CacheKey.CustID)))
					Int64.TryParse(LocalCache.Instance.Get<string>(CacheKey.CustID), out custID);
				else
					custID = 0;

				// Fixed channel value sent with every session check.
				ChannelID = 1001;
			}
			catch (FormatException fe)
			{
				// Failures are only logged. Fields not yet set keep their defaults (null, 0).
				TTLogger.Log(GeneralEvents.Reference, null, fe.ToString());
			}
			catch (Exception ex)
			{
				TTLogger.Log(GeneralEvents.Reference, null, ex.ToString());
			}

		}
	}
}
