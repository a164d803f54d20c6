/*
 * Provides the chart container's coordinate and caption helpers. It converts between pixel
 * positions, data indexes and prices using TickSpace, chartData.startIndex and the per-chart
 * ranges in DicICharts. It prepares the host and sub-pane captions with their crosshair value
 * strip, lays out the header text blocks, and records where a drawing tool was moved during a
 * snippet drag. Every method catches any exception, logs it, and returns a neutral value such as
 * an empty string, zero or false, or just stops if it returns nothing.
 */
namespace Pelralix.TradeTiger.WpfChart
{
	using Pelralix.TradeTiger.Indicators;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.WpfChart.Factory;
	using Pelralix.TradeTiger.WpfChart.Tools;
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Shapes;
	using System.Linq;
	using System.Collections.Generic;
	using System.Globalization;
	
	public partial class ChartContainer
	{
		
		// Methods
		public string GetGraphTitle()
		{
			
			string returnString;
			
			try
			{
				// The caption is refreshed first so that candle pattern names are removed from the
				// fresh caption and not from a stale one; the title is then built from what
				// remains.
				this.RefreshCaption();
				
				// Pattern names are stripped only when patterns exist and the chart is drawn as
				// candlesticks; for other chart types the refreshed caption is used as it is.
				if (this.CandlePatterns != null)
				{
					if (this.oChartType == WPFChartConstants.ChartTypes.CandleStick)
					{
						this.RemovePatternsFromCaption(this.CandlePatterns);
					}
				}
				
				returnString = this.BuildGraphTitle();
				
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				returnString = string.Empty;
			}
			
			return returnString;
		}

		
		private static string GetTabbedValue(int tabIndex, int value)
		{
			
			string returnString;
			
			try
			{
				// The value is written as plain decimal digits after the padding from GetTabs:
				// tabIndex 3 and value 42 give ten tabs then "42". For an index outside 1 to 12
				// GetTabs returns null, and concatenating null yields just "42".
				returnString = GetTabs(tabIndex) + value.ToString("d");
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				returnString = string.Empty;
			}
			
			return returnString;
		}

		
		private string GetIndicatorKey(IStudy study)
		{
			
			string returnString;
			
			try
			{
				string studyType = study.Study.ToString();
				// The post-increment puts the current counter value in the key and then advances
				// the field, so repeated calls give distinct keys: counter 3 gives a key ending in
				// "3" and leaves the counter at 4.
				int counter = this.IndicatorCounter++;
				returnString = studyType + counter.ToString();
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				returnString = string.Empty;
			}
			
			return returnString;
		}

		
		private static string GetTabs(int tabIndex)
		{
			
			string returnString;
			
			try
			{
				// The number of tabs is 13 minus tabIndex, so 1 gives twelve tabs and 12 gives
				// one. Any other index, including 0 and negatives, falls to the default and yields
				// null rather than an empty string.
				switch (tabIndex)
				{
					case 1:
						
						returnString = "\t\t\t\t\t\t\t\t\t\t\t\t";
						
						break;
					case 2:
						
						returnString = "\t\t\t\t\t\t\t\t\t\t\t";
						
						break;
					case 3:
						
						returnString = "\t\t\t\t\t\t\t\t\t\t";
						
						break;
					case 4:
						
						returnString = "\t\t\t\t\t\t\t\t\t";
						
						break;
					case 5:
						
						returnString = "\t\t\t\t\t\t\t\t";
						
						break;
					case 6:
						
						returnString = "\t\t\t\t\t\t\t";
						
						break;
					case 7:
						
						returnString = "\t\t\t\t\t\t";
						
						break;
					case 8:
						
						returnString = "\t\t\t\t\t";
						
						break;
					case 9:
						
						returnString = "\t\t\t\t";
						
						break;
					case 10:
						
						returnString = "\t\t\t";
						
						break;
					case 11:
						
						returnString = "\t\t";
						
						break;
					case 12:
						
						returnString = "\t";
						
						break;
					default:
						
						returnString = null;
						
						break;
						
				}
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				returnString = string.Empty;
			}
			
			return returnString;
		}

		
		private int CountCanvases()
		{
			
			int count;
			
			try
			{
				// The lock on the collection is held while the query enumerates its values, and
				// only values accepted by IsCountedCanvas are counted.
				lock (this.CanvasInfoCollection)
				{
					count = this.CanvasInfoCollection.Values.Where(ChartContainer.IsCountedCanvas).Count();
				}
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				count = 0;
			}
			
			return count;
		}

		
		private int GetPaneCanvasCount(int paneKey)
		{
			
			int count;
			
			try
			{
				lock (this.DicCaptionStackPanel)
				{
					// A pane's canvas count is the number of children in its caption stack panel.
					// An unknown pane key makes the indexer throw KeyNotFoundException, which is
					// caught and reported as 0.
					count = this.DicCaptionStackPanel[paneKey].Children.Count;
				}
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				count = 0;
			}
			
			return count;
		}

		
		private bool SetToolMovedPrice(Pelralix.TradeTiger.WpfChart.Tools.ITools iTools_t1, int int_Study_ID, bool bool_IsSnippet)
		{
			
			bool returnType;
			Pelralix.TradeTiger.WpfChart.Tools.FibonacciExtension objTool4;
			int evenOdd;
			object[] objMoved;
			double objRefference;
			priceData movedPrice;
			
			try
			{
				// Only snippet moves on candlestick or line charts are handled; every other case
				// returns false without touching the tool.
				if (bool_IsSnippet)
				{
					if (this.oChartType == WPFChartConstants.ChartTypes.CandleStick || this.oChartType == WPFChartConstants.ChartTypes.Line)
					{
						objTool4 = null;
						// The typed reference is needed only for Fibonacci extension, whose moved
						// price and Y are stored on the concrete class rather than through ITools.
						if (int_Study_ID == (int)WPFChartConstants.ToolTypes.FibonacciExtension)
						{
							objTool4 = iTools_t1 as Pelralix.TradeTiger.WpfChart.Tools.FibonacciExtension;
						}
						evenOdd = 0;
						
						// Each tool type supplies its own value from fn_GetPriceY4mGraph, which is
						// passed as the third argument below; an ID matching none of the three
						// cases leaves it at 0.
						switch (int_Study_ID)
						{
							case (int)WPFChartConstants.ToolTypes.Fanline:
								
								evenOdd = cFanline.fn_GetPriceY4mGraph(iTools_t1);
								
								break;
							case (int)WPFChartConstants.ToolTypes.Percentretracements:
								
								evenOdd = cPercentRetracements.fn_GetPriceY4mGraph(iTools_t1);
								
								break;
							case (int)WPFChartConstants.ToolTypes.FibonacciExtension:
								
								evenOdd = cFibonacciExtension.fn_GetPriceY4mGraph(objTool4);
								
								break;
						}
						
						// The returned array is read by position: element 0 is the moved price and
						// element 2 is converted to the moved Y coordinate.
						objMoved = cChartFunctions.fn_GetPointPrice_Index(this, iTools_t1.fn_ToolCanvas.Tag as cCanvasInfo, evenOdd, iTools_t1.fn_ToolCanvas.fn_ToolMouseMovedPosition.Y, bool_IsSnippet);
						objRefference = Convert.ToDouble(objMoved[2]);
						movedPrice = (priceData)objMoved[0];
						
						// The price and Y are stored in the fields of the matching tool type. For
						// an ID outside the three cases nothing is stored, yet the method still
						// returns true.
						switch (int_Study_ID)
						{
							case (int)WPFChartConstants.ToolTypes.Fanline:
								
								iTools_t1.pFanlineMovedPrice = movedPrice;
								iTools_t1.dblFanlineMovedYCordinate = objRefference;
								
								break;
							case (int)WPFChartConstants.ToolTypes.Percentretracements:
								
								iTools_t1.pPercentretracementsMovedPrice = movedPrice;
								iTools_t1.dblPercentretracementsMovedYCordinate = objRefference;
								
								break;
							case (int)WPFChartConstants.ToolTypes.FibonacciExtension:
								
								objTool4.pMovedPrice = movedPrice;
								objTool4.dblMovedYCordinate = objRefference;
								
								break;
						}
						
						returnType = true;
						
						return returnType;
					}
				}
				
				returnType = false;
				
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				returnType = false;
			}
			
			return returnType;
		}

		
		public void SetHostGraph()
		{
			
			System.Windows.Controls.DockPanel dockPanel;
			System.Windows.Controls.StackPanel stkPanel;
			IStudy study;
			CrossHairData objCrossHairData;
			cCanvasInfo hostCanvasInfo;
			cCanvasInfo childCanvasInfo;
			
			try
			{
				dockPanel = null;
				stkPanel = null;
				study = null;
				objCrossHairData = null;
				
				// Each entry maps a pane key to its caption stack panel. The first child's Tag is
				// the pane's host canvas info, and later children are sub-panes stacked on it.
				// Panes with no children are skipped. The lock on DicStudies is taken inside this
				// lock, so the two locks nest in this order.
				lock (this.DicCaptionStackPanel)
				{
					foreach (KeyValuePair<int, System.Windows.Controls.StackPanel> keyValue1 in this.DicCaptionStackPanel)
					{
						if (keyValue1.Value.Children.Count >= 1)
						{
							hostCanvasInfo = (cCanvasInfo) ((StackPanel) keyValue1.Value.Children[0]).Tag;
							
							if (cCommonFunction.CObjToBool.f(hostCanvasInfo))
							{
								hostCanvasInfo.fn_CrosshairPriceLable = true;
								hostCanvasInfo.fn_CrosshairDateTimeLable = true;
								hostCanvasInfo.SimpleStrType = hostCanvasInfo.fn_ChartTypeInStr;
								
								// The host starts as type 2 when its own chart type string is
								// by_FNO, compared without regard to case, and as type 1
								// otherwise; the check below can still raise it to 2.
								if (string.Equals(hostCanvasInfo.fn_ChartTypeInStr, "by_FNO", StringComparison.OrdinalIgnoreCase))
								{
									hostCanvasInfo.TypeOfChart = 2;
								}
								else
								{
									//make all object as normal
									hostCanvasInfo.TypeOfChart = 1;
								}
								
								// Only the host shows the switch strip and underlying symbol and
								// paints the chart background. Its own display canvas becomes the
								// caption for the whole pane.
								hostCanvasInfo.SwitchStripVisibility = Visibility.Visible;
								hostCanvasInfo.UnderlyingSymbolVisibility = Visibility.Visible;
								hostCanvasInfo.cnvsDisplayStock.Background = new SolidColorBrush(this.ToMediaColor(this.ChartSettings.BackgroundColor));
								
								if (cCommonFunction.CObjToBool.f(hostCanvasInfo))
								{
									hostCanvasInfo.Caption = hostCanvasInfo.cnvsDisplayStock;
									hostCanvasInfo.cnvsDisplayStock.Visibility = Visibility.Visible;
								}
								
								// Skip(1) looks only at the sub-panes. Any by_FNO sub-pane turns
								// the host into type 2 here, before the loop runs.
								if (keyValue1.Value.Children.Cast<StackPanel>().Skip(1).Any(p => string.Equals(((cCanvasInfo) p.Tag).fn_ChartTypeInStr, "by_FNO", StringComparison.OrdinalIgnoreCase)))
								{
									hostCanvasInfo.TypeOfChart = 2;
								}
								
								int i1 = 1;
								// Sub-panes lose their crosshair labels and take the host's
								// SimpleStrType and TypeOfChart. They hide their strips and point
								// Caption at the host's display canvas while collapsing their own,
								// so each pane draws one caption.
								while (i1 < keyValue1.Value.Children.Count)
								{
									childCanvasInfo = (cCanvasInfo) ((StackPanel) keyValue1.Value.Children[i1]).Tag;
									childCanvasInfo.fn_CrosshairPriceLable = false;
									childCanvasInfo.fn_CrosshairDateTimeLable = false;
									childCanvasInfo.SimpleStrType = hostCanvasInfo.SimpleStrType;
									
									if (string.Equals(childCanvasInfo.fn_ChartTypeInStr, "by_FNO", StringComparison.OrdinalIgnoreCase))
									{
										// If any sub-pane is by_FNO, the host is switched to type
										// 2 as well. This is already done before the loop, so every
										// sub-pane copies the same value.
										hostCanvasInfo.TypeOfChart = 2;
									}
									childCanvasInfo.TypeOfChart = hostCanvasInfo.TypeOfChart;
									childCanvasInfo.SwitchStripVisibility = Visibility.Hidden;
									childCanvasInfo.UnderlyingSymbolVisibility = Visibility.Hidden;
									childCanvasInfo.cnvsDisplayStock.Background = Brushes.Transparent;
									childCanvasInfo.Caption = hostCanvasInfo.cnvsDisplayStock;
									childCanvasInfo.cnvsDisplayStock.Visibility = Visibility.Collapsed;
									i1++;
								}
								
								lock (this.DicStudies)
								{
									dockPanel = new DockPanel();
									stkPanel = new StackPanel();
									stkPanel.Orientation = Orientation.Horizontal;
									dockPanel.Children.Add(stkPanel);
									
									// The indexer throws when DicStudies has no entry for the
									// host's chart type string. That exception ends the whole
									// method at the outer catch, so later panes are not processed.
									study = this.DicStudies[hostCanvasInfo.fn_ChartTypeInStr];
									
									// One TextBlock per study result key forms a horizontal strip
									// of crosshair values. Each is bound to a new CrossHairData
									// through DataContext: the Text binding to StudyValue replaces
									// the study name set first, and Foreground follows StudyColor.
									foreach (string stStudyName in study.StudyResultCollection.Keys)
									{
										TextBlock txtStudy = new TextBlock();
										txtStudy.Background = Brushes.Black;
										txtStudy.TextAlignment = TextAlignment.Center;
										txtStudy.Text = stStudyName;
										txtStudy.Margin = new Thickness(5, 0, 5, 0);
										txtStudy.Tag = hostCanvasInfo.fn_ChartTypeInStr;
										txtStudy.FontFamily = new FontFamily("Arial");
										txtStudy.FontSize = 10;
										
										objCrossHairData = new CrossHairData();
										objCrossHairData.StudyName = stStudyName;
										objCrossHairData.PageName = string.Empty;
										// The key passed to cz is the study name followed by the
										// host's chart type string.
										this.cz.Add(stStudyName + hostCanvasInfo.fn_ChartTypeInStr, objCrossHairData);
										
										txtStudy.SetBinding(TextBlock.TextProperty, "StudyValue");
										txtStudy.SetBinding(TextBlock.ForegroundProperty, "StudyColor");
										txtStudy.MouseWheel += this.canvas_MouseWheel;
										txtStudy.DataContext = objCrossHairData;
										stkPanel.Children.Add(txtStudy);
									}
									
									// The strip goes into grid row pane key times 3, so pane key 2
									// lands in row 6, centred horizontally.
									Grid.SetRow(dockPanel, keyValue1.Key * 3);
									dockPanel.HorizontalAlignment = HorizontalAlignment.Center;
									this.grdCenter.Children.Add(dockPanel);
								}
							}
							
						}
					}
				}
				
				
				if (this.dk != null)
				{
					this.dk.Focus();
				}
				
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
			}
		}

		
		private void U()
		{
			
			try
			{
				// The seven price, quantity, date and time blocks are added to df in this order,
				// which fixes their order within that panel.
				var indx1 = this.df.Children.Add(this.txtBOpen);
				var indx2 = this.df.Children.Add(this.txtBHigh);
				var indx3 = this.df.Children.Add(this.txtBLow);
				var indx4 = this.df.Children.Add(this.txtBClose);
				var indx5 = this.df.Children.Add(this.txtBQty);
				var indx6 = this.df.Children.Add(this.txtBDate);
				var indx7 = this.df.Children.Add(this.txtBTime);
				
				// The up triangle has its apex at (5,0) over a base 10 wide and 7 high, filled
				// green; the down triangle mirrors it in red. Both start collapsed.
				upTriangle = new Polyline();
				upTriangle.Points.Add(new Point(0, 7));
				upTriangle.Points.Add(new Point(5, 0));
				upTriangle.Points.Add(new Point(10, 7));
				upTriangle.Stroke = Brushes.Green;
				upTriangle.Fill = Brushes.Green;
				upTriangle.Visibility = Visibility.Collapsed;
				
				
				downTriangle = new Polyline();
				downTriangle.Points.Add(new Point(0, 0));
				downTriangle.Points.Add(new Point(5, 7));
				downTriangle.Points.Add(new Point(10, 0));
				downTriangle.Stroke = Brushes.Red;
				downTriangle.Fill = Brushes.Red;
				downTriangle.Visibility = Visibility.Collapsed;
				
				
				var indxStripUp = this.cnvsPercent.Children.Add(this.upTriangle);
				var indxStripDown = this.cnvsPercent.Children.Add(this.downTriangle);
				
				// The percent change text, the triangle canvas and the value go into dh in
				// sequence, then dh and the day high and low go into dg; df goes on cnvsTop and dg
				// on fe. A WPF element can have only one logical parent, so a second call would
				// throw on the first Add and only log the error.
				var indx_Per1 = this.dh.Children.Add(this.txtBPerChange);
				var indx_Per2 = this.dh.Children.Add(this.cnvsPercent);
				var indx_Per3 = this.dh.Children.Add(this.txtBPerChangeValue);
				var indx_Per4 = this.dg.Children.Add(this.dh);
				
				var indx51 = this.dg.Children.Add(this.txtBDayHigh);
				var indx61 = this.dg.Children.Add(this.txtBDayLow);
				
				var indx71 = this.cnvsTop.Children.Add(this.df);
				var indx81 = this.fe.Children.Add(this.dg);
				
				
				
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
			}
		}
		
