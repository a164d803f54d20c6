/*
 * Shows live-test alerts in one TestAlertTool window. The constructor creates the window, then
 * starts a background STA worker. The worker takes each object[] request from queue and runs
 * ShowScreen synchronously on WPFParent's dispatcher, one request at a time.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
	internal class TestAlertPopUp
	{
		public CQueue<object> queue = new CQueue<object>("RESERCH4 POP-UP SCREENS");

		private Thread popUpThread;

		private TestAlertTool testAlert;

		public TestAlertPopUp()
		{
			try
			{
				Dispatcher.CurrentDispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
				NewLiveTestPopUpWin();
				popUpThread = new Thread(new ThreadStart(ProcessQueue));
				popUpThread.SetApartmentState(ApartmentState.STA);
				popUpThread.IsBackground = true;
				popUpThread.Name = "Research 4 PopUp";
				popUpThread.Start();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Initialize Research4 PopUp" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
		}

		private void NewLiveTestPopUpWin()
		{
			if (testAlert == null)
			{
				testAlert = new TestAlertTool();
			}
		}

		private void ShowPopUp(object preData)
		{
			try
			{
				object result = Global.Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate { ShowScreen(preData); }));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research4 ShowPopUp" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		private void ShowScreen(object preData)
		{
			object[] array = (object[])preData;
			string strScreen = Convert.ToString(array[0]);
			// ClosePopUp closes the window, and every other name, known or not, is treated as a
			// display request. For example, { "LiveTest", 3, 0.5 } calls DisplayText(3, 0.5).
			if (strScreen == "ClosePopUp")
			{
				testAlert.CloseWindow();
				return;
			}
			// Elements 1 and 2 must be a boxed int and a boxed double; any other type makes the
			// unboxing casts throw.
			testAlert.DisplayText((int)array[1], (double)array[2]);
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
					// block, so the loop stops. Other exceptions are logged and the loop
					// continues.
					GeneralEvents.Reference.Log(GeneralConstants.LOG_MEDIUM, null, "RESERCH4 POP-UP SCREENS Stop");
				}
				catch (Exception ex)
				{
					GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research4 PopUp Thread Failed" + "-" + ex.Message + "-" + ex.StackTrace);
				}
			}
		}
	}
}
