/*
 * Resets the pair-trading and cross-currency inputs on the research call control, joins entry and
 * exit labels, maps segment labels to instrument types and fills the stop-loss and target-price
 * boxes from other text boxes. ValueCalculation takes a price and a percentage, writes the rounded
 * product into StopLoss and, for five "Cash Equity" segments only, divides it by RecommendedPrice
 * to fill TargetPrice. CalculateTargetPrice does the same division, starting from whatever
 * StopLoss already holds. Errors are not rethrown but passed to GeneralEvents.Reference, as
 * FatalError or Error depending on the method.
 */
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

				// Price boxes are not cleared like the others; both their minimum and their value
				// are set back to zero for the long and short legs.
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

				// Cross-currency and futures leg inputs are reset below, in the same way as the
				// pair legs above.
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
				// Any failure while resetting stops the remaining resets and is reported as fatal
				// with this method's reflection info.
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

			// Null and empty count alike: "Buy" and "Sell" give "Buy-Sell", "Buy" and "" give
			// "Buy", and two empty inputs leave the empty string.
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

			// With no selection the result stays empty, so callers never get null.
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
				// Nothing is written unless both inputs are non-empty and both parse as double;
				// StopLoss and TargetPrice otherwise keep their old text.
				if (!string.IsNullOrEmpty(this.StopLossPrice.Text) && !string.IsNullOrEmpty(this.StopLossValue.Text))
				{
					if (double.TryParse(this.StopLossPrice.Text, out var stopLossPercentage))
					{
						if (double.TryParse(this.StopLossValue.Text, out var targetPercentageValue))
						{
							// The product is divided by 100 and rounded to a whole number: price
							// 200 and value 5 give 10. Math.Round uses banker's rounding, so a
							// product of 250 leads to 2.5 and then 2.
							var csv = Math.Round((stopLossPercentage * targetPercentageValue) / 100);

							this.StopLoss.Text = csv.ToString();

							// TargetPrice is recomputed only for these five segment labels, which
							// must match exactly; other segments get only StopLoss.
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
											// A zero recommended price gives "0.00"; otherwise the
											// stop loss is divided by it and rounded: 10 and 4
											// give Round(2.5) = 2.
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
			// Empty is the result for null, for any label not in the switch and when an error is
			// logged.
			var instrumentType = string.Empty;

			try
			{
				if (segment != null)
				{
					switch (segment)
					{
						// Labels must match exactly, spaces around the dash included; each case
						// returns the ToString text of the matching InstrumentType member.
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
				// Unlike the other methods, this logs through Error with no sender and the message
				// and stack trace joined into one string.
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
				// Same segment check as in ValueCalculation, so both methods agree on when a
				// target price is produced.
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
						// A StopLoss or RecommendedPrice that does not parse ends the method
						// quietly, leaving TargetPrice as it was.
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
							// Same formula as in ValueCalculation, but the stop loss is read from
							// the StopLoss box instead of being derived first.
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
				// Errors here are logged through Error with this control as sender, not reported
				// as fatal.
				GeneralEvents.Reference.Error(this, string.Concat("ResearchCallControl -> CalculateTargetPrice : ", ex.Message, " : ", ex.StackTrace));
			}
		}

		#endregion
	}
}