		#region ChartContainer.xaml.vb
		public int Getindex4mPointOfClick(double x)
		{
			
			int pointYCordinate;
			try
			{
				// The pixel X is divided by TickSpace, rounded to the nearest slot and offset by
				// startIndex: x 47, TickSpace 10 and startIndex 20 give 25. Math.Round rounds
				// halves to even, so 2.5 slots becomes 2.
				pointYCordinate = (int) (System.Math.Round(x / this.TickSpace) + this.chartData.startIndex);
				
				// The lower clamp runs before the upper one, so with an empty list the result is
				// -1, which is Count minus 1. With 22 items, index 25 becomes 21.
				if (pointYCordinate < 0)
				{
					pointYCordinate = 0;
				}
				
				pointYCordinate = (pointYCordinate >= this.chartData.ListOfGraphDataItem.Count) ? (this.chartData.ListOfGraphDataItem.Count - 1) : (pointYCordinate);
				
				return pointYCordinate;
				
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				return 0;
			}
			
		}

		
		public int GetXFromDatePrice(string date, string time, List<GraphDataItem> lstgdi)
		{
			
			int i;
			
			try
			{
				
				// A null or empty list returns 0 without calling ConvertIndexToChartIndex.
				if (lstgdi == null || lstgdi.Count < 1)
				{
					return 0;
				}
				
				
				int index = 0;
				// Without a time, only the date has to match exactly, and the first matching item
				// wins. With a time, the date and the time string must both match. No match leaves
				// index at 0, the first item. Convert.ToDateTime parses the date with the current
				// culture on every comparison, and an unparseable date throws and returns 0
				// through the catch.
				if (string.IsNullOrEmpty(time))
				{
					for (i = 0; i < lstgdi.Count; i++)
					{
						if (lstgdi[i].pDate == Convert.ToDateTime(date))
						{
							index = i;
							break;
						}
					}
				}
				else
				{
					for (i = 0; i < lstgdi.Count; i++)
					{
						if (lstgdi[i].pDate == Convert.ToDateTime(date))
						{
							if (lstgdi[i].Time == time)
							{
								index = i;
								break;
							}
						}
					}
				}
				
				return this.ConvertIndexToChartIndex(index);
				
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				return 0;
			}
			
		}

