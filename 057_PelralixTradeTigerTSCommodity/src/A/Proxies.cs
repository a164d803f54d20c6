using Pelralix.TradeTiger.TS.Commodity;

namespace A
{
    // The call each proxy of this part's OrderResponse stands for, read off its caller.
    internal sealed class LHCB { internal static string[] A(string text, char[] separators) { return text.Split(separators); } }
    internal sealed class JICB { internal static void A(OrderResponse reply, bool parsed) { reply.IsParsed = parsed; } }
    internal sealed class OICB { internal static void A(OrderResponse reply, string value) { reply.ServerTime = value; } }
    internal sealed class NICB { internal static void A(OrderResponse reply, string value) { reply.OrderID = value; } }
    internal sealed class MICB { internal static void A(OrderResponse reply, string value) { reply.RMSCode = value; } }
    internal sealed class LICB { internal static void A(OrderResponse reply, string value) { reply.Status = value; } }
    internal sealed class KICB { internal static void A(OrderResponse reply, string value) { reply.ErrorMsg = value; } }
}
