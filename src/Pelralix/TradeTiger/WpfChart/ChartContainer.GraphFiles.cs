/*
 * Saves and restores a chart's state. LoadChart asks for a file and, based on its extension,
 * passes it to LoadGraphFromFile. That method reads a binary GDataChrtFormat, copies its fields
 * into the control and GraphKey, then discards the current canvases and rebuilds one for each
 * non-price entry in a second binary indicator dictionary. GetChartFormatObject gathers the
 * current state for SerializeGDataChrtFormat, and SaveData2File and LoadGraphDataFromFile write
 * and read the graph items as comma-separated rows in two column layouts. Both deserialization
 * calls resolve types through ChartFileBinder. Each public method catches and logs its own
 * exceptions instead of rethrowing them, so a failure midway leaves whatever was already assigned.
 */
namespace Pelralix.TradeTiger.WpfChart
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;
	using Global;
	using Indicators;
	using Microsoft.Win32;
	using PatternFinder;
	using Tools;
	using Data = Data.MyConstant;

	/// <summary>
	/// Interaction logic for ChartContainer.xaml
	/// </summary>
	public partial class ChartContainer : UserControl
	{
	/// <summary>
	/// FileName is used both as the chart file itself and as the base path that
	/// FilePath.ChartIndicatorPath is combined with to find the indicator dictionary. When ischt is
	/// false, the method only restores state and canvases; it does not redraw or load indicators.
	/// </summary>
	public void LoadGraphFromFile(string FileName, bool ischt)
	{
		try
		{
			var oBrushConverter = new BrushConverter();
			ChartHelper.Instance.SetChartProperty(this, this.GraphKey);
			// This is null if the read failed, so the next line throws and the outer catch logs
			// it. By then SetChartProperty has already run.
			GDataChrtFormat oGDataFormat = DeserializeGDataChrtFormat(FileName);
			this.Bid = oGDataFormat.Bid;
			this.Offer = oGDataFormat.Offer;
			this.txtBPerChangeValue.Text = oGDataFormat.PerChange;
			this.txtBDayHigh.Text = oGDataFormat.High;
			this.txtBDayLow.Text = oGDataFormat.Low;
			this.ScripNameCaption = oGDataFormat.ScripNameCaption;
			this.GraphKey.ScripCode = oGDataFormat.scripCode;
			this.GraphKey.Exchange = oGDataFormat.exchange;
			this.GraphKey.GraphDataType = oGDataFormat.GRAPHChartData_TYPE;
			this.GraphKey.Minutes = oGDataFormat.minuteInterval;
			this.oIntervalType = oGDataFormat.GraphIntervalType;
			// This runs after GraphKey has been filled in from the file, so GetChartDate receives
			// the loaded key rather than the previous one.
			this.GRAPHChartData_Date = ChartHelper.Instance.GetChartDate(this, this.GraphKey);
			// The saved items are appended to Items; they do not replace what is already there.
			this.ChartGraph.GraphData.Items.AddRange(oGDataFormat.GraphData.Items);
			if (oGDataFormat.GraphData.DailyItems.Count > 0)
			{
				this.ChartGraph.GraphData.DailyItems.AddRange(oGDataFormat.GraphData.DailyItems);
			}
			this.TickSpace = Convert.ToDouble(oGDataFormat.tickavg);
			this.ChartDataInfo = oGDataFormat.ChartDataInfo;
			this.GraphKeyXYRangeDays = oGDataFormat.GraphKeyXYRangeDays;
			Dictionary<string, SerializedCanvasInfo> dictionary;
			// FileMode.Open throws if the indicator file does not exist, and the whole load is
			// then abandoned.
			using (Stream indicatorStream = new FileStream(Path.Combine(FileName, FilePath.ChartIndicatorPath), FileMode.Open))
			{
				BinaryFormatter oBinaryFormatter = new BinaryFormatter();
				oBinaryFormatter.Binder = new ChartFileBinder();
				dictionary = (Dictionary<string, SerializedCanvasInfo>)oBinaryFormatter.Deserialize(indicatorStream);
				indicatorStream.Close();
				oBinaryFormatter = null;
			}
			// Each existing canvas is taken out of the layout and its child, tool and plot lists
			// are emptied before the dictionary is cleared. Otherwise old panels would stay
			// visible next to the rebuilt ones.
			foreach (KeyValuePair<string, cCanvasInfo> keyValuePair in this.dictCanvasInfo)
			{
				cCanvasInfo value = keyValuePair.Value;
				this.RemoveCanvasFromLayout(value);
				value.ContainerChildren.Clear();
				value.ToolsChildren.Clear();
				value.ToolList.Clear();
				value.PlotList.Clear();
			}
			this.dictCanvasInfo.Clear();
			// The controlType entry must exist, or a KeyNotFoundException ends the load. The
			// pattern list is replaced only for OtherCharts; for any other chart type the current
			// DicPatternList is kept.
			if (dictionary[CommonConstants.controlType].getGraphType() == WPFChartConstants.ChartTypes.OtherCharts)
			{
				this.DicPatternList = dictionary[CommonConstants.controlType].getDicPatternList();
			}
			this.lstCandleStickPattern.Clear();
			using (Dictionary<string, IPattern>.KeyCollection.Enumerator patternKeys = this.DicPatternList.Keys.GetEnumerator())
			{
				while (patternKeys.MoveNext())
				{
					string item = patternKeys.Current;
					this.lstCandleStickPattern.Add(item);
				}
			}
			using (Dictionary<string, SerializedCanvasInfo>.Enumerator canvasEnumerator = dictionary.GetEnumerator())
			{
				while (canvasEnumerator.MoveNext())
				{
					KeyValuePair<string, SerializedCanvasInfo> canvasEntry = canvasEnumerator.Current;
					if (!string.Equals(canvasEntry.Key, Data.GraphType.CandleStick.ToString(), StringComparison.OrdinalIgnoreCase))
					{
						if (!string.Equals(canvasEntry.Key, Data.GraphType.CandleVolume.ToString(), StringComparison.OrdinalIgnoreCase))
						{
							if (!string.Equals(canvasEntry.Key, Data.GraphType.Bar.ToString(), StringComparison.OrdinalIgnoreCase))
							{
								if (!string.Equals(canvasEntry.Key, Data.GraphType.BarVolume.ToString(), StringComparison.OrdinalIgnoreCase))
								{
									if (!string.Equals(canvasEntry.Key, Data.GraphType.ClosePoint.ToString(), StringComparison.OrdinalIgnoreCase))
									{
										cCanvasInfo oCanvasInfo = new cCanvasInfo(canvasEntry.Key, canvasEntry.Value.getGraphType(), canvasEntry.Value.ScripCode, canvasEntry.Value.PlotStyle);
										// The study is created from the class name stored in the
										// file, and its type is then set from the same record.
										IStudy oIStudy = DynamicInstance.CreateInstance<IStudy>(canvasEntry.Value.Study.StudyClassName);
										oIStudy.setStudyType(canvasEntry.Value.Study.StudyType);
										this.AddStudy(oIStudy, false);
										Utils.FillHashtableWithIndicatorForCurrentScrip(this.DicStudies, oCanvasInfo.Tag, canvasEntry.Value.Study);
										oCanvasInfo.setPlotStyle(canvasEntry.Value.PlotStyle);
										// The brush strings are converted in stored order, so
										// LinkedList keeps the saved plot colour order.
										// ConvertFromString throws on text it cannot parse.
										for (int i = 0; i < canvasEntry.Value.PlotInfo.PlotBrush.Count; i++)
										{
											Brush oBrush = oBrushConverter.ConvertFromString(canvasEntry.Value.PlotInfo.PlotBrush[i]) as Brush;
											oCanvasInfo.LinkedList.AddLast(oBrush);
										}
										this.AddCanvasToLayout(oCanvasInfo.CanvasContainer);
										oCanvasInfo.setTagID(canvasEntry.Value.Tag);
										oCanvasInfo.setCanvasContainerTag(canvasEntry.Value.CanvasContainerTag);
										oCanvasInfo.setCanvasToolsTag(canvasEntry.Value.CanvasToolsTag);
										oCanvasInfo.setCurrentCanvasToolType(canvasEntry.Value.CurrentCanvasToolType);
										oCanvasInfo.setCanvasInfoViewType(canvasEntry.Value.CanvasInfoViewType);
										// The two chart line colours and the PreCo colour come
										// from the current ChartSettings, not from the file. Low,
										// close and high come from the file.
										oCanvasInfo.setChartLineColor2(this.GetBrush(this.ChartSettings.ChartLineColorB));
										oCanvasInfo.setChartLineColor1(this.GetBrush(this.ChartSettings.ChartLineColorA));
										oCanvasInfo.setPreCoLineColor(this.GetBrush(this.ChartSettings.PreCoLineColor));
										oCanvasInfo.setLow(oBrushConverter.ConvertFromString(canvasEntry.Value.Low) as Brush);
										oCanvasInfo.setClose(oBrushConverter.ConvertFromString(canvasEntry.Value.Close) as Brush);
										oCanvasInfo.setHigh(oBrushConverter.ConvertFromString(canvasEntry.Value.High) as Brush);
										this.dictCanvasInfo.Add(canvasEntry.Key, oCanvasInfo);
									}
								}
							}
						}
					}
				}
			}
			this.oChartType = this.dictCanvasInfo[CommonConstants.controlType].getGraphType();
			// eq is raised only for one-minute intervals, and only when it is non-null.
			if (this.oIntervalType == Data.GraphIntervalType.OneMinute && this.eq != null)
			{
				this.eq(true);
			}
			if (ischt)
			{
				this.chartData.SetPointsToBeVisible(this.ChartSettings.VisiblePoints + 1);
				this.RedrawChart();
				this.LoadAllIndicators(true, false);
			}
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
	}

	/// <summary>
	/// Returns null on any failure after logging it, so callers must expect null.
	/// </summary>
	private static GDataChrtFormat DeserializeGDataChrtFormat(string FileName)
	{
		GDataChrtFormat gDataChrtFormat = null;
		try
		{
			using (Stream oStream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
			{
				BinaryFormatter oBinaryFormatter = new BinaryFormatter();
				oBinaryFormatter.Binder = new ChartFileBinder();
				gDataChrtFormat = (GDataChrtFormat)oBinaryFormatter.Deserialize(oStream);
				oBinaryFormatter = null;
				oStream.Close();
				return gDataChrtFormat;
			}
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
		return null;
	}

	/// <summary>
	/// FileMode.Create overwrites an existing file. Only the GDataChrtFormat is written here; the
	/// indicator dictionary that LoadGraphFromFile also needs is not.
	/// </summary>
	public void SerializeGDataChrtFormat(ChartContainer oChartContainer, string GDFileName)
	{
		try
		{
			GDataChrtFormat oGDataFormat = this.GetChartFormatObject(oChartContainer);
			using (Stream oStream = new FileStream(GDFileName, FileMode.Create, FileAccess.Write))
			{
				BinaryFormatter oBinaryFormatter = new BinaryFormatter();
				oBinaryFormatter.Serialize(oStream, oGDataFormat);
				oStream.Close();
				oBinaryFormatter = null;
			}
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
	}

	/// <summary>
	/// Loading proceeds only when ShowDialog returns true. The switch on the extension is
	/// case-sensitive, so ".SHCH" matches no case: the chart is cleared and nothing is loaded.
	/// </summary>
	public void LoadChart()
	{
		try
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Filter = ModuleConstants.pelralix_chart_files;
			open.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + FilePath.ChartPath;
			open.FileName = AppDomain.CurrentDomain.BaseDirectory + FilePath.DefaultChartFile;
			open.Title = ModuleConstants.importBSEBharat;
			bool? selected = open.ShowDialog();
			if (selected != null && selected == true)
			{
				this.ClearChart();
				ChartHelper.Instance.SetChartProperty(this, this.GraphKey);
				switch (Path.GetExtension(open.FileName))
				{
				case ".shch":
					this.LoadGraphFromFile(open.FileName, true);
					break;
				case ".gd":
					// For ".gd", the selected path serves as a base for GraphFilePath, and that
					// state is loaded without redrawing. The same selected file is then parsed as
					// comma-separated rows and handed to LoadIndicatorGraph.
					this.LoadGraphFromFile(Path.Combine(open.FileName, FilePath.GraphFilePath), false);
					List<GraphDataItem> gData = this.LoadGraphDataFromFile(open).ToList<GraphDataItem>();
					LoadIndicatorGraph(gData);
					break;
				}
			}
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
	}

	/// <summary>
	/// FIELD and FUTSTK write the long row layout, INDEX writes the short one, and any other
	/// GraphDataType writes nothing.
	/// </summary>
	public void SaveData2File(SaveFileDialog sfd, GraphKey key)
	{
		try
		{
			if (key.GraphDataType == Constants.GraphDataType.FIELD || key.GraphDataType == Constants.GraphDataType.FUTSTK)
			{
				using (StreamWriter sw = new StreamWriter(sfd.FileName))
				{
					sw.WriteLine(MarkupConstants.COLUMN_NAMES);
					for (int i = 0; i < this.ChartGraph.GraphData.Items.Count; i++)
					{
						// TimeSeconds must have at least eight digits. It is cut into the first
						// four, next two and next two characters and joined in reverse order, so
						// "12345678" becomes "78", "56", "1234" with DATE_SEPARATOR between them.
						// A shorter value throws and stops the export after the rows already
						// written.
						string dateformat = this.ChartGraph.GraphData.Items.GetElement(i).TimeSeconds.ToString();
						string hours = dateformat.Substring(0, 4);
						string mins = dateformat.Substring(4, 2);
						string secs = dateformat.Substring(6, 2);
						string timeformat = secs + MarkupConstants.DATE_SEPARATOR + mins + MarkupConstants.DATE_SEPARATOR + hours;
						sw.WriteLine(timeformat + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).TimeSeconds + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).StrDateValue.ToString() + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).B.ToString() + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).Voloume.ToString() + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).O.ToString("0.00") + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).H.ToString("0.00") + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).L.ToString("0.00") + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(i).C.ToString("0.00") + MarkupConstants.COMMA + this.GraphKey.ScripCode);
						sw.Flush();
					}
					sw.Close();
					// Returning here keeps the INDEX branch below from running for the same call.
					return;
				}
			}
			if (key.GraphDataType == Constants.GraphDataType.INDEX)
			{
				using (StreamWriter sw2 = new StreamWriter(sfd.FileName))
				{
					sw2.WriteLine(MarkupConstants.INDEXCOLUMN_NAMES);
					for (int j = 0; j < this.ChartGraph.GraphData.Items.Count; j++)
					{
						string dateformat2 = this.ChartGraph.GraphData.Items.GetElement(j).TimeSeconds.ToString();
						string hours2 = dateformat2.Substring(0, 4);
						string mins2 = dateformat2.Substring(4, 2);
						string secs2 = dateformat2.Substring(6, 2);
						string timeformat2 = secs2 + MarkupConstants.DATE_SEPARATOR + mins2 + MarkupConstants.DATE_SEPARATOR + hours2;
						sw2.WriteLine(timeformat2 + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(j).TimeSeconds.ToString() + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(j).Voloume.ToString() + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(j).O.ToString("0.00") + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(j).H.ToString("0.00") + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(j).L.ToString("0.00") + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(j).C.ToString("0.00") + MarkupConstants.COMMA + this.GraphKey.ScripCode + MarkupConstants.COMMA + this.ChartGraph.GraphData.Items.GetElement(j).TotalBuyQuantity.ToString());
						sw2.Flush();
					}
					sw2.Close();
				}
			}
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
	}

	public static void SaveUsingEncoder(FrameworkElement visual, string fileName, BitmapEncoder encoder)
	{
		try
		{
			// ActualWidth and ActualHeight are truncated to whole pixels. A control that has not
			// been laid out has zero size, and the bitmap constructor then throws, which is
			// logged.
			RenderTargetBitmap bitmap = new RenderTargetBitmap((int)visual.ActualWidth, (int)visual.ActualHeight, 96.0, 96.0, PixelFormats.Pbgra32);
			bitmap.Render(visual);
			BitmapFrame frame = BitmapFrame.Create(bitmap);
			// The frame is added to the caller's encoder, so reusing one encoder adds another
			// frame on each call.
			encoder.Frames.Add(frame);
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
			{
				encoder.Save(stream);
			}
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
	}

	/// <summary>
	/// Row 0 is the header and is never parsed. Because of how isPreviousFormat is set, a header
	/// containing OLD_COLUMN_NAMES_MOB selects the nine-field layout that SaveData2File writes for
	/// FIELD and FUTSTK (B at index 3, values at 5–8). Any other header selects the INDEX layout
	/// (Voloume at index 2, values at 3–6).
	/// </summary>
	public List<GraphDataItem> LoadGraphDataFromFile(OpenFileDialog open)
	{
		List<GraphDataItem> lstGraphDataItem = new List<GraphDataItem>();
		try
		{
			ChartHelper.Instance.SetChartProperty(this, this.GraphKey);
			// An empty file makes str[0] throw; the catch logs it and the method returns an empty
			// list. A short row throws in the same way, and the rows parsed before it are kept.
			string[] str = File.ReadAllLines(open.FileName);
			string[] vals = null;
			int lineNo = 0;
			bool isPreviousFormat = false;
			if (str[0].Contains(MarkupConstants.OLD_COLUMN_NAMES_MOB))
			{
				isPreviousFormat = false;
			}
			else
			{
				isPreviousFormat = true;
			}
			foreach (string item in str)
			{
				if (lineNo > 0)
				{
					vals = item.Split(new char[]
					{
						','
					});
					if (isPreviousFormat)
					{
						GraphDataItem obj = new GraphDataItem();
						obj.setTimeSeconds(Utils.GetIntValueFrom(vals[1]));
						obj.setVoloume(Utils.GetLongValueFrom(vals[2]));
						obj.setO(Utils.GetFloatValueFrom(vals[3]));
						obj.setH(Utils.GetFloatValueFrom(vals[4]));
						obj.setL(Utils.GetFloatValueFrom(vals[5]));
						obj.setC(Utils.GetFloatValueFrom(vals[6]));
						lstGraphDataItem.Add(obj);
					}
					else
					{
						GraphDataItem obj2 = new GraphDataItem();
						obj2.setTimeSeconds(Utils.GetIntValueFrom(vals[1]));
						obj2.setStrDateValue(vals[2]);
						obj2.setB(Utils.GetIntValueFrom(vals[3]));
						obj2.setVoloume(Utils.GetLongValueFrom(vals[4]));
						obj2.setO(Utils.GetFloatValueFrom(vals[5]));
						obj2.setH(Utils.GetFloatValueFrom(vals[6]));
						obj2.setL(Utils.GetFloatValueFrom(vals[7]));
						obj2.setC(Utils.GetFloatValueFrom(vals[8]));
						lstGraphDataItem.Add(obj2);
					}
				}
				lineNo++;
			}
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
		return lstGraphDataItem;
	}

	public GDataChrtFormat GetChartFormatObject(ChartContainer oChartContainer)
	{
		GDataChrtFormat oGDataChrtFormat = new GDataChrtFormat();
		try
		{
			// The lock covers only the reference assignment. The saved format shares the live
			// GraphData object rather than holding a copy of it.
			lock (this.ChartGraph.GraphData)
			{
				oGDataChrtFormat.GraphData = this.ChartGraph.GraphData;
			}
			DateTime oDateOfScrip = MarketData.ExchangeSlaveTime;
			// The exchange time is appended as "ddMMMyyyy". LoadGraphFromFile copies this suffixed
			// value into GraphKey.ScripCode unchanged.
			oGDataChrtFormat.scripCode = this.GraphKey.ScripCode + oDateOfScrip.ToString("ddMMMyyyy");
			oGDataChrtFormat.exchange = this.GraphKey.Exchange;
			oGDataChrtFormat.GRAPHChartData_TYPE = this.GraphKey.GraphDataType;
			oGDataChrtFormat.minuteInterval = this.GraphKey.Minutes;
			oGDataChrtFormat.tickavg = this.TickSpace.ToString();
			// prevClose and ChartDataInfo are read from the argument; every other field is read
			// from this instance.
			oGDataChrtFormat.prevclose = oChartContainer.prevClose.ToString();
			oGDataChrtFormat.Bid = this.Bid;
			oGDataChrtFormat.Offer = this.Offer;
			oGDataChrtFormat.PerChange = Convert.ToString(this.txtBPerChangeValue.Text);
			oGDataChrtFormat.High = Convert.ToString(this.txtBDayHigh.Text);
			oGDataChrtFormat.Low = Convert.ToString(this.txtBDayLow.Text);
			oGDataChrtFormat.ScripNameCaption = this.ScripNameCaption;
			oGDataChrtFormat.GraphIntervalType = this.oIntervalType;
			oGDataChrtFormat.ChartType = this.oChartType;
			oGDataChrtFormat.ChartDataInfo = oChartContainer.ChartDataInfo;
			oGDataChrtFormat.GraphKeyXYRangeDays = this.GraphKeyXYRangeDays;
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
		return oGDataChrtFormat;
	}

	/// <summary>
	/// Each slider tag's text after the first '#' is parsed. The result is the largest value plus
	/// one, so tags "x#3" and "y#5" give "6", and no tags give "2". A tag without '#' throws, and
	/// the method then returns an empty string.
	/// </summary>
	private string GetChartDay()
	{
		try
		{
			List<int> dayList = new List<int>();
			foreach (ITools item in this.TxtSliderList)
			{
				dayList.Add(Utils.GetIntValueFrom(item.Tag.Split(new char[]
				{
					'#'
				})[1].Trim()));
			}
			int day = (dayList.Count > 0) ? dayList.Max() : 1;
			return (day + 1).ToString();
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
		}
		return string.Empty;
	}

	/// <summary>
	/// The passed-in tool is replaced only for the four listed types; any other ToolType keeps it
	/// as given. If it is null, SubscribeMouseEvents throws and null is returned. Each new tool
	/// draws on the canvas container and shares the live Items collection.
	/// </summary>
	private ITools CreateTool(ITools tool, ToolType toolType, cCanvasInfo canvasInfo)
	{
		try
		{
			switch (toolType)
			{
			case ToolType.TextTool:
				tool = new WpfTextPanel(canvasInfo.CanvasContainer, this.ChartGraph.GraphData.Items);
				break;
			case ToolType.TrendLine:
				tool = new WpfTrendLine(canvasInfo.CanvasContainer, this.ChartGraph.GraphData.Items);
				break;
			case ToolType.Rectangle:
				tool = new WpfRectangle(canvasInfo.CanvasContainer, this.ChartGraph.GraphData.Items);
				break;
			case ToolType.Arrow:
				tool = new WpfArrows(canvasInfo.CanvasContainer, this.ChartGraph.GraphData.Items);
				break;
			}
			tool.SubscribeMouseEvents();
			this.InvokeChartToolsSelectedEvent(tool);
			return tool;
		}
		catch (Exception e)
		{
			GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), e);
			return null;
		}
	}

	/// <summary>
	/// Limits what a chart, indicator or layout file may instantiate to the program's own types, the core
	/// library's System and System.Collections.Generic types (no delegates), ObservableCollection, the value
	/// types of System.Drawing and WPF (colours, points, rectangles, line styles, Visibility), System.Drawing's
	/// Font, and arrays of these.
	/// </summary>
	private sealed class ChartFileBinder : SerializationBinder
	{
		/// <summary>
		/// Passing false means an unresolvable name returns null instead of throwing here. Both an
		/// unresolved type and a refused type raise SerializationException, which aborts the whole
		/// Deserialize call.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, false);
			if (type == null || !IsAllowed(type))
			{
				throw new SerializationException("Type not allowed in chart file: " + typeName);
			}
			return type;
		}

		/// <summary>
		/// Arrays are judged by their element type. A generic type passes only if every type
		/// argument passes and the type definition itself passes the assembly checks below. For
		/// example, List&lt;GDataChrtFormat&gt; is accepted, while Dictionary&lt;string, Action&gt;
		/// is refused because Action is a delegate.
		/// </summary>
		private static bool IsAllowed(Type type)
		{
			if (type.HasElementType)
			{
				return IsAllowed(type.GetElementType());
			}
			if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
			{
				return false;
			}
			if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
			{
				return false;
			}
			if (type.Assembly == typeof(GDataChrtFormat).Assembly || type == typeof(System.Drawing.Font))
			{
				return true;
			}
			if (type.Assembly == typeof(object).Assembly)
			{
				return type.Namespace == "System" || type.Namespace == "System.Collections.Generic";
			}
			if (type.Assembly == typeof(System.Collections.ObjectModel.ObservableCollection<>).Assembly)
			{
				return type.Namespace == "System.Collections.ObjectModel";
			}
			return type.IsValueType && (type.Assembly == typeof(System.Drawing.Color).Assembly || type.Assembly == typeof(Visibility).Assembly || type.Assembly == typeof(System.Windows.Point).Assembly);
		}
	}
	}
}