		public int GetXFromINDEX(int index)
		{
			try
			{
				// The result is the centre of the index's slot measured from startIndex: index 25,
				// startIndex 20 and TickSpace 10 give 6 × 10 − 5 = 55.
				return (int) System.Math.Round((index - this.chartData.startIndex + 1) * this.TickSpace - this.TickSpace / 2);
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				return 0;
			}
		}


		public float GetYFromActVAl(float val, cCanvasInfo ocCanvasInfo)
		{
			
			float result = 0f;
			
			try
			{
				// A canvas whose chart type string has no entry in DicICharts yields 0.
				if (!this.DicICharts.ContainsKey(ocCanvasInfo.fn_ChartTypeInStr))
				{
					return 0f;
				}
				
				var typeChart = this.DicICharts[ocCanvasInfo.fn_ChartTypeInStr];
				
				double chartMinimum = typeChart.MinimumChartPriceInStr;
				double chartMaximum = typeChart.MaximumChartPriceInStr;
				
				// When ed is set, the range comes from the canvas info's own rounded minimum and
				// maximum prices, and val is rounded the same way, instead of using the chart's
				// stored range.
				if (ed)
				{
					chartMinimum = cCommonFunction.fn_RoundDouble_Or_Single(ocCanvasInfo.fn_MinimumPrice);
					chartMaximum = cCommonFunction.fn_RoundDouble_Or_Single(ocCanvasInfo.fn_MaximumPrice);
					val = (float) cCommonFunction.fn_RoundDouble_Or_Single(val);
				}
				
				// The scale is canvas height divided by price range, and Y falls from
				// ChartYEndPosition as price rises. With range 100 to 200, height 400 and
				// ChartYEndPosition 400, a price of 150 maps to 400 − 50 × 4 = 200.
				double val_1 = cCommonFunction.dimRoundVAlue(chartMaximum - chartMinimum);
				double val_2 = cCommonFunction.dimRoundVAlue(ocCanvasInfo.cnvsDisplayStock.ActualHeight) / val_1;
				result = Convert.ToSingle(typeChart.ChartYEndPosition - (val - chartMinimum) * val_2);
				
				return result;
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				return 0f;
			}
			
		}
		
