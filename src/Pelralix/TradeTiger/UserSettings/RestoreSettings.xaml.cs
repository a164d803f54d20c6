/*
 * Copies values from this settings control's checkboxes, sliders and duration inputs into three
 * targets: the local ttsettingsState, a global Reference object (IgniteSettings or
 * ResearchSettings), and the object returned by UserSettings.GetInstances(). The save-button
 * handlers run a copy and then raise OnSettingsApplied with a Constants.SettingsFile value naming
 * the settings group that changed. Each copy sits inside a try/catch that writes the exception to
 * TraceLog and does not rethrow. So a failure partway through leaves the fields assigned before
 * the throw holding new values and the rest holding old ones, and the caller gets no sign of it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;

namespace Pelralix.TradeTiger.UserSettings
{
	public partial class UserSettingsControl : UserControl
	{
		/// <summary>
		/// Writes the ignite alert duration and opacity, plus the beep flag and three pop-up
		/// disable flags, to all three targets. Any new ignite setting must be added to each of the
		/// three groups of assignments, or the targets will disagree after a save.
		/// </summary>
		private void SaveIgniteAlertData()
		{
			try
			{
				// The duration input is converted to int separately for each target. If its Value
				// is a double, Convert.ToInt32 rounds to the nearest whole number, and a value
				// exactly halfway goes to the even neighbour (2.5 becomes 2, 3.5 becomes 4)
				// instead of being truncated.
				Pelralix.TradeTiger.Global.IgniteSettings.Reference.IgAlertDuration = Convert.ToInt32(this.IgAlertDtn.Value);
				// Opacity is stored as the slider's raw double with no clamping here, so its range
				// is whatever the slider allows.
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.IgAlertOpacity = sliderIgAlertOpacity.Value;
				ttsettingsState.IgAlertDuration = Convert.ToInt32(this.IgAlertDtn.Value);
				ttsettingsState.IgAlertOpacity = sliderIgAlertOpacity.Value;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().IgAlertDuration = Convert.ToInt32(this.IgAlertDtn.Value);
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().IgAlertOpacity = sliderIgAlertOpacity.Value;

				// IsChecked is a nullable bool, so an indeterminate checkbox is stored as false.
				ttsettingsState.IsBeepOnIgAlert = this.chkIsBeepOnIgAlert.IsChecked == true;
				// The three disable flags follow the same conversion as the beep flag. An
				// unchecked or indeterminate box both count as "not disabled".
				ttsettingsState.isDisabledAllPopUp = this.chkDisableAllPopUp.IsChecked == true;
				ttsettingsState.isDisabledXltPopUp = this.chkDisableXltPopUp.IsChecked == true;
				ttsettingsState.isDisabledTradeHunterPopUp = this.chkDisableTradeHunterPopUp.IsChecked == true;
				// The same four flags, read again from the checkboxes, go to the IgniteSettings
				// Reference. Each read sees the same checkbox state because the method runs
				// without yielding.
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.IsBeepOnIgAlert = this.chkIsBeepOnIgAlert.IsChecked == true;
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.isDisabledAllPopUp = this.chkDisableAllPopUp.IsChecked == true;
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.isDisabledXltPopUp = this.chkDisableXltPopUp.IsChecked == true;
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.isDisabledTradeHunterPopUp = this.chkDisableTradeHunterPopUp.IsChecked == true;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().IsBeepOnIgAlert = this.chkIsBeepOnIgAlert.IsChecked == true;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().isDisabledAllPopUp = this.chkDisableAllPopUp.IsChecked == true;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().isDisabledXltPopUp = this.chkDisableXltPopUp.IsChecked == true;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().isDisabledTradeHunterPopUp = this.chkDisableTradeHunterPopUp.IsChecked == true;

			}
			catch (Exception ex)
			{
				// Logs the formatted trace plus the raw stack trace and swallows the exception.
				// The log text names btnIgnAlertSave_Click, so search for that string, not this
				// method's name, when tracing failures from here.
				TraceLog.Write(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "btnIgnAlertSave_Click() - Error : " + exFormater.GetTrace(ex) + " " + ex.StackTrace);
			}
		}


		/// <summary>
		/// Handles the research panel's save button. It copies the panel into the three targets,
		/// logs an info entry, then tells subscribers that the research settings group changed.
		/// </summary>
		private void btnResSave_Click(object sender, RoutedEventArgs e)
		{
			// SavePanel1Data catches its own exceptions, so the log entry and the
			// OnSettingsApplied event below still happen after a copy that failed partway.
			SavePanel1Data();

			GeneralEvents.Reference.Info(this, "btnResSave_Click() - - User Setting Changes");
			// The event field is null when no handler is attached, so the check avoids a
			// NullReferenceException. Nothing here catches exceptions, so one thrown by a
			// subscriber propagates out of the click handler.
			if (OnSettingsApplied != null)
			{
				// The ResearchSetting value tells subscribers which settings group to persist or
				// reapply.
				OnSettingsApplied(this, Constants.SettingsFile.ResearchSetting);
			}
		}
		/// <summary>
		/// Copies every research-call, derivatives, commodity, currency and scrip checkbox, then
		/// the research alert flags, opacity and duration. Each value is written to
		/// ttsettingsState, the ResearchSettings Reference and UserSettings in turn. The three
		/// blocks list the fields in the same order, which makes it easier to check that a new
		/// field was added to each.
		/// </summary>
		private void SavePanel1Data()
		{
			try
			{
				// First target: ttsettingsState receives all 32 checkbox flags, from CallBTST
				// through DisableAllPopUp.
				ttsettingsState.CallBTST = chkCallBTST.IsChecked == true;
				ttsettingsState.CallDerivativeCall = chkCallDerivativeCall.IsChecked == true;
				ttsettingsState.CallIntraday = chkCallIntraday.IsChecked == true;
				ttsettingsState.CallMID = chkCallMID.IsChecked == true;
				ttsettingsState.CallMomentum = chkCallMomentum.IsChecked == true;
				ttsettingsState.CallPositional = chkCallPositional.IsChecked == true;
				ttsettingsState.CallAlphaDelivery = chkCallALPHADELIVERY.IsChecked == true;
				ttsettingsState.CallSmartTrade = chkCallSmartTrade.IsChecked == true;
				ttsettingsState.CallSmartTrade250 = chkCallSmartTrade250.IsChecked == true;
				ttsettingsState.CallSmartTrade500 = chkCallSmartTrade500.IsChecked == true;
				ttsettingsState.CallSmartTradeMega = chkCallSmartTradeMega.IsChecked == true;
				ttsettingsState.DerWatDerIdea = chkDerWatDerIdea.IsChecked == true;
				ttsettingsState.DerWatPairTrade = chkDerWatPairTrade.IsChecked == true;
				ttsettingsState.DerWatDerIdeaLinear = chkDerWatDerIdeaLinear.IsChecked == true;
				ttsettingsState.CommInterCommSpread = chkCommInterCommSpread.IsChecked == true;
				ttsettingsState.CommIntraday = chkCommIntraday.IsChecked == true;
				ttsettingsState.CommMomentum = chkCommMomentum.IsChecked == true;
				ttsettingsState.CommDTC = chkCommDTC.IsChecked == true;
				ttsettingsState.CommPositional = chkCommPositional.IsChecked == true;
				ttsettingsState.MWScrip = chkMWScrip.IsChecked == true;
				ttsettingsState.ReportScrip = chkReportScrip.IsChecked == true;
				ttsettingsState.CurrPositional = chkCurrPositional.IsChecked == true;
				ttsettingsState.CurrDirectional = chkCurrDirectional.IsChecked == true;
				ttsettingsState.CurrSpecialResearch = chkCurrSpecialResearch.IsChecked == true;
				ttsettingsState.CurrCrossCurrency = chkCurrCrossCurrency.IsChecked == true;
				ttsettingsState.CurrOptions = chkCurrOptions.IsChecked == true;
				ttsettingsState.CurrOptionsStrategy = chkCurrOptionsStrategy.IsChecked == true;
				ttsettingsState.CurrSmartChart = chkCurrSmartChart.IsChecked == true;
				ttsettingsState.CurrIntraday = chkCurrIntraday.IsChecked == true;
				ttsettingsState.CurrMomentum = chkCurrMomentum.IsChecked == true;
				ttsettingsState.CallPremiumTechnicalView = chkCallPremiumTechnicalView.IsChecked == true;
				// The research pop-up flag comes from chkDisableResearchAllPopUp, which is a
				// different checkbox from the chkDisableAllPopUp used by the ignite save.
				ttsettingsState.DisableAllPopUp = chkDisableResearchAllPopUp.IsChecked == true;

				// Second target: the ResearchSettings Reference gets the same 32 flags, each read
				// again from its checkbox.
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallBTST = chkCallBTST.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallDerivativeCall = chkCallDerivativeCall.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallIntraday = chkCallIntraday.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallMID = chkCallMID.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallMomentum = chkCallMomentum.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallPositional = chkCallPositional.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallAlphaDelivery = chkCallALPHADELIVERY.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTrade = chkCallSmartTrade.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTrade250 = chkCallSmartTrade250.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTrade500 = chkCallSmartTrade500.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTradeMega = chkCallSmartTradeMega.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DerWatDerIdea = chkDerWatDerIdea.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DerWatPairTrade = chkDerWatPairTrade.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DerWatDerIdeaLinear = chkDerWatDerIdeaLinear.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommInterCommSpread = chkCommInterCommSpread.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommIntraday = chkCommIntraday.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommMomentum = chkCommMomentum.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommDTC = chkCommDTC.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommPositional = chkCommPositional.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.MWScrip = chkMWScrip.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ReportScrip = chkReportScrip.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrPositional = chkCurrPositional.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrDirectional = chkCurrDirectional.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrSpecialResearch = chkCurrSpecialResearch.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrCrossCurrency = chkCurrCrossCurrency.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrOptions = chkCurrOptions.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrOptionsStrategy = chkCurrOptionsStrategy.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrSmartChart = chkCurrSmartChart.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrIntraday = chkCurrIntraday.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrMomentum = chkCurrMomentum.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallPremiumTechnicalView = chkCallPremiumTechnicalView.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DisableAllPopUp = chkDisableResearchAllPopUp.IsChecked == true;

				// Third target: UserSettings gets the flags in the same order, except
				// CallAlphaDelivery, which is written at the end of the try block.
				Global.UserSettings.GetInstances().CallBTST = chkCallBTST.IsChecked == true;
				Global.UserSettings.GetInstances().CallDerivativeCall = chkCallDerivativeCall.IsChecked == true;
				Global.UserSettings.GetInstances().CallIntraday = chkCallIntraday.IsChecked == true;
				Global.UserSettings.GetInstances().CallMID = chkCallMID.IsChecked == true;
				Global.UserSettings.GetInstances().CallMomentum = chkCallMomentum.IsChecked == true;
				Global.UserSettings.GetInstances().CallPositional = chkCallPositional.IsChecked == true;
				Global.UserSettings.GetInstances().CallSmartTrade = chkCallSmartTrade.IsChecked == true;
				Global.UserSettings.GetInstances().CallSmartTrade250 = chkCallSmartTrade250.IsChecked == true;
				Global.UserSettings.GetInstances().CallSmartTrade500 = chkCallSmartTrade500.IsChecked == true;
				Global.UserSettings.GetInstances().CallSmartTradeMega = chkCallSmartTradeMega.IsChecked == true;
				Global.UserSettings.GetInstances().DerWatDerIdea = chkDerWatDerIdea.IsChecked == true;
				Global.UserSettings.GetInstances().DerWatPairTrade = chkDerWatPairTrade.IsChecked == true;
				Global.UserSettings.GetInstances().DerWatDerIdeaLinear = chkDerWatDerIdeaLinear.IsChecked == true;
				Global.UserSettings.GetInstances().CommInterCommSpread = chkCommInterCommSpread.IsChecked == true;
				Global.UserSettings.GetInstances().CommIntraday = chkCommIntraday.IsChecked == true;
				Global.UserSettings.GetInstances().CommMomentum = chkCommMomentum.IsChecked == true;
				Global.UserSettings.GetInstances().CommDTC = chkCommDTC.IsChecked == true;
				Global.UserSettings.GetInstances().CommPositional = chkCommPositional.IsChecked == true;
				Global.UserSettings.GetInstances().MWScrip = chkMWScrip.IsChecked == true;
				Global.UserSettings.GetInstances().ReportScrip = chkReportScrip.IsChecked == true;
				Global.UserSettings.GetInstances().CurrPositional = chkCurrPositional.IsChecked == true;
				Global.UserSettings.GetInstances().CurrDirectional = chkCurrDirectional.IsChecked == true;
				Global.UserSettings.GetInstances().CurrSpecialResearch = chkCurrSpecialResearch.IsChecked == true;
				Global.UserSettings.GetInstances().CurrCrossCurrency = chkCurrCrossCurrency.IsChecked == true;
				Global.UserSettings.GetInstances().CurrOptions = chkCurrOptions.IsChecked == true;
				Global.UserSettings.GetInstances().CurrOptionsStrategy = chkCurrOptionsStrategy.IsChecked == true;
				Global.UserSettings.GetInstances().CurrSmartChart = chkCurrSmartChart.IsChecked == true;
				Global.UserSettings.GetInstances().CurrIntraday = chkCurrIntraday.IsChecked == true;
				Global.UserSettings.GetInstances().CurrMomentum = chkCurrMomentum.IsChecked == true;
				Global.UserSettings.GetInstances().CallPremiumTechnicalView = chkCallPremiumTechnicalView.IsChecked == true;
				Global.UserSettings.GetInstances().DisableAllPopUp = chkDisableResearchAllPopUp.IsChecked == true;

				// The alert-behaviour flags (show alert, enable research, beep) use the same
				// three-target pattern after the category flags.
				ttsettingsState.ShowResearchAlert = chkIsShowResearchAlert.IsChecked == true;
				ttsettingsState.EnableResearch = chkIsEnableResearch.IsChecked == true;
				ttsettingsState.BeepOnResAlert = chkIsBeepOnResAlert.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ShowResearchAlert = chkIsShowResearchAlert.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.EnableResearch = chkIsEnableResearch.IsChecked == true;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.BeepOnResAlert = chkIsBeepOnResAlert.IsChecked == true;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().ShowResearchAlert = chkIsShowResearchAlert.IsChecked == true;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().EnableResearch = chkIsEnableResearch.IsChecked == true;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().BeepOnResAlert = chkIsBeepOnResAlert.IsChecked == true;
				// Research alert opacity and duration mirror the ignite alert pair. Duration goes
				// through the same Convert.ToInt32 rounding for each target.
				ttsettingsState.ResAlertOpacity = sliderResAlertOpacity.Value;
				// Here ttsettingsState gets opacity before duration, while the other two targets
				// get duration first. Since the assignments are independent, the order only
				// affects which fields are already set if a conversion throws.
				ttsettingsState.ResAlertDuration = Convert.ToInt32(this.ResAlertDtn.Value);
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ResAlertDuration = Convert.ToInt32(this.ResAlertDtn.Value);
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ResAlertOpacity = sliderResAlertOpacity.Value;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().ResAlertDuration = Convert.ToInt32(this.ResAlertDtn.Value);
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().ResAlertOpacity = sliderResAlertOpacity.Value;

				// UserSettings.CallAlphaDelivery is assigned last. If anything earlier in the try
				// throws, UserSettings keeps its old CallAlphaDelivery even though ttsettingsState
				// and the Reference may already hold the new one.
				Global.UserSettings.GetInstances().CallAlphaDelivery = chkCallALPHADELIVERY.IsChecked == true;
			}
			catch (Exception ex)
			{
				// This catch logs through exFormater.Formate rather than the
				// GetTrace-plus-stack-trace format used in SaveIgniteAlertData. It also swallows
				// the exception, so btnResSave_Click continues as if the save succeeded.
				TraceLog.Write(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, exFormater.Formate(ex));
			}
		}


		/// <summary>
		/// Handles the admin save button. Set_in_settings, the info log and the event raise all sit
		/// inside one try. Unlike btnResSave_Click, an exception from Set_in_settings therefore
		/// skips both the log entry and OnSettingsApplied. An exception thrown by a subscriber is
		/// logged here instead of propagating.
		/// </summary>
		void btnAdminSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Set_in_settings();

				GeneralEvents.Reference.Info(this, " btnAdminSave_Click() - - User Setting Changes");
				if (OnSettingsApplied != null)
				{
					// The AdminSetting value tells subscribers which settings group was applied.
					OnSettingsApplied(this, Constants.SettingsFile.AdminSetting);
				}
			}
			catch (Exception ex)
			{
				// Uses the same Formate logging as SavePanel1Data. The button click completes
				// without error either way.
				TraceLog.Write(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, exFormater.Formate(ex));
			}
		}
	}
}
