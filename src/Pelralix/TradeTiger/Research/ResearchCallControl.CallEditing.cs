namespace Pelralix.TradeTiger.Research
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using DevExpress.Xpf.Editors;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using System.Collections.ObjectModel;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderReport;

    public partial class ResearchCallControl : UserControl
    {
        private void textbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;

            // The keystroke rule depends on the segment held in jd. Equity, equity-derivative and
            // index segments use the corpus rule, while currency and commodity segments use
            // DiallowKeys. An empty or unlisted segment leaves the key unfiltered.
            switch (jd)
            {
                case "NSE.EQ.DEFAULT":
                case "NSE.OPT":
                case "BSE.EQ.DEFAULT":
                case "NSE.OPT.WEEK":
                case "NSE.FUTSTK.DEFAULT":
                case "NSE.FUTIDX.DEFAULT":
                case "BSE.FUTSTK.DEFAULT":
                case "BSE.FUTIDX.DEFAULT":
                case "NSE.OPTIDX":
                case "NSE.OPTIDX.WEEK":
                case "NSE.OPTSTK":
                case "NSE.OPTSTK.WEEK":
                case "BSE.OPTIDX":
                case "BSE.OPTSTK":
                    Utilities.ValidateCorpus(textBox, e);
                    break;
                case "NSE.FUTCUR.DEFAULT":
                case "NSE.OPTCUR.DEFAULT":
                case "MCX.FUTCOM.DEFAULT":
                case "MCX.FUTCUR.DEFAULT":
                case "MCX.OPTFUT.DEFAULT":
                    Utilities.DiallowKeys(textBox, e, false);
                    break;
            }
        }
    }
}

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

	public partial class ResearchCallControl : UserControl
	{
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
	}
}

