using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.OrderReport;
using static Pelralix.TradeTiger.Global.Constants;
using TradeMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
		/// <summary>
		/// Runs the modal unlock flow and returns at once if a lock-unlock is already in progress.
		/// The unlock window is created once and reused.
		/// </summary>
		public void UnlockProcess(string Message)
		{
			try
			{
				if (!LockUnlockStarted.Instance.IsLockUnlock(this))
				{
					return;
				}
				// Installs the two-factor handler only when none is set, so an existing one is not
				// replaced.
				if (LoginRepository.OnTwoFactorRequest == null)
				{
					LoginRepository.OnTwoFactorRequest = MainWindow.Reference.LoginControl_OnLoginTradeRequest;
				}
				if (Unlock == null)
				{
					Xmlreader(Message);
				}
				// If Xmlreader failed, Unlock is still null and this throws into the catch.
				Unlock.UpdateMessage(Message);
				DisplayRptOnLockUnlock();
				// Focus restore is switched to Auto only while the modal dialog is open and set
				// back to None after it closes.
				Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
				if (CurrentProfile.Instance.UserType == UserType.Drv)
				{
					if (!WindowFactoryUi.Instance.BrowserScreenfirstload)
					{
						MainWindow.Reference.LockUnlockWindow.ShowBrwoserScreenPopup();
						MainWindow.Reference.LockUnlockWindow.LockShowScreen(Message);
					}
				}
				// Blocks until the dialog closes; the result comes from IsUnlockSucces, which
				// ValidateLockUnlock sets.
				bool? dialogResult = Unlock.ShowDialog();
				Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
				if (MainWindow.Reference.IsUnlockSucces)
				{
					LockUnlockStarted.Instance.AfterUnlocked(MainWindow.Reference, MainWindow.Reference.ToolMFBrowserWindow);
					LockUnlockStarted.Instance.AfterUnlocked(MainWindow.Reference, MainWindow.Reference.ToolFundTransferWindow);
					LockUnlockStarted.Instance.AfterUnlocked(MainWindow.Reference, MainWindow.Reference.toolBrowWin);
					LockUnlockStarted.Instance.AfterUnlockCommon(MainWindow.Reference);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog("TradeInfoEvents.cs-Unlock" + ex?.StackTrace);
			}
		}

		private void Xmlreader(string Message)
		{
			try
			{
				UnlockCreator.Instance.showWindowUnlock(MainWindow.Reference, UnlockInitialize.Instance.Initialize(true));
				MainWindow.Reference.LockUnlockWindow.Height = 380.0;
				MainWindow.Reference.LockUnlockWindow.Width = 325.0;
				// The window height and width must be set before the dynamic window is built from
				// it.
				Unlock = StartProcess.Instance.CreateDynamicWindow(Message, MainWindow.Reference.LockUnlockWindow);
				Unlock.OnUnlockClick += Unlock_OnUnlockClick;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog("WindowHelper.cs-Xmlreader()" + ex?.StackTrace);
			}
		}
    }
}
