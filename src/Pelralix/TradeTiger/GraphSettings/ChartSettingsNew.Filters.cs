using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
	public partial class ChartSettingsNew
	{
		/// <summary>
		/// Holds the chart settings so a font list can be searched for the configured FontName.
		/// </summary>
		private sealed class FontFamilyFilter
		{
			public ChartSettings chartSettings;

			/// <summary>
			/// Name equality is exact. A difference in case or spacing means no font is found.
			/// </summary>
			internal bool Matches(System.Drawing.FontFamily a)
			{
				return a.Name == this.chartSettings.FontName;
			}
		}

		/// <summary>
		/// Filters alerts by one date. Because both sides are nullable, a null alertDate matches
		/// alerts that have no date.
		/// </summary>
		private sealed class AlertDateFilter
		{
			public DateTime? alertDate;

			internal bool Matches(AlertList a)
			{
				return a.AlertDate == this.alertDate;
			}
		}

		/// <summary>
		/// Matches alerts that share the captured alert's Fav_Id. Two null Fav_Ids count as equal.
		/// </summary>
		private sealed class AlertFavMatch1
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch2
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch3
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch4
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch5
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch6
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch7
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch8
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch9
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}

		private sealed class AlertFavMatch10
		{
			public AlertList alert;

			internal bool Matches(AlertList a)
			{
				return a.Fav_Id == this.alert.Fav_Id;
			}
		}
	}
}
