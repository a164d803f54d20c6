using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Indicators;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace A
{
    // The call each proxy of the study window's add button (frmStudy.stiBAdd_Click) stands for, read off its callers.
    // Where the pen, flag or list a proxy sets is not named by its caller, the one of the class that fits is chosen.

    // Text and strings: text to a whole number, trimmed text and its length, index, part, split, replace, contains,
    // compare, equality, an object as text.
    internal static class RWG { internal static int A(string text) { return Convert.ToInt32(text); } }
    internal static class JVG { internal static string A(string text) { return text.Trim(); } }
    internal static class SSG { internal static int A(string text) { return text.Length; } }
    internal static class MXG { internal static int A(string text, char value) { return text.IndexOf(value); } }
    internal static class LXG { internal static string A(string text, int start, int length) { return text.Substring(start, length); } }
    internal static class NXG { internal static string[] A(string text, char[] separators) { return text.Split(separators); } }
    internal static class GYG { internal static string A(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); } }
    internal static class GWG { internal static string A(string text, string value) { return text.Replace(value, string.Empty); } }
    internal static class SMG { internal static bool A(string text, string value) { return text.Contains(value); } }
    internal static class UYG { internal static int A(string left, string right) { return string.Compare(left, right); } }
    internal static class WPG { internal static bool A(string left, string right) { return string.Equals(left, right); } }
    internal static class SOG { internal static string A(object value) { return Convert.ToString(value); } }
    internal static class JKG { internal static string A(string left, string right) { return string.Concat(left, right); } }
    internal static class WXG { internal static float A(string text) { return Convert.ToSingle(text); } }

    // The window's controls: its Tag (the chart) and a control's name, a combo's choice, check state, child controls.
    internal static class ESG
    {
        internal static object A(Control control) { return control.Tag; }
        internal static string B(Control control) { return control.Name; }
    }
    internal static class GSG { internal static void A(Control control, string name) { control.Name = name; } }
    internal static class HWG { internal static object A(ComboBox box) { return box.SelectedItem; } }
    internal static class DTG { internal static void A(ComboBox box, int index) { box.SelectedIndex = index; } }
    internal static class TSG { internal static bool A(RadioButton button) { return button.Checked; } }
    internal static class KQG { internal static Control.ControlCollection B(Control control) { return control.Controls; } }
    internal static class FSG { internal static int A(Control.ControlCollection controls) { return controls.Count; } }
    internal static class HSG { internal static Control A(Control.ControlCollection controls, int index) { return controls[index]; } }
    internal static class GQG { internal static void A(Form form) { form.Close(); } }
    internal static class FTG { internal static GraphContainer A(frmStudy form) { return form.GraphContainer; } }
    internal static class BXG { internal static object A(frmStudy form, string studyName) { return form.BuildStudy(studyName); } }

    // Pens: default colours, a pen's colour and width.
    internal static class ZYG { internal static Color A() { return Color.Green; } }
    internal static class YYG { internal static Color A() { return Color.Red; } }
    internal static class XYG { internal static Color A() { return Color.Blue; } }
    internal static class WYG { internal static Color A() { return Color.LightGreen; } }
    internal static class VYG { internal static Color A() { return Color.LightCoral; } }
    internal static class TUG { internal static void A(Pen pen, Color color) { pen.Color = color; } }
    internal static class LYG { internal static void A(Pen pen, float width) { pen.Width = width; } }

    // Messages (the program's message box and title), the error event, the activity log, a queued work item.
    internal static class NYG { internal static string A() { return Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE; } }
    internal static class MYG
    {
        internal static MessageBox.MessageBoxResult A(string text, string title, MessageBox.MessageBoxButton button, MessageBox.MessageBoxIcon icon, MessageBox.SetButtonFocus focus)
        {
            return MessageBox.Show(text, title, button, icon, focus);
        }
    }
    internal static class OYG { internal static MessageBox.MessageBoxResult A(string text, string title) { return MessageBox.Show(text, title); } }
    internal static class KVG { internal static MessageBox.MessageBoxResult A(string text) { return MessageBox.Show(text); } }
    internal static class VLG { internal static string A(Exception ex) { return ex.Message; } }
    internal static class ULG { internal static string A(Exception ex) { return ex.StackTrace; } }
    internal static class SLG { internal static void A(GeneralEvents events, object sender, GeneralEventArgs e) { events.Error(sender, e.Message); } }
    internal static class OTG { internal static UATStudyData A(int transactionCode) { return new UATStudyData(transactionCode); } }
    internal static class HTG { internal static void A(UATStudyData data) { UserActivityLogger.Log.LogUserActivity(data); } }
    internal static class DYG { internal static bool A(WaitCallback callback) { return ThreadPool.QueueUserWorkItem(callback); } }
    internal static class PYG { internal static bool A(Dictionary<Constants.eAccessModule, bool> modules, Constants.eAccessModule module) { return modules.ContainsKey(module); } }
    internal static class SYG { internal static void A(System.Timers.Timer timer, bool enabled) { timer.Enabled = enabled; } }
    internal static class RYG { internal static void A(List<string> list) { list.Clear(); } }
    internal static class OXG { internal static void A(Dictionary<string, ChartBuffer> buffers, string key, ChartBuffer buffer) { buffers[key] = buffer; } }
    internal static class ZWG { internal static IEnumerable<float> A(Dictionary<int, float> values) { return values.Values; } }
    internal static class GVG { internal static PivotData A(Dictionary<string, PivotData> values, string key) { return values[key]; } }

    // The chart: its panes by key and their keys and values, its key and scrip, chart type, compared scrips, menu item,
    // open interest timer, and the studies it adds (InsertSubGraph) or moves to a pane.
    internal static class TYG { internal static IEnumerable<string> A(Dictionary<string, GraphDesigner> panes) { return panes.Keys; } }
    internal static class VRG { internal static IEnumerable<GraphDesigner> A(Dictionary<string, GraphDesigner> panes) { return panes.Values; } }
    internal static class HXG { internal static GraphDesigner A(Dictionary<string, GraphDesigner> panes, string key) { return panes[key]; } }
    internal static class MTG { internal static GraphKey A(GraphContainer chart) { return chart.GraphKey; } }
    internal static class NTG { internal static string A(GraphKey key) { return key.Exchange; } }
    internal static class HVG { internal static string A(GraphKey key) { return key.ScripCode; } }
    internal static class UXG { internal static void A(GraphKey key, string exchange) { key.Exchange = exchange; } }
    internal static class TXG { internal static void A(GraphKey key, string scripCode) { key.ScripCode = scripCode; } }
    internal static class LTG { internal static string A(GraphContainer chart, GraphKey key) { return chart.GetScripCode(key); } }
    internal static class JYG { internal static string A(GraphContainer chart) { return chart.GetScripCode(chart.GraphKey); } }
    internal static class QYG { internal static WinFormChartConstant.ChartType A(GraphContainer chart) { return chart.ChartType; } }
    internal static class FYG { internal static bool A(GraphContainer chart, string exchange) { return chart.GraphKey != null && chart.GraphKey.Exchange == exchange; } }
    internal static class SXG { internal static Dictionary<string, ChartBuffer> A(GraphContainer chart) { return chart.CompareScrip; } }
    internal static class EYG { internal static bool A(ToolStripMenuItem item) { return item.Checked; } }
    internal static class CYG { internal static void A(ToolStripMenuItem item, bool value) { item.Checked = value; } }
    internal static class YWG { internal static void A(GraphContainer chart) { chart.OIDataTimer.Stop(); } }
    internal static class GTG { internal static void A(GraphContainer chart, bool changed) { chart.IsStudyYMinYMaxChnaged = changed; } }
    internal static class ETG { internal static void A(GraphContainer chart) { chart.configureVolumePanel(); } }
    internal static class ZXG { internal static bool A(WinFormChartConstant.GraphType type) { return frmStudy.GetScalling(type); } }
    internal static class GXG { internal static bool A(string studyName) { return frmStudy.IsIStudy(studyName); } }
    internal static class AYG
    {
        internal static string A(GraphContainer chart, IStudy study, Pen up, Pen down, Pen studyPen, bool ownScaling, int location, string parentName, Pen obUp, Pen osDown)
        {
            return chart.InsertSubGraph(study, up, down, studyPen, ownScaling, location, parentName, obUp, osDown);
        }
    }

    /// <summary>
    /// A study on a pane of the chart (InsertSubGraphAt of another version): the chart's InsertSubGraph, the same step
    /// under the name this build holds, with the pane as the study's host (none for a study in its own pane).
    /// </summary>
    internal static class YXG
    {
        internal static string A(GraphContainer chart, WinFormChartConstant.GraphType type, object study, string paneName, bool isSelfGraph, string caption, Pen up, Pen down, Pen studyPen, bool ownScaling, Pen oe4, Pen legDropSluggish)
        {
            return chart.InsertSubGraph(study as IStudy, up, down, studyPen, ownScaling, -1, isSelfGraph ? string.Empty : paneName, oe4, legDropSluggish);
        }
    }

    /// <summary>The price-relative study against the compared scrip: added as a study of its own pane.</summary>
    internal static class KYG
    {
        internal static string A(GraphContainer chart, string exchange, string scripCode, string caption, object study, Pen up, Pen down, string upperLevel, string lowerLevel, int location)
        {
            GraphContainer.ComparativeInputPR = scripCode;
            return chart.InsertSubGraph(study as IStudy, up, down, up, true, location > 0 ? location : -1);
        }
    }

    /// <summary>An edited study goes to the pane chosen (its host), or to a pane of its own, with its caption.</summary>
    internal static class IVG
    {
        internal static void A(GraphContainer chart, string key, string paneName, bool isNewPane, string caption)
        {
            GraphDesigner pane = chart.graphInstContainer[key];
            pane.HOSTGRAPHNAME = isNewPane || paneName == null ? string.Empty : paneName;
            pane.IsSelfGraph = isNewPane || paneName == null;
            pane.GCAPTION = caption;
            chart.Invalidate();
        }
    }

    /// <summary>The trending open interest study of the scrip is reloaded (its chain of strikes changed).</summary>
    internal static class CXG
    {
        internal static void A(GraphContainer chart, string exchange, string scripCode, string expiry, string expiryOfIndex, int nearAtmRange)
        {
            chart.LoadTrendingOI(exchange, scripCode, DateTime.Today, DateTime.Today, nearAtmRange);
        }
    }

    /// <summary>The trending open interest study's option series is asked for: its strikes are subscribed.</summary>
    internal static class DWG
    {
        internal static void A(GraphContainer chart, string seriesKey, string strikes, bool expiresToday)
        {
            chart.IsTrendingOIScripChange = true;
            foreach (string strike in strikes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                GraphContainer.SubscribeFeed(true, chart.GraphKey.Exchange, strike);
            }
        }
    }

    // The compared scrip of the price-relative study: its key on the chart, the chart data layer (ChartDataHolder), a
    // buffer of the key's bars, and its feed subscribed or dropped.
    internal static class QXG { internal static GraphKey A(GraphContainer chart) { return chart.PRGraphKey; } }
    internal static class RXG { internal static Pelralix.TradeTiger.Data.ChartDataHolder A() { return Pelralix.TradeTiger.Data.ChartDataHolder.Reference; } }
    internal static class PXG
    {
        internal static ChartBuffer A(Pelralix.TradeTiger.Data.ChartDataHolder data, GraphContainer chart, GraphKey key)
        {
            return new ChartBuffer(key);
        }
    }
    internal static class VXG
    {
        internal static void A(Pelralix.TradeTiger.Data.ChartDataHolder data, GraphContainer chart, GraphKey key, bool subscribe, object state)
        {
            GraphContainer.SubscribeFeed(subscribe, key.Exchange, key.ScripCode);
        }
    }

    // A chart pane (GraphDesigner): type, study, caption, name, host, position, flags and pens.
    internal static class ZTG { internal static WinFormChartConstant.GraphType A(GraphDesigner pane) { return pane.GraphType; } }
    internal static class JTG { internal static object A(GraphDesigner pane) { return pane.Param; } }
    internal static class AXG { internal static void A(GraphDesigner pane, object study) { pane.Param = study; } }
    internal static class JRG { internal static string A(GraphDesigner pane) { return pane.GCAPTION; } }
    internal static class GRG { internal static string A(GraphDesigner pane) { return pane.Name; } }
    internal static class KXG { internal static string A(GraphDesigner pane) { return pane.HOSTGRAPHNAME; } }
    internal static class NRG { internal static int A(GraphDesigner pane) { return pane.Position; } }
    internal static class XXG { internal static void A(GraphDesigner pane, bool ownScaling) { pane.IsOwnScalling = ownScaling; } }
    internal static class KTG { internal static bool A(GraphDesigner pane) { return pane.IsOwnScalling; } }
    internal static class ERG { internal static bool A(GraphDesigner pane) { return pane.IsSelfGraph; } }
    internal static class SRG { internal static bool A(GraphDesigner pane) { return pane.IsVisible; } }
    internal static class UUG { internal static Pen A(GraphDesigner pane) { return pane.GreenPen; } }
    internal static class WTG { internal static void A(GraphDesigner pane, Pen pen) { pane.GreenPen = pen; } }
    internal static class VTG { internal static void A(GraphDesigner pane, Pen pen) { pane.RedPen = pen; } }
    internal static class UTG { internal static void A(GraphDesigner pane, Pen pen) { pane.AdxPen = pen; } }
    internal static class RUG { internal static void A(GraphDesigner pane, Pen pen) { pane.OE4Pen = pen; } }
    internal static class XUG { internal static void A(GraphDesigner pane, Pen pen) { pane.LightGreenPen = pen; } }
    internal static class WUG { internal static void A(GraphDesigner pane, Pen pen) { pane.LightRedPen = pen; } }
    internal static class PTG { internal static void A(GraphDesigner pane, Pen pen) { pane.BasePen = pen; } }
    internal static class LUG { internal static void A(GraphDesigner pane, Pen pen) { pane.StrongDZCColor = pen; } }
    internal static class KUG { internal static void A(GraphDesigner pane, Pen pen) { pane.TestingDZCColor = pen; } }
    internal static class JUG { internal static void A(GraphDesigner pane, Pen pen) { pane.StrongSZColor = pen; } }
    internal static class PUG { internal static void A(GraphDesigner pane, Pen pen) { pane.TestingSZColor = pen; } }
    internal static class OUG { internal static void A(GraphDesigner pane, Pen pen) { pane.VolPen = pen; } }
    internal static class IUG { internal static void A(GraphDesigner pane, Pen pen) { pane.LegRallyStrongPen = pen; } }
    internal static class HUG { internal static void A(GraphDesigner pane, Pen pen) { pane.LegRallySluggishPen = pen; } }
    internal static class GUG { internal static void A(GraphDesigner pane, Pen pen) { pane.LegDropStrongPen = pen; } }
    internal static class FUG { internal static void A(GraphDesigner pane, Pen pen) { pane.LegDropSluggishPen = pen; } }
    internal static class EUG { internal static void A(GraphDesigner pane, Pen pen) { pane.UpTrendColor = pen; } }
    internal static class DUG { internal static void A(GraphDesigner pane, Pen pen) { pane.DownTrendColor = pen; } }
    internal static class AUG { internal static void A(GraphDesigner pane, Pen pen) { pane.SideWayTrendColor = pen; } }
    internal static class CUG { internal static void A(GraphDesigner pane, Pen pen) { pane.OverBoughtUpTrendColor = pen; } }
    internal static class BUG { internal static void A(GraphDesigner pane, Pen pen) { pane.OverSoldDownTrendColor = pen; } }
    internal static class YTG { internal static void A(GraphDesigner pane, Pen pen) { pane.UpCCColor = pen; } }
    internal static class XTG { internal static void A(GraphDesigner pane, Pen pen) { pane.DownCCColor = pen; } }

    // Studies: type, name, parameters and their values, and the settings of the studies the window edits.
    internal static class IYG { internal static Constants.StudyType A(IStudy study) { return study.Study; } }
    internal static class HYG { internal static string A(IStudy study) { return study.DisplayName; } }
    internal static class ITG { internal static Parameters A(IStudy study) { return study.Parameter; } }
    internal static class AWG { internal static object A(Parameters parameters, string name) { return parameters.GetValue(name); } }
    internal static class MUG { internal static void A(Parameters parameters, string name, object value) { parameters.SetValue(name, value); } }
    internal static class VUG { internal static Parameters A(ExhaustCandle study) { return study.Parameter; } }
    internal static class SUG { internal static Parameters A(XLTZoneMarker study) { return study.Parameter; } }
    internal static class QUG { internal static Parameters A(TZICandleMarker study) { return study.Parameter; } }
    internal static class NUG { internal static Parameters A(TZICandleMarkerPlus study) { return study.Parameter; } }
    internal static class BWG { internal static Parameters A(PEBand study) { return study.Parameter; } }
    internal static class CWG { internal static Constants.StudyType A(PEBand study) { return study.Study; } }
    internal static class BYG { internal static void A(VWAPTraditional study, bool visible) { study.VWAPPlusVisible = visible; } }
    internal static class FVG { internal static string A(DATR study) { return study.DisplayName; } }
    internal static class EVG { internal static int A(DATR study) { return study.DATRFirstValue; } }
    internal static class BVG { internal static int A(DATR study) { return study.DATRSecondValue; } }
    internal static class CVG { internal static float A(PivotData pivot) { return pivot.DATR; } }
    internal static class ZUG { internal static void A(LetterNew letter, string text) { letter.StrSymbol = text; } }
    internal static class YUG { internal static void A(LetterNew letter, Color color) { letter.ToolColor = color; } }
    internal static class OVG { internal static DFTPEBand A() { return new DFTPEBand(); } }
    internal static class NVG { internal static void A(DFTPEBand band, string scripName) { band.ScripName = scripName; } }
    internal static class MVG { internal static void A(DFTPEBand band, string yearType) { band.YearType = yearType; } }
    internal static class JWG { internal static float A(StrikePriceDetails strike) { return strike.StrikePrice; } }

    // The trending open interest study: its lines shown, series, strikes and ranges, and the options chosen.
    internal static class XWG { internal static void A(StudyLine line, bool visible) { line.Visibility = visible; } }
    internal static class WWG { internal static void A(TrendingOI study, string expiry) { study.ExpiryTOI = expiry; } }
    internal static class VWG { internal static void A(TrendingOI study, string expiry) { study.IExpiryTOI = expiry; } }
    internal static class UWG { internal static void A(TrendingOI study, List<string> scrips) { study.lstStrikeScrips = scrips; } }
    internal static class FWG { internal static void A(TrendingOI study, List<StrikePriceDetails> strikes) { study.lstFilteredStrikeScripDetails = strikes; } }
    internal static class TWG { internal static void A(TrendingOI study, int range) { study.NearATMRange = range; } }
    internal static class QWG { internal static void A(TrendingOI study, int range) { study.NearATMRangeFixed = range; } }
    internal static class PWG { internal static void A(TrendingOI study, bool value) { study.IsSelectedStrikes = value; } }
    internal static class OWG { internal static void A(TrendingOI study, bool value) { study.IsAllStrikes = value; } }
    internal static class NWG { internal static void A(TrendingOI study, bool value) { study.IsSelectedScrip = value; } }
    internal static class MWG { internal static void A(TrendingOI study, bool value) { study.IsNearATMSrikeFixed = value; } }
    internal static class LWG { internal static void A(TrendingOI study, bool value) { study.IsNearATM = value; } }
    internal static class KWG { internal static void A(TrendingOI study, bool value) { study.IsExpiresToday = value; } }
    internal static class IWG { internal static void A(TrendingOI study, string strike) { study.SelectedStrikePice = strike; } }
    internal static class EWG { internal static void A(TrendingOI study) { study.SetSelectedStrikePiceCaption(); } }
    internal static class FXG { internal static string A(TrendingOI study) { return study.ExpiryTOI; } }
    internal static class EXG { internal static string A(TrendingOI study) { return study.IExpiryTOI; } }
    internal static class DXG { internal static int A(TrendingOI study) { return study.NearATMRange; } }
}
