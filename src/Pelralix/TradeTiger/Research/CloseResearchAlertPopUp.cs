/*
 * Feeds queued close-research requests into one CloseResearchAlertTool window and passes its order
 * events on to subscribers. The constructor creates the window first, then starts a background STA
 * worker that takes each object[] request from queue. The worker runs the request on WPFParent's
 * dispatcher, where ShowScreen acts on the screen name in element 0. Single and bulk order events
 * from the window reach OnOrder and OnBulkOrder through RaiseOrder and RaiseBulkOrder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
	internal class CloseResearchAlertPopUp
	{
		public CQueue<object> queue = new CQueue<object>("RESERCH3 POP-UP SCREENS");

		private Thread popUpThread;

		private CloseResearchAlertTool closeResAlert;

		public delegate void OnOrderHandler(OrderInfo orderInfo, MarketWatchAction mktAction);

		public delegate void OnBulkOrderHandler(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff);

		public event OnOrderHandler OnOrder;

		public event OnBulkOrderHandler OnBulkOrder;

		public CloseResearchAlertPopUp()
		{
			try
			{
				Dispatcher.CurrentDispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
				// The window is built before the worker starts, so queued requests find it. If
				// creation throws, the error is logged and closeResAlert stays null.
				NewCloseResPopUpWin();
				popUpThread = new Thread(new ThreadStart(ProcessQueue));
				popUpThread.SetApartmentState(ApartmentState.STA);
				popUpThread.IsBackground = true;
				popUpThread.Name = "Research 3 PopUp";
				popUpThread.Start();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Initialize Research3 PopUp" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		internal void NewCloseResPopUpWin()
		{
			try
			{
				// Only the first call creates the window and wires its events, so repeated calls
				// never attach the handlers twice.
				if (closeResAlert == null)
				{
					closeResAlert = new CloseResearchAlertTool();
					closeResAlert.OnOrder += new CloseResearchAlertTool.OnOrderHandler(RaiseOrder);
					closeResAlert.OnBulkOrder += new CloseResearchAlertTool.OnBulkOrderHandler(RaiseBulkOrder);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research3 NewCloseResPopUpWin" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Leaves e.Handled at false, so an exception reported here is still treated as unhandled.
		/// </summary>
		private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
		}

		private void ShowPopUp(object preData)
		{
			try
			{
				object[] array = (object[])preData;
				string strScreen = Convert.ToString(array[0]);
				// Invoke holds this worker until ShowScreen finishes on the UI dispatcher, so
				// requests are applied one at a time and in queue order.
				object result = Global.Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate { ShowScreen(strScreen, array); }));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research3 ShowPopUp" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}

		private void ShowScreen(string strScreen, object[] array)
		{
			if (strScreen != null)
			{
				// Names other than the three cases below match nothing and are ignored.
				switch (strScreen)
				{
					case "CloseResearchPopUp":
						// Element 1 must be a List<ResSqOffData>. Any other value becomes null
						// through as, and the ObservableCollection constructor then throws
						// ArgumentNullException.
						ObservableCollection<ResSqOffData> sqOffData = new ObservableCollection<ResSqOffData>(array[1] as List<ResSqOffData>);
						closeResAlert.DisplayText(sqOffData);
						break;
					case "UpdateCloseResearchPopUp":
						closeResAlert.AddResSqOffCall(new ObservableCollection<ResSqOffData>(array[1] as List<ResSqOffData>));
						break;
					case "ClosePopUp":
						closeResAlert.CloseWindow();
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
					// block, so the loop ends after logging.
					GeneralEvents.Reference.Log(GeneralConstants.LOG_MEDIUM, null, "RESERCH3 POP-UP SCREENS Stop");
				}
				catch (Exception ex)
				{
					// Any other failure is logged and the loop takes the next request.
					GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research3 PopUp Thread Failed" + "-" + ex.Message + "-" + ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// Forwards the window's order request unchanged; with no subscribers it is dropped.
		/// </summary>
		private void RaiseOrder(OrderInfo orderInfo, MarketWatchAction mktAction)
		{
			if (OnOrder != null)
			{
				OnOrder(orderInfo, mktAction);
			}
		}

		private void RaiseBulkOrder(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff)
		{
			if (OnBulkOrder != null)
			{
				OnBulkOrder(orderInfo, OrderInfoList, isSqrOff);
			}
		}

		/// <summary>
		/// Closes the window directly on the caller's thread, bypassing both the queue and the UI
		/// dispatcher.
		/// </summary>
		public void ClosePopUp()
		{
			try
			{
				closeResAlert.CloseWindow();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Research3 ClosePopUp" + "-" + ex.Message + "-" + ex.StackTrace);
			}
		}
	}
}
