using System.IO;
using System.Reflection;
using System.Text;

namespace A
{
    // The call each proxy in EncryptedStrings stands for, read off its callers (the same table
    // lookup the program makes in the open elsewhere): the resource named by the assembly's name twice,
    // read as UTF-16 and interned.
    internal static class WSZ { internal static Assembly A() { return Assembly.GetExecutingAssembly(); } }
    internal static class VSZ { internal static AssemblyName A(Assembly assembly) { return assembly.GetName(); } }
    internal static class CTZ { internal static string A(AssemblyName name) { return name.Name; } }
    internal static class TKZ { internal static string A(string first, string second) { return string.Concat(first, second); } }
    internal static class BTZ { internal static Stream A(Assembly assembly, string name) { return assembly.GetManifestResourceStream(name); } }
    internal static class FTZ { internal static Encoding A() { return Encoding.Unicode; } }
    internal static class ETZ { internal static string A(Encoding encoding, byte[] data, int offset, int length) { return encoding.GetString(data, offset, length); } }
    internal static class DTZ { internal static string A(string text) { return string.Intern(text); } }
    // The calls DebuggerDetector and ProjectResources make through proxies, read off their callers.
    internal static class WRZ { internal static int A(string first, string second, bool ignoreCase) { return string.Compare(first, second, ignoreCase); } }
    internal static class YRZ { internal static StringBuilder A(int capacity) { return new StringBuilder(capacity); } }
    internal static class XRZ { internal static int A(StringBuilder builder) { return builder.Capacity; } }
    internal static class XJZ { internal static string A(StringBuilder builder) { return builder.ToString(); } }
    internal static class ZRZ { internal static System.Exception A(string message) { return new System.Exception(message); } }
    internal static class ESZ { internal static bool A() { return System.Diagnostics.Debugger.IsAttached; } }
    internal static class DSZ { internal static int A(DebuggerDetector.IsDebuggerPresentDelegate isDebuggerPresent) { return isDebuggerPresent(); } }
    internal static class CSZ { internal static bool A(System.IntPtr first, System.IntPtr second) { return first != second; } }
    internal static class BSZ { internal static int A(DebuggerDetector.CheckRemoteDebuggerPresentDelegate check, System.IntPtr process, ref int isPresent) { return check(process, ref isPresent); } }
    internal static class ASZ { internal static int A(DebuggerDetector.EnumWindowsDelegate enumWindows, DebuggerDetector.EnumWindowsProcDelegate callback, System.IntPtr lParam) { return enumWindows(callback, lParam); } }
    internal static class LRZ { internal static System.Resources.ResourceManager A(string baseName, Assembly assembly) { return new System.Resources.ResourceManager(baseName, assembly); } }
    internal static class MRZ { internal static Assembly A(System.Type type) { return type.Assembly; } }
    internal static class BLZ { internal static System.Type A(System.RuntimeTypeHandle handle) { return System.Type.GetTypeFromHandle(handle); } }
}
