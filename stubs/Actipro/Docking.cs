// A plain stand-in for Actipro docking: windows and hosts hold what the code sets, and raise the events that its own calls cause; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;

namespace ActiproSoftware.Windows.Controls.Docking
{
    public enum DockingWindowState { Docked, Floating, Document, ActiveDocument, AutoHide }
    public enum Direction { Content, Left, Top, Right, Bottom }
    public enum FloatSizingBehavior { SizeToContent, ToContent, Content, ContentSizingOnly, ContentSizingAndFormSizing, DynamicallySizeWithContent, FitToParent, AutoSize, WidthAndHeight }
    /// <summary>Where a window may dock: anywhere (true) or nowhere (None, false).</summary>
    public struct AnchorableDockModes
    {
        readonly bool anywhere;
        AnchorableDockModes(bool anywhere) { this.anywhere = anywhere; }
        public static AnchorableDockModes None => default(AnchorableDockModes);
        public static implicit operator AnchorableDockModes(bool anywhere) => new AnchorableDockModes(anywhere);
        public static implicit operator bool(AnchorableDockModes modes) => modes.anywhere;
    }
    public enum ToolWindowKind { None, MarketWatch }
    public enum TabOverflowBehavior { }
    public enum PaintTheme { }

    public class DockingWindowEventArgs : CancelEventArgs
    {
        public DockingWindowEventArgs(DockingWindow window) { Window = window; }
        public DockingWindow Window { get; }
        public DockingWindow DockingWindow => Window;
    }

    /// <summary>
    /// The tool windows of a dock site, found by their Key; the site's windows of one state (FloatingWindows …) are a view
    /// of them, and a window added to the view joins the site in that state.
    /// </summary>
    public class ToolWindowCollection : ObservableCollection<ToolWindow>
    {
        readonly DockSite owner;
        readonly DockingWindowState? state;
        internal ToolWindowCollection(DockSite owner = null, DockingWindowState? state = null) { this.owner = owner; this.state = state; }
        protected override void InsertItem(int index, ToolWindow item)
        {
            base.InsertItem(index, item);
            if (state == null && owner != null) item.DockSite = owner;
            else if (state != null) { item.State = state.Value; if (!owner.ToolWindows.Contains(item)) owner.ToolWindows.Add(item); }
        }
        protected override void RemoveItem(int index) { if (owner != null && state == null) this[index].DockSite = null; base.RemoveItem(index); }
        public ToolWindow this[string key] => this.FirstOrDefault(w => w.Key == key) ?? throw new KeyNotFoundException(key);
        public bool Contains(string key) => this.Any(w => w.Key == key);
        public bool ContainsKey(string key) => Contains(key);
        public bool ToolWindowExists(string key) => Contains(key);
        public bool IsToolWindowOpen(string key) => this.Any(w => w.Key == key && w.IsOpen);
        public ToolWindow GetToolWindow(string key) => this.FirstOrDefault(w => w.Key == key);
        public ToolWindow FindToolWindow(string key) => GetToolWindow(key);
    }

    public class DockSite : Decorator
    {
        public DockSite() { ToolWindows = new ToolWindowCollection(this); }

        public ToolWindowCollection ToolWindows { get; }
        public ToolWindowCollection Windows => ToolWindows;
        public ToolWindowCollection Tabs => ToolWindows;
        public IEnumerable<DockingWindow> DockingWindows => ToolWindows;
        public ToolWindowCollection FloatingWindows => InState(DockingWindowState.Floating);
        public ToolWindowCollection DocumentWindows => InState(DockingWindowState.Document);
        public ToolWindowCollection Documents => DocumentWindows;
        public ToolWindowCollection MdiWindows => DocumentWindows;
        public DockingWindow ActiveWindow { get; internal set; }
        public ToolWindow PrimaryDocument => ActiveWindow is ToolWindow w && w.State == DockingWindowState.Document ? w : DocumentWindows.FirstOrDefault();
        public ToolWindow SelectedTabWindow => PrimaryDocument;

