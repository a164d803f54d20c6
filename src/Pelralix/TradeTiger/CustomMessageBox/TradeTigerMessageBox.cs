/*
 * Static entry points that build a CustomMessageBox (or, for the radio variant, a
 * CustomRadioMsgBox), give it an owner window, show it modally and return the user's answer once
 * it closes. Every entry point sets Keyboard.DefaultRestoreFocusMode to Auto just before
 * ShowDialog and back to None afterwards, so the setting holds only while a box is open. Every
 * CustomMessageBox built here sends its link clicks through MessageBoxWindow_OnOpenLink to the
 * static OnOpenLink event, so one subscriber receives links from all of those boxes. The owner is
 * Utility.WPFParent unless ShowMsg gets a live caller window or the three-argument Show overload
 * finds SetCurrentParent set.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Pelralix.TradeTiger.CustomMessageBox
{
    public class TradeTigerMessageBox
    {
        /// <summary>
        /// Signature for link handlers; the string is the link source that the box reports.
        /// </summary>
        public delegate void OnOpenLinkHander(string source);
        /// <summary>
        /// Static multicast backing delegate for OnOpenLink, shared by every box this class builds.
        /// </summary>
        private static OnOpenLinkHander onOpenLinkHandler;
        /// <summary>
        /// Used as the owner only by the Show overload that takes text, title and buttons, and only
        /// when it is non-null; all other entry points ignore it.
        /// </summary>
        public static Window SetCurrentParent;
        /// <summary>
        /// The custom add and remove combine handlers into the static delegate, so a subscription
        /// stays in place until it is removed.
        /// </summary>
        static public event OnOpenLinkHander  OnOpenLink
        {
            add { onOpenLinkHandler += value; }
            remove { onOpenLinkHandler -= value; }
        }
        public TradeTigerMessageBox()
        { // do nothing here
        }

        /// <summary>
        /// Fullest Show overload: the caller picks the buttons, the icon and the button that starts
        /// with focus, while the owner is always Utility.WPFParent.
        /// </summary>
        public static CustomMessageBox.MessageBoxResult Show(string msgboxText, string msgboxTitle, CustomMessageBox.MessageBoxButton msgboxType, CustomMessageBox.MessageBoxIcon msgboxIcon, CustomMessageBox.SetButtonFocus buttonFocus = CustomMessageBox.SetButtonFocus.None)
        {
            // With Auto, WPF restores keyboard focus to the last focused element when a window is
            // activated again; the value is set back to None once ShowDialog returns.
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxText, msgboxTitle, msgboxType, msgboxIcon, buttonFocus);
            // Forwards this box's link clicks to the static OnOpenLink subscribers.
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            MessageBoxWindow.Owner = Utility.WPFParent;
            
            // ShowDialog blocks until the box closes, so Action is read after the user
            // has answered.
            MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;

            // Action holds the result of the button the user chose in the closed box.
            return MessageBoxWindow.Action;
        }
        /// <summary>
        /// Show Shortest a UI For MessageBox
        /// </summary>
        /// <param name="msgboxText"></param>
        /// <param name="msgboxTitle"></param>
        /// <param name="msgboxType"></param>
        /// <param name="msgboxIcon"></param>
        /// <param name="window"></param>
        /// <returns></returns>
        public static CustomMessageBox.MessageBoxResult ShowMsg(string msgboxText, string msgboxTitle, CustomMessageBox.MessageBoxButton msgboxType, CustomMessageBox.MessageBoxIcon msgboxIcon, Window window = null)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxText, msgboxTitle, msgboxType, msgboxIcon, CustomMessageBox.SetButtonFocus.None);
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            try
            {
                // The caller's window becomes the owner only if it is non-null and still has a
                // native handle; for example, a window that is already closed falls back to
                // Utility.WPFParent.
                if (window != null && !isWindowClosed(window))
                {

                    MessageBoxWindow.Owner = window;
                }
                else
                    MessageBoxWindow.Owner = Utility.WPFParent;


                MessageBoxWindow.ShowDialog();
                System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            }
            catch (Exception ex)
            {
                // A failure while setting the owner or showing the box is logged and not rethrown;
                // Action is still read from the box and returned.
                GeneralEvents.Reference.PublishDebugLog("Something went wrong in show msg.", ex.Message + ex.StackTrace);
            }

            return MessageBoxWindow.Action;
        }

        private static bool isWindowClosed(Window window)
        {
            // WindowInteropHelper.Handle is IntPtr.Zero when the window has no native window, so
            // this also returns true for a window that has never been shown.
            return new WindowInteropHelper(window).Handle == IntPtr.Zero;
        }

        /// <summary>
        /// Short form with an OK button and the Information icon; the owner is always
        /// Utility.WPFParent.
        /// </summary>
        public static CustomMessageBox.MessageBoxResult Show(string msgboxText, string msgboxTitle)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxText, msgboxTitle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            MessageBoxWindow.Owner = Utility.WPFParent;
           
            MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            return MessageBoxWindow.Action;
        }

        public static CustomMessageBox.MessageBoxResult Show(string msgboxText)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            // Same as the text-and-title form, but with an empty title.
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxText, "", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            MessageBoxWindow.Owner = Utility.WPFParent;
            
            MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            return MessageBoxWindow.Action;
        }

        /// <summary>
        /// For Modify MessageBox
        /// </summary>
        /// <param name="msgboxText"></param>
        /// <param name="msgboxTitle"></param>
        /// <param name="msgBoxBtn"></param>
        /// <returns></returns>
        public static CustomMessageBox.MessageBoxResult Show(string msgboxText, string msgboxTitle, CustomMessageBox.MessageBoxButton msgBoxBtn)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxText, msgboxTitle, msgBoxBtn, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            // SetCurrentParent takes precedence here over Utility.WPFParent.
            MessageBoxWindow.Owner = SetCurrentParent != null ? SetCurrentParent : Utility.WPFParent;
           MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            return MessageBoxWindow.Action;
        }


        /// <summary>
        /// Shows a message whose text is a hyperlink
        /// </summary>
        /// <param name="msgboxText"></param>
        /// <param name="msgboxTitle"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static CustomMessageBox.MessageBoxResult ShowHyperLinkMsg(string msgboxText, string msgboxTitle, string source)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxText, msgboxTitle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            // MySource is static on CustomMessageBox, so every box shares it and it holds the last
            // link set here.
            CustomMessageBox.MySource = source;
            MessageBoxWindow.Owner = Utility.WPFParent;
            // IsHyperLinkMsg is set before ShowDialog, so the box is already in link mode when it
            // is displayed.
            MessageBoxWindow.IsHyperLinkMsg = true;
            MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            return MessageBoxWindow.Action;
        }

        /// <summary>
        /// Relays a box's link source to the static subscribers; if nobody subscribed, the click is
        /// dropped.
        /// </summary>
        private static void MessageBoxWindow_OnOpenLink(string source)
        {
            if (onOpenLinkHandler != null)
                onOpenLinkHandler(source);
        }


        /// <summary>
        /// Builds the box from a CustomMsg instead of plain text, with an OK button and the
        /// Information icon.
        /// </summary>
        public static CustomMessageBox.MessageBoxResult ShowCustomMsg(string msgboxTitle, CustomMsg customMsg)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxTitle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, customMsg);
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            MessageBoxWindow.Owner = Utility.WPFParent;
            MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            return MessageBoxWindow.Action;
        }
        /// <summary>
        /// Returns the closed box itself rather than its Action, so the caller reads the result or
        /// any other member from it.
        /// </summary>
        public static CustomMessageBox ShowCustomMsg(string msgboxTitle, CustomMessageBox.MessageBoxButton msgButton, CustomMsg customMsg)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            CustomMessageBox MessageBoxWindow = new CustomMessageBox(msgboxTitle, msgButton, CustomMessageBox.MessageBoxIcon.Information, customMsg);
            MessageBoxWindow.OnOpenLink += MessageBoxWindow_OnOpenLink;
            MessageBoxWindow.Owner = Utility.WPFParent;
            MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            return MessageBoxWindow;
        }

        /// <summary>
        /// This Msg is intended to be showned with radio toggle to not ask again
        /// </summary>
        /// <param name="msgboxTitle"></param>
        /// <param name="message"></param>
        /// <param name="btn2Content"></param>
        /// <returns></returns>
        public static bool ShowRadioCustomMsg(string msgboxTitle,string message,string btn2Content)
        {
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.Auto;
            // This box is not subscribed to the link relay, so it raises no OnOpenLink events.
            CustomRadioMsgBox MessageBoxWindow = new CustomRadioMsgBox(msgboxTitle, message, btn2Content);
            MessageBoxWindow.Owner = Utility.WPFParent;
            MessageBoxWindow.ShowDialog();
            System.Windows.Input.Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
            // DialogResult is a nullable bool; only an explicit true gives true, while false or
            // null (closed without a result) gives false.
            if (MessageBoxWindow.DialogResult == true)
                return true;

            return false;
        }
    }
}
