namespace Pelralix.TradeTiger
{
    using StringTable = global::TradeTiger.StringTable;
    using ActiproSoftware.Windows.Controls.Docking;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Printing;
    using DevExpress.XtraPrinting;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.Ignite.View;
    using Pelralix.TradeTiger.Ignite.ViewModel;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    // The Ignite call watch's and call performance's report saves (ExportIgniteCallPerformance, ExportIgniteCalls and
    // ExportGridToExcel) and the call watch's alert (OnIgniteCallSetAlert, InitializeIgniteCallAlert, OnIgniteCallDeleteAlert
    // and OnIgniteCallAlertClosed): the client's Ignite handlers run them. Also the XLT call watch's builder
    // (LoadXltPicksCalls), which the ribbon's XLT call watch opens (MainWindow.CreateIgniteCallWatchToolWindow), and the call
    // watches' call update (GenerateNewIgniteCall), which their builders hook. The logs go through GeneralEvents.Reference
    // (LogException, WriteLog), the saves' tracking through UATLogger.Log; ExportGridToExcel's two confirmations are
    // CustomMessageBox.Show captioned Constants.ApplicationTitle, focus First. LoadXltPicksCalls hooks IgniteCallsVM's events
    // (ReqOrderPlace, ReqOrderPlaceNew, ReqShowPopup, ReqSetAlert, OnCallUpdate, OnSaveReport; it has no OnChartOpen) to the
    // handlers CreateCallWatch hooks them to (oIgniteOrderPlace, PlaceTradeHunterOrder, oIgniteShowPopupWindow,
    // oIgniteSetAlert, GenerateNewIgniteCall, onOpenChart; the save is ExportIgniteCalls), OnserverConnected to
    // vmIgnCallInstance_OnserverConnected. The alert opens for SetAlert.Create (SetAlert has no None or Deactive; Active is
    // Modify) through ShowIgniteCallAlert (IgniteCallAlert.Instance); IgniteCallAlert's events are Closeview, CallSaveAlert
    // and CallDelAlert; the delete sends the call's IgcCallID through SendTradeRequest; the close closes the main window's
    // tool window of that title.
    public sealed partial class TradeTigerClient
    {
		private void ExportIgniteCallPerformance(object sender)
		{
			try
			{
				GridControl gridControl = sender as GridControl;
				if (gridControl == null)
				{
					return;
				}
				IgniteCallPerformsVM iigniteCallPerformsVM = gridControl.DataContext as IgniteCallPerformsVM;
				if (iigniteCallPerformsVM == null)
				{
					return;
				}
				Constants.eAccessModule moduleID = iigniteCallPerformsVM.ModuleID;
				if (moduleID == Constants.eAccessModule.XltPicks)
				{
					ExportGridToExcel(sender, StringTable.Get(6281), moduleID);
				}
				else
				{
					ExportGridToExcel(sender, StringTable.Get(6310), moduleID);
				}
				UATResearch_Data obj = new UATResearch_Data(1)
				{
					IsExport = true,
					ReportType = TTModules.TT_IGNITE_CALL_PERFORMANCE_EXPORT
				};
				UATLogger.Log(obj);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(6359), ex);
			}
		}

