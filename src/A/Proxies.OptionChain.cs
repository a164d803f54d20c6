using System;
using System.ComponentModel;
using System.Reflection;

namespace A
{
    // The call each proxy of the option chain's converters stands for, read off its callers.
    internal sealed partial class DCCB { internal static string A(object value) { return value.ToString(); } }
    internal sealed partial class AIDB { internal static float A(string text) { return float.Parse(text); } }
    internal sealed partial class EVCB { internal static string A(ref float value, string format) { return value.ToString(format); } }
    internal sealed partial class LCCB { internal static string A(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); } }
    internal sealed partial class IHCB { internal static NotImplementedException A() { return new NotImplementedException(); } }
    internal sealed partial class FACB { internal static Type A(object value) { return value.GetType(); } }
    internal sealed partial class ZHDB { internal static FieldInfo A(Type type, string name) { return type.GetField(name); } }
    internal sealed partial class YHDB { internal static object[] A(FieldInfo field, bool inherit) { return field.GetCustomAttributes(inherit); } }
    internal sealed partial class XHDB { internal static string A(DescriptionAttribute attribute) { return attribute.Description; } }
    // The settings whose TextColor the strike cells take: the market watch settings, which FormatColumnConverter reads for its text colour.
    internal sealed partial class VGCB { internal static Pelralix.TradeTiger.Global.MKTSettings A() { return Pelralix.TradeTiger.Global.MKTSettings.Reference; } }
}
