/*
 * Handles user events of the chart settings window by reading and toggling controls and writing
 * the window's shared working state, such as liPFLevel, tmpMedianStyle, tempColor, currentbook and
 * the collections octmpChartBooks, octmpChartPages, an and ao. Picking a segment or a main chart
 * book updates controls and then calls SegmentSelectionChanged. SetSubChartBook rebuilds either an
 * from octmpChartBooks or octmpChartPages from the shared favorite pages, depending on
 * currentbook. Deleted favorite pages move from octmpChartPages into ao, and closing the window
 * commits alert deletions to hor unless A is set. Most handlers catch any exception and only log
 * it through GeneralEvents.Reference.LogMessage.
 */
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.GraphicSettings;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.GraphSettings
{	
	/// <summary>	
	/// Interaction logic for ChartSettingsNew.xaml	
	/// </summary>	
	public partial class ChartSettingsNew : Window	
	{		
		private void rdDATRSecondValue_Checked(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				if (graphcontainer == null)					
					return;				
				// FirstOrDefault on strings yields null when no entry matches, so lx.Text is
				// copied into ls.Text only when some entry of graphInstContainer starts with the
				// ATR_SecondVal prefix.
				if (graphcontainer.graphInstContainer.FirstOrDefault(t => t.StartsWith(Constants.ChartTypes.ATR_SecondVal)) != null)				
				{					
					ls.Text = lx.Text;				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.FilterNotFoundInMappingTable + Constants.ChartTypes.ATR_SecondVal + ex);			
			}		
		}		
		#region Style		
		private void cmbInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)		
		{			
			try			
			{				
				// SelectionChanged is a bubbling routed event, so marking it handled stops
				// ancestor elements from also reacting to this combo box's change.
				e.Handled = true;			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		#endregion Style		
		#region Alert Tab		
		private void chkSelect_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// The else branch below always runs when the list is not empty, because a
				// non-empty list has a count above zero.
				if (sm.Items.IsEmpty)				
				{					
					sk.IsEnabled = false;				
				}				
				else if (sm.Items.Count > 0)				
				{					
					// Checked alerts decide both controls. For example, with 3 alerts and 1
					// checked, sk is enabled and XD is unchecked, and with all 3 checked XD is
					// checked. If hor.Alerts is empty while sm still has items, both counts are 0
					// and XD becomes checked.
					int iNoChecked = hor.Alerts.Count(t => t.isChecked == true);					
					if (iNoChecked > 0)					
						sk.IsEnabled = true;					
					else					
						sk.IsEnabled = false;					
					if (iNoChecked == hor.Alerts.Count)						
						XD.IsChecked = true;					
					else						
						XD.IsChecked = false;				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		private void chkSelectAll_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// Casting the nullable IsChecked to bool throws when it is null, and that
				// exception is caught and logged before any alert changes.
				foreach (AlertList al in hor.Alerts)					
					al.isChecked = (bool)XD.IsChecked;				
				if (sm.Items.IsEmpty)				
				{					
					sk.IsEnabled = false;				
				}				
				else if (sm.Items.Count > 0)				
				{					
					int iNoChecked = hor.Alerts.Count(t => t.isChecked == true);					
					if (iNoChecked > 0)					
						sk.IsEnabled = true;					
					else					
						sk.IsEnabled = false;				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		#endregion Alert Tab		
		#region Trend Finder		
		private void tMap_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// Comparing with true treats an indeterminate (null) state as unchecked, so rx is
				// disabled in that case.
				if (VD.IsChecked == true)				
				{					
					rx.IsEnabled = true;				
				}				
				else				
				{					
					rx.IsEnabled = false;				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		#endregion Trend Finder		
		private void cmbPFMedianStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)		
		{			
			try			
			{				
				// Maps the selected index to a dash style: 0 Dash, 1 DashDot, 2 DashDotDot, 3 Dot.
				// Index 4, no selection (-1) and any other value fall through to Solid.
				switch (qn.SelectedIndex)				
				{					
					case 0:						
						tmpMedianStyle = System.Drawing.Drawing2D.DashStyle.Dash;						
						break;					
					case 1:						
						tmpMedianStyle = System.Drawing.Drawing2D.DashStyle.DashDot;						
						break;					
					case 2:						
						tmpMedianStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;						
						break;					
					case 3:						
						tmpMedianStyle = System.Drawing.Drawing2D.DashStyle.Dot;						
						break;					
					case 4:						
					default:						
						tmpMedianStyle = System.Drawing.Drawing2D.DashStyle.Solid;						
						break;				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void btnPFAdd_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// A new level starts visible with value 1, Dash style and thickness 3. It is
				// appended to liPFLevel, then selected and scrolled into view in qp so it can be
				// edited at once.
				PFLevelData pfLvl = new PFLevelData();				
				pfLvl.IsPFLevelVisible = true;				
				pfLvl.fRatioOrRangeValue = 1;				
				pfLvl.PFLevlDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;				
				pfLvl.PFLevlThickness = 3;				
				liPFLevel.Add(pfLvl);								
				qp.SelectedItem = pfLvl;				
				qp.ScrollIntoView(pfLvl);			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void RemoveSelectedItem(PFLevelData data)		
		{			
			try			
			{				
				// At least one level must remain, so removal is refused with a message when only
				// one entry is left. Passing an item not in the list changes nothing, since Remove
				// then returns false.
				if (liPFLevel.Count > 1)				
				{					
					bool bRemove = liPFLevel.Remove(data);				
				}				
				else				
				{					
					CustomMessageBox.CustomMessageBox.Show(DXMessage.GSPFLastLevelCannotBeRemoved);				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void btnPFDefault_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// Clearing first makes this a full reset. Nine levels are added with values 0.25
				// through 2, and only the entry at 1 passes true as GetLevelData's first argument.
				liPFLevel.Clear();				
				liPFLevel.Add(GetLevelData(false, 0.25f, Color.FromArgb(255, 255, 255, 204), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(false, 0.38f, Color.FromArgb(255, 196, 98, 0), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(false, 0.5f, Color.FromArgb(255, 255, 201, 93), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(false, 0.62f, Color.FromArgb(255, 252, 213, 181), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(false, 0.75f, Color.FromArgb(255, 230, 224, 236), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(true, 1, Color.FromArgb(255, 51, 153, 255), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(false, 1.5f, Color.FromArgb(255, 61, 221, 253), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(false, 1.75f, Color.FromArgb(255, 199, 90, 202), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				liPFLevel.Add(GetLevelData(false, 2, Color.FromArgb(255, 107, 65, 149), System.Drawing.Drawing2D.DashStyle.Solid, 1));				
				qm.Background = new SolidColorBrush(Color.FromArgb(255, 246, 126, 64));				
				// Index 4 is the index the median style switch above maps to Solid.
				qn.SelectedIndex = 4;				
				qo.Value = 2;				
				PD.IsChecked = false;				
				qs.Value = 0;			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private static System.Drawing.Color GetColorFromARGB(byte a, byte r, byte g, byte b)		
		{			
			return System.Drawing.Color.FromName(System.Drawing.Color.FromArgb(a, r, g, b).Name);		
		}		
		private void chkDataWindowCrosshair_Click(object sender, RoutedEventArgs e)		
		{			
			if (PC.IsChecked == true)			
				PC.Content = TWSConstants.Show;			
			else			
				PC.Content = TWSConstants.Hide;		
		}		
		private void btnCrossHairDWColor_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// The clicked button is both the source of the initial color and the target of the
				// new brush. All three color handlers write the same tempColor, so the last one
				// applied wins.
				Button btn = (Button)sender;				
				ColorPicker cl = new ColorPicker();				
				cl.pic.SelectedColor = System.Drawing.Color.FromName(btn.Background.ToString());				
				cl.ShowDialog();				
				// The new color is kept when either cl.isApply or C is true, and the handler
				// returns only when both are false.
				if (!cl.isApply && !C)					
					return;				
				BrushConverter bc = new BrushConverter();				
				btn.Background = (Brush)bc.ConvertFromString(cl.pic.SelectedColor.ToString());				
				tempColor = System.Drawing.Color.FromName(btn.Background.ToString());			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		private void btnCrossHairDWStringsColor_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				Button btn = (Button)sender;				
				ColorPicker cl = new ColorPicker();				
				cl.pic.SelectedColor = System.Drawing.Color.FromName(btn.Background.ToString());				
				cl.ShowDialog();				
				if (!cl.isApply && !C)					
					return;				
				BrushConverter bc = new BrushConverter();				
				btn.Background = (Brush)bc.ConvertFromString(cl.pic.SelectedColor.ToString());				
				tempColor = System.Drawing.Color.FromName(btn.Background.ToString());			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		private void btnCrossHairDWBorderColor_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				Button btn = (Button)sender;				
				ColorPicker cl = new ColorPicker();				
				cl.pic.SelectedColor = System.Drawing.Color.FromName(btn.Background.ToString());				
				cl.ShowDialog();				
				if (!cl.isApply && !C)					
					return;				
				BrushConverter bc = new BrushConverter();				
				btn.Background = (Brush)bc.ConvertFromString(cl.pic.SelectedColor.ToString());				
				tempColor = System.Drawing.Color.FromName(btn.Background.ToString());			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		private void rdTrackerBall_Checked(object sender, RoutedEventArgs e)		
		{			
			if (mj.IsChecked == true)			
			{				
				// Hidden keeps the element's layout space, unlike Collapsed, so the surrounding
				// layout does not shift when switching between these two options.
				mn.Visibility = System.Windows.Visibility.Hidden;			
			}		
		}		
		private void rdCrossHair_Checked(object sender, RoutedEventArgs e)		
		{			
			if (mk.IsChecked == true)			
			{				
				mn.Visibility = System.Windows.Visibility.Visible;			
			}		
		}		
		private void lstExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)		
		{			
			try			
			{				
				// With no selection there is no segment to apply, so nothing is updated.
				if (qz.SelectedItem == null)					
					return;								
				UpdateToolbarItems(qz.SelectedItem.ToString());				
				string toolbarselection = GetMarketSegmentName();				
				// rb and rc are enabled only for the four segments NCDEXFO, NCDEXCURRENCY,
				// MCXCURRENCY and MCXFO, and disabled for every other segment or a null name.
				if ((toolbarselection != null) && ((toolbarselection == TWSConstants.NCDEXFO) || (toolbarselection == TWSConstants.NCDEXCURRENCY) || (toolbarselection == TWSConstants.MCXCURRENCY) || (toolbarselection == TWSConstants.MCXFO)))				
				{					
					rb.IsEnabled = true;					
					rc.IsEnabled = true;				
				}				
				else				
				{					
					rb.IsEnabled = false;					
					rc.IsEnabled = false;				
				}								
				SegmentSelectionChanged();			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.FilterNotFoundInMappingTable + ex);			
			}		
		}		
		private void lstMainChartBook_SelectionChanged(object sender, SelectionChangedEventArgs e)		
		{			
			try			
			{				
				// A null selection or an item that is not a ContentControl throws here, and the
				// exception is caught and logged before any control changes.
				currentbook = ((ContentControl)(ra.SelectedItem)).Content.ToString();				
				// The Favorites book shows rf and enables rh while collapsing rd, and any other
				// book does the reverse. Both headers show the book name either way.
				if (currentbook.Equals(TWSConstants.Favorites))				
				{									
					rf.Visibility = Visibility.Visible;					
					rd.Visibility = Visibility.Collapsed;					
					rh.IsEnabled = true;				
				}				
				else				
				{					
					rf.Visibility = Visibility.Collapsed;					
					rd.Visibility = Visibility.Visible;					
					rh.IsEnabled = false;				
				}				
				re.Header = currentbook;				
				rg.Header = currentbook;								
				SegmentSelectionChanged();			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		private void SetSubChartBook()		
		{			
			try			
			{				
				// an is cleared first, so a currentbook matching neither case leaves it empty.
				an.Clear();				
				// Keeps only the text after the last dot of the segment name: "A.B" gives "B", and
				// a name without a dot is kept whole because LastIndexOf returns -1.
				string currentExch = GetMarketSegmentName().Substring(GetMarketSegmentName().LastIndexOf('.') + 1);				
				switch (currentbook)				
				{					
					case Constants.Booklets.NORMAL:						
						int CountAll = 0;						
						int SelectedCount = 0;						
						foreach (ChartBooklet cb in octmpChartBooks)						
						{							
							if (cb.Segment == GetMarketSegmentName())							
							{								
								if (cb.ChartBookName == Constants.Booklets.NORMAL)								
								{									
									an.Add(cb);									
									CountAll++;									
									if (cb.isChecked)									
										SelectedCount++;								
								}							
							}						
						}						
						// The select-all box is checked only when every listed booklet is checked
						// and at least one exists. For example, 2 of 3 checked gives false, and 0
						// of 0 also gives false.
						if (SelectedCount == CountAll && CountAll != 0)							
							UD.IsChecked = true;						
						else							
							UD.IsChecked = false;						
						break;					
					case Constants.Booklets.FAVORITE:						
						octmpChartPages.Clear();						
						if (KeyInfoProvider.GetInstance().ocFavoriteChartPages != null)						
						{							
							foreach (ChartPage cp in KeyInfoProvider.GetInstance().ocFavoriteChartPages)							
							{								
								bool isFind = false;															
								// A favorite page is skipped when any page in ao has a Segment
								// equal to currentExch.
								foreach (ChartPage cpMain in ao)								
								{									
									if (currentExch == cpMain.Segment)									
									{										
										isFind = true;										
										break;									
									}								
								}								
								if (!isFind)								
								{									
									// Otherwise the page is added only when its Segment equals
									// currentExch and no page already in octmpChartPages has the
									// same Exchange, which keeps one page per exchange.
									int count = 0;									
									foreach (ChartPage cpDupl in octmpChartPages)									
									{										
										if (currentExch == cp.Segment)										
										{											
											if (cpDupl.Exchange == cp.Exchange)											
											{												
												count++;												
												break;											
											}										
										}									
									}									
									if (currentExch == cp.Segment && count == 0)									
										octmpChartPages.Add(cp);								
								}							
							}						
						}						
						break;				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, TWSConstants.GraphSettingsFilterFavorites + ex);			
			}		
		}		
		private void btnDeleteFav_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// The page comes from the DataContext of the clicked button's row, and it moves
				// from octmpChartPages into ao.
				ChartPage cp = ((Button)(e.OriginalSource)).DataContext as ChartPage;				
				bool bstatus = octmpChartPages.Remove(cp);				
				ao.Add(cp);			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void chkSelectAllChartBooks_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				// Only booklets of the current segment take UD's state, and booklets of other
				// segments keep theirs.
				foreach (ChartBooklet cb in octmpChartBooks)				
				{					
					if (cb.Segment == GetMarketSegmentName())					
					{						
						cb.isChecked = (bool)UD.IsChecked;					
					}				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void chkSelectChartBook_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				int count = 0;				
				List<ChartBooklet> ocSelectedChartBooks = new List<ChartBooklet>();				
				foreach (ChartBooklet cb in octmpChartBooks)				
				{					
					if (cb.Segment == GetMarketSegmentName())					
					{						
						ocSelectedChartBooks.Add(cb);						
						if (cb.isChecked)							
							count++;					
					}				
				}				
				// Unlike SetSubChartBook, a segment with no booklets makes both counts 0, so UD
				// becomes checked.
				if (count == ocSelectedChartBooks.Count)					
					UD.IsChecked = true;				
				else					
					UD.IsChecked = false;			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void btnDeleteAllFav_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				string currentExch = GetMarketSegmentName().Substring(GetMarketSegmentName().LastIndexOf('.') + 1);				
				foreach (ChartPage cp in octmpChartPages)				
				{					
					// A fresh ChartPage with 0 as its last argument is built from each page's
					// segment, exchange and instrument, and it is added to ao only when the count
					// below is zero.
					ChartPage chartPage = new ChartPage(cp.Segment, cp.Exchange, cp.Instrument, 0);					
					if (ao.Count(cpl => currentExch == cp.Segment && cpl.Exchange == cp.Exchange) == 0)					
					{						
						ao.Add(chartPage);					
					}				
				}				
				// The list is cleared after the loop rather than inside it, because changing a
				// collection while enumerating it with foreach throws.
				octmpChartPages.Clear();			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void Hyperlink_Click(object sender, RoutedEventArgs e)		
		{			
			// graphcontainer is passed to u.UpdatePivotLineHandler only when u is set, so the
			// click does nothing otherwise.
			if (u != null)				
				u.UpdatePivotLineHandler(graphcontainer);		
		}		
		private void rdCBManual_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				rk.IsEnabled = false;			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void rdCBAuto_Click(object sender, RoutedEventArgs e)		
		{			
			try			
			{				
				rk.IsEnabled = true;			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void lvSubChartBook_PreviewKeyDown(object sender, KeyEventArgs e)		
		{			
			try			
			{				
				// Space toggles isChecked on rd's selected booklet. With no selection the cast
				// yields null and the access throws, which is caught and logged. The key is not
				// marked handled, so the list still receives it.
				if (e.Key == Key.Space)				
				{					
					((ChartBooklet)rd.SelectedItem).isChecked = !((ChartBooklet)rd.SelectedItem).isChecked;				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void Window_Closed(object sender, EventArgs e)		
		{			
			try			
			{				
				// When A is set, the window closes without committing any alert changes.
				if (A)					
					return;				
				if (hor != null)				
				{					
					if (hor.Alerts != null)					
					{						
						// Alerts flagged isDeleted are dropped from hor.liAlertList. A copy of
						// liDeleteAlert becomes AlertsForDeletion, so clearing liDeleteAlert
						// afterwards does not empty it.
						List<AlertList> tmpHor = hor.liAlertList.Where(t => t.isDeleted == false).ToList();						
						hor.liAlertList = tmpHor;						
						if (liDeleteAlert.Count > 0)						
						{							
							hor.AlertsForDeletion = liDeleteAlert.ToList();							
							foreach (AlertList al in liDeleteAlert)							
							{								
								// Only deleted alerts whose UserParameters is empty or equals
								// "PartOfAF" are removed from AlertList.SerializedAlerts.
								if (string.IsNullOrEmpty(al.UserParameters) || al.UserParameters == "PartOfAF")									
									AlertList.SerializedAlerts.Remove(al);							
							}						
						}					
					}					
					// liDeleteAlert is cleared whenever hor exists, even when hor.Alerts is null.
					liDeleteAlert.Clear();				
				}			
			}			
			catch (Exception ex)			
			{				
				GeneralEvents.Reference.LogMessage(this, ex);			
			}		
		}		
		private void btnGraphToolBarDefault_Click(object sender, RoutedEventArgs e)		
		{			
		}		
		private void btnGraphToolBarSave_Click(object sender, RoutedEventArgs e)		
		{			
		}		
		private void lstToolBarMenuItems_SelectionChanged(object sender, SelectionChangedEventArgs e)		
		{			
			// ed is enabled unless the first item is selected, and ec is enabled unless the last
			// item is selected. For example, with 5 items, index 0 gives ed off and ec on, index 4
			// gives ed on and ec off, and no selection (-1) gives ed off and ec on.
			if (((ListBox)sender).SelectedIndex > 0)				
				ed.IsEnabled = true;			
			else				
				ed.IsEnabled = false;				
			if (((ListBox)sender).SelectedIndex < ((ListBox)sender).Items.Count - 1)				
				ec.IsEnabled = true;			
			else				
				ec.IsEnabled = false;		
		}	
	}
}
