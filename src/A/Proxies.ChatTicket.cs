using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

namespace A
{
    // Call forwarders of the main window's Chat With Us handler (MainWindow.OpenChatWithUs): when the client is logged in
    // the chat link is built from runtime values, otherwise the fixed before-log-in link is used. YFU.A the login id (the
    // argument DftRequestDispatcher hands to DFTServer.SendRequest as loginID); ADV.A the logged-in customer's id; IJCB.A and
    // JJCB.A the logged-in chat links (WebLinks.LinkChatWithUsAfterLogin, and its commodity twin LinkChatwithAfterLoginComm).
    internal static partial class YFU { internal static string A() { return UserInfo.LoginID; } }
    internal sealed partial class ADV { internal static string A() { return UserInfo.CustomerID; } }
    internal static partial class IJCB { internal static string A(string customerId, string loginId) { return WebLinks.LinkChatWithUsAfterLogin(customerId, loginId); } }
    internal static partial class JJCB { internal static string A(string customerId) { return WebLinks.LinkChatwithAfterLoginComm(customerId); } }

    // Call forwarders of the Track My Ticket page (MainWindow.TrackMyTicket_Click): FQU.A the request the page is opened
    // with (the options' PostData, as TradeTigerClient's brokerage page posts its built request); KJCB.A that request's
    // action with the values given after it (none are given there).
    internal sealed partial class FQU { internal static void A(BrowserOptions options, string postData) { options.PostData = postData; } }
    internal static partial class KJCB { internal static string A(string action, string first, string second) { return string.Concat(action, first, second); } }
}

namespace A
{
    // Call forwarders of the quick access toolbar's clone (MainWindow.Ribbon_Clone): the properties the copy takes from its
    // source, each read (the inner call) and set on the copy (the outer call). A button's and a menu button's image: the
    // small image first, the large one when the small is null (QKCB/FKCB SmallImageSource, PKCB/EKCB LargeImageSource, set as
    // the copy's SmallImageSource by TRV/DKCB); their Label (NKCB/OKCB, BKCB/CKCB), ToolTipTitle (LKCB/MKCB, XJCB/YJCB) and
    // ToolTipDescription (JKCB/KKCB, ZJCB/AKCB); a menu item's ImageSource (SIBB/MJCB); the Header of a menu item or gallery
    // category (GOU/NZAB); the Visibility (KOU/YTU) and ToolTip (FHV/YEV) of any element; a gallery's MaxColumnCount
    // (UJCB/VJCB); a gallery item's Content (QJCB/RJCB), IsSelected (HAW/XFV) and Tag (DHV/AFV); a separator's Label (OJCB/PJCB).
    internal static partial class QKCB { internal static ImageSource A(RibbonButton button) { return button.SmallImageSource; } }
    internal static partial class PKCB { internal static ImageSource A(RibbonButton button) { return button.LargeImageSource; } }
    internal static partial class TRV { internal static void A(RibbonButton button, ImageSource image) { button.SmallImageSource = image; } }
    internal static partial class NKCB { internal static void A(RibbonButton button, string label) { button.Label = label; } }
    internal static partial class OKCB { internal static string A(RibbonButton button) { return button.Label; } }
    internal static partial class LKCB { internal static void A(RibbonButton button, string title) { button.ToolTipTitle = title; } }
    internal static partial class MKCB { internal static string A(RibbonButton button) { return button.ToolTipTitle; } }
    internal static partial class JKCB { internal static void A(RibbonButton button, string description) { button.ToolTipDescription = description; } }
    internal static partial class KKCB { internal static string A(RibbonButton button) { return button.ToolTipDescription; } }
    internal static partial class FKCB { internal static ImageSource A(System.Windows.Controls.Ribbon.RibbonMenuButton button) { return button.SmallImageSource; } }
    internal static partial class EKCB { internal static ImageSource A(System.Windows.Controls.Ribbon.RibbonMenuButton button) { return button.LargeImageSource; } }
    internal static partial class DKCB { internal static void A(System.Windows.Controls.Ribbon.RibbonMenuButton button, ImageSource image) { button.SmallImageSource = image; } }
    internal static partial class BKCB { internal static void A(System.Windows.Controls.Ribbon.RibbonMenuButton button, string label) { button.Label = label; } }
    internal static partial class CKCB { internal static string A(System.Windows.Controls.Ribbon.RibbonMenuButton button) { return button.Label; } }
    internal static partial class XJCB { internal static void A(System.Windows.Controls.Ribbon.RibbonMenuButton button, string title) { button.ToolTipTitle = title; } }
    internal static partial class YJCB { internal static string A(System.Windows.Controls.Ribbon.RibbonMenuButton button) { return button.ToolTipTitle; } }
    internal static partial class ZJCB { internal static void A(System.Windows.Controls.Ribbon.RibbonMenuButton button, string description) { button.ToolTipDescription = description; } }
    internal static partial class AKCB { internal static string A(System.Windows.Controls.Ribbon.RibbonMenuButton button) { return button.ToolTipDescription; } }
    internal static partial class SIBB { internal static void A(RibbonMenuItem item, ImageSource image) { item.ImageSource = image; } }
    internal static partial class MJCB { internal static ImageSource A(RibbonMenuItem item) { return item.ImageSource; } }
    internal static partial class GOU { internal static void A(HeaderedItemsControl control, object header) { control.Header = header; } }
    internal static partial class NZAB { internal static object A(HeaderedItemsControl control) { return control.Header; } }
    internal static partial class KOU { internal static void A(UIElement element, Visibility visibility) { element.Visibility = visibility; } }
    internal static partial class YTU { internal static Visibility A(UIElement element) { return element.Visibility; } }
    internal sealed partial class FHV { internal static void A(FrameworkElement element, object toolTip) { element.ToolTip = toolTip; } }
    internal static partial class YEV { internal static object A(FrameworkElement element) { return element.ToolTip; } }
    internal static partial class UJCB { internal static void A(RibbonGallery gallery, int count) { gallery.MaxColumnCount = count; } }
    internal static partial class VJCB { internal static int A(RibbonGallery gallery) { return gallery.MaxColumnCount; } }
    internal static partial class QJCB { internal static void A(RibbonGalleryItem item, object content) { item.Content = content; } }
    internal static partial class RJCB { internal static object A(RibbonGalleryItem item) { return item.Content; } }
    internal static partial class HAW { internal static void A(RibbonGalleryItem item, bool isSelected) { item.IsSelected = isSelected; } }
    internal static partial class XFV { internal static bool A(RibbonGalleryItem item) { return item.IsSelected; } }
    internal sealed partial class DHV { internal static void A(FrameworkElement element, object tag) { element.Tag = tag; } }
    internal sealed partial class AFV { internal static object A(FrameworkElement element) { return element.Tag; } }
    internal static partial class OJCB { internal static void A(RibbonSeparator separator, string label) { separator.Label = label; } }
    internal static partial class PJCB { internal static string A(RibbonSeparator separator) { return separator.Label; } }
}
