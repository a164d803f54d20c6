/*
 * Looks up the current tick for a scrip in one exchange's market-watch collection, chosen by an
 * exchange code string. It also writes the alert archive collection to a binary file in the
 * alert-to-trade user folder, and raises a module-visibility event with false when the alert group
 * closes. The archive write reads the static OpenAlertList.colAlertArchieve at the moment it is
 * called.
 */
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Returns null when exCode is null or not one of the eight codes in the switch, or when
		/// scripCode is not in that exchange's AddedMarketWatch. Each code maps to one exchange
		/// object, for example "NSE_OPT" reads NFExchange and "BSE_EQ" reads RMExchange.
		/// </summary>
		public Tick GetTick(string exCode, string scripCode)
		{
			Tick result = null;
			if (exCode != null)
			{
				switch (exCode)
				{
				case "NSE_FO":
					if (FeedServerExchanges.NCExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.NCExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				case "BSE_CUR":
					if (FeedServerExchanges.BCExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.BCExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				case "NSE_OPT":
					if (FeedServerExchanges.NFExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.NFExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				case "BSE_COM":
					if (FeedServerExchanges.BFExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.BFExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				case "NSE_COM":
					if (FeedServerExchanges.MXExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.MXExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				case "BSE_FO":
					if (FeedServerExchanges.NXExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.NXExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				case "NSE_CUR":
					if (FeedServerExchanges.RNExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.RNExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				case "BSE_EQ":
					if (FeedServerExchanges.RMExchange.AddedMarketWatch.ContainsKey(scripCode))
					{
						result = FeedServerExchanges.RMExchange.AddedMarketWatch[scripCode].Tick;
					}
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Any exception is logged and swallowed, so the caller cannot tell whether the archive was
		/// saved.
		/// </summary>
		public void SerializeAlertArchieveData()
		{
			FileStream fileStream = null;
			try
			{
				// Takes the parent of the user-defined folder, after trimming trailing characters
				// from a resource string, and makes sure it exists along with the folder itself
				// before the file is opened.
				string path = Directory.GetParent(FoldersPath.Reference.AlertToTradeUserDefinedFolderPath.TrimEnd(ResourceStrings.Get(6615).ToCharArray())).ToString();
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				if (!Directory.Exists(FoldersPath.Reference.AlertToTradeUserDefinedFolderPath))
				{
					Directory.CreateDirectory(FoldersPath.Reference.AlertToTradeUserDefinedFolderPath);
				}
				// FileMode.Create truncates an existing file, so each call replaces the whole
				// archive.
				fileStream = new FileStream(Path.Combine(FoldersPath.Reference.AlertToTradeUserDefinedFolderPath, ResourceStrings.Get(52575)), FileMode.Create);
				new BinaryFormatter().Serialize(fileStream, OpenAlertList.colAlertArchieve);
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.Error(ResourceStrings.Get(52610) + exception.Message + ResourceStrings.Get(440) + exception.StackTrace);
			}
			finally
			{
				// Closes the stream even when serialization throws; it is still null if the
				// failure came before the file opened.
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}

		private void AlertGroupClosing()
		{
			GeneralEvents.Reference.RaiseModuleVisibility(this, ResourceStrings.Get(52991), false);
		}
	}
}