		private void ExportIgniteCalls(object sender)
		{
			try
			{
				GridControl gridControl = sender as GridControl;
				if (gridControl == null)
				{
					return;
				}
				IgniteCallsVM iigniteCallsVM = gridControl.DataContext as IgniteCallsVM;
				if (iigniteCallsVM == null)
				{
					return;
				}
				Constants.eAccessModule eProdType = iigniteCallsVM.eProdType;
				if (eProdType == Constants.eAccessModule.XltPicks)
				{
					ExportGridToExcel(sender, StringTable.Get(6470), eProdType);
				}
				else
				{
					ExportGridToExcel(sender, StringTable.Get(6487), eProdType);
				}
				UATResearch_Data obj = new UATResearch_Data(1)
				{
					IsExport = true,
					ReportType = TTModules.TT_IGNITE_CALL_EXPORT
				};
				UATLogger.Log(obj);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(6524), ex);
			}
		}

		/// <summary>
		/// Exports a call grid chosen by the user in a save dialog. The folder under the working
		/// directory is named after FileName and is created up front, so the dialog opens inside
		/// it. PDF is chosen only when the typed name contains the PDF marker string at an index
		/// above zero; any other name goes to the Excel path. Errors are shown as an alert rather
		/// than rethrown.
		/// </summary>
		private void ExportGridToExcel(object sender, string FileName, Constants.eAccessModule VideoProduct)
		{
			try
			{
				GridControl gridControl = sender as GridControl;
				if (gridControl == null)
				{
					return;
				}
				TableView tableView = (TableView)gridControl.View;
				DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(Directory.GetCurrentDirectory(), StringTable.Get(6615), FileName));
				if (!directoryInfo.Exists)
				{
					directoryInfo.Create();
				}
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.DefaultExt = StringTable.Get(6618);
				saveFileDialog.InitialDirectory = Path.Combine(Directory.GetCurrentDirectory(), StringTable.Get(6615), FileName);
				saveFileDialog.FileName = FileName;
				saveFileDialog.Title = FileName;
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					PrintableControlLink printableLink = new PrintableControlLink((TableView)gridControl.View);
					if (saveFileDialog.FileName.IndexOf(StringTable.Get(6715)) > 0)
					{
						printableLink.ExportToPdf(saveFileDialog.FileName);
					}
					else
					{
						// The grid layout is saved to memory before the export changes it.
						// Best-fit widths and the disabled formatting menu apply only while the
						// file is written, and the saved layout is restored afterwards.
						MemoryStream memoryStream = new MemoryStream();
						try
						{
							gridControl.SaveLayoutToStream(memoryStream);
							// The stream must be rewound after saving. Otherwise
							// RestoreLayoutFromStream would read from the end and restore nothing.
							memoryStream.Seek(0L, SeekOrigin.Begin);
							tableView.AllowConditionalFormattingMenu = false;
							tableView.BestFitColumns();
							XlsExportOptions xlsExportOptions = new XlsExportOptions();
							xlsExportOptions.ShowGridLines = true;
							tableView.ExportToXls(saveFileDialog.FileName, xlsExportOptions);
							// Only the confirmation text differs by module. XltPicks gets its own
							// message and every other module shares one.
							if (VideoProduct == Constants.eAccessModule.XltPicks)
							{
								CustomMessageBox.CustomMessageBox.Show(StringTable.Get(6724), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
							}
							else
							{
								CustomMessageBox.CustomMessageBox.Show(StringTable.Get(6821), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
							}
							tableView.AllowConditionalFormattingMenu = true;
							gridControl.RestoreLayoutFromStream(memoryStream);
						}
						finally
						{
							memoryStream?.Dispose();
						}
						// This runs after the layout has been restored, so the same file is
						// written a second time through the printable link, using the restored
						// column layout.
						printableLink.ExportToXls(saveFileDialog.FileName);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.ShowAlertMessage(MethodBase.GetCurrentMethod(), ex);
			}
		}

        private void OnIgniteCallSetAlert(SetAlert setAlert, IgniteCallWatchVM igniteCall)
        {
            try
            {
                switch (setAlert)
                {
                    // As with hit alerts, a new call alert window opens only for a call with no alert (Create).
                    case SetAlert.Create:
                        ShowIgniteCallAlert("Alert Manager - Call - New Alert", igniteCall);
                        break;
                    case SetAlert.Modify:
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44920, ex));
            }
        }

        internal void InitializeIgniteCallAlert()
        {
            try
            {
                if (igniteCallAlert == null)
                {
                    igniteCallAlert = new IgniteCallAlert();


                    igniteCallAlert.OnIgniteAlertClose += this.OnIgniteCallAlertClosed;

                    igniteCallAlert.OnIgniteCallSaveAlert += this.OnIgniteCallSaveAlert;
                    igniteCallAlert.OnIgniteCallDeleteAlert += this.OnIgniteCallDeleteAlert;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(5322, ex));
            }
        }

        private void OnIgniteCallDeleteAlert(CIgniteCallAlert saveAlert)
        {
            try
            {
                // A call alert is deleted by its call's id and the login id, in the same form as hit
                // alerts.
                this.SendTradeRequest(
                    Constants.TradeRequestTranCode.IgniteDelAlert, saveAlert.IgcCallID.ToString() + "#" + Global.UserInfo.LoginId);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(56470, ex));
            }
        }

        private void OnIgniteCallAlertClosed()
        {
            MainWindow.Reference.dockSiteMain.ToolWindows.GetToolWindow("Alert Manager - Call - New Alert")?.Close();
        }

        /// <summary>
        /// The call alert window of a call (OnIgniteCallSetAlert): the client's call alert (InitializeIgniteCallAlert) takes
        /// the call and shows in the main window's tool window of the title, made the first time; its close
        /// (OnIgniteCallAlertClosed) closes that tool window.
        /// </summary>
        private void ShowIgniteCallAlert(string title, IgniteCallWatchVM igniteCall)
        {
            InitializeIgniteCallAlert();
            igniteCallAlert.IgniteCallWatchVM = igniteCall;
            DockSite dockSite = MainWindow.Reference.dockSiteMain;
            ToolWindow toolWindow = dockSite.ToolWindows.GetToolWindow(title);
            if (toolWindow == null)
            {
                toolWindow = new ToolWindow { Key = title, Title = title, CanClose = true, Content = igniteCallAlert };
                dockSite.ToolWindows.Add(toolWindow);
            }
            toolWindow.Activate();
        }

		/// <summary>
		/// The view model and its event wiring are created once and reused. Later calls only fetch
		/// the calls again.
		/// </summary>
		internal void LoadXltPicksCalls()
		{
			try
			{
				if (xltpicksCallsVM == null)
				{
					xltpicksCallsVM = new IgniteCallsVM(Constants.eAccessModule.XltPicks);
					xltpicksCallsVM.OnIgniteOrderPlace += oIgniteOrderPlace;
					xltpicksCallsVM.OnIgnitePlaceOrder += PlaceTradeHunterOrder;
					xltpicksCallsVM.OnIgniteShowPopup += oIgniteShowPopupWindow;
					xltpicksCallsVM.OnIgniteSetAlert += oIgniteSetAlert;
					xltpicksCallsVM.OnIgnitecallUpdated += GenerateNewIgniteCall;
					xltpicksCallsVM.OnIgniteSaveReport += ExportIgniteCalls;
					xltpicksCallsVM.OnInvokeShowChart += onOpenChart;
					xltPicks = new IgniteCallWatch(xltpicksCallsVM);
					xltpicksCallsVM.OnserverConnected += vmIgnCallInstance_OnserverConnected;
					xltpicksCallsVM.eProdType = Constants.eAccessModule.XltPicks;
				}
				// A null id list with state 0 asks for the full call list rather than an update of
				// particular calls.
				xltpicksCallsVM.GetIgniteCalls(null, 0);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(5892), ex);
			}
		}

		/// <summary>
		/// Only Ignite and XltPicks send a request, each with its own API name. Any other module is
		/// silently ignored.
		/// </summary>
		public void GenerateNewIgniteCall(Tuple<IgniteCall, Constants.TradeRequestTranCode> inParams, Constants.eAccessModule pType)
		{
			try
			{
				if (pType == Constants.eAccessModule.Ignite)
				{
					RequestManager.Reference.APIRequester(StringTable.Get(7060), inParams);
				}
				else if (pType == Constants.eAccessModule.XltPicks)
				{
					RequestManager.Reference.APIRequester(StringTable.Get(7101), inParams);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(StringTable.Get(6030) + ex.StackTrace);
			}
		}
    }
}
