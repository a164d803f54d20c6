using Pelralix.TradeTiger.ExchangeIndices;

namespace A
{
    /// <summary>
    /// The exchange indices' names for the setters ExchangeIndicesEventArgs' constructor calls.
    /// </summary>
    internal static class ZKD
    {
        internal static void A(ExchangeIndicesEventArgs args, string scripCode) { args.ScripCode = scripCode; }
    }

    internal static class YKD
    {
        internal static void A(ExchangeIndicesEventArgs args, string exchange) { args.Exchange = exchange; }
    }

    internal static class XKD
    {
        internal static void A(ExchangeIndicesEventArgs args, bool isNew) { args.IsNew = isNew; }
    }
}
