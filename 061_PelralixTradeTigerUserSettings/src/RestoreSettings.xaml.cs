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
		/// Copies the alert pop-up controls into three stores: ttsettingsState,
		/// Common.IgniteSettings and the UserSettings instance. Each value is written to all three,
		/// so a new alert setting must be added to each store or they will disagree.
		/// </summary>
		private void SaveIgniteAlertData()
		{
			// The writes run in order inside one try block. If one throws, the stores written
			// before it keep the new values and the later ones keep the old, and nothing reaches
			// the caller except the trace entry.
			try
			{
				// The duration is converted separately for each store, so all three receive the
				// same integer as long as the control's value does not change during the save.
				Pelralix.TradeTiger.Global.IgniteSettings.Reference.IgAlertDuration = Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInt32(Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInteger(this.IgAlertDtn.Value, 0));
				// The opacity is the slider's double value, stored without rounding or clamping.
				// Its range is whatever the slider allows.
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.IgAlertOpacity = sliderIgAlertOpacity.Value;
				ttsettingsState.IgAlertDuration = Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInt32(Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInteger(this.IgAlertDtn.Value, 0));
				ttsettingsState.IgAlertOpacity = sliderIgAlertOpacity.Value;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().IgAlertDuration = Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInt32(Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInteger(this.IgAlertDtn.Value, 0));
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().IgAlertOpacity = sliderIgAlertOpacity.Value;

				// IsChecked is a nullable bool, so an indeterminate checkbox is stored as null
				// rather than false.
				ttsettingsState.IsBeepOnIgAlert = this.chkIsBeepOnIgAlert.IsChecked;
				ttsettingsState.isDisabledAllPopUp = this.chkDisableAllPopUp.IsChecked;
				ttsettingsState.isDisabledXltPopUp = this.chkDisableXltPopUp.IsChecked;
				ttsettingsState.isDisabledTradeHunterPopUp = this.chkDisableTradeHunterPopUp.IsChecked;
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.IsBeepOnIgAlert = this.chkIsBeepOnIgAlert.IsChecked;
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.isDisabledAllPopUp = this.chkDisableAllPopUp.IsChecked;
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.isDisabledXltPopUp = this.chkDisableXltPopUp.IsChecked;
				global::Pelralix.TradeTiger.Global.IgniteSettings.Reference.isDisabledTradeHunterPopUp = this.chkDisableTradeHunterPopUp.IsChecked;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().IsBeepOnIgAlert = this.chkIsBeepOnIgAlert.IsChecked;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().isDisabledAllPopUp = this.chkDisableAllPopUp.IsChecked;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().isDisabledXltPopUp = this.chkDisableXltPopUp.IsChecked;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().isDisabledTradeHunterPopUp = this.chkDisableTradeHunterPopUp.IsChecked;

			}
			catch (Exception ex)
			{
				// Only the trace log sees this failure. The message text names the button handler
				// rather than this method.
				TraceLog.Write(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "btnIgnAlertSave_Click() - Error : " + exFormater.GetTrace(ex) + " " + ex.StackTrace);
			}
		}


		/// <summary>
		/// Saves the research panel and then notifies listeners with the research settings key.
		/// </summary>
		private void btnResSave_Click(object sender, RoutedEventArgs e)
		{
			// SavePanel1Data catches its own exceptions, so listeners are notified even when the
			// save stopped partway.
			SavePanel1Data();

			Log.Notify("btnResSave_Click() - - User Setting Changes");
			// The null check skips the call when no listener is attached.
			if (OnSettingsApplied != null)
			{
				Invoke.WithOutException(OnSettingsApplied, this, Constants.SettingsFile.ResearchSetting);
			}
		}
		/// <summary>
		/// Copies every research category checkbox, the research alert flags, and the research
		/// alert duration and opacity into ttsettingsState, Common.ResearchSettings and the
		/// UserSettings instance. As with the alert settings, a new category must be written to all
		/// three blocks.
		/// </summary>
		private void SavePanel1Data()
		{
			try
			{
				// The ttsettingsState block is written first. If a later write throws, this store
				// already holds the new choices while the other two may not.
				ttsettingsState.CallBTST = chkCallBTST.IsChecked;
				ttsettingsState.CallDerivativeCall = chkCallDerivativeCall.IsChecked;
				ttsettingsState.CallIntraday = chkCallIntraday.IsChecked;
				ttsettingsState.CallMID = chkCallMID.IsChecked;
				ttsettingsState.CallMomentum = chkCallMomentum.IsChecked;
				ttsettingsState.CallPositional = chkCallPositional.IsChecked;
				ttsettingsState.CallAlphaDelivery = chkCallALPHADELIVERY.IsChecked;
				ttsettingsState.CallSmartTrade = chkCallSmartTrade.IsChecked;
				ttsettingsState.CallSmartTrade250 = chkCallSmartTrade250.IsChecked;
				ttsettingsState.CallSmartTrade500 = chkCallSmartTrade500.IsChecked;
				ttsettingsState.CallSmartTradeMega = chkCallSmartTradeMega.IsChecked;
				ttsettingsState.DerWatDerIdea = chkDerWatDerIdea.IsChecked;
				ttsettingsState.DerWatPairTrade = chkDerWatPairTrade.IsChecked;
				ttsettingsState.DerWatDerIdeaLinear = chkDerWatDerIdeaLinear.IsChecked;
				ttsettingsState.CommInterCommSpread = chkCommInterCommSpread.IsChecked;
				ttsettingsState.CommIntraday = chkCommIntraday.IsChecked;
				ttsettingsState.CommMomentum = chkCommMomentum.IsChecked;
				ttsettingsState.CommDTC = chkCommDTC.IsChecked;
				ttsettingsState.CommPositional = chkCommPositional.IsChecked;
				ttsettingsState.MWScrip = chkMWScrip.IsChecked;
				ttsettingsState.ReportScrip = chkReportScrip.IsChecked;
				ttsettingsState.CurrPositional = chkCurrPositional.IsChecked;
				ttsettingsState.CurrDirectional = chkCurrDirectional.IsChecked;
				ttsettingsState.CurrSpecialResearch = chkCurrSpecialResearch.IsChecked;
				ttsettingsState.CurrCrossCurrency = chkCurrCrossCurrency.IsChecked;
				ttsettingsState.CurrOptions = chkCurrOptions.IsChecked;
				ttsettingsState.CurrOptionsStrategy = chkCurrOptionsStrategy.IsChecked;
				ttsettingsState.CurrSmartChart = chkCurrSmartChart.IsChecked;
				ttsettingsState.CurrIntraday = chkCurrIntraday.IsChecked;
				ttsettingsState.CurrMomentum = chkCurrMomentum.IsChecked;
				ttsettingsState.CallPremiumTechnicalView = chkCallPremiumTechnicalView.IsChecked;
				// The research "disable all pop-ups" flag comes from its own checkbox and is
				// separate from the alert panel's chkDisableAllPopUp.
				ttsettingsState.DisableAllPopUp = chkDisableResearchAllPopUp.IsChecked;

				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallBTST = chkCallBTST.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallDerivativeCall = chkCallDerivativeCall.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallIntraday = chkCallIntraday.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallMID = chkCallMID.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallMomentum = chkCallMomentum.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallPositional = chkCallPositional.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallAlphaDelivery = chkCallALPHADELIVERY.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTrade = chkCallSmartTrade.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTrade250 = chkCallSmartTrade250.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTrade500 = chkCallSmartTrade500.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallSmartTradeMega = chkCallSmartTradeMega.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DerWatDerIdea = chkDerWatDerIdea.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DerWatPairTrade = chkDerWatPairTrade.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DerWatDerIdeaLinear = chkDerWatDerIdeaLinear.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommInterCommSpread = chkCommInterCommSpread.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommIntraday = chkCommIntraday.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommMomentum = chkCommMomentum.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommDTC = chkCommDTC.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CommPositional = chkCommPositional.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.MWScrip = chkMWScrip.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ReportScrip = chkReportScrip.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrPositional = chkCurrPositional.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrDirectional = chkCurrDirectional.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrSpecialResearch = chkCurrSpecialResearch.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrCrossCurrency = chkCurrCrossCurrency.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrOptions = chkCurrOptions.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrOptionsStrategy = chkCurrOptionsStrategy.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrSmartChart = chkCurrSmartChart.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrIntraday = chkCurrIntraday.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CurrMomentum = chkCurrMomentum.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.CallPremiumTechnicalView = chkCallPremiumTechnicalView.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.DisableAllPopUp = chkDisableResearchAllPopUp.IsChecked;

				// CallAlphaDelivery is not in this block. It is written to the UserSettings
				// instance at the very end of the try block, so any exception earlier in the
				// method leaves that store's value unchanged.
				Global.UserSettings.GetInstances().CallBTST = chkCallBTST.IsChecked;
				Global.UserSettings.GetInstances().CallDerivativeCall = chkCallDerivativeCall.IsChecked;
				Global.UserSettings.GetInstances().CallIntraday = chkCallIntraday.IsChecked;
				Global.UserSettings.GetInstances().CallMID = chkCallMID.IsChecked;
				Global.UserSettings.GetInstances().CallMomentum = chkCallMomentum.IsChecked;
				Global.UserSettings.GetInstances().CallPositional = chkCallPositional.IsChecked;
				Global.UserSettings.GetInstances().CallSmartTrade = chkCallSmartTrade.IsChecked;
				Global.UserSettings.GetInstances().CallSmartTrade250 = chkCallSmartTrade250.IsChecked;
				Global.UserSettings.GetInstances().CallSmartTrade500 = chkCallSmartTrade500.IsChecked;
				Global.UserSettings.GetInstances().CallSmartTradeMega = chkCallSmartTradeMega.IsChecked;
				Global.UserSettings.GetInstances().DerWatDerIdea = chkDerWatDerIdea.IsChecked;
				Global.UserSettings.GetInstances().DerWatPairTrade = chkDerWatPairTrade.IsChecked;
				Global.UserSettings.GetInstances().DerWatDerIdeaLinear = chkDerWatDerIdeaLinear.IsChecked;
				Global.UserSettings.GetInstances().CommInterCommSpread = chkCommInterCommSpread.IsChecked;
				Global.UserSettings.GetInstances().CommIntraday = chkCommIntraday.IsChecked;
				Global.UserSettings.GetInstances().CommMomentum = chkCommMomentum.IsChecked;
				Global.UserSettings.GetInstances().CommDTC = chkCommDTC.IsChecked;
				Global.UserSettings.GetInstances().CommPositional = chkCommPositional.IsChecked;
				Global.UserSettings.GetInstances().MWScrip = chkMWScrip.IsChecked;
				Global.UserSettings.GetInstances().ReportScrip = chkReportScrip.IsChecked;
				Global.UserSettings.GetInstances().CurrPositional = chkCurrPositional.IsChecked;
				Global.UserSettings.GetInstances().CurrDirectional = chkCurrDirectional.IsChecked;
				Global.UserSettings.GetInstances().CurrSpecialResearch = chkCurrSpecialResearch.IsChecked;
				Global.UserSettings.GetInstances().CurrCrossCurrency = chkCurrCrossCurrency.IsChecked;
				Global.UserSettings.GetInstances().CurrOptions = chkCurrOptions.IsChecked;
				Global.UserSettings.GetInstances().CurrOptionsStrategy = chkCurrOptionsStrategy.IsChecked;
				Global.UserSettings.GetInstances().CurrSmartChart = chkCurrSmartChart.IsChecked;
				Global.UserSettings.GetInstances().CurrIntraday = chkCurrIntraday.IsChecked;
				Global.UserSettings.GetInstances().CurrMomentum = chkCurrMomentum.IsChecked;
				Global.UserSettings.GetInstances().CallPremiumTechnicalView = chkCallPremiumTechnicalView.IsChecked;
				Global.UserSettings.GetInstances().DisableAllPopUp = chkDisableResearchAllPopUp.IsChecked;

				// The show, enable and beep flags follow the same pattern: ttsettingsState first,
				// then Common.ResearchSettings, then the UserSettings instance.
				ttsettingsState.ShowResearchAlert = chkIsShowResearchAlert.IsChecked;
				ttsettingsState.EnableResearch = chkIsEnableResearch.IsChecked;
				ttsettingsState.BeepOnResAlert = chkIsBeepOnResAlert.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ShowResearchAlert = chkIsShowResearchAlert.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.EnableResearch = chkIsEnableResearch.IsChecked;
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.BeepOnResAlert = chkIsBeepOnResAlert.IsChecked;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().ShowResearchAlert = chkIsShowResearchAlert.IsChecked;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().EnableResearch = chkIsEnableResearch.IsChecked;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().BeepOnResAlert = chkIsBeepOnResAlert.IsChecked;
				ttsettingsState.ResAlertOpacity = sliderResAlertOpacity.Value;
				// This uses the same conversion as the alert duration and is repeated for each
				// store, so all three get the same integer.
				ttsettingsState.ResAlertDuration = Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInt32(Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInteger(this.ResAlertDtn.Value, 0));
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ResAlertDuration = Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInt32(Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInteger(this.ResAlertDtn.Value, 0));
				global::Pelralix.TradeTiger.Global.ResearchSettings.Reference.ResAlertOpacity = sliderResAlertOpacity.Value;
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().ResAlertDuration = Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInt32(Pelralix.TradeTiger.Global.Maths.TTSafeConvert.ToInteger(this.ResAlertDtn.Value, 0));
				global::Pelralix.TradeTiger.Global.UserSettings.GetInstances().ResAlertOpacity = sliderResAlertOpacity.Value;

				// This is the only place CallAlphaDelivery reaches the UserSettings instance. Keep
				// it inside the try block so a failure is logged the same way as the other writes.
				Global.UserSettings.GetInstances().CallAlphaDelivery = chkCallALPHADELIVERY.IsChecked;
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed, so the caller cannot tell whether the
				// save succeeded.
				TraceLog.Write(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, exFormater.Formate(ex));
			}
		}


		/// <summary>
		/// Saves the admin panel and notifies listeners with the admin settings key. Unlike the
		/// research handler, the notification is inside the try block, so an exception from
		/// SavePanel2Data skips it.
		/// </summary>
		void btnAdminSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				SavePanel2Data();

				Log.Notify(" btnAdminSave_Click() - - User Setting Changes");
				if (OnSettingsApplied != null)
				{
					// Listeners receive this control as the sender and
					// Constants.SettingsFile.AdminSetting as the key that tells them which group
					// changed.
					Invoke.WithOutException(OnSettingsApplied, this, Constants.SettingsFile.AdminSetting);
				}
			}
			catch (Exception ex)
			{
				TraceLog.Write(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, exFormater.Formate(ex));
			}
		}
	}
}
