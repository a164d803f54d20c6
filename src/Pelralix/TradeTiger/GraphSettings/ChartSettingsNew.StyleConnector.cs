/*
 * Wires event handlers onto CheckBox and Button elements that WPF creates from styles or templates
 * of the ChartSettingsNew window. It also holds small predicate and selector methods over chart
 * tools, alerts, tool menus, booklets, pages and zone rectangles. Connect receives a connection id
 * and the created element, and attaches one of five handler sets chosen by that id. The instance
 * predicates compare a tool against the current graph container's instance id or chart key, so
 * graphcontainer and its ChartInfo must be set before they run. BookletFilter and PageFilter each
 * carry one captured value that Matches compares against, and StaticFilters exposes stateless
 * checks through one shared Instance.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Properties;

namespace Pelralix.TradeTiger.GraphSettings
{
	public partial class ChartSettingsNew : System.Windows.Window, global::System.Windows.Markup.IStyleConnector
	{
		/// <summary>
		/// WPF calls this once for each connected element inside a style or template. The id picks
		/// which handlers to attach, and any id other than 65, 461, 464, 502 or 503 returns without
		/// attaching anything. Each branch casts target to the control type it expects, so an
		/// element of another type at that id raises InvalidCastException.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode, global::System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		void global::System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
		{
			int num = connectionId;
			// Ids up to and including 461 are handled in this branch, and higher ids in the else
			// branch.
			if (num <= 461)
			{
				// Id 65 subscribes both Checked and Unchecked on the same CheckBox, so toggling it
				// either way reaches a handler.
				if (num == 65)
				{
					((System.Windows.Controls.CheckBox)target).Checked += new System.Windows.RoutedEventHandler(this.CheckBox_Checked);
					((System.Windows.Controls.CheckBox)target).Unchecked += new System.Windows.RoutedEventHandler(this.CheckBox_Unchecked);
					return;
				}
				// Within the lower group only 461 remains, so any other id, for example 100,
				// returns here.
				if (num != 461)
				{
					return;
				}
				((System.Windows.Controls.CheckBox)target).Click += new System.Windows.RoutedEventHandler(this.chkSelectChartBook_Click);
				return;
			}
			else
			{
				if (num == 464)
				{
					((System.Windows.Controls.Button)target).Click += new System.Windows.RoutedEventHandler(this.btnDeleteFav_Click);
					return;
				}
				// Ids 502 and 503 are a CheckBox and a Button, and both attach to Click, which
				// each control raises when pressed.
				if (num == 502)
				{
					((System.Windows.Controls.CheckBox)target).Click += new System.Windows.RoutedEventHandler(this.chkSelect_Click);
					return;
				}
				// An id above 461 that is not 464, 502 or 503, for example 470, returns with
				// nothing attached.
				if (num != 503)
				{
					return;
				}
				((System.Windows.Controls.Button)target).Click += new System.Windows.RoutedEventHandler(this.Button_Click);
				return;
			}
		}

		/// <summary>
		/// True only when the tool has a non-null GraphInstanceId equal to the current chart's
		/// instanceId. Because of the null check, a tool without an id never matches, even if the
		/// chart's instanceId is also null.
		/// </summary>
		private bool IsCurrentGraphTool1(ITool x)
		{
			return x.GraphInstanceId != null && x.GraphInstanceId == this.graphcontainer.ChartInfo.instanceId;
		}

		/// <summary>
		/// Matches a tool whose FavId is the prefix Tmp joined to the current ChartKey; with
		/// ChartKey "K1" the expected FavId is "TmpK1". The comparison is exact and case-sensitive.
		/// </summary>
		private bool IsTmpTool1(ITool i)
		{
			return i.FavId == "Tmp" + this.graphcontainer.ChartKey;
		}

		/// <summary>
		/// Same scheme with the Trd prefix, so a tool that passes the Tmp test on a chart never
		/// passes this one.
		/// </summary>
		private bool IsTrdTool1(ITool i)
		{
			return i.FavId == "Trd" + this.graphcontainer.ChartKey;
		}

		/// <summary>
		/// Same scheme with the upper-case ZZZ prefix.
		/// </summary>
		private bool IsZzzTool1(ITool i)
		{
			return i.FavId == "ZZZ" + this.graphcontainer.ChartKey;
		}

		/// <summary>
		/// IsTmpTool2, IsTrdTool2 and IsZzzTool2 return the same results as their 1 counterparts.
		/// </summary>
		private bool IsTmpTool2(ITool i)
		{
			return i.FavId == "Tmp" + this.graphcontainer.ChartKey;
		}

		private bool IsTrdTool2(ITool i)
		{
			return i.FavId == "Trd" + this.graphcontainer.ChartKey;
		}

		private bool IsZzzTool2(ITool i)
		{
			return i.FavId == "ZZZ" + this.graphcontainer.ChartKey;
		}

		/// <summary>
		/// Same test as IsCurrentGraphTool1; the four numbered copies give identical results.
		/// </summary>
		private bool IsCurrentGraphTool2(ITool x)
		{
			return x.GraphInstanceId != null && x.GraphInstanceId == this.graphcontainer.ChartInfo.instanceId;
		}

		private bool IsCurrentGraphTool3(ITool x)
		{
			return x.GraphInstanceId != null && x.GraphInstanceId == this.graphcontainer.ChartInfo.instanceId;
		}

		private bool IsCurrentGraphTool4(ITool x)
		{
			return x.GraphInstanceId != null && x.GraphInstanceId == this.graphcontainer.ChartInfo.instanceId;
		}

		/// <summary>
		/// Holds one booklet that must be assigned before Matches runs. A candidate matches only if
		/// both BookletName and BookletId equal that booklet's, so two booklets that share a name
		/// but differ in id are kept apart.
		/// </summary>
		private sealed class BookletFilter
		{
			public ChartBooklet booklet;

			internal bool Matches(ChartBooklet a)
			{
				if (a.BookletName == this.booklet.BookletName)
				{
					return a.BookletId == this.booklet.BookletId;
				}
				return false;
			}
		}

		/// <summary>
		/// Matches pages by both PageName and BookletName in Details, so the same page name inside
		/// another booklet does not match. The page field must be assigned before use.
		/// </summary>
		private sealed class PageFilter
		{
			public ChartPage page;

			internal bool Matches(ChartPage a)
			{
				if (a.Details.PageName == this.page.Details.PageName)
				{
					return a.Details.BookletName == this.page.Details.BookletName;
				}
				return false;
			}
		}

		/// <summary>
		/// Stateless predicates, selectors and message calls shared through the single Instance.
		/// Many members have identical bodies, so the numbered variants can be swapped without
		/// changing results.
		/// </summary>
		private sealed class StaticFilters
		{
			public static readonly StaticFilters Instance = new StaticFilters();

			/// <summary>
			/// Exact, case-sensitive match against the literal FAV_38; IsEditedName2 to 4 do the
			/// same.
			/// </summary>
			internal bool IsEditedName1(string a)
			{
				return a == "FAV_38";
			}

			internal bool IsActiveAlert1(AlertList a)
			{
				return a.IsActive;
			}

			/// <summary>
			/// The second clause is true whether TriggerValue is null or set, so the result equals
			/// TriggerTime.HasValue. An alert with a trigger time returns true whether its value is
			/// 0, 5 or absent.
			/// </summary>
			internal bool HasTriggerTime(AlertList a)
			{
				return a.TriggerTime.HasValue && (a.TriggerValue.HasValue || !(a.TriggerValue > 0m));
			}

			/// <summary>
			/// Menu checks compare KeyToolTip exactly with the literal captions Copy Tool, Paste
			/// Tool and Tool Setting, so a reworded caption stops them matching.
			/// </summary>
			internal bool IsCopyToolMenu1(ToolMenus a)
			{
				return a.KeyToolTip == "Copy Tool";
			}

			internal bool IsPasteToolMenu(ToolMenus a)
			{
				return a.KeyToolTip == "Paste Tool";
			}

			internal bool IsToolSettingMenu(ToolMenus a)
			{
				return a.KeyToolTip == "Tool Setting";
			}

			/// <summary>
			/// Reads Fav_Id.Length directly, so callers must pass alerts whose Fav_Id is non-null;
			/// HasFavId1 to 7 are identical.
			/// </summary>
			internal bool HasFavId1(AlertList a)
			{
				return a.Fav_Id.Length > 0;
			}

			internal bool HasFavId2(AlertList a)
			{
				return a.Fav_Id.Length > 0;
			}

			internal bool HasFavId3(AlertList a)
			{
				return a.Fav_Id.Length > 0;
			}

			internal bool HasFavId4(AlertList a)
			{
				return a.Fav_Id.Length > 0;
			}

			/// <summary>
			/// An alert passes only if it has no trigger time and its TriggerValue is above zero or
			/// absent. A value of 5 returns true, null returns true, and 0 or -1 returns false.
			/// </summary>
			internal bool IsValueAlert(AlertList a)
			{
				return !a.TriggerTime.HasValue && (a.TriggerValue > 0m || !a.TriggerValue.HasValue);
			}

			internal bool HasFavId5(AlertList a)
			{
				return a.Fav_Id.Length > 0;
			}

			internal bool HasFavId6(AlertList a)
			{
				return a.Fav_Id.Length > 0;
			}

			internal bool HasFavId7(AlertList a)
			{
				return a.Fav_Id.Length > 0;
			}

			/// <summary>
			/// Tool checks compare FavId with the same literals that the menu checks use for
			/// KeyToolTip.
			/// </summary>
			internal bool IsToolSettingTool1(ITool a)
			{
				return a.FavId == "Tool Setting";
			}

			internal bool IsPasteTool1(ITool a)
			{
				return a.FavId == "Paste Tool";
			}

			/// <summary>
			/// Type checks compare ToolType with one Constants.ToolType value each; the 1 and 2
			/// variants for horizontal and trend lines are identical.
			/// </summary>
			internal bool IsHorizontalLine1(ITool a)
			{
				return a.ToolType == Constants.ToolType.HorizontalLine;
			}

			internal bool IsCopyTool1(ITool a)
			{
				return a.FavId == "Copy Tool";
			}

			internal bool IsToolSettingTool2(ITool a)
			{
				return a.FavId == "Tool Setting";
			}

			internal bool IsTrendLine1(ITool a)
			{
				return a.ToolType == Constants.ToolType.TrendLine;
			}

			internal bool IsCopyTool2(ITool a)
			{
				return a.FavId == "Copy Tool";
			}

			internal bool IsPasteTool2(ITool a)
			{
				return a.FavId == "Paste Tool";
			}

			internal bool IsVerticalLine1(ITool a)
			{
				return a.ToolType == Constants.ToolType.VerticalLine;
			}

			/// <summary>
			/// Returns true when Fav_Id is the literal Blank. For a null or empty Fav_Id it returns
			/// whether RequestType starts with R, so RequestType must then be non-null; any other
			/// Fav_Id returns false. For example, Fav_Id "" with RequestType "Rx" gives true, and
			/// Fav_Id "F1" gives false.
			/// </summary>
			internal bool IsUnassignedRequest1(AlertList a)
			{
				if (!(a.Fav_Id == "Blank"))
				{
					if (string.IsNullOrEmpty(a.Fav_Id))
					{
						return a.RequestType.StartsWith("R");
					}
					return false;
				}
				return true;
			}

			internal bool IsUnassignedRequest2(AlertList a)
			{
				if (!(a.Fav_Id == "Blank"))
				{
					if (string.IsNullOrEmpty(a.Fav_Id))
					{
						return a.RequestType.StartsWith("R");
					}
					return false;
				}
				return true;
			}

			internal bool IsActiveAlert2(AlertList a)
			{
				return a.IsActive;
			}

			/// <summary>
			/// IsActive and IsTriggered are read as stored; IsActiveAlert1 to 5 are identical.
			/// </summary>
			internal bool IsTriggeredAlert(AlertList a)
			{
				return a.IsTriggered;
			}

			internal bool IsActiveAlert3(AlertList a)
			{
				return a.IsActive;
			}

			/// <summary>
			/// Treats the literal Blank the same as a null or empty Fav_Id, so an alert with Fav_Id
			/// Blank counts as having none. Unlike IsUnassignedRequest, it ignores RequestType;
			/// HasNoFav1 to 3 are identical.
			/// </summary>
			internal bool HasNoFav1(AlertList a)
			{
				if (!(a.Fav_Id == "Blank"))
				{
					return string.IsNullOrEmpty(a.Fav_Id);
				}
				return true;
			}

			internal bool HasNoFav2(AlertList a)
			{
				if (!(a.Fav_Id == "Blank"))
				{
					return string.IsNullOrEmpty(a.Fav_Id);
				}
				return true;
			}

			/// <summary>
			/// Shows the database-access failure text under the Attention title, with one OK
			/// button, an information icon and focus on the first button. The twelve ShowMessage
			/// bodies are identical, so which one is called does not change what the user sees.
			/// </summary>
			internal void ShowMessage1()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage2()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage3()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage4()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage5()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage6()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage7()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage8()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage9()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage10()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage11()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal void ShowMessage12()
			{
				CustomMessageBox.CustomMessageBox.Show(Strings.Database_Access_failed_to_load_Check_whether_database_is_connected_and_check_your_User_Name_, Strings.Attention, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
			}

			internal bool IsEditedName2(string a)
			{
				return a == "FAV_38";
			}

			internal bool IsHorizontalLine2(ITool a)
			{
				return a.ToolType == Constants.ToolType.HorizontalLine;
			}

			internal bool IsTrendLine2(ITool a)
			{
				return a.ToolType == Constants.ToolType.TrendLine;
			}

			/// <summary>
			/// Zone checks sort ZoneRectangleNew items into BuyZone or SellZone by ToolType; a zone
			/// of any other type matches neither.
			/// </summary>
			internal bool IsBuyZone(ZoneRectangleNew a)
			{
				return a.ToolType == Constants.ToolType.BuyZone;
			}

			internal bool IsSellZone(ZoneRectangleNew a)
			{
				return a.ToolType == Constants.ToolType.SellZone;
			}

			/// <summary>
			/// ZoneStart variants return the zone's AxisY1 unchanged, and ZoneEnd variants return
			/// AxisEndY, both as float.
			/// </summary>
			internal float ZoneStart1(ZoneRectangleNew a)
			{
				return a.AxisY1;
			}

			internal float ZoneStart2(ZoneRectangleNew a)
			{
				return a.AxisY1;
			}

			internal float ZoneEnd1(ZoneRectangleNew a)
			{
				return a.AxisEndY;
			}

			internal float ZoneStart3(ZoneRectangleNew a)
			{
				return a.AxisY1;
			}

			internal float ZoneStart4(ZoneRectangleNew a)
			{
				return a.AxisY1;
			}

			internal float ZoneStart5(ZoneRectangleNew a)
			{
				return a.AxisY1;
			}

			internal float ZoneStart6(ZoneRectangleNew a)
			{
				return a.AxisY1;
			}

			internal float ZoneStart7(ZoneRectangleNew a)
			{
				return a.AxisY1;
			}

			internal float ZoneEnd2(ZoneRectangleNew a)
			{
				return a.AxisEndY;
			}

			internal float ZoneEnd3(ZoneRectangleNew a)
			{
				return a.AxisEndY;
			}

			internal bool IsEditedName3(string a)
			{
				return a == "FAV_38";
			}

			internal bool IsEditedName4(string a)
			{
				return a == "FAV_38";
			}

			internal bool IsActiveAlert4(AlertList a)
			{
				return a.IsActive;
			}

			internal bool IsActiveAlert5(AlertList a)
			{
				return a.IsActive;
			}

			/// <summary>
			/// Same result as HasNoFav1.
			/// </summary>
			internal bool HasNoFav3(AlertList a)
			{
				if (!(a.Fav_Id == "Blank"))
				{
					return string.IsNullOrEmpty(a.Fav_Id);
				}
				return true;
			}

			/// <summary>
			/// Same result as IsCopyToolMenu1.
			/// </summary>
			internal bool IsCopyToolMenu2(ToolMenus a)
			{
				return a.KeyToolTip == "Copy Tool";
			}
		}
	}
}
