using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;

namespace Pelralix.TradeTiger
{
	/// <summary>
	/// The chart settings window's maker, InitializeGraphSettings, and the client's GraphSettingsWindowOld property that
	/// holds the window; then the handlers it hooks to the window's events.
	/// </summary>
	public sealed partial class TradeTigerClient
	{
		public ChartSettingsNew GraphSettingsWindowOld
		{
			get
			{
				return graphWindow;
			}
			set
			{
				graphWindow = value;
			}
		}

		public void InitializeGraphSettings(object sender, string graphey, string toolKey, Dictionary<float, string> retLines, GraphContainer gc)
		{
			try
			{
				// A new settings panel replaces any previous one, and all its events are wired
				// before tool parameters are initialised so none raised during initialisation are
				// missed.
				this.GraphSettingsWindowOld = new ChartSettingsNew(sender, graphey, retLines);
				this.GraphSettingsWindowOld.OnGraphSettingsSaved += new ChartSettingsNew.GraphSettingsSavedHandler(this.OnChartSettingSaved);
				this.GraphSettingsWindowOld.OnHLineModifyAlert += new ChartSettingsNew.HLineModifyAlert(this.OnYAlertLineArrived);
				this.GraphSettingsWindowOld.RecreateToolWindow += new EventHandler(this.OnRecreateToolWindow);
				this.GraphSettingsWindowOld.OnObjectAppearenceChanged += new ChartSettingsNew.GraphObjectAppearenceHandler(this.OnGraphObjectAppearence);
				this.GraphSettingsWindowOld.OnSaveAlert += new ChartSettingsNew.SaveAlertHandler(this.OnSaveAlert);
				this.GraphSettingsWindowOld.OnDeleteAlert += new ChartSettingsNew.DeleteAlertHandler(this.OnDeleteHLineAlert);
				this.GraphSettingsWindowOld.OnPivotLine += new ChartSettingsNew.PivotLineHandler(this.OnPivotLineAdded);
				if (gc != null)
				{
					this.GraphSettingsWindowOld.graphcontainer = gc;
				}
				else
				{
					// With no container passed, the first chart whose key equals the key is
					// used; if none matches the settings panel gets a null container.
					this.GraphSettingsWindowOld.graphcontainer = this.FeedServerExchanges.DicGraphCollection.Values.FirstOrDefault<GraphContainer>((Func<GraphContainer, bool>)(item => Convert.ToString(item.GraphKey) == graphey));
				}
				this.GraphSettingsWindowOld.InitializeToolParameters(sender);
			}
			catch (Exception ex)
			{
				ErrorLog.WriteLog(string.Concat("InitializeGraphSettingsExceptionMessage", ex.ToString()));
			}
		}

		/// <summary>The settings were saved (OnGraphSettingsSaved): every open chart is drawn again with them.</summary>
		private void OnChartSettingSaved()
		{
			foreach (GraphContainer chart in this.FeedServerExchanges.DicGraphCollection.Values.ToList())
			{
				chart.Refresh();
			}
		}

		/// <summary>
		/// The colour, line style and thickness saved for the selected object (OnObjectAppearenceChanged) go to the chart's
		/// selected tool, and the chart is drawn again; with no chart or no selected tool nothing changes.
		/// </summary>
		private void OnGraphObjectAppearence(object sender, GraphContainer graphContainer)
		{
			if (graphContainer == null || graphContainer.SelectedTool == null)
			{
				return;
			}
			if (!GlobalChartSettings.SelectedObjectColor.IsEmpty)
			{
				graphContainer.SelectedTool.ToolColor = GlobalChartSettings.SelectedObjectColor;
			}
			graphContainer.SelectedTool.Style = GlobalChartSettings.SelectedObjectDashStyle;
			if (GlobalChartSettings.SelectedObjectThickness > 0)
			{
				graphContainer.SelectedTool.Thickness = GlobalChartSettings.SelectedObjectThickness;
			}
			graphContainer.Refresh();
		}

		/// <summary>
		/// The window's trade alerts (OnSaveAlert) are saved as a chart's are (SaveAlertToXML), under the chart key given,
		/// else the window's chart's.
		/// </summary>
		private bool OnSaveAlert(object sender, List<AlertList> liAlerts, object senderobj, object graphKey, GraphContainer gc)
		{
			this.SaveAlertToXML(sender, liAlerts, senderobj, graphKey as GraphKey ?? (gc == null ? null : gc.GraphKey));
			return true;
		}

		/// <summary>
		/// A trade alert deleted in the window (OnDeleteAlert; the record: key~3~scrip~time~alert id|#): the alert of that
		/// id leaves the program's alert store (AlertList.SerializedAlerts).
		/// </summary>
		private void OnDeleteHLineAlert(object sender, string objEntity)
		{
			string[] fields = (objEntity ?? string.Empty).Split('~');
			if (fields.Length > 4)
			{
				string alertId = fields[4].Split('|')[0];
				Global.AlertList.SerializedAlerts.RemoveAll(alert => Convert.ToString(alert.AlertID) == alertId);
			}
		}

		/// <summary>The pivot levels set in the window (OnPivotLine): the chart is drawn again with them.</summary>
		private void OnPivotLineAdded(GraphContainer graphContainer)
		{
			if (graphContainer != null)
			{
				graphContainer.Refresh();
			}
		}

		/// <summary>
		/// A horizontal line's alert changed in the window (OnHLineModifyAlert, which nothing compiled in the window raises):
		/// the client has no built path for it, so the change is written to the program's log.
		/// </summary>
		private void OnYAlertLineArrived(System.Drawing.Point e, ref StringBuilder sb, int itIme, float value, ref bool flagHor, HorizontalLineNew oHorizontalLine, HorizontalLineNew oldHor, GraphContainer graphContainer)
		{
			GeneralEvents.Reference.LogInfo("Chart settings: horizontal line alert at " + value);
		}

		/// <summary>
		/// The window asks for its tool window again (RecreateToolWindow, which nothing compiled in the window raises): the
		/// client has no built path for it, so the request is written to the program's log.
		/// </summary>
		private void OnRecreateToolWindow(object sender, EventArgs e)
		{
			GeneralEvents.Reference.LogInfo("Chart settings: recreate tool window");
		}
	}
}
