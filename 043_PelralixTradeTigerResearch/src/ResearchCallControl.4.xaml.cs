namespace Pelralix.TradeTiger.Research
{
	using Pelralix.TradeTiger;
	using Pelralix.TradeTiger.Global;
	using static Pelralix.TradeTiger.Global.Constants;
	using InstrumentType = Pelralix.TradeTiger.Global.InstrumentType;
	using Pelralix.TradeTiger.Research.Classes.Core;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for ResearchCallControl.xaml
	/// </summary>
	public partial class ResearchCallControl : UserControl
	{
		#region Private Functions

		/// <summary>
		/// To add research call data to research call table
		/// </summary>
		private void ResearchCallAdd()
		{
			// Pair trading and cross currency calls go into their own lists and return early, so
			// the rejection and duplicate checks below apply only to general calls.
			if (this.ResearchSegment.SelectedItem.ToString().Trim() == "Pair Trading")
			{
				var researchCallPair = new ResearchCallBaseDataPairTrading();

				researchCallPair.InstrumentLongIdentifier = this.PairLongTradingSymbol.Text.Trim();
				researchCallPair.Exchange = this.firstLegExchange.Trim();

				researchCallPair.WatchListSymbolIdentifier = this.PairLongToken.Text.Trim();

				researchCallPair.RecommendationTypeIdentifier = this.PairLongRecommendationType.Text.Trim();

				researchCallPair.Pelralix_RecommendedPrice = this.PairLongRecommendedPrice.Value.ToString();

				researchCallPair.TargetPrice = this.PairLongTargetPrice.Text.Trim();
				researchCallPair.StopLoss = this.PairLongStopLoss.Text.Trim();
				researchCallPair.Duration = this.PairLongDuration.Text.Trim();
				researchCallPair.ValueCalculationType = this.PairLongValueCalculation.Text.Trim();
				researchCallPair.ResearchNote = this.PairLongResearchNote.Text.Trim();

				researchCallPair.ShortExchange = this.secondLegExchange.Trim();
				researchCallPair.ShortInstrumentIdentifier = this.PairShortTradingSymbol.Text.Trim();
				researchCallPair.ShortWatchListSymbolIdentifier = this.PairShortToken.Text.Trim();

				researchCallPair.ShortRecommendedPrice = this.PairShortRecommendedPrice.Value.ToString();

				researchCallPair.ShortTargetPrice = this.PairShortTargetPrice.Text.Trim();
				researchCallPair.ShortStopLoss = this.PairShortStopLoss.Text.Trim();
				researchCallPair.ShortDuration = this.PairShortDuration.Text.Trim();
				researchCallPair.ShortResearchNote = this.PairShortResearchNote.Text.Trim();

				// The instrument name is upper-cased so it compares equal with names stored by the
				// other add paths.
				researchCallPair.InstrumentName = this.selectedInstrumentName.ToUpper();
				researchCallPair.InstrumentType = EnumInstrumentType(this.InstrumentTypeList.Text);

				this.ConfigurationSettings.ResearchCallPairTradinglist.Add(researchCallPair);

				return;
			}

			if (this.ResearchSegment.SelectedItem.ToString().Trim() == "Cross Currency")
			{
				var cross = new ResearchCrossCurrencyBase();

				cross.InstrumentLongIdentifier = this.CrossTradingSymbol.Text.Trim();
				cross.Exchange = this.firstLegExchange.Trim();

				cross.WatchListSymbolIdentifier = this.CrossToken.Text.Trim();

				cross.RecommendationTypeIdentifier = this.CrossRecommendationType.Text.Trim();

				cross.Pelralix_RecommendedPrice = this.CrossRecommendedPrice.Value.ToString();

				cross.TargetPrice = this.CrossTargetPrice.Text.Trim();
				cross.StopLoss = this.CrossStopLoss.Text.Trim();
				cross.Duration = this.CrossDuration.Text.Trim();
				cross.ResearchNote = this.CrossResearchNote.Text.Trim();

				cross.Futures_Exchange = this.secondLegExchange.Trim();
				cross.Futures_InstrumentIdentifier = this.FuturesTradingSymbol.Text.Trim();
				cross.Futures_WatchListSymbolIdentifier = this.FuturesToken.Text.Trim();

				cross.Futures_RecommendedPrice = this.FuturesPrice.Value.ToString();

				cross.Futures_TargetPrice = this.FuturesTargetPrice.Text.Trim();
				cross.Futures_StopLoss = this.FuturesStopLoss.Text.Trim();
				cross.Futures_Duration = this.FuturesDuration.Text.Trim();

				cross.InstrumentName = this.selectedInstrumentName.ToUpper();
				cross.InstrumentType = EnumInstrumentType(this.InstrumentTypeList.Text);

				this.ConfigurationSettings.ResearchCrossCurrencylist.Add(cross);

				return;
			}

			// check any client rejected the order
			try
			{
				if (this.ConfigurationSettings.ResearchCallGenerallist != null)
				{
					if (this.ConfigurationSettings.ResearchCallGenerallist.Count != 0)
					{
						// Equals is called on InstrumentStatus, so a call with a null status
						// throws here, and the outer catch logs it and moves on to the add step
						// anyway.
						var rejectedCall = this.ConfigurationSettings.ResearchCallGenerallist.FirstOrDefault(r => r.InstrumentStatus.Equals("REJECT"));
						if (rejectedCall != null)
						{
							CustomMessageBox.CustomMessageBox.Show(
								"Cant add new research call as selected client rejected the previuos order",
								Styles.CustomMessageBoxStyle(),
								CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
								CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
								CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
							return;
						}

						// Only the first queued call is compared, so a repeated derivative
						// instrument is caught only when it matches that first entry.
						if (this.ResearchSegment.Text == "Derivative")
						{
							// the same instrument cannot be recommended again
							if (string.Equals(this.selectedInstrumentName.ToUpper(), this.ConfigurationSettings.ResearchCallGenerallist[0].InstrumentName))
							{
								CustomMessageBox.CustomMessageBox.Show(
									"This recommendation cannot be recommended again. Please click End Call to place new one",
									Styles.CustomMessageBoxStyle(),
									CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
									CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
									CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
								return;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}

			// This block still runs when the check above failed with an exception. It is skipped
			// only by the explicit returns.
			try
			{
				var researchCallBase = new ResearchCallBaseData();

				researchCallBase.InstrumentLongIdentifier = this.selectedTradingSymbol.Trim();
				researchCallBase.Exchange = this.selectedExchange.Trim();

				researchCallBase.RecommendationTypeIdentifier = this.RecommendationType.Text.Trim();
				researchCallBase.EntryText = this.EntryText.Text.Trim();
				researchCallBase.ExitText = this.ExitText.Text.Trim();
				researchCallBase.EntryExitText = ModifyToDesireedEntryExitText(researchCallBase.EntryText, researchCallBase.ExitText);

				researchCallBase.RecommendedPrice = this.selectedRecommendedPrice.Trim();
				researchCallBase.InstrumentName = this.selectedInstrumentName.ToUpper();
				researchCallBase.InstrumentType = EnumInstrumentType(this.InstrumentTypeList.Text);

				// Add maps only the first two option types, while Edit maps four. An index of 2 or
				// 3 leaves OptionType unset on a new call.
				switch (this.OptionType.SelectedIndex)
				{
					case 0:
						researchCallBase.OptionType = "OPTION_TYPE_1";
						break;
					case 1:
						researchCallBase.OptionType = "OPTION_TYPE_2";
						break;
				}

				// These four instruments are rounded with the currency rule, and all others with
				// the plain price rule. Stop-loss and recommended price always use the plain rule.
				if (this.selectedInstrumentName == "INSTRUMENT_1" ||
					this.selectedInstrumentName == "INSTRUMENT_2" ||
					this.selectedInstrumentName == "INSTRUMENT_3" ||
					this.selectedInstrumentName == "INSTRUMENT_4")
				{
					researchCallBase.LimitPrice = RoundCurrencyPrice(this.LimitPrice.Text);
					researchCallBase.TriggerPrice = RoundCurrencyPrice(this.TriggerPrice.Text);
					researchCallBase.LowerTargetPrice = RoundCurrencyPrice(this.TargetLowerPrice.Text);
					researchCallBase.UpperTargetPrice = RoundCurrencyPrice(this.TargetUpperPrice.Text);
				}
				else
				{
					researchCallBase.LimitPrice = RoundPrice(this.LimitPrice.Text);
					researchCallBase.TriggerPrice = RoundPrice(this.TriggerPrice.Text);
					researchCallBase.LowerTargetPrice = RoundPrice(this.TargetLowerPrice.Text);
					researchCallBase.UpperTargetPrice = RoundPrice(this.TargetUpperPrice.Text);
				}

				researchCallBase.StopLossPrice = RoundPrice(this.StopLossPrice.Text.Trim());
				researchCallBase.StopLossValue = this.StopLossValue.Text.Trim();
				researchCallBase.StopLoss = this.StopLoss.Text.Trim();

				// This overwrites the RecommendedPrice set from selectedRecommendedPrice above, so
				// the text box value is the one that is stored.
				researchCallBase.RecommendedPrice = RoundPrice(this.RecommendedPrice.Text);
				researchCallBase.ResearchNote = this.ResearchNote.Text;

				// The check state is stored as "1" or "0". An indeterminate (null) state counts as
				// unchecked.
				researchCallBase.MarkAsPrivate = Convert.ToString(Convert.ToInt32(this.IsMarkAsPrivate.IsChecked.GetValueOrDefault()));

				researchCallBase.TargetPrice = this.TargetPrice.Value.ToString();
				researchCallBase.StrategyNote = this.StrategyNote.Text;

				this.ConfigurationSettings.ResearchCallGenerallist.Add(researchCallBase);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// To edit research call data to research call table
		/// </summary>
		private void ResearchCallEdit()
		{
			if (this.researchCallEditInfo == null)
			{
				return;
			}

			// keep the call as it was before the change
			this.haltResearchCallList.Add(this.researchCallEditInfo.Clone());

			// researchCallEditInfo refers to the same object that is shown in the list, so these
			// assignments change the queued call directly.
			this.researchCallEditInfo.InstrumentLongIdentifier = this.selectedTradingSymbol.Trim();
			this.researchCallEditInfo.Exchange = this.selectedExchange.Trim();

			this.researchCallEditInfo.RecommendationTypeIdentifier = this.RecommendationType.Text.Trim();
			this.researchCallEditInfo.EntryText = this.EntryText.Text.Trim();
			this.researchCallEditInfo.ExitText = this.ExitText.Text.Trim();
			this.researchCallEditInfo.EntryExitText = ModifyToDesireedEntryExitText(this.researchCallEditInfo.EntryText, this.researchCallEditInfo.ExitText);

			this.researchCallEditInfo.RecommendedPrice = this.selectedRecommendedPrice.Trim();
			this.researchCallEditInfo.InstrumentName = this.selectedInstrumentName.ToUpper();
			this.researchCallEditInfo.InstrumentType = EnumInstrumentType(this.InstrumentTypeList.Text);

			switch (this.OptionType.SelectedIndex)
			{
				case 0:
					this.researchCallEditInfo.OptionType = "OPTION_TYPE_1";
					break;
				case 1:
					this.researchCallEditInfo.OptionType = "OPTION_TYPE_2";
					break;
				case 2:
					this.researchCallEditInfo.OptionType = "OPTION_TYPE_3";
					break;
				case 3:
					this.researchCallEditInfo.OptionType = "OPTION_TYPE_4";
					break;
			}

			if (this.selectedInstrumentName == "INSTRUMENT_1" ||
				this.selectedInstrumentName == "INSTRUMENT_2" ||
				this.selectedInstrumentName == "INSTRUMENT_3" ||
				this.selectedInstrumentName == "INSTRUMENT_4")
			{
				this.researchCallEditInfo.LimitPrice = RoundCurrencyPrice(this.LimitPrice.Text);
				this.researchCallEditInfo.TriggerPrice = RoundCurrencyPrice(this.TriggerPrice.Text);
				this.researchCallEditInfo.LowerTargetPrice = RoundCurrencyPrice(this.TargetLowerPrice.Text);
				this.researchCallEditInfo.UpperTargetPrice = RoundCurrencyPrice(this.TargetUpperPrice.Text);
			}
			else
			{
				this.researchCallEditInfo.LimitPrice = RoundPrice(this.LimitPrice.Text);
				this.researchCallEditInfo.TriggerPrice = RoundPrice(this.TriggerPrice.Text);
				this.researchCallEditInfo.LowerTargetPrice = RoundPrice(this.TargetLowerPrice.Text);
				this.researchCallEditInfo.UpperTargetPrice = RoundPrice(this.TargetUpperPrice.Text);
			}

			this.researchCallEditInfo.StopLossPrice = RoundPrice(this.StopLossPrice.Text.Trim());
			this.researchCallEditInfo.StopLossValue = this.StopLossValue.Text.Trim();
			this.researchCallEditInfo.StopLoss = this.StopLoss.Text.Trim();

			this.researchCallEditInfo.MarkAsPrivate = Convert.ToString(Convert.ToInt32(this.IsMarkAsPrivate.IsChecked.GetValueOrDefault()));

			this.researchCallEditInfo.RecommendedPrice = RoundPrice(this.RecommendedPrice.Text);
			this.researchCallEditInfo.ResearchNote = this.ResearchNote.Text;
			this.researchCallEditInfo.StrategyNote = this.StrategyNote.Text;

			this.researchCallEditInfo.TargetPrice = this.TargetPrice.Value.ToString();
		}

		/// <summary>
		/// To load the selected research call for editing
		/// </summary>
		private void EditSelectedResearchCall()
		{
			if (this.ResearchCallList.SelectedItems.Count == 0)
			{
				CustomMessageBox.CustomMessageBox.Show(
					"Please select a research call to edit",
					Styles.CustomMessageBoxStyle(),
					CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
					CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
					CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				return;
			}

			if (this.ResearchCallList.SelectedItems.Count > 1)
			{
				CustomMessageBox.CustomMessageBox.Show(
					"Please select only one research call to edit",
					Styles.CustomMessageBoxStyle(),
					CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
					CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
					CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				return;
			}

			// The list position is passed, and LoadResearchCallForEdit casts Items at that
			// position back to the general call type.
			this.LoadResearchCallForEdit(this.ResearchCallList.Items.IndexOf(this.ResearchCallList.SelectedItems[0]));
		}

		/// <summary>
		/// To assign the instrument type from the selected segment
		/// </summary>
		private void AssignInstrumentType()
		{
			// Any segment not listed below falls back to "NSE - CM".
			string segment = Convert.ToString(WindowTasks.SelectedSegment);

			switch (segment)
			{
				case "SEGMENT_1":
					this.InstrumentTypeList.Text = "NFO - FUTIDX";
					return;

				case "SEGMENT_2":
				case "SEGMENT_3":
					this.InstrumentTypeList.Text = "NSE - CM";
					return;

				case "SEGMENT_4":
					this.InstrumentTypeList.Text = "NFO - FUTCUR";
					return;
			}

			this.InstrumentTypeList.Text = "NSE - CM";
		}

		/// <summary>
		/// To fill the controls with the research call to edit
		/// </summary>
		/// <param name="rowIndex">Row index of the research call</param>
		private void LoadResearchCallForEdit(int rowIndex)
		{
			try
			{
				if (rowIndex < 0)
				{
					return;
				}

				this.editResearchCallRowIndex = rowIndex;

				var researchCall = (ResearchCallBaseData)this.ResearchCallList.Items[rowIndex];

				// Parsing ignores case. An unknown or empty type throws, and the catch logs it, so
				// the form is left only partly filled.
				var instrumentType = (InstrumentType)Enum.Parse(typeof(InstrumentType), researchCall.InstrumentType.ToString().Trim(), true);

				switch (instrumentType)
				{
					case InstrumentType.EQ:
						this.InstrumentTypeList.Text = "NSE - CM";
						break;
					case InstrumentType.FUTIDX:
						this.InstrumentTypeList.Text = "NFO - FUTIDX";
						break;
					case InstrumentType.FUTSTK:
						this.InstrumentTypeList.Text = "NFO - FUTSTK";
						break;
					case InstrumentType.FUTCUR:
						this.InstrumentTypeList.Text = "NFO - FUTCUR";
						break;
					case InstrumentType.FUTCOM:
						this.InstrumentTypeList.Text = "NFO - FUTCOM";
						break;
				}

				switch (researchCall.OptionType)
				{
					case "OPTION_TYPE_1":
						this.OptionType.SelectedIndex = 0;
						break;
					case "OPTION_TYPE_2":
						this.OptionType.SelectedIndex = 1;
						break;
					case "OPTION_TYPE_3":
						this.OptionType.SelectedIndex = 2;
						break;
					case "OPTION_TYPE_4":
						this.OptionType.SelectedIndex = 3;
						break;
				}

				// The selected fields must be set before LoadInstrumentDetails runs, because
				// Update later reads them back in ResearchCallEdit.
				this.isEditResearchCall = true;
				this.selectedTradingSymbol = researchCall.InstrumentLongIdentifier;
				this.selectedExchange = researchCall.Exchange;
				this.selectedRecommendedPrice = researchCall.RecommendedPrice;
				this.selectedInstrumentName = Convert.ToString(researchCall.InstrumentName);

				if (!string.IsNullOrEmpty(this.selectedInstrumentName))
				{
					if (!string.IsNullOrEmpty(this.selectedExchange))
					{
						this.LoadInstrumentDetails(this.selectedInstrumentName, this.selectedExchange);
						// The flag is cleared after the details load, so loading a call for edit
						// is not treated as a user change of instrument.
						this.isInstrumentChanged = false;
					}
				}

				this.TargetLowerPrice.Text = researchCall.LowerTargetPrice;
				this.TargetUpperPrice.Text = researchCall.UpperTargetPrice;
				this.LimitPrice.Text = researchCall.LimitPrice;
				this.ResearchNote.Text = researchCall.ResearchNote;

				this.TargetPrice.Text = researchCall.TargetPrice;
				// An empty or non-numeric target price throws here, and the catch leaves
				// researchCallEditInfo unset, so Update then does nothing.
				this.TargetPrice.Value = Convert.ToDecimal(Convert.ToDouble(researchCall.TargetPrice));
				this.TargetPrice.EditValue = Convert.ToDecimal(Convert.ToDouble(researchCall.TargetPrice));

				this.TradingSymbol.Text = researchCall.InstrumentLongIdentifier;
				this.RecommendedPrice.Text = researchCall.RecommendedPrice;
				this.EntryText.Text = researchCall.EntryText;
				this.ExitText.Text = researchCall.ExitText;
				this.RecommendationType.Text = researchCall.RecommendationTypeIdentifier;
				this.StrategyNote.Text = researchCall.StrategyNote;

				this.SearchButton.IsEnabled = false;
				this.AddButton.Content = "Update";
				this.EditButton.IsEnabled = false;

				// This is assigned last, so edit mode is active only when every step above
				// succeeded.
				this.researchCallEditInfo = researchCall;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// To delete the selected research calls
		/// </summary>
		private void DeleteSelectedResearchCalls()
		{
			try
			{
				if (this.ResearchCallList.SelectedItems.Count == 0)
				{
					CustomMessageBox.CustomMessageBox.Show(
						"Please select a research call to delete",
						Styles.CustomMessageBoxStyle(),
						CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
						CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
						CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					return;
				}

				var selectedCalls = new List<ResearchCallBaseData>();

				// The selection is copied first, because removing from the bound list while
				// iterating SelectedItems would change that collection during the loop.
				foreach (ResearchCallBaseData researchCall in this.ResearchCallList.SelectedItems)
				{
					selectedCalls.Add(researchCall);
				}

				foreach (var researchCall in selectedCalls)
				{
					this.ConfigurationSettings.ResearchCallGenerallist.Remove(researchCall);
				}

				// The item count is read after the removals, so the button reflects whether any
				// calls are left.
				if (this.ResearchCallList.Items.Count == 0)
				{
					this.DeleteButton.IsEnabled = false;
				}
				else
				{
					this.DeleteButton.IsEnabled = true;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// To change the research call panel to original state
		/// </summary>
		private void ChangeResearchCallPanelToOriginalState()
		{
			try
			{
				this.AssignInstrumentType();

				// The fields are cleared before the option type is reset, so the selection handler
				// runs on an empty form.
				this.ClearRequest(null, null);

				// Setting SelectedIndex to its current value raises no SelectionChanged, so the
				// handler is called directly to get the same effect.
				if (this.OptionType.SelectedIndex == 0)
				{
					this.OptionType_SelectionChanged(this.OptionType, null);
				}
				else
				{
					this.OptionType.SelectedIndex = 0;
				}

				this.AddButton.Content = "Add";
				this.EditButton.IsEnabled = true;

				this.editResearchCallRowIndex = -1;
				// This clears edit mode, so a later ResearchCallEdit returns at once.
				this.researchCallEditInfo = null;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// To reset the research call
		/// </summary>
		public void ResetResearchCall()
		{
			try
			{
				// This runs first and ends up calling ChangeResearchCallPanelToOriginalState and
				// ClearRequest, so the reset below starts from a cleared form and an emptied
				// general list.
				this.ResearchCallEmplty();

				this.SearchText.Clear();
				this.NfoEntryExitText.SelectedIndex = -1;
				this.SymbolSearch.Clear();
				this.ExchangeList.SelectedIndex = 0;

				this.ConfigurationSettings.InstrumentToken = string.Empty;
				this.ConfigurationSettings.ResearchDescription = string.Empty;
				this.ConfigurationSettings.SelectedSegment = string.Empty;
				this.ConfigurationSettings.CircuitHighPrice = string.Empty;
				this.ConfigurationSettings.CircuitLowPrice = string.Empty;

				this.haltResearchCallList.Clear();

				// After a reset, the target price editor starts at one and not zero.
				this.TargetPrice.EditValue = decimal.One;

				this.ClearLegControls();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// To clear the pair trading and cross currency controls
		/// </summary>
		private void ClearLegControls()
		{
			try
			{
				this.PairLongRecommendationType.Clear();
				this.PairShortToken.Clear();
				this.PairShortTradingSymbol.Clear();
				this.PairLongToken.Clear();
				this.PairLongTradingSymbol.Clear();
				this.PairLongResearchNote.Clear();

				// MinValue is set to zero before Value is set, so a zero value stays inside the
				// allowed range.
				this.PairLongRecommendedPrice.MinValue = decimal.Zero;
				this.PairShortRecommendedPrice.Value = decimal.Zero;
				this.PairLongRecommendedPrice.Value = decimal.Zero;
				this.PairShortRecommendedPrice.MinValue = decimal.Zero;

				this.PairLongDuration.Clear();
				this.PairLongTargetPrice.Clear();
				this.PairShortDuration.Clear();
				this.PairShortTargetPrice.Clear();
				this.PairLongStopLoss.Clear();
				this.PairShortStopLoss.Clear();
				this.PairLongValueCalculation.Clear();
				this.PairShortResearchNote.Clear();
				this.SearchText.Clear();

				this.CrossRecommendationType.Clear();
				this.FuturesToken.Clear();
				this.FuturesTradingSymbol.Clear();
				this.CrossToken.Clear();
				this.CrossTradingSymbol.Clear();
				this.CrossResearchNote.Clear();

				this.CrossRecommendedPrice.MinValue = decimal.Zero;
				this.CrossRecommendedPrice.Value = decimal.Zero;

				this.CrossTargetPrice.Clear();
				this.FuturesTargetPrice.Clear();
				this.CrossDuration.Clear();
				this.FuturesDuration.Clear();
				this.CrossStopLoss.Clear();
				this.FuturesStopLoss.Clear();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// To call research call definition
		/// </summary>
		private void ResearchCallEmplty()
		{
			try
			{
				// change the call as original position
				this.ChangeResearchCallPanelToOriginalState();

				// empty the research call from listing
				this.ConfigurationSettings.ResearchCallGenerallist.Clear();

				this.SearchText.Clear();

				this.editResearchCallRowIndex = -1;
				this.researchCallEditInfo = null;
				this.isEditResearchCall = false;

				this.selectedInstrumentName = string.Empty;
				this.selectedTradingSymbol = string.Empty;
				this.selectedExchange = string.Empty;
				this.selectedRecommendedPrice = string.Empty;
				this.selectedToken = string.Empty;
				this.selectedDescription = string.Empty;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// To modify the entry exit text to desired format
		/// </summary>
		/// <param name="entryText">Entry text</param>
		/// <param name="exitText">Exit Text</param>
		/// <returns>Returns desired entry exit text</returns>
		private static string ModifyToDesireedEntryExitText(string entryText, string exitText)
		{
			string value = string.Empty;

			if (!string.IsNullOrEmpty(entryText) && !string.IsNullOrEmpty(exitText))
			{
				value = string.Concat(entryText, "-", exitText);
			}
			else if (!string.IsNullOrEmpty(entryText) && string.IsNullOrEmpty(exitText))
			{
				value = entryText;
			}
			else if (string.IsNullOrEmpty(entryText) && !string.IsNullOrEmpty(exitText))
			{
				value = exitText;
			}

			return value;
		}

		/// <summary>
		/// To get text in entry exit text box
		/// </summary>
		/// <returns>Returns text in entry exit box</returns>
		private string GetTextInEntryExitTextBox()
		{
			string value = string.Empty;

			if (this.NfoEntryExitText.SelectedItem != null)
			{
				value = this.NfoEntryExitText.SelectedItem.ToString();
			}

			return value;
		}

		#region Manage value calculation

		/// <summary>
		/// To validate and calculate the value setails
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Text Changed Event Arguments</param>
		private void ValueCalculation(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(this.StopLossPrice.Text) && !string.IsNullOrEmpty(this.StopLossValue.Text))
				{
					if (double.TryParse(this.StopLossPrice.Text, out var stopLossPercentage))
					{
						if (double.TryParse(this.StopLossValue.Text, out var targetPercentageValue))
						{
							// Worked example: a stop-loss price of 250 and a value of 4 give
							// Math.Round(250 * 4 / 100) = Math.Round(10.0) = 10. The result is
							// rounded to a whole number, so fractions of a unit are lost before it
							// is shown in StopLoss.
							var csv = Math.Round((stopLossPercentage * targetPercentageValue) / 100);

							this.StopLoss.Text = csv.ToString();

							if (
									this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - BO" ||
									this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - CO" ||
									this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - Broker" ||
									this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - AH" ||
									this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - Short"
								)
							{
								if (!string.IsNullOrEmpty(this.RecommendedPrice.Text))
								{
									if (double.TryParse(this.RecommendedPrice.Text, out var recommendedPrice))
									{
										try
										{
											// Division on doubles never throws
											// DivideByZeroException, so the zero check is what
											// actually guards this line. Worked example: csv 10
											// and a recommended price 200 give Math.Round(0.05) =
											// 0, written as "0" and not "0.00".
											this.TargetPrice.Text = recommendedPrice == 0 ? "0.00" : Convert.ToString(Math.Round(csv / recommendedPrice));
										}
										catch (DivideByZeroException)
										{
											this.TargetPrice.Text = "0.00";
										}
									}
								}
							}
						}
					}
				}
			}
			catch (DivideByZeroException) // to avoid exception
			{
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.FatalError(MethodBase.GetCurrentMethod(), ex);
			}
		}

		#endregion

		/// <summary>
		/// To enumrate the instrument type
		/// </summary>
		/// <param name="segment">Pass the segment</param>
		/// <returns>Returns instrument type</returns>
		private static string EnumInstrumentType(string segment)
		{
			var instrumentType = string.Empty;

			try
			{
				if (segment != null)
				{
					switch (segment)
					{
						case "NSE - CM":
							instrumentType = InstrumentType.EQ.ToString();
							break;

						case "NFO - FUTIDX":
							instrumentType = InstrumentType.FUTIDX.ToString();
							break;

						case "NFO - FUTSTK":
							instrumentType = InstrumentType.FUTSTK.ToString();
							break;

						case "NFO - FUTCUR":
							instrumentType = InstrumentType.FUTCUR.ToString();
							break;

						case "NFO - FUTCOM":
							instrumentType = InstrumentType.FUTCOM.ToString();
							break;

						default:
							instrumentType = string.Empty;
							break;
					}
				}
				else
				{
					instrumentType = string.Empty;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(null, string.Concat("ResearchCallControl -> EnumInstrumentType : ", ex.Message, " : ", ex.StackTrace));
			}

			return instrumentType;
		}

		/// <summary>
		/// To calculate the target price from the stop loss and recommended price
		/// </summary>
		private void CalculateTargetPrice()
		{
			try
			{
				if (
						this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - BO" ||
						this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - CO" ||
						this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - Broker" ||
						this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - AH" ||
						this.ResearchSegment.SelectedItem.ToString() == "Cash Equity - Short"
					)
				{
					if (!string.IsNullOrEmpty(this.StopLoss.Text) && !string.IsNullOrEmpty(this.RecommendedPrice.Text))
					{
						if (!double.TryParse(this.StopLoss.Text, out var stopLoss))
						{
							return;
						}

						if (!double.TryParse(this.RecommendedPrice.Text, out var recommendedPrice))
						{
							return;
						}

						try
						{
							// Worked example: a stop loss of 30 and a recommended price of 120
							// give Math.Round(0.25) = 0. The quotient is rounded to a whole
							// number, so any ratio below 0.5 shows as 0. A recommended price of
							// zero is caught by the check rather than by the catch.
							this.TargetPrice.Text = recommendedPrice == 0 ? "0.00" : Convert.ToString(Math.Round(stopLoss / recommendedPrice));
						}
						catch (DivideByZeroException)
						{
							this.TargetPrice.Text = "0.00";
						}
					}
				}
			}
			catch (DivideByZeroException) // to avoid exception
			{
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(this, string.Concat("ResearchCallControl -> CalculateTargetPrice : ", ex.Message, " : ", ex.StackTrace));
			}
		}

		#endregion
	}
}
