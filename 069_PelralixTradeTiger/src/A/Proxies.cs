using System.Reflection;
using Pelralix.TradeTiger.Global;

namespace A
{
    // Call forwarders of the browser windows (PMT, VMT) and the start: each one hands its arguments to the member named in its body.
    internal static class TWD { internal static bool IsAssemblyx86(Assembly assembly) { return assembly.GetName().ProcessorArchitecture == ProcessorArchitecture.X86; } }
}
