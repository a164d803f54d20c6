// The Ignite scanner's call proxies under the obfuscator's names: each makes the one call its callers make
// (the scanner window's obfuscated members: BasicScan, the closures of ScannerConditionDetWnd and their neighbours).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.IgniteScanner;
using Condition = Pelralix.TradeTiger.IgniteScanner.Condition;
using ConditionCollection = Pelralix.TradeTiger.IgniteScanner.ConditionCollection;

namespace A
{
    // The program's string table: USR.A(offset) is StringTable.Get(offset), as the admin report's ZHB.
    internal static class USR { internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); } }

    // The exception log the readable members write to (ScannerConditionDetWnd.DropDownChangedEvent):
    // Logger.GetInstance.LogAppException4(events, sender, text); the text joins ex.Message and ex.StackTrace.
    internal static class KVR { internal static void A(GeneralEvents events, object sender, string text) { Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(events, sender, text); } }
    internal static class NVR { internal static string A(Exception ex) { return ex.Message; } }
    internal static class MVR { internal static string A(Exception ex) { return ex.StackTrace; } }

    // Text: equality of two strings (the readable members write ==), Trim, Convert.ToString, ToString,
    // Substring, IsNullOrEmpty, Concat, Split, Join.
    internal static class GVR { internal static bool A(string a, string b) { return a == b; } }
    internal static class QUR { internal static bool A(string a, string b) { return a == b; } }
    internal static class IVR { internal static bool A(string a, string b) { return a == b; } }
    internal static class JTR { internal static bool A(string a, string b) { return a == b; } }
    internal static class KTR { internal static string A(string text) { return text.Trim(); } }
    internal static class XVR { internal static string A(object value) { return Convert.ToString(value); } }
    internal static class BVR { internal static string A(object value) { return value.ToString(); } }
    internal static class RKS { internal static string A(object value) { return value.ToString(); } }
    internal static class INS { internal static string A(string text, int start, int length) { return text.Substring(start, length); } }
    internal static class FVR { internal static bool A(string text) { return string.IsNullOrEmpty(text); } }
    internal static class OVR { internal static string A(string a, string b) { return string.Concat(a, b); } }
    internal static class XES { internal static string A(string[] parts) { return string.Concat(parts); } }
    internal static class YHS { internal static string[] A(string text, char[] separator) { return text.Split(separator); } }
    internal static class OOS { internal static string A(string separator, IEnumerable<string> values) { return string.Join(separator, values); } }
    internal static class LXS { internal static long A(string text) { return Convert.ToInt64(text); } }

    // StringBuilder and list of text.
    internal static class MDS { internal static StringBuilder A() { return new StringBuilder(); } }
    internal static class SNS { internal static int A(StringBuilder sb) { return sb.Length; } }
    internal static class RNS { internal static StringBuilder A(StringBuilder sb, int start, int length) { return sb.Remove(start, length); } }
    internal static class QOS { internal static StringBuilder A(StringBuilder sb, string oldValue, string newValue) { return sb.Replace(oldValue, newValue); } }
    internal static class XDS { internal static List<string> A() { return new List<string>(); } }
    internal static class QKS { internal static void A(List<string> list, string item) { list.Add(item); } }

    // Enumeration written out by hand (GetEnumerator, MoveNext, Current, Dispose).
    internal static class CMS { internal static IEnumerator<ConditionSet> A(ObservableCollection<ConditionSet> sets) { return sets.GetEnumerator(); } }
    internal static class XNS { internal static IEnumerator<Condition> A(ObservableCollection<Condition> conditions) { return conditions.GetEnumerator(); } }
    internal static class CUR { internal static bool A(IEnumerator enumerator) { return enumerator.MoveNext(); } }
    internal static class BMS { internal static ConditionSet A(IEnumerator<ConditionSet> enumerator) { return enumerator.Current; } }
    internal static class WNS { internal static Condition A(IEnumerator<Condition> enumerator) { return enumerator.Current; } }
    internal static class BUR { internal static void A(IDisposable disposable) { disposable.Dispose(); } }

    // The scans (IGNITEMain): its sets, their update times, saving.
    internal static class DMS { internal static ObservableCollection<ConditionSet> A(IGNITEMain main) { return main.AllConditions; } }
    internal static class OMS { internal static int A(ObservableCollection<ConditionSet> sets) { return sets.Count; } }
    internal static class RLS { internal static long A(IGNITEMain main) { return main.MentorUpdatedTime; } }
    internal static class MXS { internal static void A(IGNITEMain main, long value) { main.MentorUpdatedTime = value; } }
    internal static class QLS { internal static long A(IGNITEMain main) { return main.UserUpdatedTime; } }
    internal static class KXS { internal static void A(IGNITEMain main, long value) { main.UserUpdatedTime = value; } }
    internal static class TOS { internal static void A(IGNITEMain main) { ScannerConstant.SerializeConditionCollection(main); } }

    // A set (one a trade type) and its scans.
    internal static class NMS { internal static ConditionSet A() { return new ConditionSet(); } }
    internal static class ITR { internal static string B(ConditionSet set) { return set.Name; } }
    internal static class GTR { internal static void B(ConditionSet set, string name) { set.Name = name; } }
    internal static class ULS { internal static ObservableCollection<ConditionCollection> A(ConditionSet set) { return set.ConditionList; } }
    internal static class TLS { internal static bool A(ObservableCollection<ConditionCollection> scans, ConditionCollection scan) { return scans.Remove(scan); } }

    // A scan (ConditionCollection): its name, trade type, indices, time frame, criteria and conditions.
    internal static class IOS { internal static ConditionCollection A() { return new ConditionCollection(); } }
    internal static class SPS { internal static ConditionCollection A(ConditionCollection scan) { return ScannerConstant.CloneConditionCollection(scan); } }
    internal static class BPS { internal static void A(ConditionCollection scan) { scan.BeginEdit(); } }
    internal static class JNS { internal static string A(ConditionCollection scan) { return scan.ScanId; } }
    internal static class OXS { internal static void A(ConditionCollection scan, string value) { scan.ScanId = value; } }
    internal static class OTR { internal static string B(ConditionCollection scan) { return scan.Name; } }
    internal static class GOS { internal static void A(ConditionCollection scan, string value) { scan.Name = value; } }
    internal static class APS { internal static string A(ConditionCollection scan) { return scan.DisplayName; } }
    internal static class NNS { internal static string A(ConditionCollection scan) { return scan.TradeType; } }
    internal static class DOS { internal static void A(ConditionCollection scan, string value) { scan.TradeType = value; } }
    internal static class MNS { internal static string A(ConditionCollection scan) { return scan.ScripCode; } }
    internal static class COS { internal static void A(ConditionCollection scan, string value) { scan.ScripCode = value; } }
    internal static class ROS { internal static string A(ConditionCollection scan) { return scan.TimeFrame; } }
    internal static class BOS { internal static void A(ConditionCollection scan, string value) { scan.TimeFrame = value; } }
    internal static class UMS { internal static bool A(ConditionCollection scan) { return scan.IsAllCriteria; } }
    internal static class EOS { internal static void A(ConditionCollection scan, bool value) { scan.IsAllCriteria = value; } }
    internal static class DPS { internal static void A(ConditionCollection scan, bool value) { scan.IsSelected = value; } }
    internal static class TTR { internal static ObservableCollection<Condition> B(ConditionCollection scan) { return scan.Conditions; } }
    internal static class LTR { internal static void B(ConditionCollection scan, ObservableCollection<Condition> value) { scan.Conditions = value; } }

    // Conditions.
    internal static class WTR { internal static ObservableCollection<Condition> A() { return new ObservableCollection<Condition>(); } }
    internal static class STR { internal static int A(ObservableCollection<Condition> conditions) { return conditions.Count; } }
    internal static class UTR { internal static void A(ObservableCollection<Condition> conditions, Condition condition) { conditions.Add(condition); } }
    internal static class XOS { internal static Condition A() { return new Condition(); } }
    internal static class WOS { internal static void A(Condition condition) { Condition.FillGridConditionOperators(condition); } }
    internal static class KUR { internal static Study A(Condition condition) { return condition.LeftOperand; } }
    internal static class YUR { internal static void B(Condition condition, Study value) { condition.LeftOperand = value; } }
    internal static class XUR { internal static string A(Condition condition) { return condition.LeftOperandValue; } }
    internal static class WUR { internal static void B(Condition condition, string value) { condition.LeftOperandValue = value; } }
    internal static class IUR { internal static Study A(Condition condition) { return condition.RightOperand; } }
    internal static class VUR { internal static void B(Condition condition, Study value) { condition.RightOperand = value; } }
    internal static class UUR { internal static string A(Condition condition) { return condition.RightOperandValue; } }
    internal static class TUR { internal static void B(Condition condition, string value) { condition.RightOperandValue = value; } }
    internal static class RUR { internal static ComparisionOperator B(Condition condition) { return condition.Operator; } }
    internal static class MUR { internal static void B(Condition condition, ComparisionOperator value) { condition.Operator = value; } }
    internal static class KOS { internal static string A(Condition condition) { return condition.OperatorNew; } }
    internal static class AVR { internal static void B(Condition condition, string value) { condition.OperatorNew = value; } }
    internal static class OUR { internal static string B(Condition condition) { return condition.OperatorValue; } }
    internal static class SUR { internal static void B(Condition condition, string value) { condition.OperatorValue = value; } }

    // An operand (Study): its name, type and operator type.
    internal static class ZUR { internal static string A(Study study) { return study.DisplayName; } }
    internal static class CVR { internal static void A(Study study, string value) { study.DisplayName = value; } }
    internal static class JUR { internal static StudyType A(Study study) { return study.studyType; } }
    internal static class AWR { internal static void A(Study study, StudyType value) { study.studyType = value; } }
    internal static class HUR { internal static string A(Study study) { return study.OperatorType; } }
    internal static class GUR { internal static void A(Study study, string value) { study.OperatorType = value; } }

    // Rights and usage tracking: the basic module flag and the module list (as ScannerConditionDetWnd_Events
    // reads them for the same record), a scanner usage record sent through UATLogger.Log (as RohitScanner).
    internal static class VMS { internal static bool A() { return UserInfo.IsBasicModuleIncluded; } }
    internal static class ZVR { internal static bool A(Dictionary<Constants.eAccessModule, bool> modules, Constants.eAccessModule module) { return modules.ContainsKey(module); } }
    internal static class KNS { internal static UATScanner_Data A() { return new UATScanner_Data(); } }
    internal static class HDS { internal static void A(UATHeader data) { UATLogger.Log(data); } }

    // Messages: CustomMessageBox.Show(text, caption, buttons, icon, focus) under the application's title.
    internal static class OZR { internal static Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult A(string text, string caption, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton buttons, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon icon, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus focus) { return Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(text, caption, buttons, icon, focus); } }
    internal static class PZR { internal static string A() { return Constants.ApplicationTitle; } }

    // The window's dispatcher and a call run through it.
    internal static class CYR { internal static Dispatcher B(DispatcherObject owner) { return owner.Dispatcher; } }
    internal static class JDS { internal static object A(Dispatcher dispatcher, DispatcherPriority priority, Delegate method) { return dispatcher.Invoke(priority, method); } }

    // Controls: enabled, visibility, checked, selection, text, focus.
    internal static class DYR { internal static void A(UIElement element, bool value) { element.IsEnabled = value; } }
    internal static class IWR { internal static void A(UIElement element, Visibility value) { element.Visibility = value; } }
    internal static class WBS { internal static bool A(UIElement element) { return element.Focus(); } }
    internal static class QMS { internal static void A(TabItem tab, bool value) { tab.IsSelected = value; } }
    internal static class TMS { internal static void A(ToggleButton button, bool? value) { button.IsChecked = value; } }
    internal static class UAS { internal static int A(Selector selector) { return selector.SelectedIndex; } }
    internal static class YWR { internal static void A(Selector selector, int value) { selector.SelectedIndex = value; } }
    internal static class GZR { internal static object A(Selector selector) { return selector.SelectedItem; } }
    internal static class LBS { internal static void A(Selector selector, object value) { selector.SelectedItem = value; } }
    internal static class CPS { internal static void A(Selector selector, object value) { selector.SelectedItem = value; } }
    internal static class RCS { internal static string A(ComboBox comboBox) { return comboBox.Text; } }
    internal static class HMS { internal static void A(ComboBox comboBox, string value) { comboBox.Text = value; } }
    internal static class HOS { internal static string A(TextBox textBox) { return textBox.Text; } }
    internal static class IMS { internal static void A(TextBox textBox, string value) { textBox.Text = value; } }
    internal static class ZOS { internal static void A(TextBox textBox) { textBox.Clear(); } }

    // Bindings: a two-way binding on a property path set on and cleared from an editor.
    internal static class MPS { internal static System.Windows.Data.Binding A() { return new System.Windows.Data.Binding(); } }
    internal static class KPS { internal static void A(System.Windows.Data.Binding binding, object source) { binding.Source = source; } }
    internal static class JPS { internal static PropertyPath A(string path, object[] parameters) { return new PropertyPath(path, parameters); } }
    internal static class IPS { internal static void A(System.Windows.Data.Binding binding, PropertyPath path) { binding.Path = path; } }
    internal static class HPS { internal static void A(System.Windows.Data.Binding binding, System.Windows.Data.BindingMode mode) { binding.Mode = mode; } }
    internal static class GPS { internal static void A(System.Windows.Data.Binding binding, System.Windows.Data.UpdateSourceTrigger trigger) { binding.UpdateSourceTrigger = trigger; } }
    internal static class FPS { internal static System.Windows.Data.BindingExpressionBase A(DependencyObject target, DependencyProperty property, System.Windows.Data.BindingBase binding) { return System.Windows.Data.BindingOperations.SetBinding(target, property, binding); } }
    internal static class NPS { internal static void A(DependencyObject target, DependencyProperty property) { System.Windows.Data.BindingOperations.ClearBinding(target, property); } }

    // The window's list of picked indices (SelectedIndices): clear and add.
    internal static class QPS { internal static void A(List<object> list) { list.Clear(); } }
    internal static class OPS { internal static void A(List<object> list, object item) { list.Add(item); } }

    // The conditions grid (a GridControl with a TableView) and the index picker (a checked ComboBoxEdit).
    internal static class ANS { internal static object A(DevExpress.Xpf.Grid.GridControl grid) { return grid.ItemsSource; } }
    internal static class FXR { internal static void A(FrameworkElement element, object value) { element.DataContext = value; } }
    internal static class FYR { internal static bool A(DevExpress.Xpf.Grid.TableView view) { return view.AllowEditing; } }
    internal static class PMS { internal static void A(DevExpress.Xpf.Grid.TableView view, bool value) { view.AllowEditing = value; } }
    internal static class ALS { internal static object A(DevExpress.Xpf.Editors.ComboBoxEdit editor) { return editor.SelectedItems; } }
    // The index picker's display text (GetSelectedIndexNames compares it: its summary names "chkCmbIndices's display text"; the
    // DevExpress stand-in shows it, CustomDisplayText applied, as the editor's Text).
    internal static class POS { internal static string A(DevExpress.Xpf.Editors.ComboBoxEdit editor) { return editor.Text; } }

    // The run request (OnScanRunRequest) raised with the scan's id, name and trade type.
    internal static class SOS { internal static void A(ScannerConditionDetWnd.OnScanRunRequestHandler handler, string scanId, string scanName, string tradeType) { handler(scanId, scanName, tradeType); } }

    // The box a key went to (the event's OriginalSource, read as a TextBox as ScannerConditionDetWnd's key handlers read it); an index's code.
    internal static class RAS { internal static object A(RoutedEventArgs e) { return e.OriginalSource; } }
    internal static class PTS { internal static string A(IndexCode index) { return index.Code; } }
}
