using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;

namespace A
{
    // Call forwarders of the main window's Track My Ticket handler (MainWindow.TrackMyTicket_Click), as MainWindow's readable opening
    // of a docked page of the same shape (OpenDPtoPledgeLink): IDV.A HelperMethods.CheckAndOpenHomePage(windows, key),
    // QYU.B HelperMethods.ActivateLayoutDocument(window, key, true), EFV.A HelperMethods.GetDefaultBrowserOptions(), DFV.A the
    // options' Url, MEBB.A their LayoutKey (the key checked above), CFV.A their LayoutTitle, VEV.A SetMessage(message, target
    // origin), KEBB.A HelperMethods.ShowBrowserWindow(owner, option, options, null, false).
    internal static class IDV { internal static bool A(ToolWindowCollection windows, string key) { return HelperMethods.CheckAndOpenHomePage(windows, key); } }
    internal static class QYU { internal static bool B(MainWindow window, string key, bool activate) { return HelperMethods.ActivateLayoutDocument(window, key, activate); } }
    internal sealed partial class EFV { internal static BrowserOptions A() { return HelperMethods.GetDefaultBrowserOptions(); } }
    internal sealed partial class DFV { internal static void A(BrowserOptions options, string url) { options.Url = url; } }
    internal static class MEBB { internal static void A(BrowserOptions options, string key) { options.LayoutKey = key; } }
    internal sealed partial class CFV { internal static void A(BrowserOptions options, string title) { options.LayoutTitle = title; } }
    internal static class VEV { internal static void A(BrowserOptions options, string message, string targetOrigin) { options.SetMessage(message, targetOrigin); } }
    internal static class KEBB { internal static void A(Window owner, string option, BrowserOptions options, object host, bool isPopup) { HelperMethods.ShowBrowserWindow(owner, option, options, host, isPopup); } }
}

namespace A
{
    // Call forwarders of the quick access toolbar's clone (MainWindow.Ribbon_Clone), the ones its comments and arguments
    // name: the clone event's source (SKCB, UJBB: InstanceToBeCloned), clone (TKCB read, LJCB set: CloneInstance) and
    // Handled (ZXAB); the type test (HRZ GetType, REU Type.GetTypeFromHandle, QEU ==); the controls made (RKCB, IKCB, GKCB,
    // XHBB, WJCB, TJCB, SJCB, VIBB: the declared type's constructor); the name read and set (XZU, BBW); the clicks and the
    // gallery's selection change wired (OZAB, HKCB, DOU, NJCB); the items (FOU Items, NOU Count, MOU [index], EOU Add);
    // the IsEnabled read that YQU sets (PGV).
    internal static class SKCB { internal static UIElement A(RibbonQuickAccessToolBarCloneEventArgs e) { return e.InstanceToBeCloned; } }
    internal static class UJBB { internal static UIElement A(RibbonQuickAccessToolBarCloneEventArgs e) { return e.InstanceToBeCloned; } }
    internal static class TKCB { internal static UIElement A(RibbonQuickAccessToolBarCloneEventArgs e) { return e.CloneInstance; } }
    internal static class LJCB { internal static void A(RibbonQuickAccessToolBarCloneEventArgs e, UIElement clone) { e.CloneInstance = clone; } }
    internal static class ZXAB { internal static void A(RoutedEventArgs e, bool handled) { e.Handled = handled; } }
    internal static class HRZ { internal static Type A(object value) { return value.GetType(); } }
    internal static class REU { internal static Type A(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); } }
    internal static class QEU { internal static bool A(Type left, Type right) { return left == right; } }
    internal static class RKCB { internal static RibbonButton A() { return new RibbonButton(); } }
    internal static class IKCB { internal static RibbonSplitButton A() { return new RibbonSplitButton(); } }
    internal static class GKCB { internal static RibbonMenuButton A() { return new RibbonMenuButton(); } }
    internal static class XHBB { internal static RibbonMenuItem A() { return new RibbonMenuItem(); } }
    internal static class WJCB { internal static RibbonGallery A() { return new RibbonGallery(); } }
    internal static class TJCB { internal static RibbonGalleryCategory A() { return new RibbonGalleryCategory(); } }
    internal static class SJCB { internal static RibbonGalleryItem A() { return new RibbonGalleryItem(); } }
    internal static class VIBB { internal static RibbonSeparator A() { return new RibbonSeparator(); } }
    internal static partial class XZU { internal static string A(FrameworkElement element) { return element.Name; } }
    internal sealed partial class BBW { internal static void A(FrameworkElement element, string name) { element.Name = name; } }
    internal static class OZAB { internal static void A(RibbonButton button, RoutedEventHandler handler) { button.Click += handler; } }
    internal static class HKCB { internal static void A(RibbonSplitButton button, RoutedEventHandler handler) { button.Click += handler; } }
    internal sealed partial class DOU { internal static void A(RibbonMenuItem item, RoutedEventHandler handler) { item.Click += handler; } }
    internal static class NJCB { internal static void A(RibbonGallery gallery, RoutedPropertyChangedEventHandler<object> handler) { gallery.SelectionChanged += handler; } }
    internal sealed partial class FOU { internal static ItemCollection A(ItemsControl control) { return control.Items; } }
    internal static class NOU { internal static int A(ItemCollection items) { return items.Count; } }
    internal static class MOU { internal static object A(ItemCollection items, int index) { return items[index]; } }
    internal sealed partial class EOU { internal static int A(ItemCollection items, object item) { return items.Add(item); } }
    internal static class PGV { internal static bool A(UIElement element) { return element.IsEnabled; } }

    // The clone's handlers (Ribbon_Clone): each holds its source and, as the comments there say, runs the source's own
    // action: a clone's click raises Click on the source button, split button or menu item; a gallery clone's selection
    // change raises SelectionChanged on the source gallery with the same values.
    internal sealed class AYT
    {
        internal RibbonButton cbk;
        internal void A(object sender, RoutedEventArgs e) { cbk.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, cbk)); }
    }
    internal sealed class BYT
    {
        internal RibbonSplitButton cbl;
        internal void A(object sender, RoutedEventArgs e) { cbl.RaiseEvent(new RoutedEventArgs(RibbonSplitButton.ClickEvent, cbl)); }
    }
    internal sealed class CYT
    {
        internal RibbonMenuItem cbm;
        internal void A(object sender, RoutedEventArgs e) { cbm.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent, cbm)); }
    }
    internal sealed class DYT
    {
        internal RibbonGallery cbn;
        internal void A(object sender, RoutedPropertyChangedEventArgs<object> e) { cbn.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, RibbonGallery.SelectionChangedEvent)); }
    }
    internal sealed class EYT
    {
        internal RibbonMenuItem cbo;
        internal void A(object sender, RoutedEventArgs e) { cbo.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent, cbo)); }
    }
}
