using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Tools;

namespace A
{
    // Call forwarders of the main window's feedback, chat and ticket handlers (MainWindow.ShowFeedbackScreen, OpenChatWithUs, TrackMyTicket_Click), as MainWindow's readable
    // opening of the same screen (new WndErrorsScreen(), Owner = this, LoginUser = TradeTigerClient.Reference.IsLoggedIn,
    // OnSaveLayout += SaveLayout): GJCB.A the screen made, LFV.A its owner set, VAW.B the client's IsLoggedIn, FJCB.A and HJCB.A
    // the screen's SetRequiredControls(selection, isLoggedIn) and CameraIconClick(isLoggedIn), EJCB.A the layout save handed to its
    // OnSaveLayout; JCV.B WebLinks.OpenWebLink (the same owner, address, title, option shape); HDV.A the dock site's tool windows
    // (MainWindow.LoadLayout1_Click walks them as ToolWindows).
    internal static partial class GJCB { internal static WndErrorsScreen A() { return new WndErrorsScreen(); } }
    internal static partial class LFV { internal static void A(Window window, Window owner) { window.Owner = owner; } }
    internal static partial class VAW { internal static bool B(Pelralix.TradeTiger.TradeTigerClient client) { return client.IsLoggedIn; } }
    internal static partial class FJCB { internal static void A(WndErrorsScreen screen, string selection, bool isLoggedIn) { screen.SetRequiredControls(selection, isLoggedIn); } }
    internal static partial class HJCB { internal static void A(WndErrorsScreen screen, bool isLoggedIn) { screen.CameraIconClick(isLoggedIn); } }
    internal static partial class EJCB { internal static void A(WndErrorsScreen screen, WndErrorsScreen.OnSaveLayoutHandler handler) { screen.OnSaveLayout += handler; } }
    internal static partial class JCV { internal static void B(Window owner, string address, string title, string option) { WebLinks.OpenWebLink(owner, address, title, option); } }
}

namespace A
{
    // The layout save under the name MainWindow.ShowFeedbackScreen's SaveLayout calls it, VBBB.A(this, name, null): the main window, a sender
    // text and no event, the call shape of MainWindow.SaveLayout1_Click(sender, e) for the main layout; it writes the dock
    // site's layout (MainWindow.SaveMainLayout).
    internal static partial class VBBB { internal static void A(Pelralix.TradeTiger.MainWindow window, string sender, RoutedEventArgs e) { window.SaveMainLayout(); } }
}
