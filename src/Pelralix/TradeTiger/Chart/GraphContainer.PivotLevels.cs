/*
 * Fetches pivot levels for this chart's symbol from a remote service and caches them in the shared
 * Constants.dicChartPivotData dictionary, alongside small helpers for the hosting container and
 * for matching keys and tools. LoadPivotLevels takes a single object argument, so it fits a
 * WaitCallback-style call. It builds a password and request JSON, posts the request, parses the
 * JSON reply, converts its payload into PivotLevelDFT records and stores one GraphDataItem per
 * recognised ChartType before triggering a redraw. The Is…PivotKey predicates select the same
 * entries that LoadPivotLevels writes, by this chart's company, exchange and a per-period
 * ScripName. The remaining helpers either forward actions to the GraphBaseContainer three Parent
 * levels up or compare tool names against this control's Name or ChartType.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Takes the title from nvm() only when Tag holds a docking ToolWindow; a null Tag or a Tag
		/// of any other type leaves the title unchanged.
		/// </summary>
		private void UpdateToolWindowTitle()
		{
			if (this.Tag != null)
			{
				ToolWindow toolWindow = this.Tag as ToolWindow;
				if (toolWindow != null)
				{
					toolWindow.Title = this.nvm();
				}
			}
		}

		/// <summary>
		/// The control must sit at least three Parent levels deep, because a null intermediate
		/// Parent throws before the as-cast runs; if that ancestor is not a GraphBaseContainer,
		/// nothing happens.
		/// </summary>
		private void LinkUnlinkContainer()
		{
			GraphBaseContainer graphBaseContainer;
			if ((graphBaseContainer = (this.Parent.Parent.Parent as GraphBaseContainer)) != null)
			{
				graphBaseContainer.LinkUnlink(null, null);
			}
		}

		private void CheckNewGraphObject(GraphObject graphObject)
		{
			bool flag = this.objGraphTemplate.arr_New.Contains(graphObject);
		}

		/// <summary>
		/// Creation and later changes (ApplyGraphObjectChange below) share one path, both
		/// refreshing properties by the object's Key.
		/// </summary>
		private void ApplyGraphObject(GraphObject grObject)
		{
			this.UpdateObjectProperties(grObject.Key);
		}

		private void ApplyGraphObjectChange(GraphObject grObject)
		{
			this.UpdateObjectProperties(grObject.Key);
		}

		/// <summary>
		/// Sets the main pointer menu text and marks tracker ball checked and crosshair unchecked
		/// in this control's menu, then asks the container to apply the pointer.
		/// </summary>
		private void SetTrackerBallPointer()
		{
			GraphBaseContainer graphBaseContainer;
			if ((graphBaseContainer = (this.Parent.Parent.Parent as GraphBaseContainer)) != null)
			{
				graphBaseContainer.tsMousePointerMain.Text = "&Trakring Ball";
				this.trackerBallToolStripMenuItem.Checked = true;
				this.crossHairToolStripMenuItem.Checked = false;
				graphBaseContainer.SetMousePointer();
			}
		}

		private void CreateIndicatorController()
		{
			GraphBaseContainer graphBaseContainer;
			if ((graphBaseContainer = (this.Parent.Parent.Parent as GraphBaseContainer)) != null)
			{
				graphBaseContainer.CreateIndController();
			}
		}


		/// <summary>
		/// Unlike LinkUnlinkContainer, this routes through Helper.LinkUnlink and passes the
		/// container in, instead of calling the container's own method.
		/// </summary>
		private void ToggleLink()
		{
			GraphBaseContainer graphBaseContainer;
			if ((graphBaseContainer = (this.Parent.Parent.Parent as GraphBaseContainer)) != null)
			{
				Helper.LinkUnlink(graphBaseContainer, null, null);
			}
		}

		/// <summary>
		/// Both trade-number bounds are inclusive and a zero price rejects the trade: with
		/// FirstTradeNo 100 and LastTradeNo 200, Id 100 at price 5 passes, Id 201 fails and Id 150
		/// at price 0 fails.
		/// </summary>
		private bool IsValidTrade(ResultData resultData)
		{
			if (resultData.Id >= this.graphData.FirstTradeNo)
			{
				if (resultData.Id <= this.graphData.LastTradeNo)
				{
					return resultData.Price != 0f;
				}
			}
			return false;
		}

		/// <summary>
		/// Applies the same inclusive Id range and non-zero price test as IsValidTrade.
		/// </summary>
		private bool IsValidPricedTrade(ResultData resultData)
		{
			if (resultData.Id >= this.graphData.FirstTradeNo)
			{
				if (resultData.Id <= this.graphData.LastTradeNo)
				{
					return resultData.Price != 0f;
				}
			}
			return false;
		}

		/// <summary>
		/// Range check only, so a trade with a zero price still counts as in range.
		/// </summary>
		private bool IsTradeInRange(ResultData resultData)
		{
			if (resultData.Id >= this.graphData.FirstTradeNo)
			{
				return resultData.Id <= this.graphData.LastTradeNo;
			}
			return false;
		}

		/// <summary>
		/// Every failure path ends in T(): an empty response, a null payload, too few records or
		/// any exception. A cancelled load returns before T() is reached.
		/// </summary>
		private void LoadPivotLevels(object state)
		{
			try
			{
				TTWebRequest tTWebRequest = new TTWebRequest();
				// The password sent with the request is derived from the transaction code: it is
				// encrypted, the resulting byte array is passed to Program.RC4_Ref, and that same
				// array is then turned into a string.
				byte[] data = Encryption.Encrypt(Constants.DFTPivotTransCode);
				Program.RC4_Ref(data);
				string pwd = Encryption.Bytes2Str(data);
				string json = Helper.GetPivotDFT(this.GraphKey.CompanyShortName);
				// The check comes after the request JSON is built but before any network call, so
				// a set flag skips posting, caching, the redraw and T().
				if (this.IsLoadChartContainer)
				{
					return;
				}

				string input = Helper.HttpPost(Helper.CreateDFTRequest(Helper.GetDFTHost(this.GraphKey.Exchange), Helper.EncodeRequest(json)), tTWebRequest, pwd, Constants.DFTPivoteURI);
				// A null or empty reply falls through to the else branch and calls T().
				if (!string.IsNullOrEmpty(input))
				{
					TTWebResponse tTWebResponse = JsonParser.ConverToObject<TTWebResponse>(input);
					// The payload is turned into a string and back into bytes before conversion;
					// if that yields null, nothing is cached.
					byte[] resData = Helper.Str2Bytes(Encryption.Bytes2Str(tTWebResponse.ResData));
					tTWebResponse.ResData = resData;
					if (tTWebResponse.ResData == null)
					{
						this.T();
						return;
					}
					int maxLengthError = 0;
					PivotLevelDFT[] array = BSConverter.ConvertToStruct<PivotLevelDFT[]>(tTWebResponse.ResData, ref maxLengthError, null, false, 4, 4, true, true);
					// Six records is the minimum accepted. A null array or one of five records or
					// fewer is treated as a failure, and the dictionary is left untouched.
					if (array == null || array.Length <= 5)
					{
						this.T();
						return;
					}
					// Each record's ChartType selects the ScripName its levels are stored under,
					// and ChartType values not listed are skipped. Two records with the same
					// ChartType both write to one key, so the later one wins.
					for (int i = 0; i < array.Length; i++)
					{
						switch (array[i].ChartType)
						{
						case 1440:
						{
							// The new key is fixed to ExSegment 1 and CASH. The lookup compares
							// only CompanyShortName, Exchange and ScripName, so an existing key
							// that matches on those three is reused rather than adding a second
							// entry.
							CommScripMaster pivotKey = new CommScripMaster();
							pivotKey.CompanyShortName = this.GraphKey.CompanyShortName;
							pivotKey.Exchange = this.GraphKey.Exchange;
							pivotKey.ExSegment = 1;
							pivotKey.ExSymType = Constants.GraphDataType.CASH;
							pivotKey.ScripName = Constants.CHART_PIVOT;
							GraphKey graphKey = Enumerable.FirstOrDefault<GraphKey>(Constants.dicChartPivotData.Keys, key => key.CompanyShortName == pivotKey.CompanyShortName && key.Exchange == pivotKey.Exchange && key.ScripName == pivotKey.ScripName);
							GraphDataItem graphDataItem = new GraphDataItem();
							graphDataItem = this.A(array[i]);
							// When no matching key exists, the indexer adds the freshly built key;
							// otherwise it replaces the value under the existing one.
							if (graphKey == null)
							{
								Constants.dicChartPivotData[pivotKey] = graphDataItem;
							}
							else
							{
								Constants.dicChartPivotData[graphKey] = graphDataItem;
							}
							// Logs the exchange and ScripName, then R3, R2, R1, PP and S1
							// separated by spaces; string.Concat turns each object into text
							// through ToString.
							object[] array2 = new object[13];
							array2[0] = this.GraphKey.Exchange;
							array2[1] = " ";
							array2[2] = pivotKey.ScripName;
							array2[3] = "-";
							array2[4] = graphDataItem.R3;
							array2[5] = " ";
							array2[6] = graphDataItem.R2;
							array2[7] = " ";
							array2[8] = graphDataItem.R1;
							array2[9] = " ";
							array2[10] = graphDataItem.PP;
							array2[11] = " ";
							array2[12] = graphDataItem.S1;
							LogService.LogApp(GeneralEvents.Reference, this, string.Concat(array2));
							break;
						}
						// Same steps as the daily case, stored under CHART_WEEK_PIVOT.
						case 10080:
						{
							CommScripMaster pivotKey = new CommScripMaster();
							pivotKey.CompanyShortName = this.GraphKey.CompanyShortName;
							pivotKey.Exchange = this.GraphKey.Exchange;
							pivotKey.ExSegment = 1;
							pivotKey.ExSymType = Constants.GraphDataType.CASH;
							pivotKey.ScripName = Constants.CHART_WEEK_PIVOT;
							GraphKey graphKey2 = Enumerable.FirstOrDefault<GraphKey>(Constants.dicChartPivotData.Keys, key => key.CompanyShortName == pivotKey.CompanyShortName && key.Exchange == pivotKey.Exchange && key.ScripName == pivotKey.ScripName);
							GraphDataItem graphDataItem2 = new GraphDataItem();
							graphDataItem2 = this.A(array[i]);
							if (graphKey2 == null)
							{
								Constants.dicChartPivotData[pivotKey] = graphDataItem2;
							}
							else
							{
								Constants.dicChartPivotData[graphKey2] = graphDataItem2;
							}
							object[] array3 = new object[13];
							array3[0] = this.GraphKey.Exchange;
							array3[1] = " ";
							array3[2] = pivotKey.ScripName;
							array3[3] = "-";
							array3[4] = graphDataItem2.R3;
							array3[5] = " ";
							array3[6] = graphDataItem2.R2;
							array3[7] = " ";
							array3[8] = graphDataItem2.R1;
							array3[9] = " ";
							array3[10] = graphDataItem2.PP;
							array3[11] = " ";
							array3[12] = graphDataItem2.S1;
							LogService.LogApp(GeneralEvents.Reference, this, string.Concat(array3));
							break;
						}
						// Same steps, stored under CHART_MONTH_PIVOT.
						case 43200:
						{
							CommScripMaster pivotKey = new CommScripMaster();
							pivotKey.CompanyShortName = this.GraphKey.CompanyShortName;
							pivotKey.Exchange = this.GraphKey.Exchange;
							pivotKey.ExSegment = 1;
							pivotKey.ExSymType = Constants.GraphDataType.CASH;
							pivotKey.ScripName = Constants.CHART_MONTH_PIVOT;
							GraphKey graphKey3 = Enumerable.FirstOrDefault<GraphKey>(Constants.dicChartPivotData.Keys, key => key.CompanyShortName == pivotKey.CompanyShortName && key.Exchange == pivotKey.Exchange && key.ScripName == pivotKey.ScripName);
							GraphDataItem graphDataItem3 = new GraphDataItem();
							graphDataItem3 = this.A(array[i]);
							if (graphKey3 == null)
							{
								Constants.dicChartPivotData[pivotKey] = this.A(array[i]);
							}
							else
							{
								Constants.dicChartPivotData[graphKey3] = this.A(array[i]);
							}
							object[] array4 = new object[13];
							array4[0] = this.GraphKey.Exchange;
							array4[1] = " ";
							array4[2] = pivotKey.ScripName;
							array4[3] = "-";
							array4[4] = graphDataItem3.R3;
							array4[5] = " ";
							array4[6] = graphDataItem3.R2;
							array4[7] = " ";
							array4[8] = graphDataItem3.R1;
							array4[9] = " ";
							array4[10] = graphDataItem3.PP;
							array4[11] = " ";
							array4[12] = graphDataItem3.S1;
							LogService.LogApp(GeneralEvents.Reference, this, string.Concat(array4));
							break;
						}
						// Same steps, stored under CHART_QUARTER_LY_PIVOT.
						case 129600:
						{
							CommScripMaster pivotKey = new CommScripMaster();
							pivotKey.CompanyShortName = this.GraphKey.CompanyShortName;
							pivotKey.Exchange = this.GraphKey.Exchange;
							pivotKey.ExSegment = 1;
							pivotKey.ExSymType = Constants.GraphDataType.CASH;
							pivotKey.ScripName = Constants.CHART_QUARTER_LY_PIVOT;
							GraphKey graphKey4 = Enumerable.FirstOrDefault<GraphKey>(Constants.dicChartPivotData.Keys, key => key.CompanyShortName == pivotKey.CompanyShortName && key.Exchange == pivotKey.Exchange && key.ScripName == pivotKey.ScripName);
							GraphDataItem graphDataItem4 = new GraphDataItem();
							graphDataItem4 = this.A(array[i]);
							if (graphKey4 == null)
							{
								Constants.dicChartPivotData[pivotKey] = this.A(array[i]);
							}
							else
							{
								Constants.dicChartPivotData[graphKey4] = this.A(array[i]);
							}
							object[] array5 = new object[13];
							array5[0] = this.GraphKey.Exchange;
							array5[1] = " ";
							array5[2] = pivotKey.ScripName;
							array5[3] = "-";
							array5[4] = graphDataItem4.R3;
							array5[5] = " ";
							array5[6] = graphDataItem4.R2;
							array5[7] = " ";
							array5[8] = graphDataItem4.R1;
							array5[9] = " ";
							array5[10] = graphDataItem4.PP;
							array5[11] = " ";
							array5[12] = graphDataItem4.S1;
							LogService.LogApp(GeneralEvents.Reference, this, string.Concat(array5));
							break;
						}
						// Same steps, stored under CHART_THREE_MONTH_YLY_PIVOT.
						case 259200:
						{
							CommScripMaster pivotKey = new CommScripMaster();
							pivotKey.CompanyShortName = this.GraphKey.CompanyShortName;
							pivotKey.Exchange = this.GraphKey.Exchange;
							pivotKey.ExSegment = 1;
							pivotKey.ExSymType = Constants.GraphDataType.CASH;
							pivotKey.ScripName = Constants.CHART_THREE_MONTH_YLY_PIVOT;
							GraphKey graphKey5 = Enumerable.FirstOrDefault<GraphKey>(Constants.dicChartPivotData.Keys, key => key.CompanyShortName == pivotKey.CompanyShortName && key.Exchange == pivotKey.Exchange && key.ScripName == pivotKey.ScripName);
							GraphDataItem graphDataItem5 = new GraphDataItem();
							graphDataItem5 = this.A(array[i]);
							if (graphKey5 == null)
							{
								Constants.dicChartPivotData[pivotKey] = this.A(array[i]);
							}
							else
							{
								Constants.dicChartPivotData[graphKey5] = this.A(array[i]);
							}
							object[] array6 = new object[13];
							array6[0] = this.GraphKey.Exchange;
							array6[1] = " ";
							array6[2] = pivotKey.ScripName;
							array6[3] = "-";
							array6[4] = graphDataItem5.R3;
							array6[5] = " ";
							array6[6] = graphDataItem5.R2;
							array6[7] = " ";
							array6[8] = graphDataItem5.R1;
							array6[9] = " ";
							array6[10] = graphDataItem5.PP;
							array6[11] = " ";
							array6[12] = graphDataItem5.S1;
							LogService.LogApp(GeneralEvents.Reference, this, string.Concat(array6));
							break;
						}
						// Same steps, stored under CHART_YEARLY_PIVOT.
						case 525600:
						{
							CommScripMaster pivotKey = new CommScripMaster();
							pivotKey.CompanyShortName = this.GraphKey.CompanyShortName;
							pivotKey.Exchange = this.GraphKey.Exchange;
							pivotKey.ExSegment = 1;
							pivotKey.ExSymType = Constants.GraphDataType.CASH;
							pivotKey.ScripName = Constants.CHART_YEARLY_PIVOT;
							GraphKey graphKey6 = Enumerable.FirstOrDefault<GraphKey>(Constants.dicChartPivotData.Keys, key => key.CompanyShortName == pivotKey.CompanyShortName && key.Exchange == pivotKey.Exchange && key.ScripName == pivotKey.ScripName);
							GraphDataItem graphDataItem6 = new GraphDataItem();
							graphDataItem6 = this.A(array[i]);
							if (graphKey6 == null)
							{
								Constants.dicChartPivotData[pivotKey] = this.A(array[i]);
							}
							else
							{
								Constants.dicChartPivotData[graphKey6] = this.A(array[i]);
							}
							object[] array7 = new object[13];
							array7[0] = this.GraphKey.Exchange;
							array7[1] = " ";
							array7[2] = pivotKey.ScripName;
							array7[3] = "-";
							array7[4] = graphDataItem6.R3;
							array7[5] = " ";
							array7[6] = graphDataItem6.R2;
							array7[7] = " ";
							array7[8] = graphDataItem6.R1;
							array7[9] = " ";
							array7[10] = graphDataItem6.PP;
							array7[11] = " ";
							array7[12] = graphDataItem6.S1;
							LogService.LogApp(GeneralEvents.Reference, this, string.Concat(array7));
							break;
						}
						}
					}
					// Runs once, after all records are stored rather than once per record, so the
					// chart redraws with the complete set of levels.
					this.B(false, null, false, false, false);
					this.CrossHairInvalidate();
				}
				else
				{
					this.T();
				}
				return;
			}
			catch (Exception ex)
			{
				// Entries stored before the exception stay in the shared dictionary. Only the
				// message is logged, then T() runs as on the other failure paths.
				LogService.LogErr(GeneralEvents.Reference, this, "PivotDFT Resp :" + ex.Message);
				this.T();
			}
		}

		/// <summary>
		/// Matches this chart's CompanyShortName and Exchange with the CHART_PIVOT ScripName, the
		/// key that LoadPivotLevels writes for ChartType 1440. The sibling predicates below differ
		/// only in the ScripName constant.
		/// </summary>
		private bool IsDailyPivotKey(GraphKey graphKey)
		{
			if (graphKey.CompanyShortName == this.GraphKey.CompanyShortName)
			{
				if (graphKey.Exchange == this.GraphKey.Exchange)
				{
					return graphKey.ScripName == Constants.CHART_PIVOT;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches the CHART_WEEK_PIVOT entry, written for ChartType 10080.
		/// </summary>
		private bool IsWeeklyPivotKey(GraphKey graphKey)
		{
			if (graphKey.CompanyShortName == this.GraphKey.CompanyShortName)
			{
				if (graphKey.Exchange == this.GraphKey.Exchange)
				{
					return graphKey.ScripName == Constants.CHART_WEEK_PIVOT;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches the CHART_MONTH_PIVOT entry, written for ChartType 43200.
		/// </summary>
		private bool IsMonthlyPivotKey(GraphKey graphKey)
		{
			if (graphKey.CompanyShortName == this.GraphKey.CompanyShortName)
			{
				if (graphKey.Exchange == this.GraphKey.Exchange)
				{
					return graphKey.ScripName == Constants.CHART_MONTH_PIVOT;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches the CHART_QUARTER_LY_PIVOT entry, written for ChartType 129600.
		/// </summary>
		private bool IsQuarterlyPivotKey(GraphKey graphKey)
		{
			if (graphKey.CompanyShortName == this.GraphKey.CompanyShortName)
			{
				if (graphKey.Exchange == this.GraphKey.Exchange)
				{
					return graphKey.ScripName == Constants.CHART_QUARTER_LY_PIVOT;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches the CHART_THREE_MONTH_YLY_PIVOT entry, written for ChartType 259200.
		/// </summary>
		private bool IsThreeMonthPivotKey(GraphKey graphKey)
		{
			if (graphKey.CompanyShortName == this.GraphKey.CompanyShortName)
			{
				if (graphKey.Exchange == this.GraphKey.Exchange)
				{
					return graphKey.ScripName == Constants.CHART_THREE_MONTH_YLY_PIVOT;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches the CHART_YEARLY_PIVOT entry, written for ChartType 525600.
		/// </summary>
		private bool IsYearlyPivotKey(GraphKey graphKey)
		{
			if (graphKey.CompanyShortName == this.GraphKey.CompanyShortName)
			{
				if (graphKey.Exchange == this.GraphKey.Exchange)
				{
					return graphKey.ScripName == Constants.CHART_YEARLY_PIVOT;
				}
			}
			return false;
		}

		/// <summary>
		/// The expected name is CHART_AXIS_STUDY_NAME followed by the integer value of ChartType,
		/// so a ChartType whose value is 3 matches the constant with "3" appended; an axis study
		/// for one chart type does not match another.
		/// </summary>
		private bool IsAxisStudy(ITool iTool)
		{
			return iTool.ShortName == new StringBuilder().Append(Constants.CHART_AXIS_STUDY_NAME).Append((int)this.ChartType).ToString();
		}

		/// <summary>
		/// Requires Exchange to equal the bad field, a non-empty CompanyShortName and an instrument
		/// named exactly FUTIDX or FUTSTK; a null SrsInstrumentType returns false.
		/// </summary>
		private bool IsFutureScrip(CommScripMaster commScripMaster)
		{
			if (commScripMaster.Exchange == this.bad)
			{
				if (!string.IsNullOrEmpty(commScripMaster.CompanyShortName))
				{
					if (commScripMaster.SrsInstrumentType != null)
					{
						if (!(commScripMaster.SrsInstrumentType.InstrumentName == "FUTIDX"))
						{
							return commScripMaster.SrsInstrumentType.InstrumentName == "FUTSTK";
						}
						return true;
					}
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Compares only company and exchange, so studies for other series of the same symbol on
		/// the same exchange also match.
		/// </summary>
		private bool IsCurrentSymbolStudy(OISRStudyData oisrStudyData)
		{
			if (oisrStudyData.Symbol.CompanyShortName == this.GraphKey.CompanyShortName)
			{
				return oisrStudyData.Symbol.Exchange == this.GraphKey.Exchange;
			}
			return false;
		}

		private void ShowLineStudies()
		{
			GraphBaseContainer graphBaseContainer;
			if ((graphBaseContainer = (this.Parent.Parent.Parent as GraphBaseContainer)) != null)
			{
				graphBaseContainer.ShowLineStudies();
			}
		}

		/// <summary>
		/// This and the two checks below share one test: ShortName must equal
		/// UI_INDICATOR_CONVERTER followed by this control's Name, which ties the tool to this
		/// control's Name.
		/// </summary>
		private bool IsIndicatorConverter(ITool iTool)
		{
			return iTool.ShortName == new StringBuilder().Append(Constants.UI_INDICATOR_CONVERTER).Append(this.Name).ToString();
		}

		private bool IsIndicatorConverterForUpdate(ITool iTool)
		{
			return iTool.ShortName == new StringBuilder().Append(Constants.UI_INDICATOR_CONVERTER).Append(this.Name).ToString();
		}

		private bool IsIndicatorConverterForRemove(ITool iTool)
		{
			return iTool.ShortName == new StringBuilder().Append(Constants.UI_INDICATOR_CONVERTER).Append(this.Name).ToString();
		}

		/// <summary>
		/// Uses the UI_INDICATOR_STUDY prefix in place of the converter prefix, and the same Name
		/// suffix.
		/// </summary>
		private bool IsIndicatorStudyTool(ITool iTool)
		{
			return iTool.ShortName == new StringBuilder().Append(Constants.UI_INDICATOR_STUDY).Append(this.Name).ToString();
		}
	}
}
