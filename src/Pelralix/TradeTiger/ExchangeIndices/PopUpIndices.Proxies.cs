using System.Windows.Input;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    public partial class PopUpIndices
    {
        // SetIdxNameValue's proxy for the recolouring after the index is bound: tbPoints_TextInput(null, null),
        // as CURRIndices and ExchIndices call it at the same place. Nested here because the handler is private.
        private static class CLD
        {
            internal static void A(PopUpIndices control, object sender, TextCompositionEventArgs e) { control.tbPoints_TextInput(sender, e); }
        }
    }
}
