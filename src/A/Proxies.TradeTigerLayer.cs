using System;
using System.IO;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace A
{
    // Call forwarders of the turn-over report records and of WHY's string hash: each one hands its arguments to the member
    // named in its body.
    internal sealed partial class AJY { internal static string A(string a, string b, string c, string d) { return string.Concat(a, b, c, d); } }
    internal sealed partial class BJY { internal static string A(Exception e) { return e.StackTrace; } }
    internal sealed partial class CJY { internal static string A(Exception e) { return e.Message; } }
    internal sealed class HIY { internal static string A(int offset) { return Strings.Get(offset); } }
    internal sealed class IJY { internal static byte[] A(short value) { return BitConverter.GetBytes(value); } }
    internal sealed class JJY { internal static short A(BaseStructure s) { return s.TransCode; } }
    internal sealed class JMY { internal static string A(string a, string b) { return string.Concat(a, b); } }
    internal sealed class KJY { internal static short A(BaseStructure s) { return s.DataLengthsLength; } }
    internal sealed class LJY { internal static byte[] A(int value) { return BitConverter.GetBytes(value); } }
    internal sealed class NJY { internal static string A(object o) { return o.ToString(); } }
    internal sealed class OIY { internal static void A(BaseStructure s, byte[] data) { s.ByteToStruct(data); } }
    internal sealed class OJY { internal static APILogger A() { return APILogger.Instance; } }
    internal sealed class QIY { internal static void A(Array src, int srcOffset, Array dst, int dstOffset, int count) { Buffer.BlockCopy(src, srcOffset, dst, dstOffset, count); } }
    internal sealed class QJY { internal static byte[] A(byte[] data, int offset, int length) { return APIConstants.GetByteArrayFromStructure(data, offset, length); } }
    internal sealed class RECB { internal static TurnOverReport A(byte[] data) { return new TurnOverReport(data); } }
    internal sealed class RLY { internal static int A(BaseStructure s) { return s.DataLength; } internal static int B(BaseStructure s) { return s.DataLength; } }
    internal sealed class RMY { internal static void A(APILogger logger, string message) { logger.Error(message); } }
    internal sealed class SIY { internal static int A(byte[] data, int offset) { return BitConverter.ToInt32(data, offset); } }
    internal sealed class SJY { internal static void A(BaseStructure s, short code) { s.TransCode = code; } }
    internal sealed class TIY { internal static void A(Stream s) { s.Close(); } }
    internal sealed class TJY { internal static short A(byte[] data, int offset) { return BitConverter.ToInt16(data, offset); } }
    internal sealed class UIY { internal static byte[] A(MemoryStream s) { return s.ToArray(); } }
    internal sealed class UJY { internal static StringBuilder A(StringBuilder b, string s) { return b.Append(s); } }
    internal sealed class VIY { internal static void A(Stream s, byte[] data, int offset, int count) { s.Write(data, offset, count); } }
    internal sealed class VKY { internal static int A(string s) { return s.Length; } }
    internal sealed class VSBB { internal static TurnOverReport A() { return new TurnOverReport(); } }
    internal sealed class WECB { internal static char A(string s, int index) { return s[index]; } }
    internal sealed class WIY { internal static byte[] A(BaseStructure s) { return s.StructToByte(); } }
    internal sealed class XIY { internal static MemoryStream A() { return new MemoryStream(); } }
    internal sealed class YIY { internal static StringBuilder A() { return new StringBuilder(); } }
    internal sealed class ZIY { internal static void A(GeneralEvents events, object sender, string message) { events.RaiseOnLogger(sender, message); } }
    internal sealed class ZJY { internal static string A(BaseStructure s) { return s.Reserved; } }
}
