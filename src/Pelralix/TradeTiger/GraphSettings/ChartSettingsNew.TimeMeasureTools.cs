/*
 * Event handlers for a chart settings window that edit a sorted list of integer time-series values
 * held in tempFibTimeSeries and record line style, thickness and option choices for the time
 * measure, price measure and rectangle tools. A value is added by opening pl through
 * btnAddTimeSeries_Click and then confirming through btnTimeSeriesOK_Click, which pressing Return
 * in the entry also reaches. After each change to the list, ph and rt are rebound to
 * tempFibTimeSeries so both show the new contents. The style and thickness handlers write a
 * tool-specific field and also the shared tempDashStyle or tempThickness.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger.GraphSettings;

public partial class ChartSettingsNew : Window
{
	/// <summary>
	/// Puts the entry into add mode with empty text, shows pl with a localized header and moves
	/// focus to pm so typing can start at once.
	/// </summary>
	private void btnAddTimeSeries_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			ab = "Add";
			ah = "Add";
			pm.Text = "";
			pl.Header = StringTable.Get(15606);
			pl.Visibility = Visibility.Visible;
			pm.Focus();
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Clears the entry, resets the mode to "Add" and hides pl without touching tempFibTimeSeries.
	/// </summary>
	private void btnTimeSeriesCancel_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			pm.Text = "";
			ah = "Add";
			pl.Visibility = Visibility.Collapsed;
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// The first branch runs when ah equals localized string 2681 and a row of ph is selected, and
	/// inserts at that row. The second runs in "Add" mode with non-blank text and appends. Both
	/// branches accept only values from 0 to 999 that are not already in the list. A duplicate
	/// shows a message but still closes the panel. Non-numeric text makes Convert.ToInt32 throw,
	/// and the catch logs it and leaves the panel open.
	/// </summary>
	private void btnTimeSeriesOK_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			int schemeIndex = ph.SelectedIndex;
			if (ah == StringTable.Get(2681))
			{
				if (schemeIndex > -1)
				{
					int insertValue = Convert.ToInt32(pm.Text.Trim());
					if (insertValue < 0 || insertValue > 999)
					{
						CustomMessageBox.CustomMessageBox.Show(StringTable.Get(15647));
						return;
					}
					if (!tempFibTimeSeries.Contains(Convert.ToInt32(pm.Text)))
					{
						tempFibTimeSeries.Insert(schemeIndex, Convert.ToInt32(pm.Text));
						// The sort keeps the list ascending whatever the insert position was:
						// inserting 5 at index 0 of [3, 8] gives [5, 3, 8], then [3, 5, 8].
						tempFibTimeSeries.Sort();
						// List<T> raises no change notifications, so the controls are unbound
						// first and then bound again to the same list so that they show its new
						// contents.
						ph.ItemsSource = null;
						ph.Items.Clear();
						ph.ItemsSource = tempFibTimeSeries;
						rt.ItemsSource = null;
						rt.ItemsSource = tempFibTimeSeries;
					}
					else
					{
						CustomMessageBox.CustomMessageBox.Show(StringTable.Get(3292));
					}
					pm.Text = "";
					pl.Header = "";
					pl.Visibility = Visibility.Collapsed;
					ah = "Add";
				}
			}
			else if (ah == "Add" && pm.Text.Trim().Length != 0)
			{
				int insertValue2 = Convert.ToInt32(pm.Text.Trim());
				if (insertValue2 < 0 || insertValue2 > 999)
				{
					CustomMessageBox.CustomMessageBox.Show(StringTable.Get(15647));
					return;
				}
				if (!tempFibTimeSeries.Contains(Convert.ToInt32(pm.Text)))
				{
					tempFibTimeSeries.Add(Convert.ToInt32(pm.Text));
					tempFibTimeSeries.Sort();
					ph.ItemsSource = null;
					ph.Items.Clear();
					ph.ItemsSource = tempFibTimeSeries;
					rt.ItemsSource = null;
					rt.ItemsSource = tempFibTimeSeries;
				}
				else
				{
					CustomMessageBox.CustomMessageBox.Show(StringTable.Get(3292));
				}
				pm.Text = "";
				pl.Header = "";
				pl.Visibility = Visibility.Collapsed;
				ah = "Add";
			}
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Each key goes to ValidateNumericKey, which allows leading zeroes only when the text of pm
	/// does not contain localized string 2582. Return then submits through the OK handler, which
	/// never reads its null arguments, and the key is marked handled.
	/// </summary>
	private void txtTimeSeries_PreviewKeyDown(object sender, KeyEventArgs e)
	{
		try
		{
			bool allowLeadingZeroes = true;
			if (pm.Text.Contains(StringTable.Get(2582)))
			{
				allowLeadingZeroes = false;
			}
			ValidateNumericKey(pm, e, allowLeadingZeroes);
			if (e.Key == Key.Return)
			{
				btnTimeSeriesOK_Click(null, null);
				e.Handled = true;
			}
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// The selected value is removed only while ph holds more than two items, so the list never
	/// drops below two entries; otherwise a message is shown. The selection then returns to the
	/// same index, or to one earlier if the last item was removed. For example, if index 3 of four
	/// items is removed, three remain, the index equals the count, and index 2 is selected.
	/// </summary>
	private void btnDelTimeSeries_Click(object sender, RoutedEventArgs e)
	{
		if (ph.SelectedItem == null)
		{
			return;
		}
		try
		{
			int index = ph.SelectedIndex;
			if (ph.Items.Count > 2)
			{
				tempFibTimeSeries.RemoveAt(ph.SelectedIndex);
				ph.ItemsSource = null;
				ph.ItemsSource = tempFibTimeSeries;
				rt.ItemsSource = null;
				rt.ItemsSource = tempFibTimeSeries;
				pm.Text = "";
				ph.Focus();
			}
			else
			{
				CustomMessageBox.CustomMessageBox.Show(StringTable.Get(3117));
			}
			if (index == ph.Items.Count)
			{
				ph.SelectedIndex = index - 1;
			}
			else
			{
				ph.SelectedIndex = index;
			}
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Maps the selected index to a dash style: 0 to Dash, 1 to DashDot, 2 to DashDotDot and 3 to
	/// Dot. Any other index, including -1 when nothing is selected, gives Solid. G keeps the choice
	/// for the time measure tool, while tempDashStyle is shared with the other style handlers.
	/// UpdateToolLineStyle runs before either field is written.
	/// </summary>
	private void cmbTimeLineStyle_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		try
		{
			UpdateToolLineStyle(Constants.ToolType.MEASURE_PX_TIME);
			switch (pq.SelectedIndex)
			{
			case 0:
				G = System.Drawing.Drawing2D.DashStyle.Dash;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				break;
			case 1:
				G = System.Drawing.Drawing2D.DashStyle.DashDot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
				break;
			case 2:
				G = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				break;
			case 3:
				G = System.Drawing.Drawing2D.DashStyle.Dot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				break;
			default:
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				G = System.Drawing.Drawing2D.DashStyle.Solid;
				break;
			}
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// The new value is turned into a string and parsed by Convert.ToSingle using the current
	/// culture. A null value throws, which is only logged, and tempThickness stays unchanged.
	/// </summary>
	private void spinTimeThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
	{
		try
		{
			UpdateToolThickness(Constants.ToolType.MEASURE_PX_TIME);
			tempThickness = Convert.ToSingle(e.NewValue.ToString());
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Copies the check state of ID into tempFibTimeShowPercent. Unlike its neighbours, this
	/// handler has no try block.
	/// </summary>
	private void chkTimeShowPercent_Click(object sender, RoutedEventArgs e)
	{
		tempFibTimeShowPercent = ID.IsChecked.Value;
	}

	/// <summary>
	/// Uses the same index-to-style mapping as the time handler, but stores the choice in J for
	/// MEASURE_PX_PRICE.
	/// </summary>
	private void cmbMeasureLineStyle_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		try
		{
			UpdateToolLineStyle(Constants.ToolType.MEASURE_PX_PRICE);
			switch (oy.SelectedIndex)
			{
			case 0:
				J = System.Drawing.Drawing2D.DashStyle.Dash;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				break;
			case 1:
				J = System.Drawing.Drawing2D.DashStyle.DashDot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
				break;
			case 2:
				J = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				break;
			case 3:
				J = System.Drawing.Drawing2D.DashStyle.Dot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				break;
			default:
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				J = System.Drawing.Drawing2D.DashStyle.Solid;
				break;
			}
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Does the same as the time thickness handler, but for MEASURE_PX_PRICE.
	/// </summary>
	private void spMeasureLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
	{
		try
		{
			UpdateToolThickness(Constants.ToolType.MEASURE_PX_PRICE);
			tempThickness = Convert.ToSingle(e.NewValue.ToString());
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Sets JB and clears MB. The rectangle opacity handler does the reverse, so between them these
	/// two handlers keep the flags opposite.
	/// </summary>
	private void spMeasureColorOpacity_EditValueChanged(object sender, EditValueChangedEventArgs e)
	{
		try
		{
			JB = true;
			MB = false;
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	private void btnMeasureClrPicker_Click(object sender, RoutedEventArgs e)
	{
	}

	/// <summary>
	/// Uses the same index-to-style mapping, storing the choice in H for the rectangle tool.
	/// </summary>
	private void cmbRectangleToolLineStyle_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		try
		{
			UpdateToolLineStyle(Constants.ToolType.RECTANGLE);
			switch (qc.SelectedIndex)
			{
			case 0:
				H = System.Drawing.Drawing2D.DashStyle.Dash;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				break;
			case 1:
				H = System.Drawing.Drawing2D.DashStyle.DashDot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
				break;
			case 2:
				H = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				break;
			case 3:
				H = System.Drawing.Drawing2D.DashStyle.Dot;
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				break;
			default:
				tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				H = System.Drawing.Drawing2D.DashStyle.Solid;
				break;
			}
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Does the same as the other thickness handlers, but for RECTANGLE.
	/// </summary>
	private void spRectangleToolLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
	{
		try
		{
			UpdateToolThickness(Constants.ToolType.RECTANGLE);
			tempThickness = Convert.ToSingle(e.NewValue.ToString());
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Copies the check state of dr into preOpenMerge.
	/// </summary>
	private void chkPreOpenMerge_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			preOpenMerge = dr.IsChecked.Value;
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Copies the check state of ds into postCloseMerge.
	/// </summary>
	private void PostCloseMerge_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			postCloseMerge = ds.IsChecked.Value;
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.LogException(this, ex.ToString());
		}
	}

	/// <summary>
	/// Clears JB and sets MB, the reverse of the measure opacity handler, and unlike it has no try
	/// block.
	/// </summary>
	private void spRectangleToolColorOpacity_EditValueChanged(object sender, EditValueChangedEventArgs e)
	{
		JB = false;
		MB = true;
	}
}
