/*
 * Shows research alerts in one ResearchAlertTool window, driven by queued requests. The
 * constructor creates the window and hooks its settings event to OnOpenUserSettings. It then
 * starts a background STA worker that takes each object[] request from queue and runs ShowScreen
 * on WPFParent's dispatcher, which acts on the name in element 0.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
	internal class ResearchAlertPopUp
	{
		public CQueue<object> queue = new CQueue<object>("RESERCH2 POP-UP SCREENS");

		private Thread popUpThread;

		public delegate void OnOpenUserSettingsHandler();

		private ResearchAlertTool resAlert;

		public event OnOpenUserSettingsHandler OnOpenUserSettings;

		public ResearchAlertPopUp()
		{
			try
			{
				Dispatcher.CurrentDispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
				// The window exists before the worker starts. If creation fails, the error is
				// logged and resAlert stays null.
				NewResPopUpWin();
				popUpThread = new Thread(new ThreadStart(ProcessQueue));
				popUpThread.SetApartmentState(ApartmentState.STA);
				popUpThread.IsBackground = true;
				popUpThread.Name = "Research 2 PopUp";
				popUpThread.Start();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Initialize Research2 PopUp" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		internal void NewResPopUpWin()
		{
			try
			{
				if (resAlert == null)
				{
					resAlert = new ResearchAlertTool();
					resAlert.OnEditPopUpSettings += new ResearchAlertTool.OnEditPopUpSettingsHandler(RaiseOpenUserSettings);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research2 NewResPopUpWin" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		private void RaiseOpenUserSettings()
		{
			if (OnOpenUserSettings != null)
			{
				OnOpenUserSettings();
			}
		}

		private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
		}

		private void ShowPopUp(object preData)
		{
			try
			{
				// Invoke waits for ShowScreen to finish on the UI dispatcher, so requests are
				// processed one at a time and in queue order.
				object result = Global.Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate { ShowScreen(preData); }));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research2 ShowPopUp" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		private void ShowScreen(object preData)
		{
			object[] array = (object[])preData;
			string strScreen = Convert.ToString(array[0]);
			if (strScreen != null)
			{
				switch (strScreen)
				{
					// Expects a ResearchPopUpItem, a boxed bool and a string in elements 1 to 3.
					// The (bool) cast throws InvalidCastException for another type in element 2,
					// and NullReferenceException for null.
					case "ResearchPopUp":
						resAlert.DisplayText(array[1] as ResearchPopUpItem, (bool)array[2], array[3] as string);
						break;
					case "UpdateResearchPopUp":
						resAlert.AddResCall(array[1] as ResearchPopUpItem);
						break;
					case "ShowResearchPopUp":
						// Show and close are skipped when no window exists.
						if (resAlert != null)
						{
							resAlert.ShowWindow();
						}
						break;
					case "ClosePopUp":
						if (resAlert != null)
						{
							resAlert.CloseWindow();
						}
						break;
				}
			}
		}

		public void ProcessQueue()
		{
			while (true)
			{
				try
				{
					object data = queue.Dequeue();
					ShowPopUp(data);
				}
				catch (ThreadAbortException)
				{
					// On .NET Framework the runtime rethrows ThreadAbortException after this
					// block, ending the loop. Other exceptions are logged and the loop continues.
					GeneralEvents.Reference.Log(GeneralConstants.LOG_MEDIUM, null, "RESERCH2 POP-UP SCREENS Stop");
				}
				catch (Exception ex)
				{
					GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research2 PopUp Thread Failed" + "-" + ex.Message + "-" + ex.StackTrace);
				}
			}
		}
	}
}
