using System;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		public void RequestForMarketStatus()
		{
			try
			{
				// Covers the same seven segments, in the same order, as the startup feed loop.
				for (int marketcount = 0; marketcount < 7; marketcount++)
				{
					string statusCode = 3001.ToString();
					string exchSegment = string.Empty;
					switch (marketcount)
					{
						case 0:
							exchSegment = Constants.IndexIdentifierNC;
							// continue skips both the message and the send for segments that do
							// not apply to the running AppID. Commodity builds request only MX and
							// BF, securities builds request everything except MX, and BF is always
							// requested.
							if (Constants.AppID == Constants.AppIDs.TTCommodity)
							{
								continue;
							}
							break;
						case 1:
							exchSegment = Constants.IndexIdentifierBC;
							if (Constants.AppID == Constants.AppIDs.TTCommodity)
							{
								continue;
							}
							break;
						case 2:
							exchSegment = Constants.IndexIdentifierNF;
							if (Constants.AppID == Constants.AppIDs.TTCommodity)
							{
								continue;
							}
							break;

						case 3:
							exchSegment = Constants.IndexIdentifierMX;
							if (Constants.AppID == Constants.AppIDs.TTSecurities)
							{
								continue;
							}
							break;
						case 4:
							exchSegment = Constants.IndexIdentifierBF;
							break;
						case 5:
							exchSegment = Constants.IndexIdentifierRN;
							if (Constants.AppID == Constants.AppIDs.TTCommodity)
							{
								continue;
							}
							break;
						case 6:
							exchSegment = Constants.IndexIdentifierRM;
							if (Constants.AppID == Constants.AppIDs.TTCommodity)
							{
								continue;
							}
							break;
					}

					// One status message is sent per segment, using MarketStatusScrip in place of
					// a real scrip code.
					StringBuilder sbuild = new StringBuilder();
					sbuild.Append(Constants.RequestID).Append("~");
					sbuild.Append(Constants.SessionID).Append("~");
					sbuild.Append(statusCode).Append("~");
					sbuild.Append(statusCode.ToString() + exchSegment).Append("~");
					sbuild.Append(Constants.ALLDATAINTERVAL).Append("~");
					sbuild.Append(exchSegment);
					sbuild.Append(Constants.ScripSeparator).Append(Constants.MarketStatusScrip);
					sbuild.Append("~").Append(Constants.RequestTerminator);
					FeedServer.SendRequestForTradeWatch(sbuild.ToString(), false);
				}
			}
			catch (Exception exp)
			{
				Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
			}
		}
	}
}