namespace Pelralix.TradeTiger.Research
{
    using DataModel;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Global;
    using OrderReport;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Tools;
    public partial class ResearchCallControl : UserControl
    {
        /// <summary>
        /// Runs on each text change of the amount and price boxes and writes the derived quantity
        /// into mk.
        /// </summary>
        private void QuantityCalculation(object sender, TextChangedEventArgs e)
        {
            double openPriceFrom = 0, LTP = 0;
            try
            {
                // A quantity is only derived for the option and commodity instrument types. For
                // other types, typing in these boxes leaves the quantity alone.
                if (kh.SelectedValue.Equals(Constants.InstrumentType.OPTIDX.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.OPTSTK.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.OPTFUT.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.OPTCUR.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.COM.ToString()))
                {
                    if (!string.IsNullOrEmpty(ks.Text) && !string.IsNullOrEmpty(GB.Text))
                    {
                        // If either box does not parse as a number, the method returns and leaves
                        // the quantity box unchanged.
                        if (!Double.TryParse(ks.Text, out openPriceFrom))
                            return;
                        if (!Double.TryParse(GB.Text, out LTP))
                            return;
                        try
                        {
                            // The quantity is the first amount divided by the second, rounded to
                            // the nearest whole number. For example, 1000 / 240 = 4.17 gives 4.
                            mk.Text = Math.Round(openPriceFrom / LTP).ToString();
                        }
                        catch (DivideByZeroException)
                        {
                            mk.Text = "0";
                        }
                    }

                }
            }
            catch (DivideByZeroException)
            {

            }
        }
        /// <summary>
        /// Gets lot size from scripmaster based on passed scrip name.
        /// </summary>
        /// <param name="segment">Instrument segment value.</param>
        /// <param name="scripName">Script name.</param>
        /// <returns>The lot size of corresponded script.</returns>
        private long GetLotSize(string segment, string scripName)
        {
            long lotSize = 0;
            object objScripmaster = null;
            try
            {
                if (segment != null)
                {
                    // Only these segment spellings are handled. Any other segment, a null segment
                    // or a failed lookup returns 0.
                    if (segment == "FNO" || segment == "Fno")
                    {
                        if (!string.IsNullOrEmpty(scripName))
                        {
                            objScripmaster = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, scripName));
                        }
                        // When scripName is empty, the object stays null, so the cast gives null
                        // and the method returns 0.
                        DerScripMaster derObj = (DerScripMaster)objScripmaster;
                        if (derObj != null)
                            return derObj.LotSize;
                        else
                            return lotSize;
                    }
                    else if (segment == "COMM" || segment == "COM" || segment == "BASE METAL" || segment == "BULLION")
                    {
                        if (!string.IsNullOrEmpty(scripName))
                        {
                            objScripmaster = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, scripName));
                        }
                        CommScripMaster commObj = (CommScripMaster)objScripmaster;
                        if (commObj != null)
                            return commObj.LotSize;
                        else
                            return lotSize;
                    }
                }
            }
            catch (Exception ex)
            {
                // On a failure the error is logged and a lot size of 0 is returned, the same as
                // when no scrip is found.
                GeneralEvents.Reference.LogError(this, new Messages("GetLotSize", ex.Message, "Error logged.", ex.ToString()));
            }

            return lotSize;
        }

        /// <summary>
        /// Sets the quantity limits and increments from the lot size of the entered scrip.
        /// </summary>
        /// <param name="segment">Instrument segment value.</param>
        private void SetPriceRange(string segment)
        {
            try
            {
                DerScripMaster derObj = null;
                CurrencyScripMaster scripObj = null;
                long lotSize = 0;
                if (segment != null)
                {
                    switch (segment)
                    {
                        case "B":
                        case "P":
                            {
                                // For these segments, the quantity is counted in single units with
                                // no lot rule.
                                mk.Value = 1;
                                mk.Increment = 1;
                                mk.MinValue = 0;
                                if (kh.SelectedValue.ToString().ToUpper() == "N")
                                {
                                    if (jq.ToUpperInvariant() == "F")
                                    {
                                        lj.MinValue = 1;
                                        lj.Value = 1;
                                        lj.Increment = 1;
                                    }
                                    if (jq.ToUpperInvariant() == "M-CX")
                                    {
                                        ls.MinValue = 1;
                                        ls.Value = 1;
                                        ls.Increment = 1;
                                    }
                                }
                                break;
                            }
                        case "COMM":
                        case "COM":
                        case "BASE METAL":
                        case "BULLION":
                            {
                                CommScripMaster commObj = null;
                                if (!string.IsNullOrEmpty(kv.Text) && !string.IsNullOrEmpty(segment))
                                {
                                    commObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, kv.Text)) as CommScripMaster;
                                }
                                if (commObj != null)
                                {
                                    lotSize = commObj.LotSize;
                                }
                                if (lotSize != 0)
                                {
                                    // Text is set before MinValue and Value, so the shown text and
                                    // the bound value agree.
                                    mk.Text = lotSize.ToString();
                                    mk.MinValue = lotSize;
                                    mk.Value = lotSize;
                                    mk.Increment = lotSize;
                                }
                                else
                                {
                                    mk.Text = "1";
                                    mk.Value = 1;
                                    mk.Increment = 1;
                                    mk.MinValue = 0;
                                }
                                break;
                            }
                        case "FNO":
                        case "Fno":
                            {
                                if (kh.SelectedValue.ToString().ToUpper() == "N")
                                {
                                    // Which box supplies the scrip name depends on jq. A value of
                                    // "V" reads la and "BM" reads ld. Any other value leaves
                                    // derObj null and drops to the fallback of 1.
                                    if (!string.IsNullOrEmpty(la.Text) && !string.IsNullOrEmpty(segment) && jq == "V")
                                    {
                                        derObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, la.Text)) as DerScripMaster;
                                    }
                                    else if (!string.IsNullOrEmpty(ld.Text) && !string.IsNullOrEmpty(segment) && jq == "BM")
                                    {
                                        derObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, ld.Text)) as DerScripMaster;
                                    }
                                    if (derObj != null)
                                    {
                                        lotSize = derObj.LotSize;
                                    }
                                    // The lot size goes to lj or ls depending on jq. When no lot
                                    // size is found, both boxes are reset to 1, so neither keeps
                                    // the limits of an earlier scrip.
                                    if (lotSize != 0 && jq.ToUpperInvariant() == "F")
                                    {
                                        lj.MinValue = lotSize;
                                        lj.Text = lotSize.ToString();
                                        lj.Value = lotSize;
                                        lj.Increment = lotSize;
                                    }
                                    else if (lotSize != 0 && jq.ToUpperInvariant() == "M-CX")
                                    {
                                        ls.MinValue = lotSize;
                                        ls.Text = lotSize.ToString();
                                        ls.Value = lotSize;
                                        ls.Increment = lotSize;
                                    }
                                    else
                                    {
                                        lj.Text = "1";
                                        lj.MinValue = 1;
                                        lj.Value = 1;
                                        lj.Increment = 1;
                                        ls.Text = "1";
                                        ls.MinValue = 1;
                                        ls.Value = 1;
                                        ls.Increment = 1;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(kv.Text) && !string.IsNullOrEmpty(segment))
                                {
                                    derObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, kv.Text)) as DerScripMaster;
                                    if (derObj != null)
                                    {
                                        lotSize = derObj.LotSize;
                                    }
                                    if (lotSize != 0)
                                    {
                                        mk.Text = lotSize.ToString();
                                        mk.Value = lotSize;
                                        mk.Increment = lotSize;
                                        mk.MinValue = lotSize;
                                    }
                                    else
                                    {
                                        mk.Text = "1";
                                        mk.Value = 1;
                                        mk.MinValue = 0;
                                        mk.Increment = 1;
                                    }
                                }
                                break;
                            }
                        case "FUTIDX":
                        case "FUTSTK":
                        case "CDX":
                            {
                                if (kh.SelectedValue.ToString().ToUpper() == "R")
                                {
                                    if (!string.IsNullOrEmpty(U.Text) && !string.IsNullOrEmpty(segment) && jr == "F")
                                    {
                                        scripObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, U.Text)) as CurrencyScripMaster;
                                    }
                                    else if (!string.IsNullOrEmpty(V.Text) && !string.IsNullOrEmpty(segment) && jr == "M-CX")
                                    {
                                        scripObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, V.Text)) as CurrencyScripMaster;
                                    }
                                    if (scripObj != null)
                                    {
                                        // A CDX contract takes its size from MarketLot, while the
                                        // other segments here use LotSize.
                                        if (segment == "CDX")
                                        {
                                            lotSize = scripObj.MarketLot;
                                        }
                                        else
                                        {
                                            lotSize = scripObj.LotSize;
                                        }
                                    }
                                    if (lotSize != 0 && jr.ToUpperInvariant() == "F")
                                    {
                                        md.MinValue = lotSize;
                                        md.Text = lotSize.ToString();
                                        md.Value = lotSize;
                                        md.Increment = lotSize;
                                    }
                                    else if (lotSize != 0 && jr.ToUpperInvariant() == "M-CX")
                                    {
                                        mg.MinValue = lotSize;
                                        mg.Text = lotSize.ToString();
                                        mg.Value = lotSize;
                                        mg.Increment = lotSize;
                                    }
                                    else
                                    {
                                        // The fallback minimum here is 1, not the 0 used for mk,
                                        // so these boxes never accept a quantity of 0.
                                        md.Text = "1";
                                        md.MinValue = 1;
                                        md.Value = 1;
                                        md.Increment = 1;
                                        mg.Text = "1";
                                        mg.MinValue = 1;
                                        mg.Value = 1;
                                        mg.Increment = 1;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(kv.Text))
                                {
                                    if (!string.IsNullOrEmpty(segment))
                                    {
                                        scripObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, kv.Text)) as CurrencyScripMaster;
                                        if (scripObj != null)
                                        {
                                            if (segment == "CDX")
                                            {
                                                lotSize = scripObj.MarketLot;
                                            }
                                            else
                                            {
                                                lotSize = scripObj.LotSize;
                                            }
                                        }
                                        if (lotSize != 0)
                                        {
                                            mk.Text = lotSize.ToString();
                                            mk.Value = lotSize;
                                            mk.Increment = lotSize;
                                            mk.MinValue = lotSize;
                                        }
                                        else
                                        {
                                            mk.Text = "1";
                                            mk.Value = 1;
                                            mk.MinValue = 0;
                                            mk.Increment = 1;
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, new Messages("SetPriceRange", ex.Message, "Error logged.", ex.ToString()));
            }
        }
        /// <summary>
        /// Initilize window fields with selected research call.
        /// </summary>
        /// <param name="advResCall">The research call used to initilize window fields.</param>
        public void InitilizeResearchCallData(AdvancedResearchCall advResCall)
        {
            // The controls belong to the UI thread. A call from another thread is queued with
            // BeginInvoke and returns before the fields are filled.
            if (Dispatcher.CurrentDispatcher != Application.Current.Dispatcher)
            {
                var result = this.Dispatcher.BeginInvoke((ThreadStart)delegate()
               {
                   try
                   {
                       // A research type of "C" opens the form in edit mode, and any other value
                       // opens it as a new call.
                       if (researchType == "C")
                       {
                           ml.Text = "Edit Research Call";
                       }
                       else
                       {
                           ml.Text = "New Research Call";
                       }
                       InitilizeControls(advResCall);
                   }
                   catch (Exception ex)
                   {
                       GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                   }
               }
               );
            }
            else
            {
                try
                {
                    if (researchType == "C")
                    {
                        ml.Text = "Edit Research Call";
                    }
                    else
                    {
                        ml.Text = "New Research Call";
                    }
                    InitilizeControls(advResCall);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                }
            }
        }

        /// <summary>
        /// Clears the fields of the current research call.
        /// </summary>
        private void ClearResearch()
        {
            try
            {
                jl.SellPrice = string.Empty;
                jl.SegmentId = string.Empty;
                jl.ExpireDate = string.Empty;
                jl.BuyPrice = string.Empty;
                jl.ResearchType = string.Empty;
                jl.Mode = string.Empty;
                jl.MitType = string.Empty;
                jl.ReceiverType = string.Empty;
                jl.AssetClass = string.Empty;
                jl.ReceiverMode = string.Empty;
                jl.PriceChangePercentage = string.Empty;
                jl.CloseStatus = string.Empty;
                // The legs and the fields of jl are cleared together, so no leg outlives its
                // header.
                jl.Data.Clear();
                jp.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Initilize window fields with selected research call.
        /// </summary>
        /// <param name="e">The research call used to initilize window fields.</param>
        private void InitilizeControls(AdvancedResearchCall e)
        {
            try
            {
                // Old values are cleared first, so fields left out of the new call do not keep
                // data from the previous one.
                ClearResearch();
                if (kh.Items.Contains(e.ResearchType))
                {
                    kh.SelectedIndex = kh.Items.IndexOf(e.ResearchType);
                }

                UIUtility.EnableResearch(this, "C");
                if (e.ResearchType.ToUpper() == "CSH")
                {
                    // A single-leg call reads only the first data entry. An empty ResearchDataList
                    // throws, and the error is logged.
                    ResearchCallBaseData objData = e.ResearchDataList.ElementAt(0);
                    // The asset class is parsed without regard to case. A value that does not
                    // match the enum throws, so the rest of the loading is skipped.
                    Constants.InstrumentType instrumentType = ((Constants.InstrumentType)Enum.Parse(typeof(Constants.InstrumentType), objData.AssetClass.Trim().ToUpper(), true));
                    switch (instrumentType)
                    {
                        case Constants.InstrumentType.OPTIDX:
                            kg.Text = "New Research OPTIDX Call";
                            break;
                        case Constants.InstrumentType.OPTSTK:
                            kg.Text = "New Research OPTSTK Call";
                            break;
                        case Constants.InstrumentType.OPTFUT:
                            kg.Text = "New Research OPTFUT Call";
                            break;
                        case Constants.InstrumentType.COM:
                            kg.Text = "New Research COMM Call";
                            break;
                        case Constants.InstrumentType.OPTCUR:
                            kg.Text = "New Research OPTCUR Call";
                            break;
                    }

                    switch (objData.Segment)
                    {
                        case "F":
                            kl.SelectedIndex= 0;
                            break;
                        case "M-CX":
                            kl.SelectedIndex = 1;
                            break;
                        case "OPTIDX":
                            kl.SelectedIndex = 2;
                            break;
                        case "OCX":
                            kl.SelectedIndex = 3;
                            break;
                    }

                    jc = true;
                    je = objData.SecirityName;
                    jf = objData.ExpiryDate;
                    jh = objData.ExchcodeLTP;
                    jd = objData.ExchangeCode.ToString();
                    // D runs only when both the exchange code and the expiry are present.
                    if (!string.IsNullOrEmpty(jd) && !string.IsNullOrEmpty(jf))
                    {
                        this.D(jd, jf);
                        jm = false;
                    }

                    JB.Text = objData.TPrice;
                    KB.Text = objData.SuggestedPrice;
                    LB.Text = objData.SellRange;
                    // Convert.ToInt32 throws on text that is not a number, and the loading stops
                    // there.
                    mk.Value = Convert.ToInt32(objData.Quantity);
                    NB.Text = objData.Instrument;
                    kv.Text = objData.SecirityName;
                    GB.Text = objData.ExchcodeLTP;
                    HB.Text = objData.ProductType;
                    IB.Text = objData.CMT;
                    kn.Text = objData.OpenPriceFrom;
                    kq.Text = objData.OpenPriceTo;
                    kr.Text = objData.BuyRange;
                    ks.Text = objData.StrikePrice;
                    PB.Text = objData.Premium;

                    // A call closed at its target cannot have its target price edited. A call
                    // closed at its stop loss cannot have its sell range edited.
                    if (objData.CloseStatus == ResearchUtility.CloseCallStatus.T1.ToString())
                    {
                        JB.IsEnabled = false;

                    }
                    if (objData.CloseStatus == ResearchUtility.CloseCallStatus.SL1.ToString())
                    {
                        LB.IsEnabled = false;
                    }
                    jl.Data.Add(e.ResearchDataList.ElementAt(0));
                    jk = 0;
                    // mr.Items[0] is read after the leg is added to jl.Data, so the grid must
                    // already show that leg.
                    jo = (ResearchCallBaseData)mr.Items[0];
                }
                else if (e.ResearchType.ToUpper() == "MULTILEG")
                {
                    // A multi-leg call copies every leg, in order, into the working call.
                    foreach (var  ArrayData in e.ResearchDataList)
                    {
                        jl.Data.Add(ArrayData);
                    }
                }
                // The header fields are loaded last, after the legs, whatever the research type.
                LoadResearchCallData(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, new Messages("InitilizeControls", ex.Message, "Error occurred.", ex.ToString()));
            }
        }

        /// <summary>
        /// Loads the receiver, channel and price fields of the research call.
        /// </summary>
        /// <param name="e">RESEARCH CALL BASE DATA</param>
        private void LoadResearchCallData(AdvancedResearchCall e)
        {
            try
            {

                // Every comma-separated receiver must map to a ReceiverTypes name. Parsing that
                // name is case-sensitive, and an unknown value throws, so the header fields below
                // are skipped.
                foreach (string platform in e.ReceiverType.Split(','))
                {
                    Constants.ReceiverTypes receiverType;
                    receiverType = (Constants.ReceiverTypes)Enum.Parse(typeof(Constants.ReceiverTypes), UIUtility.GetPlatformFromNotationValue(platform));
                    int index = kx.Items.IndexOf(receiverType.ToString());
                }

                foreach (string priceChange in e.MitType.Split(','))
                {
                    Constants.RecChannelTypes recChannenType;
                    // Channel names are parsed without regard to case. An unknown name throws,
                    // like an unknown receiver.
                    recChannenType = (Constants.RecChannelTypes)Enum.Parse(typeof(Constants.RecChannelTypes), priceChange, true);
                    int index = ky.Items.IndexOf(recChannenType.ToString());

                }

                OB.Text = e.BuyPrice;
                kj.Text = e.SellPrice;
                ko.SelectedItem = e.Mode;

                // The working call jl receives the header values so that they match the boxes
                // filled above.
                this.jl.SellPrice = e.SellPrice;
                this.jl.ExpireDate = e.ExpireDate;
                this.jl.SegmentId = e.SegmentId;
                this.jl.BuyPrice = e.BuyPrice;
                this.jl.ResearchType = e.ResearchType;
                this.jl.Mode = e.Mode;
                this.jl.MitType = e.MitType;
                this.jl.ReceiverType = e.ReceiverType;
                this.jl.AssetClass = e.AssetClass;
                this.jl.ReceiverMode = e.ReceiverMode;
                this.jl.CloseStatus = e.CloseStatus;
                this.jl.PriceChangePercentage = e.PriceChangePercentage;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        public void DisResearch(string callType)
        {
            // This follows the same dispatcher rule as InitilizeResearchCallData. A call from
            // another thread is queued and runs later on the UI thread.
            if (Dispatcher.CurrentDispatcher != Application.Current.Dispatcher)
            {
                var result = this.Dispatcher.BeginInvoke((ThreadStart)delegate()
               {
                   try
                   {
                       UIUtility.DisableResearch(this, callType);
                   }
                   catch (Exception ex)
                   {
                       GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                   }
               }
               );
            }
            else
            {
                try
                {
                    UIUtility.DisableResearch(this, callType);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                }
            }
        }
    }
}

namespace Pelralix.TradeTiger.Research
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Tools;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.ResearchDataTypes;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.Links;
    using Pelralix.TradeTiger.Research;
    using TTMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

    public partial class ResearchCallControl : UserControl
    {
        public void DisplayCallWindow(string callType)
        {
            try
            {
                LogControlOpened();

                // Every reset below must run before the research type is read, so a call loaded
                // earlier leaves no details, scrip state or disabled buttons behind.
                pnlCallDetails.Children.Clear();
                txtCallDescription.Clear();
                // -1 means no tick position has been picked yet for the new call.
                tickPosition = -1;
                callLoaded = null;
                isMarketDepth = false;

                callID = string.Empty;
                selectedCallType = string.Empty;
                exchangeCode = string.Empty;
                productType = string.Empty;
                researchDate = string.Empty;
                enteredBy = string.Empty;

                // Controls are re-enabled here because the ResearchMis branch disables them and
                // nothing else turns them back on between calls.
                cmbExchangeCode.IsEnabled = true;
                tbBuySell.IsEnabled = true;
                btnBuyScripCC.IsEnabled = true;
                btnLTPRefPTBuy.IsEnabled = true;
                btnSellScrip.IsEnabled = true;
                btnLTPRefPTSell.IsEnabled = true;
                txtValidityDate.IsEnabled = true;
                tickImage.Visibility = Visibility.Visible;

                // If the call type maps to no research type, only the reset above takes effect and
                // the panel keeps its current layout.
                var researchType = EnumListBuilder.GetResearchType(callType);

                if (researchType != null)
                {
                    // Research types other than the two listed fall through untouched, so they
                    // keep the reset state with every order control enabled.
                    switch (researchType)
                    {

                        case ResearchTypeEnums.ResearchChecklist:
                            CollapseRightPanelControls();
                            // Checklist calls only carry remarks, so the order buttons are hidden
                            // whatever exchange is selected.
                            grdOrderActions.Visibility = Visibility.Collapsed;
                            txtChecklistRemarks.Clear();
                            break;

                        case ResearchTypeEnums.ResearchMis:
                            // The layout is built first, and only then are the controls locked.
                            // Otherwise the exchange layout would switch some of them, such as
                            // tickImage, back on.
                            CollapseRightPanelControls();

                            // A ResearchMis call is display-only: exchange, buy/sell switching and
                            // the quote buttons are locked so the call's values cannot be changed.
                            cmbExchangeCode.IsEnabled = false;
                            tbBuySell.IsEnabled = false;
                            btnBuyScripCC.IsEnabled = false;
                            btnSellScripCC.IsEnabled = false;
                            btnLTPRefPTBuy.IsEnabled = false;
                            btnSellScrip.IsEnabled = false;
                            btnLTPRefPTSell.IsEnabled = false;
                            tickImage.IsEnabled = false;

                            // The exchange is read after the layout is applied. Order actions stay
                            // hidden for the NSECD, MCXCOMM and NCDEXFUT segments and are shown
                            // for every other or null selection.
                            var exchange = Utility.KillNull(cmbExchangeCode.SelectedItem);
                            if (exchange != null
                                && (exchange == Constants.WS_EXCHANGE_NSECD
                                    || exchange == Constants.WS_EXCHANGE_MCXCOMM
                                    || exchange == Constants.WS_EXCHANGE_NCDEXFUT))
                            {
                                grdOrderActions.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                grdOrderActions.Visibility = Visibility.Visible;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }
        /// <summary>
        /// Shows the order fields that fit the selected exchange segment and asks the host window
        /// for a matching height. A segment not listed in the switch keeps only the defaults set
        /// before it.
        /// </summary>
        private void CollapseRightPanelControls()
        {
            try
            {
                // These defaults are applied before the exchange check so that an empty selection
                // still leaves a consistent day-validity layout.
                LogControlOpened();

                // The extra limits row is collapsed by default; only the NCDEXFUT layout opens it
                // again.
                AdditionalLimitRow2.Height = new GridLength(0);
                cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                txtValidityDate.IsReadOnly = true;
                txtValidityDate.Text = GeneralHelper.GetDefaultValidityDate();
                lblBuySell.Visibility = Visibility.Visible;
                tbBuySell.Visibility = Visibility.Visible;
                lblExchangeNote.Visibility = Visibility.Hidden;
                chkAfterMarket.IsEnabled = true;
                btnLTPRefPTBuy.IsEnabled = true;

                var exchange = Utility.KillNull(cmbExchangeCode.SelectedItem);
                // With no exchange selected, the method stops here and the grids keep whatever
                // visibility they had before.
                if (exchange == null)
                {
                    return;
                }

                switch (exchange)
                {
                    case ExchangeCodes.RegularWithoutDisclosure:
                    case ExchangeCodes.Regular1:
                    case ExchangeCodes.RegularWithNote:
                    case ExchangeCodes.Regular2:
                    case ExchangeCodes.Regular3:
                    case ExchangeCodes.Regular4:
                    case ExchangeCodes.Regular5:
                    case ExchangeCodes.Regular6:
                    case ExchangeCodes.Regular7:
                    case ExchangeCodes.Regular8:
                    case ExchangeCodes.Regular9:
                    case ExchangeCodes.Regular10:
                    case ExchangeCodes.Regular11:
                    case ExchangeCodes.Regular12:
                        // The selected item is read again and trimmed, so a value padded with
                        // spaces still matches. Of the regular segments, only
                        // RegularWithoutDisclosure takes no disclosed quantity.
                        if (Utility.KillNull(cmbExchangeCode.SelectedItem).Trim() == ExchangeCodes.RegularWithoutDisclosure)
                        {
                            txtDisclosedQuantity.IsEnabled = false;
                        }
                        else
                        {
                            txtDisclosedQuantity.IsEnabled = true;
                        }

                        // Only RegularWithNote shows the exchange note. The defaults above hide it
                        // for every other segment.
                        if (Utility.KillNull(cmbExchangeCode.SelectedItem).Trim() == ExchangeCodes.RegularWithNote)
                        {
                            lblExchangeNote.Visibility = Visibility.Visible;
                        }

                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        txtTriggerPrice.IsEnabled = true;
                        txtTargetPrice.IsEnabled = true;
                        txtStopLoss.IsEnabled = true;
                        tickImage.IsEnabled = true;
                        // Validity is fixed to the day here, so the date box is skipped when
                        // tabbing.
                        txtValidityDate.Focusable = false;
                        if (hostWindow != null)
                        {
                            // All single-form layouts ask the host for 248 with 0. Contract
                            // layouts use 344 with 1, and the alternate-order layouts use 550 with
                            // 2. A new case should reuse the pair of the layout it resembles.
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // NCDEXFUT takes lot details and a plain day order. Trigger, target, stop loss
                    // and disclosed quantity are all locked, and the extra limits row is sized to
                    // its content.
                    case Constants.WS_EXCHANGE_NCDEXFUT:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Visible;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        grdLotInfo.Visibility = Visibility.Visible;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        // The lot captions differ between NCDEXFUT and Limited1, so each case sets
                        // its own text rather than relying on the last one shown.
                        lblLotCaption.Text = ResearchConstants.FirstCaptionA;
                        lblLotValueCaption.Text = ResearchConstants.SecondCaptionA;
                        txtTriggerPrice.IsEnabled = false;
                        txtTargetPrice.IsEnabled = false;
                        txtStopLoss.IsEnabled = false;
                        txtDisclosedQuantity.IsEnabled = false;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = false;
                        txtValidityDate.Focusable = false;
                        AdditionalLimitRow2.Height = new GridLength(1, GridUnitType.Auto);
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // Limited1 matches the NCDEXFUT layout, except for the captions and the extra
                    // limits row, which stays collapsed.
                    case ExchangeCodes.Limited1:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Visible;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        lblLotCaption.Text = ResearchConstants.FirstCaptionB;
                        lblLotValueCaption.Text = ResearchConstants.SecondCaptionB;
                        txtTriggerPrice.IsEnabled = false;
                        txtTargetPrice.IsEnabled = false;
                        txtStopLoss.IsEnabled = false;
                        txtDisclosedQuantity.IsEnabled = false;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = false;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // The derivative segments show lot details but hide the lot info grid, and
                    // they keep all price and quantity fields editable.
                    case ExchangeCodes.Derivative1:
                    case ExchangeCodes.Derivative2:
                    case ExchangeCodes.Derivative3:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Visible;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        txtValidityDate.Focusable = false;
                        txtTriggerPrice.IsEnabled = true;
                        txtTargetPrice.IsEnabled = true;
                        txtStopLoss.IsEnabled = true;
                        txtDisclosedQuantity.IsEnabled = true;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = true;
                        grdLotInfo.Visibility = Visibility.Collapsed;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // Option1 picks a contract and contract type instead of lot details, and only
                    // the quote tick stays active among the extra inputs.
                    case ExchangeCodes.Option1:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Visible;
                        cmbContract.Visibility = Visibility.Visible;
                        lblContractType.Visibility = Visibility.Visible;
                        cmbContractType.Visibility = Visibility.Visible;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        txtValidityDate.Focusable = false;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = true;
                        txtTriggerPrice.IsEnabled = false;
                        txtTargetPrice.IsEnabled = false;
                        txtStopLoss.IsEnabled = false;
                        txtDisclosedQuantity.IsEnabled = false;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 344, 1);
                        }
                        break;

                    case Constants.WS_EXCHANGE_NSECD:
                    case ExchangeCodes.Commodity1:
                    case Constants.WS_EXCHANGE_MCXCOMM:
                        // These three segments share one layout. NSECD and MCXCOMM use their own
                        // validity with a date typed by the user, so the box is cleared and made
                        // editable. Commodity1 falls back to a read-only day validity.
                        var selectedExchange = Utility.KillNull(cmbExchangeCode.SelectedItem).Trim();
                        if (selectedExchange == Constants.WS_EXCHANGE_NSECD || selectedExchange == Constants.WS_EXCHANGE_MCXCOMM)
                        {
                            cmbValidity.SelectedItem = ResearchConstants.CommodityValidity;
                            txtValidityDate.IsReadOnly = false;
                            txtValidityDate.Text = string.Empty;
                            txtValidityDate.Focusable = true;
                        }
                        else
                        {
                            cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                            txtValidityDate.IsReadOnly = true;
                            txtValidityDate.Focusable = false;
                        }

                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Visible;
                        cmbContract.Visibility = Visibility.Visible;
                        // The contract is shown for reference here but cannot be changed.
                        cmbContract.IsEnabled = false;
                        lblContractType.Visibility = Visibility.Visible;
                        cmbContractType.Visibility = Visibility.Visible;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = true;
                        txtTriggerPrice.IsEnabled = true;
                        txtTargetPrice.IsEnabled = true;
                        txtStopLoss.IsEnabled = true;
                        txtDisclosedQuantity.IsEnabled = true;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 344, 1);
                        }
                        break;

                    case ExchangeCodes.Special1:
                        // The special segments place orders through an alternate grid. The
                        // buy/sell toggle and the normal entry and summary grids are hidden, and
                        // the order mode is reset to its default each time.
                        lblBuySell.Visibility = Visibility.Collapsed;
                        tbBuySell.Visibility = Visibility.Collapsed;
                        grdAlternateOrderA.Visibility = Visibility.Visible;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Collapsed;
                        grdOrderEntry.Visibility = Visibility.Collapsed;
                        txtValidityDate.Focusable = false;
                        cmbOrderMode.SelectedItem = ResearchConstants.DefaultOrderMode;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 550, 2);
                        }
                        break;

                    // Special2 matches Special1 but shows the second alternate grid instead of the
                    // first.
                    case ExchangeCodes.Special2:
                        lblBuySell.Visibility = Visibility.Collapsed;
                        tbBuySell.Visibility = Visibility.Collapsed;
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Collapsed;
                        grdOrderEntry.Visibility = Visibility.Collapsed;
                        txtValidityDate.Focusable = false;
                        cmbOrderMode.SelectedItem = ResearchConstants.DefaultOrderMode;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 550, 2);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }
    }
}
