// Call proxies of Global's obfuscated classes (Themes): each stands for the one framework or
// project call its callers' arguments and results show.
using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace A
{
    internal static class MYD { internal static string A(string first, string second) { return Path.Combine(first, second); } }
    internal static class BRF { internal static string A() { return AppDomain.CurrentDomain.BaseDirectory; } }
    internal static class PCF { internal static DirectoryInfo A(string path) { return new DirectoryInfo(path); } }
    internal static class OCF { internal static bool A(DirectoryInfo directory) { return directory.Exists; } }
    internal static class NCF { internal static void A(DirectoryInfo directory) { directory.Create(); } }
    internal static class KFH { internal static string[] A(string path) { return Directory.GetFiles(path); } }
    internal static class GXD { internal static void A(GeneralEvents events, object sender, string message) { EventLogger.Log(events, sender, message); } }
    internal static class HXD { internal static string A(object value) { return value.ToString(); } }
    internal static class NYD { internal static bool A(string path) { return File.Exists(path); } }
    internal static class SFH { internal static ResourceReader A(string path) { return new ResourceReader(path); } }
    internal static class RFH { internal static IDictionaryEnumerator A(ResourceReader reader) { return reader.GetEnumerator(); } }
    internal static class QFH { internal static object A(IDictionaryEnumerator enumerator) { return enumerator.Key; } }
    internal static class PFH { internal static object A(IDictionaryEnumerator enumerator) { return enumerator.Value; } }
    internal static class OFH { internal static void A(ResourceReader reader) { reader.Close(); } }
    internal static class LAE { internal static bool A(string value) { return string.IsNullOrEmpty(value); } }
    internal static class IXD { internal static string A(string first, string second, string third) { return string.Concat(first, second, third); } }
    internal static class LFE { internal static string A(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); } }
    internal static class VFH { internal static ResourceWriter A(string path) { return new ResourceWriter(path); } }
    internal static class UFH { internal static void A(ResourceWriter writer, string name, string value) { writer.AddResource(name, value); } }
    internal static class TFH { internal static void A(ResourceWriter writer) { writer.Close(); } }
    internal static class LCF { internal static string A(string path) { return Path.GetFileName(path); } }
    internal static class WJE { internal static string A(string text, int start, int length) { return text.Substring(start, length); } }
    internal static class ABE { internal static int A(string text, string value) { return text.IndexOf(value); } }
    internal static class AAE { internal static bool A(string first, string second) { return first == second; } }
    internal static class JFH { internal static ResourceDictionary A() { return new ResourceDictionary(); } }
    internal static class WFH { internal static void A(ResourceDictionary dictionary, Uri source) { dictionary.Source = source; } }
    internal static class XFH { internal static Uri A(string path) { return new Uri(path); } }
    internal static class IIE { internal static Uri A(string uri, UriKind kind) { return new Uri(uri, kind); } }
}