        public DockingWindow this[string key] => ToolWindows[key];
        public bool ContainsKey(string key) => ToolWindows.Contains(key);
        public void Add(ToolWindow window) { if (!ToolWindows.Contains(window)) ToolWindows.Add(window); }
        public void AddToolWindow(ToolWindow window) => Add(window);
        public ToolWindow ValueById(string key) => ToolWindows[key];
        public ToolWindow FindDockSiteChild(string key) => ToolWindows.GetToolWindow(key);
        public bool IsDocumentOpen(string key) => DocumentWindows.IsToolWindowOpen(key);
        public void Open(ToolWindow window) { Add(window); window.Activate(); }

        public static ToolWindow GetToolWindow(DockSite dockSite, string key) => dockSite.ToolWindows.GetToolWindow(key);
        public static bool GetIsToolWindowOpened(DockSite dockSite, string key) => dockSite.ToolWindows.IsToolWindowOpen(key);
        public static ToolWindowCollection GetDockedToolWindows(DockSite dockSite) => dockSite.ToolWindows;
        public static bool CloseWindow(DockingWindow window) => window.Close();
        public static Size GetControlSize(FrameworkElement element) => new Size(element.ActualWidth, element.ActualHeight);

        public event EventHandler<DockingWindowEventArgs> WindowClosing, DockingWindowClosed, DockingWindowActivated;

        ToolWindowCollection InState(DockingWindowState state) { var c = new ToolWindowCollection(this, state); foreach (var w in ToolWindows.Where(w => w.State == state)) c.Add(w); return c; }

        internal bool OnClosing(DockingWindow window) { var e = new DockingWindowEventArgs(window); WindowClosing?.Invoke(this, e); return !e.Cancel; }
        internal void OnClosed(DockingWindow window) => DockingWindowClosed?.Invoke(this, new DockingWindowEventArgs(window));
        internal void OnActivated(DockingWindow window) { ActiveWindow = window; DockingWindowActivated?.Invoke(this, new DockingWindowEventArgs(window)); }
    }

    /// <summary>A window of a dock site: its key, title and state.</summary>
    public abstract class DockingWindow : ContentControl
    {
        public DockSite DockSite { get; internal set; }
        string key;
        /// <summary>The key the dock site finds the window by: the one given, else its Name, else its Tag text.</summary>
        public string Key { get => key ?? (string.IsNullOrEmpty(Name) ? Tag as string : Name); set => key = value; }
        public string Title { get; set; }
        public DockingWindowState State { get; set; }
        public bool IsOpen { get; set; }
        public bool IsActive => DockSite != null && DockSite.ActiveWindow == this;

        /// <summary>Opens the window (it shows again in its place) without activating it.</summary>
        public void Open() { IsOpen = true; }
        public void Activate() => Activate(true);
        /// <summary>Opens the window and makes it the selected tab of its place and the dock site's active window.</summary>
        public void Activate(bool focus) { IsOpen = true; if (this is ToolWindow tab) tab.IsSelected = true; DockSite?.OnActivated(this); if (focus) Focus(); }

        /// <summary>Closes the window unless a WindowClosing handler cancels it; returns whether it closed.</summary>
        public bool Close()
        {
            if (DockSite != null && !DockSite.OnClosing(this)) return false;
            IsOpen = false;
            var site = DockSite;
            if (site != null && site.ActiveWindow == this) site.ActiveWindow = null;
            site?.OnClosed(this);
            return true;
        }
    }

