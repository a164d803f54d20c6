using System.Reflection;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;

namespace A
{
    // Call forwarders of the browser windows (PMT, VMT) and the start: each one hands its arguments to the member named in its body.
    internal static class TWD { internal static bool IsAssemblyx86(Assembly assembly) { return assembly.GetName().ProcessorArchitecture == ProcessorArchitecture.X86; } }
    internal static class A4B { internal static string B() { return Constants.ProductName; } }
    internal static class WB5Log { internal static void Reference(string message) { GeneralEvents.Reference.LogEvent(message); } }
    internal sealed class CSR
    {
        internal static readonly CSR Instance = new CSR();
        // The user's Yes to the question; No (or Yes when defaultYes) has the focus.
        internal bool IsConfirmed(string question, bool defaultYes)
        {
            return CustomMessageBox.Show(question, A4B.B(), CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, defaultYes ? CustomMessageBox.SetButtonFocus.First : CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.MessageBoxResult.Yes;
        }
    }
}
