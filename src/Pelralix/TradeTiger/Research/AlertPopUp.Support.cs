using System;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// What the research alert pop-up (MainForm) calls.
    /// </summary>
    internal partial class MainForm
    {
        /// <summary>Shows the alert the pop-up was just filled with.</summary>
        private void ShowAlert() { ShowPopUp(); }

        /// <summary>Closes the pop-up (its close button); true once it is closed.</summary>
        private bool GetBooleanForAlertAccessApi()
        {
            Close();
            return true;
        }

        /// <summary>Shows the segment selected in the recommended list as the list's tip.</summary>
        private void UpdateBottomStatus(object sender, EventArgs e)
        {
            noResultLstRecommendForBuyDetail.ToolTip = noResultLstRecommendForBuyDetail.SelectedItem;
        }
    }

    public static partial class ResearchUtility
    {
        /// <summary>The text the pop-up shows for a call status: the status as the call names it.</summary>
        internal static string GetCallStatusText(string callStatus) { return callStatus; }
    }

    /// <summary>The research pop-up's log of failures: the program's log of the given events.</summary>
    internal static class MessageOutFeedUtility
    {
        internal static void PutMessageIntoOutFeed(GeneralEvents events, object sender, string message) { events.SendLog(sender, message); }
    }

    /// <summary>
    /// Hands a click on a research alert on to whoever shows the call (status, call id and scrip).
    /// </summary>
    internal sealed class IUIController
    {
        private static readonly IUIController instance = new IUIController();

        internal static IUIController GetInstance() { return instance; }

        internal event Action<string, string, string> CallEventRequested;

        internal void ShowCallEvent(string callStatus, string callId, string scripCode)
        {
            CallEventRequested?.Invoke(callStatus, callId, scripCode);
        }
    }

    internal static class ListBoxSelectionExtensions
    {
        /// <summary>A selection made without the left button down (the wheel or the keys).</summary>
        internal static bool IsWheelSelection(this ListBox list) { return Mouse.LeftButton == MouseButtonState.Released; }
    }

    /// <summary>The close alert's obfuscated show (F) and hide (G), handed on to the notifier's own.</summary>
    internal partial class ClosedCallPopup
    {
        private void F() { ShowPopUp(); }

        private void G() { HidePopUp(); }
    }

    /// <summary>The research task-bar notifier's show once it is filled ("set popup result").</summary>
    internal partial class ResearchTaskBarNotifier
    {
        private void PopupResult() { ShowPopUp(); }
    }

    /// <summary>The name and title the notifier shows for a research code: the code as the call names it.</summary>
    internal static class ResearchCallNames
    {
        internal static string GetCallName(string researchCode) { return researchCode; }

        internal static string GetCallTitle(string researchCode) { return researchCode; }
    }

    /// <summary>Hands the notifier's order click (symbol, result code, order) on to whoever places research orders.</summary>
    internal sealed class ResearchOrderManager
    {
        internal static readonly ResearchOrderManager Reference = new ResearchOrderManager();

        internal event Action<string, string, string> OrderRequested;

        internal void PlaceResearchOrder(string symbol, string resultCode, string orderId)
        {
            OrderRequested?.Invoke(symbol, resultCode, orderId);
        }
    }

    /// <summary>The research event the notifier's detail list raises on a click.</summary>
    internal static class ResearchEventSetting
    {
        internal static event Action<object, object, EventArgs> Raised;

        internal static void ResearchEvent(object sender, object item, EventArgs e)
        {
            Raised?.Invoke(sender, item, e);
        }
    }
}
