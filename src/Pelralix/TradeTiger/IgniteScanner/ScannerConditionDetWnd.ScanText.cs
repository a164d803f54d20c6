namespace Pelralix.TradeTiger.IgniteScanner
{
	using A;
	using Pelralix.TradeTiger.Global;
	using System;
	using System.Collections;
	using System.Linq;
	using System.Text;

	// BasicScan's time frame and two texts of a scan registration (the picked index names and the operator text): the
	// window's registration step (ScannerConditionDetWnd.DRR.A) reads them (the time frame through ONS).
	public partial class ScannerConditionDetWnd
	{
		/// <summary>
		/// Reads the timeframe from the control held in cmbBarFromDateAxis and converts it to the enum. Intraday is
		/// the fallback when the text can't be turned into an enum value; the failure is logged and
		/// the caller still gets a usable timeframe.
		/// </summary>
		public Constants.IgniteScannerTimeFrame GetScannerTimeFrame()
		{
			Constants.IgniteScannerTimeFrame result = Constants.IgniteScannerTimeFrame.Intraday;
			try
			{
				result = Utility.ParseEnumValue<Constants.IgniteScannerTimeFrame>(BVR.A(GZR.A(this.cmbBarFromDateAxis)), false);
			}
			catch (Exception ex)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(19570) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
			}
			return result;
		}
		/// <summary>
		/// Builds a comma-joined list of the index codes picked in chkCmbIndices. The starting value is
		/// returned unchanged when VMS.A() is true, when chkCmbIndices's display text matches the compared
		/// value, or when building the list throws.
		/// </summary>
		private string GetSelectedIndexNames()
		{
			string result = USR.A(16887);
			try
			{
				if (!VMS.A())
				{
					if (QUR.A(POS.A(this.chkCmbIndices), USR.A(16354)))
					{
						result = OOS.A(USR.A(16361), ((IEnumerable)ALS.A(this.chkCmbIndices)).OfType<Pelralix.TradeTiger.Global.IndexCode>().Select(new Func<Pelralix.TradeTiger.Global.IndexCode, string>(c.hs.A)));
					}
				}
			}
			catch (Exception ex)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(19629) + NVR.A(ex));
			}
			return result;
		}
		/// <summary>
		/// Adds operator text to sb based on the pair of values read through KUR and IUR. The first
		/// block tests KUR against one value and then IUR against several. The second block tests
		/// the same pair with the roles swapped, so both orderings of the pair get text. More than
		/// one branch can fire, and each match appends through QOS.A. On any error, sb is returned
		/// with whatever was appended before the failure.
		/// </summary>
		private static StringBuilder AppendOperatorText(Condition obj, StringBuilder sb)
		{
			try
			{
				if (GVR.A(ZUR.A(KUR.A(obj)), USR.A(19683)))
				{
					if (GVR.A(ZUR.A(IUR.A(obj)), USR.A(714)))
					{
						sb = QOS.A(sb, USR.A(19700), USR.A(19713));
					}
					if (GVR.A(ZUR.A(IUR.A(obj)), USR.A(19728)))
					{
						sb = QOS.A(sb, USR.A(19743), USR.A(19756));
					}
					if (GVR.A(ZUR.A(IUR.A(obj)), USR.A(19771)))
					{
						sb = QOS.A(sb, USR.A(19786), USR.A(19799));
					}
					if (GVR.A(ZUR.A(IUR.A(obj)), USR.A(19814)))
					{
						sb = QOS.A(sb, USR.A(19833), USR.A(19846));
					}
					if (GVR.A(ZUR.A(IUR.A(obj)), USR.A(19861)))
					{
						sb = QOS.A(sb, USR.A(19882), USR.A(19893));
					}
					if (GVR.A(ZUR.A(IUR.A(obj)), USR.A(19906)))
					{
						sb = QOS.A(sb, USR.A(19917), USR.A(19932));
					}
				}
				if (GVR.A(ZUR.A(IUR.A(obj)), USR.A(19683)))
				{
					if (GVR.A(ZUR.A(KUR.A(obj)), USR.A(19728)))
					{
						sb = QOS.A(sb, USR.A(19743), USR.A(19756));
					}
					if (GVR.A(ZUR.A(KUR.A(obj)), USR.A(19771)))
					{
						sb = QOS.A(sb, USR.A(19786), USR.A(19799));
					}
				}
			}
			catch (Exception ex)
			{
				KVR.A(GeneralEvents.Reference, null, USR.A(19949) + NVR.A(ex) + USR.A(361) + MVR.A(ex));
			}
			return sb;
		}
	}
}
