/*
 * Gathers the current login ID, customer ID and machine MAC address, plus a fixed channel value,
 * into a session-validation request when constructed.
 */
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
				MacAddress = Utility.MacAddress();
				loginID = UserInfo.LoginId;
				// A non-numeric CustomerID leaves custID at 0 instead of throwing.
				if (!string.IsNullOrWhiteSpace(UserInfo.CustomerID))
					Int64.TryParse(UserInfo.CustomerID, out custID);
				else
					custID = 0;

				ChannelID = 1001;
			}
			catch (FormatException fe)
			{
				TTLogger.Log(GeneralEvents.Reference, null, fe.ToString());
			}
			catch (Exception ex)
			{
				TTLogger.Log(GeneralEvents.Reference, null, ex.ToString());
			}

		}
	}
}