		/// <summary>
		/// Returns width of the text passing in parameter
		/// </summary>
		/// <param name="txtBlock"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private static double GetFontWidth(TextBlock txtBlock)
		{
			
			
			
			try
			{
				// Only the first character is measured, using the en-US culture, left-to-right
				// flow and a typeface built from the font family name. Empty Text makes Substring
				// throw, which is caught and returns 0. Trailing whitespace is included, so a
				// leading space still has width.
				FormattedText ft = new FormattedText(txtBlock.Text.Substring(0, 1), CultureInfo.GetCultureInfo("en-US"), System.Windows.FlowDirection.LeftToRight, new Typeface(txtBlock.FontFamily.ToString()), txtBlock.FontSize, Brushes.Black);
				
				return ft.WidthIncludingTrailingWhitespace;
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				return 0d;
			}
			
		}
		
		/// <summary>
		///RETURNS PRICE VALUE USING Y CORDINATE OF ListBox
		/// </summary>
		/// <param name="y">Y cordinate of mouse</param>
		/// <returns>Price value</returns>
		/// <remarks></remarks>
		public double GetActVal4mPointY(double y, cCanvasInfo ocCanvasInfo)
		{
			
			
			double result = 0d;
			try
			{
				// A chart type string with no entry in DicICharts returns 0.
				if (this.DicICharts.ContainsKey(ocCanvasInfo.fn_ChartTypeInStr))
				{
					var typeChart = this.DicICharts[ocCanvasInfo.fn_ChartTypeInStr];
					
					if (this.ed)
					{
						// For the manual tab strip with ed set, the scale is the pixel span
						// between ChartYStartPosition and ChartYEndPosition over the rounded price
						// range. The value is read from that span so that price rises as y falls,
						// and it is passed through CTypeToSingleZero_or_One.f before being
						// returned.
						if (string.Equals(ocCanvasInfo.fn_ChartTypeInStr, Constants.MANUALTABSTRIP))
						{
							double cMin, cMax, ht, chartSIzeRatio;
							cMin = cCommonFunction.fn_RoundDouble_Or_Single(typeChart.MinimumChartPriceInStr);
							cMax = cCommonFunction.fn_RoundDouble_Or_Single(typeChart.MaximumChartPriceInStr);
							ht = cCommonFunction.dimRoundVAlue(typeChart.ChartYStartPosition - typeChart.ChartYEndPosition);
							
							chartSIzeRatio = ht / (cMax - cMin);
							
							result = cCommonFunction.CTypeToSingleZero_or_One.f((ht - y) / chartSIzeRatio + cMin);
							return result;
						}
					}
					// All other cases invert the price-to-Y mapping with PixelsPerTick:
					// ChartYEndPosition 400, y 200, PixelsPerTick 4 and minimum 100 give 200 / 4 +
					// 100 = 150.
					result = (typeChart.ChartYEndPosition - y) / typeChart.PixelsPerTick + typeChart.MinimumChartPriceInStr;
				}
				
				return result;
			}
			catch (Exception exc)
			{
				
				Logger.Logger.fn_WriteErrorLogFile(GeneralEvents.Reference, Logger.Logger.fn_GetCurrentMethod(), exc);
				return 0d;
			}
			
		}

		#endregion
		
		
	}
	
}
