namespace A
{
    // Call forwarders of the main window's layout load and account switch (MainWindow.LoadLayout1_Click), each with the comments beside
    // its calls: MPU.A the text's length (the "length check", "names longer than 15 characters"), UKU.A the part of the text
    // from start for length ("cut to their first 12 characters"), RQBB.A the place of the last separator ("up to and
    // including the last separator"), HNX.A and BQZ.A whether the folder is there and its creation ("the target folder is
    // created if missing"), LKU.A the layout file opened again for reading, PDCB.A the tab host's overflow behaviour ("the
    // tab host always gets overflow behaviour 5"), VWU.A the empty action run through the dispatcher at the priority given
    // ("work already queued at higher priority runs first ... before the loop below reads them").
    internal static class MPU { internal static int A(string text) { return text.Length; } }
    internal static class UKU { internal static string A(string text, int start, int length) { return text.Substring(start, length); } }
    internal static class RQBB { internal static int A(string text, string value) { return text.LastIndexOf(value); } }
    internal static class HNX { internal static bool A(string path) { return System.IO.Directory.Exists(path); } }
    internal static class BQZ { internal static void A(string path) { System.IO.Directory.CreateDirectory(path); } }
    internal static class LKU { internal static System.IO.FileStream A(string path, System.IO.FileMode mode, System.IO.FileAccess access) { return System.IO.File.Open(path, mode, access); } }
    internal static class PDCB { internal static void A(ActiproSoftware.Windows.Controls.Docking.TabbedMdiHost host, ActiproSoftware.Windows.Controls.Docking.TabOverflowBehavior behavior) { host.TabOverflowBehavior = behavior; } }
    internal static class VWU { internal static void A(System.Windows.Threading.Dispatcher dispatcher, System.Windows.Threading.DispatcherPriority priority, System.Action action) { dispatcher.Invoke(priority, action); } }
}