    /// <summary>A tool window: the settings the code gives it are held as they are; docking and floating only change its State, place and size.</summary>
    public class ToolWindow : DockingWindow
    {
        public bool? CanClose { get; set; }
        public bool? CanAutoHide { get; set; }
        public bool? CanPin { get; set; }
        public bool? IsExternalizable { get; set; }
        public bool? IsDetachable { get; set; }
        public bool? IsSelectable { get; set; }
        public bool? IsLinkable { get; set; }
        public bool? IsOptionsEnabled { get; set; }
        public bool? IsMaximized { get; set; }
        public bool AcceptsActivation { get; set; }
        public bool AllowClose { get; set; }
        public bool AllowCompact { get; set; }
        public bool AllowDockBottom { get; set; }
        public bool AllowDockLeft { get; set; }
        public bool AllowDockRight { get; set; }
        public bool AllowDockTabbed { get; set; }
        public bool AllowDockTop { get; set; }
        public bool AllowDrag { get; set; }
        public bool AllowFloat { get; set; }
        public bool AllowHide { get; set; }
        public bool AllowMaximize { get; set; }
        public bool AllowMinimize { get; set; }
        public bool AllowPin { get; set; }
        public bool AllowReposition { get; set; }
        public bool AllowResize { get; set; }
        public bool AreTabsVisible { get; set; }
        public bool AutoHideEnabled { get; set; }
        public bool CanActivate { get; set; }
        public bool CanAttach { get; set; }
        public bool CanBecomeDocument { get; set; }
        public bool CanBorderDock { get; set; }
        public bool CanDockAsDocument { get; set; }
        public bool CanDockAsMdiDocument { get; set; }
        public bool CanDockAsTabbedDocument { get; set; }
        public bool CanDockAsToolWindow { get; set; }
        public bool CanDockBottom { get; set; }
        public bool CanDockInDocumentHost { get; set; }
        public bool CanDockInToolHost { get; set; }
        public bool CanDockInToolHosts { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockSolid { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanDocumentHost { get; set; }
        public bool CanDrag { get; set; }
        public bool CanFloat { get; set; }
        public bool CanHide { get; set; }
        public bool CanMax { get; set; }
        public bool CanMaximize { get; set; }
        public bool CanMin { get; set; }
        public bool CanMove { get; set; }
        public bool CanRaft { get; set; }
        public bool CanResize { get; set; }
        public bool CanResizeHorizontally { get; set; }
        public bool CanResizeVertically { get; set; }
        public bool CanSplitWhenDockedInToolWindowHost { get; set; }
        public bool CanStayOpen { get; set; }
        public bool CanTogglePinState { get; set; }
        public bool DisplayPreviewWhenDragging { get; set; }
        public bool EnableShowContextMenu { get; set; }
        public bool Flash { get; set; }
        public bool HasTitleBar { get; set; }
        public bool IsAutoHideAnimationSuspended { get; set; }
        public bool IsAutoHideable { get; set; }
        public bool IsHeaderVisible { get; set; }
        public bool IsHidden { get; set; }
        public bool IsSelected { get; set; }
        public bool IsSplitPane { get; set; }
        public bool IsTransparentBackgroundEnabled { get; set; }
        public bool ShowInWindowsMenu { get; set; }
        public AnchorableDockModes AllowDock { get; set; }
        public int ConsistentDimensionToken { get; set; }
        public int ConstraintSize { get; set; }
        public int ContextMenuCommandID { get; set; }
        public int ImageIndex { get; set; }
        public int MdiTabIndex { get; set; }
        public int ToolTipIndex { get; set; }
        public double MinimumHeight { get; set; }
        string caption;
        /// <summary>The caption the window shows: the one given, else its title.</summary>
        public string Caption { get => caption ?? Title; set => caption = value; }
        public string ContentId { get; set; }
        public string Description { get; set; }
        public string PersistenceKey { get; set; }
        public string SerializationKey { get; set; }
        public string TabHeader { get; set; }
        public string TabText { get; set; }
        public string ToolTipSource { get; set; }
        public string ToolTipTitle { get; set; }
        public string XmlTagName { get; set; }
        public object Header { get; set; }
        public PaintTheme PaintTheme { get; set; }
        public ToolWindowKind ToolWindowKind { get; set; }
        public WindowState WindowState { get; set; }
        public FloatSizingBehavior FloatSizingBehavior { get; set; }
        public FloatSizingBehavior FloatingSizingBehavior { get => FloatSizingBehavior; set => FloatSizingBehavior = value; }
        public void SetFloatSizingBehavior(FloatSizingBehavior behavior) => FloatSizingBehavior = behavior;

        /// <summary>Where the window floats, and its floating size.</summary>
        public Point? Location { get; set; }
        public Point FloatingLocation { get => Location ?? default(Point); set => Location = value; }
        public Point FloatingWindowLocationPreference { get => FloatingLocation; set => FloatingLocation = value; }
        public Point DockedLocation { get; set; }
        public Size FloatingSize { get; set; }

        public Guid Guid { get; internal set; } = Guid.NewGuid();
        public Guid UniqueId => Guid;
        public Guid GetWindowGuid() => Guid;
        public string GetWindowKey() => Key;
        public string GetKey() => Key;
        public object GetContent() => Content;
        public object GetWindowContent() => Content;

        /// <summary>Set when the window was made by DockSiteLayoutSerializer from a saved layout, with the value saved beside its key.</summary>
        public bool ReportFromLayout() => IsFromLayout;
        public string GetAdditionalValue() => AdditionalValue;
        internal bool IsFromLayout;
        internal string AdditionalValue;

        /// <summary>Whether the window is pinned (not auto-hidden).</summary>
        public bool IsPinned { get => State != DockingWindowState.AutoHide; set { if (value && State == DockingWindowState.AutoHide) State = DockingWindowState.Docked; else if (!value) State = DockingWindowState.AutoHide; } }
        public bool IsFloating { get => State == DockingWindowState.Floating; set => State = value ? DockingWindowState.Floating : DockingWindowState.Docked; }
        public bool IsAutoHidden => State == DockingWindowState.AutoHide;
        public bool IsTabbedDocumentHost => State == DockingWindowState.Document;
        public DockingWindowState TabbedDocumentState => IsTabbedDocumentHost && IsActive ? DockingWindowState.ActiveDocument : State;
        public bool IsSelectedTab => IsSelected;

        public void RenameToolWindow(string title) => Title = title;
        public void AlertOccured(string message) => Flash = true;
        public void ForceIsActive() => Activate();
        public void FocusDefaultElement() => Focus();
        public void Show() => Activate();
        public void ShowToolWindow() => Activate();
        public void BringToFront(ToolWindow window) => window.Activate();

        /// <summary>Docks the window into target: into its content area as a document, otherwise as a docked window.</summary>
        public void Dock(FrameworkElement target, Direction direction)
        {
            (target as DockSite ?? DockSite)?.Add(this);
            State = direction == Direction.Content && !(target is DockSite) ? DockingWindowState.Document : DockingWindowState.Docked;
            IsOpen = true;
        }
        public void DockTo(FrameworkElement target, Direction direction) => Dock(target, direction);
        public void Open(FrameworkElement target, Direction direction) { Dock(target, direction); Activate(); }

        public void InitializeFloatingWindow(Point location, Size size) { Location = location; FloatingSize = size; }
        public void SetFloatingWindowSize(Point location, Size size) => InitializeFloatingWindow(location, size);
        public void Float(Point location, Size size) { InitializeFloatingWindow(location, size); State = DockingWindowState.Floating; IsOpen = true; }
        public void Float(Point location, FloatSizingBehavior behavior) { FloatSizingBehavior = behavior; Float(location, FloatingSize); }
        public void ShowWindow(Point location, Size size) { Float(location, size); Activate(); }
        /// <summary>Floats the window at size, centred over its dock site (at location while the site has no size yet).</summary>
        public void CenterToContainer(Point location, Size size)
        {
            if (DockSite != null && DockSite.ActualWidth > 0)
                location = new Point((DockSite.ActualWidth - size.Width) / 2, (DockSite.ActualHeight - size.Height) / 2);
            Float(location, size);
        }

        /// <summary>The local value of property, or defaultValue while it has none.</summary>
        public T TryGetValue<T>(DependencyProperty property, T defaultValue) { var value = ReadLocalValue(property); return value == DependencyProperty.UnsetValue ? defaultValue : (T)value; }
    }

    /// <summary>Where a window floats: its top-left position (a Point?) and the tab group that hosts it (the window itself here).</summary>
    public static class FloatingWindowUtility
    {
        public static readonly DependencyProperty HostFloatingWindowTopLeftPositionKey =
            DependencyProperty.RegisterAttached("HostFloatingWindowTopLeftPosition", typeof(Point?), typeof(FloatingWindowUtility));
        public static ToolWindow GetHostTabGroup(ToolWindow window) => window;
    }

    public static class DockSiteWindowCommands
    {
        public static bool CloseWindow(DockingWindow window) => window.Close();
    }

    public class ToolWindowContainer : ItemsControl
    {
        public IList<ToolWindow> ToolWindows => Items.OfType<ToolWindow>().ToList();
        public FloatSizingBehavior FloatSizingBehavior { get; set; }
        public DockPanel TitleBar { get; } = new DockPanel();
        public DependencyObject GetFirstDescendant(string name, DependencyObject root) => LogicalTreeHelper.FindLogicalNode(root, name);
        public DependencyObject FindVisualChild(string name, DependencyObject root) => GetFirstDescendant(name, root);
    }
    public class TabbedMdiContainer : Selector { }
    public class TabbedMdiHost : ContentControl
    {
        public TabOverflowBehavior TabOverflowBehavior { get; set; }
    }
    public class SplitContainer : StackPanel { }
    public class Workspace : ContentControl { }
    public class RaftingHost : ContentControl { }
    public class RaftingWindow : Window { }
}
namespace ActiproSoftware.Windows.Controls.Docking.Primitives
{
    public class TitleBarButton : System.Windows.Controls.Primitives.ToggleButton { }
}
namespace ActiproSoftware.Windows.Controls.Docking.Serialization
{
    public enum DockSiteSerializationBehavior { ToolWindowsOnly }
    public enum DockingWindowDeserializationBehavior { AutoCreate }

