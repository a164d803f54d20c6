using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;

namespace A
{
    // Call forwarders of the main window's saved-layout load (MainWindow.LoadLayout1_Click), as the readable save and
    // remove of the same layouts (MainWindow.SaveLayout1_Click, RemoveLayout_Click) show them: the load-layout menu
    // button's Label is the current layout's name and its Tag ".\\" + the layout file's
    // name (MDCB.A and XIBB.A read and set the Label, "recorded by menu item text", "names longer than 15 characters are cut";
    // NBW.A and KMU.A read and set the Tag; CPV.A(text, 2) the text after the ".\\", as the remove's Tag.Substring(2)).
    // XJV.A whether the layout file is there ("if this file does not exist the handler returns early"); RRX.A the layout's name
    // (the file name without extension, the name of the folder the save writes beside it), ODCB.A the file's folder;
    // ZHBB.A and AIBB.A the user's and the common layout folders (FoldersPath's LayoutUserDefinedFolderPath and
    // LayoutCommonFolderPath, the two folders the layouts are listed from); QGW.A and YGU.A a folder's full path and its
    // case-blind form, as two folders are compared; ZTV.A whether a text holds another; QNU.A the message box
    // (text, caption, buttons, icon, focus) and RNU.A its caption, the product's name; HDV.A the dock site's tool windows and
    // BZAB.A whether one of them is there; SDCB.A and RDCB.A the dock site's layout read by the serializer from the file and
    // from its text; KKU.A and XKU.A the formatter that reads the file's text back (the binary formatter the main window's
    // layout files are read with, as SaveLayout1_Click writes them) and its read; QDCB.A the dock site's content, the tab host when it is one;
    // XZU.A a tool window's name (the key of the watch collections); ZLX.A and YIW.A whether a collection holds a key and its
    // value; NDCB.A the layout activity record and NVU.A its hand-over to the activity log (UATLogger.Log); WWU.B the main
    // window's dispatcher, which VWU.A runs the empty action through ("the panes from the new layout be in place").
    internal static class MDCB { internal static string A(RibbonMenuButton button) { return button.Label; } }
    internal static class XIBB { internal static void A(RibbonMenuButton button, string label) { button.Label = label; } }
    internal static class NBW { internal static object A(RibbonMenuButton button) { return button.Tag; } }
    internal static class KMU { internal static void A(RibbonMenuButton button, string tag) { button.Tag = tag; } }
    internal sealed partial class CPV { internal static string A(string text, int start) { return text.Substring(start); } }
    internal static class XJV { internal static bool A(string path) { return File.Exists(path); } }
    internal static class RRX { internal static string A(string path) { return Path.GetFileNameWithoutExtension(path); } }
    internal static class ODCB { internal static string A(string path) { return Path.GetDirectoryName(path); } }
    internal static class ZHBB { internal static string A(FoldersPath folders) { return folders.LayoutUserDefinedFolderPath; } }
    internal static class AIBB { internal static string A(FoldersPath folders) { return folders.LayoutCommonFolderPath; } }
    internal static class QGW { internal static string A(string path) { return Path.GetFullPath(path); } }
    internal static class YGU { internal static string A(string text) { return text.ToLowerInvariant(); } }
    internal static class ZTV { internal static bool A(string text, string value) { return text.Contains(value); } }
    internal static class QNU
    {
        internal static CustomMessageBox.MessageBoxResult A(string text, string caption, CustomMessageBox.MessageBoxButton button, CustomMessageBox.MessageBoxIcon icon, CustomMessageBox.SetButtonFocus focus)
        {
            return CustomMessageBox.Show(text, caption, button, icon, focus);
        }
    }
    internal static class RNU { internal static string A() { return A4B.B(); } }
    internal static class HDV { internal static ToolWindowCollection A(DockSite dockSite) { return dockSite.ToolWindows; } }
    internal static class BZAB { internal static bool A(ToolWindowCollection toolWindows, ToolWindow toolWindow) { return toolWindows.Contains(toolWindow); } }
    internal static class SDCB { internal static void A(DockSiteLayoutSerializer serializer, string path, DockSite dockSite) { serializer.LoadFromFile(path, dockSite); } }
    internal static class RDCB { internal static void A(DockSiteLayoutSerializer serializer, string layout, DockSite dockSite) { serializer.LoadFromString(layout, dockSite); } }
    internal static class KKU { internal static BinaryFormatter A() { return new BinaryFormatter(); } }
    internal static class XKU { internal static object A(BinaryFormatter formatter, Stream stream) { return formatter.Deserialize(stream); } }
    internal static class QDCB { internal static object A(DockSite dockSite) { return dockSite.Child; } }
    internal static partial class XZU { internal static string A(ToolWindow toolWindow) { return toolWindow.Name; } }
    internal static class ZLX { internal static bool A<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary.ContainsKey(key); } }
    internal static class YIW { internal static TValue A<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary[key]; } }
    internal static class NDCB { internal static UATLayOut A() { return new UATLayOut(); } }
    internal static class NVU { internal static void A(UATHeader record) { UATLogger.Log(record); } }
    internal static partial class WWU { internal static System.Windows.Threading.Dispatcher B(System.Windows.Window window) { return window.Dispatcher; } }
}
