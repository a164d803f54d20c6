/*
 * Switches the chart settings window between its option panels and handles the edits made in the
 * zone-style and alert sections. EnbaleTreeItem collapses a fixed set of elements and then shows
 * the ones that match the selected tree item's header text. The demand and supply zone handlers
 * copy slider, combo and spin values into the L and M dash styles, tempDashStyle and
 * tempThickness, calling UpdateToolLineStyle or UpdateToolThickness first. AddData queues incoming
 * string arrays on atoMessageQueue, and btnDelete_Click removes the selected alerts from several
 * lists at once.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.GraphSettings
{
	public partial class ChartSettingsNew : Window
	{
		private void EnbaleTreeItem(TreeViewItem tvi)
		{
			try
			{
				// The header text gets a closing ")" appended. When Header is null the
				// null-conditional gives just ")", but the switch below then throws on
				// tvi.Header.ToString(), and the catch logs the exception.
				cs.Header = tvi.Header?.ToString() + ")";
				// ta is shown first and every other listed element is collapsed, so it stays
				// visible even when the header matches no case below. The "Indicator" and
				// "Indicator Setting" cases show it again.
				ta.Visibility = Visibility.Visible;
				ct.Visibility = Visibility.Collapsed;
				gg.Visibility = Visibility.Collapsed;
				eg.Visibility = Visibility.Collapsed;
				fd.Visibility = Visibility.Collapsed;
				gs.Visibility = Visibility.Collapsed;
				hh.Visibility = Visibility.Collapsed;
				nj.Visibility = Visibility.Collapsed;
				ov.Visibility = Visibility.Collapsed;
				ob.Visibility = Visibility.Collapsed;
				hn.Visibility = Visibility.Collapsed;
				mr.Visibility = Visibility.Collapsed;
				iq.Visibility = Visibility.Collapsed;
				ly.Visibility = Visibility.Collapsed;
				md.Visibility = Visibility.Collapsed;
				kf.Visibility = Visibility.Collapsed;
				fr.Visibility = Visibility.Collapsed;
				kp.Visibility = Visibility.Collapsed;
				kz.Visibility = Visibility.Collapsed;
				ln.Visibility = Visibility.Collapsed;
				lh.Visibility = Visibility.Collapsed;
				qk.Visibility = Visibility.Collapsed;
				ql.Visibility = Visibility.Collapsed;
				qy.Visibility = Visibility.Collapsed;
				dy.Visibility = Visibility.Collapsed;
				dm.Visibility = Visibility.Collapsed;
				ia.Visibility = Visibility.Collapsed;
				pg.Visibility = Visibility.Collapsed;
				py.Visibility = Visibility.Collapsed;
				// Headers must match these strings exactly and are case-sensitive. An unmatched
				// header leaves only ta visible. "Candle Pattern" and "Candle Pattern List" both
				// show qy.
				switch (tvi.Header.ToString())
				{
				case "Open Range Breaker":
					ia.Visibility = Visibility.Visible;
					break;
				case "Fibonacci Auto":
					dm.Visibility = Visibility.Visible;
					break;
				case "Candle Pattern":
					qy.Visibility = Visibility.Visible;
					break;
				case "Pattern Border":
					dy.Visibility = Visibility.Visible;
					tk.Visibility = Visibility.Visible;
					break;
				case "Candle Pattern List":
					qy.Visibility = Visibility.Visible;
					break;
				case "Candle Bar Style":
					eg.Visibility = Visibility.Visible;
					break;
				case "Candle Border":
					gs.Visibility = Visibility.Visible;
					break;
				case "Line Style":
					hn.Visibility = Visibility.Visible;
					break;
				case "Green Candle":
					hh.Visibility = Visibility.Visible;
					break;
				case "Signal Rising":
					mr.Visibility = Visibility.Visible;
					break;
				case "Wick Border":
					nj.Visibility = Visibility.Visible;
					break;
				case "Bar Style":
					ob.Visibility = Visibility.Visible;
					break;
				case "Area Chart":
					ov.Visibility = Visibility.Visible;
					break;
				case "Back Ground":
					gg.Visibility = Visibility.Visible;
					break;
				case "Signal Falling":
					iq.Visibility = Visibility.Visible;
					break;
				case "Label":
					ct.Visibility = Visibility.Visible;
					break;
				case "Indicator":
					ta.Visibility = Visibility.Visible;
					break;
				case "Red Candle":
					fd.Visibility = Visibility.Visible;
					break;
				case "Open Interest":
					fr.Visibility = Visibility.Visible;
					break;
				case "Indicator Setting":
					ta.Visibility = Visibility.Visible;
					break;
				case "Maturity":
					ly.Visibility = Visibility.Visible;
					break;
				case "Circuit":
					md.Visibility = Visibility.Visible;
					break;
				// These two cases make rl and VD visible and also set the rn and rp labels. The
				// reset block above does not collapse rl, VD, tk, rn or rp.
				case "Volume Break Out":
					rl.Visibility = Visibility.Visible;
					VD.Visibility = Visibility.Visible;
					kf.Visibility = Visibility.Visible;
					rn.Text = "Period";
					rp.Text = "Indicator Period";
					break;
				case "Open Interest Breaker":
					rl.Visibility = Visibility.Visible;
					kp.Visibility = Visibility.Visible;
					VD.Visibility = Visibility.Visible;
					rn.Text = "Period";
					rp.Text = "Indicator Period";
					break;
				case "Trend Line":
					kz.Visibility = Visibility.Visible;
					break;
				case "DEMA":
					lh.Visibility = Visibility.Visible;
					break;
				case "Demand Supply Zone":
					ln.Visibility = Visibility.Visible;
					break;
				case "52 Week High / Low":
					ql.Visibility = Visibility.Visible;
					break;
				case "PVI":
					pg.Visibility = Visibility.Visible;
					break;
				case "CVI":
					py.Visibility = Visibility.Visible;
					break;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(this, ex.ToString());
			}
		}

		private void sldDemandZone_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			try
			{
				// The slider value is rounded to the nearest integer, so 2.6 becomes 3. kh then
				// receives that integer after a round trip through ki's text.
				int val = (int)Math.Round(e.NewValue);
				// Nothing is updated while ki is null.
				if (ki != null)
				{
					ki.Text = val.ToString();
					kh.Value = Convert.ToDouble(ki.Text);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError("Error ", ex);
			}
		}

		private void cmbDzBorderStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// This runs before L and tempDashStyle are assigned below, so it still sees the
				// values from before this selection.
				UpdateToolLineStyle(Constants.ToolType.DemandZone);
				// Indexes 0 to 3 map to Dash, DashDot, DashDotDot and Dot. Index 4, any other
				// index, and -1 when nothing is selected all fall through to Solid.
				switch (kj.SelectedIndex)
				{
				case 0:
					L = System.Drawing.Drawing2D.DashStyle.Dash;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					break;
				case 1:
					L = System.Drawing.Drawing2D.DashStyle.DashDot;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
					break;
				case 2:
					L = System.Drawing.Drawing2D.DashStyle.DashDotDot;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
					break;
				case 3:
					L = System.Drawing.Drawing2D.DashStyle.Dot;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
				case 4:
				default:
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					L = System.Drawing.Drawing2D.DashStyle.Solid;
					break;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(this, ex.ToString());
			}
		}

		public static System.Drawing.Drawing2D.DashStyle ConvertStringToDashStyle(string dashStyle)
		{
			// Only the exact, case-sensitive names "Dash", "DashDot", "DashDotDot" and "Dot" map
			// to their styles. Anything else, including null, "", "Solid" or "dash", returns
			// Solid.
			if (!(dashStyle == "Dash"))
			{
				if (dashStyle == "DashDot")
				{
					return System.Drawing.Drawing2D.DashStyle.DashDot;
				}
				if (dashStyle == "DashDotDot")
				{
					return System.Drawing.Drawing2D.DashStyle.DashDotDot;
				}
				if (dashStyle == "Dot")
				{
					return System.Drawing.Drawing2D.DashStyle.Dot;
				}
			}
			else
			{
				return System.Drawing.Drawing2D.DashStyle.Dash;
			}
			return System.Drawing.Drawing2D.DashStyle.Solid;
		}

		private void cmbSzBorderStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// This follows the same order and index mapping as the demand-zone handler, but it
				// stores the result in M instead of L.
				UpdateToolLineStyle(Constants.ToolType.SupplyZone);
				switch (kt.SelectedIndex)
				{
				case 0:
					M = System.Drawing.Drawing2D.DashStyle.Dash;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					break;
				case 1:
					M = System.Drawing.Drawing2D.DashStyle.DashDot;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
					break;
				case 2:
					M = System.Drawing.Drawing2D.DashStyle.DashDotDot;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
					break;
				case 3:
					M = System.Drawing.Drawing2D.DashStyle.Dot;
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
				case 4:
				default:
					tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					M = System.Drawing.Drawing2D.DashStyle.Solid;
					break;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(this, ex.ToString());
			}
		}

		private void spinDzBorderThickness_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
		{
			try
			{
				// UpdateToolThickness runs before tempThickness is replaced. If NewValue is null
				// or its text does not parse as a float in the current culture, the exception is
				// logged and tempThickness keeps its old value.
				UpdateToolThickness(Constants.ToolType.DemandZone);
				tempThickness = Convert.ToSingle(e.NewValue.ToString());
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(this, ex.ToString());
			}
		}

		private void spinSzBorderThickness_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
		{
			try
			{
				UpdateToolThickness(Constants.ToolType.SupplyZone);
				tempThickness = Convert.ToSingle(e.NewValue.ToString());
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(this, ex.ToString());
			}
		}

		private void sldSupplyZone_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			try
			{
				// Unlike the demand-zone slider, this one truncates instead of rounding, so 2.6
				// becomes 2.
				int val = (int)e.NewValue;
				if (ks != null)
				{
					ks.Text = val.ToString();
					kr.Value = Convert.ToDouble(ks.Text);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError("Error ", ex);
			}
		}

		public void AddData(string reqId, string[] data)
		{
			try
			{
				// The monitor is taken on the reqId string instance itself, and reqId is not used
				// for anything else. A null reqId makes Monitor.Enter throw ArgumentNullException,
				// which is logged, and the data is not enqueued.
				Monitor.Enter(reqId);
				atoMessageQueue.Enqueue(data);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(this, ex.ToString());
			}
		}

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// ToList takes a snapshot, so removing items from hor.Alerts inside the loop does
				// not break the enumeration. Null entries are skipped, and only alerts with
				// IsSelected are processed.
				foreach (AlertList alertTemp in hor.Alerts.Where(x => x != null).ToList())
				{
					if (!alertTemp.IsSelected)
					{
						continue;
					}
					// Each selected alert is removed from hor.Alerts, liAddAlert and z, whichever
					// of those it is in.
					hor.Alerts.Remove(alertTemp);
					liAddAlert.Remove(alertTemp);
					if (z.Contains(alertTemp))
					{
						z.Remove(alertTemp);
					}
					// An alert whose PropertyName starts with "REF", in any letter case, stays in
					// SerializedAlerts. It is recorded in liDeleteAlert, at most once per
					// PropertyName. For example, two selected alerts named "Ref1" add only the
					// first of them.
					if (!string.IsNullOrEmpty(alertTemp.PropertyName) && alertTemp.PropertyName.ToUpper().StartsWith("REF"))
					{
						if (liDeleteAlert.Count(x => x.PropertyName == alertTemp.PropertyName) == 0)
						{
							liDeleteAlert.Add(alertTemp);
						}
						continue;
					}
					// All other selected alerts, including those with a null or empty
					// PropertyName, are removed from SerializedAlerts directly.
					AlertList.SerializedAlerts.Remove(alertTemp);
				}
				// The refresh runs once, after every removal has been made.
				hor.Refresh(hor);
				// sl is collapsed only when liAddAlert ends up empty. Otherwise its visibility is
				// left unchanged.
				if (liAddAlert.Count == 0)
				{
					sl.Visibility = Visibility.Collapsed;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError("Error ", ex);
			}
		}
	}
}