    /// <summary>Saves the tool windows of a dock site (key, title, state, id and the text of their Tag) as XML, and loads them back,
    /// making the windows the dock site lacks; each loaded window answers ReportFromLayout() with true.</summary>
    public class DockSiteLayoutSerializer
    {
        public DockSiteSerializationBehavior SerializationBehavior { get; set; }
        public DockingWindowDeserializationBehavior DocumentWindowDeserializationBehavior { get; set; }
        public DockingWindowDeserializationBehavior ToolWindowDeserializationBehavior { get; set; }

        public string SaveToString(DockSite dockSite) => new XElement("DockSiteLayout", dockSite.ToolWindows.Select(w => new XElement("ToolWindow",
            new XAttribute("Key", w.Key ?? ""), new XAttribute("Title", w.Title ?? ""), new XAttribute("State", w.State), new XAttribute("IsOpen", w.IsOpen),
            new XAttribute("Guid", w.Guid), new XAttribute("Value", w.Tag as string ?? w.GetAdditionalValue() ?? "")))).ToString();
        public void SaveToFile(string path, DockSite dockSite) => File.WriteAllText(path, SaveToString(dockSite));

        public void LoadFromString(string layout, DockSite dockSite)
        {
            foreach (var e in XElement.Parse(layout).Elements("ToolWindow"))
            {
                var key = (string)e.Attribute("Key");
                var window = dockSite.ToolWindows.GetToolWindow(key);
                if (window == null) dockSite.Add(window = new ToolWindow { Key = key });
                window.Title = (string)e.Attribute("Title");
                window.State = (DockingWindowState)Enum.Parse(typeof(DockingWindowState), (string)e.Attribute("State"));
                window.IsOpen = (bool)e.Attribute("IsOpen");
                window.Guid = (Guid)e.Attribute("Guid");
                window.AdditionalValue = (string)e.Attribute("Value");
                window.IsFromLayout = true;
            }
        }
        public void LoadFromFile(string path, DockSite dockSite) => LoadFromString(File.ReadAllText(path), dockSite);
    }
}
