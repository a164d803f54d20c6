using System.IO;
using System.Reflection;
using System.Text;

namespace A
{
    // The call each proxy in EncryptedStrings stands for, read off its callers (the same table
    // lookup other parts make in the open): the resource named by the assembly's name twice,
    // read as UTF-16 and interned.
    internal static class WSZ { internal static Assembly A() { return Assembly.GetExecutingAssembly(); } }
    internal static class VSZ { internal static AssemblyName A(Assembly assembly) { return assembly.GetName(); } }
    internal static class CTZ { internal static string A(AssemblyName name) { return name.Name; } }
    internal static class TKZ { internal static string A(string first, string second) { return string.Concat(first, second); } }
    internal static class BTZ { internal static Stream A(Assembly assembly, string name) { return assembly.GetManifestResourceStream(name); } }
    internal static class FTZ { internal static Encoding A() { return Encoding.Unicode; } }
    internal static class ETZ { internal static string A(Encoding encoding, byte[] data, int offset, int length) { return encoding.GetString(data, offset, length); } }
    internal static class DTZ { internal static string A(string text) { return string.Intern(text); } }
}
