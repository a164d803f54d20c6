/*
 * Deletes the currently selected chart tool and cancels any stop-loss or target order linked to
 * it. DeleteTools acts only when the fixed mouse option is Select and a button line position is
 * set. It removes the tool from lstTools and, depending on chart mode, from oToolHolder, and in
 * some branches asks the user before removing every stop-loss and target line of the current scrip
 * through RemoveLinesOfScrip. Order cancellation pairs RemoveStopLossOrder with GetLimitValue, and
 * a false GetLimitValue ends the method early. Afterwards it resets selection, status strip, mouse
 * mode and the right-click menu, and re-adds horizontal-line tools for the selected scrip.
 */
namespace Pelralix.TradeTiger.Chart
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;
	using CustomMessageBox;
	using Pelralix.TradeTiger.Chart.Properties;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.Indicators;
	using Pelralix.TradeTiger.Tools;
	/// <summary>
	/// Contains all the charts for the selected instrument.
	/// </summary>
	public partial class GraphContainer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// This method is used to delete the tools
		/// </summary>
		/// <remarks>if a tool is selected,this method will remove it from the charts</remarks>
		public void DeleteTools()
		{
			// Any exception escaping the inner steps is logged with its message and stack trace
			// through GeneralEvents.OnReferenced, so callers never see it thrown.
			try
			{
				// When CheckIsValidUser returns false, deletion continues only in StockInvestor
				// mode or for a selected tool owned by FUNCTION. With no selected tool outside
				// StockInvestor mode, nothing happens.
				if (!ExceptioanlDisconnection.CheckIsValidUser(this))
				{
					if (CHARTMODE != WinFormChartConstant.Mode.StockInvestor && (SelectedTool == null || SelectedTool.Owner != ApplicationSettings.FUNCTION))
					{
						return;
					}
				}

				// Both conditions must hold. Otherwise the else branch only logs the current mouse
				// option and button line position, and nothing is removed.
				if (MouseSettings_Prefix.SelectedFixedMouseOption == IndicatorType.Select && settings.ButtonLinePosition != 0)
				{
					// A failure in this first removal pass is logged, and execution still
					// continues into the scrip-based passes below.
					try
					{
						ITradeAlertNew tradeAlert = null;
						// Trade alerts are handled apart from other tools. When they carry
						// square-off orders, RemoveTradeAlerts decides, and a false result stops
						// the whole method.
						if (this.SelectedTool is ITradeAlertNew)
						{
							tradeAlert = (ITradeAlertNew)this.SelectedTool;
						}
						if (tradeAlert != null)
						{
							if (tradeAlert.SquareOffOrder != null && tradeAlert.SquareOffOrder.Count > 0)
							{
								if (!RemoveTradeAlerts(tradeAlert))
								{
									return;
								}
							}
							else
							{
								RemoveCross();

								// In this pass oToolHolder is updated only in MyAnalysis mode,
								// while lstTools is always updated.
								bool Test1 = lstTools.Remove(SelectedTool);
								if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis)
								{
									bool Test = oToolHolder.Remove(SelectedTool);
								}
								string toolIndex = this.SelectedTool.ToString();
								// The reference suffix joins the pipe, namespace, class name and
								// the tool text. For a tool whose ToString gives "T1", it is PIPE
								// + "Pelralix.TradeTiger.Chart" + HYPHEN + "GraphContainer" +
								// UNDERSCORE + "T1".
								toolIndex = Seperators.PIPE + this.GetType().Namespace + Seperators.HYPHEN + this.GetType().Name + Seperators.UNDERSCORE + toolIndex;

								// Listeners receive the deleted alert under the
								// DELETE_TOOL_ALERT_STATUS prefix.
								GeneralEvents.OnReferenced(GeneralEvents.Reference, this, Seperators.PIPE + NameConstants.DELETE_TOOL_ALERT_STATUS + toolIndex);
							}
						}
						else if (this.SelectedTool.ToolType != Constants.ToolType.HorizontalLine)
						{
							// A RemoveStopLossOrder result above zero means the line has an order
							// to cancel. The line is removed only if GetLimitValue then succeeds.
							// Otherwise the method returns with the tool still in both lists and
							// still selected.
							if (this.SelectedTool.ToolType == Constants.ToolType.StopLoss || this.SelectedTool.ToolType == Constants.ToolType.Target)
							{
								if (RemoveStopLossOrder((Target1New)this.SelectedTool) > 0)
								{
									// to remove in slcancelorder from stoploss orderlist
									StringBuilder strTimeVal = new StringBuilder();
									decimal price = 0;
									if (GetLimitValue(ref price, ref strTimeVal, 0, (Target1New)this.SelectedTool, 0))
									{
										RemoveCross();
										bool Test1 = lstTools.Remove(SelectedTool);
										if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis)
										{
											bool Test = oToolHolder.Remove(SelectedTool);
											// Removing a stop-loss or target line in MyAnalysis
											// mode clears the shared isAllThreeLines flag.
											Pelralix.TradeTiger.Global.GlobalChartSettings.isAllThreeLines = false;
										}
									}
									else
									{
										return;
									}
								}
								else
								{
									RemoveCross();
									bool Test1 = lstTools.Remove(SelectedTool);
									if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis)
									{
										Pelralix.TradeTiger.Global.GlobalChartSettings.isAllThreeLines = false;
										bool Test = oToolHolder.Remove(SelectedTool);
									}
								}

							}
							else
							{
								// Other non-horizontal tools are removed directly. A
								// FUNCTION-owned tool also drops the first graphInstContainer key
								// containing the FUNCTION text and clears letobj.
								RemoveCross();
								bool Test1 = lstTools.Remove(SelectedTool);
								if (SelectedTool.Owner == ApplicationSettings.FUNCTION)
								{
									// FirstOrDefault yields null when no key matches, which the
									// IsNullOrEmpty check guards.
									string FuncKey = graphInstContainer.Keys.FirstOrDefault(key => key.Contains(ApplicationSettings.FUNCTION));
									if (!String.IsNullOrEmpty(FuncKey))
									{
										bool Test = graphInstContainer.Remove(FuncKey);
									}
									this.letobj = null;
								}
								if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis)
								{
									bool Test = oToolHolder.Remove(SelectedTool);
								}

							}
						}
					}
					catch (Exception ex)
					{
						GeneralEvents.OnReferenced(GeneralEvents.Reference, this, Seperators.PIPE + NameConstants.METHOD_DELETE_TOOLS + ex.Message + Seperators.UNDERSCORE + ex.StackTrace);
					}
					#region draw_some_tools
					// Scrip keys come from ActiproStuff plus the owner of every non-horizontal
					// tool in oToolHolder. The same key can appear more than once, and the removal
					// below runs once per matching entry.
					List<string> scripKeyListt = ActiproStuff.GetListOfScripKeyInGC();
					foreach (ITool obj in this.oToolHolder)
					{
						// Each ownerless tool gets a log message tagged with the running counter
						// ND. If ND is 4, the first such tool logs 4 and the next logs 5.
						if (obj.Owner == null)
						{
							obj.SetLogMessage("Added from scriptcontinuitytool " + ND);
							ND += 1;
						}

						if (obj.ToolType != Constants.ToolType.HorizontalLine)
						{
							scripKeyListt.Add(obj.Owner);
						}
					}

					foreach (string scripKey in scripKeyListt)
					{
						// Only keys equal to CURRENTSCRIP trigger removal. Horizontal, stop-loss
						// and target lines go through the same cancel-then-confirm sequence as
						// above.
						if (scripKey == ApplicationSettings.CURRENTSCRIP)
						{
							if (SelectedTool.ToolType == Constants.ToolType.HorizontalLine || SelectedTool.ToolType == Constants.ToolType.StopLoss || SelectedTool.ToolType == Constants.ToolType.Target)
							{
								if (RemoveStopLossOrder((Target1New)this.SelectedTool) > 0)
								{
									// to remove in slcancelorder from stoploss orderlist
									StringBuilder strTimeVal = new StringBuilder();
									decimal price = 0;
									if (GetLimitValue(ref price, ref strTimeVal, 0, (Target1New)this.SelectedTool, 0))
									{
										RemoveCross();
										bool Test = oToolHolder.Remove(SelectedTool);
										bool Test1 = lstTools.Remove(SelectedTool);
									}
									else
									{
										return;
									}
								}
								else
								{
									RemoveCross();
									bool Test = oToolHolder.Remove(SelectedTool);
									bool Test1 = lstTools.Remove(SelectedTool);
								}

							}
							else
							{
								RemoveCross();
								bool Test = oToolHolder.Remove(SelectedTool);
								bool Test1 = lstTools.Remove(SelectedTool);
							}
						}
					}
					// ScriptKey becomes CURRENTSCRIP when any tool in the mode's list is owned by
					// the current scrip, and stays empty otherwise. The selected tool then leaves
					// oToolHolder unless the key contains the CHANGE text.
					string ScriptKey = string.Empty;
					if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis)
					{
						foreach (ITool objt in this.oToolHolder)
						{
							if (objt.Owner == ApplicationSettings.CURRENTSCRIP)
							{
								ScriptKey = objt.Owner;
							}
						}
					}
					else
					{
						foreach (ITool objtt in this.lstTools)
						{
							if (objtt.Owner == ApplicationSettings.CURRENTSCRIP)
							{
								ScriptKey = objtt.Owner;
							}
						}
					}

					if (ScriptKey != null)
					{
						if (ScriptKey.Length > 0)
						{

							if (!ScriptKey.Contains(WinFormChartSysConstants.Text.CHANGE))
							{
								bool Test = oToolHolder.Remove(SelectedTool);
							}
						}
					}

					#endregion
					// currentScripKey is read once here and used to match each line's ScripKey.
					// SelectedTool is cleared later, so the snapshot keeps the scrip available to
					// the horizontal-line re-add at the end.
					string currentScripKey = Currentscrip_key;
					List<Target1New> scripLines = new List<Target1New>();
					Target1New stopLossLine = null;
					Target1New targetLine = null;
					bool hasLinkedLines = false;
					if (ApplicationSettings.CURRENTSCRIP != null)
					{
						// While any stop-loss line remains and ToolSettings holds Target1 or
						// Target2, the selected tool and its linked lines are removed.
						if (lstTools.Count(item => item.ToolType == Constants.ToolType.StopLoss) > 0)
						{
							if (ToolSettings.SelectedToolType == Constants.ToolType.Target1 || ToolSettings.SelectedToolType == Constants.ToolType.Target2)
							{
								RemoveCross();
								lstTools.Remove(SelectedTool);
								RemoveLinkedLines(SelectedTool);
							}
						}
					}
					if (ApplicationSettings.CURRENTSCRIP != null)
					{
						if (lstTools.Contains(SelectedTool))
						{
							// From here the selected tool must be a Target1New. Any other type
							// throws InvalidCastException, which the outer catch logs before
							// returning.
							Target1New selectedLine = (Target1New)SelectedTool;
							// MyAnalysis and StockInvestor read oToolHolder, and other modes read
							// lstTools. hasLinkedLines is true when that source holds any StopLoss
							// or Target tool.
							if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis || CHARTMODE == WinFormChartConstant.Mode.StockInvestor)
							{
								foreach (Target1New line in oToolHolder.OfType<Target1New>())
								{
									scripLines.Add(line);
								}
								hasLinkedLines = oToolHolder.Count(item => item.ToolType == Constants.ToolType.StopLoss) > 0 || oToolHolder.Count(item => item.ToolType == Constants.ToolType.Target) > 0;
							}
							else
							{
								foreach (Target1New line in lstTools.OfType<Target1New>())
								{
									scripLines.Add(line);
								}
								hasLinkedLines = lstTools.Count(item => item.ToolType == Constants.ToolType.StopLoss) > 0 || lstTools.Count(item => item.ToolType == Constants.ToolType.Target) > 0;
							}
							if (hasLinkedLines)
							{
								// With CHANGE status, the stop-loss and target lines of the
								// current scrip are found by LineName, and the last match of each
								// wins. Here only MyAnalysis reads oToolHolder, so StockInvestor
								// reads lstTools, unlike the collection step above.
								if (selectedLine.LineStatus.ToString() == WinFormChartSysConstants.Text.CHANGE)
								{
									IEnumerable<Target1New> modeLines = CHARTMODE == WinFormChartConstant.Mode.MyAnalysis ? oToolHolder.OfType<Target1New>() : lstTools.OfType<Target1New>();
									foreach (Target1New line in modeLines)
									{
										if (line.LineName.Contains(WinFormChartSysConstants.Text.STOPLOSS) && line.ScripKey == currentScripKey)
										{
											stopLossLine = line;
										}
										if (line.LineName.Contains(WinFormChartSysConstants.Text.TARGET) && line.ScripKey == currentScripKey)
										{
											targetLine = line;
										}
									}

									// Three cases follow: both lines, target only, or stop-loss
									// only. Each asks a Yes/No question with focus on the first
									// button, and on Yes cancels orders and removes all of the
									// scrip's lines. When neither line is found, nothing is
									// removed here.
									if (stopLossLine != null && targetLine != null)
									{
										if (CustomMessageBox.Show(NameConstants.DELETE_STOPLOSS_TARGET_MESSAGE + CommonVariables.SELECTEDSCRIPNAME + NameConstants.DELETE_CONFIRM_SUFFIX, ApplicationSettings.APPLICATION_TITLE, CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.MessageBoxResult.Yes)
										{
											StringBuilder strTimeVal = new StringBuilder();
											decimal price = 0;
											// The selected line's order is tried first. Only when
											// it has none are the target and then the stop-loss
											// tried. Because || short-circuits, the stop-loss
											// order is not tried once the target's succeeds.
											if (RemoveStopLossOrder(selectedLine) > 0)
											{
												if (!GetLimitValue(ref price, ref strTimeVal, 0, selectedLine, 0))
												{
													return;
												}
											}
											else if (RemoveStopLossOrder(targetLine) > 0 || RemoveStopLossOrder(stopLossLine) > 0)
											{
												if (!GetLimitValue(ref price, ref strTimeVal, 0))
												{
													return;
												}
											}
											RemoveLinesOfScrip(scripLines, currentScripKey);
										}
									}
									if (stopLossLine == null && targetLine != null)
									{
										if (CustomMessageBox.Show(NameConstants.DELETE_TARGET_MESSAGE + CommonVariables.SELECTEDSCRIPNAME + NameConstants.DELETE_CONFIRM_SUFFIX, ApplicationSettings.APPLICATION_TITLE, CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.MessageBoxResult.Yes)
										{
											StringBuilder strTimeVal = new StringBuilder();
											decimal price = 0;
											if (RemoveStopLossOrder(selectedLine) > 0)
											{
												if (!GetLimitValue(ref price, ref strTimeVal, 0, selectedLine, 0))
												{
													return;
												}
											}
											else if (RemoveStopLossOrder(targetLine) > 0)
											{
												if (!GetLimitValue(ref price, ref strTimeVal, 0))
												{
													return;
												}
											}
											RemoveLinesOfScrip(scripLines, currentScripKey);
										}
									}
									if (stopLossLine != null && targetLine == null)
									{
										if (CustomMessageBox.Show(NameConstants.DELETE_STOPLOSS_MESSAGE + CommonVariables.SELECTEDSCRIPNAME + NameConstants.DELETE_CONFIRM_SUFFIX, ApplicationSettings.APPLICATION_TITLE, CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.MessageBoxResult.Yes)
										{
											StringBuilder strTimeVal = new StringBuilder();
											decimal price = 0;
											if (RemoveStopLossOrder(selectedLine) > 0)
											{
												if (!GetLimitValue(ref price, ref strTimeVal, 0, selectedLine, 0))
												{
													return;
												}
											}
											else if (RemoveStopLossOrder(stopLossLine) > 0)
											{
												if (!GetLimitValue(ref price, ref strTimeVal, 0))
												{
													return;
												}
											}
											RemoveLinesOfScrip(scripLines, currentScripKey);
										}
									}
								}
								else
								{
									// Without CHANGE status, only the selected line is removed,
									// after cancelling its order if it has one.
									if (SelectedTool.ToolType == Constants.ToolType.HorizontalLine || SelectedTool.ToolType == Constants.ToolType.StopLoss || SelectedTool.ToolType == Constants.ToolType.Target)
									{
										if (RemoveStopLossOrder(selectedLine) > 0)
										{
											StringBuilder strTimeVal = new StringBuilder();
											decimal price = 0;
											if (!GetLimitValue(ref price, ref strTimeVal, 0, selectedLine, 0))
											{
												return;
											}
										}
									}
									RemoveCross();
									lstTools.Remove(SelectedTool);
									if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis || ApplicationSettings.IsIntegratedChart || CHARTMODE == WinFormChartConstant.Mode.StockInvestor)
									{
										oToolHolder.Remove(SelectedTool);
									}
									oToolHolder.Clear(this);
								}
							}
							else
							{
								// Here removal from lstTools comes before order cancellation. A
								// failed GetLimitValue therefore returns with the tool already out
								// of lstTools but still in oToolHolder.
								lstTools.Remove(SelectedTool);
								if (SelectedTool.ToolType == Constants.ToolType.Target || SelectedTool.ToolType == Constants.ToolType.HorizontalLine || SelectedTool.ToolType == Constants.ToolType.StopLoss)
								{
									if (RemoveStopLossOrder(selectedLine) > 0)
									{
										StringBuilder strTimeVal = new StringBuilder();
										decimal price = 0;
										if (!GetLimitValue(ref price, ref strTimeVal, 0, selectedLine, 0))
										{
											return;
										}
									}
								}
								if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis || ApplicationSettings.IsIntegratedChart || CHARTMODE == WinFormChartConstant.Mode.StockInvestor)
								{
									oToolHolder.Remove(SelectedTool);
								}
								oToolHolder.Clear(this);
							}
						}
					}
					if (lstTools.Count(item => item.ToolType == Constants.ToolType.Order) > 0 || lstTools.Count(item => item.ToolType == Constants.ToolType.Alert) > 0 || lstTools.Count(item => item.ToolType == Constants.ToolType.Target) > 0)
					{
						oToolHolder.Clear(this);
					}
					// From here selection state is reset: the status label, the mouse option, the
					// filled order id and SelectedTool itself.
					StatusStripUpdator.RemoveSelectedToolLabel(this);
					MouseSettings.SetSelectedMouseOption(eSelectToolSelection.NotSelected);
					CommonVariables.FILLEDORDERID = string.Empty;
					this.SelectedTool = null;
					oToolHolder.Clear(this);
					// With a window handle, BeginInvoke queues AddToolInSelectedScrip on the UI
					// thread, so it runs after DeleteTools returns. Without one, the hosting
					// GraphBaseContainer three ParentForm levels up does the re-add directly.
					if (ToolSettings.SelectedToolType == Constants.ToolType.HorizontalLine)
					{
						try
						{
							if (this.IsHandleCreated)
							{
								this.BeginInvoke(new MethodInvoker(delegate
								{
									INTEGRATEDCHARTBARCOLLECTION.AddToolInSelectedScrip(this);
								}));
							}
							else
							{
								GraphBaseContainer gbc = this.ParentForm.ParentForm.ParentForm as GraphBaseContainer;
								if (gbc != null)
								{
									gbc.AddToolInSelectedScrip(currentScripKey, this);
								}
							}
						}
						catch (InvalidOperationException ex)
						{
							// Only InvalidOperationException is caught here. Other exceptions,
							// such as a missing parent form, reach the outer catch.
							GeneralEvents.OnReferenced(GeneralEvents.Reference, this, Seperators.PIPE + NameConstants.METHOD_DELETE_TOOLS + ex.ToString());
						}
					}
					// The right-click menu is removed and the select cursor restored only on the
					// path where deletion ran.
					EventManager.RemoveInstRightClickMenu(this, this, false);
					MouseSettings.ActionSetSelectCursorMouse(this);
				}
				else
				{
					GeneralEvents.OnReferenced(GeneralEvents.Reference, this, "FixedMouseOption==" + MouseSettings_Prefix.SelectedFixedMouseOption + "ButtonLinePosition==" + settings.ButtonLinePosition);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.OnReferenced(GeneralEvents.Reference, this, Seperators.PIPE + NameConstants.METHOD_DELETE_TOOLS + ex.Message + Seperators.UNDERSCORE + ex.StackTrace);
				return;
			}
		}

		/// <summary>
		/// Removes the given lines that belong to the scrip from the tool lists
		/// </summary>
		private void RemoveLinesOfScrip(List<Target1New> lines, string scripKey)
		{
			// Every line whose ScripKey matches is removed from lstTools, and also from
			// oToolHolder in MyAnalysis, integrated-chart or StockInvestor mode. The lines list is
			// built separately from lstTools, so removing from lstTools does not disturb this
			// loop. With lines [SL(A), T(A), SL(B)] and key A, the first two go.
			foreach (Target1New line in lines)
			{
				if (line.ScripKey == scripKey)
				{
					RemoveCross();
					// RemoveAll matches by reference, so every copy of the same line object in the
					// list is removed.
					lstTools.RemoveAll(item => item == line);
					if (CHARTMODE == WinFormChartConstant.Mode.MyAnalysis || ApplicationSettings.IsIntegratedChart || CHARTMODE == WinFormChartConstant.Mode.StockInvestor)
					{
						oToolHolder.RemoveAll(item => item == line);
					}
					oToolHolder.Clear(this);
				}
			}
		}
	}
}
