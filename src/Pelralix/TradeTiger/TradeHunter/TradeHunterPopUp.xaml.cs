/*
 * Shows a taskbar-style alert for one trade call and lets the user step through the rest of the
 * call collection with Prev and Next. OnInitiatePopup applies the alert settings and finds the
 * call whose CallNo equals the given id. It stores the collection and that call in a
 * TradeHunterPopupDistributer and binds it as DataContext. The Prev and Next buttons move
 * CurrentItem by index and keep their enabled states in step with the ends of the list.
 */
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFTaskBar_Library;

namespace Pelralix.TradeTiger.TradeHunter
{
	public partial class TradeHunterPopUp : WPFTaskBarNotifier
	{
		/// <summary>
		/// Holds the collection and current call for binding and opens user settings; one instance
		/// is created per window.
		/// </summary>
		private TradeHunterPopupDistributer _THPopUp;

        public TradeHunterPopUp()
        {
            this.InitializeComponent();
            this._THPopUp = new TradeHunterPopupDistributer();
        }

		public void OnInitiatePopup(ObservableCollection<THCallDetails> obj, long callId)
		{
            TradeHunterPopUp.CallIdMatcher matcher = new TradeHunterPopUp.CallIdMatcher();
            matcher.CallId = callId;
			try
			{
                this.Show();
                bool isActivated = this.Activate();
				this.SetPopUpBounds();
				this.ShowPopUp();
                THCallDetails tHCallDetail = obj.FirstOrDefault<THCallDetails>(new Func<THCallDetails, bool>(matcher.IsMatch));
                this._THPopUp.TradeHunterPopup = obj;
                this._THPopUp.CurrentItem = tHCallDetail;
                // If no call matches, CurrentItem is null and IndexOf gives -1. That leaves Prev
                // enabled, and Next enabled unless the list is empty. Example: with three calls
                // and a match at index 2, Prev is enabled and Next is disabled.
                int num = this._THPopUp.TradeHunterPopup.IndexOf(this._THPopUp.CurrentItem);
				this.btnPrev.IsEnabled = num != 0;
				this.btnNext.IsEnabled = num != this._THPopUp.TradeHunterPopup.Count<THCallDetails>() - 1;
				// Console.Beep plays 500 Hz for 500 ms.
				if (IgniteSettings.Reference.IsBeepOnIgAlert)
				{
					Console.Beep(500, 500);
				}
                this.DataContext = this._THPopUp;
			}
			catch (Exception exception)
			{
                GeneralEvents.Reference.OnLogMessage("OnInitiatePopup", exception);
			}
		}

		private void btnPrev_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				int num = this._THPopUp.TradeHunterPopup.IndexOf(this._THPopUp.CurrentItem);
				num--;
				if (num >= 0)
				{
					this._THPopUp.CurrentItem = this._THPopUp.TradeHunterPopup.ElementAt<THCallDetails>(num);
					this.btnPrev.IsEnabled = true;
					this.btnNext.IsEnabled = true;
					if (num == 0)
					{
						this.btnPrev.IsEnabled = false;
					}
				}
			}
			catch (Exception exception)
			{
                GeneralEvents.Reference.OnLogMessage("btnPrev_Click", exception);
			}
		}

		private void btnNext_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				int num = this._THPopUp.TradeHunterPopup.IndexOf(this._THPopUp.CurrentItem);
				// When CurrentItem is not in the list, IndexOf gives -1, so Next moves to the
				// first call. Prev in the same case computes -2 and does nothing.
				num++;
				if (num < this._THPopUp.TradeHunterPopup.Count<THCallDetails>())
				{
					this._THPopUp.CurrentItem = this._THPopUp.TradeHunterPopup.ElementAt<THCallDetails>(num);
					this.btnPrev.IsEnabled = true;
					this.btnNext.IsEnabled = true;
					if (num == this._THPopUp.TradeHunterPopup.Count<THCallDetails>() - 1)
					{
						this.btnNext.IsEnabled = false;
					}
				}
			}
			catch (Exception exception)
			{
                GeneralEvents.Reference.OnLogMessage("btnNext_Click", exception);
			}
		}

		private void btnClose_MouseDown(object sender, MouseButtonEventArgs e)
		{
			this.HidePopUp();
		}

		private void btnChart_MouseDown(object sender, MouseButtonEventArgs e)
		{
		}

		private void btnSettings_MouseDown(object sender, MouseButtonEventArgs e)
		{
			this._THPopUp.OpenUserSettings();
		}

		private void SetPopUpBounds()
		{
			try
			{
				int isAlertDuration = IgniteSettings.Reference.IgAlertDuration;
				double igAlertOpacity = IgniteSettings.Reference.IgAlertOpacity;
				// The settings are clamped to a floor. An opacity of 0.3 becomes 0.5, and a
				// duration of 3 becomes 5, giving HideAfter 5000. Larger values pass through
				// unchanged.
				if (igAlertOpacity < 0.5)
				{
					igAlertOpacity = 0.5;
				}
				if (isAlertDuration < 5)
				{
					isAlertDuration = 5;
				}
				base.AnimationDuration = 2000;
				base.TimeBeforeFade = 2000;
				base.HideAfter = isAlertDuration * 1000;
				base.Opacity = igAlertOpacity;
				base.AnimateFromLeft = true;
			}
			catch (Exception exception)
			{
                GeneralEvents.Reference.OnLogMessage(MethodBase.GetCurrentMethod().Name, exception);
			}
		}

        private sealed class CallIdMatcher
        {
            public long CallId;

            public CallIdMatcher()
            {
            }

            /// <summary>
            /// Predicate for FirstOrDefault in OnInitiatePopup; it compares CallNo only.
            /// </summary>
            internal bool IsMatch(THCallDetails d)
            {
                return d.CallNo == this.CallId;
            }
        }
    }
}
